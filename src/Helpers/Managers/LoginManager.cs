using Helpers.Models;
using System.Diagnostics;

namespace Helpers.Managers
{
    /// <summary>
    /// The signed-in state for the chosen portal.
    /// </summary>
    public class LoginManager
    {
        private readonly PortalConfigration portalConfigration;

        public string token;

        public bool LeadUsed;

        public AccessType UserAccess;

        public LoginManager(PortalConfigration portalConfigration)
        {
            this.portalConfigration = portalConfigration;
        }

        public string ApiUrl
        {
            get { return portalConfigration.ApiUrl; }
        }

        /// <summary>
        /// Opens the default browser; with onPortal the url is a path on the portal's site.
        /// </summary>
        public void OpenUrl(string url, bool onPortal)
        {
            var address = onPortal ? portalConfigration.Url + url : url;
            Process.Start(new ProcessStartInfo(address) { UseShellExecute = true });
        }
    }
}
