namespace dto
{
    public class EventCalendar
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string DateFrom { get; set; }
    }
}
