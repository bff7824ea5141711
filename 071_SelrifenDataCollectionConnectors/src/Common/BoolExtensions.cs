namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Common;

/// <summary>
/// Used where attributes store booleans as text; null maps to an empty string.
/// </summary>
public static class BoolExtensions
{
    /// <summary>
    /// Converts a nullable boolean to "Yes", "No", or an empty string if null.
    /// </summary>
    /// <param name="value">True → "Yes", False → "No", Null → ""</param>
    /// <returns>"Yes", "No", or empty string</returns>
    public static string ToYesNoString(this bool? value) =>
        value.HasValue ? (value.Value ? "Yes" : "No") : string.Empty;
}
