namespace NetApp
{
    /// <summary>
    /// How far before the window's start the log is read; the value is the number of hours.
    /// </summary>
    public enum ActivityLookBackHours
    {
        Hours1 = 1
    }
}
