/*
 * Holds a fixed table of public string constants, each a small XML RevisionDescriptor document
 * giving a minimum supported revision, a maximum supported revision and an enum revision. Every
 * value is assembled from one shared private revision string, so changing that single constant
 * moves every descriptor that splices it in, together. The class has no methods or state beyond
 * these constants; callers read a descriptor by name and use the resulting text. Because all
 * members are const, the C# compiler folds each concatenation into one literal at build time, and
 * assemblies that reference a constant copy its text into their own code.
 */
namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// Static, so it cannot be instantiated; its constants are reached only by name, for example
    /// RevisionDescriptors.OEM, and each evaluates to a complete XML string rather than a number or
    /// an object.
    /// </summary>
    public static class RevisionDescriptors
    {
        /// <summary>
        /// Kept as a string rather than an int so it can be spliced directly between tags with +.
        /// Every descriptor takes this text in all three elements, except the one that pins its
        /// minimum and maximum to zero. With the value "55", a standard descriptor reads
        /// &lt;MinSupportedRevision&gt;55&lt;/MinSupportedRevision&gt;&lt;MaxSupportedRevision&gt;55&lt;/MaxSupportedRevision&gt;&lt;EnumRevision&gt;55&lt;/EnumRevision&gt;.
        /// Changing it to "56" moves all of them at once on the next build, including the
        /// EnumRevision of the zero-range descriptor.
        /// </summary>
        private const string _currentVersion = "55";

        /// <summary>
        /// Private and built exactly the way the public descriptors below are, so its text equals
        /// theirs character for character. The @ prefix applies only to the first literal piece and
        /// the remaining pieces are ordinary strings, which makes no difference here because none
        /// contain backslashes or doubled quotes.
        /// </summary>
        private const string _defaultDescriptor = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>"
        + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>"
        + _currentVersion + "</MaxSupportedRevision><EnumRevision>"
        + _currentVersion + "</EnumRevision></RevisionDescriptor>";

        //
        // Revision descriptors should be listed here almost alphabetically.
        // PRIVATE VERSIONS should appear at the end of this file, and never
        // while code containing these descriptors is in the release tree. Also,
        // these revision descriptors tend to be temporary.
        //

        public const string PellaRa = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// Same template as the descriptor above it: an XML declaration, a DOCTYPE naming
        /// RevisionDescriptor with no external identifier, then the root element holding the three
        /// revision elements in fixed order with no whitespace between them. A reader that depends
        /// on element order or on exact string comparison sees the identical sequence in every
        /// descriptor built this way.
        /// </summary>
        public const string AxcientX360Recover = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string Avamar = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// Holds the same text as the constant further down whose name has these parts reversed.
        /// Because the values are equal, a caller comparing a received descriptor against either
        /// one by string equality cannot tell them apart.
        /// </summary>
        public const string AWS_CPM = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string AwsNative = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// As a const string this value is a compile-time constant, usable in attribute arguments,
        /// case labels and default parameter values. A switch that used two of these constants as
        /// case labels would not compile, because C# rejects duplicate case values and almost all
        /// of them share one value.
        /// </summary>
        public const string BackupExec = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string PelveVel = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// The concatenation keeps MinSupportedRevision before MaxSupportedRevision before
        /// EnumRevision, the same order as in _defaultDescriptor. Any edit that reorders the
        /// elements in one descriptor leaves it textually different from the rest.
        /// </summary>
        public const string MSSQL = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string Cohesity = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string CohesityHelios = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string CPMAws = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string DataDomain = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string DataProtector = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string DPM = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// String literals are interned, and identical constant concatenations fold to the same
        /// literal, so within this assembly two of these constants normally refer to one string
        /// object. Code holding only the value cannot recover which named descriptor it came from.
        /// </summary>
        public const string TalronoPhoenix = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string DorvaRen = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string GcpNative = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string HybridSample = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string BRIMEVIK = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// Assemblies built against this class embed this text at compile time. If _currentVersion
        /// changes, a consumer compiled earlier keeps the old revision until it is rebuilt.
        /// </summary>
        public const string HyperV = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string JalveVo = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// When parsed, the three revision values come back as text such as "55", and any
        /// conversion to integers is left to the reader. The DOCTYPE has no internal subset, so
        /// parsing introduces no entities or default attributes.
        /// </summary>
        public const string NetApp = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string Netbackup = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string NetVault = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// XmlReader.Create with default settings prohibits DTDs and throws on the DOCTYPE that
        /// every descriptor here contains. Reading these values that way needs DtdProcessing set to
        /// Ignore or Parse.
        /// </summary>
        public const string Networker = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string OEM = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string OracleRman = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// To change only this descriptor's range, replace the _currentVersion pieces inside its
        /// own expression, as the zero-range descriptor further down does. Editing _currentVersion
        /// instead changes every descriptor.
        /// </summary>
        public const string Renvinex = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string Rubrik = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// Each line concatenates seven pieces into one string: the opening text through the
        /// MinSupportedRevision start tag, a revision, two runs of closing and opening tags with a
        /// revision after each, and the closing tags.
        /// </summary>
        public const string ServiceNowCMDB = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string SpectrumProtectPlus = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string StoreOnce = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string vCenter = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// Unlike its neighbours, this descriptor hard-codes "0" for both minimum and maximum while
        /// still taking EnumRevision from _currentVersion. With "55" it yields
        /// &lt;MinSupportedRevision&gt;0&lt;/MinSupportedRevision&gt;&lt;MaxSupportedRevision&gt;0&lt;/MaxSupportedRevision&gt;&lt;EnumRevision&gt;55&lt;/EnumRevision&gt;.
        /// Changing _currentVersion updates only its EnumRevision, and its minimum and maximum stay
        /// at zero. It is therefore the one value here that never equals _defaultDescriptor.
        /// </summary>
        public const string vDataRecovery = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + "0" + "</MinSupportedRevision><MaxSupportedRevision>" + "0" + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string VAST = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string veeam = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string VeeamO365 = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string VeeamSPC = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string vRanger = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>"; 
        /// <summary>
        /// Placement here breaks the alphabetical run above, but order carries no meaning to the
        /// compiler, since each member is addressed by name only.
        /// </summary>
        public const string AzureREST = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string ElbeTo = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string AcronisCyberCloud = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string AcronisCyberProtect = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string Nutanix = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string Zerto = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// A new constant needs the full seven-piece expression. Copying a neighbouring line and
        /// changing only the name gives the standard range, and reusing an existing name fails to
        /// compile.
        /// </summary>
        public const string NetAppSnapCenter = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string PowerProtectDM = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string GAP = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string PelveVelMetallic = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string Datto = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string CoveDataProtection = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string TSM = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// Renaming a constant breaks, at compile time, every caller that uses it. Its XML text is
        /// unaffected, because the name never appears inside the value.
        /// </summary>
        public const string PowerProtectCSM = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string SynoActiveBackupBusiness = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string SynoHyperBackup = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string PowerScaleOneFS = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string EMCUnity = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// XML element names are case-sensitive, so a new line must keep the exact spelling
        /// MinSupportedRevision, MaxSupportedRevision and EnumRevision to match what the existing
        /// descriptors contain.
        /// </summary>
        public const string RenveVel = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string OracleCloud = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string GenericStorage = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        public const string InfiniGuard = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// Like every constant here, it is public and const, so its value is fixed at build time
        /// and cannot be assigned or altered at run time.
        /// </summary>
        public const string RubrikSecurityCloud = @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>" + _currentVersion + "</MinSupportedRevision><MaxSupportedRevision>" + _currentVersion + "</MaxSupportedRevision><EnumRevision>" + _currentVersion + "</EnumRevision></RevisionDescriptor>";
    }
}
