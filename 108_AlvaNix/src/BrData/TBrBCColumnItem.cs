/*
 * Describes one report column, which is either a fixed column from TBrBackupClientReportColumn or
 * a zone column given by name and number. The name, key and number are set once by the public
 * constructors and only read after that. Visibility is the only state that can change later. Both
 * public constructors chain to the private one, so every column starts hidden.
 */
using System;
using AlvaNix.Common;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrData
{
    public class TBrBCColumnItem : TInterfacedObject, IBrBCColumnItem
    {
        #region Values

        private string mv_strColumnName = String.Empty;

        private string mv_strSaveName = String.Empty;
         
        private int mv_nColumnNum = -1;

        private TBrBackupClientReportColumn mv_columnType = TBrBackupClientReportColumn.Unknown;

        #endregion

        /// <summary>
        /// Private, so every column must be built from an enum value or from a zone name and
        /// number.
        /// </summary>
        private TBrBCColumnItem()
        {
            this.IsVisible = false;
        }

        public TBrBCColumnItem(TBrBackupClientReportColumn columnType) : this()
        {
            this.mv_columnType = columnType;
            this.mv_strColumnName = columnType.GetDescription();
            // The key is the display description with its spaces removed, e.g. a description "Last
            // Backup" gives "LastBackup". GetKey and GetSaveName both return this value.
            this.mv_strSaveName = this.mv_strColumnName.Replace(" ","");
            // The number is the enum member's underlying integer, so GetColumnNum and
            // GetOrdinalCode return the same value.
            this.mv_nColumnNum = (int)columnType;
        } //TBrBCColumnItem

        /// <summary>
        /// Zone columns take the caller's name and number as given, and their type is ZoneColumn,
        /// so IsZoneType is true.
        /// </summary>
        public TBrBCColumnItem(string zoneColumnName, int zoneColumnNum) : this()
        {
            this.mv_columnType = TBrBackupClientReportColumn.ZoneColumn;
            this.mv_strColumnName = zoneColumnName;
            this.mv_strSaveName = this.mv_strColumnName.Replace(" ", "");
            this.mv_nColumnNum = zoneColumnNum;
        } // TBrBCColumnItem

        public string GetColumnName()
        {
            return this.mv_strColumnName;
        } //GetColumnName

        public int GetColumnNum()
        {
            return this.mv_nColumnNum;
        } //GetColumnNum

        public TBrBackupClientReportColumn GetColumnType()
        {
            return this.mv_columnType;
        } //GetColumnType

        public string GetKey()
        {
            return this.mv_strSaveName;
        } //GetKey

        public int GetOrdinalCode()
        {
            return this.mv_nColumnNum;
        } //GetOrdinalCode

        public string GetSaveName()
        {   
            return this.mv_strSaveName;
        } //GetSaveName

        public bool IsZoneType => this.mv_columnType == TBrBackupClientReportColumn.ZoneColumn; 
        public bool IsVisible { get; set; }
    }//TBrBCColumnItem
} //AlvaNix.BrData
