/*
 * Gets temporary AWS credentials by calling STS AssumeRole, and looks up the caller identity
 * behind a set of credentials. AssumeRole first copies the given credentials into
 * SessionAWSCredentials through GetSessionCredentials, except for DelegatedAdminAccess. It then
 * builds an STS client from those, from the original credentials, or from the SDK's default
 * credential resolution when none are given. Each method returns null instead of throwing: in
 * playback mode, on missing input, and after logging any exception. The only shared state the
 * methods read is the static playback flag.
 */
using Amazon.Runtime;
using Amazon.SecurityToken;
using Amazon.SecurityToken.Model;
using AwsNative.Utils;
using Selrifen.ManagedAPI;

namespace AwsNative
{
    public class AwsAssumeRole
    {
        /// <summary>
        /// Returns SessionAWSCredentials built from the key, secret and token in the AssumeRole
        /// response, or null. Null awsCredentials is accepted only when useDefault is true, and the
        /// client then uses the SDK's default credentials. The session name is always the fixed
        /// text "AssumeRoleForAccountAccess".
        /// </summary>
        public static AWSCredentials AssumeRole(AWSCredentials awsCredentials, string roleArn, bool useDefault = false, ACCESS_TYPE accessType = ACCESS_TYPE.RoleAccess)
        {
            // Playback is checked before anything else, so in playback even a blank roleArn
            // returns null without logging an error.
            if (AWSCaptureUtility.IsPlayback)
            {
                Logger.LogInfo("Playback mode: skipping STS AssumeRole and returning null credentials.");
                return null;
            }

            Logger.LogInfo($"AssumeRole useDefault: {useDefault}");

            SessionAWSCredentials sessionCredentials = null;
            IAmazonSecurityTokenService client = null;
            AssumeRoleResponse assumeRoleResponse = null;

            if (string.IsNullOrWhiteSpace(roleArn))
            {
                Logger.LogError("Empty Role Arn, skipping assume role");
                return null;
            }

            // Null credentials without useDefault give null with nothing logged.
            if (awsCredentials == null && !useDefault)
                return null;

            if (awsCredentials != null)
            {
                try
                {
                    // For DelegatedAdminAccess sessionCredentials stays null, so the else branch
                    // below builds the client straight from awsCredentials.
                    if (accessType != ACCESS_TYPE.DelegatedAdminAccess)
                    {
                        // GetSessionCredentials logs and swallows its own errors and returns null.
                        // When it does, the client falls back to awsCredentials below.
                        sessionCredentials = GetSessionCredentials(awsCredentials);
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.LogError("Fail to get session credential with error:" + ex.Message);
                    return null;
                }

                try
                {
                    if (sessionCredentials != null)
                    {
                        Logger.LogInfo("Getting Amazon Security Token Service Client with session credentials");
                        Logger.LogDebug("Access key: " + sessionCredentials.GetCredentials().AccessKey);

                        client = new AmazonSecurityTokenServiceClient(sessionCredentials);

                        if (client == null)
                        {
                            Logger.LogInfo("Getting Amazon Security Token Service Client with aws credentials (parameter)");
                            client = new AmazonSecurityTokenServiceClient(awsCredentials);
                        }
                    }
                    else
                    {
                        Logger.LogInfo("Getting Amazon Security Token Service Client with aws credentials (parameter)");
                        client = new AmazonSecurityTokenServiceClient(awsCredentials);
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.LogError("Fail to get Amazon Security Token Service Client with error:" + ex.Message);
                    return null;
                }
            }
            else
            {
                Logger.LogInfo($"AssumeRole with null credential");
                try
                {
                    Logger.LogInfo("Getting Amazon Security Token Service Client");
                    client = new AmazonSecurityTokenServiceClient();
                }
                catch (System.Exception ex)
                {
                    Logger.LogError("Fail to get Amazon Security Token Service Client with error:" + ex.Message);
                    return null;
                }
            }

            if (client == null)
            {
                Logger.LogError("Fail to get Amazon Security Token Service Client (null)");
                return null;
            }

            try
            {
                var assumeRoleRequest = new AssumeRoleRequest()
                {
                    RoleArn = roleArn,
                    RoleSessionName = $"{"AssumeRoleForAccountAccess"}"
                };

                // Any failure of the STS call, such as a role that can't be assumed, is logged
                // only as a warning and turns into null.
                assumeRoleResponse = client.AssumeRole(assumeRoleRequest);

            }
            catch (System.Exception ex)
            {
                Logger.LogDomWarn($"Fail to assume role with error:" + ex.Message);
                return null;
            }

            // A response without Credentials also gives null rather than empty credentials.
            if (assumeRoleResponse == null || assumeRoleResponse.Credentials == null)
            {
                return null;
            }

            return new SessionAWSCredentials(
                assumeRoleResponse.Credentials.AccessKeyId,
                assumeRoleResponse.Credentials.SecretAccessKey,
                assumeRoleResponse.Credentials.SessionToken);
        }

        /// <summary>
        /// Copies the access key, secret key and token from credentials.GetCredentials() into a new
        /// SessionAWSCredentials, calling GetCredentials once for each field. Returns null in
        /// playback, for null input, or when any step throws, after logging the error.
        /// </summary>
        public static SessionAWSCredentials GetSessionCredentials(AWSCredentials credentials)
        {
            if (AWSCaptureUtility.IsPlayback)
            {
                Logger.LogInfo("Playback mode: skipping STS GetSessionCredentials and returning null credentials.");
                return null;
            }

            Logger.LogInfo("GetSessionCredentials");

            if (credentials == null)
            {
                Logger.LogInfo("Null crededtial skipping GetSessionCredentials");
                return null;
            }

            SessionAWSCredentials sessionCreds = null;

            try
            {
                string secretKey = credentials.GetCredentials().SecretKey;
                string accessKey = credentials.GetCredentials().AccessKey;
                string token = credentials.GetCredentials().Token;

                Logger.LogDebug("awsCredentials: " + credentials.ToString());
                Logger.LogDebug("Access key: " + accessKey);

                sessionCreds = new SessionAWSCredentials(accessKey, secretKey, token);
            }
            catch (System.Exception ex)
            {
                Logger.LogError("Fail to create session credentials with error: " + ex.Message);
                sessionCreds = null;
            }

            return sessionCreds;
        }

        /// <summary>
        /// Calls STS GetCallerIdentity with a client built the same way as in AssumeRole: from a
        /// session copy of awsCredentials, or from the SDK defaults when awsCredentials is null.
        /// Returns null in playback or after logging any exception.
        /// </summary>
        public static GetCallerIdentityResponse GetCallIdentity(AWSCredentials awsCredentials)
        {
            if (AWSCaptureUtility.IsPlayback)
            {
                Logger.LogInfo("Playback mode: skipping STS GetCallIdentity and returning null credentials.");
                return null;
            }

            Logger.LogInfo("GetCallIdentity");

            IAmazonSecurityTokenService client = default;
            GetCallerIdentityResponse response = null;
            try
            {
                if (awsCredentials != null)
                {
                    var secretKey = awsCredentials.GetCredentials().SecretKey;
                    var accessKey = awsCredentials.GetCredentials().AccessKey;
                    var token = awsCredentials.GetCredentials().Token;

                    client = new AmazonSecurityTokenServiceClient(new SessionAWSCredentials(accessKey, secretKey, token));
                }
                else
                {
                    client = new AmazonSecurityTokenServiceClient();
                }

                var request = new GetCallerIdentityRequest();
                response = client.GetCallerIdentity(request);

            }
            catch (System.Exception ex)
            {
                Logger.LogError("Fail in GetCallIdentity with error:" + ex.Message);
                return null;
            }
            return response;
        }
    }
}
