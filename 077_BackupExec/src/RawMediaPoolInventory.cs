/*
 * Pairs a media pool inventory record with its media type and folds other pools of the same
 * inventory into it.
 */
using Selrifen.ManagedAPI;

namespace BackupExec
{
    public class RawMediaPoolInventory
    {
        public MediaPoolInventoryRecord MediaPool { get; set; }
        public string MediaType { get; set; }

        public void Merge( RawMediaPoolInventory newPool )
        {
            if (newPool != null)
            {
                // Byte counts and capacities are added, e.g. 100 and 50 bytes give 150.
                this.MediaPool.ByteCount = this.MediaPool.ByteCount + newPool.MediaPool.ByteCount;
                this.MediaPool.Capacity = this.MediaPool.Capacity + newPool.MediaPool.Capacity;
                // Type fields switch only when the incoming type ranks strictly higher; on an
                // equal rank the current type stays.
                if (Utility.GetMediaRankByType( newPool.MediaType ) > Utility.GetMediaRankByType( this.MediaType ))
                {
                    this.MediaType = newPool.MediaType;
                    this.MediaPool.TypeName = newPool.MediaPool.TypeName;
                    this.MediaPool.ProprietaryType = newPool.MediaPool.ProprietaryType;
                    this.MediaPool.CanonicalType = newPool.MediaPool.CanonicalType;
                }
            }
        }
    }
}
