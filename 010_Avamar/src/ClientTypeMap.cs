using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI.Extensions;

namespace Avamar
{
	/// <summary>
	/// This class is used to map client types from Proprietary to Canonical.  
	/// the goal is to create a common set of client Types that are large independent of vendors.
	/// </summary>
	internal static class ClientTypeMap
	{
		/// <summary>
		/// Define our Proprietary Client Type from the SQL query in GetClients.
		/// </summary>
		public enum PropClientType
		{
			/// <summary>
			/// Each member name must match the type string the server returns, since parsing goes
			/// by name, ignoring case; the Description text is not used for parsing.
			/// </summary>
			[System.ComponentModel.Description("REGULAR")]
			REGULAR,
			[System.ComponentModel.Description("VCENTER")]
			VCENTER,
			[System.ComponentModel.Description("VMACHINE")]
			VMACHINE,
			[System.ComponentModel.Description("VPROXY")]
			VPROXY,
			[System.ComponentModel.Description("VREGULAR")]
			VREGULAR
		}

		/// <summary>
		/// Canonical client Types that describe what the client does not how it does it.  Something like db backup vs data store backup etc.
		/// </summary>
		public enum CanClientType
		{
			/// <summary>
			/// Other is the fallback category for any type that fails to parse or has no map entry.
			/// </summary>
			[System.ComponentModel.Description("Other")]
			Other,
			[System.ComponentModel.Description("File System")]
			FileSystem,
			[System.ComponentModel.Description("Virtual Machine")]
			VirtualMachine
		}

		/// <summary>
		/// Every PropClientType value has an entry, so TryGetValue fails only when a new enum
		/// member is added without a matching entry here.
		/// </summary>
		private static readonly Dictionary<PropClientType, CanClientType> _clientTypeMap = new Dictionary<PropClientType, CanClientType>
		{
			{ PropClientType.REGULAR, CanClientType.FileSystem },
			{ PropClientType.VCENTER, CanClientType.VirtualMachine },
			{ PropClientType.VMACHINE, CanClientType.VirtualMachine },
			{ PropClientType.VPROXY, CanClientType.VirtualMachine },
			{ PropClientType.VREGULAR, CanClientType.VirtualMachine }
		};

		// Function to get the standardized client type
		public static string GetClientCanonicalType(string proprietaryTypeString)
		{
			// Parsing ignores case, so "vmachine" maps like "VMACHINE"; a null, empty or unknown
			// string fails the parse and falls through to Other.
			if(Enum.TryParse(proprietaryTypeString, true, out PropClientType propertyType) &&
				_clientTypeMap.TryGetValue(propertyType, out CanClientType canonicalType))
			{
				// Callers get the Description text, such as "Virtual Machine", not the enum name.
				return canonicalType.GetDescription();
			}

			return CanClientType.Other.GetDescription();
		}
	}
}
