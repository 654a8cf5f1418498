// Stand-in for the portal's API: the endpoints the program calls, answered from PortalData.
// Tests start it in-process with their own data on a free loopback port ("http://127.0.0.1:0").
using System.Globalization;
using System.Text.Json;

namespace PortalApi
{
    public static class PortalApiHost
    {
        private record Credentials(string Login, string Password);

        private record Lead(string Email);

        public static PortalData Load(string path)
        {
            return JsonSerializer.Deserialize<PortalData>(File.ReadAllText(path), JsonSerializerOptions.Web);
        }

        public static WebApplication Create(PortalData data, string url)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();

            app.MapPost("/login", (Credentials credentials) =>
            {
                var user = data.Users.FirstOrDefault(item => item.Login == credentials.Login && item.Password == credentials.Password);
                return user == null
                    ? Results.Json(new { error = "Nieprawidłowy login lub hasło" }, statusCode: StatusCodes.Status401Unauthorized)
                    : Results.Json(new { token = user.Token });
            });

            app.MapGet("/current-user", (HttpRequest request) =>
            {
                var user = FindUser(data, request);
                return user == null ? Results.Unauthorized() : Results.Json(new { login = user.Login, name = user.Name });
            });

            app.MapGet("/email-exists", (string email) =>
            {
                lock (data.Leads)
                {
                    return Results.Json(new { exists = data.Users.Any(item => item.Login == email) || data.Leads.Contains(email) });
                }
            });

            app.MapPost("/lead", (Lead lead) =>
            {
                lock (data.Leads)
                {
                    data.Leads.Add(lead.Email);
                }
                return Results.Json(new { email = lead.Email });
            });

            app.MapGet("/calendar", (HttpRequest request) =>
            {
                var from = DateTime.ParseExact(request.Query["dateFrom"], "yyyyMMdd", CultureInfo.InvariantCulture);
                var items = data.Calendar.Where(item => Date(item.DateFrom).Date >= from).OrderBy(item => Date(item.DateFrom));
                return Results.Json(new { items });
            });

            app.MapGet("/documents", (HttpRequest request) =>
            {
                var indexes = request.Query["indexes"].Select(int.Parse).ToList();
                var withImage = request.Query["ex[image]"] == "1";
                var items = data.Documents
                    .Where(item => indexes.Contains(item.Index))
                    .OrderByDescending(item => Date(item.PublishedDate))
                    .Take(int.Parse(request.Query["perPage"]))
                    .Select(item => new
                    {
                        docId = item.DocId,
                        title = item.Title,
                        url = item.Url,
                        leadText = item.LeadText,
                        createdDate = item.CreatedDate,
                        publishedDate = item.PublishedDate,
                        image = withImage ? item.Image : null
                    });
                return Results.Json(new { items });
            });

            app.MapGet("/current-user/take-advice/questions", (HttpRequest request) =>
            {
                var user = FindUser(data, request);
                if (user == null)
                {
                    return Results.Unauthorized();
                }
                var onlyUpdated = request.Query.ContainsKey("onlyUpdated");
                return Results.Json(new { items = user.Questions.Where(item => !onlyUpdated || item.UpdatedForCustomer) });
            });

            app.MapGet("/release-version", () => data.ReleaseVersion);

            app.MapPost("/ping", async (HttpRequest request) =>
            {
                using var reader = new StreamReader(request.Body);
                Console.WriteLine("ping: " + await reader.ReadToEndAsync());
                return Results.Accepted();
            });

            return app;
        }

        private static PortalUser FindUser(PortalData data, HttpRequest request)
        {
            var authorization = request.Headers.Authorization.ToString();
            return authorization.StartsWith("Bearer ")
                ? data.Users.FirstOrDefault(item => item.Token == authorization.Substring("Bearer ".Length))
                : null;
        }

        private static DateTime Date(string value)
        {
            return DateTime.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
