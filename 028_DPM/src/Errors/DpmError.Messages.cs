using System.Collections.Generic;

namespace DPM.Errors
{
    /// <summary>
    /// DPM's error catalogue: error code to message, whose {ServerName}, {DatasourceName}, {Library}, {LibraryType}
    /// and {MediaLabel} placeholders Interpolate fills. DPM's own message table is not in the tree, so the catalogue
    /// holds no entries: Find gives null for every code and Interpolate its fallback text.
    /// </summary>
    public static partial class DpmError
    {
        private static readonly Dictionary<int, DpmMessage> _messages = new Dictionary<int, DpmMessage>();
    }
}
