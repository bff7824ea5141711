namespace Selrifen.Ticketing.JiraOnPrem.ResponseModels
{
    /// <summary>
    /// Answer of POST issue: the new issue's id and key (for example "10002" and "OPS-12").
    /// </summary>
    public class CreateIssueRsp
    {
        public string id { get; set; }
        public string key { get; set; }
    }

    /// <summary>
    /// Answer of POST issue/{key}/comment; its members are not read.
    /// </summary>
    public class AddCommentToIssueRsp
    {
    }

    /// <summary>
    /// Answer of GET issue/createmeta/{projectIdOrKey}/issuetypes, handed to the caller as it came.
    /// </summary>
    public class IssueTypeRsp
    {
    }
}
