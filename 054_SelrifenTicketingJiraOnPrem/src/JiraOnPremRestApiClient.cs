/*
 * Wraps Jira on-premises REST resources behind typed methods, each of which builds a relative
 * resource path and passes it, with any body or query dictionary, to the injected
 * IRestApiRequestManager. That manager sends the HTTP request and deserializes the reply into the
 * named response model. The client keeps no state beyond the manager, so its calls need no
 * particular order. TransitionIssue takes a transition id, and GetAvailableTransitions can list
 * those ids for an issue.
 */
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.JiraOnPrem.InputModels;
using Selrifen.Ticketing.JiraOnPrem.ResponseModels;
using System.Collections.Generic;

namespace Selrifen.Ticketing.JiraOnPrem
{
    public class JiraOnPremRestApiClient
    {
        private readonly IRestApiRequestManager _requestManager;

        public static class Const
        {      
            /// <summary>
            /// Fixed page size that SearchForIssues writes into every search request.
            /// </summary>
            public const int SearchForIssuesMaxResults = 1000;
            public const string IssueDefaultType = "[System] Incident";
            public const string IssueDefaultState = "To Do";
            public const string IssuePath = "issue";
            public const string ExpandedIssueQueryString = "?expand=renderedFields,comments";
            public const string GetOrCreateMetadataIssueTypesForProjectPath = "issue/createmeta/{projectIdOrKey}/issuetypes";
            public const string CommentPath = "comment";
            public const string SearchForIssuesPath = "search";
            public const string StatusCategory = "statuscategory";
            public const string JiraApiDateTimeFormat = "yyyy-MM-dd HH:mm";
        }

        public JiraOnPremRestApiClient(IRestApiRequestManager requestManager)
        {
            _requestManager = requestManager;
        }

        public CreateIssueRsp CreateIssue(CreateIssueInput input)
        {
            var path = Const.IssuePath;
            var response = _requestManager.ExecutePostRequest<CreateIssueRsp>(path, input, true);

            return response;
        }

        /// <summary>
        /// Returns only the first page of at most 1000 matches, because the paging fields are
        /// overwritten below.
        /// </summary>
        public SearchForIssuesRsp SearchForIssues(SearchForIssuesInput input)
        {
            var path = Const.SearchForIssuesPath;
            // Mutates the caller's input object: any startAt or maxResults it carried are replaced
            // before the POST.
            input.startAt = 0;
            input.maxResults = Const.SearchForIssuesMaxResults;
            var response = _requestManager.ExecutePostRequest<SearchForIssuesRsp>(path, input, true);

            return response;
        }

        public List<StatusCategoryRsp> GetStatus()
        {
            var path = Const.StatusCategory;
            var response = _requestManager.ExecuteGetRequest<List<StatusCategoryRsp>>(path, new Dictionary<string, string>(), true);

            return response;
        }

        public AddCommentToIssueRsp AddCommentToIssue(AddCommentToIssueInput input, string issueKey)
        {
            var path = $"issue/{issueKey}/comment";
            var response = _requestManager.ExecutePostRequest<AddCommentToIssueRsp>(path, input, true);

            return response;
        }
        /// <summary>
        /// Sends the issue fields with a PUT and discards the deserialized reply, so callers get
        /// nothing back to inspect.
        /// </summary>
        public void UpdateDescriptionIssue(CreateIssueInput input, string issueKey)
        {
            var path = $"issue/{issueKey}";
            CreateIssueRsp response = _requestManager.ExecutePutRequest<CreateIssueRsp>(path, input, true);
        }

        public IssueTypeRsp GetCreateMetadataIssueTypeForProject(GetCreateMetadataIssueForProjectInput input)
        {
            // Fills the placeholder with the project id or key, so for example "ABC" gives
            // "issue/createmeta/ABC/issuetypes".
            var path = Const.GetOrCreateMetadataIssueTypesForProjectPath
                .Replace("{projectIdOrKey}", input.ProjectIdOrKey);

            var response = _requestManager.ExecuteGetRequest<IssueTypeRsp>(path, null, true);

            return response;
        }


        public JiraCanonicalIncidentResponseRoot GetIssueById(string id)
        {
            // The query string is appended straight onto the path, so an id such as "ABC-1" yields
            // "issue/ABC-1?expand=renderedFields,comments".
            var path = $"{Const.IssuePath}/{id}{Const.ExpandedIssueQueryString}";
            var response = _requestManager.ExecuteGetRequest<JiraCanonicalIncidentResponseRoot>(path, null, true);

            return response;
        }

        public List<JiraTransitionRsp> GetAvailableTransitions(string issueNumber)
        {
            string path = $"issue/{issueNumber}/transitions";            

            var response = _requestManager.ExecuteGetRequest<JiraTransitionRspRoot>(path, new Dictionary<string, string>(), true);
            // Unwraps the root object's Transitions list, so the root returned by the request
            // manager has to be non-null here.
            return response.Transitions;
        }

        public void TransitionIssue(string issueKey,  string transitionId, string comment = null)
        {
            var path = $"issue/{issueKey}/transitions";
            var payload = new { transition = new { id = transitionId } };
            var transitionPayload = new
            {
                transition = new { id = transitionId },
                update = new
                {
                    comment = new[] { new { add = new { body = comment } } }
                }
            };

            // Null or empty comments send only the transition id, while text such as "Closed" also
            // sends an update block that adds it as a comment.
            if (!string.IsNullOrEmpty(comment))
            {
                _requestManager.ExecutePostRequest<CreateIssueRsp>(path, transitionPayload, true);
            }
            else
            {
                _requestManager.ExecutePostRequest<CreateIssueRsp>(path, payload, true);
            }
        }
    }
}
