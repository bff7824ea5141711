/*
 * Decides whether a job state name counts as final. A state is final only when its name equals the
 * name of a JobStateFinalType value, so only "Cancelled" and "Completed" qualify. For example,
 * IsIncomplete("Active") returns true, and IsFinalOfStateMachine(JobStateType.Completed) converts
 * the value to "Completed" and returns true. The match is by name, not by number:
 * JobStateType.Completed is 7, while JobStateFinalType.Completed is 1.
 */
using System;
using Selrifen.Rubrik.Api;
using Event = Selrifen.Rubrik.Mappers.Model;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace Selrifen.Rubrik.Models
{
    internal class JobStates
    {
        public enum JobStateType
        {
            Unknown=0,
            Created=1,
            Queued=2,
            Started=3,
            Active=4,
            SessionActive=5,
            Cancelled=6,
            Completed = 7,
        }

        public enum JobStateFinalType
        {
            Cancelled=0,
            Completed=1,
        }

        public readonly Array States;
        public readonly Array StatesFinal;

        /// <summary>
        /// the session is only closed when Job State is finished.
        /// </summary>
        public JobStates()
        {
            States = Enum.GetValues(typeof(JobStateType));
            StatesFinal = Enum.GetValues(typeof(JobStateFinalType));
        }
        #region Check incompleteness
        ///<summary>
        ///Determine if a Job has completed or not
        ///</summary>
        public bool IsFinalOfStateMachine(JobStateType stateType)
        {
            string s = stateType.ToString();
            return this.IsFinalOfStateMachine(s);
        }
        #endregion

        #region Check incompleteness
        ///<summary>
        ///Determine if a Job has completed or not
        ///</summary>
        public bool IsFinalOfStateMachine(string strState)
        {
            bool found = false;
            foreach (var it in StatesFinal)
            {
                // Culture-sensitive comparison that also respects case, so "completed" does not
                // match "Completed".
                if (it.ToString().CompareTo(strState) == 0)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }
        #endregion
        internal bool IsIncomplete(string state)
        {
          return !IsFinalOfStateMachine(state);
        }
    }
}
