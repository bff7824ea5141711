/*
 * Carries one server's storage units and their name/value attributes as two staging DataTables. An
 * extension method adds most columns from named properties of StorageUnit and
 * StorageUnitAttribute. StorageUnitKey appears in both tables and links each attribute row to its
 * unit.
 */
using Selrifen.DataCollection.Core.Domain;
using Selrifen.DataCollection.Core.Domain.ExtensionMethods;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using System.Data;

namespace Selrifen.DataCollection.Container1.Domain.Commands
{
    public class InsertStorageUnitAndStorageUnitAttributesCommand : ICommand
    {
        /// <summary>
        /// Set separately from the rows, which also carry their own ServerId column.
        /// </summary>
        public int ServerId { get; set; }
        /// <summary>
        /// Both tables have public setters, so a caller can replace the instances built in the
        /// constructor.
        /// </summary>
        public DataTable StorageUnits { get; set; }
        public DataTable StorageUnitAttributes { get; set; }

        public InsertStorageUnitAndStorageUnitAttributesCommand()
        {
            // A temporary table: the handler creates it under this name (one bracketed identifier) and bulk-copies into it.
            const string TableNameStorageUnit = "#StorageUnit_Stg";
            StorageUnits = new DataTable(TableNameStorageUnit);
            // nameof ties each column to a property, so renaming a property breaks the build
            // instead of silently producing a stale column name.
            StorageUnits.AddColumnFromTypeProperty(typeof(StorageUnit), nameof(StorageUnit.StorageUnitKey));
            StorageUnits.AddColumnFromTypeProperty(typeof(StorageUnit), nameof(StorageUnit.ServerId));
            StorageUnits.AddColumnFromTypeProperty(typeof(StorageUnit), nameof(StorageUnit.Capacity));
            StorageUnits.AddColumnFromTypeProperty(typeof(StorageUnit), nameof(StorageUnit.Used));
            StorageUnits.AddColumnFromTypeProperty(typeof(StorageUnit), nameof(StorageUnit.ObjectCount));
            // The only column not taken from an entity property; its name and DateTime type are
            // given directly.
            StorageUnits.Columns.Add("LastPulledDate", typeof(DateTime));

            const string TableNameStorageUnitAttribute = "#StorageUnitAttribute_Stg";
            // The attribute table follows the same pattern, with one column for each listed
            // StorageUnitAttribute property.
            StorageUnitAttributes = new DataTable(TableNameStorageUnitAttribute);
            StorageUnitAttributes.AddColumnFromTypeProperty(typeof(StorageUnitAttribute), nameof(StorageUnitAttribute.StorageUnitKey));
            StorageUnitAttributes.AddColumnFromTypeProperty(typeof(StorageUnitAttribute), nameof(StorageUnitAttribute.Tier));
            StorageUnitAttributes.AddColumnFromTypeProperty(typeof(StorageUnitAttribute), nameof(StorageUnitAttribute.IsAttribute));
            StorageUnitAttributes.AddColumnFromTypeProperty(typeof(StorageUnitAttribute), nameof(StorageUnitAttribute.IsVisible));
            StorageUnitAttributes.AddColumnFromTypeProperty(typeof(StorageUnitAttribute), nameof(StorageUnitAttribute.Name));
            StorageUnitAttributes.AddColumnFromTypeProperty(typeof(StorageUnitAttribute), nameof(StorageUnitAttribute.Value));
        }
    }
}
