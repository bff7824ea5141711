/*
 * Enumerations for Azure REST collection settings, request formats, post content types and metric
 * resource names. The first member of each enum is its default value 0, for example NA in
 * ResourceType and No in BoolWithDefaultNoEnum. Description attributes give readable text for the
 * collection modes.
 */
using System.ComponentModel;

namespace AzureREST.Helper
{
  public enum ResourceType
  {
    NA,
    SqlServer,
    VM,
  }

  public enum CollectionMode
  {
    [Description("Single Subscription Collection")] SingleSubscriptionCollection,
    [Description("Multiple Subscription Collection")]
    MultipleSubscriptionCollection
  }

  public enum ApiFormat
  {
    Json,
    Xml
  }

  public enum PostContentType
  {
    FormUrlEncodedContent,
    ApplicationJson,
    Uri
  }

  public enum LogAnalyticsCollectionFailure
  {
    Fail,
    Warn
  }
  public enum CollectSqlContinuousJobs
  {
    Yes,
    No
  }

  public enum BoolWithDefaultNoEnum
  {
    No,
    Yes
  }

  public enum RsvDataSource
  {
    AzureNativeAPI,
    LogAnalyticsAPI
  }

  public enum MetricsResource
  {
    blobServices,
    fileServices,
    queueServices,
    tableServices
  }
}
