namespace Selrifen.Ticketing.JiraOnPrem.InputModels
{
    /// <summary>
    /// Body of POST issue (create) and PUT issue/{key} (update): Jira's field names as they go on
    /// the wire. Null members are left out when the request manager serializes it.
    /// </summary>
    public class CreateIssueInput
    {
        public Fields fields { get; set; }
    }

    public class Fields
    {
        public Project project { get; set; }
        public string summary { get; set; }
        public string description { get; set; }
        public Issuetype issuetype { get; set; }
        public Priority priority { get; set; }
        public string[] labels { get; set; }
        public Assignee assignee { get; set; }
        public Reporter reporter { get; set; }
        public string environment { get; set; }
        public Timetracking timetracking { get; set; }
        public string duedate { get; set; }
    }

    public class Project
    {
        public string key { get; set; }
    }

    public class Issuetype
    {
        public string name { get; set; }
    }

    public class Priority
    {
        public string id { get; set; }
    }

    public class Assignee
    {
        public string name { get; set; }
    }

    public class Reporter
    {
        public string name { get; set; }
    }

    public class Timetracking
    {
        public string originalEstimate { get; set; }
        public string remainingEstimate { get; set; }
    }
}
