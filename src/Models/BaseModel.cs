using System.ComponentModel;
using System.Text.Json.Serialization;

namespace AsystentDyrektora.Models
{
    /// <summary>
    /// Shared id, title and url with change notification. Each setter raises PropertyChanged only
    /// when the value differs, so assigning the same value is silent.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        private string id;
        private string title;
        private string url;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }


        public string Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    RaisePropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// System.Text.Json skips Title; derived constructors copy it from their SerializableItem
        /// instead.
        /// </summary>
        [JsonIgnore]
        public string Title
        {
            get { return title; }
            
            set
            {
                if (title != value)
                {
                    title = value;
                    RaisePropertyChanged("Title");
                }
            }
        }

      

        public string Url
        {
            get { return url; }
            set
            {
                if (url != value)
                {
                    url = value;
                    RaisePropertyChanged("Url");
                }
            }
        }

    }
}
