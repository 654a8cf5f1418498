using AsystentDyrektora.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TwojAsystent.ViewModel;

namespace AsystentDyrektora
{
    /// <summary>
    /// The wide bar: news, documents, the calendar and the advice button.
    /// </summary>
    public partial class WideView : UserControl
    {
        public WideView()
        {
            InitializeComponent();
        }

        private MainWindow Main
        {
            get { return (MainWindow)Window.GetWindow(this); }
        }

        private void Section_Expanded(object sender, RoutedEventArgs e)
        {
            Main.SectionOpened((INotificationViewModel)((FrameworkElement)sender).DataContext);
        }

        private void News_Click(object sender, MouseButtonEventArgs e)
        {
            var news = (News)((FrameworkElement)sender).DataContext;
            news.Clicked = true;
            Main.LoginManager.OpenUrl(news.Url, false);
        }

        private void Link_Click(object sender, MouseButtonEventArgs e)
        {
            Main.LoginManager.OpenUrl(((BaseModel)((FrameworkElement)sender).DataContext).Url, false);
        }

        private void TipsWide_Click(object sender, RoutedEventArgs e)
        {
            Main.LoginManager.OpenUrl("poradnia", true);
            Main.SectionOpened((INotificationViewModel)TipsWide.DataContext);
        }
    }

    /// <summary>
    /// The advice button; its dot marks a new answer.
    /// </summary>
    public class TipsButton : Button
    {
        public static readonly DependencyProperty DotVisibilityProperty =
            DependencyProperty.Register("DotVisibility", typeof(Visibility), typeof(TipsButton), new PropertyMetadata(Visibility.Hidden));

        public Visibility DotVisibility
        {
            get { return (Visibility)GetValue(DotVisibilityProperty); }
            set { SetValue(DotVisibilityProperty, value); }
        }
    }
}
