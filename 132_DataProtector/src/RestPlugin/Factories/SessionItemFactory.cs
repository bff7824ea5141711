/*
 * Merges the separate lists of advanced sessions, flows, sessions, session errors and session
 * objects into one SessionItem per session key. A dictionary keyed by SessionKey decides the
 * outcome for each record: the first record with a key creates the item, and later ones with the
 * same key are added to it as children. Whenever a new item is created, the Link helpers also
 * attach the first record with the same session id from the other lists. Session objects are
 * attached last, because they are matched against the items built by the earlier passes. The
 * returned list keeps the order in which items were created.
 */
using DataProtector.Api.ResponseModels;
using DataProtector.Api.Services;
using DataProtector.RestPlugin.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using static DataProtector.Api.Services.DataProtectorService;

namespace DataProtector.RestPlugin.Factories
{
    class SessionItemFactory
    {
        private readonly DataProtectorService _dataProtectorService;

        public SessionItemFactory(DataProtectorService dataProtectorService) {
            _dataProtectorService= dataProtectorService;
        }

        // sessions can be really big, this way the factory makes a Dictionary for quick loockup then for each unique session we can add related information (all session advs, errors, flows etc).
        public List<SessionItem> Factory(string cellManagerName, List<SessionAdv> sessionAdvs, List<SessionError> sessionErrors, List<Session> sessions, List<SessionFlow> flows, List<SessionObject> objects, TimeZoneInfo apiTimeZoneInfo)
        {
            var items = new List<SessionItem>();
            // Holds the same SessionItem instances as items, so a child added through the
            // dictionary shows up in the returned list.
            var dictSessions = new Dictionary<string, SessionItem>(); //used as a fast loockup

            #region Session Advs

            foreach (var advs in sessionAdvs)
            {
                string key = advs.SessionKey();
                if (dictSessions.ContainsKey(key))
                {
                    dictSessions[key].AddChild(advs);
                }
                else
                {
                    var item = new SessionItem(advs);

                    // A new item from an advanced session is given its matching session and flow
                    // right away. The lists processed later only add to items whose key is already
                    // present.
                    LinkSessionsToItem(sessions, item);
                    LinkFlowsToItem( flows, item);

                    dictSessions.Add(key, item);
                    items.Add(item);
                }
            }
            #endregion // Session Advs

            #region Flows
            foreach (var flow in flows)
            {
                string key = flow.SessionKey();
                if (dictSessions.ContainsKey(key))
                {
                    dictSessions[key].AddChild(flow);
                }
                else
                {
                    // A flow whose key is not yet present becomes its own item and is linked to
                    // the first advanced session and session with the same id.
                    var item = new SessionItem(flow);

                    LinkSessionAdvsToItem(sessionAdvs, item);
                    LinkSessionsToItem(sessions, item);

                    dictSessions.Add(key, item);
                    items.Add(item);
                }
            }
            #endregion // Flows

            #region Sessions
            foreach (var session in sessions)
            {
                string key = session.SessionKey();
                if (dictSessions.ContainsKey(key))
                {
                    dictSessions[key].AddChild(session);
                }
                else
                {
                    var item = new SessionItem(session);

                    LinkSessionAdvsToItem(sessionAdvs, item);
                    LinkFlowsToItem(flows, item);
                    
                    dictSessions.Add(key, item);
                    items.Add(item);
                }
            }
            #endregion Sessions

            #region Sessions Errors

            // Errors with a null or empty ErrorResolutions list are skipped entirely. Each
            // resolution derives its own key, so one error can attach to several items or create
            // several.
            foreach (var error in sessionErrors)
            {
                if (error.ErrorResolutions?.Count > 0)
                {
                    foreach (var errorAssoc in error.ErrorResolutions)
                    {
                        string key = errorAssoc.SessionKey(error);
                        if (dictSessions.ContainsKey(key))
                        {
                            dictSessions[key].AddChild(error, errorAssoc);
                        }
                        else
                        {
                            var item = new SessionItem(error, errorAssoc);

                            LinkSessionAdvsToItem(sessionAdvs, item);
                            LinkSessionsToItem(sessions, item);
                            LinkFlowsToItem(flows, item);

                            dictSessions.Add(key, item);
                            items.Add(item);
                        }
                    }
                }
            }
            #endregion // Session Errors

            #region Session Objects
            // Matching is a linear scan over every item for each object, so the cost grows with
            // objects × items. An object is added to every item whose SessionObjectKey equals its
            // key.
            foreach (var obj in objects)
            {
                    var key = obj.SessionObjectKey();
                    foreach (var sI in items)
                    {
                        var itemKey = sI.SessionObjectKey();

                        // An item with a null SessionObjectKey never matches, because the
                        // null-conditional yields null and null == 0 is false.
                        if (itemKey?.CompareTo(key) == 0)
                        {
                            sI.AddSessionObject(obj);
                        }
                    }
            }
            #endregion

            return items;

        }

        private static void LinkFlowsToItem(List<SessionFlow> flows, SessionItem item2)
        {


            // Flows are matched on SessionName rather than SessionId, and only the first match is
            // attached. The comparison is CompareTo, which is culture-sensitive.
            var flow = flows.FirstOrDefault(b => item2.SessionId().CompareTo(b.SessionName) == 0);
            if (flow != null)
            {
                item2.AddChild(flow);
            }
        }

        private static void LinkSessionsToItem(List<Session> sessions, SessionItem item2)
        {
            // Only the first session with an equal SessionId is attached, and a null item or
            // session id simply produces no match.
            var session = sessions.FirstOrDefault( b => item2?.SessionId()?.CompareTo(b.SessionId) == 0);

            if (session != null)
            {
                item2.AddChild(session);
            }
        }

        private static void LinkSessionAdvsToItem(List<SessionAdv> sessionAdvs, SessionItem item2)
        {

            // A null SessionId() on the item yields no match instead of throwing.
            var sessionAdv = sessionAdvs.FirstOrDefault(b => item2.SessionId()?.CompareTo(b.SessionId) == 0);
            if (sessionAdv != null)
            {
                item2.AddChild(sessionAdv);
            }
        }
    }
}
