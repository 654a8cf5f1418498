using AsystentDyrektora.ViewModel;
using DomainModel;
using System.Collections.Generic;
using System.Linq;

namespace TwojAsystent.ViewModel
{
    public class CalendarNotificationViewModel : CategoryNotificationViewModel
    {
        public CalendarNotificationViewModel(CategoryNotification categoryNotification) : base(categoryNotification)
        {
        }

        public void SetNotifications(List<dto.EventCalendar> events)
        {
            SetNotifications(events.Select(item => int.Parse(item.Id)).ToList());
        }
    }
}
