using DataProtector.BackupCollection;
using System;

namespace DataProtector.ServerCommandPlugin.Models
{
    /// <summary>
    /// Параметры необходимые для работы с командами сервера, а также для работы
    /// с директориями на сервере.
    /// </summary>
    class JobParameters
    {
        /// <summary>
        /// Тип сбора при полном или дифференциальном сборе
        /// </summary>
        public BackupUpdateType BackupUpdateType { get; set; }
        /// <summary>
        /// Режим захвата исходных данных
        /// </summary>
        public Selrifen.Capture.Capture CaptureMode { get; set; }
        /// <summary>
        /// Папка, куда сохраняется информация 'как есть', если это необходимо
        /// </summary>
        public string RawCapturePath { get; set; }
        /// <summary>
        /// Папка с исполняемыми файлами команд сервера
        /// </summary>
        public string ServerCommandPath { get; set; }

        #region ConnectionParameters
        /// <summary>
        /// Порт WinRM
        /// </summary>
        public string WinRmPort { get; set; }
        /// <summary>
        /// Сервер, с которого собираем информацию.
        /// </summary>
        public string ServerName { get; set; }
        /// <summary>
        /// Имя пользователя
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Пароль
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Приватный ключа для подключения к unix сервера
        /// </summary>
        public string PrivateKey { get; set; } 
        #endregion

        /// <summary>
        /// Дата начала сбора информации
        /// </summary>
        public DateTime FromDateUtc { get; set; }
        /// <summary>
        /// Дата окончания сбора информации
        /// </summary>
        public DateTime ToDateUtc { get; set; }
        /// <summary>
        /// Является ли сбор первой порцией сбора бэкапов.
        /// </summary>
        public bool IsFirstChunkOfBackupCollection { get; set; }
        /// <summary>
        /// Часовой пояс сервера для конвертации дат из сессий, медиа и т.д.
        /// </summary>
        public TimeZoneInfo ServerTimeZone { get; set; }
        /// <summary>
        /// Форма даты, чтобы конвертировать её в бд.
        /// </summary>
        public DataDateFormat DateFormat { get; set; }
        /// <summary>
        /// Игнорировать ли сообщения имеющие normal severity.
        /// </summary>
        public bool IgnoreNormalSeverityMessages { get; set; }

    }
}
