// .NET 5+ members the RestSql code calls that net48 lacks, written on what net48 and BouncyCastle have.
using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace Selrifen.RestSql.Common
{
    internal static class NetFrameworkPolyfills
    {
        /// <summary>RSA.ImportFromPem: imports the RSA public key of a PEM block.</summary>
        public static void ImportFromPem(this RSA rsa, string input)
        {
            using var reader = new StringReader(input);
            var key = new PemReader(reader).ReadObject() as RsaKeyParameters
                ?? throw new CryptographicException("No RSA public key found in the PEM text.");
            rsa.ImportParameters(DotNetUtilities.ToRSAParameters(key));
        }

        extension(Path)
        {
            /// <summary>Path.TrimEndingDirectorySeparator: drops one trailing separator unless the path is a root.</summary>
            public static string TrimEndingDirectorySeparator(string path) =>
                path.Length > 1 && (path[path.Length - 1] == Path.DirectorySeparatorChar || path[path.Length - 1] == Path.AltDirectorySeparatorChar)
                    && Path.GetPathRoot(path) != path
                    ? path.Substring(0, path.Length - 1)
                    : path;
        }
    }
}
