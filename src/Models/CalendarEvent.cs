using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace AsystentDyrektora.Models
{
    public class CalendarEvent : BaseModel
    {
        /// <summary>
        /// A public field. System.Text.Json ignores fields unless field serialization is enabled,
        /// so this attribute only matters in that case.
        /// </summary>
        [JsonPropertyName("dateFrom")]
        public string dateFrom;

        public CalendarEvent(SerializableItem item)
        {
            Id = item.Id;
            Title = item.Title;
            Url = item.Url;
            // Setting DateFrom also raises FormattedDate and EventDate.
            DateFrom = item.PublishDate;
        }

        /// <summary>
        /// Titles of 40 characters or more are cut at a word boundary. Word lengths are summed
        /// without spaces, so the result can exceed 40 characters. For example, ten 4-letter words
        /// sum to exactly 40, and all ten are kept (49 characters).
        /// </summary>
        public string ShortDescription
        {
            get
            {
                if (Title.Length < 40)
                {
                    return Title;
                }
                else
                {
                    char[] separator = new char[] { ' ' };
                    string[] splitted = Title.Split(separator);
                    var resultWords = new List<string>();
                    var length = 0;
                    var index = 0;
                    while (length < 40)
                    {
                        if (index == splitted.Length)
                        {
                            break;
                        }
                        length += splitted[index].Length;
                        if (length > 40)
                        {
                            break;
                        }
                        resultWords.Add(splitted[index]);
                        index++;
                    }
                    var joined = string.Join(" ", resultWords);
                    // A trailing comma on the last kept word is dropped.
                    if (joined.EndsWith(','))
                    {
                        joined = joined.Substring(0, joined.Length - 1);
                    }
                    // " ..." is appended only when some words were left out.
                    return index == splitted.Length ? joined : $"{joined} ...";
                }
            }
        }

        [JsonIgnore]
        public string DateFrom {
            get { return dateFrom; }
            set
            {
                if(dateFrom != value)
                {
                    dateFrom = value;
                    RaisePropertyChanged("DateFrom");
                    RaisePropertyChanged("FormattedDate");
                    RaisePropertyChanged("EventDate");
                }
            }
        }

        /// <summary>
        /// Parsed on every read with the current culture. An unparsable dateFrom throws here and in
        /// FormattedDate.
        /// </summary>
        public DateTime EventDate
        {
            get { return DateTime.Parse(DateFrom); }
        }

        public string FormattedDate
        {
            // Day and full Polish month name, without the year.
            get { return this.EventDate.ToString("dd MMMM", new System.Globalization.CultureInfo("pl")); }

        }

        public class SerializableItem
        {
            [JsonPropertyName("id")]
            public string Id { get; set; }
            [JsonPropertyName("title")]
            public string Title { get; set; }
            [JsonPropertyName("url")]
            public string Url { get; set; }
            [JsonPropertyName("dateFrom")]
            public string PublishDate { get; set; }
        }
    }
}
