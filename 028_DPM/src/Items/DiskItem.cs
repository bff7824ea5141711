/*
 * A backup job record for disk media, adding the raw error code to the base Item fields.
 */
using DPM.Extensions;
using System.Data;

namespace DPM.Items
{
    [System.Serializable]
    public class DiskItem : Item
    {
        public int? RawErrorCode { get; private set; }

        public override void Load(DataRow row)
        {
            base.Load(row);
            RawErrorCode = row.GetNullInt32("RawErrorCode");
        }
    }
}
