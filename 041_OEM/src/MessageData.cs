/*
 * Holds one job log message: its text, its server-local time, and an optional error code and
 * source. The setters are private, so values are fixed at construction. BackupJobHelper treats any
 * present ErrorCode as an error.
 */
using System;
using Selrifen.ManagedAPI;

namespace OEM
{
	public class MessageData
	{
		public MessageData(string text, DateTime time, int? errorCode = null, ErrorMessageSource? errorMessageSource = null)
		{
			Text = text;
			DateTimeLocal = time;
			ErrorCode = errorCode;
			ErrorMessageSource = errorMessageSource;
		}

		public string Text { get; private set; }
		public DateTime DateTimeLocal { get; private set; }
		public int? ErrorCode { get; private set; }
		public ErrorMessageSource? ErrorMessageSource { get; private set; }
	}
}
