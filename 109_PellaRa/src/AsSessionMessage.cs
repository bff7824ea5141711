namespace PellaRa
{
    /// <summary>
    /// Message types (aslog msgtypeid) of the records the plugin adds to a session itself. Its
    /// session status line is not a type-8 (error) record, so ParseError takes its code from the
    /// status text alone.
    /// </summary>
    public enum AsSessionMessage
    {
        TagSessionStatus = 0,
    }
}
