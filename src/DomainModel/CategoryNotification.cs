using System.Collections.Generic;
using System.Linq;

namespace DomainModel
{
    /// <summary>
    /// The ids of one category that were loaded and those that were displayed; saved in
    /// signals.json.
    /// </summary>
    public class CategoryNotification
    {
        public string Category { get; set; }

        public List<int> CategoryItemLoaded { get; set; } = new List<int>();

        public List<int> CategoryItemDisplayed { get; set; } = new List<int>();

        /// <summary>
        /// Loaded ids that were not displayed yet.
        /// </summary>
        public int SignalCounter
        {
            get { return CategoryItemLoaded.Count(id => !CategoryItemDisplayed.Contains(id)); }
        }

        public void AddLoaded(List<int> ids)
        {
            AddMissing(CategoryItemLoaded, ids);
        }

        public void AddDisplayed(List<int> ids)
        {
            AddMissing(CategoryItemDisplayed, ids);
        }

        private static void AddMissing(List<int> target, List<int> ids)
        {
            foreach (var id in ids)
            {
                if (!target.Contains(id))
                {
                    target.Add(id);
                }
            }
        }
    }
}
