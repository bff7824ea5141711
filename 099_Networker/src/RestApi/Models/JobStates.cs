/*
 * Lists the job states and decides whether a state string is final. Only Cancelled and Completed,
 * the names in JobStateFinalType, count as final.
 */
using System;

namespace Networker.RestApi.Models
{
    internal class JobStates
    {
        public enum JobStateType
        {
            Unknown,
            Created,
            Queued,
            Started,
            Active,
            SessionActive,
            Cancelled,
            Completed,
        }

        public enum JobStateFinalType
        {
            Cancelled = 0,
            Completed,
        }

        public readonly Array States;
        public readonly Array StatesFinal;

        public JobStates()
        {
            States = Enum.GetValues(typeof(JobStateType));
            StatesFinal = Enum.GetValues(typeof(JobStateFinalType));
        }

        public bool IsFinalOfStateMachine(JobStateType stateType)
        {
            string strState = stateType.ToString();
            bool result = IsFinalOfStateMachine(strState);
            return result;
        }

        /// <summary>
        /// Compares each final name with the given string through CompareTo, which is
        /// case-sensitive: "Completed" is final and "completed" is not. A null state is not final,
        /// so IsIncomplete returns true for it.
        /// </summary>
        public bool IsFinalOfStateMachine(string strState)
        {
            bool result = false;
            foreach (var item in StatesFinal)
            {
                if (item.ToString().CompareTo(strState) == 0)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        internal bool IsIncomplete(string state)
        {
            return !IsFinalOfStateMachine(state);
        }
    }
}
