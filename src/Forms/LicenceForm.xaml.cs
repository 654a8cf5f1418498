using Helpers.Managers;
using Helpers.Models;
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Web;

namespace AsystentDyrektora.Forms
{
    /// <summary>
    /// Interaction logic for LicenceForm.xaml
    /// </summary>
    public partial class LicenceForm: Window
    {
        LoginManager loginManager;
        public LicenceForm(LoginManager loginManager)
        {
            this.loginManager = loginManager;
            InitializeComponent();

            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // Lists every embedded resource name on the console, so the expected name can be
            // checked.
            foreach(string r in assembly.GetManifestResourceNames())
            {
                Console.WriteLine(r);
            }
            // The name must match the manifest name of the embedded file exactly.
            // GetManifestResourceStream returns null for an unknown name, and the StreamReader
            // then throws ArgumentNullException.
            var resourceName = "TwojAsystent.html.regulations.htm";
            using (Stream regulationsStream = assembly.GetManifestResourceStream(resourceName))
            using (StreamReader reader = new StreamReader(regulationsStream))
            {
                // Renders the rules page from the HTML text. No file or URL is needed.
                this.Browser.NavigateToString(reader.ReadToEnd());
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void TextBlock_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each clickable text opens one fixed external page through the login manager.
            this.loginManager.OpenUrl("https://www.portal-one.example/regulamin", false);
        }

        private void TextBlock_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            this.loginManager.OpenUrl("https://www.portal-two.example/regulamin", false);
        }

        private void TextBlock_PreviewMouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            this.loginManager.OpenUrl("https://www.portal-three.example/regulamin", false);
        }

        private void TextBlock_PreviewMouseLeftButtonDown_3(object sender, MouseButtonEventArgs e)
        {
            this.loginManager.OpenUrl("https://contact.example/formularze/inne-tematy", false);
        }
    }
}
