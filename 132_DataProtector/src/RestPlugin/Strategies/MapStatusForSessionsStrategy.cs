/*
 * Attaches session status records from the data-protection service to the matching session items.
 * It first builds a session-id index over the list: sessions without an id are skipped, and only
 * the first of any duplicated id is kept, with a debug log. It then pages through statuses for the
 * cell manager and adds each status whose SessionId matches as a child of that session. Items are
 * changed in place through AddChild; the list itself is never reassigned.
 */
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Models;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using DataProtector.Api.Services;

namespace DataProtector.RestPlugin.Strategies
{
    internal class MapStatusForSessionsStrategy
    {
        private readonly DataProtectorService _service;

        public MapStatusForSessionsStrategy(DataProtectorService service)
        {
            _service = service;
        }

        public void Map(string cellManagerName, ref List<SessionItem> sessions)
        {
            var sessionsDictionary = new Dictionary<string, SessionItem>();
            var sessionsStatus = new List<SessionStatus>();
            var fetchedCount = 0;

            // Duplicate ids are logged and left out, so only their first occurrence gets any
            // statuses attached.
            for (int i = 0; i < sessions.Count; i++)
            {
                var sessionItem = sessions[i];
                var sessionId = sessionItem.SessionId();
                if (sessionId != null)
                {
                    if (sessionsDictionary.ContainsKey(sessionId))
                    {
                        Logger.LogDebug("Duplicated session: " + sessionId);
                    }
                    else
                    {
                        sessionsDictionary.Add(sessionId, sessionItem);
                    }
                }
            }

            var begin = 1;
            do
            {
                // The windows run 1–1001, then 1002–2002, then 2003–3003, and so on, since each
                // next begin is end + 1.
                var end = begin + 1000;
                sessionsStatus = _service.GetSessionsStatus(cellManagerName, begin, end);
                fetchedCount = sessionsStatus.Count;
                foreach (var sessionIdToMap in sessionsDictionary.Keys)
                {
                    // Matching is an ordinal compare of SessionId. A session can collect several
                    // statuses from one page.
                    var sessionStatus = sessionsStatus
                    .Where(x => x.SessionId?.CompareTo(sessionIdToMap) == 0)
                    .ToList();

                    if (sessionStatus != null && sessionStatus.Count > 0)
                    {
                        foreach (var item in sessionStatus)
                        {
                            // Matched statuses are removed from the page; the loop condition
                            // below uses the count fetched before removal.
                            sessionsStatus.Remove(item);
                            // Removing matched statuses from the page shortens the scan for later
                            // ids in the same window.
                            sessionsDictionary[sessionIdToMap].AddChild(item);
                        }
                    }
                }
                // Paging stops at the first window where none came back.
                begin = end + 1;
            }
            while (fetchedCount > 0);
        }
    }
}
