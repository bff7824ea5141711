/*
 * Works out which AWS Organizations accounts to collect, given "root" or a comma- or
 * newline-separated list of OU names or IDs. ListAccounts is the entry point. It clears the static
 * _organizationHierarchy, sets the static _testConnection flag, and then takes one of three paths.
 * It lists every account flat, loads the whole OU tree from the root and filters it, or loads only
 * the subtrees of the listed OUs. The tree loaders build OrgUnit objects with SubUnits and
 * Accounts by paging ListOrganizationalUnitsForParent and ListAccountsForParent through
 * AWSCaptureUtility. GetAccountsForOrgUnits then returns the accounts of each matching OU and all
 * its descendants, deduplicated by Id and Name.
 */
using Amazon;
using Amazon.Organizations;
using Amazon.Organizations.Model;
using Amazon.Runtime;
using AwsNative.Models;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using System.Collections.Concurrent;


namespace AwsNative
{
    public class AwsOrganizationUtil
    {

        /// <summary>
        /// Top-level OrgUnit trees loaded by the current ListAccounts call. It is cleared at the
        /// start of that call and filled by LoadOrganizationHierarchy and
        /// ListAccountsForSpecificOUs. Because it is static and public, its contents stay readable
        /// after the call and are shared by every caller.
        /// </summary>
        public static List<OrgUnit> _organizationHierarchy = new List<OrgUnit>();
        /// <summary>
        /// This method lists all accounts in the organization.
        /// </summary>
        /// <param name="orgClient"></param>
        /// <param name="organizationUnitsString"></param>"
        /// <param name="ouListType"></param>
        /// <exception cref="ApplicationException"></exception>
        public static List<Models.Account> ListAccounts(AmazonOrganizationsClient orgClient, string organizationUnitsString, OUListType ouListType, ORGS_ACCOUNT_VALIDATION_MODE orgAccountsValidationMode = ORGS_ACCOUNT_VALIDATION_MODE.LoadEntireOrganizationHierarchy, bool testConn = false)
        {
            Logger.LogDebug($"Getting accounts for Organization..");
            // Clearing first keeps trees from an earlier call out of this call's filtering.
            _organizationHierarchy.Clear();
            List<Models.Account> accounts = new List<Models.Account>();
            _testConnection = testConn;

            try
            {
                // The whole string is compared to "root", ignoring case, so "root, Sales" goes to
                // an OU branch instead. A null string throws here and comes out as the
                // ApplicationException below.
                if (organizationUnitsString.Equals("root", StringComparison.OrdinalIgnoreCase))
                {
                    //Load all accounts in the organization
                    accounts = ListAllAccounts(orgClient);
                }
                else if (orgAccountsValidationMode == ORGS_ACCOUNT_VALIDATION_MODE.LoadEntireOrganizationHierarchy && ouListType == OUListType.Name && !_testConnection)
                {
                    //Load entire organization and filter organization units for the accounts
                    accounts = GetAccountsForOrgUnits(LoadOrganizationHierarchy(orgClient), organizationUnitsString, ouListType);
                }
                else
                {
                    //Load accounts for specific Organization Units
                    accounts = ListAccountsForSpecificOUs(orgClient, organizationUnitsString, ouListType);
                }

                string allNames = string.Join(", ", accounts.Select(o => o.Name));

                Logger.LogDebug($"List of accounts to collect: {allNames}");
            }
            catch (Amazon.Organizations.Model.AccessDeniedException ex)
            {
                string errorMessage = $"Failed in AwsOrganizationUtil. No Access to Organization Hierarchy: {ex.Message}";
                Logger.LogError(errorMessage);
                throw new ApplicationException(errorMessage);
            }
            catch (Exception ex)
            {
                string errorMessage = $"Failed in AwsOrganizationUtil.ListAccounts: {ex.Message}; ";
                Logger.LogError(errorMessage);
                throw new ApplicationException(errorMessage);
            }

            return accounts;
        }
        /// <summary>
        /// Uses the passed credentials and us-east-1 only for DelegatedAdminAccess or in playback.
        /// Otherwise the client takes the SDK's default credentials and region, and credentials is
        /// ignored.
        /// </summary>
        public static AmazonOrganizationsClient CreateAmazonOrganizationsClient(ACCESS_TYPE accessType, AWSCredentials credentials)
        {
            var region = RegionEndpoint.GetBySystemName("us-east-1");
            if (accessType != ACCESS_TYPE.DelegatedAdminAccess && !AWSCaptureUtility.IsPlayback)
                return new AmazonOrganizationsClient();
            else
                return new AmazonOrganizationsClient(credentials, region);
        }
        /// <summary>
        /// Pages through ListAccounts and maps each SDK account to a Models.Account that carries
        /// only Id and Name. No OU tree is built, so _organizationHierarchy stays empty on this
        /// path.
        /// </summary>
        private static List<Models.Account> ListAllAccounts(AmazonOrganizationsClient orgClient)
        {
            Logger.LogDebug($"Loading All Accounts in the Organization");
            List<Models.Account> accounts = new List<Models.Account>();
            string nextToken = null;

            try
            {
                do
                {
                    var request = new ListAccountsRequest
                    {
                        NextToken = nextToken,
                    };

                    // In test mode one result per page is enough. The loop condition also ends
                    // paging after the first page, even when that page held no accounts.
                    if (_testConnection)
                    {
                        request.MaxResults = 1;
                    }

                    var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                        () => orgClient.ListAccounts(request),
                        defaultValueFactory: () => new ListAccountsResponse
                        {
                            Accounts = new List<Amazon.Organizations.Model.Account>(),
                            NextToken = null
                        }
                    );

                    // A null response or Accounts list adds nothing, and a null NextToken ends
                    // paging.
                    if (response?.Accounts != null)
                    {
                        accounts.AddRange(response.Accounts.Select(account => new Models.Account
                        {
                            Id = account.Id,
                            Name = account.Name
                        }));
                    }

                    if (_testConnection && accounts.Count > 0)
                    {
                        break;
                    }

                    nextToken = response?.NextToken;
                }
                while (!string.IsNullOrEmpty(nextToken) && !_testConnection);
            }
            catch (Exception ex)
            {
                string errorMessage = $"Failed in AwsOrganizationUtil.ListAllAccounts: {ex.Message};";
                Logger.LogError(errorMessage);
                throw new ApplicationException(errorMessage);
            }

            return accounts;
        }
        /// <summary>
        /// Builds partial trees into _organizationHierarchy, then filters them with the same
        /// matching used by the full-tree path.
        /// </summary>
        private static List<Models.Account> ListAccountsForSpecificOUs(AmazonOrganizationsClient orgClient, string orgUnitsString, OUListType ouListType)
        {
            Logger.LogDebug($"Loading accounts for specific OUs by {ouListType}");
            List<string> orgUnitsList = SplitOrgUnitsString(orgUnitsString);

            try
            {
                // ID mode: each ID becomes its own top-level OrgUnit. Its direct accounts are
                // listed first. Then, unless test mode already found an account,
                // LoadOrganizationHierarchy adds its child OUs. An invalid or unknown ID is logged
                // and skipped.
                if (ouListType == OUListType.ID)
                {
                    foreach (var ouId in orgUnitsList)
                    {
                        try
                        {
                            var orgUnit = new OrgUnit { Id = ouId };
                            ListAccountsForOU(orgClient, orgUnit, 0);

                            if (_testConnection && orgUnit.Accounts.Any())
                            {
                                _organizationHierarchy.Add(orgUnit);
                                break;
                            }
                            else
                            {
                                // LoadOrganizationHierarchy both fills the subtree and appends
                                // orgUnit to _organizationHierarchy, so no separate Add is needed
                                // here.
                                LoadOrganizationHierarchy(orgClient, orgUnit);
                            }
                        }
                        catch (Amazon.Organizations.Model.InvalidInputException ex)
                        {
                            Logger.LogWarn($"Could not list accounts. OU id {ouId} is invalid: {ex.Message}");
                            continue;
                        }
                        catch (Amazon.Organizations.Model.ParentNotFoundException ex)
                        {
                            Logger.LogWarn($"Could not list accounts. OU id {ouId} was not found: {ex.Message}");
                            continue;
                        }
                    }
                }
                else
                {
                    // Name mode: each name is searched for across the whole tree under the root.
                    // Found units are attached as children of a single root OrgUnit, which is
                    // added once after the loop.
                    var root = GetOrgRoot(orgClient);

                    foreach (var ouName in orgUnitsList)
                    {
                        // A name that can't be resolved yields null or empty and is skipped. The
                        // only trace is whatever the search logged.
                        var ouId = GetOrganizationalUnitId(orgClient, root.Id, ouName);
                        if (!string.IsNullOrEmpty(ouId))
                        {
                            var orgUnit = new OrgUnit { Id = ouId, Name = ouName };
                            // The depth arguments only set log indentation.
                            ListOUsRecursively(orgClient, orgUnit, 1);
                            ListAccountsForOU(orgClient, orgUnit, 2);
                            root.SubUnits.Add(orgUnit);
                            if (_testConnection && orgUnit.Accounts.Any())
                            {
                                break;
                            }
                        }
                    }
                    _organizationHierarchy.Add(root);
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Error while listing accounts for specific OUs: {ex.Message}";
                Logger.LogError(errorMessage);
                throw new ApplicationException(errorMessage);
            }
            // Example: "Sales\nDev" by name gives ["Sales","Dev"]. Each resolved unit and every
            // unit beneath it contribute their accounts.
            return GetAccountsForOrgUnits(_organizationHierarchy, orgUnitsString, ouListType);
        }
        /// <summary>
        /// Turns any exception from the name search into null, with an error log.
        /// </summary>
        private static string GetOrganizationalUnitId(AmazonOrganizationsClient orgClient, string rootId, string ouName)
        {
            try
            {
                return FindOUIdByName(orgClient, rootId, ouName);
            }
            catch (Exception ex)
            {
                Logger.LogError($"Error retrieving OU ID for {ouName}: {ex.Message}");
                return null;
            }
        }
        /// <summary>
        /// Depth-first search from parentId. Each OU's name is checked, ignoring case, before
        /// descending into it, so the first match in page order wins at any depth. A deep match in
        /// an early branch therefore beats a shallow match later on. Errors are logged as warnings
        /// and return null, which lets the caller's loop go on to the next sibling.
        /// </summary>
        private static string FindOUIdByName(AmazonOrganizationsClient orgClient, string parentId, string targetName)
        {
            try
            {
                string nextToken = null;
                do
                {
                    var request = new ListOrganizationalUnitsForParentRequest
                    {
                        ParentId = parentId,
                        NextToken = nextToken
                    };

                    var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                        () => orgClient.ListOrganizationalUnitsForParent(request),
                        defaultValueFactory: () => new ListOrganizationalUnitsForParentResponse
                        {
                            OrganizationalUnits = new List<Amazon.Organizations.Model.OrganizationalUnit>(),
                            NextToken = null
                        }
                    );

                    foreach (var ou in response.OrganizationalUnits)
                    {
                        if (ou.Name.Equals(targetName, StringComparison.OrdinalIgnoreCase))
                        {
                            return ou.Id;
                        }

                        string foundOUId = FindOUIdByName(orgClient, ou.Id, targetName);
                        if (!string.IsNullOrEmpty(foundOUId))
                        {
                            return foundOUId;
                        }
                    }

                    nextToken = response?.NextToken;
                }
                while (!string.IsNullOrEmpty(nextToken));
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error finding OU ID by name. Parent Id:{parentId}, OU Name:{targetName}, Error: {ex.Message}");
            }
            return null;
        }
        /// <summary>
        /// Starts from the root when orgUnit is null. It fills the subtree and then appends
        /// orgUnit. The list returned is the shared static list itself, so ListAccounts filters
        /// that same list.
        /// </summary>
        private static List<OrgUnit> LoadOrganizationHierarchy(AmazonOrganizationsClient orgClient, OrgUnit orgUnit = null)
        {
            Logger.LogDebug("Loading Organization Hierarchy");

            try
            {
                if (orgUnit == null)
                {
                    orgUnit = GetOrgRoot(orgClient);
                }

                ListOUsRecursively(orgClient, orgUnit, 1);
                _organizationHierarchy.Add(orgUnit);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Error retrieving organization hierarchy {ex.Message}. ";
                Logger.LogError(errorMessage);
                throw new ApplicationException(errorMessage);
            }

            return _organizationHierarchy;
        }
        private static OrgUnit GetOrgRoot(AmazonOrganizationsClient orgClient)
        {
            Logger.LogDebug("Getting Organization Root");
            var orgUnit = new OrgUnit();
            try
            {
                // A null result throws and is rethrown as an ApplicationException. Only the first
                // entry of Roots is used.
                var root = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                    opExpr: () => orgClient.ListRoots(new ListRootsRequest()),
                    tagOverride: null,
                    defaultValueFactory: null
                   ) ?? throw new Exception("It was not possible to collect the organization root");

                var orgRoot = root.Roots[0];

                Logger.LogDebug($"Organization Root: {orgRoot.Name}  ({orgRoot.Id})");

                orgUnit.Name = orgRoot.Name;
                orgUnit.Id = orgRoot.Id;
            }
            catch (Exception ex)
            {
                var errorMessage = $"Error retrieving organization root {ex.Message}. ";
                Logger.LogError(errorMessage);
                throw new ApplicationException(errorMessage);
            }
            return orgUnit;
        }
        /// <summary>
        /// For each child OU, page by page, it recurses first, then lists that OU's accounts, then
        /// attaches it. Each OrgUnit is therefore complete before it joins its parent. The accounts
        /// directly under parentOrgUnit are not listed here; callers do that separately where they
        /// need it. depth only indents the logs.
        /// </summary>
        private static void ListOUsRecursively(AmazonOrganizationsClient orgClient, OrgUnit parentOrgUnit, int depth)
        {
            string nextToken = null;
            bool breakOuterLoop = false;

            do
            {
                var listOusRequest = new ListOrganizationalUnitsForParentRequest
                {
                    ParentId = parentOrgUnit.Id,
                    NextToken = nextToken
                };

                var ousResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                    opExpr: () => orgClient.ListOrganizationalUnitsForParent(listOusRequest),
                    tagOverride: null,
                    defaultValueFactory: () => new ListOrganizationalUnitsForParentResponse
                    {
                        OrganizationalUnits = new List<Amazon.Organizations.Model.OrganizationalUnit>(),
                        NextToken = null
                    }
                );

                foreach (var ou in ousResponse?.OrganizationalUnits)
                {

                    Logger.LogDebug($"{new string(' ', depth * 2)} OU: {ou?.Name} ({ou?.Id})");
                    var newOu = new OrgUnit { Name = ou.Name, Id = ou.Id };
                    ListOUsRecursively(orgClient, newOu, depth + 1);
                    ListAccountsForOU(orgClient, newOu, depth + 2);
                    parentOrgUnit.SubUnits.Add(newOu);

                    // In test mode the first child with its own accounts stops this level, and
                    // breakOuterLoop also stops paging. Outer recursion levels don't see the flag
                    // and keep iterating.
                    if (_testConnection && newOu.Accounts.Any())
                    {
                        breakOuterLoop = true;
                        break;
                    }
                }

                if (breakOuterLoop)
                {
                    break;
                }

                nextToken = ousResponse?.NextToken;
            }
            while (!string.IsNullOrEmpty(nextToken));
        }
        /// <summary>
        /// Pages through ListAccountsForParent for orgUnit.Id and adds only accounts whose Id isn't
        /// already present, so repeated calls on one unit add no duplicates. In test mode it
        /// returns after the first account returned, whether it was added or not.
        /// </summary>
        private static void ListAccountsForOU(AmazonOrganizationsClient orgClient, OrgUnit orgUnit, int depth)
        {
            string nextToken = null;

            do
            {
                var req = new ListAccountsForParentRequest { ParentId = orgUnit.Id, NextToken = nextToken };
                var accountResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                    opExpr: () => orgClient.ListAccountsForParent(req),
                    tagOverride: null,
                    defaultValueFactory: () => new ListAccountsForParentResponse
                    {
                        Accounts = new List<Amazon.Organizations.Model.Account>(),
                        NextToken = null
                    }
                );

                foreach (var account in accountResponse?.Accounts)
                {
                    var accountObj = new Models.Account { Name = account.Name, Id = account.Id };

                    if (!orgUnit.Accounts.Any(a => a.Id == accountObj.Id))
                    {
                        orgUnit.Accounts.Add(accountObj);
                        Logger.LogDebug($"{new string(' ', depth * 2)} Account: {account.Name} ({account.Id})");
                    }

                    if (_testConnection)
                    {
                        return;
                    }
                }

                nextToken = accountResponse?.NextToken;
            }
            while (!string.IsNullOrEmpty(nextToken));
        }
        /// <summary>
        /// Accepts a string containing org unit names and/or IDs separated by either newline or comma.
        /// Splits and trims each entry, returning a List<string>.
        /// </summary>
        /// <param name="orgUnitsString">
        /// A string containing org unit name and/or Ids.
        /// </param>
        /// <returns>
        /// A list with string org unit names and/or Ids.
        /// </returns>
        private static List<string> SplitOrgUnitsString(string orgUnitsString)
        {
            // Example: "Sales,\r\nDev , ,Ops" splits into "Sales", "Dev ", " " and "Ops". The
            // blank " " is not an empty entry, so after trimming the result is
            // ["Sales","Dev","","Ops"].
            return orgUnitsString.Split(new[] { "\r\n", "\r", "\n", "," }, StringSplitOptions.RemoveEmptyEntries)
                         .Select(ou => ou.Trim()).ToList();
        }
        /// <summary>
        /// Takes a list of orgUnitsand returns the list of accounts that are in the org units.
        /// Selects all accounts of each matching org unit, including the accounts of its sub units.
        /// </summary>
        /// <param name="orgUnits"></param>
        /// <param name="orgUnitsString"></param>
        /// <param name="ouListType"></param>
        /// <returns></returns>
        private static List<Models.Account> GetAccountsForOrgUnits(List<OrgUnit> orgUnits, string orgUnitsString, OUListType ouListType)
        {
            // AccountComparer makes an account reached through two listed OUs, for example a
            // listed OU and its listed parent, appear only once.
            var accounts = new HashSet<Models.Account>(new AccountComparer());
            if (orgUnits != null && orgUnits.Count > 0)
            {
                var orgUnitsList = SplitOrgUnitsString(orgUnitsString);
                foreach (var orgUnit in orgUnits)
                {
                    GetAccountsForOrgUnit(orgUnit, ouListType, orgUnitsList, false, accounts);
                }
            }
            return accounts.ToList();
        }
        private static void GetAccountsForOrgUnit(OrgUnit orgUnit, OUListType ouListType, List<string> orgUnitList, bool isParentIncluded, HashSet<Models.Account> accounts)
        {
            // Matching is exact and case-sensitive through List.Contains, unlike the name search
            // in FindOUIdByName, which ignores case. Once a unit matches, isParentIncluded is
            // passed down as true, so the accounts of all its descendants are added. Example:
            // listing "A" with A containing B adds the accounts of both A and B.
            var checkValue = ouListType == OUListType.ID ? orgUnit.Id : orgUnit.Name;
            if (orgUnitList.Contains(checkValue) | isParentIncluded)
            {
                foreach (var account in orgUnit.Accounts)
                {
                    accounts.Add(account);
                }
                isParentIncluded = true;
            }
            foreach (var subUnit in orgUnit.SubUnits)
            {
                GetAccountsForOrgUnit(subUnit, ouListType, orgUnitList, isParentIncluded, accounts);
            }
        }

        /// <summary>
        /// Set by ListAccounts and read by every loader. When true, the loaders stop as soon as an
        /// account is found.
        /// </summary>
        private static bool _testConnection = false;

        /// <summary>
        /// Treats accounts as equal when both Id and Name match. The hash XORs their string hashes,
        /// with null counting as 0, and Equals returns false whenever either argument is null.
        /// </summary>
        private class AccountComparer : IEqualityComparer<Models.Account>
        {
            public bool Equals(Models.Account x, Models.Account y)
            {
                if (x == null || y == null)
                {
                    return false;
                }

                return x.Id == y.Id && x.Name == y.Name;
            }

            public int GetHashCode(Models.Account obj)
            {
                if (obj == null)
                    return 0;

                int hashId = obj.Id?.GetHashCode() ?? 0;
                int hashName = obj.Name?.GetHashCode() ?? 0;

                return hashId ^ hashName;
            }
        }
    }
}
