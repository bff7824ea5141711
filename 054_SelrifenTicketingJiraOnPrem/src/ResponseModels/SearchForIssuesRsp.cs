using System.Collections.Generic;

namespace Selrifen.Ticketing.JiraOnPrem.ResponseModels
{
    /// <summary>
    /// Answer of POST search: the issues the JQL matched.
    /// </summary>
    public class SearchForIssuesRsp
    {
        public List<SearchRspIssue> issues { get; set; }
    }

    public class SearchRspIssue
    {
        public string id { get; set; }
        public string key { get; set; }
        public SearchRspFields fields { get; set; }
    }

    public class SearchRspFields
    {
        public string summary { get; set; }
        public string description { get; set; }
        public JiraNamedRsp status { get; set; }
        public JiraNamedRsp resolution { get; set; }
        public JiraNamedRsp issuetype { get; set; }
        public JiraNamedRsp priority { get; set; }
        public Assignee assignee { get; set; }
        public string created { get; set; }
        public string updated { get; set; }
    }

    /// <summary>
    /// A referenced Jira object (status, resolution, issue type, priority) by its id and name.
    /// </summary>
    public class JiraNamedRsp
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    public class Assignee
    {
        public string displayName { get; set; }
    }
}
