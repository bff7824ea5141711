/*
 * Holds an operation name, the User it was granted to and a list of Scopes that starts empty and
 * is filled by callers after construction.
 */
using System.Collections.Generic;

namespace AppServer.Security
{
    public class Operation
    {
        private List<Scope> _scopes;
        private string _name;
        private User _user;

        public Operation(string name, User user)
        {
            _name = name;
            _user = user;
            _scopes = new List<Scope>();
        }

        public string Name
        {
            get { return _name; }
        }

        public User User
        {
            get { return _user; }
        }

        public List<Scope> Scopes
        {
            get { return _scopes; }
        }
    }
}
