namespace AlvaNix.BrDbo {
  public partial class TBrSfHistoryHtmlDbo {
    /// <summary>
    /// The tree form of the page (criteria SfHtmlTree: an index page per server) is not in this
    /// library; reports use the grid.
    /// </summary>
    private void WriteSfHistoryTree() {
      throw new System.NotSupportedException( "The tree output (SfHtmlTree) of the history report is not supported." );
    }
  }
}
