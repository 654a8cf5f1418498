using System.ComponentModel;

namespace AsystentDyrektora.Models
{
    /// <summary>
    /// A selectable portal entry. Only IsSelected raises change notifications, so bindings read the
    /// other properties once.
    /// </summary>
    public class SelectPartnerModel : INotifyPropertyChanged
    {
        public string ID { get; set; }

        public string BgColor { get; set; }

        public string TitleColor { get; set; }

        public string Title { get; set; }

        public string LeadText { get; set; }

        public string ApiUrl { get; set; }

        public string Logo { get; set; }

        private bool isSelected;
        public bool IsSelected { get => isSelected;
            set { 
                if(isSelected != value)
                {
                    isSelected = value;
                    RaisePropertyChanged("IsSelected");
                    // Icon is derived from IsSelected, so it must be raised together with it.
                    RaisePropertyChanged("Icon");
                }
            }
        }

        public string Icon
        {
            get { return !IsSelected ? "/icons/empty_portal.png" : "/icons/filled_portal.png"; }
        }
        
        protected void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
