/*
 * Loads the time zone list from the ztimezone table into TBcTimeZones. It reads only rows with a
 * non-negative timezone_id, ordered by that id. This object serves only GetTimeZones, so both
 * update calls throw NotSupportedException.
 */
using System;
using System.Linq;
using AlvaNix.BrData;
using AlvaNix.Common;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrDbo
{
    public class TBrTimeZonesDbo : TBrSqlDbo
    {
        //==============================================================================
        //  MEMBER FUNCTIONS
        //==============================================================================

        public IBcTimeZones GetTimeZones()
        {
            // Stays null only if the query or Create throws, and in that case the exception leaves
            // this method anyway.
            IBcTimeZones timeZones = null;  

            // The using block releases the query once ExecuteAsRecords has returned the rows and
            // Create has built the list.
            using (IBrQuery brQuery = WaitSqlQuery())
            {
                brQuery.SQL = "select timezone_id, timezonename, zoneinfoname, timezonedotnetname, standardbias, daylightbias from ztimezone where timezone_id >= 0 order by timezone_id";
                timeZones = TBcTimeZones.Create(brQuery.ExecuteAsRecords());
            }
            return timeZones;
        } //GetTimeZones

        public override void RequestUpdate()
        {
            throw new NotSupportedException();
        } //RequestUpdate

        public override bool WaitUpdate()
        {
            throw new NotSupportedException();
        } //WaitUpdate
    } //TBrTimeZonesDbo
} // AlvaNix.BrDbo
