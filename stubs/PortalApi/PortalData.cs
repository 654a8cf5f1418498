// Stand-in for the portal's API: the data it answers from, loaded from a file or handed in by a
// test.
using System.Text.Json.Serialization;

namespace PortalApi
{
    public class PortalData
    {
        public List<PortalUser> Users { get; set; } = new List<PortalUser>();
        public List<CalendarItem> Calendar { get; set; } = new List<CalendarItem>();
        public List<DocumentItem> Documents { get; set; } = new List<DocumentItem>();
        public List<string> Leads { get; set; } = new List<string>();
        public string ReleaseVersion { get; set; }
    }

    public class PortalUser
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string Name { get; set; }
        public List<Question> Questions { get; set; } = new List<Question>();
    }

    public class Question
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }
        [JsonPropertyName("status_changed_date")]
        public string StatusChangedDate { get; set; }
        [JsonPropertyName("answer")]
        public string Answer { get; set; }
        [JsonPropertyName("question")]
        public string Text { get; set; }
        [JsonPropertyName("status")]
        public string Status { get; set; }
        [JsonPropertyName("updated_for_customer")]
        public bool UpdatedForCustomer { get; set; }
    }

    public class CalendarItem
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public string DateFrom { get; set; }
    }

    public class DocumentItem
    {
        public string DocId { get; set; }
        public int Index { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public string LeadText { get; set; }
        public string CreatedDate { get; set; }
        public string PublishedDate { get; set; }
        public string Image { get; set; }
    }
}
