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
    class DocumentViewModel
    {
        public ObservableCollection<Document> Documents { get; set; }

        public Exception ApiException { get; set; }

        public delegate void ErrorOccuredEvent(Exception exception);
        public ErrorOccuredEvent ErrorEvent;

        public delegate void DownloadCompletedEvent(ObservableCollection<Document> documents);
        public DownloadCompletedEvent CompletedEvent;

        public Visibility LoaderVisibility => itemsDownloaded ? Visibility.Hidden : Visibility.Visible;

        private bool itemsDownloaded = false;
        private int count;

        public DocumentViewModel() 
        {
            
        }

        /// <summary>
        /// Starts an asynchronous fetch and returns at once. Results arrive through CompletedEvent,
        /// and failures through ErrorEvent and ApiException. A count of -1 means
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
            foreach (var index in indices)
            {
                // Each index becomes its own repeated parameter, e.g. [3, 7] gives
                // indexes=3&indexes=7. An empty list leaves a trailing & after perPage=50.
                indexParameters.Add($"indexes={index}");
            }
            using var client = new WebClient();
            // At most 50 items come back per request, so a count above 50 still yields no more
            // than 50.
            var url = $"{api_url}documents?ex[image]=1&perPage=50&" + string.Join('&', indexParameters);
            client.DownloadStringAsync(new Uri(url));
            client.DownloadStringCompleted += (sender, e) =>
            {
                // On error, Documents keeps its previous value.
                if (e.Error != null)
                {
                    ApiException = e.Error;
                    ErrorEvent?.Invoke(e.Error);
                }
                else
                {
                    var result = JsonSerializer.Deserialize<Events>(e.Result);
                    Documents = new ObservableCollection<Document>();
                    // Shows min(count, items returned); count 5 with 3 items shows 3.
                    var itemsCount = count > result.items.Count ? result.items.Count : count;
                    for (int i = 0; i < itemsCount; i++)
                    {
                        var doc = new Document(result.items[i]);
                        // Every item except the last one shown gets a bottom border through
                        // BorderWidth.
                        doc.HasBorder = i != (itemsCount - 1);
                        Documents.Add(doc);
                    }
                    CompletedEvent?.Invoke(Documents);
                    itemsDownloaded = true;
                }
            };
        }

        private class Events
        {
            [JsonPropertyName("items")]
            public System.Collections.Generic.List<Document.SerializableItem> items { get; set; }
        }
    }
}
