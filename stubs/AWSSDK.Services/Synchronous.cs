// The synchronous operations of the .NET Framework builds of AWSSDK.RDS and AWSSDK.ElasticFileSystem that the CPM
// collector (078_SelrifenCPMAws) calls: each waits for the client's asynchronous call (ServiceClient.cs).
using Amazon.ElasticFileSystem.Model;
using Amazon.RDS.Model;

namespace Amazon.RDS
{
    public static class AmazonRDSClientSynchronous
    {
        public static DescribeDBInstancesResponse DescribeDBInstances(this AmazonRDSClient client, DescribeDBInstancesRequest request) =>
            client.DescribeDBInstancesAsync(request).GetAwaiter().GetResult();

        public static DescribeDBSnapshotsResponse DescribeDBSnapshots(this AmazonRDSClient client, DescribeDBSnapshotsRequest request) =>
            client.DescribeDBSnapshotsAsync(request).GetAwaiter().GetResult();
    }
}

namespace Amazon.ElasticFileSystem
{
    public static class AmazonElasticFileSystemClientSynchronous
    {
        public static DescribeFileSystemsResponse DescribeFileSystems(this AmazonElasticFileSystemClient client, DescribeFileSystemsRequest request) =>
            client.DescribeFileSystemsAsync(request).GetAwaiter().GetResult();
    }
}
