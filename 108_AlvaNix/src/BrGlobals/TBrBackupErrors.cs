/*
 * Turns a backup error bit set into readable lists: full error texts, error numbers, or error type
 * names. The low 24 bits each stand for one error, and bit 31 marks the orange status.
 * GetListOfErrors walks the _errorItems table in bit order and prefixes user bits with category
 * names read from the ErrorCategories option. GetListOfErrorNumbers repeats the same bit checks by
 * hand. GetListOfErrorTypes groups the built-in bits through fixed masks and maps each set user
 * bit to the category type stored in its table record. Each list method clears the caller's
 * TStringList first, so its output replaces whatever the list held.
 */
using AlvaNix.Common;
using System.Collections.Generic;

namespace AlvaNix.BrGlobals
{
    public static class TBrBackupErrors
    {
        /// <summary>
        /// Number of single-bit error codes, 0x1 through 0x800000; gc_nAllErrorBits below has
        /// exactly these bits set.
        /// </summary>
        public const int gc_nErrorFilterCount = 24;
        /// <summary>
        /// Selects bits 16 to 23, that is X1, X2 and U1 to U6, and none of the bits below 0x10000.
        /// </summary>
        public const int gc_nDefaultErrorFilter = 0x00ff0000;

        /// <summary>
        /// Covers all 24 error bits but not gc_nOrangeStatusInd, which sits at bit 31.
        /// </summary>
        public const int gc_nAllErrorBits = 0x00ffffff;

        /// <summary>
        /// Each code is a distinct bit, so one set can hold several errors at once. The number in
        /// each text and number string below is the bit's 1-based position; for example 0x00000010
        /// is bit 5 and maps to "5".
        /// </summary>
        public const uint gc_nBackupErrorAbortedBackup = 0x00000001;
        public const uint gc_nBackupErrorConfigError = 0x00000002;
        public const uint gc_nBackupErrorFileBusy = 0x00000004;
        public const uint gc_nBackupErrorFileCorrupt = 0x00000008;
        public const uint gc_nBackupErrorFileIOError = 0x00000010;
        public const uint gc_nBackupErrorFileLocked = 0x00000020;
        public const uint gc_nBackupErrorFilePermissions = 0x00000040;
        public const uint gc_nBackupErrorFileVerification = 0x00000080;
        public const uint gc_nBackupErrorGroupError = 0x00000100;
        public const uint gc_nBackupErrorMediaUnavailable = 0x00000200;
        public const uint gc_nBackupErrorMediaIOError = 0x00000400;
        public const uint gc_nBackupErrorNetworkError = 0x00000800;
        public const uint gc_nBackupErrorSoftwareError = 0x00001000;
        public const uint gc_nBackupErrorTimeout = 0x00002000;
        public const uint gc_nBackupErrorUnknown = 0x00004000;
        public const uint gc_nBackupErrorWindow = 0x00008000;
        /// <summary>
        /// X1 and X2 have a text and a number but belong to none of the type masks, so
        /// GetListOfErrorTypes reports nothing for them.
        /// </summary>
        public const uint gc_nBackupErrorX1 = 0x00010000;
        public const uint gc_nBackupErrorX2 = 0x00020000;
        /// <summary>
        /// U1 to U6 are the user bits; the position of each in gc_nBackupErrorUserList is also the
        /// index of its ErrorCategories record.
        /// </summary>
        public const uint gc_nBackupErrorU1 = 0x00040000;
        public const uint gc_nBackupErrorU2 = 0x00080000;
        public const uint gc_nBackupErrorU3 = 0x00100000;
        public const uint gc_nBackupErrorU4 = 0x00200000;
        public const uint gc_nBackupErrorU5 = 0x00400000;
        public const uint gc_nBackupErrorU6 = 0x00800000;

        /// <summary>
        /// Order matters: GetListOfErrorTypes pairs element nList here with record nList of the
        /// category table.
        /// </summary>
        public static readonly uint[] gc_nBackupErrorUserList =
        {
            gc_nBackupErrorU1,
            gc_nBackupErrorU2,
            gc_nBackupErrorU3,
            gc_nBackupErrorU4,
            gc_nBackupErrorU5,
            gc_nBackupErrorU6
        };

        /// <summary>
        /// Lies outside gc_nAllErrorBits, so it is handled apart from the _errorItems table: its
        /// text comes from the SfOrangeStatusName option and its number is "*".
        /// </summary>
        public const uint gc_nOrangeStatusInd = 0x80000000;
        public const int gc_nOrangeStatus = 16;

        /// <summary>
        /// 45315 is 0xB103: the Window, Timeout, SoftwareError, GroupError, ConfigError and
        /// AbortedBackup bits.
        /// </summary>
        const uint gc_nErrorMaskOperation = 45315;
        /// <summary>
        /// 252 is 0xFC: FileBusy through FileVerification.
        /// </summary>
        const uint gc_nErrorMaskFile = 252;
        /// <summary>
        /// 1536 is 0x600: the MediaUnavailable and MediaIOError bits.
        /// </summary>
        const uint gc_nErrorMaskMedia = 1536;
        /// <summary>
        /// 2048 is 0x800: the NetworkError bit alone.
        /// </summary>
        const uint gc_nErrorMaskNetwork = 2048;
        /// <summary>
        /// 16384 is 0x4000: the Unknown bit alone. No mask covers X1, X2 or the user bits.
        /// </summary>
        const uint gc_nErrorMaskOther = 16384;

        /// <summary>
        /// Type ids stored as list objects by GetListOfErrorTypes. They also match the categorytype
        /// values its switch reads from category records, where 0 means the record's own name is
        /// shown.
        /// </summary>
        const int gc_nErrorTypeUser = 0;
        const int gc_nErrorTypeFile = 1;
        const int gc_nErrorTypeMedia = 2;
        const int gc_nErrorTypeNetwork = 3;
        const int gc_nErrorTypeOperation = 4;
        const int gc_nErrorTypeOther = 5;

        /// <summary>
        /// Texts emitted by GetListOfErrors through _errorItems; the number in parentheses equals
        /// the matching gc_strErrNumber value.
        /// </summary>
        const string gc_strBackupErrorAbortedBackup = "Aborted Backup Error (1)";
        const string gc_strBackupErrorConfigError = "Backup Configuration Error (2)";
        const string gc_strBackupErrorFileBusy = "Backup File Busy Error (3)";
        const string gc_strBackupErrorFileCorrupt = "Backup File Corrupt Error (4)";
        const string gc_strBackupErrorFileIOError = "File I/O Error (5)";
        const string gc_strBackupErrorFileLocked = "Backup File Locked Error (6)";
        const string gc_strBackupErrorFilePermissions = "Backup File Permission Error (7)";
        const string gc_strBackupErrorFileVerification = "Backup File Verification Error (8)";
        const string gc_strBackupErrorGroupError = "Backup Group Error (9)";
        const string gc_strBackupErrorMediaUnavailable = "Backup Media Unavailable Error (10)";
        const string gc_strBackupErrorMediaIOError = "Backup Media I/O Error (11)";
        const string gc_strBackupErrorNetworkError = "Backup Network Error (12)";
        const string gc_strBackupErrorSoftwareError = "Backup Software Error (13)";
        const string gc_strBackupErrorTimeout = "Backup Timeout Error (14)";
        const string gc_strBackupErrorUnknown = "Backup Unknown Error (15)";
        const string gc_strBackupErrorWindow = "Backup Window Error (16)";
        const string gc_strBackupErrorX1 = "Backup X1 Error (17)";
        const string gc_strBackupErrorX2 = "Backup X2 Error (18)";
        const string gc_strBackupErrorU1 = "Backup U1 Error (19)";
        const string gc_strBackupErrorU2 = "Backup U2 Error (20)";
        const string gc_strBackupErrorU3 = "Backup U3 Error (21)";
        const string gc_strBackupErrorU4 = "Backup U4 Error (22)";
        const string gc_strBackupErrorU5 = "Backup U5 Error (23)";
        const string gc_strBackupErrorU6 = "Backup U6 Error (24)";

        const string gc_strErrorTypeUser = "User Category n";
        /// <summary>
        /// Names GetListOfErrorTypes adds for the built-in types, both for set mask bits and for
        /// user records whose categorytype selects that type.
        /// </summary>
        const string gc_strErrorTypeFile = "File Errors";
        const string gc_strErrorTypeMedia = "Media Errors";
        const string gc_strErrorTypeNetwork = "Network Errors";
        const string gc_strErrorTypeOperation = "Operation Errors";
        const string gc_strErrorTypeOther = "Other Errors";

        const string gc_strBackupOrange = "Orange";

        /// <summary>
        /// Entries emitted by GetListOfErrorNumbers, one per set bit, in ascending bit order.
        /// </summary>
        const string gc_strErrNumberAbortedBackup = "1";
        const string gc_strErrNumberConfigError = "2";
        const string gc_strErrNumberFileBusy = "3";
        const string gc_strErrNumberFileCorrupt = "4";
        const string gc_strErrNumberFileIOError = "5";
        const string gc_strErrNumberFileLocked = "6";
        const string gc_strErrNumberFilePermissions = "7";
        const string gc_strErrNumberFileVerification = "8";
        const string gc_strErrNumberGroupError = "9";
        const string gc_strErrNumberMediaUnavailable = "10";
        const string gc_strErrNumberMediaIOError = "11";
        const string gc_strErrNumberNetworkError = "12";
        const string gc_strErrNumberSoftwareError = "13";
        const string gc_strErrNumberTimeout = "14";
        const string gc_strErrNumberUnknown = "15";
        const string gc_strErrNumberWindow = "16";
        const string gc_strErrNumberX1 = "17";
        const string gc_strErrNumberX2 = "18";
        const string gc_strErrNumberU1 = "19";
        const string gc_strErrNumberU2 = "20";
        const string gc_strErrNumberU3 = "21";
        const string gc_strErrNumberU4 = "22";
        const string gc_strErrNumberU5 = "23";
        const string gc_strErrNumberU6 = "24";

        /// <summary>
        /// Stands for the orange bit in the number list, in place of a bit position.
        /// </summary>
        const string gc_strErrNumberOrangeInd = "*";

        /// <summary>
        /// Pairs one error bit with its text and, for user bits only, the index of its
        /// ErrorCategories record.
        /// </summary>
        class ErrorItem
        {
            public uint Mask { get; set; }
            public int ErrorCategory { get; set; }
            public string Text { get; set; }

            public ErrorItem()
            {
                Mask = 0;
                ErrorCategory = -1; // means no user category
                Text = null;
            }

            /// <summary>
            /// Adds nothing unless the item's bit is set in nErrorSet. With a category table whose
            /// Records reach ErrorCategory, the entry becomes "name (text)"; for example a record
            /// named Disk on U1 gives "Disk (Backup U1 Error (19))". Built-in items (ErrorCategory
            /// -1), a null table, or a table too short fall back to plain Text.
            /// </summary>
            public void IfErrorAdd(uint nErrorSet, table_errorcategorynames errorCategories, TStringList stlErrorList)
            {
                // The short-circuit order keeps Records from being read when the table is null or
                // the index is out of range.
                if (errorCategories != null && 0 <= ErrorCategory && ErrorCategory < errorCategories.Records.Count)
                {
                    if ((nErrorSet & Mask) != 0)
                        stlErrorList.Add(string.Format(uc_strUserFormat, errorCategories.Records[ErrorCategory].categoryname, Text));
                }
                else if ((nErrorSet & Mask) != 0)
                    stlErrorList.Add(Text);
            }
        }

        /// <summary>
        /// One item per error bit in ascending bit order, which fixes the line order of
        /// GetListOfErrors. The user items carry ErrorCategory 0 to 5 to match
        /// gc_nBackupErrorUserList.
        /// </summary>
        static readonly List<ErrorItem> _errorItems = new List<ErrorItem>
        {
            new ErrorItem
            {
                Mask = gc_nBackupErrorAbortedBackup,
                Text = gc_strBackupErrorAbortedBackup
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorConfigError,
                Text = gc_strBackupErrorConfigError
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorFileBusy,
                Text = gc_strBackupErrorFileBusy
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorFileCorrupt,
                Text = gc_strBackupErrorFileCorrupt
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorFileIOError,
                Text = gc_strBackupErrorFileIOError
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorFileLocked,
                Text = gc_strBackupErrorFileLocked
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorFilePermissions,
                Text = gc_strBackupErrorFilePermissions
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorFileVerification,
                Text = gc_strBackupErrorFileVerification
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorGroupError,
                Text = gc_strBackupErrorGroupError
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorMediaUnavailable,
                Text = gc_strBackupErrorMediaUnavailable
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorMediaIOError,
                Text = gc_strBackupErrorMediaIOError
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorNetworkError,
                Text = gc_strBackupErrorNetworkError
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorSoftwareError,
                Text = gc_strBackupErrorSoftwareError
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorTimeout,
                Text = gc_strBackupErrorTimeout
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorUnknown,
                Text = gc_strBackupErrorUnknown
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorWindow,
                Text = gc_strBackupErrorWindow
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorX1,
                Text = gc_strBackupErrorX1
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorX2,
                Text = gc_strBackupErrorX2
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorU1,
                ErrorCategory = 0,
                Text = gc_strBackupErrorU1
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorU2,
                ErrorCategory = 1,
                Text = gc_strBackupErrorU2
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorU3,
                ErrorCategory = 2,
                Text = gc_strBackupErrorU3
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorU4,
                ErrorCategory = 3,
                Text = gc_strBackupErrorU4
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorU5,
                ErrorCategory = 4,
                Text = gc_strBackupErrorU5
            },
            new ErrorItem
            {
                Mask = gc_nBackupErrorU6,
                ErrorCategory = 5,
                Text = gc_strBackupErrorU6
            },
        };

        /// <summary>
        /// Builds the text list in a temporary TStringList, disposed by the using block, and
        /// returns its string form with the trailing "\r\n" removed through RemoveSuffix.
        /// </summary>
        public static string GetListOfErrors(uint nErrorSet)
        {
            string result = null;

            using (var stlErrorList = new TStringList())
            {
                GetListOfErrors(nErrorSet, stlErrorList);

                result = stlErrorList.ToString().RemoveSuffix("\r\n");
            }

            return result;
        }

        /// <summary>
        /// Fills stlErrorList with one line per set bit from _errorItems, then adds the orange
        /// status name last if bit 31 is set. Other bits outside the table, such as 0x40000000, add
        /// nothing.
        /// </summary>
        public static void GetListOfErrors(uint nErrorSet,
            TStringList stlErrorList)
        {
            stlErrorList.Clear();

            // Read once per call and passed to every item; a null table makes user bits show their
            // plain text.
            var errorCategories = BrGlobalVariables.GetOptionValue<table_errorcategorynames>(TBrOptionCode.ErrorCategories);

            foreach (ErrorItem errorItem in _errorItems)
            {
                errorItem.IfErrorAdd(nErrorSet, errorCategories, stlErrorList);
            }

            // The orange line's wording comes from an option, not from a constant in this class.
            if ((nErrorSet & gc_nOrangeStatusInd) != 0)
                stlErrorList.Add(BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.SfOrangeStatusName));
        }

        /// <summary>
        /// Returns the numbers as the list's CommaText; for example 0x80000005 yields the entries
        /// 1, 3 and *.
        /// </summary>
        public static string GetListOfErrorNumbers(uint nErrorSet)
        {
            string result = null;

            using (var stlErrorList = new TStringList())
            {
                GetListOfErrorNumbers(nErrorSet, stlErrorList);

                result = stlErrorList.CommaText;
            }

            return result;
        }

        /// <summary>
        /// Checks every bit explicitly, in ascending order, rather than through _errorItems. A new
        /// error bit therefore needs a check here as well as a table item.
        /// </summary>
        public static void GetListOfErrorNumbers(uint nErrorSet,
            TStringList stlErrorList)
        {
            stlErrorList.Clear();

            if ((nErrorSet & gc_nBackupErrorAbortedBackup) != 0)
                stlErrorList.Add(gc_strErrNumberAbortedBackup);

            if ((nErrorSet & gc_nBackupErrorConfigError) != 0)
                stlErrorList.Add(gc_strErrNumberConfigError);

            if ((nErrorSet & gc_nBackupErrorFileBusy) != 0)
                stlErrorList.Add(gc_strErrNumberFileBusy);

            if ((nErrorSet & gc_nBackupErrorFileCorrupt) != 0)
                stlErrorList.Add(gc_strErrNumberFileCorrupt);

            if ((nErrorSet & gc_nBackupErrorFileIOError) != 0)
                stlErrorList.Add(gc_strErrNumberFileIOError);

            if ((nErrorSet & gc_nBackupErrorFileLocked) != 0)
                stlErrorList.Add(gc_strErrNumberFileLocked);

            if ((nErrorSet & gc_nBackupErrorFilePermissions) != 0)
                stlErrorList.Add(gc_strErrNumberFilePermissions);

            if ((nErrorSet & gc_nBackupErrorFileVerification) != 0)
                stlErrorList.Add(gc_strErrNumberFileVerification);

            if ((nErrorSet & gc_nBackupErrorGroupError) != 0)
                stlErrorList.Add(gc_strErrNumberGroupError);

            if ((nErrorSet & gc_nBackupErrorMediaUnavailable) != 0)
                stlErrorList.Add(gc_strErrNumberMediaUnavailable);

            if ((nErrorSet & gc_nBackupErrorMediaIOError) != 0)
                stlErrorList.Add(gc_strErrNumberMediaIOError);

            if ((nErrorSet & gc_nBackupErrorNetworkError) != 0)
                stlErrorList.Add(gc_strErrNumberNetworkError);

            if ((nErrorSet & gc_nBackupErrorSoftwareError) != 0)
                stlErrorList.Add(gc_strErrNumberSoftwareError);

            if ((nErrorSet & gc_nBackupErrorTimeout) != 0)
                stlErrorList.Add(gc_strErrNumberTimeout);

            if ((nErrorSet & gc_nBackupErrorUnknown) != 0)
                stlErrorList.Add(gc_strErrNumberUnknown);

            if ((nErrorSet & gc_nBackupErrorWindow) != 0)
                stlErrorList.Add(gc_strErrNumberWindow);

            if ((nErrorSet & gc_nBackupErrorX1) != 0)
                stlErrorList.Add(gc_strErrNumberX1);

            if ((nErrorSet & gc_nBackupErrorX2) != 0)
                stlErrorList.Add(gc_strErrNumberX2);

            if ((nErrorSet & gc_nBackupErrorU1) != 0)
                stlErrorList.Add(gc_strErrNumberU1);

            if ((nErrorSet & gc_nBackupErrorU2) != 0)
                stlErrorList.Add(gc_strErrNumberU2);

            if ((nErrorSet & gc_nBackupErrorU3) != 0)
                stlErrorList.Add(gc_strErrNumberU3);

            if ((nErrorSet & gc_nBackupErrorU4) != 0)
                stlErrorList.Add(gc_strErrNumberU4);

            if ((nErrorSet & gc_nBackupErrorU5) != 0)
                stlErrorList.Add(gc_strErrNumberU5);

            if ((nErrorSet & gc_nBackupErrorU6) != 0)
                stlErrorList.Add(gc_strErrNumberU6);

            // Checked last, so "*" follows any numbers.
            if ((nErrorSet & gc_nOrangeStatusInd) != 0)
                stlErrorList.Add(gc_strErrNumberOrangeInd);
        }

        /// <summary>
        /// Used by ErrorItem.IfErrorAdd: {0} is the category name and {1} the error text.
        /// </summary>
        const string uc_strUserFormat = "{0} ({1})";

        /// <summary>
        /// Fills stlErrorList with type names, each paired with its type id as object. The built-in
        /// types come first, each at most once, in the order File, Media, Network, Operation,
        /// Other. Then each set user bit adds the type named by its category record. For 0x00040204
        /// the list gets File Errors (0x4), then Media Errors (0x200), then whatever record 0
        /// selects for U1.
        /// </summary>
        public static void GetListOfErrorTypes(uint nErrorSet,
            TStringList stlErrorList)
        {
            stlErrorList.Clear();

            if ((nErrorSet & gc_nErrorMaskFile) != 0)
                stlErrorList.AddObject(gc_strErrorTypeFile, gc_nErrorTypeFile);

            if ((nErrorSet & gc_nErrorMaskMedia) != 0)
                stlErrorList.AddObject(gc_strErrorTypeMedia, gc_nErrorTypeMedia);

            if ((nErrorSet & gc_nErrorMaskNetwork) != 0)
                stlErrorList.AddObject(gc_strErrorTypeNetwork, gc_nErrorTypeNetwork);

            if ((nErrorSet & gc_nErrorMaskOperation) != 0)
                stlErrorList.AddObject(gc_strErrorTypeOperation, gc_nErrorTypeOperation);

            if ((nErrorSet & gc_nErrorMaskOther) != 0)
                stlErrorList.AddObject(gc_strErrorTypeOther, gc_nErrorTypeOther);

            var errorCategoryNames = BrGlobalVariables.GetOptionValue<table_errorcategorynames>(TBrOptionCode.ErrorCategories);
            // Checks only the bits that have both a mask and a table record. As in IfErrorAdd,
            // a missing table yields no user categories.
            int nUserCategories = errorCategoryNames == null ? 0 : System.Math.Min(gc_nBackupErrorUserList.Length, errorCategoryNames.Records.Count);
            // Walks the user bits by index so that nMask and the record share one position.
            for (int nList = 0; nList < nUserCategories; nList++)
            {
                uint nMask = gc_nBackupErrorUserList[nList];

                if ((nErrorSet & nMask) != 0)
                {
                    var record = errorCategoryNames.Records[nList];
                    // A type already added from the masks is added again; for example File Errors
                    // appears twice when 0x4 is set and a set user bit has categorytype 1. A
                    // categorytype outside 0 to 5 adds nothing.
                    switch (record.categorytype)
                    {
                        // Type 0 shows the record's own category name rather than a fixed type
                        // name.
                        case gc_nErrorTypeUser:
                            stlErrorList.AddObject(record.categoryname, gc_nErrorTypeUser);
                            break;
                        case gc_nErrorTypeFile:
                            stlErrorList.AddObject(gc_strErrorTypeFile, gc_nErrorTypeFile);
                            break;
                        case gc_nErrorTypeMedia:
                            stlErrorList.AddObject(gc_strErrorTypeMedia, gc_nErrorTypeMedia);
                            break;
                        case gc_nErrorTypeNetwork:
                            stlErrorList.AddObject(gc_strErrorTypeNetwork, gc_nErrorTypeNetwork);
                            break;
                        case gc_nErrorTypeOperation:
                            stlErrorList.AddObject(gc_strErrorTypeOperation, gc_nErrorTypeOperation);
                            break;
                        case gc_nErrorTypeOther:
                            stlErrorList.AddObject(gc_strErrorTypeOther, gc_nErrorTypeOther);
                            break;
                    }
                }
            }
        }

    }
}
