using AsystentDyrektora.ViewModel;
using DomainModel;
using System.Collections.Generic;
using System.Linq;

namespace TwojAsystent.ViewModel
{
    public class CounselingNotificationViewModel : CategoryNotificationViewModel
    {
        public CounselingNotificationViewModel(CategoryNotification categoryNotification) : base(categoryNotification)
        {
        }

        public void SetNotification(List<dto.NotificationModel> notifications)
        {
            SetNotifications(notifications.Select(item => int.Parse(item.Id)).ToList());
        }
    }
}
