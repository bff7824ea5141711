namespace NetAppSnapCenter.Api.Dto
{
    /// <summary>
    /// A resource a clone made (ReportCloneDto.ClonedResources).
    /// </summary>
    public class Clonedresource
    {
        public string Id { get; set; }
    }
}
