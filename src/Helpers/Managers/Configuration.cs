using System.Collections.Generic;

namespace Helpers.Managers
{
    /// <summary>
    /// What the program keeps between runs, saved as config.json in the data folder.
    /// </summary>
    public class Configuration
    {
        public const string VERSION = "1.0.0";

        public string Token { get; set; }

        public string UserId { get; set; }

        /// <summary>
        /// 1 once the user registered as a lead.
        /// </summary>
        public int LeadUsed { get; set; }

        /// <summary>
        /// Calendar events already popped up.
        /// </summary>
        public List<string> CalendarIds { get; set; } = new List<string>();

        public bool IsOnRight { get; set; }

        public string PortalId { get; set; }
    }
}
