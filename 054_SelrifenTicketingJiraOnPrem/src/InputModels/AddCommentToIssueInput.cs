namespace Selrifen.Ticketing.JiraOnPrem.InputModels
{
    /// <summary>
    /// Body of POST issue/{key}/comment.
    /// </summary>
    public class AddCommentToIssueInput
    {
        public string body { get; set; }
    }
}
