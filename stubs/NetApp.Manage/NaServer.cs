// Stand-in for NetApp.Manage.NaServer of the ONTAP Manageability SDK: runs a ZAPI call by POSTing
// <netapp version=".."><api .../></netapp> to the filer's XML servlet with basic authentication and returns the
// <results> element; a failed status throws NaException, HTTP 401 throws NaAuthException.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Xml.Linq;

namespace NetApp.Manage
{
    public class NaServer
    {
        public enum TRANSPORT_TYPE { HTTP, HTTPS, TRANSPORT_TYPE_HTTP = HTTP }
        public enum AUTH_STYLE { AUTH_STYLE_BASIC }
        public enum SERVER_TYPE { SERVER_TYPE_FILER }

        private const string FilerServlet = "/servlets/netapp.servlets.admin.XMLrequest_filer";
        private const string FilerNamespace = "http://www.netapp.com/filer/admin";

        private readonly string _server;
        private readonly int _majorVersion, _minorVersion;
        private string _user, _password;

        public AUTH_STYLE Style { get; set; }
        public SERVER_TYPE ServerType { get; set; }
        public TRANSPORT_TYPE TransportType { get; set; }
        public int Port { get; set; } = 80;

        public NaServer(string server, int majorVersion, int minorVersion)
        {
            _server = server;
            _majorVersion = majorVersion;
            _minorVersion = minorVersion;
        }

        public void SetAdminUser(string user, string password)
        {
            _user = user;
            _password = password;
        }

        public NaElement Invoke(string api, params string[] args)
        {
            var request = new NaElement(api);
            for (int i = 0; i + 1 < args.Length; i += 2)
                request.AddChildElement(new NaElement(args[i], args[i + 1]));
            return InvokeElem(request);
        }

        public NaElement InvokeElem(NaElement request)
        {
            XNamespace ns = FilerNamespace;
            var body = new XElement(ns + "netapp", new XAttribute("version", _majorVersion + "." + _minorVersion), Qualify(request.ToXElement(), ns));
            string scheme = TransportType == TRANSPORT_TYPE.HTTPS ? "https" : "http";
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(_user + ":" + _password)));
                HttpResponseMessage response;
                try
                {
                    response = client.PostAsync($"{scheme}://{_server}:{Port}{FilerServlet}",
                        new StringContent("<?xml version='1.0' encoding='utf-8'?>" + body, Encoding.UTF8, "text/xml")).GetAwaiter().GetResult();
                }
                catch (Exception e)
                {
                    throw new NaException(e.Message, e);
                }
                using (response)
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                        throw new NaAuthException("Authorization failed");
                    string text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                        throw new NaException($"Server returned HTTP Error: {(int)response.StatusCode} {response.ReasonPhrase}");
                    XElement results = XDocument.Parse(text).Root?.Elements().FirstOrDefault(e => e.Name.LocalName == "results")
                        ?? throw new NaException("No results element in response");
                    if ((string)results.Attribute("status") != "passed")
                        throw new NaException((string)results.Attribute("reason") ?? "API invoke failed");
                    return NaElement.FromXElement(StripNamespace(results));
                }
            }
        }

        private static XElement Qualify(XElement element, XNamespace ns) =>
            new XElement(ns + element.Name.LocalName, element.HasElements ? (object)element.Elements().Select(e => Qualify(e, ns)) : element.Value);

        private static XElement StripNamespace(XElement element) =>
            new XElement(element.Name.LocalName, element.HasElements ? (object)element.Elements().Select(StripNamespace) : element.Value);
    }
}
