using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web.Script.Serialization;
using AppServer.Tests;
using Xunit;

namespace TormeVan.Tests
{
    [CollectionDefinition("TormeVanSite")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>
    /// The web UI started as README says (022_TormeVan/run-site.sh start: nginx + fastcgi-mono-server4) on free
    /// 127.0.0.1 ports, in front of its own application server (AppServerFixture, against APPSERVER_TEST_SQL). The site
    /// runs from a copy of 022_TormeVan/src (SITE) whose web.config points at that server; every other entry of the
    /// copy links to the checkout. The sign-in stand-in (stubs/AdvApi32Logon) accepts the fixture's administrator and two
    /// accounts no role holds yet (AppServerFixture.OperatorName, ColleagueName), which the server's directory stand-in
    /// (stubs/System.DirectoryServices, through the same list) finds.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        public const string Password = "Web-Test-1";
        public const string ColleagueName = @"TEST\appcolleague";
        public const string ColleagueSid = "S-1-5-21-2000-2000-2000-1003";

        private readonly string _folder, _script;
        private readonly Dictionary<string, string> _environment;
        public AppServerFixture Server { get; }
        public Uri Address { get; }

        public SiteFixture()
        {
            _folder = Path.Combine(Path.GetTempPath(), "tormevan-site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            string users = Path.Combine(_folder, "users.txt");
            File.WriteAllText(users, AppServerFixture.AdminName + ":" + Password + ":" + AppServerFixture.AdminSid + "\n" +
                AppServerFixture.OperatorName + ":" + Password + ":" + AppServerFixture.OperatorSid + "\n" + ColleagueName + ":" + Password + ":" + ColleagueSid + "\n");
            // The application server's directory reads the same accounts.
            Environment.SetEnvironmentVariable("SELRIFEN_LOGON_USERS", users);
            Server = new AppServerFixture();
            try
            {
                // A user added straight into zwebusers belongs to no parent group (usergroup_id NULL); sign-in refuses a
                // user whose parent group is not found.
                Server.Execute("UPDATE zwebusers SET usergroup_id = NULL WHERE sid = @sid", new SqlParameter("@sid", AppServerFixture.AdminSid));

                string root = RepositoryRoot();
                string site = Path.Combine(_folder, "src");
                Directory.CreateDirectory(site);
                foreach (string entry in Directory.GetFileSystemEntries(Path.Combine(root, "022_TormeVan", "src")))
                {
                    string name = Path.GetFileName(entry);
                    if (name == "web.config" || name == "App_Data" || name == "obj") continue;
                    // The web log's settings are the site's own: Global Settings rewrites them.
                    if (name == "WebUILogger.config") File.Copy(entry, Path.Combine(site, name));
                    else Symlink(entry, Path.Combine(site, name));
                }
                Directory.CreateDirectory(Path.Combine(site, "App_Data"));
                string webConfig = File.ReadAllText(Path.Combine(root, "022_TormeVan", "src", "web.config"))
                    .Replace("net.tcp://127.0.0.1:8010/SelrifenServerService", Server.Address.ToString())
                    .Replace("net.tcp://127.0.0.1:8012/SelrifenServerService/Reports", Server.ReportsAddress.ToString());
                File.WriteAllText(Path.Combine(site, "web.config"), webConfig);
                int port = FreePort();
                Address = new Uri("http://127.0.0.1:" + port + "/");
                string temp = Path.Combine(_folder, "tmp");
                Directory.CreateDirectory(temp);
                _script = Path.Combine(root, "022_TormeVan", "run-site.sh");
                _environment = new Dictionary<string, string>
                {
                    ["SITE"] = site,
                    ["SITE_PORT"] = port.ToString(),
                    ["FASTCGI_PORT"] = FreePort().ToString(),
                    ["SITE_STATE"] = Path.Combine(_folder, "state"),
                    ["SELRIFEN_LOGON_USERS"] = users,
                    ["TMPDIR"] = temp,
                };
                string output = RunScript("start");
                // The first request compiles the site; wait until the sign-in page answers without an error.
                for (int i = 0; Get("Login.aspx").Status != HttpStatusCode.OK; i++)
                {
                    if (i >= 60) throw new InvalidOperationException("The site did not start:\n" + output + Get("Login.aspx").Body);
                    System.Threading.Thread.Sleep(2000);
                }
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>A browser session: its cookies (another session's set back to return to it), no redirects followed.</summary>
        public CookieContainer Cookies { get; set; } = new CookieContainer();

        public void NewSession() => Cookies = new CookieContainer();

        public Response Get(string path) => Send("GET", path, null, null);

        /// <summary>A form posted back; headers, e.g. X-MicrosoftAjax: Delta=true for a partial (async) postback.</summary>
        public Response PostForm(string path, IDictionary<string, string> fields, IDictionary<string, string> headers = null)
        {
            string body = string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? "")));
            return Send("POST", path, "application/x-www-form-urlencoded", body, headers);
        }

        /// <summary>A web method of the JSON handler (SelrifenUI.asmx/Method), its arguments by name; returns "d".</summary>
        public object Call(string method, object arguments = null)
        {
            var json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            Response response = Send("POST", "SelrifenUI.asmx/" + method, "application/json; charset=utf-8", json.Serialize(arguments ?? new object()));
            if (response.Status != HttpStatusCode.OK)
                throw new InvalidOperationException(method + ": HTTP " + (int)response.Status + " " + response.Body);
            return json.Deserialize<Dictionary<string, object>>(response.Body)["d"];
        }

        /// <summary>Signs in through Login.aspx as a browser does (the form posted back with its view state).</summary>
        public Response SignIn(string user, string password)
        {
            Response page = Get("Login.aspx");
            return PostForm("Login.aspx", new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = Field(page.Body, "__VIEWSTATE"),
                ["__EVENTTARGET"] = "BtnLogin",
                ["__EVENTARGUMENT"] = "",
                ["LegacyReturnHash"] = "",
                ["TxtUser"] = user,
                ["TxtPassword"] = password,
            });
        }

        public void SignInAsAdmin()
        {
            NewSession();
            Response response = SignIn(AppServerFixture.AdminName, Password);
            if (response.Status != HttpStatusCode.Found)
                throw new InvalidOperationException("Sign-in failed: " + response.Body);
            // As a browser follows the redirect: the main page starts the session the web methods (read-only session
            // handlers, which don't keep a new session) then share.
            Get("Default.aspx");
        }

        private static string Field(string html, string name)
        {
            string marker = "name=\"" + name + "\"";
            int at = html.IndexOf(marker, StringComparison.Ordinal);
            if (at < 0) return "";
            int value = html.IndexOf("value=\"", at, StringComparison.Ordinal) + 7;
            return WebUtility.HtmlDecode(html.Substring(value, html.IndexOf('"', value) - value));
        }

        private Response Send(string method, string path, string contentType, string body, IDictionary<string, string> headers = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(new Uri(Address, path));
            request.Method = method;
            foreach (var header in headers ?? new Dictionary<string, string>()) request.Headers[header.Key] = header.Value;
            request.CookieContainer = Cookies;
            request.AllowAutoRedirect = false;
            // A connection of its own: Mono times a kept-alive connection's idle wait with a timer of 100 s that nothing
            // stops, and such timers firing as the runner unloads the tests' AppDomain can hang the runner there.
            request.KeepAlive = false;
            request.Timeout = request.ReadWriteTimeout = 600000;
            if (body != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                request.ContentType = contentType;
                using (Stream stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (var bytes = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(bytes);
                return new Response(response.StatusCode, response.Headers["Location"], response.ContentType, bytes.ToArray());
            }
        }

        public sealed class Response
        {
            public Response(HttpStatusCode status, string location, string contentType, byte[] bytes)
            {
                Status = status;
                Location = location;
                ContentType = contentType;
                Bytes = bytes;
                using (var reader = new StreamReader(new MemoryStream(bytes))) Body = reader.ReadToEnd();
            }

            /// <summary>The body as sent (a binary export).</summary>
            public byte[] Bytes { get; }

            public HttpStatusCode Status { get; }
            public string Location { get; }
            public string ContentType { get; }
            public string Body { get; }
        }

        public void Dispose()
        {
            if (_environment != null)
            {
                try { RunScript("stop"); } catch (Exception) { }
            }
            Server?.Dispose();
            if (_folder != null)
            {
                try { Directory.Delete(_folder, true); } catch (IOException) { }
            }
        }

        private string RunScript(string verb)
        {
            var start = new ProcessStartInfo("sh", "\"" + _script + "\" " + verb)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            foreach (var pair in _environment) start.EnvironmentVariables[pair.Key] = pair.Value;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new InvalidOperationException("run-site.sh " + verb + " failed:\n" + output);
                return output;
            }
        }

        private static void Symlink(string target, string link)
        {
            using (Process process = Process.Start(new ProcessStartInfo("ln", "-s \"" + target + "\" \"" + link + "\"") { UseShellExecute = false }))
                process.WaitForExit();
        }

        internal static string RepositoryRoot()
        {
            // tests/TormeVan.Tests/bin/<Configuration>/ -> the checkout
            string here = Path.GetDirectoryName(typeof(SiteFixture).Assembly.Location);
            return Path.GetFullPath(Path.Combine(here, "..", "..", "..", ".."));
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
