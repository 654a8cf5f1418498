using DomainModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TwojAsystent.ViewModel;

namespace AsystentDyrektora.ViewModel
{
    /// <summary>
    /// Wraps a CategoryNotification for binding. Category and SignalCounter read straight from it,
    /// so changes must be announced through OnPropertyChanged.
    /// </summary>
    public class CategoryNotificationViewModel : INotifyPropertyChanged, INotificationViewModel
    {
        private readonly CategoryNotification CategoryContentNotification = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public CategoryNotificationViewModel(CategoryNotification categoryNotification)
        {
            this.CategoryContentNotification = categoryNotification;
        }

        public string Category
        {
            get
            {
                return CategoryContentNotification.Category;
            }
        }

        public int SignalCounter
        {
            get
            {
                return CategoryContentNotification.SignalCounter;
            }
        }

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Records loaded ids and raises SignalCounter so the bound counter refreshes.
        /// </summary>
        public void SetNotifications(List<int> contentLoaded)
        {
            CategoryContentNotification.AddLoaded(contentLoaded);
            OnPropertyChanged(new PropertyChangedEventArgs("SignalCounter"));
        }

        public void AddLoadedItemsToDisplayed()
        {
            // ToList passes a snapshot list of the currently loaded items to AddDisplayed.
            CategoryContentNotification.AddDisplayed(CategoryContentNotification.CategoryItemLoaded.ToList());
            OnPropertyChanged(new PropertyChangedEventArgs("SignalCounter"));
        }
    }
}
