namespace Selrifen.Ticketing.JiraOnPrem.InputModels
{
    /// <summary>
    /// Body of POST search: a JQL query and the page to return.
    /// </summary>
    public class SearchForIssuesInput
    {
        public string jql { get; set; }
        public int startAt { get; set; }
        public int maxResults { get; set; }
    }
}
