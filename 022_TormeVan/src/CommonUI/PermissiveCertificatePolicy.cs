using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// Accepts, besides the certificates that pass the usual checks, a server certificate issued to the given
    /// subject (a self-signed application server certificate); with an empty subject nothing more is accepted.
    /// </summary>
    public class PermissiveCertificatePolicy
    {
        private static PermissiveCertificatePolicy _current;
        private readonly string _subjectName;

        private PermissiveCertificatePolicy(string subjectName)
        {
            _subjectName = subjectName;
            ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;
        }

        public static void Enact(string subjectName)
        {
            if (_current != null)
                ServicePointManager.ServerCertificateValidationCallback -= _current.RemoteCertificateValidate;
            _current = new PermissiveCertificatePolicy(subjectName);
        }

        private bool RemoteCertificateValidate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            if (errors == SslPolicyErrors.None)
                return true;
            return !string.IsNullOrEmpty(_subjectName) && certificate != null && certificate.Subject == _subjectName;
        }
    }
}
