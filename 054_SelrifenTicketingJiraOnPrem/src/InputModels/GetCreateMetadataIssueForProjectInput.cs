namespace Selrifen.Ticketing.JiraOnPrem.InputModels
{
    /// <summary>
    /// The project (id or key) whose issue types issue/createmeta/{projectIdOrKey}/issuetypes lists.
    /// </summary>
    public class GetCreateMetadataIssueForProjectInput
    {
        public string ProjectIdOrKey { get; set; }
    }
}
