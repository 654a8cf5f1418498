using System;
using System.Windows.Media.Imaging;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Text.Encodings.Web;
using System.Collections.Generic;
using System.Linq;
using System.Text.Unicode;

namespace AsystentDyrektora.Models
{
    /// <summary>
    /// A document built from the API item. Text and dates are kept as strings and parsed on read.
    /// </summary>
    public class Document : BaseModel
    {
        private string description;
        private string publishedDate;
        private string createdDate;
        private bool hasBorder;
        private string icon;

        /// <summary>
        /// A new BitmapImage is created on every read, loading from the image url. A relative or
        /// malformed url throws UriFormatException.
        /// </summary>
        public BitmapSource DisplayImage
        {
            get
            {
                if (image == null)
                    return null;
                var bi = new BitmapImage();
                bi.BeginInit();
                bi.UriSource = new Uri(image, UriKind.Absolute);
                bi.EndInit();
                return bi;
            }
        }
        private string image { get; set; }

        public Document(SerializableItem item)
        {
            Id = item.Id;
            Title = item.Title;
            Url = item.Url;
            Description = item.Description;
            CreatedDate = item.CreatedDate;
            PublishedDate = item.PublishedDate;
            image = item.Image;
        }

        public string Description
        {
            get { return description; }
            set { 
                if(description != value)
                {
                    // Stores the cleaned text: tag-shaped markup removed, newlines dropped, then
                    // trimmed. For example, "<p>Hello\n world</p> " becomes "Hello world".
                    description = Regex.Replace(value, @"<(.|\n)*?>", string.Empty).Replace("\n", "").Trim();
                    RaisePropertyChanged("Description");
                    RaisePropertyChanged("ShortDescription");
                }
            }
        }

        /// <summary>
        /// PublishedDate is the source for DocumentDate and FormattedDate.
        /// </summary>
        public string PublishedDate
        {
            get
            {
                return publishedDate;
            }
            set {
                if(publishedDate != value)
                {
                    publishedDate = value;
                    RaisePropertyChanged("PublishedDate");
                    RaisePropertyChanged("DocumentDate");
                    RaisePropertyChanged("FormattedDate");
                }
            }
        }

        public string CreatedDate {
            get
            {
                return createdDate;
            
            }
            set {
                if(createdDate != value)
                {
                    createdDate = value;
                    RaisePropertyChanged("CreatedDate");
                    RaisePropertyChanged("DocumentDate");
                    RaisePropertyChanged("FormattedDate");
                }
            } 
        
        }
        /// <summary>
        /// Cuts at a word boundary like CalendarEvent, but with a limit of 100, and "..." is always
        /// appended. Word lengths are summed without spaces. For example, twenty 5-letter words
        /// (119 characters) sum to 100, so all are kept and still end with "...".
        /// </summary>
        public string ShortDescription
        {
            get {
                if(Description.Length < 100)
                {
                    return Description;
                }
                else
                {
                    char[] separator = new char[] { ' ' };
                    string[] splitted = Description.Split(separator);
                    var resultWords = new List<string>();
                    var length = 0;
                    var index = 0;
                    while (length < 100)
                    {
                        if (index == splitted.Length)
                        {
                            break;
                        }
                        length += splitted[index].Length;
                        if(length > 100)
                        {
                            break;
                        }
                        resultWords.Add(splitted[index]);
                        index++;
                    }
                    var joined = string.Join(" ", resultWords);
                    // A trailing comma on the last kept word is dropped before the dots.
                    if (joined.EndsWith(','))
                    {
                        joined = joined.Substring(0, joined.Length - 1);
                    }
                    return $"{joined}...";

                }
            }
        }

        /// <summary>
        /// Parsed on every read. An unparsable PublishedDate throws here and in FormattedDate.
        /// </summary>
        public DateTime DocumentDate { 
            get {
                return DateTime.Parse(PublishedDate);
            } 
        }

        public string FormattedDate { 
            get
            {
                // Day, full Polish month name and year.
                return DocumentDate.ToString("dd MMMM yyyy", new System.Globalization.CultureInfo("pl"));
            }
        }

        /// <summary>
        /// Set by the view models from the item's position in the list.
        /// </summary>
        public bool HasBorder {
            get
            {
                return hasBorder;
            }
            set
            {
                if(hasBorder != value)
                {
                    hasBorder = value;
                    RaisePropertyChanged("HasBorder");
                    RaisePropertyChanged("BorderWidth");
                }
                
            }
        }

        public string BorderWidth {
            get
            {
                // Margin-style thickness: a 1-unit bottom border, or none.
                return HasBorder ? "0,0,0,1" : "0,0,0,0";
            }
        }

        /// <summary>
        /// A plain holder with no change notification, so bindings do not see later assignments.
        /// </summary>
        public string PlaybackIcon {
            get => icon;
            set => icon = value;
        }


        /// <summary>
        /// API field names differ from the property names, e.g. docId maps to Id and leadText to
        /// Description.
        /// </summary>
        public class SerializableItem
        {
            [JsonPropertyName("docId")]
            public string Id { get; set; }
            [JsonPropertyName("title")]
            public string Title { get; set; }
            [JsonPropertyName("url")]
            public string Url { get; set; }
            [JsonPropertyName("leadText")]
            public string Description { get; set; }
            [JsonPropertyName("createdDate")]
            public string CreatedDate { get; set; }
            [JsonPropertyName("publishedDate")]
            public string PublishedDate { get; set; }
            [JsonPropertyName("image")]
            public string Image { get; set; }
        }
    }
}
