using AsystentDyrektora.Models;
using Helpers.Managers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using AsystentDyrektora.Managers;
using System.Text.Json.Serialization;


namespace AsystentDyrektora.ViewModel
{
    class NewsViewModel
    {
        public ObservableCollection<News> LatestNews { get; set; }

        public Exception ApiException { get; set; }

        public delegate void DownloadCompletedEvent(ObservableCollection<News> documents);
        public DownloadCompletedEvent CompletedEvent;

        public delegate void ErrorOccuredEvent(Exception exception);
        public ErrorOccuredEvent ErrorEvent;

        public Visibility LoaderVisibility => itemsDownloaded ? Visibility.Hidden : Visibility.Visible;

        private bool itemsDownloaded = false;
        private int count;

        /// <summary>
        /// Starts an asynchronous fetch of news and returns at once. Results arrive through
        /// CompletedEvent, and failures through ErrorEvent and ApiException. A count of -1 means
        /// ConfigurationManager.NumberOfNews.
        /// </summary>
        public void LoadModels(string api_url, List<int> indices, int count = -1)
        {
            if (count == -1)
            {
                count = global::Helpers.Managers.ConfigurationManager.NumberOfNews;
            }
            this.count = count;
            List<string> indexParameters = new List<string>();
            // Cleared at the start of each load, so an error from an earlier call is not read as
            // this one's.
            ApiException = null;
            foreach (var index in indices)
            {
                // Each index becomes a repeated parameter, e.g. [3, 7] gives indexes=3&indexes=7.
                indexParameters.Add($"indexes={index}");
            }
            using var client = new WebClient();
            // At most 50 items come back per request.
            var url = $"{api_url}documents?perPage=50&" + string.Join('&', indexParameters);
            client.DownloadStringAsync(new Uri(url));
            client.DownloadStringCompleted += (sender, e) =>
            {
                if (e.Error != null)
                {
                    ApiException = e.Error;
                    ErrorEvent?.Invoke(e.Error);
                }
                else
                {
                    var result = JsonSerializer.Deserialize<Events>(e.Result);
                    LatestNews = new ObservableCollection<News>();
                    // Shows min(count, items returned); count 5 with 3 items shows 3. Every item
                    // except the last one shown gets a bottom border.
                    var itemsCount = count > result.items.Count ? result.items.Count : count;
                    for (int i = 0; i < itemsCount; i++)
                    {
                        var doc = new News(result.items[i]);
                        doc.HasBorder = i != (itemsCount - 1);
                        LatestNews.Add(doc);
                    }
                    CompletedEvent?.Invoke(LatestNews);
                    itemsDownloaded = true;
                }
            };
        }

        private class Events
        {
            /// <summary>
            /// News items use Document's JSON shape, since News derives from Document.
            /// </summary>
            [JsonPropertyName("items")]
            public System.Collections.Generic.List<Document.SerializableItem> items { get; set; }
        }
    }
}
