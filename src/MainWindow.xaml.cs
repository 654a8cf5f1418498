using AssistantsProductInstalation;
using AsystentDyrektora.Forms;
using AsystentDyrektora.Managers;
using AsystentDyrektora.Models;
using AsystentDyrektora.ViewModel;
using Helpers.Managers;
using Helpers.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using TwojAsystent.Infrastructure;
using TwojAsystent.ViewModel;

namespace AsystentDyrektora
{
    /// <summary>
    /// The bar docked at the screen's edge. It joins the portal, the sign-in, the lists, the
    /// counters and the notices.
    /// </summary>
    public partial class MainWindow : Window
    {
        public LoginManager LoginManager;
        public WindowManager WindowManager;
        public bool? IsNarrow = false;
        public bool? IsOnRight;
        public int Wide = 300;
        public int Narrow = Constants.NARROW_WIDTH;

        private PortalConfigration portal;
        private SignalNotificationManager signalNotificationManager;
        private NotificationManager notificationManager;
        private System.Windows.Forms.NotifyIcon trayIcon;

        public MainWindow()
        {
            InitializeComponent();
            var configuration = ConfigurationManager.Configuration;
            if (configuration.PortalId == null)
            {
                new SelectPartner(Settings.Read<List<SelectPartnerModel>>("portals")).ShowDialog();
            }
            portal = Settings.Read<List<PortalConfigration>>("portals").FirstOrDefault(item => item.Id == configuration.PortalId);
            if (portal == null)
            {
                Application.Current.Shutdown();
                return;
            }
            IsOnRight = configuration.IsOnRight;
            LoginManager = new LoginManager(portal) { token = configuration.Token, LeadUsed = configuration.LeadUsed == 1 };
            WindowManager = new WindowManager(this);

            signalNotificationManager = new SignalNotificationManager();
            var newsSignal = new CategoryNotificationViewModel(signalNotificationManager.Get("news"));
            var documentsSignal = new CategoryNotificationViewModel(signalNotificationManager.Get("documents"));
            WideView.NewsSection.DataContext = newsSignal;
            WideView.DocumentsSection.DataContext = documentsSignal;
            WideView.CalendarSection.DataContext = CalendarNotificationSignal.DataContext =
                new CalendarNotificationViewModel(signalNotificationManager.Get("calendar"));
            WideView.TipsWide.DataContext = CounselingNotificationSignal.DataContext =
                new CounselingNotificationViewModel(signalNotificationManager.Get("counseling"));

            NotificationViewModel.LogoutUser = () =>
            {
                LoginManager.token = null;
                ConfigurationManager.Configuration.Token = null;
                ConfigurationManager.SaveConfiguration();
                ShowLogin();
            };
            if (LoginManager.token == null && !LoginManager.LeadUsed)
            {
                ShowLogin();
            }

            var news = new NewsViewModel();
            news.CompletedEvent = items =>
            {
                WideView.NewsList.ItemsSource = items;
                SetLoaded(newsSignal, items);
            };
            news.ErrorEvent = e => WideView.NewsError.Text = "Nie udało się pobrać aktualności.";
            news.LoadModels(portal.ApiUrl, portal.NewsIndexes);

            var documents = new DocumentViewModel();
            documents.CompletedEvent = items =>
            {
                WideView.DocumentsList.ItemsSource = items;
                SetLoaded(documentsSignal, items);
            };
            documents.ErrorEvent = e => WideView.DocumentsError.Text = "Nie udało się pobrać dokumentów.";
            documents.LoadModels(portal.ApiUrl, portal.DocumentIndexes);

            notificationManager = new NotificationManager(portal, this, new ProductInfo(), signalNotificationManager);
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(5) };
            timer.Tick += (sender, e) => CheckNotifications();
            timer.Start();

            trayIcon = new System.Windows.Forms.NotifyIcon { Icon = System.Drawing.SystemIcons.Application, Text = Title };
            trayIcon.Click += (sender, e) =>
            {
                trayIcon.Visible = false;
                WindowManager.Restore();
            };

            Loaded += (sender, e) =>
            {
                WindowManager.InitPostion();
                CheckNotifications();
            };
        }

        private void ShowLogin()
        {
            var loginPopup = new LoginPopup(LoginManager, portal);
            loginPopup.LoginCompleted = CheckNotifications;
            loginPopup.Show();
        }

        private void SetLoaded(CategoryNotificationViewModel signal, IEnumerable<Document> items)
        {
            signal.SetNotifications(items.Select(item => int.Parse(item.Id)).ToList());
            signalNotificationManager.Save();
        }

        /// <summary>
        /// Runs the three checks; a failing address is written to the console and the next check
        /// still runs.
        /// </summary>
        private void CheckNotifications()
        {
            var checks = new Action[] { notificationManager.checkCalendarNotifications, notificationManager.NotificationMessages, notificationManager.checkUpdates };
            foreach (var check in checks)
            {
                try
                {
                    check();
                }
                catch (UrlException e)
                {
                    Console.WriteLine($"{e.Url}: {e.Message}");
                }
            }
        }

        public void SectionOpened(INotificationViewModel signal)
        {
            signal.AddLoadedItemsToDisplayed();
            signalNotificationManager.Save();
        }

        public void Restart()
        {
            WindowManager.clearSrceen();
            Process.Start(Environment.ProcessPath);
            Application.Current.Shutdown();
        }

        private void Left_Click(object sender, RoutedEventArgs e)
        {
            WindowManager.ToLeft();
        }

        private void Right_Click(object sender, RoutedEventArgs e)
        {
            WindowManager.ToRight();
        }

        private void NarrowWide_Click(object sender, RoutedEventArgs e)
        {
            IsNarrow = IsNarrow != true;
            WindowManager.setPositionOnScreen();
        }

        private void Hide_Click(object sender, RoutedEventArgs e)
        {
            WindowManager.SetNone();
            trayIcon.Visible = true;
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            trayIcon.Dispose();
            WindowManager.clearSrceen();
            Application.Current.Shutdown();
        }
    }
}
