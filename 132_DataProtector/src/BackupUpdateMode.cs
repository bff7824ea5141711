/*
 * Two named update modes; each property call builds a new instance carrying a display string, and
 * the private constructor permits no others.
 */
namespace DataProtector {
    public class BackupUpdateMode {
        public static BackupUpdateMode RestAPI { get { return new BackupUpdateMode("Rest API"); } }
        public static BackupUpdateMode ServerCommand { get { return new BackupUpdateMode("Server Command"); } }

        private BackupUpdateMode(string value) {
            Value = value;
        }

        public string Value { get; private set; }
    }
}
