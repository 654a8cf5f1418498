using System.Collections.Generic;

namespace Helpers.Models
{
    /// <summary>
    /// The chosen portal, read from settings.json. ApiUrl ends with "/", the view models append
    /// their paths to it.
    /// </summary>
    public class PortalConfigration
    {
        public string Id { get; set; }

        public string ApiUrl { get; set; }

        public string Url { get; set; }

        public List<int> NewsIndexes { get; set; }

        public List<int> DocumentIndexes { get; set; }
    }
}
