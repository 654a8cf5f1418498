using DomainModel;
using Helpers.Managers;
using Helpers.Models;
using AsystentDyrektora.Forms;
using AsystentDyrektora.Models;
using AsystentDyrektora.ViewModel;
using AssistantsProductInstalation;
using System.Timers;
using System;
using ConfigurationManager = Helpers.Managers.ConfigurationManager;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Net;
using TwojAsystent.ViewModel;
using TwojAsystent.Infrastructure;

namespace AsystentDyrektora.Managers
{
    /// <summary>
    /// Pops up calendar, update and advice-answer notices near the bottom-right of the primary
    /// screen. It also feeds the signal view models that persist what was shown.
    /// </summary>
    public class NotificationManager
    {

        private MainWindow window;
        private PortalConfigration portalConfiguration;
        private List<NotificationModel> notificationModels;
        private ProductInfo ProductInfo;
        private SignalNotificationManager SignalNotificationManager = null;

        public NotificationManager(PortalConfigration portalConfiguration, MainWindow window, ProductInfo productInfo, SignalNotificationManager signalNotificationManager)
        {
            this.window = window;
            this.portalConfiguration = portalConfiguration;
            notificationModels = new List<NotificationModel>();
            ProductInfo = productInfo;
            SignalNotificationManager = signalNotificationManager;
        }

        //check Calendar
        public void checkCalendarNotifications() {
            var model = new CalendarViewModel();
            model.LoadModels(portalConfiguration.ApiUrl, 2);
            window.WideView.CalendarWide.DataContext = model;
            var ctx = window.CalendarNotificationSignal.DataContext as CalendarNotificationViewModel;

            if (ctx != null)
            {
                var eventDtos = EventCalendarConverter.ConvertToDtoEventsCalendar(model.CalendarEvents.ToList());
                ctx.SetNotifications(eventDtos);
                SignalNotificationManager.Save();
            }

            foreach (var calendarEvent in model.CalendarEvents) {
                if (calendarEvent.EventDate.Date.Equals(DateTime.Today))
                {
                    // CalendarIds is saved configuration, so each event pops up at most once, even
                    // across restarts. Only events dated today are considered.
                    if (!(ConfigurationManager.Configuration.CalendarIds.Contains(calendarEvent.Id)))
                    {
                        var calendarNotif = new Notification(window, Notification.NotifType.calendar, calendarEvent.EventDate, calendarEvent.Title, window.LoginManager.token);
                        window.WindowManager.AdjustSize(calendarNotif.ApplicationScaleTransform, calendarNotif);
                        // Anchors the notice from the right edge. For a 1920-wide screen and a
                        // 350-wide notice, Left = 1920 - 300 - 350 - 10 = 1260. AdjustSize must
                        // run first because it may shrink Width and Height.
                        calendarNotif.Left = SystemParameters.PrimaryScreenWidth - 300 - calendarNotif.Width - 10;
                        calendarNotif.Top = SystemParameters.PrimaryScreenHeight - calendarNotif.Height - 80;
                        calendarNotif.Show();
                        // Saved right after each add, so a notice already shown stays recorded
                        // even if a later iteration throws.
                        ConfigurationManager.Configuration.CalendarIds.Add(calendarEvent.Id);
                        ConfigurationManager.SaveConfiguration();
                    }
                } 
            }
        }

        public void checkUpdates() {

            using (WebClient client = new WebClient())
            {
                try {
                    // ProductReleaseVersion is used as the address to fetch. Any failure while
                    // fetching or comparing lands in the catch and only skips the notice.
                    string responseString = client.DownloadString(new Uri(ProductInfo.ProductReleaseVersion));

                    // Versions are compared number by number. The notice appears only when the
                    // downloaded version is newer than VERSION.
                    if (new Version(responseString).CompareTo(new Version(global::Helpers.Managers.Configuration.VERSION)) > 0)
                    {
                        var updateNotif = new Notification(window, Notification.NotifType.update, DateTime.Now);
                        window.WindowManager.AdjustSize(updateNotif.ApplicationScaleTransform, updateNotif);
                        updateNotif.Window = window;
                        updateNotif.Left = SystemParameters.PrimaryScreenWidth - 300 - updateNotif.Width - 10;
                        updateNotif.Top = SystemParameters.PrimaryScreenHeight - updateNotif.Height - 80;
                        updateNotif.Show();
                    }

                    Console.WriteLine(responseString);
                } catch (Exception e) {
                    Console.WriteLine(e.Message);
                }
            }
        }
        
        private void displayNotif(NotificationModel model, bool add) {
            window.TipNarrow.Visibility = Visibility.Visible;
            window.WideView.TipsWide.DotVisibility = Visibility.Visible;
            Console.WriteLine("powiadomienie");
            string url = $"https://www.portal.example/poradnia/moje-pytania/pytanie/{model.Id}?jwt={window.LoginManager.token}";
            var tipNotif = new Notification(window, Notification.NotifType.tip, model.DocumentDate, model.Question, window.LoginManager.token, url, model.Answer);
            window.WindowManager.AdjustSize(tipNotif.ApplicationScaleTransform, tipNotif);
            tipNotif.Left = SystemParameters.PrimaryScreenWidth - 300 - tipNotif.Width - 10;
            tipNotif.Top = SystemParameters.PrimaryScreenHeight - tipNotif.Height - 80;
            tipNotif.Show();
            if (add)
            {
                notificationModels.Add(model);
            }

            // The narrow tip marker and the wide dot stay visible until the notice is opened.
            tipNotif.OnOpen += delegate () {
                window.TipNarrow.Visibility = Visibility.Hidden;
                window.WideView.TipsWide.DotVisibility = Visibility.Hidden;
            };
        }
        public void NotificationMessages()
        {
            // With LeadUsed set, no advice answers are fetched or shown.
            if (window.LoginManager.LeadUsed)
            {
                Console.WriteLine("LeadUsed");
            }
            else {
                NotificationViewModel notificationViewModel = new NotificationViewModel();
                var listNotif = notificationViewModel.LoadModels(portalConfiguration.ApiUrl, window.LoginManager.token);

                // A null result leaves the existing notices and signal state untouched.
                if(listNotif == null)
                    return;

                var ctx = window.CounselingNotificationSignal.DataContext as CounselingNotificationViewModel;
                if (ctx != null)
                {
                    var notifDtos = listNotif.Select(notification_item => new dto.NotificationModel
                    {
                        Id = notification_item.Id,
                        Answer = notification_item.Answer,
                        ChangedDate = notification_item.ChangedDate,
                        Question = notification_item.Question,
                        Status = notification_item.Status,
                        Updated = notification_item.Updated
                    }).ToList();
                    ctx.SetNotification(notifDtos);
                    SignalNotificationManager.Save();
                }

                foreach (var model in listNotif)
                {
                    Console.WriteLine("pobieram");
                    // notificationModels lives only in this instance, so after a restart every
                    // answer the portal returns counts as new.
                    int count = notificationModels.Where(x => x.Id == model.Id).Count();
                    if (count == 0)
                    {
                        displayNotif(model, true);
                    }
                    else
                    {
                        //aktualizacja
                        foreach (NotificationModel m in notificationModels)
                        {
                            // A known Id is shown again only when the portal's DocumentDate is
                            // later than the stored one; the stored entry then takes the newer
                            // date.
                            if (m.Id == model.Id && model.DocumentDate.CompareTo(m.DocumentDate) == 1)
                            {
                                displayNotif(model, false);
                                m.ChangedDate = model.ChangedDate;
                            }
                        }
                    }
                }
            }
        }
    }
}
