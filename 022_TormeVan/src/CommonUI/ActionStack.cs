/*
 * Holds an Action together with a parameter string, a key/value buffer and a LastUsed timestamp,
 * which is set to local time at construction.
 */
using System;
using System.Collections.Generic;

namespace TormeVan.CommonUI
{
    public class ActionStack
    {
        public Action Action { get; set; }
        public string Params { get; set; }
        public Dictionary<string, object> Buffer { get { return buffer; } }
        public DateTime LastUsed { get; set; }

        private Dictionary<string, object> buffer = new Dictionary<string, object>();

        public ActionStack(Action action, string parameters)
        {
            Action = action;
            Params = parameters;
            LastUsed = DateTime.Now;
        }

        public ActionStack(Action action, string parameters, Dictionary<string, object> buffer)
            : this(action, parameters)
        {
            // The caller's dictionary replaces the default empty one by reference, so later
            // changes made by either side are shared.
            this.buffer = buffer;
        }
    }
}
