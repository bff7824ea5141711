using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Класс, содержащий информацию о сообщении из xml и message.
    /// </summary>
    // Event message.
    public class EventMessage
    {
        /// <summary>
        /// ErrorSearchText holds the message text plus debug text and is used for matching in other
        /// messages.
        /// </summary>
        public string ErrorCode { get; set; }           // ErrorCode
        public string ErrorText { get; set; }           // ErrorText
        public string ErrorSearchText { get; set; }     // Текст сообщения о событии для поиска в других сообщениях или messages,
                                                        // то есть сообщение плюс текст дебаг сообщений.
        public int ParamCount { get; set; }             // Количество параметров сообщения (количество подстановок %N) - уже 
                                                        // не используется.
        public long ErrorSet { get; set; }              // Уровень важности — error, normal, warning
        public bool IsIgnored { get; set; }             // сообщение может быть добавлено в игнор, чтобы какой-либо параметер на него не влиял
        
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="errCode">Код сообщения (сообщение без уровня важности).</param>
        /// <param name="errText">Основной текст сообщения.</param>
        /// <param name="errSearchText">Код сообщения + текст.</param>
        /// <param name="paramCount">Количество параметров сообщения (%N) - deprecated.</param>
        /// <param name="errSet">Уровень важности (normal/warning).</param>
        public EventMessage(string errCode, string errText, string errSearchText, 
            ErrorSet errSet, int paramCount = 0, bool isIgnored = false)
        {
            ErrorCode = errCode;
            ErrorText = errText;
            ErrorSearchText = errSearchText;
            // The ErrorSet enum is stored as its underlying number, so comparisons must use the
            // same enum's values.
            ErrorSet = (long)errSet;
            // ParamCount defaults to 0 and is kept only for compatibility; nothing relies on it.
            ParamCount = paramCount;
            IsIgnored = isIgnored;
        }

        /// <summary>
        /// An entry of the product's own message table (EventMessageHelper.ProprietaryEventMessages): its message
        /// number, its text, which is also what messages are matched by, and its code. The table names messages, not
        /// errors, so such an entry carries no error set.
        /// </summary>
        public EventMessage(int messageNumber, string errText, string errCode)
            : this(errCode, errText, errText, Selrifen.ManagedAPI.ErrorSet.BACKUP_NOT_AN_ERROR)
        {
        }
    }
}
