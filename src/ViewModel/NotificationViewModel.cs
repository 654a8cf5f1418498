using AsystentDyrektora.Models;
using Helpers.Managers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace AsystentDyrektora.ViewModel
{
    public class NotificationViewModel
    {
        public ObservableCollection<NotificationModel> Notifications { get; set; }
        public delegate void LogoutUserHandler();

        /// <summary>
        /// Static, so one handler serves every instance. It must be assigned before a 401 response
        /// arrives.
        /// </summary>
        public static LogoutUserHandler LogoutUser;


        /// <summary>
        /// Returns updated advice answers newest first. It returns null when there is no token, no
        /// internet connection, or the server answers 401. Other failures throw UrlException with
        /// the url.
        /// </summary>
        public ObservableCollection<NotificationModel> LoadModels(string apiUrl, string token)
        {
            if (token == null || !InternetAvailability.IsInternetAvailable())
                return null;
            var url = $"{apiUrl}current-user/take-advice/questions?onlyUpdated";
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.PreAuthenticate = true;
                request.Method = "GET";
                // The token is sent as a bearer Authorization header.
                request.Headers.Add("Authorization", "Bearer " + token);
                HttpWebResponse httpWebResponse = (HttpWebResponse)request.GetResponse();
                System.Console.WriteLine("pobrane");
                using var responseReader = new System.IO.StreamReader(httpWebResponse.GetResponseStream());
                var downloadedData = responseReader.ReadToEnd();
                var result = JsonSerializer.Deserialize<Events>(downloadedData);
                // Keeps only items flagged updated_for_customer and changed on or after a fixed
                // cutoff. DocumentDate parses status_changed_date, so a missing or malformed date
                // throws and becomes UrlException.
                result.items = result.items.Where(x => x.Updated && x.DocumentDate.CompareTo(new DateTime(2021, 3, 1)) >= 0)
                    .OrderByDescending(x=>x.DocumentDate).ToList();
                Notifications = new ObservableCollection<NotificationModel>();
                foreach (var item in result.items)
                {
                    Notifications.Add(item);
                }
                return Notifications;
            }
            catch (WebException e)
            {
                // A 401 means the token was rejected: the user is logged out and null is returned
                // instead of throwing.
                if (e.Response is HttpWebResponse errorResponse && errorResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    LogoutUser.Invoke();
                }
                else
                {
                    throw new UrlException(e.Message, url, e);
                }
            }
            catch (Exception e)
            {
                throw new UrlException(e.Message, url, e);
            }
            return null;
        }

        private class Events
        {
            [JsonPropertyName("items")]
            public System.Collections.Generic.List<NotificationModel> items { get; set; }
        }
    }
}
