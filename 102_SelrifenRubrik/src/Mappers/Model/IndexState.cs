namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// Index state
    /// </summary>
    internal static class IndexState
    {
        /// <summary>
        /// Running state
        /// </summary>
        public const int Running = 0;

        /// <summary>
        /// Success state
        /// </summary>
        public const int Success = 1;

        /// <summary>
        /// Failure state
        /// </summary>
        public const int Failure = 2;
    }
}
