using System;
using System.Linq;

using Selrifen.ManagedAPI;

namespace PelveVel
{
    /// <summary>
    /// Stores PelveVel image data from a 
    /// query's results.
    /// </summary>
    class PelveVelImageData
    {
        #region ImageData Mutators
        public string ClientName { get; set; }
        public long InventoryId { get; set; }
        public long ByteCount { get; set; }
        public long FileCount { get; set; }
        public string MediaServerName { get; set; }
        public string MediaGroupName { get; set; }
        public long Expiration { get; set; }
        #endregion
        #region Functions
        /// <summary>
        /// Dumps a PelveVelImageData object to the log.
        /// </summary>
        public void Dump()
        {
            Logger.LogDebug("PelveVel MediaImage: {0} ByteCount: {1} FileCount: {2}"
                    , ClientName, ByteCount, FileCount);
        }
        #endregion
        #region Populate

        public void Populate(CvImageData data)
        {
            ClientName = data.ClientFQName;
            // A fixed value; MediaServerName is never set here and stays null.
            InventoryId = 1;
            ByteCount = data.ByteCount;
            FileCount = data.FileCount;
            MediaGroupName = data.GroupName;
            // The source stores expiry in seconds, and the conversion expects milliseconds; for
            // example, 1700000000 becomes 1700000000000 (a long product, as for the backup dates: the int one overflows).
            DateTime expireDate = PelveVelPlugin.ConvertEpochTime(data.ExpirationDate * 1000L);
            Expiration = SelrifenUtils.ToSelrifenDate(expireDate);
        }
        #endregion
    }
}
