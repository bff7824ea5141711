/*
 * Shaped like one row of xp_readerrorlog output: the entry time, the process column and the
 * message text.
 */
using System;

namespace MSSQLNative.DTO
{
    public class MsSqlLogDto
    {
        public DateTime? LogDate { get; set; }
        public string ProcessInfo { get; set; }
        public string Text { get; set; }
    }
}
