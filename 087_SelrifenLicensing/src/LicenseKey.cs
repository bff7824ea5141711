/*
 * Turns a stored license string into verified fields and answers expiry and maintenance questions
 * about it. FromString is the entry point. The private constructor keeps the raw text, creates the
 * shared LicenseCrypto on first use and calls ParseLicense. ParseLicense either recognises a free
 * SKU, or checks the signature after the last ':' and splits the signed part into fields. Any
 * failure surfaces as FormatException, which FromString turns into null, and
 * LicenseModules.IsLicenseV2 on the SKU chooses between two field layouts.
 */
using System;
using System.Linq;
using System.Web;

namespace Selrifen.Licensing
{
    public class LicenseKey
    {
        /// <summary>
        /// Codes stored in LicenseType; ExpiringDays treats EVALUATION differently from the others.
        /// </summary>
        public const string PERPETUAL = "1";
        public const string EXPIRING = "0";
        public const string EVALUATION = "2";
        public const string BASICS = "3";
        public const string MSPP = "4";
        public const char SKU_SEP = '/';

        #region Member Variables

        /// <summary>
        /// Shared by every instance and built by the first constructor call, so later licenses
        /// reuse the loaded RSA keys instead of rebuilding them.
        /// </summary>
        protected static LicenseCrypto crypto = null;
        /// <summary>
        /// In the pre-V2 layout, a maintenance field with this value means the maintenance date
        /// equals the expiration date.
        /// </summary>
        public static string MAINTENANCE_EQUALS = "=";

        protected const char SEP = ':';

        #endregion



        #region Properties
        /// <summary>
        /// The exact text passed in, salt and signature included, which ToString returns.
        /// </summary>
        protected string stringValue;
        #endregion

        public string Sku { get; protected set; }
        public string Company { get; protected set; }
        public int Units { get; protected set; }


        public string SqlInstance { get; protected set; }

        public string DbName { get; protected set; }

        public string HostName { get; protected set; }
        public string LicenseType { get; protected set; }
        public string ExpirationDate { get; protected set; }
        public string MaintenanceDate { get; protected set; }




        #region Ctor
        /// <summary>
        /// Leaves every property unset; only derived classes can call it.
        /// </summary>
        protected LicenseKey()
        {
        }

        /// <summary>
        /// This ctor throws FormatException if the license is invalid,
        /// such as when it was created for a different installation of GROOVE
        /// </summary>
        /// <param name="license"></param>
        private LicenseKey(string license)
        {
            stringValue = license;

            if (crypto == null)
            {
                crypto = new LicenseCrypto();
            }

            // ParseLicense wraps any failure, a null license included, in FormatException.
            ParseLicense(license);
        }
        #endregion


        public override string ToString()
        {
            return stringValue;
        }


        /// <summary>
        /// Gives null instead of throwing for a license that fails to parse or verify; an exception
        /// while creating LicenseCrypto is not caught here.
        /// </summary>
        public static LicenseKey FromString(string license)
        {
            try
            {
                return new LicenseKey(license);
            }
            catch (FormatException)
            {
                return null;
            }
        }



        public bool IsExpired()
        {
            // A null date means no expiration, so perpetual licenses never expire. This is a
            // string comparison against LicenseUtil.FormatDate(DateTime.Today), so it orders dates
            // correctly only if that format sorts by date; a date equal to today is not expired.
            return ExpirationDate != null && ExpirationDate.CompareTo(LicenseUtil.FormatDate(DateTime.Today)) < 0;
        }
        public bool IsNotApplied()
        {
            if (Sku.Contains("NOT_APPLIED"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int? ExpiringDays()
        {
            if (ExpirationDate == null) { return null; }
            int days = LicenseUtil.DaysToExpire(ExpirationDate);
            // Non-evaluation licenses always report their days; evaluation ones only at 7 or
            // fewer. For example, an EVAL key 10 days out gives null and at 5 days gives 5, while
            // a SUBS key 200 days out gives 200.
            if (LicenseType != EVALUATION || days <= 7)
            {
                return days;
            }
            return null;
        }

        public int? MaintenanceDays()
        {
            if (MaintenanceDate == null) { return null; }
            int maintenanceDays = LicenseUtil.DaysToMaintenance(MaintenanceDate);
            // A maintenance date 40 days away gives null; 31 or fewer, zero and negative values
            // included, come back as they are.
            if (maintenanceDays <= 31)
            {
                return maintenanceDays;
            }
            return null;
        }



        protected bool ParseLicense(string license)
        {
            string origLicense = "";
            try
            {
                // Only the first '/'-separated segment is compared with the free SKU list;
                // otherwise the full license string, not the segment, is verified and split below.
                string[] skus = license.Split(SKU_SEP);
                for (int i = 0; i < skus.Length; i++)
                {

                    string oneLicense = skus[i];
                    origLicense = license;

                    // Free SKUs carry no signature: only Sku is set and every other property keeps
                    // its default.
                    if (LicenseModules.FREE_SKUS.Contains(oneLicense))
                    {
                        Sku = oneLicense;
                        return true;
                    }


                    // The signature is everything after the last ':'. With no ':', LastIndexOf
                    // gives -1, and -1 + 1 = 0 is rejected.
                    int signatureStart = license.LastIndexOf(SEP) + 1;
                    if (signatureStart == 0)
                    {
                        throw new FormatException("signatureStart == 0");
                    }
                    // dataPart keeps its trailing ':', so the signature is checked over that colon
                    // too, and splitting dataPart yields one extra empty element at the end.
                    string dataPart = license.Substring(0, signatureStart);
                    string signature = license.Substring(signatureStart);

                    if (!crypto.VerifySignature(dataPart, signature))
                    {
                        throw new FormatException("!crypto.VerifySignature(dataPart, signature)");
                    }
                    string[] parts = dataPart.Split(SEP);
                    if (parts.Length < 7)
                    {
                        throw new FormatException("parts.Length < 7");
                    }
                    // Because of that empty element, "PERP:inst:db:host:exp:maint:units:" splits
                    // into 8 parts with no company, and adding a company field makes 9 parts. With
                    // only six fields (7 parts), the trailing empty element is read as units,
                    // which gives 0.
                    bool hasCompany = parts.Length > 8;
                    int j = 0;

                    // Upper-casing makes the SKU tests below case-insensitive.
                    Sku = parts[j++].ToUpperInvariant();
                    if (hasCompany)
                    {
                        Company = parts[j++];
                    }
                    SqlInstance = parts[j++];
                    DbName = parts[j++];
                    HostName = parts[j++];
                    string expDate = parts[j++];
                    string maintenanceDate = parts[j++];
                    string units = parts[j++];
                    // A license bound to localhost, in any letter case, is accepted only when
                    // IsInternalMachine recognises the current web user.
                    if (HostName.ToLowerInvariant() == "localhost" && !IsInternalMachine())
                    {
                        throw new FormatException("HostName.ToLowerInvariant() == \"localhost\" && !IsInternalMachine()");
                    }


                    // In V2 the SKU itself decides the license type; a V2 SKU other than these
                    // four leaves LicenseType and both dates null.
                    if (LicenseModules.IsLicenseV2(Sku))
                    {
                        //perpetual license
                        if (Sku == "PERP")
                        {
                            LicenseType = PERPETUAL;
                            MaintenanceDate = maintenanceDate;
                        }
                        else if (Sku == "SUBS")
                        {
                            LicenseType = EXPIRING;
                            ExpirationDate = expDate;
                        }
                        else if (Sku == "EVAL")
                        {
                            LicenseType = EVALUATION;
                            // Keeps the last 10 characters; a shorter field throws and is reported
                            // as a corrupt license.
                            ExpirationDate = expDate.Substring(expDate.Length - 10);
                        }
                        else if (Sku == "MSPP")
                        {
                            LicenseType = MSPP;
                            ExpirationDate = expDate;
                            MaintenanceDate = maintenanceDate;
                        }
                    }
                    else
                    {
                        //perpetual license
                        if (expDate == "")
                        {
                            // An empty expiration field means perpetual and leaves ExpirationDate
                            // null.
                            LicenseType = PERPETUAL;
                        }
                        else if (expDate.StartsWith("eval") && expDate.Length >= 14)
                        {
                            // Reached for, for example, "eval" followed by 10 more characters
                            // (length 14); everything before the last 10 characters is dropped.
                            LicenseType = EVALUATION;
                            ExpirationDate = expDate.Substring(expDate.Length - 10);
                        }
                        else
                        {
                            LicenseType = EXPIRING;
                            ExpirationDate = expDate;
                        }

                        //The asp code expects maintenance date to equal expiration date in this case
                        if (maintenanceDate == MAINTENANCE_EQUALS)
                        {
                            // For a perpetual license this copies null.
                            MaintenanceDate = ExpirationDate;
                        }
                        else
                        {
                            MaintenanceDate = maintenanceDate;
                        }
                    }
                    // ParseUnits throws FormatException on non-numeric text, and the catch below
                    // wraps it again.
                    Units = ParseUnits(units);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Every exception, a failed signature included, becomes one FormatException
                // carrying the license text and the inner message; origLicense stays empty when
                // the failure comes before the loop, as with a null license.
                throw new FormatException(String.Format("Corrupt license in Selrifen database in table zproductlicenses: \"{0}\".\nPlease manually delete corrupt license.\n\n{1}", origLicense, ex.Message));
            }
            return false;
        }



        /// <summary>
        /// Empty text means 0 units. A first character above '9' marks a negative count whose
        /// digits were encoded by MangleNumber.
        /// </summary>
        private int ParseUnits(string s)
        {
            if (s == "")
            {
                return 0;
            }

            // Example "UR": 'U' (85) at position 0 decodes to 85 - 80 + 48 = '5', and 'R' (82) at
            // position 1 to 82 - 80 + 48 + 1 = '3', so the result is -53.
            bool isNeg = s[0] > '9';

            if (isNeg)
            {
                //strip the NegativeInt & unmangle the remaining digits
                s = MangleNumber(s, false);
            }

            int val;
            if (!Int32.TryParse(s, out val))
            {
                throw new FormatException();
            }

            if (!isNeg)
            {
                return val;
            }
            return -val;
        }



        /// <summary>
        /// Increments/decrements each digit is a string by varying values
        /// </summary>
        /// <param name="s"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        protected string MangleNumber(string s, bool encode)
        {
            // Encoding maps digit d at position i to d + 80 - i, and decoding reverses this for
            // the same positions. Because of the position offset, "55" encodes to "UT", so a
            // repeated digit gives different characters.
            char[] c = s.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = (char)(encode ? (c[i] - '0' + 80 - i) : (c[i] - 80 + '0' + i));
            }
            s = new string(c);
            return s;
        }

        /// <summary>
        /// Compares only the parsed fields, so two strings that differ in salt or signature but
        /// carry the same data match; null gives false.
        /// </summary>
        public bool Matches(LicenseKey key2)
        {
            return key2 != null
                    && key2.Sku == Sku
                    && key2.Company == Company
                    && key2.Units == Units
                    && key2.SqlInstance == SqlInstance
                    && key2.DbName == DbName
                    && key2.HostName == HostName
                    && key2.LicenseType == LicenseType
                    && key2.ExpirationDate == ExpirationDate
                    && key2.MaintenanceDate == MaintenanceDate
                    ;
        }

        /// <summary>
        /// Any failure, such as HttpContext.Current being null outside a web request, counts as not
        /// internal.
        /// </summary>
        private static bool IsInternalMachine()
        {
            try
            {


                if (LicenseUtil.IsBUser(HttpContext.Current.User.Identity.Name))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
