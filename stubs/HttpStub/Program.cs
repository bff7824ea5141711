// HttpStub stands in for the vendors' REST servers (VAST VMS, Zerto ZVM, Cohesity Helios, ...) that the
// collector plugins call. It listens on 127.0.0.1 and answers each request from a folder the tester writes:
// <folder>/routes.txt says which request gets which status, response headers and body file.
//
//   dotnet HttpStub.dll --folder DIR [--port N] [--https] [--cert FILE.crt]
//
// routes.txt: one route a line (blank lines and lines starting with # are skipped), columns split by "|":
//   METHOD PATH[?QUERY] | STATUS | BODYFILE | RESPONSE HEADERS | CONDITION | CONDITION ...
//   PATH matches the request path exactly (ignoring case); with ?QUERY the raw query must match as well,
//   without it any query matches. BODYFILE is relative to the folder ("-" or empty: no body). RESPONSE HEADERS
//   is "Name: value; Name: value" (optional; a piece without ':' belongs to the header before it, as in
//   "Set-Cookie: A=1; Path=/"; a header named twice is sent twice; a value "{request Name}" is the request's
//   header Name, as a tus upload's answer gives back its Content-Length as Upload-Offset). Each CONDITION (optional) is
//   "header Name: value" (the request has that header value) or "body TEXT" (the request body contains TEXT).
//   The first route that matches answers; no match answers 404.
// --port 0 (the default) takes a free port; "Listening on URL" is printed once the server is up.
// --https serves TLS with a self-signed certificate for 127.0.0.1 and localhost: FILE.crt (PEM) and FILE.key
// are reused when present, else made at start and written there, so a tester can trust FILE.crt.
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

string folder = null, certFile = null;
int port = 0;
bool https = false;
for (int i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--folder": folder = args[++i]; break;
        case "--port": port = int.Parse(args[++i]); break;
        case "--https": https = true; break;
        case "--cert": certFile = args[++i]; break;
    }
}
if (folder == null || !File.Exists(Path.Combine(folder, "routes.txt")))
{
    Console.Error.WriteLine("Usage: HttpStub --folder DIR (holding routes.txt) [--port N] [--https] [--cert FILE.crt]");
    return 2;
}

var routes = Route.Load(folder);
var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { Args = Array.Empty<string>() });
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port, listen =>
{
    if (https)
        listen.UseHttps(Certificate.GetOrCreate(certFile));
}));
var app = builder.Build();
app.Run(async context =>
{
  try
  {
    var request = context.Request;
    string body;
    using (var reader = new StreamReader(request.Body))
        body = await reader.ReadToEndAsync();

    var route = routes.FirstOrDefault(r => r.Matches(request, body));
    Console.WriteLine($"{request.Method} {request.Path}{request.QueryString} -> {(route == null ? 404 : route.Status)}");
    if (route == null)
    {
        context.Response.StatusCode = 404;
        await context.Response.WriteAsync("HttpStub: no route for " + request.Method + " " + request.Path + request.QueryString);
        return;
    }

    context.Response.StatusCode = route.Status;
    foreach (var header in route.ResponseHeaders)
        context.Response.Headers.Append(header.Key, header.Value.StartsWith("{request ") && header.Value.EndsWith("}")
            ? request.Headers[header.Value[9..^1]].ToString() : header.Value);
    if (route.BodyFile != null)
    {
        if (!context.Response.Headers.ContainsKey("Content-Type"))
            context.Response.ContentType = "application/json";
        var bytes = File.ReadAllBytes(Path.Combine(folder, route.BodyFile));
        context.Response.ContentLength = bytes.Length;
        await context.Response.Body.WriteAsync(bytes);
    }
  }
  catch (Exception e)
  {
    Console.WriteLine(e);
    throw;
  }
});

await app.StartAsync();
var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
Console.WriteLine("Listening on " + address);
await app.WaitForShutdownAsync();
return 0;

class Route
{
    public string Method, Path, Query, BodyFile;
    public int Status;
    public List<KeyValuePair<string, string>> ResponseHeaders = new();
    public List<KeyValuePair<string, string>> RequestHeaders = new();
    public List<string> BodyContains = new();

    public static List<Route> Load(string folder)
    {
        var routes = new List<Route>();
        foreach (var raw in File.ReadAllLines(System.IO.Path.Combine(folder, "routes.txt")))
        {
            var line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            var columns = line.Split('|').Select(c => c.Trim()).ToArray();
            var request = columns[0].Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var target = request[1].Split('?', 2);
            var route = new Route
            {
                Method = request[0],
                Path = target[0],
                Query = target.Length > 1 ? "?" + target[1] : null,
                Status = int.Parse(columns[1]),
                BodyFile = columns.Length > 2 && columns[2] != "-" && columns[2] != "" ? columns[2] : null,
            };
            if (columns.Length > 3)
                route.ResponseHeaders = ParseHeaders(columns[3]);
            foreach (var condition in columns.Skip(4))
            {
                if (condition.StartsWith("header "))
                    route.RequestHeaders.AddRange(ParseHeaders(condition.Substring(7)));
                else if (condition.StartsWith("body "))
                    route.BodyContains.Add(condition.Substring(5));
                else
                    throw new FormatException("Unknown condition in routes.txt: " + condition);
            }
            routes.Add(route);
        }
        return routes;
    }

    // A piece without ':' goes on with the header before it ("Set-Cookie: A=1; Path=/", "Cookie: A=1; B=2").
    static List<KeyValuePair<string, string>> ParseHeaders(string text)
    {
        var headers = new List<KeyValuePair<string, string>>();
        foreach (var piece in text.Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            var h = piece.Split(':', 2);
            if (h.Length == 1 && headers.Count > 0)
                headers[^1] = new KeyValuePair<string, string>(headers[^1].Key, headers[^1].Value + "; " + piece.Trim());
            else
                headers.Add(new KeyValuePair<string, string>(h[0].Trim(), h[1].Trim()));
        }
        return headers;
    }

    public bool Matches(HttpRequest request, string body) =>
        string.Equals(Method, request.Method, StringComparison.OrdinalIgnoreCase)
        && string.Equals(Path, request.Path.Value, StringComparison.OrdinalIgnoreCase)
        && (Query == null || Query == request.QueryString.Value)
        && RequestHeaders.All(h => request.Headers[h.Key].ToString() == h.Value)
        && BodyContains.All(body.Contains);
}

static class Certificate
{
    public static X509Certificate2 GetOrCreate(string certFile)
    {
        string keyFile = certFile == null ? null : System.IO.Path.ChangeExtension(certFile, ".key");
        if (certFile != null && File.Exists(certFile) && File.Exists(keyFile))
            return Exportable(X509Certificate2.CreateFromPemFile(certFile, keyFile));

        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        names.AddDnsName("localhost");
        // Mono's TLS checks the host name of https://127.0.0.1 against the DNS names only.
        names.AddDnsName("127.0.0.1");
        request.CertificateExtensions.Add(names.Build());
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
        var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
        if (certFile != null)
        {
            File.WriteAllText(certFile, certificate.ExportCertificatePem());
            File.WriteAllText(keyFile, rsa.ExportPkcs8PrivateKeyPem());
        }
        return Exportable(certificate);
    }

    // Kestrel on Linux needs the key in an exportable, loaded form.
    static X509Certificate2 Exportable(X509Certificate2 certificate) =>
        X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
}
