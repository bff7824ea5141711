using AlvaNix.BrGlobals;
using System;

namespace AlvaNix.BrData
{
	#region TBrGroupCollectionItem class definition
	/// <summary>
	/// This class is a wrapper for backup exec group type names.  It can be translated to its associated enumeration value
	/// when required, so that it can be queried by the BrWebServices.
	/// </summary>
    public class TBrGroupCollectionItem
	{
        #region properties
        // Group type code (only one of the possible group types allowed in Custom report definition
        public TBrGroupType ItemType { get; set; }
		#endregion

		#region methods


		/// <summary>
		/// Return the display name of the group
		/// </summary>
		/// <returns></returns>
		public String GetDisplayName()
		{
			// The display text comes from the criteria code, so unknown group types show the text
			// for None.
			return TBrQueryCriteriaCodes.GetQualifierDisplayText(GetCriteriaCode());
		}

		/// <summary>
		/// Get the backup exec enumeration value (TBrQueryCriteriaCode) that maps to the clients
		/// D2D group name for communicating with the webservice.
		/// </summary>
		/// <returns></returns>
		public TBrQueryCriteriaCode GetCriteriaCode()
		{
			TBrQueryCriteriaCode eCriteriaCode;
 
			// Names differ only for MediaLibraries, which maps to Libraries.
			switch (ItemType)
			{
				case TBrGroupType.BackupLevels:
					eCriteriaCode = TBrQueryCriteriaCode.BackupLevels;
					break;

				case TBrGroupType.Clients:
					eCriteriaCode = TBrQueryCriteriaCode.Clients;
					break;

				case TBrGroupType.JobGroups:
					eCriteriaCode = TBrQueryCriteriaCode.JobGroups;
					break;

				case TBrGroupType.Levels:
					eCriteriaCode = TBrQueryCriteriaCode.Levels;
					break;

                case TBrGroupType.MediaLibraries:
                    eCriteriaCode = TBrQueryCriteriaCode.Libraries;
                    break;

                case TBrGroupType.MediaPools:
					eCriteriaCode = TBrQueryCriteriaCode.MediaPools;
					break;

                case TBrGroupType.MediaServers:
                    eCriteriaCode = TBrQueryCriteriaCode.MediaServers;
                    break;

                case TBrGroupType.MediaVolumeStatus:
                    eCriteriaCode = TBrQueryCriteriaCode.MediaVolumeStatus;
                    break;

                case TBrGroupType.Owners:
					eCriteriaCode = TBrQueryCriteriaCode.Owners;
					break;

				case TBrGroupType.PriceLists:
					eCriteriaCode = TBrQueryCriteriaCode.PriceLists;
					break;

				case TBrGroupType.Products:
					eCriteriaCode = TBrQueryCriteriaCode.Products;
					break;

                case TBrGroupType.OrphanDisplayMode:
                    eCriteriaCode = TBrQueryCriteriaCode.OrphanDisplayMode;
                    break;

				case TBrGroupType.Servers:
					eCriteriaCode = TBrQueryCriteriaCode.Servers;
					break;

				case TBrGroupType.SLAProfiles:
					eCriteriaCode = TBrQueryCriteriaCode.SLAProfiles;
					break;

				case TBrGroupType.Zones:
					eCriteriaCode = TBrQueryCriteriaCode.Zones;
					break;

				default:
					// Unmapped group types give None instead of throwing.
					eCriteriaCode = TBrQueryCriteriaCode.None;		// no group criteria exists
					break;				
			}

			return eCriteriaCode;
		}

		#endregion
	}
	#endregion
}
