/*
 * Supplies the second schema script, which runs right after the first when a new database file is
 * set up. It defines the StorageUnit and StorageUnitAttribute tables, neither with a primary key.
 * The storage-unit query handlers read both tables, and the bulk insert handler fills the
 * attribute table.
 */
namespace Selrifen.DataCollection.TempContainer1.Infra.TempContainer1Migrations
{
    internal static class _02_StorageCollection
    {
        public static string Up()
        {
            return @"
                CREATE TABLE StorageUnit (
                    StorageUnitKey TEXT NOT NULL,
                    ServerId INTEGER NOT NULL,
                    Capacity INTEGER,
                    Used INTEGER,
                    ObjectCount INTEGER,
                    LastPulledDate INTEGER NOT NULL
                );

                CREATE TABLE StorageUnitAttribute (
                    StorageUnitKey TEXT NOT NULL,
                    IsAttribute INTEGER,
                    IsVisible INTEGER,
                    Tier INTEGER NOT NULL,
                    Name TEXT NOT NULL,
                    Value TEXT
                );
            ";
        }
    }
}
