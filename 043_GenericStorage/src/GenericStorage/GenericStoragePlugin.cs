/*
 * Connects a Selrifen plugin to S3-compatible object storage, using an access key, secret,
 * endpoint and account id that the host sets as plugin properties. TestConnection first checks
 * these values, then builds an S3 client for the endpoint and lists buckets. Any failure,
 * including its own validation errors, is logged and rethrown as a TestConnectionException that
 * carries only the message.
 */
using Amazon.S3;
using Amazon.S3.Model;
using Selrifen;
using Selrifen.ManagedAPI;
using Capture = Selrifen.Capture;

namespace GenericStorage;

[Plugin(
	GenericStoragePlugin.PRODUCT_NAME, "1.0", "Selrifen",
	"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>"
)]
public partial class GenericStoragePlugin : SelrifenPlugin, ITestConnection, IStorageCollector
{
    /// <summary>
    /// The Plugin attribute uses this constant, and subclasses declare their own PRODUCT_NAME to
    /// register under a different name.
    /// </summary>
    public const string PRODUCT_NAME = "S3 Compatible Storage";

    /// <summary>
    /// Access Key
    /// </summary>
    [PluginProperty(Description = "Access Key", IsPassword = true)]
    public string AccessKey { get; set; }

    /// <summary>
    /// Secret
    /// </summary>
    [PluginProperty(Description = "Secret", IsPassword = true)]
    public string Secret { get; set; }

    /// <summary>
    /// Endpoint
    /// </summary>
    [PluginProperty(Description = "Endpoint")]
    public string Endpoint { get; set; }

    /// <summary>
    /// Account Id
    /// </summary>
    [PluginProperty(Description = "Account Id")]
    public string AccountId { get; set; }

    /// <summary>
    /// Capture mode
    /// </summary>
    [PluginProperty(Description = "Capture mode", Default = default(Capture.Capture), IsHidden = true)]
    public Capture.Capture CaptureMode { get; set; }


    public string GetBuildFromManagedPlugin()
    {
        return Branded.BuildId;
    }

    public void TestConnection()
    {	
        try
        {
            if (string.IsNullOrWhiteSpace(AccessKey)) { throw new TestConnectionException("Access key server property is empty"); }
            if (string.IsNullOrWhiteSpace(Secret)) { throw new TestConnectionException("Secret server property is empty"); }
            if (string.IsNullOrWhiteSpace(AccountId)) { throw new TestConnectionException("Account Id server property is empty"); }
            // Only the presence of the scheme text anywhere in the string is checked. A null
            // Endpoint throws NullReferenceException, which the catch turns into a
            // TestConnectionException.
            if (Endpoint.Contains("http://") == false && Endpoint.Contains("https://") == false) { throw new TestConnectionException("Endpoint does not contain http or https protocol"); }

            var credentials = new Amazon.Runtime.BasicAWSCredentials(AccessKey, Secret);
            var s3Config = new AmazonS3Config
            {
                ServiceURL = Endpoint
            };
            using (AmazonS3Client s3Client = new AmazonS3Client(credentials, s3Config))
            {
               // The result is discarded, since the call only makes a signed request that
               // exercises the credentials and endpoint. It blocks because TestConnection is
               // synchronous.
               var buckets = s3Client.ListBucketsAsync().GetAwaiter().GetResult();
            }
            
        }
        catch (Exception e)
        {
            // Validation exceptions thrown above also land here, so they are logged and rewrapped
            // with the same message.
            Logger.LogDomError("Test connection failed. " + e.Message);
            throw new TestConnectionException(e.Message);
        }
    }
}
