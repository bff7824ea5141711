/*
 * Builds a placeholder SQL Server snapshot detail for a database from an event, copying the
 * database's effective SLA domain and the event time. It calls no API.
 */
#region

using System;
using Selrifen.Rubrik.Api;

#endregion

namespace Selrifen.Rubrik.Factories
{
    internal class MssqlSnapshotDetailFactory
    {
        /// <summary>
        /// The database must not be null, because its SLA name and id are read without a null
        /// check.
        /// </summary>
        public MssqlDbSnapshotDetail CreateDummySnapshot(MssqlDbSummary database, EventSummary bEvent, string snapshotId)
        {
            var mds = new MssqlDbSnapshotDetail
            {
                Id = snapshotId,
                Database = database,
                Date = DateHelper.ToDateTimeOffset(bEvent.Time, DateTimeOffset.UtcNow),
                SlaName = database.EffectiveSlaDomainName,
                SlaId = database.EffectiveSlaDomainId,

                // Add missing properties to fake it.
                CloudState = 0,
            };

            return mds;
        }
    }
}
