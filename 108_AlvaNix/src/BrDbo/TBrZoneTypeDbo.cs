using System;
using System.Linq;
using AlvaNix.Common;
using AlvaNix.BrGlobals;
using AlvaNix.BrData;

namespace AlvaNix.BrDbo
{
    /// <summary>
    /// The TBrZoneTypeDbo class will query the application database and 
    /// load information about the zone types into a TbrZoneTypeData object. 
    /// </summary>

    public class TBrZoneTypeDbo : TBrSqlDbo
    {
        ////==============================================================================
        ////  MEMBER FUNCTIONS
        ////==============================================================================

        #region Methods

        /// <summary>
        /// The GetZoneTypes method will get the list of zone types from the database
        /// and populate the TBrZoneTypeData object.
        /// </summary>

        public IBrZoneTypeData GetZoneTypes()
        {
            // Stays null only if the query or the data constructor throws, and then the exception
            // propagates to the caller.
            TBrZoneTypeData zoneData = null;
            using (IBrQuery brQuery = WaitSqlQuery())
            {
                // No filter and no ORDER BY, so rows come back in whatever order the database
                // returns them.
                brQuery.SQL = "SELECT" + 
                    " zonetype_id, maxdepth, cardinality, zonetypename, zonetypeimage" + 
                    " FROM zonetype";
                zoneData = new TBrZoneTypeData(brQuery.ExecuteAsRecords());
            }
            return zoneData;
        } //GetZoneTypes

        /// <summary>
        /// This class only supports GetZoneTypes; calling WaitUpdate always throws.
        /// </summary>
        public override bool WaitUpdate()
        {
            throw new System.NotImplementedException();
        }
   
    }  //TBrZoneTypeDbo
        #endregion
} // AlvaNix.BrDbo
