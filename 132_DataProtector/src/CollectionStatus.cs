/*
 * Keeps running counts of non-recoverable errors, recoverable errors and warnings found while
 * parsing. Each counter only grows: the parameterless overloads add one, and the others add a
 * given count.
 */
namespace DataProtector {
    internal class CollectionStatus {
        public uint NumberOfNonRecoverableErrors { get; private set; }
        public uint NumberOfRecoverableErrors { get; private set; }
        public uint NumberOfWarnings { get; private set; }

        /// <summary>
        /// Adding zero leaves the count unchanged, so callers can pass warning counts they get back
        /// from parsing straight through.
        /// </summary>
        public void FoundNonRecoverableError(uint count) {
            NumberOfNonRecoverableErrors += count;
        }

        public void FoundNonRecoverableError() {
            FoundNonRecoverableError(1U);
        }

        public void FoundRecoverableError(uint count) {
            NumberOfRecoverableErrors += count;
        }

        public void FoundRecoverableError() {
            FoundRecoverableError(1U);
        }

        public void FoundWarning(uint count) {
            NumberOfWarnings += count;
        }

        public void FoundWarning() {
            FoundWarning(1U);
        }

    }
}
