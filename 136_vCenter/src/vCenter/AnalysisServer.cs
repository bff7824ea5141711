/*
 * Collects the tags attached to known virtual machines through the vCenter REST tagging API and
 * turns them into per-client tag records. GetTags blocks on GetTagsAsync, which opens a session
 * and posts every VM key from the plugin's index to get the tag ids on each object. It then
 * resolves each tag id and its category id to names through GetDetailAsync, caching the results in
 * per-run dictionaries. Each resolved category name and tag name pair goes to CreateTag, which
 * stores it in tagsToCommit under a client@key@origin identifier and renames repeated categories
 * with a _DUPLICATE- suffix. Once a session key exists, a finally block deletes the session.
 */
using Selrifen.ManagedAPI;
using DbLinq.Logging;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using vCenter;
using vCenterService;


#pragma warning disable IDE1006 // Naming Styles

namespace vCenter
{
    // Managed Object of type ComputeResource or any extension
    class vCenterObjectType
    {
        public const string COMPUTE = "ComputeResource";
        public const string CLUSTER = "ClusterComputeResource";
    };
    class vCenterConstants
    {
        /// <summary>
        /// Label strings for CaptureHelper.ExecuteCapturedMethod; CollectTags passes
        /// SESSIONKEY_TAG, TAGSONOBJS_TAG and TAGS_TAG.
        /// </summary>
        public const string VMANAGERS_TAG = "vManagersTag";
        public const string DATACENTERS_TAG = "DataCentersTag";
        public const string DATACENTERSITEMS_TAG = "DataCentersItemsTag";
        public const string PERFCOUNTERS_TAG = "PerfCountersTag";
        public const string PERFCOUNTERINSTANCES_TAG = "PerfCounterInstancesTag";
        public const string TASKS_TAG = "TasksTag";
        public const string EVENTS_TAG = "EventsTag";
        public const string RETRIEVEPROPERTIES_TAG = "RetrievePropTag";
        public const string TAGS_TAG = "TagsTag";
        public const string SESSIONKEY_TAG = "SessionKeyTag";
        public const string TAGSONOBJS_TAG = "TagsOnObjsTag";


    }
}

namespace vCenter.Tags
{
    /// <summary>
    /// tagsToCommit is only ever added to, never cleared, so a second GetTags call on the same
    /// instance finds the first run's identifiers already present and sends repeats through the
    /// _DUPLICATE- renaming in CreateTag.
    /// </summary>
    public class CollectTags
    {
        private vCenterPlugin server;

        // Diccionary for tags.
        public Dictionary<string, ClientTag> tagsToCommit = new Dictionary<string, ClientTag>();
        /// <summary>
        /// Becomes the third part of every tagsToCommit identifier and, cast to int, the
        /// ResourceType of every ClientTag.
        /// </summary>
        private TagResourceOrigin resourceOrigin;

        // Constructor
        public CollectTags(vCenterPlugin plugin, TagResourceOrigin resourceOrigin)
        {
            server = plugin;
            this.resourceOrigin = resourceOrigin;
        }

        // Main method for collecting tags.
        public Dictionary<string, ClientTag> GetTags()
        {
            Logger.LogInfo($"vCenter: Collecting tags...");

            // Wait blocks the caller until the run ends; exceptions inside GetTagsAsync's try are
            // logged there, so the dictionary returned holds whatever was gathered before a
            // failure.
            GetTagsAsync().Wait();
            return tagsToCommit;
        }


        // Getting the Tags from REST API.
        public async Task<Dictionary<string, ClientTag>> GetTagsAsync()
        {
            // Starts empty so the finally block can tell whether a session was actually opened.
            string SessionKey = string.Empty;

            try
            {
                // Get a session key with call REST API
                SessionKey = await CaptureHelper.ExecuteCapturedMethod(async () => await GetSessionKeyAsync(server.Server, server.Username, server.Password), vCenterConstants.SESSIONKEY_TAG);

                if (!string.IsNullOrEmpty(SessionKey))
                {
                    // The session body can arrive as a quoted JSON string; deserializing it as a
                    // string strips the quotes and escapes, so a body "abc" becomes abc, the raw
                    // token the session header expects.
                    SessionKey = SessionKey.StartsWith("\"") ? Newtonsoft.Json.JsonConvert.DeserializeObject<string>(SessionKey) : SessionKey;

                    Dictionary<string, TagInfo> tagInformation;
                    Dictionary<string, string> categoryValues;

                    // List all tags owned by each object.
                    List<VC_TagsOnObject> tagsOnObject = await CaptureHelper.ExecuteCapturedMethod(async () => await GetTagsOnObjectsAsync(server.Server, SessionKey, server.VmKeyToVMMachineIndex), vCenterConstants.TAGSONOBJS_TAG);
                    // Per-run caches: tagInformation maps a tag id to its category name and tag
                    // name, and categoryValues maps a category id to its category name.
                    tagInformation = new Dictionary<string, TagInfo>();
                    categoryValues = new Dictionary<string, string>();

                    // Recorre cada objeto que devolvió la llamada anterior
                    foreach (VC_TagsOnObject vcTagOnObject in tagsOnObject)
                    {
                        // A failure for one object is logged with that object's id, and the loop
                        // carries on with the next object.
                        try
                        {
                            // Get VMMachine from dictionary VmKeyToVMMachine
                            string selrifenClient = server.VmKeyToVMMachineIndex[vcTagOnObject.Object_Id.Id]?.VMName;
                            // The index lookup above throws if the API returns an object id
                            // missing from the index, and a null Tag_Ids throws here; both end in
                            // the per-object catch.
                            foreach (string tagId in vcTagOnObject.Tag_Ids)
                            {
                                string vCenterTagKey = string.Empty;
                                string vCenterTagValue = string.Empty;

                                // Obtenemos la categoria y el valor del tag correspondiente a un objeto determinado.
                                if (!tagInformation.ContainsKey(tagId))
                                {
                                    // GetDetailAsync returns an empty VC_CategTag instead of null
                                    // on HTTP errors, so the Category_Id check is what filters out
                                    // failed lookups.
                                    VC_CategTag tagDetail = await CaptureHelper.ExecuteCapturedMethod(async () => await GetDetailAsync(server.Server, SessionKey, Constants.urlGetTagById, tagId), vCenterConstants.TAGS_TAG);
                                    if (tagDetail != null && !string.IsNullOrEmpty(tagDetail.Category_Id))
                                    {
                                        // Get category for this tag
                                        if (!categoryValues.ContainsKey(tagDetail.Category_Id))
                                        {
                                            // The category name is cached even when it comes back
                                            // null, so a failed category lookup is not retried for
                                            // other tags in the same category during this run.
                                            vCenterTagKey = (await CaptureHelper.ExecuteCapturedMethod(async () => await GetDetailAsync(server.Server, SessionKey, Constants.urlGetCategoryById, tagDetail.Category_Id), vCenterConstants.TAGS_TAG))?.Name;
                                            categoryValues.Add(tagDetail.Category_Id, vCenterTagKey);
                                        }
                                        else
                                        {
                                            vCenterTagKey = categoryValues[tagDetail.Category_Id];
                                        }

                                        // The tag is cached only when both the client name and the
                                        // category name are known; otherwise the same tag id is
                                        // fetched again each time it appears.
                                        if (!string.IsNullOrEmpty(selrifenClient) && !string.IsNullOrEmpty(vCenterTagKey))
                                        {
                                            vCenterTagValue = string.IsNullOrEmpty(tagDetail.Name) ? string.Empty : tagDetail.Name;

                                            TagInfo ti = new TagInfo
                                            {
                                                TagKey = vCenterTagKey, TagValue = vCenterTagValue
                                            };
                                            tagInformation.Add(tagId, ti);
                                        }
                                    }
                                }
                                else // Si ya se tiene la información en el diccionario, obtenemos los datos desde allí
                                {
                                    vCenterTagKey = tagInformation[tagId]?.TagKey;
                                    vCenterTagValue = tagInformation[tagId]?.TagValue;
                                }

                                // A tag is emitted for this object only when the VM has a name and
                                // the category resolved; the tag value may be empty.
                                if (!string.IsNullOrEmpty(selrifenClient) && !string.IsNullOrEmpty(vCenterTagKey))
                                {
                                    CreateTag(selrifenClient, vCenterTagKey, vCenterTagValue);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogWarn(string.Format(Constants.MsgErrorTag, vcTagOnObject.Object_Id.Id, ex.Message));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // A failure in the session or association calls ends the whole run here; tags
                // already collected stay in tagsToCommit.
                Logger.LogWarn(string.Format(Constants.MsgErrorGeneral, ex.Message));
            }
            finally
            {
                // The session is deleted on success and on failure alike once a key exists, except
                // when the plugin's CaptureMode equals Capture.Capture.
                if (!string.IsNullOrEmpty(SessionKey) && server.CaptureMode != Selrifen.Capture.Capture.Capture)
                {
                    await DeleteSessionKeyAsync(server.Server, SessionKey);
                }
            }


        return tagsToCommit;
        }


        /// <summary>
        /// Posts to the session endpoint with HTTP Basic credentials, base64 of username:password.
        /// It returns the raw response body, or null on a non-success status; transport errors are
        /// logged and rethrown to GetTagsAsync's outer catch.
        /// </summary>
        private async static Task<string> GetSessionKeyAsync(string vCenterServer, string username, string password)
        {
            using (var client = new HttpClient(GetHttpHandler()))
            {
                string url = string.Format(Constants.urlBase + Constants.urlSessionKey, vCenterServer);
                var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{username}:{password}"));

                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
                HttpResponseMessage response;
                try
                {
                    response = await client.PostAsync(url, null);
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error trying to get API session", ex);
                    throw;
                }
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                else
                {
                    Logger.LogWarn(string.Format(Constants.MsgErrorSession, response.ReasonPhrase));
                    return null;
                }


            }
        }

        /// <summary>
        /// Ends the session by sending DELETE to the same session URL with the token in the session
        /// header; the response is not inspected.
        /// </summary>
        private async static Task DeleteSessionKeyAsync(string vCenterServer, string sessionKey)
        {
            using (var client = new HttpClient(GetHttpHandler()))
            {
                string url = string.Format(Constants.urlBase + Constants.urlSessionKey, vCenterServer);

                client.DefaultRequestHeaders.Add(Constants.varSessionName, sessionKey);
                await client.DeleteAsync(url);

            }
        }

        /// <summary>
        /// Sends every key in the index as a VirtualMachine object id in one POST and returns each
        /// object with its attached tag ids. A non-success status throws from
        /// EnsureSuccessStatusCode into the caller's outer catch, ending the whole run.
        /// </summary>
        private async static Task<List<VC_TagsOnObject>> GetTagsOnObjectsAsync(string vCenterServer, string sessionKey, Dictionary<string, VMachine> vmKeyToVMMachine)
        {
            List<VC_ObjectId> vcTagObjects = GetVMsFromRepository(vmKeyToVMMachine);

            using (var client = new HttpClient(GetHttpHandler()))
            {
                string url = string.Format(Constants.urlBase + Constants.urlGetTagAssociation, vCenterServer);

                // Cuerpo de mi post con la lista de los id de los objetos de los que quiero obtener tags
                var body = new { object_ids = vcTagObjects };
                // Serializes to {"object_ids":[{"id":...,"type":"VirtualMachine"}]}; the inner
                // names come from the JsonProperty attributes on VC_ObjectId.
                string jsonBody = Newtonsoft.Json.JsonConvert.SerializeObject(body);

                client.DefaultRequestHeaders.Add(Constants.varSessionName, sessionKey);
                var content = new StringContent(jsonBody, Encoding.UTF8, "application/json");
                HttpResponseMessage response = await client.PostAsync(url, content);

                response.EnsureSuccessStatusCode();
                string result = await response.Content.ReadAsStringAsync();

                // Convertimos el resultado en una estructura de tipo lista de la clase y que 
                // represente la misma estructura de la respuesta de la llamada de la API.
                return ParseJson<List<VC_TagsOnObject>>(result);
            }
        }

        /// <summary>
        /// Serves both the tag and the category lookups: url supplies the path with {1} for the id.
        /// HTTP and transport failures are logged, and an empty VC_CategTag comes back; the caller
        /// treats its null Category_Id and Name as missing.
        /// </summary>
        private async static Task<VC_CategTag> GetDetailAsync(string vCenterServer, string sessionKey, string url, string Id)
        {
            using (var client = new HttpClient(GetHttpHandler()))
            {
                string apiUrl = string.Format(Constants.urlBase + url, vCenterServer, Id);

                client.DefaultRequestHeaders.Add(Constants.varSessionName, sessionKey);


                try 
                {                
                    HttpResponseMessage response = await client.GetAsync(apiUrl);

                    if (response.IsSuccessStatusCode)
                    {
                        string result = await response.Content.ReadAsStringAsync();

                        // Convertimos el resultado en una estructura de tipo lista de la clase y que 
                        // represente la misma estructura de la respuesta de la llamada de la API.
                        return ParseJson<VC_CategTag>(result);
                    }
                    else
                    {
                        // A 404 gets its own message; any other failing status uses the generic
                        // resource message. Both include the request URL.
                        Logger.LogWarn(string.Format(response.StatusCode == HttpStatusCode.NotFound ? Constants.MsgErrorNotFound : Constants.MsgErrorResource, apiUrl));
                        return new VC_CategTag();
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(String.Format(Constants.MsgErrorResource, ex.Message));
                    return new VC_CategTag();
                }
            }
        }

        // Metodo para deserializar el contenido de la respuesta de un endpoint de la API a una estructura de clase.
        public static T ParseJson<T>(string json) where T : class
        {
            // Bodies that arrive as a JSON string wrapping JSON are unwrapped first, then
            // deserialized into T.
            string cleanedJson = json;

            // Si vienes envuelto en string escapado, deserializar primero como string literal
            if (cleanedJson.StartsWith("\""))
                cleanedJson = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(cleanedJson);

            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(cleanedJson);
        }


        // Getting the VM id and name from the repository
        private static List<VC_ObjectId> GetVMsFromRepository(Dictionary<string, VMachine> VmKeyToVMMachine)
        {
            // Only the dictionary keys are used; each key becomes an id of type VirtualMachine in
            // enumeration order, and an empty index gives an empty list.
            List<VC_ObjectId> VCObjetcsIds = new List<VC_ObjectId>();

            foreach (var vm in VmKeyToVMMachine)
            {
                VC_ObjectId voi = new VC_ObjectId
                {
                    Id = vm.Key,
                    Type = Constants.VMType
                };
                VCObjetcsIds.Add(voi);
            }

            return VCObjetcsIds;

        }

        // Create a tag and add it to a dictionary.
        private void CreateTag(string clientName, string key, string value)
        {

            // Objecto de esta forma asura que haya un registro por cliente/tipo de tag
            string selrifenClient = clientName.ToLowerInvariant();
            // For client VM01, category Owner and an origin whose string form is X, the identifier
            // is vm01@Owner@X, so each origin holds one entry per lowercased client and category.
            string tagIdentifier = string.Format("{0}@{1}@{2}", selrifenClient, key, resourceOrigin);
            string newKey = key;

            // In case multiple tag names of the same Category are discovered for a particular vCenter resource
            if (tagsToCommit.ContainsKey(tagIdentifier))
            {
                // Counts this client's entries whose key is the base key or an already suffixed
                // form, plus one. With only Owner present the new key is Owner_DUPLICATE-2; with
                // Owner and Owner_DUPLICATE-2 present it is Owner_DUPLICATE-3.
                int tagOccurences = tagsToCommit.Values.ToList().Where(x => x.ClientName == selrifenClient && (x.TagKey == key || x.TagKey.StartsWith(key + "_DUPLICATE-"))).ToList().Count + 1;

                // new tag will be added with the name KEY_DUPLICATE-[Count]
                newKey = key + "_DUPLICATE-" + tagOccurences.ToString();
                tagIdentifier = string.Format("{0}@{1}@{2}", selrifenClient, newKey, resourceOrigin);

                Logger.LogWarn(string.Format(Constants.MSGWarnDuplicated, selrifenClient, key, value, newKey));
            }
            // The second ContainsKey check stops an insert whose suffixed identifier is already
            // taken, and entries with an empty client name are dropped.
            if (!string.IsNullOrEmpty(selrifenClient) && !tagsToCommit.ContainsKey(tagIdentifier))
            {
                ClientTag tag = new ClientTag
                {
                    ClientName = selrifenClient,
                    TagKey = newKey,
                    TagValue = value ?? string.Empty,
                    ResourceType = (int)resourceOrigin
                };

                tagsToCommit.Add(tagIdentifier, tag);
            }

        }

        // Method for handling an expired or self-signed SSL vCenter certificate
        private static HttpClientHandler GetHttpHandler()
        {
            var handler = new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback =
                    (HttpRequestMessage sender,
                    System.Security.Cryptography.X509Certificates.X509Certificate2 cert,
                    System.Security.Cryptography.X509Certificates.X509Chain chain,
                    System.Net.Security.SslPolicyErrors sslPolicyErrors) => { return true; }
            };
            return handler;
        }

        private static HttpClient client = new HttpClient();
    }

    // Clases de las estructuras de la info recibida
    public class VC_ObjectId
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// One element of the association response: an object and the ids of the tags attached to it.
    /// </summary>
    public class VC_TagsOnObject
    {
        [Newtonsoft.Json.JsonProperty("tag_ids")]
        public List<string> Tag_Ids { get; set; }
        [Newtonsoft.Json.JsonProperty("object_id")]
        public VC_ObjectId Object_Id { get; set; }
    }

    /// <summary>
    /// The tag and category detail responses share this shape; for categories only Name is read,
    /// and for tags Name and Category_Id are read.
    /// </summary>
    public class VC_CategTag
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("description")]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonProperty("category_id")]
        public string Category_Id { get; set; }
    }

    /// <summary>
    /// The cached resolution of a tag id: the category name as key and the tag name as value.
    /// </summary>
    public class TagInfo
    {
        public string TagKey { get; set; }
        public string TagValue { get; set; }
    }

    internal class Constants
    {
        public const string dictionaryKey = "{0}@{1}@{2}";
        public const string TagKeyDuplicated = "_DUPLICATE-";
        /// <summary>
        /// The header name that carries the session token on every call after the session is
        /// created.
        /// </summary>
        public static string varSessionName = "vmware-api-session-id";
        public static string VMType = "VirtualMachine";

        /// <summary>
        /// {0} is the host; the detail paths carry {1} for the id, filled by the same string.Format
        /// call in GetDetailAsync.
        /// </summary>
        public static string urlBase = "https://{0}/api/";
        public static string urlSessionKey = "session";
        public static string urlGetTagAssociation = "cis/tagging/tag-association?action=list-attached-tags-on-objects";
        public static string urlGetTagById = "cis/tagging/tag/{1}";
        public static string urlGetCategoryById = "cis/tagging/category/{1}";

        public static string MsgErrorSession = "Error getting REST API session to collect tags. {0}";
        public static string MsgErrorGeneral = "Error collecting tags. {0}";
        public static string MsgErrorTag = "Error collecting client tags. Client:{0}. {1}";
        public static string MsgErrorNotFound = "Resource not found: {0}";
        public static string MsgErrorResource = "Resource error: {0}";
        public static string MSGWarnDuplicated = "Multiple Tag Names of the same Category were discovered in vCenter for this resource({0}). The Selrifen tag for the vCenter Tag \"{1}: {2}\" will be inserted as \"{3}: {2}\"";

    }

}
