using System.Collections.Generic;
using Selrifen.Ticketing.Common;

namespace Selrifen.Ticketing.JiraOnPrem.ResponseModels
{
    /// <summary>
    /// A status category (GET statuscategory, and inside every status): Jira's key for it is
    /// "new", "indeterminate" or "done".
    /// </summary>
    public class StatusCategoryRsp
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A workflow status with its category.
    /// </summary>
    public class JiraStatusRsp
    {
        public string Name { get; set; }
        public StatusCategoryRsp StatusCategory { get; set; }
    }

    /// <summary>
    /// Answer of GET issue/{key}/transitions.
    /// </summary>
    public class JiraTransitionRspRoot
    {
        public List<JiraTransitionRsp> Transitions { get; set; }
    }

    /// <summary>
    /// A transition the issue can take now, and the status it leads to.
    /// </summary>
    public class JiraTransitionRsp
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public JiraStatusRsp To { get; set; }
    }

    /// <summary>
    /// Answer of GET issue/{key}?expand=renderedFields,comments: the issue as Jira holds it, read
    /// for its status.
    /// </summary>
    public class JiraCanonicalIncidentResponseRoot : ITicketingSystemCanonicalIncidentReponse
    {
        public JiraCanonicalIncidentFields Fields { get; set; }
    }

    public class JiraCanonicalIncidentFields
    {
        public JiraStatusRsp Status { get; set; }
    }
}
