/*
 * Resolves which role ARNs an IAM managed policy lets its holder assume. GetRolesFromPolicy first
 * fetches the policy to learn its default version id, then fetches that version's document and
 * URL-decodes it. Both IAM calls log any exception and return null, which ends as an empty result.
 * The decoded text is cut at the "Statement": key and scanned for brace pairs, each pair becoming
 * an ElementContainer that parses its own Effect, Action and Resource text. Only containers whose
 * effect allows and whose action mentions AssumeRole contribute ARNs.
 */
using Amazon.Runtime;
using Selrifen.ManagedAPI;
using Amazon.IdentityManagement;
using Amazon.IdentityManagement.Model;
using AwsNative.Utils;
using System.Net;

namespace AwsNative
{
    /// <summary>
    /// Holds no fields: every call builds its own IAM client, so one instance can serve any number
    /// of policies.
    /// </summary>
    public class AwsPolicy
    {
        /// <summary>
        /// Never returns null: a failed fetch or decode gives an empty list, otherwise the ARNs of
        /// each qualifying container in ascending brace position, with duplicates kept.
        /// </summary>
        public List<string> GetRolesFromPolicy(AWSCredentials credentials, string policyArn)
        {
            
            string policyDoc = GetPolicyDocument(credentials, policyArn);
            if (string.IsNullOrEmpty(policyDoc))
            {
                return new List<string>();
            }
            // Null when the text has no "Statement": key; GetRoles turns that into an empty list.
            List<ElementContainer>? statements = GetElements(policyDoc);
            return GetRoles(statements);
        }

        /// <summary>
        /// ProcessContent must run before IsAllowAssumeRole on each container, because Effect,
        /// Action and Resource are only filled there; skipping it would make every container report
        /// false.
        /// </summary>
        private List<string> GetRoles(List<ElementContainer> elements)
        {
            if(elements == null)
            {
                return new List<string>();
            }
            List<string> ret = new List<string>();
            if (elements != null)
            {
                foreach (ElementContainer elem in elements)
                {
                    elem.ProcessContent();
                    if (elem.IsAllowAssumeRole())
                    {
                        ret.AddRange(elem.GetRolesArn());
                    }
                };
            }
            return ret;
        }

        private List<ElementContainer>? GetElements(string policyDoc)
        {
            List<ElementContainer>? ret = null;
            if (!string.IsNullOrEmpty(policyDoc))
            {
                // For a JSON object the text before the first key, at least the opening brace,
                // lands at index 0, so parsing starts at index 1; with no key the array has one
                // entry and nothing is parsed.
                string[]? statements = policyDoc.Split(new string[] { "\"Statement\":" }, StringSplitOptions.RemoveEmptyEntries);
                if (statements != null && statements.Length > 1)
                {
                    for (int i = 1; i < statements.Length; i++)
                    {
                        ret = ProcessPolicyStatement(statements[i]);
                    };
                }
            }
            return ret;
        }

        /// <summary>
        /// Pairs braces by position only. Every '{' offset is recorded in ascending order, then the
        /// list is walked from the last opening brace back to the first, so each inner object
        /// already has its EndAt when its enclosing object is reached.
        /// </summary>
        private List<ElementContainer> ProcessPolicyStatement(string policyStatement)
        {
            int contentEndsAt = policyStatement.Length;
            int startAt = 0;
            int index = 0;
            List<ElementContainer>? items = new List<ElementContainer>();
            do
            {
                index = policyStatement.IndexOf('{', startAt);
                if (index < startAt)
                {
                    break;
                }
                items.Add(new ElementContainer { StartAt = index });
                startAt = index + 1;
            } while (startAt < contentEndsAt);

            try
            {
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    index = policyStatement.IndexOf('}', items[i].StartAt);
                    if (index > items[i].StartAt)
                    {
                        // A nearest '}' at or past the next recorded '{' means that next object is
                        // nested in this one. Example: for {a{b}c}{d} the opens are 0, 2 and 7; 7
                        // closes at 9 and 2 closes at 4. For 0 the first '}' is at 4, which is
                        // past 2, so item 2 is folded in, the search resumes at 5 and finds 6,
                        // giving {a{b}c}.
                        if (i != items.Count - 1 && index >= items[i + 1].StartAt)
                        {
                            ProcessNestedElement(policyStatement, items, i, ref index);
                            items[i].EndAt = index;
                            items[i].Content = policyStatement.Substring(items[i].StartAt, index - items[i].StartAt + 1);
                        }
                        else
                        {
                            items[i].EndAt = index;
                            items[i].Content = policyStatement.Substring(items[i].StartAt, index - items[i].StartAt + 1);
                        }
                    }
                    else
                    {
                        // IndexOf returns -1 when no '}' follows, which fails the check above; the
                        // catch below then discards every container of this segment, not just this
                        // one.
                        throw new InvalidDataException(string.Format("No matching }} found for {0}. Invalid policy data", items[i].StartAt.ToString()));
                    }
                };
            }
            catch (InvalidDataException ex)
            {
                Logger.LogError(string.Format("Failed in ProcessPolicyStatement: {0}; return empty list ", ex.Message));
                return new List<ElementContainer>();
            }
            return items;
        }
        /// <summary>
        /// Removes the nested item at itemIndex + 1, whose EndAt is already set, and searches for
        /// the next '}' after it. If that brace still lies at or past the start of the following
        /// item, that item is nested too and is absorbed by recursion. Removal only touches indexes
        /// above itemIndex, which the caller's descending loop has already passed.
        /// lastMatchingIndex comes back as the closing offset for itemIndex.
        /// </summary>
        private void ProcessNestedElement(string policyStatement, List<ElementContainer> items, int itemIndex, ref int lastMatchingIndex)
        {
            lastMatchingIndex = items[itemIndex + 1].EndAt;
            items.RemoveAt(itemIndex + 1);
            int index = policyStatement.IndexOf('}', lastMatchingIndex + 1);
            if (index > items[itemIndex].StartAt)
            {
                if (itemIndex != items.Count - 1 && index >= items[itemIndex + 1].StartAt)
                {
                    ProcessNestedElement(policyStatement, items, itemIndex, ref index);
                }
                lastMatchingIndex = index;
            }
            else
            {
                throw new InvalidDataException(string.Format("No matching }} found for {0}. Invalid policy data", items[itemIndex].StartAt.ToString()));
            }
        }


        /// <summary>
        /// Returns null when either IAM call returns null or when decoding throws.
        /// </summary>
        private string GetPolicyDocument(AWSCredentials credentials, string policyArn)
        {
            Logger.LogInfo("GetPolicyDocument");

            GetPolicyVersionResponse? policyVersionResponse = null;
            GetPolicyResponse? policyResponse = GetPolicy(credentials, policyArn);
            string? policyDocument = null;

            if (policyResponse != null)
            {
                // The policy response carries no document text; its DefaultVersionId selects which
                // stored version to read.
                policyVersionResponse = GetPolicyVersion(credentials, policyArn, policyResponse.Policy.DefaultVersionId);
                try
                {
                    if (policyVersionResponse != null)
                    {
                        //the policy is json and must be url-decoded so escaped characters appear normally
                        policyDocument = WebUtility.UrlDecode(policyVersionResponse.PolicyVersion.Document);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogError("Fail to decode policy document with error:" + e.Message);
                }
            }

            return policyDocument;
        }

        /// <summary>
        /// A null credentials argument uses the SDK client's parameterless constructor and its
        /// default credential resolution. Any exception, including service errors, is logged and
        /// becomes a null result, so callers must check for null.
        /// </summary>
        private GetPolicyVersionResponse GetPolicyVersion(AWSCredentials credentials, string policyArn, string versionId)
        {
            Logger.LogInfo("GetPolicyVersion");
            AmazonIdentityManagementServiceClient? imClient = null;
            GetPolicyVersionRequest request = new GetPolicyVersionRequest
            {
                PolicyArn = policyArn,
                VersionId = versionId
            };
            try
            {
                if (credentials != null)
                {
                    Logger.LogInfo("AmazonIdentityManagementServiceClient with crededitals");
                    imClient = new AmazonIdentityManagementServiceClient(credentials);
                }
                else
                {
                    Logger.LogInfo("AmazonIdentityManagementServiceClient with default crededitals");
                    imClient = new AmazonIdentityManagementServiceClient();
                }

                if (imClient != null)
                {
                    Logger.LogInfo("Getting policy version");
                    return AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => imClient.GetPolicyVersion(request));
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in GetPolicyVersion with error:" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Same credential fallback and null-on-failure handling as GetPolicyVersion, applied to
        /// the GetPolicy call.
        /// </summary>
        private GetPolicyResponse GetPolicy(AWSCredentials credentials, string policyArn)
        {
            Logger.LogInfo("GetPolicy");
            AmazonIdentityManagementServiceClient imClient = null;
            GetPolicyRequest request = new GetPolicyRequest
            {
                PolicyArn = policyArn
            };
            try
            {
                if (credentials != null)
                {
                    Logger.LogInfo("AmazonIdentityManagementServiceClient with crededitals");
                    imClient = new AmazonIdentityManagementServiceClient(credentials);
                }
                else
                {
                    Logger.LogInfo("AmazonIdentityManagementServiceClient with default crededitals");
                    imClient = new AmazonIdentityManagementServiceClient();
                }

                if (imClient != null)
                {
                    Logger.LogInfo("Getting policy");
                    return AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => imClient.GetPolicy(request));
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in GetPolicy with error:" + ex.Message);
            }
            return null;
        }
    }
}
