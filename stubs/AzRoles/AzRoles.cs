// Stand-in for Windows Authorization Manager's COM library (AZROLESLib): the members 098 calls, over
// an AzMan XML policy store ("msxml://<path>"): AzApplication with AzOperation (OperationID),
// AzTask (OperationLink/TaskLink; RoleDefinition="True" for role definitions), AzApplicationGroup
// (Member SIDs), AzRole (AppMemberLink, TaskLink, OperationLink, Member) and AzScope (its own roles).
// AccessCheck grants an operation (result 0) when a role of the application, or of the scope asked
// for, holds the caller (directly or through an application group) and reaches the operation; else
// 5 (access denied). A caller is known by its SIDs; where Windows can't translate a name to a SID
// (Mono), a Member may also name the account as DOMAIN\user, and the store's root may list accounts as
// <AzAccount Name="DOMAIN\user" Sid="S-1-..."/>: the name-to-SID lookup a domain controller would answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Xml.Linq;

namespace AZROLESLib
{
    public interface IAzOperation
    {
        string Name { get; }
        int OperationID { get; }
    }

    public interface IAzScope
    {
        string Name { get; }
    }

    public interface IAzTask
    {
        string Name { get; }
        int IsRoleDefinition { get; }
        /// <summary>The names of the operations linked to the task (object[] of string).</summary>
        object Operations { get; }
    }

    public interface IAzApplicationGroup
    {
        string Name { get; }
        string Description { get; }
        /// <summary>The member SIDs (object[] of string).</summary>
        object Members { get; }
        void AddMember(string bstrProp, object varReserved);
        void DeleteMember(string bstrProp, object varReserved);
        void Submit(int lFlags, object varReserved);
    }

    public interface IAzClientContext
    {
        object AccessCheck(string bstrObjectName, object varScopeNames, object varOperations, object varParameterNames,
            object varParameterValues, object varInterfaceNames, object varInterfaceFlags, object varInterfaces);
    }

    public interface IAzApplication
    {
        IEnumerable<object> ApplicationGroups { get; }
        IEnumerable<IAzOperation> Operations { get; }
        IEnumerable<IAzScope> Scopes { get; }
        IEnumerable<IAzTask> Tasks { get; }
        IAzApplicationGroup OpenApplicationGroup(string bstrGroupName, object varReserved);
        IAzTask OpenTask(string bstrTaskName, object varReserved);
        IAzClientContext InitializeClientContextFromToken(ulong ullTokenHandle, object varReserved);
        IAzClientContext InitializeClientContextFromName(string clientName, string domainName, object varReserved);
        IAzClientContext InitializeClientContextFromStringSid(string sidString, int lOptions, object varReserved);
    }

    public class AzAuthorizationStoreClass
    {
        internal const string UrlPrefix = "msxml://";
        private XDocument _document;
        private string _path;

        public void Initialize(int lFlags, string bstrPolicyURL, object varReserved)
        {
            _path = bstrPolicyURL.StartsWith(UrlPrefix, StringComparison.OrdinalIgnoreCase)
                ? bstrPolicyURL.Substring(UrlPrefix.Length)
                : bstrPolicyURL;
            _document = XDocument.Load(_path);
        }

        public IAzApplication OpenApplication(string bstrApplicationName, object varReserved)
        {
            XElement app = _document.Root.Elements("AzApplication").FirstOrDefault(a => (string)a.Attribute("Name") == bstrApplicationName);
            if (app == null)
                throw new ArgumentException("The application is not in the policy store: " + bstrApplicationName);
            return new AzApplication(this, app);
        }

        internal string SidOfAccount(string account)
        {
            return _document.Root.Elements("AzAccount")
                .Where(a => string.Equals((string)a.Attribute("Name"), account, StringComparison.OrdinalIgnoreCase))
                .Select(a => (string)a.Attribute("Sid")).FirstOrDefault();
        }

        internal void Save()
        {
            _document.Save(_path);
        }
    }

    internal sealed class AzOperation : IAzOperation
    {
        internal readonly XElement Element;
        internal AzOperation(XElement e) { Element = e; }
        public string Name => (string)Element.Attribute("Name");
        public int OperationID => (int)Element.Element("OperationID");
        internal string Guid => (string)Element.Attribute("Guid");
    }

    internal sealed class AzScope : IAzScope
    {
        internal readonly XElement Element;
        internal AzScope(XElement e) { Element = e; }
        public string Name => (string)Element.Attribute("Name");
    }

    internal sealed class AzTask : IAzTask
    {
        private readonly AzApplication _app;
        internal readonly XElement Element;
        internal AzTask(AzApplication app, XElement e) { _app = app; Element = e; }
        public string Name => (string)Element.Attribute("Name");
        public int IsRoleDefinition => string.Equals((string)Element.Attribute("RoleDefinition"), "True", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
        public object Operations => Element.Elements("OperationLink").Select(l => _app.OperationByGuid((string)l)).Where(o => o != null).Select(o => (object)o.Name).ToArray();
    }

    internal sealed class AzApplicationGroup : IAzApplicationGroup
    {
        private readonly AzAuthorizationStoreClass _store;
        internal readonly XElement Element;
        internal AzApplicationGroup(AzAuthorizationStoreClass store, XElement e) { _store = store; Element = e; }
        public string Name => (string)Element.Attribute("Name");
        public string Description => (string)Element.Attribute("Description");
        internal string Guid => (string)Element.Attribute("Guid");
        public object Members => Element.Elements("Member").Select(m => (object)m.Value).ToArray();

        public void AddMember(string bstrProp, object varReserved)
        {
            if (!Element.Elements("Member").Any(m => m.Value == bstrProp))
                Element.Add(new XElement("Member", bstrProp));
        }

        public void DeleteMember(string bstrProp, object varReserved)
        {
            Element.Elements("Member").Where(m => m.Value == bstrProp).Remove();
        }

        public void Submit(int lFlags, object varReserved)
        {
            _store.Save();
        }
    }

    internal sealed class AzApplication : IAzApplication
    {
        private readonly AzAuthorizationStoreClass _store;
        private readonly XElement _element;

        internal AzApplication(AzAuthorizationStoreClass store, XElement element)
        {
            _store = store;
            _element = element;
        }

        public IEnumerable<object> ApplicationGroups => _element.Elements("AzApplicationGroup").Select(g => (object)new AzApplicationGroup(_store, g)).ToArray();
        public IEnumerable<IAzOperation> Operations => _element.Elements("AzOperation").Select(o => new AzOperation(o)).ToList();
        public IEnumerable<IAzScope> Scopes => _element.Elements("AzScope").Select(s => new AzScope(s)).ToList();
        public IEnumerable<IAzTask> Tasks => _element.Elements("AzTask").Select(t => new AzTask(this, t)).ToList();

        public IAzApplicationGroup OpenApplicationGroup(string bstrGroupName, object varReserved)
        {
            XElement g = _element.Elements("AzApplicationGroup").FirstOrDefault(e => (string)e.Attribute("Name") == bstrGroupName);
            if (g == null)
                throw new ArgumentException("The application group is not in the policy store: " + bstrGroupName);
            return new AzApplicationGroup(_store, g);
        }

        public IAzTask OpenTask(string bstrTaskName, object varReserved)
        {
            XElement t = _element.Elements("AzTask").FirstOrDefault(e => (string)e.Attribute("Name") == bstrTaskName);
            if (t == null)
                throw new ArgumentException("The task is not in the policy store: " + bstrTaskName);
            return new AzTask(this, t);
        }

        public IAzClientContext InitializeClientContextFromToken(ulong ullTokenHandle, object varReserved)
        {
            var identity = new WindowsIdentity(new IntPtr((long)ullTokenHandle));
            var sids = new List<string>();
            if (identity.User != null)
                sids.Add(identity.User.Value);
            if (identity.Groups != null)
                sids.AddRange(identity.Groups.Select(g => g.Value));
            return new AzClientContext(this, sids, identity.Name);
        }

        public IAzClientContext InitializeClientContextFromName(string clientName, string domainName, object varReserved)
        {
            string account = string.IsNullOrEmpty(domainName) ? clientName : domainName + "\\" + clientName;
            var sids = new List<string>();
            try
            {
                sids.Add(((SecurityIdentifier)new NTAccount(account).Translate(typeof(SecurityIdentifier))).Value);
            }
            catch (Exception)
            {
                // No SID for the name here: the store's account list, else the account name alone.
                string sid = _store.SidOfAccount(account);
                if (sid != null)
                    sids.Add(sid);
            }
            return new AzClientContext(this, sids, account);
        }

        public IAzClientContext InitializeClientContextFromStringSid(string sidString, int lOptions, object varReserved)
        {
            return new AzClientContext(this, new List<string> { sidString }, null);
        }

        internal AzOperation OperationByGuid(string guid)
        {
            XElement o = _element.Elements("AzOperation").FirstOrDefault(e => (string)e.Attribute("Guid") == guid);
            return o == null ? null : new AzOperation(o);
        }

        /// <summary>The roles that apply in a scope: the application's own, and the scope's when one is named.</summary>
        internal IEnumerable<XElement> RolesFor(string scopeName)
        {
            IEnumerable<XElement> roles = _element.Elements("AzRole");
            if (!string.IsNullOrEmpty(scopeName))
            {
                XElement scope = _element.Elements("AzScope").FirstOrDefault(s => (string)s.Attribute("Name") == scopeName);
                if (scope != null)
                    roles = roles.Concat(scope.Elements("AzRole"));
            }
            return roles;
        }

        /// <summary>The operation GUIDs a role or task reaches through its task and operation links.</summary>
        internal HashSet<string> ReachedOperations(XElement roleOrTask)
        {
            var reached = new HashSet<string>();
            var seenTasks = new HashSet<string>();
            var pending = new Stack<XElement>();
            pending.Push(roleOrTask);
            while (pending.Count > 0)
            {
                XElement e = pending.Pop();
                foreach (XElement op in e.Elements("OperationLink"))
                    reached.Add(op.Value);
                foreach (XElement link in e.Elements("TaskLink"))
                {
                    if (!seenTasks.Add(link.Value))
                        continue;
                    XElement task = _element.Descendants("AzTask").FirstOrDefault(t => (string)t.Attribute("Guid") == link.Value);
                    if (task != null)
                        pending.Push(task);
                }
            }
            return reached;
        }

        internal bool HoldsCaller(XElement role, ICollection<string> sids, string accountName)
        {
            Func<string, bool> isCaller = member => sids.Contains(member)
                || (accountName != null && string.Equals(member, accountName, StringComparison.OrdinalIgnoreCase));
            if (role.Elements("Member").Any(m => isCaller(m.Value)))
                return true;
            foreach (XElement link in role.Elements("AppMemberLink"))
            {
                XElement group = _element.Elements("AzApplicationGroup").FirstOrDefault(g => (string)g.Attribute("Guid") == link.Value);
                if (group != null && group.Elements("Member").Any(m => isCaller(m.Value)))
                    return true;
            }
            return false;
        }
    }

    internal sealed class AzClientContext : IAzClientContext
    {
        private const int Granted = 0;
        private const int AccessDenied = 5;
        private readonly AzApplication _app;
        private readonly List<string> _sids;
        private readonly string _accountName;

        internal AzClientContext(AzApplication app, List<string> sids, string accountName)
        {
            _app = app;
            _sids = sids;
            _accountName = accountName;
        }

        public object AccessCheck(string bstrObjectName, object varScopeNames, object varOperations, object varParameterNames,
            object varParameterValues, object varInterfaceNames, object varInterfaceFlags, object varInterfaces)
        {
            string scopeName = (varScopeNames as object[])?.FirstOrDefault() as string;
            object[] operationIds = (object[])varOperations;
            var heldRoles = _app.RolesFor(scopeName).Where(r => _app.HoldsCaller(r, _sids, _accountName)).ToList();
            var grantedGuids = new HashSet<string>(heldRoles.SelectMany(r => _app.ReachedOperations(r)));
            var grantedIds = new HashSet<int>(_app.Operations.Cast<AzOperation>().Where(o => grantedGuids.Contains(o.Guid)).Select(o => o.OperationID));
            return operationIds.Select(id => (object)(grantedIds.Contains(Convert.ToInt32(id)) ? Granted : AccessDenied)).ToArray();
        }
    }
}
