using Selrifen.ManagedAPI;

namespace DataProtector.BackupCollection {
    public static partial class EventMessageHelper {
		/// <summary>
		/// The plugin's own messages, for what the server reports without one: a failed session whose jobs carry no
		/// error ([BR:256], a group error) and the objects of such a session ([BR:1], aborted). The number in the code
		/// is the error set.
		/// </summary>
		internal static readonly EventMessage[] SelrifenEventMessages = new EventMessage[]
		{
			new EventMessage("[BR:256]", "The session failed.", "The session failed.", ErrorSet.BACKUP_GROUP_ERROR),
			new EventMessage("[BR:1]", "The object was not backed up completely: its session failed.", "The object was not backed up completely: its session failed.", ErrorSet.BACKUP_ABORTED_ERROR),
		};
    }
}
