/*
 * Lists qualifier kinds, with none as ordinal zero and default value.
 */
using AlvaNix.BrGlobals;
using AlvaNix.NsCommon;
using AlvaNix.NsData;
using System.Collections.Concurrent;

namespace AlvaNix.BrData
{
	public enum TQualifierType
	{
		none,
		client,
		medialibrary,
		mediaserver,
		owner,
		server,
		zone
	}
}
