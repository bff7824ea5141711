using System;
using System.Collections.Generic;
using System.Web;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// The action each window shows (UserConfig.Current.CurrentAction), by window GUID. A window that shows nothing
    /// (its first history navigation, or a wizard's Finish that found no earlier view on its stack and set none) has an
    /// entry without an action: the callers read .Action straight away.
    /// </summary>
    public static class UserNavigationRegister
    {
        public static ActionStack GetAction(Guid windowGuid)
        {
            ActionStack action;
            return UserConfig.Current.CurrentAction.TryGetValue(windowGuid, out action) && action != null ? action : new ActionStack(null, string.Empty);
        }

        public static void SetAction(Guid windowGuid, ActionStack action)
        {
            if (action != null)
                action.LastUsed = DateTime.Now;
            UserConfig.Current.CurrentAction[windowGuid] = action;
        }
    }

    /// <summary>
    /// The actions a window came from (for going back from a drill-down or wizard), by window GUID, kept in
    /// the session. A window that showed nothing (an entry without an action) is no view to go back to.
    /// </summary>
    public static class UserNavigationStack
    {
        private const string SessionKey = "UserNavigationStack";

        private static Dictionary<Guid, Stack<ActionStack>> Stacks
        {
            get
            {
                var session = HttpContext.Current.Session;
                var stacks = session[SessionKey] as Dictionary<Guid, Stack<ActionStack>>;
                if (stacks == null)
                {
                    stacks = new Dictionary<Guid, Stack<ActionStack>>();
                    session[SessionKey] = stacks;
                }
                return stacks;
            }
        }

        public static void PushActionIntoStack(Guid windowGuid, ActionStack action)
        {
            if (action.Action == null) return;
            Stack<ActionStack> stack;
            if (!Stacks.TryGetValue(windowGuid, out stack))
            {
                stack = new Stack<ActionStack>();
                Stacks[windowGuid] = stack;
            }
            stack.Push(action);
        }

        /// <summary>The last action pushed, or null when there is none.</summary>
        public static ActionStack PeekActionFromStack(Guid windowGuid)
        {
            Stack<ActionStack> stack;
            return Stacks.TryGetValue(windowGuid, out stack) && stack.Count > 0 ? stack.Peek() : null;
        }

        public static ActionStack PopActionFromStack(Guid windowGuid)
        {
            Stack<ActionStack> stack;
            return Stacks.TryGetValue(windowGuid, out stack) && stack.Count > 0 ? stack.Pop() : null;
        }

        public static void ClearStack(Guid windowGuid)
        {
            Stacks.Remove(windowGuid);
        }
    }

    /// <summary>
    /// Results a wizard hands to the page that opened it (e.g. "ScheduleId", "ReportsList"), kept in the session.
    /// </summary>
    public static class UserResultRegister
    {
        private const string SessionKey = "UserResultRegister";

        private static Dictionary<string, object> Results
        {
            get
            {
                var session = HttpContext.Current.Session;
                var results = session[SessionKey] as Dictionary<string, object>;
                if (results == null)
                {
                    results = new Dictionary<string, object>();
                    session[SessionKey] = results;
                }
                return results;
            }
        }

        public static void SetResult(string name, object value)
        {
            Results[name] = value;
        }

        public static object GetResult(string name)
        {
            object value;
            return Results.TryGetValue(name, out value) ? value : null;
        }

        public static void ClearResult(string name)
        {
            Results.Remove(name);
        }
    }
}
