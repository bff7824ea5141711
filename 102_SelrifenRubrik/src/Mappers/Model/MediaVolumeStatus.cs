namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// Status codes of a media volume record (the SDK's VolumeStatus codes; 0 when none applies).
    /// </summary>
    internal enum MediaVolumeStatus : long
    {
        Unknown = 0,
        Full = 1,
        Active = 4
    }
}
