/*
 * Holds a task name, the User it was granted to and a list of Operations that starts empty and is
 * filled by the code that builds the task.
 */
using System.Collections.Generic;

namespace AppServer.Security
{
    public class Task
    {
        private string _taskName;
        private User _user;
        private List<Operation> _operations;

        public Task(string name, User user)
        {
            _taskName = name;
            _user = user;
            _operations = new List<Operation>();
        }

        public string TaskName
        {
            get { return _taskName; }
        }

        public User User
        {
            get { return _user; }
        }

        public List<Operation> Operations
        {
            get { return _operations; }
        }
    }
}
