using AsystentDyrektora.Models;
using Helpers.Managers;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace AsystentDyrektora.Forms
{
    /// <summary>
    /// The choice of the portal, shown while Configuration has none.
    /// </summary>
    public partial class SelectPartner : Window
    {
        private readonly List<SelectPartnerModel> partners;

        public SelectPartner(List<SelectPartnerModel> partners)
        {
            InitializeComponent();
            this.partners = partners;
            Partners.ItemsSource = partners;
        }

        private void Partner_Click(object sender, MouseButtonEventArgs e)
        {
            var chosen = ((FrameworkElement)sender).DataContext;
            foreach (var partner in partners)
            {
                partner.IsSelected = partner == chosen;
            }
        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
            var chosen = partners.FirstOrDefault(partner => partner.IsSelected);
            if (chosen != null)
            {
                ConfigurationManager.Configuration.PortalId = chosen.ID;
                ConfigurationManager.SaveConfiguration();
                Close();
            }
        }
    }
}
