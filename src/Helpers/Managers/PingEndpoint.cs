using System;
using System.Net.Http;
using System.Net.Http.Json;

namespace Helpers.Managers
{
    /// <summary>
    /// Sends usage statistics to the ping address. A failure is only written to the console, so it
    /// never blocks a login.
    /// </summary>
    public static class PingEndpoint
    {
        private static readonly HttpClient client = new HttpClient();

        public static async void sendEvent(string eventName, string userId, string login, string portalId)
        {
            try
            {
                var response = await client.PostAsJsonAsync(Settings.Read<string>("pingUrl"), new { eventName, userId, login, portalId });
                response.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
