using System.Net.NetworkInformation;

namespace Helpers.Managers
{
    public static class InternetAvailability
    {
        public static bool IsInternetAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
