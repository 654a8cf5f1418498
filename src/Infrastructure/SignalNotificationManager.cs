using DomainModel;
using Helpers.Managers;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace TwojAsystent.Infrastructure
{
    /// <summary>
    /// Keeps the categories' loaded and displayed ids in signals.json in the data folder.
    /// </summary>
    public class SignalNotificationManager
    {
        private static readonly string SignalsFile = Path.Combine(ConfigurationManager.DataPath, "signals.json");
        private readonly List<CategoryNotification> notifications;

        public SignalNotificationManager()
        {
            notifications = File.Exists(SignalsFile)
                ? JsonSerializer.Deserialize<List<CategoryNotification>>(File.ReadAllText(SignalsFile))
                : new List<CategoryNotification>();
        }

        public CategoryNotification Get(string category)
        {
            var notification = notifications.FirstOrDefault(item => item.Category == category);
            if (notification == null)
            {
                notification = new CategoryNotification { Category = category };
                notifications.Add(notification);
            }
            return notification;
        }

        public void Save()
        {
            File.WriteAllText(SignalsFile, JsonSerializer.Serialize(notifications));
        }
    }
}
