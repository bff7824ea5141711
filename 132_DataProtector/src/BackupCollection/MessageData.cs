using System;

namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Класс, содержащий информацию о сообщениях.
    /// </summary>
    public class MessageData
    {
        /// <summary>
        /// Severity is compared with the normal level when
        /// JobParameters.IgnoreNormalSeverityMessages is set.
        /// </summary>
        public MessageSource Source { get; set; }   // cell - cell manager; IDB - IDB; clnt - client; media - media server; dev -3rd party device
        public string Client { get; set; }          // имя клиента
        public string Target { get; set; }          // имя целевого объекта
        public DateTime DateUtc { get; set; }       // время сообщения 
        public MessageSeverity Severity { get; set; } // normal, warning, minor, major, critical
        public string Code { get; set; }            // Omnisv case ID; IDB case ID; Client base number; Media base number; third-party device case ID
        public string Header { get; set; }          // day of the week and date when the incident occurred
        /// <summary>
        /// Only the fields above are filled; the remaining message fields listed here are not
        /// stored.
        /// </summary>
        public string Text { get; set; }            // main message
                                                    // дальше вообще не используется
                                                    // (message ID + message)*, (text of debug & diagnostic messages)*, action*,
                                                    // type, specification, message^^, job RPC status, job RPC error, object ID, 
                                                    // Session ID*, object file path*, object host name (if available), mount point,
                                                    // segment ID, database object ID, database object time, affected object, 
                                                    // physical device, screen name, option name, option value, integration^, mailslot,
                                                    // SRUprocess ID, SRUthread ID, source engine ID, source disk ID, source journal segment,
                                                    // target engine ID, target device ID, target journal segment, media ID, medium description,
                                                    // device ID, drive ID, vault operation, media operation
    }
}
