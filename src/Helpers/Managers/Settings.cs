using System;
using System.IO;
using System.Text.Json;

namespace Helpers.Managers
{
    /// <summary>
    /// settings.json beside the program: the portals, the release-version address and the ping
    /// address.
    /// </summary>
    public static class Settings
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        private static readonly JsonElement Root = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json"))).RootElement;

        public static T Read<T>(string name)
        {
            return Root.GetProperty(name).Deserialize<T>(Options);
        }
    }
}
