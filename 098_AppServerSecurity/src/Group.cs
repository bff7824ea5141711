/*
 * Wraps one AzMan application group so callers can add, remove and look up members by SID string.
 * Each add or delete is written to the store at once, and reads go through the group's Members
 * array.
 */
using System;
using System.Collections.Generic;
using AuthZAdmin = AZROLESLib;

namespace AppServer.Security
{
    public class Group
    {
        private AuthZAdmin.IAzApplicationGroup _azGroup;

        public string Name
        {
            get { return _azGroup.Name; }
        }

        public string Description
        {
            get { return _azGroup.Description; }
        }

        public Group(AuthZAdmin.IAzApplicationGroup azGroup)
        {
            _azGroup = azGroup;
        }

        public void AddUser(string sid)
        {
            _azGroup.AddMember(sid, null);
            // Submit persists this single change right away, so a loop of AddUser calls makes one
            // store write per member.
            _azGroup.Submit(0, null);
        }

        public void DeleteUser(string sid)
        {
            _azGroup.DeleteMember(sid, null);
            _azGroup.Submit(0, null);
        }

        public bool HasUser(string sid)
        {
            var result = false;
            // If Members is not an object array, the group counts as empty. Matching uses exact,
            // case-sensitive string equality.
            var members = _azGroup.Members as object[];
            if (members != null)
            {
                result = Array.Exists(members, (member) => member.ToString() == sid);
            }

            return result;
        }

        public List<string> GetUsersSidsList()
        {
            var members = _azGroup.Members as object[];
            if (members != null)
            {
                var sids = new List<string>();
                Array.ForEach(members, (member) => sids.Add(member.ToString()));
                return sids;
            }

            return new List<string>();
        }
    }
}
