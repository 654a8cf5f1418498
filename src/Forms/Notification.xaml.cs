using System;
using System.Globalization;
using System.Windows;

namespace AsystentDyrektora.Forms
{
    /// <summary>
    /// A notice of today's event, a newer version or a new answer from the advice service.
    /// </summary>
    public partial class Notification : Window
    {
        public enum NotifType
        {
            calendar,
            update,
            tip
        }

        public delegate void OpenEvent();
        public event OpenEvent OnOpen;

        public MainWindow Window { get; set; }

        private readonly string url;

        public Notification(MainWindow window, NotifType type, DateTime date, string title = null, string token = null,
            string url = null, string answer = null)
        {
            InitializeComponent();
            Window = window;
            this.url = url;
            Heading.Text = type == NotifType.calendar ? "Dzisiejsze wydarzenie"
                : type == NotifType.update ? "Dostępna jest nowa wersja Asystenta" : "Nowa odpowiedź z poradni";
            DateText.Text = date.ToString("dd MMMM yyyy", new CultureInfo("pl"));
            TitleText.Text = title;
            AnswerText.Text = answer;
            OpenButton.Visibility = url == null ? Visibility.Collapsed : Visibility.Visible;
        }

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            Window.LoginManager.OpenUrl(url, false);
            OnOpen?.Invoke();
            Close();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
