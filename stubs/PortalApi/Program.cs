// Stand-in for the portal's API (login, users, leads, calendar, documents, advice questions), the
// release-version address and the ping address, which can't be had here. It answers from
// data.json, or from the file given as its first argument, on the address that src/settings.json
// names.
using PortalApi;

var data = PortalApiHost.Load(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data.json"));
var app = PortalApiHost.Create(data, "http://localhost:5080");
Console.WriteLine("Portal API stand-in on http://localhost:5080");
app.Run();
