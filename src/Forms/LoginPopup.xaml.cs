using Helpers.Managers;
using Helpers.Models;
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Web;

namespace AsystentDyrektora.Forms
{
    public partial class LoginPopup : Window
    {
        /// <summary>
        /// The folder must already exist, because File.WriteAllText does not create it.
        /// </summary>
        private static readonly string DataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TalratorToolbar\\");
        private static readonly string IdFile = System.IO.Path.Combine(DataPath, "status.txt");
        private static readonly HttpClient client = new HttpClient();
        public delegate void LoginCompletedEvent();
        public LoginCompletedEvent LoginCompleted;
        /// <summary>
        /// Flow: CheckMail goes to Login when the email exists, or to Register when it does not.
        /// </summary>
        private enum LoginState
        {
            CheckMail,
            Login,
            Register,
            LoggedIn
        };
        private LoginState state = LoginState.CheckMail;
        private string email = "";

        private PortalConfigration portalConfigration;

        public LoginManager Manager;
        /// <summary>
        /// This constructor leaves Manager and portalConfigration null, and every button handler
        /// dereferences them.
        /// </summary>
        public LoginPopup()
        {
            this.InitializeComponent();
            state = LoginState.CheckMail;
        }

        public LoginPopup(LoginManager loginManager, PortalConfigration portalConfigration)
        {
            this.InitializeComponent();
            this.portalConfigration = portalConfigration;
            Manager = loginManager;
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Manager.OpenUrl("przypomnienie-hasla", true);
        }

        /// <summary>
        /// Login runs in two calls: POST login for a token, then GET current-user with that token.
        /// Nothing is saved until both succeed.
        /// </summary>
        private async void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            string login = LoginInput.Text;
            string password = PasswordInput.Password;
            var request = (HttpWebRequest)WebRequest.Create(Manager.ApiUrl + "login");
            request.ContentType = "application/json";
            request.Method = "POST";

            try
            {
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    var item = new
                    {
                        login = login,
                        password = password
                    };
                    string json = JsonSerializer.Serialize(item);
                    streamWriter.Write(json);
                }
                // A non-success status raises WebException, which shows LoginError. Other
                // exceptions are not handled in this method.
                HttpWebResponse httpResponse = (HttpWebResponse)(await request.GetResponseAsync());
                string responseString;
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    responseString = streamReader.ReadToEnd();
                }
                LoginResponse? loginResponse = JsonSerializer.Deserialize<LoginResponse>(responseString);

                request = (HttpWebRequest)WebRequest.Create(Manager.ApiUrl + "current-user");
                request.PreAuthenticate = true;

                request.Method = "GET";
                request.Headers.Add("Authorization", "Bearer " + loginResponse.Token);

                httpResponse = (HttpWebResponse)(await request.GetResponseAsync());
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    responseString = streamReader.ReadToEnd();
                    Console.WriteLine(responseString);
                    // The current-user body is only logged. Access is granted once that request
                    // succeeds.
                    Manager.UserAccess = new AccessType { Access = "paidAccount" };

                    Manager.token = loginResponse.Token;
                    // The token is kept both in the manager and in the saved configuration.
                    ConfigurationManager.Configuration.Token = loginResponse.Token;
                    ConfigurationManager.SaveConfiguration();

                    LoginPanel.Visibility = Visibility.Hidden;
                    successLogin.Visibility = Visibility.Visible;
                    InfoAsystent.Visibility = Visibility.Visible;
                    startButton.Visibility = Visibility.Visible;
                    Console.WriteLine("zalogowane");
                    PingEndpoint.sendEvent("login-password-correct", ConfigurationManager.Configuration.UserId, login, portalConfigration.Id);
                    // status.txt ends up holding "zalogowany" after a password login or "lead"
                    // after the email step finds a new address.
                    File.WriteAllText(IdFile, "zalogowany");
                    // Raised directly, so a handler must be attached before a login can succeed.
                    LoginCompleted();
                }

            }
            catch (WebException ee)
            {
                Console.WriteLine(ee.Message);
                LoginError.Visibility = Visibility.Visible;
            }
        }

        private class ExistingUser
        {
            [JsonPropertyName("exists")]
            public bool Existing { get; set; }
        }

        private class LoginResponse
        {
            [JsonPropertyName("error")]

            public string Error { get; set; }
            [JsonPropertyName("token")]
            public string Token { get; set; }
        }


        private async void RegisterButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (state == LoginState.CheckMail)
                {
                    using (WebClient wc = new WebClient())
                    {
                        // Blank input is rejected here because MailAddress throws
                        // ArgumentException, not FormatException, for an empty string. That would
                        // reach the outer catch and show the connection-error message.
                        if (RegisterInput.Text.Trim().Length == 0)
                        {
                            MessageBox.Show("Pole email nie może być puste");
                            return;
                        }
                        try
                        {
                            // Only the parse matters. A FormatException means the address is
                            // malformed.
                            var eMailValidator = new System.Net.Mail.MailAddress(RegisterInput.Text);
                        }
                        catch (FormatException ex)
                        {
                            MessageBox.Show("Podaj poprawny adres email");
                            return;
                        }

                        string login = RegisterInput.Text;
                        // UrlEncode keeps characters like '+' and '&' from breaking the query. The
                        // untrimmed text is sent. This call blocks the UI thread until the reply
                        // arrives.
                        var json = wc.DownloadString(Manager.ApiUrl + "email-exists?email=" + HttpUtility.UrlEncode(login));
                        Console.WriteLine(json);
                        ExistingUser? user = JsonSerializer.Deserialize<ExistingUser>(json);
                        Console.WriteLine(user.Existing);
                        // A known address moves to the password step. An unknown one moves to the
                        // terms-acceptance step.
                        if (user.Existing == true)
                        {
                            state = LoginState.Login;
                            RegisterPanel.Visibility = Visibility.Hidden;
                            LoginPanel.Visibility = Visibility.Visible;
                            LoginInput.Text = login;
                            PingEndpoint.sendEvent("login-password", ConfigurationManager.Configuration.UserId, login, portalConfigration.Id);
                        }
                        else
                        {
                            thankYou.Visibility = Visibility.Visible;
                            RegulationConfirm.Visibility = Visibility.Visible;
                            RegulationLink.Visibility = Visibility.Visible;
                            RegulationLink.Cursor = Cursors.Hand;
                            PolicyLink.Visibility = Visibility.Visible;
                            PolicyLink.Cursor = Cursors.Hand;

                            userEmail.Visibility = Visibility.Visible;
                            userEmail.Text = login;
                            // RegisterInput is hidden but keeps its text, which the Register step
                            // reads again as the lead email.
                            RegisterInput.Visibility = Visibility.Hidden;
                            emailLabel.Visibility = Visibility.Hidden;

                            EmailLabel2.Visibility = Visibility.Hidden;
                            email = login;
                            state = LoginState.Register;
                            File.WriteAllText(IdFile, "lead");
                            PingEndpoint.sendEvent("login-lead", ConfigurationManager.Configuration.UserId, login, portalConfigration.Id);
                        }
                    }
                }
                else if (state == LoginState.Register)
                {
                    // IsChecked is nullable, so an indeterminate box counts as not accepted.
                    if (RegulationConfirm.IsChecked != true)
                    {
                        AcceptError.Visibility = Visibility.Visible;

                    }
                    else
                    {
                        AcceptError.Visibility = Visibility.Hidden;

                        Console.WriteLine("register");
                        var request = (HttpWebRequest)WebRequest.Create(Manager.ApiUrl + "lead");
                        request.ContentType = "application/json";
                        request.Method = "POST";

                        string login = RegisterInput.Text;
                        using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                        {
                            var item = new
                            {
                                email = login
                            };
                            string json = JsonSerializer.Serialize(item);
                            streamWriter.Write(json);
                        }
                        {
                            // The body is read and ignored. A non-success status throws
                            // WebException, and the outer catch reports it.
                            HttpWebResponse httpResponse = (HttpWebResponse)(await request.GetResponseAsync());
                            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                var responseString = streamReader.ReadToEnd();

                            }
                        }
                        // The lead flag is set on the manager and persisted (1) so it survives a
                        // restart.
                        Manager.LeadUsed = true;
                        MessageBox.Show("Dziękujemy. Sprawdź swoją skrzynkę email i potwierdź swój adres aby kontynuować");
                        Manager.UserAccess = new AccessType { Access = "paidAccount" };
                        ConfigurationManager.Configuration.LeadUsed = 1;
                        ConfigurationManager.SaveConfiguration();
                        PingEndpoint.sendEvent("login-lead-correct", ConfigurationManager.Configuration.UserId, login, portalConfigration.Id);
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in either step lands here. State is changed only after a
                // successful reply, so the user can press the button again.
                MessageBox.Show("Wystąpił błąd połącznenia. Zamknij i uruchom aplikację pononownie");
            }
        }

        private void startButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void RegulationLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The rules window opens only after the address check, when this link has been made
            // visible.
            if (state != LoginState.CheckMail)
            {
                LicenceForm licenceForm = new LicenceForm(Manager);
                licenceForm.Show();
            }
        }
    }
}
