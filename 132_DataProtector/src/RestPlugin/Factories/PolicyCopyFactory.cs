/*
 * Policy copies are not derived here: FactoryAll ignores the schedule items and always returns a
 * new empty list.
 */
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Models;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Factories
{
    internal class PolicyCopyFactory
    {
        internal List<PolicyCopy> FactoryAll(List<ScheduleItem> scheduleItems)
        {
            return new List<PolicyCopy>();
        }
    }
}
