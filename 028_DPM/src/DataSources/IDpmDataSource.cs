/*
 * Declares a data source contract: a connection test, two index creations, and a run.
 */
namespace DPM.DataSources
{
    public interface IDpmDataSource
    {
        void TestConnection();
        void CreateStartedDateTimeIndex();
        void CreateStoppedDateTimeIndex();
        void Run();
    }
}
