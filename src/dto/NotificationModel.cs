namespace dto
{
    public class NotificationModel
    {
        public string Id { get; set; }
        public string Answer { get; set; }
        public string ChangedDate { get; set; }
        public string Question { get; set; }
        public string Status { get; set; }
        public bool Updated { get; set; }
    }
}
