/*
 * A backup job record for tape media, adding barcode, media label, drive, media server and library
 * fields to the base Item fields.
 */
using DPM.Extensions;
using System.Data;

namespace DPM.Items
{
    [System.Serializable]
    public class TapeItem : Item
    {
        public string BarCodeValue { get; private set; }
        public string MediaLabel { get; private set; }
        public string MediaDrive { get; private set; }
        public string MediaServer { get; private set; }
        public string LibraryName { get; private set; }
        public string LibraryType { get; private set; }

        public override void Load(DataRow row)
        {
            // The base Load runs first so the shared fields, including the Asset trimming, are set
            // before the tape-specific columns, each of which becomes null when empty.
            base.Load(row);

            BarCodeValue = row.GetNullString("BarCodeValue");
            MediaLabel = row.GetNullString("MediaLabel");
            MediaDrive = row.GetNullString("MediaDrive");
            MediaServer = row.GetNullString("MediaServer");
            LibraryName = row.GetNullString("LibraryName");
            LibraryType = row.GetNullString("LibraryType");
        }
    }
}
