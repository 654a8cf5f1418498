using System;
using System.IO;
using System.Text.Json;

namespace Helpers.Managers
{
    /// <summary>
    /// Loads config.json from the data folder once; a new file gets a new UserId.
    /// </summary>
    public static class ConfigurationManager
    {
        public const int NumberOfNews = 5;

        public static readonly string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TalratorToolbar");
        private static readonly string ConfigFile = Path.Combine(DataPath, "config.json");

        public static Configuration Configuration { get; } = Load();

        private static Configuration Load()
        {
            Directory.CreateDirectory(DataPath);
            if (File.Exists(ConfigFile))
            {
                return JsonSerializer.Deserialize<Configuration>(File.ReadAllText(ConfigFile));
            }
            return new Configuration { UserId = Guid.NewGuid().ToString() };
        }

        public static void SaveConfiguration()
        {
            File.WriteAllText(ConfigFile, JsonSerializer.Serialize(Configuration));
        }
    }
}
