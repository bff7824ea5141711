using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Selrifen.Licensing
{
    public class LicenseCrypto
    {

        protected const int RSA_KEY_SIZE = 512;
        protected const int SALT_CHARS = 5;

        protected string PROD_PUBLIC_KEY =
            "<RSAKeyValue><Modulus>veFi5xcFHvhrSl+wkfMxgZrJYReuR+WRx/1qcGXaP5hEmgUcnsvDSCBAi6cjPpOHO9E+KeNGCZQ3i1PnPoQ4MQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        protected string TEST_PUBLIC_KEY =
            "<RSAKeyValue><Modulus>xCyk+AGcCQ9f5rTJR8nX6xGbkaHAm7hn1senkXpS9bSSh1D2CRWkFwy4JUZ/l23vfm1VkRVioTXQbWUmaAELyQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        protected RSACryptoServiceProvider prodRsaProvider; //used for producing real licenses for customers
        protected RSACryptoServiceProvider testRsaProvider; //used for clearly-marked test licenses, which are EXEcuted by agents, globally



        protected HashAlgorithm hashAlgorithm = new SHA1CryptoServiceProvider();
        protected ASCIIEncoding asciiEncoding = new ASCIIEncoding();
        protected Random random = new Random();



        public LicenseCrypto()
        {
            InitializeKeys(PROD_PUBLIC_KEY, TEST_PUBLIC_KEY);
        }



        protected void InitializeKeys(string prodKey, string testKey)
        {
            //We can create public keys from private keys, but not vice versa.
            CspParameters cspParams = new CspParameters();
            cspParams.Flags = CspProviderFlags.UseMachineKeyStore | CspProviderFlags.UseNonExportableKey;

            //RSA is fairly slow, so to save time we create just one instance of each RSA provider,
            //and pre-load it with the keys in each case. Later we call prodRsaProvider.VerifyData(),
            //and whether we pass "" or string_PUBLIC_KEY as a param, we'll get the same answer:
            //controlling whether or not the public key is used to the verify the data is our
            //responsibility.
            //we then pre-initialize providers that we'll use later
            prodRsaProvider = new RSACryptoServiceProvider(RSA_KEY_SIZE, cspParams);
            prodRsaProvider.FromXmlString(prodKey);

            testRsaProvider = new RSACryptoServiceProvider(RSA_KEY_SIZE, cspParams);
            testRsaProvider.FromXmlString(testKey);
        }



        public bool VerifySignature(string license, string signature)
        {
            if (signature == null || signature.Length <= SALT_CHARS)
            {
                return false;
            }

            //remove and save the salt
            string salt = signature.Substring(0, SALT_CHARS);

            byte[] data = asciiEncoding.GetBytes(license + salt);
            byte[] licenseSignature = UrlTokenDecode(signature.Substring(SALT_CHARS));

            if (data == null || licenseSignature == null) { return false; }

            bool isVerified;
            try
            {
                isVerified = prodRsaProvider.VerifyData(data, hashAlgorithm, licenseSignature);
                if (!isVerified && LicenseUtil.IsBLicense(license))
                {
                    isVerified = testRsaProvider.VerifyData(data, hashAlgorithm, licenseSignature);
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
            return isVerified;
        }

        /// <summary>
        /// Gets a valid string that can be encoded/decoded with the url
        /// allowed characters (instead of the following base64 "+/=") we will use
        /// -_0 .
        /// To do this, we turn the equals into a digit, and then change the trailing equal to that digit
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        protected byte[] UrlTokenDecode(string input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            int length = input.Length;
            if (length < 1)
            {
                return new byte[0];
            }
            int paddingCount = input[length - 1] - '0';
            if ((paddingCount < 0) || (paddingCount > 10))
            {
                return null;
            }
            char[] inArray = new char[(length - 1) + paddingCount];
            for (int i = 0; i < (length - 1); i++)
            {
                char ch = input[i];
                switch (ch)
                {
                    case '-':
                        inArray[i] = '+';
                        break;

                    case '_':
                        inArray[i] = '/';
                        break;

                    default:
                        inArray[i] = ch;
                        break;
                }
            }
            for (int j = length - 1; j < inArray.Length; j++)
            {
                inArray[j] = '=';
            }
            return Convert.FromBase64CharArray(inArray, 0, inArray.Length);
        }

    }
}
