using AsystentDyrektora.Models;
using Helpers.Managers;
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace AsystentDyrektora.ViewModel
{
    /// <summary>
    /// Loads upcoming calendar events synchronously and keeps them for binding.
    /// </summary>
    public class CalendarViewModel
    {
        public ObservableCollection<CalendarEvent> CalendarEvents { get; set; }

        public CalendarViewModel() 
        {
           
        }

        /// <summary>
        /// Keeps at most count events, starting from today's local date in ascending order. For
        /// example, count 2 with 5 events returned keeps 2, and with 1 returned keeps 1.
        /// </summary>
        public void LoadModels(string apiUrl, int count = 2)
        {
            var url = $"{apiUrl}calendar?order[dateFrom]=asc&dateFrom={DateTime.Now.ToString("yyyyMMdd")}";
            using var client = new WebClient();
            try
            {
                var downloadedData = client.DownloadString(url);
                var result = JsonSerializer.Deserialize<Events>(downloadedData);
                // CalendarEvents is replaced only after download and parsing succeed, so on
                // failure it keeps its previous value.
                CalendarEvents = new ObservableCollection<CalendarEvent>();
                var itemsCount = count > result.items.Count ? result.items.Count : count;
                for (int i = 0; i < itemsCount; i++)
                {
                    CalendarEvents.Add(new CalendarEvent(result.items[i]));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // Every failure is rethrown as UrlException carrying the requested url.
                throw new UrlException(e.Message, url, e);
            }
        }

        private class Events
        {
            [JsonPropertyName("items")]
            public System.Collections.Generic.List<CalendarEvent.SerializableItem> items { get; set; }
        }
    }
}
