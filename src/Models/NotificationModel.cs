using System;
using System.Text.Json.Serialization;

namespace AsystentDyrektora.Models
{
    /// <summary>
    /// Filled directly from JSON and used as-is for display.
    /// </summary>
    public class NotificationModel
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }
        [JsonPropertyName("status_changed_date")]
        public string ChangedDate { get; set; }
        /// <summary>
        /// Parses status_changed_date on every read; a null or malformed value throws.
        /// </summary>
        public DateTime DocumentDate { get { return DateTime.Parse(ChangedDate); } }
        [JsonPropertyName("answer")]
        public string Answer { get; set; }
        [JsonPropertyName("question")]
        public string Question { get; set; }
        [JsonPropertyName("status")]
        public string Status { get; set; }
        /// <summary>
        /// NotificationViewModel keeps only items where this flag is true.
        /// </summary>
        [JsonPropertyName("updated_for_customer")]
        public bool Updated { get; set; }

    }
}
