/*
 * Backup error codes stored as bit flags; each nonzero member is a distinct single bit, so several
 * can be combined into one value.
 */
using System;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// This enum is being deprecated as an ErrorSet.  RawError* fields should contain list if error description data
	/// </summary>
	[Flags]
	public enum ErrorSet
	{
		/// <summary>
		/// Zero means no bits are set, so HasFlag with this member is true for every value.
		/// </summary>
		BACKUP_NOT_AN_ERROR = 0,
		/// <summary>
		/// Example: BACKUP_ABORTED_ERROR | BACKUP_TIMEOUT_ERROR gives 0x2001.
		/// </summary>
		BACKUP_ABORTED_ERROR = 0x00000001,
		BACKUP_CONFIGURATION_ERROR = 0x00000002,
		BACKUP_FILE_BUSY_ERROR = 0x00000004,
		BACKUP_FILE_CORRUPT_ERROR = 0x00000008,
		BACKUP_FILE_IO_ERROR = 0x00000010,
		BACKUP_FILE_LOCKED_ERROR = 0x00000020,
		BACKUP_FILE_PERMISSION_ERROR = 0x00000040,
		BACKUP_FILE_VERIFY_ERROR = 0x00000080,
		BACKUP_GROUP_ERROR = 0x00000100,
		BACKUP_MEDIA_UNAVAILABLE_ERROR = 0x00000200,
		BACKUP_MEDIA_IO_ERROR = 0x00000400,
		BACKUP_NETWORK_ERROR = 0x00000800,
		BACKUP_SOFTWARE_ERROR = 0x00001000,
		BACKUP_TIMEOUT_ERROR = 0x00002000,
		BACKUP_UNKNOWN_ERROR = 0x00004000,
		BACKUP_WINDOW_ERROR = 0x00008000,
		BACKUP_X1_ERROR = 0x00010000,
		BACKUP_X2_ERROR = 0x00020000,
		BACKUP_U3_ERROR = 0x00040000,
		BACKUP_U4_ERROR = 0x00080000,
		BACKUP_U5_ERROR = 0x00100000,
		BACKUP_U6_ERROR = 0x00200000,
		BACKUP_U7_ERROR = 0x00400000,
		/// <summary>
		/// The highest bit used is 0x00800000, well within the range of int.
		/// </summary>
		BACKUP_U8_ERROR = 0x00800000
	}
}
