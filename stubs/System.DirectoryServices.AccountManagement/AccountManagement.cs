// Stand-in for System.DirectoryServices.AccountManagement (a .NET Framework assembly on Windows; Mono ships none): the
// members 098's User calls to find a domain user's groups. No domain controller answers here, so opening a domain
// context fails as it does on Windows when the domain can't be reached (PrincipalServerDownException); a machine
// context finds no one.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1,
        ApplicationDirectory = 2,
    }

    public class PrincipalException : Exception
    {
        public PrincipalException(string message) : base(message) { }
    }

    public class PrincipalServerDownException : PrincipalException
    {
        public PrincipalServerDownException(string message) : base(message) { }
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType, string name)
        {
            if (contextType != ContextType.Machine)
                throw new PrincipalServerDownException("The server could not be contacted: " + name);
            ContextType = contextType;
            Name = name;
        }

        public ContextType ContextType { get; }
        public string Name { get; }

        public void Dispose() { }
    }

    public abstract class Principal : IDisposable
    {
        public string Name { get; protected set; }
        public string SamAccountName { get; protected set; }

        public void Dispose() { }
    }

    public class GroupPrincipal : Principal
    {
    }

    public class UserPrincipal : Principal
    {
        public static UserPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            return null;
        }

        public PrincipalSearchResult<Principal> GetAuthorizationGroups()
        {
            return new PrincipalSearchResult<Principal>(new List<Principal>());
        }
    }

    public class PrincipalSearchResult<T> : IEnumerable<T>, IDisposable
    {
        private readonly List<T> _items;

        internal PrincipalSearchResult(List<T> items)
        {
            _items = items;
        }

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

        public void Dispose() { }
    }
}
