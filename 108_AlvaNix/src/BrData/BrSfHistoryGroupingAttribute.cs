using System;
using System.CodeDom;
using System.Reflection;
using System.Security;
using AlvaNix.Common;
using AlvaNix.Exceptions;
using AlvaNix.BrData;

namespace AlvaNix.BrData
{
#if ALVANIX_TWINS // twin of the enum in BrReportDefs.cs, which the callers use
    /// <summary>
    /// Grouping choices for the history view; each attribute gives the display text, the field to
    /// group on and an id field name.
    /// </summary>
    public enum TBrSfHistoryGrouping
    {
        /// <summary>
        /// Has no attribute, so GetGroupingAttribute returns null for it.
        /// </summary>
        ByNone = 0,
        #region Exclusive Choices...
        [TBrSfHistoryGrouping( "By Server", "nServerId", "" )]
        ByServer,
        [TBrSfHistoryGrouping( "By Client", "nClientId", "" )]
        ByClient,
        [TBrSfHistoryGrouping( "By Asset", "nAssetId", "" )]
        ByAsset,
        [TBrSfHistoryGrouping( "By Site", "uiSiteId", "" )]
        BySite,
		/// <summary>
		/// The {0} in the field name is filled in by TBrSfGroup with the absolute group value.
		/// </summary>
		[TBrSfHistoryGrouping( "By Zone (obs)", "uiZoneId{0}", "" )]
		ByZone_obs,
		#endregion
		#region Keep these at the end...
		[TBrSfHistoryGrouping( "By Job Name", "strJobSessionName", "" )]
		ByJobSessionName,
		[TBrSfHistoryGrouping( "By Group Name", "strGroupName", "" )]
		ByGroupName,
		[TBrSfHistoryGrouping( "By Working Space", "nUserSessionId", "" )]
		ByUserSessionId,
		[TBrSfHistoryGrouping( "By Local Working Space", "nUserSessionId", "" )]
		ByLocalUserSessionId,
		[TBrSfHistoryGrouping( "By Job Type", "nJobType", "" )]
		ByJobType,
        [TBrSfHistoryGrouping("By Zone", "uiZoneId{0}", "")]
		ByZone
		#endregion
	}
#endif

	#region public class TBrSfHistoryGroupingAttribute
	//https://stackoverflow.com/questions/3684356/set-additional-property-information-for-each-enumeration
	public class TBrSfHistoryGroupingAttribute : Attribute
	{
		public TBrSfHistoryGroupingAttribute( string description, string fieldName, string fieldIdName )
		{
			Description = description;
			FieldName = fieldName;
			FieldIdName = fieldIdName;
		}

		public string Description { get; private set; }
		public string FieldName { get; private set; }
		public string FieldIdName { get; private set; }
	}

	public static class TBrSfHistoryGroupingExtensions
	{
		/// <summary>
		/// Returns null when the value has no enum field or no grouping attribute; defaultValue is
		/// not used.
		/// </summary>
		public static TBrSfHistoryGroupingAttribute GetGroupingAttribute( this TBrSfHistoryGrouping value, TBrSfHistoryGrouping defaultValue = TBrSfHistoryGrouping.ByServer )
		{
			TBrSfHistoryGroupingAttribute atts = null;

			FieldInfo info = value.GetFieldInfo<TBrSfHistoryGrouping>();

			if( info != null )
			{
				atts = info.GetCustomAttribute<TBrSfHistoryGroupingAttribute>();
			}

			return atts;
		}
    }
    #endregion

    #region public class TBrSfHistoryGroupingSet
    /// <summary>
    /// A set of grouping choices, built on the common enum set.
    /// </summary>
    public class TBrSfHistoryGroupingSet : AlvaNix.Common.EnumSet<TBrSfHistoryGrouping>
	{
		#region Constructors

		public TBrSfHistoryGroupingSet()
		{
		}

		public TBrSfHistoryGroupingSet( params TBrSfHistoryGrouping[] values ) : base( values )
			{ 
		}

        #endregion
    }
    #endregion
}
