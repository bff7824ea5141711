/*
 * Expands SessionItems into TargetItems, one per target reported for a session. Per item, targets
 * come first from advanced sessions, crossed with their omnidb or status children. Flows and plain
 * sessions are added only when the item has no omnidb children. Error resolutions that no existing
 * target claims then become targets of their own. A running index passed by ref numbers the
 * targets, and the list overload keeps that numbering going across items that share a session id.
 */
using DataProtector.Api;
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Models;
using System.Collections.Generic;
using System.Linq;

namespace DataProtector.RestPlugin.Factories
{
    class TargetItemFactory
    {
        /// <summary>
        /// index is read as the first number to assign and is left one past the last target
        /// created, so the caller can continue from it.
        /// </summary>
        public List<TargetItem> Factory(SessionItem sessionItem, ref int index)
        {

            // keys records target ids so flow targets are not duplicated. The advanced-session and
            // session paths only add to it.
            var keys = new HashSet<string>();
            var targets = new List<TargetItem>();

            _factoryBySessionAdvs(ref index, sessionItem, keys, targets);

            // Flows and sessions are skipped when omnidb children exist, since those children
            // already describe the item's targets.
            if ((sessionItem.OmnidbChildren == null || sessionItem.OmnidbChildren.Count == 0) )
            {
                _factoryBySessionFlows(ref index, sessionItem, keys, targets);
                _factoryBySessions(ref index, sessionItem, keys, targets);
            }

            // Errors run last so that they can be matched against every target built above.
            _factoryBySessionErrors(ref index, sessionItem, targets);

            return targets;
        }

        static void _factoryBySessionErrors(ref int index, SessionItem sessionItem, List<TargetItem> targets)
        {
            // For each error, every target is asked which of its resolutions relate to it and
            // attaches them. The resolutions no target claimed become new targets, so
            // error.ErrorResolutions must be non-null here.
            foreach (var error in sessionItem.ErrorChildren)
            {
                var errorsMapped = new HashSet<ErrorResolution>();

                foreach (var target in targets)
                {
                    var errors = target.FindErrorsRelatedTo(error);
                    if (errors.Count > 0)
                    {
                        target.AddErrorsResolution(errors);
                        foreach (var err in errors)
                        {
                            if (!errorsMapped.Contains(err))
                            {
                                errorsMapped.Add(err);
                            }
                        }
                    }
                }

                // For example, with resolutions A, B and C where one target claimed A, B and C
                // become targets with i = 0 and 1 and take the next two index values.
                var errorsNonMapped = error.ErrorResolutions.Where(e => errorsMapped.Contains(e) == false).ToList();
                if (errorsNonMapped.Count > 0)
                {
                    for (var i = 0; i < errorsNonMapped.Count; i++)
                    {
                        var errAssoc = errorsNonMapped[i];
                        targets.Add(new TargetItem(index++,sessionItem, error, errAssoc, i));
                    }
                }
            }
        }

        static void _factoryBySessions(ref int index, SessionItem sessionItem, HashSet<string> keys, List<TargetItem> targets)
        {
            foreach (var session in sessionItem.SessionsChildren)
            {
                bool alreadyAdded = false;
                foreach (var t in targets)
                {
                    // A session already covered by any existing target is skipped. Otherwise it is
                    // added without consulting keys, and its id is only recorded.
                    if (t.IsRelatedTo(session))
                    {
                        alreadyAdded = true;
                        break;
                    }
                }

                if (!alreadyAdded)
                {
                    var key = session.TargetId();

                    targets.Add(new TargetItem(index++,sessionItem, session));
                    if (!keys.Contains(key))
                    {
                        keys.Add(key);
                    }
                }
            }
        }

        static void _factoryBySessionFlows(ref int index, SessionItem sessionItem, HashSet<string> keys, List<TargetItem> targets)
        {

            foreach (var flow in sessionItem.FlowChildren)
            {
                // With session objects there is one target per distinct flow.TargetId(obj.Client),
                // otherwise one per flow with a null client. The keys set removes duplicates
                // across all flows of the item.
                if (sessionItem.SessionObjects != null && sessionItem.SessionObjects.Count > 0)
                {
                    foreach (var obj in sessionItem.SessionObjects)
                    {
                        string key = flow.TargetId(obj.Client);
                        if (!keys.Contains(key))
                        {
                            targets.Add(new TargetItem(index++, sessionItem, flow, obj));
                            if (!keys.Contains(key))
                            {
                                keys.Add(key);
                            }
                        }
                    }
                }
                else
                {
                    string key = flow.TargetId(null);
                    if (!keys.Contains(key))
                    {
                        targets.Add(new TargetItem(index++, sessionItem, flow, (SessionObject)null));
                        if (!keys.Contains(key))
                        {
                            keys.Add(key);
                        }
                    }
                    
                }
            }
        }

        static void _factoryBySessionAdvs(ref int index, SessionItem sessionItem, HashSet<string> keys, List<TargetItem> targets)
        {
            // On the omnidb path, every omnidb child is paired with the item's first advanced
            // session, and any further advanced sessions are not used.
            if (sessionItem.OmnidbChildren?.Count > 0)
            {
                var advanced = sessionItem.FirstSessionAdvanced();
                foreach (var om in sessionItem.OmnidbChildren)
                {
                    // index++ passes the current number and then advances the ref counter, so the
                    // counter moves once per target created.
                    _factoryBySessionAdv(index++, sessionItem, keys, targets, advanced, om);
                }

            }
            else
            {
                foreach (var adv in sessionItem.SessionsAdvChildren)
                {
                    // With status children, each advanced session is crossed with every status, so
                    // 2 sessions × 3 statuses give 6 targets.
                    if (sessionItem.SessionStatusChildren?.Count > 0)
                    {
                        foreach (var status in sessionItem.SessionStatusChildren)
                        {
                            _factoryBySessionAdv(index++, sessionItem, keys, targets, adv, status);
                        }
                    }
                    else
                    {
                        _factoryBySessionAdv(index++, sessionItem, keys, targets, adv);
                    }
                }
            }
        }

        /// <summary>
        /// The key is derived from the index, and the target is always added whether or not the key
        /// is already in the set.
        /// </summary>
        static void _factoryBySessionAdv(int index1, SessionItem sessionItem, HashSet<string> keys, List<TargetItem> targets, SessionAdv s)
        {
            var key = s.TargetId(index1);
            targets.Add(new TargetItem(index1, sessionItem, s));
            if (!keys.Contains(key))
            {
                keys.Add(key);
            }
        }

        /// <summary>
        /// Same as above, but the key and target also carry the omnidb child.
        /// </summary>
        static void _factoryBySessionAdv(int index1, SessionItem sessionItem, HashSet<string> keys, List<TargetItem> targets, SessionAdv s, SessionOmnidb omnidb)
        {
            var key = s.TargetId(index1, omnidb);
            targets.Add(new TargetItem(index1, sessionItem, s, omnidb));
            if (!keys.Contains(key))
            {
                keys.Add(key);
            }
        }
        /// <summary>
        /// Same again, with a status child instead of an omnidb child. The full type name keeps it
        /// apart from the SessionStatus enum in the models.
        /// </summary>
        static void _factoryBySessionAdv(int index1, SessionItem sessionItem, HashSet<string> keys, List<TargetItem> targets, SessionAdv s, DataProtector.Api.ResponseModels.SessionStatus status)
        {
            var key = s.TargetId(index1, status);
            targets.Add(new TargetItem(index1, sessionItem, s, status));
            if (!keys.Contains(key))
            {
                keys.Add(key);
            }
        }

        /// <summary>
        /// counter holds, per session id, the next free index. If two items share id S and the
        /// first yields 3 targets numbered 0–2, counter[S] becomes 3 and the second item starts at
        /// 3.
        /// </summary>
        public List<TargetItem> Factory(List<SessionItem> items)
        {
            var targets = new List<TargetItem>();
            var counter = new Dictionary<string, int>();

            foreach (var item in items)
            {
                int index1 = 0;
                string sessionId = item.SessionId();
                var exists = false;

                if (counter.ContainsKey(sessionId))
                {
                    exists = true;
                    index1 = counter[sessionId];
                }

                var targetsFromSessionItem = this.Factory(item, ref index1);
                targets.AddRange(targetsFromSessionItem);

                if (exists)
                {
                    counter[sessionId] = index1;
                }
                else
                {
                    counter.Add(sessionId, index1);
                }
            }

            return targets;
        }
    }
}
