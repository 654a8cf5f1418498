using System;

namespace AsystentDyrektora.Models
{
    /// <summary>
    /// Adds read state to Document for the news list.
    /// </summary>
    public class News : Document
    {
        private bool clicked;

        public News(SerializableItem item) : base(item)
        {
            
        }

        public bool Clicked
        {
            get
            {
                return clicked;
            }
            set
            {
                if(clicked != value)
                {
                    clicked = value;
                    RaisePropertyChanged("Clicked");
                    RaisePropertyChanged("DotIcon");
                    RaisePropertyChanged("FontWeight");
                }
            }
        }

        /// <summary>
        /// A green dot marks items newer than two days that have not been clicked. FontWeight uses
        /// the same rule, so change both together.
        /// </summary>
        public string DotIcon
        {
            get
            {
                // Age is checked against DateTime.Now on each read, and no notification is raised
                // as an item ages, so a binding updates only when re-read.
                if(DocumentDate <= DateTime.Now.AddDays(-2))
                {
                    return "";
                }
                else if (Clicked)
                {
                    return "";
                }
                return "icons/green_dot.png";
            }
        }

        public string FontWeight
        {
            get
            {
                if (DocumentDate <= DateTime.Now.AddDays(-2))
                {
                    return "Regular";
                }
                else if (Clicked)
                {
                    return "Regular";
                }
                return "Bold";
            }
        }
    }
}
