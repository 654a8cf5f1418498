namespace Helpers.Models
{
    public class AccessType
    {
        public string Access { get; set; }
    }
}
