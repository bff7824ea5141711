/*
 * Defines a pair of event code and message text, and a holder that keeps BackupEvent objects both
 * in one flat list and in lists grouped under string keys.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace PelveVel
{
    struct MessageData
    {
        public string EventCode;
        public string Message;

        public MessageData(string eventCode, string message)
        {
            EventCode = eventCode;
            Message = message;
        }
    }

    class JobErrorContainer
    {
        private readonly List<BackupEvent> eventList = new List<BackupEvent>();
        private readonly Dictionary<string, List<BackupEvent>> clientEvents = new Dictionary<string, List<BackupEvent>>();

        /// <summary>
        /// The getters return the live collections, so callers add to them in place; readonly only
        /// stops the fields from being replaced.
        /// </summary>
        public List<BackupEvent> EventList => eventList;

        public Dictionary<string, List<BackupEvent>> ClientEvents => clientEvents;
    }
}
