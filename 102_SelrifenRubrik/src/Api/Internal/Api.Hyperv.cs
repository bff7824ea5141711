/*
 * Plain property classes map Hyper-V host, SCVMM, mount, restore and virtual machine request and
 * response bodies to JSON through Newtonsoft.Json attributes. Every class pairs an instance ToJson
 * with a static FromJson that use JsonConvert with default settings, so the two calls round-trip
 * the same shape. Properties marked Required.Always must be present and non-null in incoming JSON
 * or deserialization throws, and a null in such a property also makes ToJson throw. Properties
 * marked Required.Default with NullValueHandling.Ignore are optional and are dropped from output
 * when null. The DataAnnotations Required attributes take effect only when a caller runs
 * validation, because the JSON conversion ignores them.
 */
namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// HypervHostSummaryListResponse
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervHostSummaryListResponse 
	{
	
		/// <summary>
		/// hasMore is optional: when the JSON omits it or sends null, HasMore stays null and ToJson
		/// leaves the key out rather than writing null, so null here is distinct from false.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? HasMore { get; set; }

		/// <summary>
		/// Data has no initializer, so a response without "data" leaves it null rather than an
		/// empty collection, and code that iterates it must check for null first.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<HypervHostSummary> Data { get; set; }
	
		/// <summary>
		/// Nothing in this class ties Total to Data.Count; the two values are read and written
		/// independently of each other.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? Total { get; set; }
	
	
		/// <summary>
		/// Uses default JsonConvert settings: compact output, keys in declaration order, null
		/// optional values dropped, so a fresh instance with all three properties null serializes
		/// as {}.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// Returns null when data is the JSON literal null; malformed JSON or a value of the wrong
		/// type, such as "total":"abc", makes the call throw instead of returning a partial object.
		/// </summary>
		public static HypervHostSummaryListResponse FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervHostSummaryListResponse>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// HypervHostUpdate
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervHostUpdate 
	{
	
		/// <summary>
		/// The only property of the body, and null values are ignored, so leaving it null makes
		/// ToJson emit {}; this class cannot send an explicit JSON null for the SLA Domain ID.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ConfiguredSlaDomainId { get; set; }
	
	
		/// <summary>
		/// With ConfiguredSlaDomainId set to a value, the output is
		/// {"configuredSlaDomainId":"&lt;that value&gt;"}; with it null, the output is {}.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// Accepts {} without error, since the single property is optional, and then returns an
		/// instance whose ConfiguredSlaDomainId is null.
		/// </summary>
		public static HypervHostUpdate FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervHostUpdate>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// JobConfig for creating Instant Recovery Jobs
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervInstantRecoveryJobConfig 
	{
	
		/// <summary>
		/// Name for the mounted Virtual Machine
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("vmName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string VmName { get; set; }
	
		/// <summary>
		/// Target Hyper-V Standalone Host or SCVMM Managed Compute for creating Virtual Machine
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("hostId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string HostId { get; set; }
	
	
		/// <summary>
		/// Both fields are optional; for example, setting only HostId yields
		/// {"hostId":"&lt;value&gt;"}, with vmName absent rather than null.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// Neither key is required, so {} deserializes into an instance with VmName and HostId both
		/// null; any check that they are present has to happen in the caller.
		/// </summary>
		public static HypervInstantRecoveryJobConfig FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervInstantRecoveryJobConfig>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// JobConfig for creating Mount Snapshot Jobs
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervMountSnapshotJobConfig 
	{
	
		/// <summary>
		/// Target Hyper-V Standalone Host or SCVMM Managed Compute for creating Virtual Machine Mount
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("hostId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string HostId { get; set; }
	
		/// <summary>
		/// The Virtual Machine Name to be mounted
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("vmName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string VmName { get; set; }
	
		/// <summary>
		/// Virtual machine power state.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("powerOn", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? PowerOn { get; set; }
	
		/// <summary>
		/// Disable Network Interface to prevent IP Conflicts
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("disableNetwork", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? DisableNetwork { get; set; } = false;
	
		/// <summary>
		/// Remove Network Devices
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("removeNetworkDevices", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? RemoveNetworkDevices { get; set; } = false;
	
	
		/// <summary>
		/// DisableNetwork and RemoveNetworkDevices start at false rather than null, so a fresh
		/// instance serializes as {"disableNetwork":false,"removeNetworkDevices":false}; only
		/// setting them to null drops them, while hostId, vmName and powerOn are omitted until
		/// assigned.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// A key that is absent leaves the initializer's false in place, and because
		/// NullValueHandling.Ignore also skips JSON nulls when reading, {"disableNetwork":null}
		/// still yields DisableNetwork == false; PowerOn has no initializer and stays null.
		/// </summary>
		public static HypervMountSnapshotJobConfig FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervMountSnapshotJobConfig>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// HypervRestoreFileConfig
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervRestoreFileConfig 
	{
	
		/// <summary>
		/// The absolute file path of the file or directory to be restored. Retrieve this value using the `src/browse` endpoint.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("path", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string Path { get; set; }
	
		/// <summary>
		/// The absolute file path of the directory where the files are to be restored.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("restorePath", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string RestorePath { get; set; }
	
	
		/// <summary>
		/// Path and RestorePath are Required.Always, so ToJson throws JsonSerializationException
		/// while either is null; an empty string passes and is written as "".
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// Throws JsonSerializationException when "path" or "restorePath" is missing or null; for
		/// example, {"path":"x"} fails because restorePath is absent.
		/// </summary>
		public static HypervRestoreFileConfig FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervRestoreFileConfig>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// HypervRestoreFilesConfig
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervRestoreFilesConfig 
	{
	
		/// <summary>
		/// The list of files and directories to be restored.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("restoreConfig", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required]
		public System.Collections.Generic.ICollection<HypervRestoreFileConfig> RestoreConfig { get; set; } = new System.Collections.ObjectModel.Collection<HypervRestoreFileConfig>();
	
	
		/// <summary>
		/// RestoreConfig starts as an empty collection, so a fresh instance serializes as
		/// {"restoreConfig":[]} without throwing; assigning null to it makes ToJson throw, because
		/// the key is Required.Always.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// A body without "restoreConfig" throws; with it present, each array item is read as a
		/// HypervRestoreFileConfig, so one item lacking "path" or "restorePath" makes the whole
		/// call throw. An empty array is accepted.
		/// </summary>
		public static HypervRestoreFilesConfig FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervRestoreFilesConfig>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// HypervScvmmDetail
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervScvmmDetail 
	{
	
		/// <summary>
		/// SCVMM host FQDN or IP address.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("hostname", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Hostname { get; set; }
	
		/// <summary>
		/// SLA Domain ID assigned to the SCVMM.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string ConfiguredSlaDomainId { get; set; }
	
		/// <summary>
		/// SCVMM run-as account ID.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("runAsAccount", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string RunAsAccount { get; set; }
	
		/// <summary>
		/// Specify 'true' to install SCVMM agent service.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("shouldDeployAgent", Required = global::Newtonsoft.Json.Required.Always)]
		public bool ShouldDeployAgent { get; set; }
	
		/// <summary>
		/// Rubrik SCVMM ID
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("id", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string Id { get; set; }
	
		/// <summary>
		/// SCVMM name.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("name", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string Name { get; set; }
	
		/// <summary>
		/// SLA Domain name assigned to the SCVMM.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainName", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string ConfiguredSlaDomainName { get; set; }
	
		/// <summary>
		/// Rubrik cluster ID of the Rubrik cluster the SCVMM is connected to.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("primaryClusterId", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string PrimaryClusterId { get; set; }
	
		/// <summary>
		/// SCVMM status
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("status", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string Status { get; set; }
	
	
		/// <summary>
		/// Hostname is the only optional key; ToJson throws if any of the seven required string
		/// properties is null, while ShouldDeployAgent, being a bool, is always written as true or
		/// false.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// Every key except "hostname" must be present and non-null; "shouldDeployAgent" has to
		/// appear even though a C# bool would default to false, so leaving it out throws instead of
		/// reading as false.
		/// </summary>
		public static HypervScvmmDetail FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervScvmmDetail>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// Object to register SCVMM host
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervScvmmRegister 
	{
	
		/// <summary>
		/// SCVMM host FQDN or IP address.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("hostname", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string Hostname { get; set; }
	
		/// <summary>
		/// SCVMM run-as account ID.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("runAsAccount", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string RunAsAccount { get; set; }
	
		/// <summary>
		/// Specify 'true' to install SCVMM agent service.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("shouldDeployAgent", Required = global::Newtonsoft.Json.Required.Always)]
		public bool ShouldDeployAgent { get; set; }
	
	
		/// <summary>
		/// All three properties are Required.Always, so a new instance throws in ToJson until
		/// Hostname and RunAsAccount are set; ShouldDeployAgent is written as false unless it is
		/// changed.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// Rejects a body missing any of "hostname", "runAsAccount" or "shouldDeployAgent", or one
		/// that gives null for either string.
		/// </summary>
		public static HypervScvmmRegister FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervScvmmRegister>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// HypervScvmmSummary
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervScvmmSummary 
	{
	
		/// <summary>
		/// Rubrik SCVMM ID
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("id", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string Id { get; set; }
	
		/// <summary>
		/// SCVMM name.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("name", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string Name { get; set; }
	
		/// <summary>
		/// SLA Domain ID assigned to the SCVMM.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string ConfiguredSlaDomainId { get; set; }
	
		/// <summary>
		/// SLA Domain name assigned to the SCVMM.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainName", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string ConfiguredSlaDomainName { get; set; }
	
		/// <summary>
		/// Rubrik cluster ID of the Rubrik cluster the SCVMM is connected to.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("primaryClusterId", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string PrimaryClusterId { get; set; }
	
		/// <summary>
		/// SCVMM run-as account ID.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("runAsAccount", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string RunAsAccount { get; set; }
	
		/// <summary>
		/// SCVMM status
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("status", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string Status { get; set; }
	
		/// <summary>
		/// Specify 'true' to install SCVMM agent service.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("shouldDeployAgent", Required = global::Newtonsoft.Json.Required.Always)]
		public bool ShouldDeployAgent { get; set; }
	
	
		/// <summary>
		/// All eight properties are Required.Always and there is no hostname, so ToJson needs every
		/// string set to a non-null value, empty strings included.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// Any absent or null key among the eight makes deserialization throw, so a partial summary
		/// cannot be read into this class.
		/// </summary>
		public static HypervScvmmSummary FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervScvmmSummary>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// HypervScvmmSummaryListResponse
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervScvmmSummaryListResponse 
	{
	
		/// <summary>
		/// Same optional paging flag as the host list response: null when the server omits it, and
		/// never written when null.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? HasMore { get; set; }

		/// <summary>
		/// Null, not empty, when "data" is missing; each item present must satisfy
		/// HypervScvmmSummary's required keys or FromJson throws.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<HypervScvmmSummary> Data { get; set; }
	
		/// <summary>
		/// Optional count, read and written apart from Data.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? Total { get; set; }
	
	
		/// <summary>
		/// A fresh instance yields {}; once Data holds items, every item must have its required
		/// strings set or this call throws.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// The literal null gives a null result; otherwise an item in "data" that lacks a required
		/// key fails the whole call.
		/// </summary>
		public static HypervScvmmSummaryListResponse FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervScvmmSummaryListResponse>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// Update object of the SCVMM
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervScvmmUpdate 
	{
	
		/// <summary>
		/// SCVMM host FQDN or IP address.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("hostname", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Hostname { get; set; }
	
		/// <summary>
		/// SLA Domain ID assigned to the SCVMM.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string ConfiguredSlaDomainId { get; set; }
	
		/// <summary>
		/// SCVMM run-as account ID.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("runAsAccount", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string RunAsAccount { get; set; }
	
		/// <summary>
		/// Specify 'true' to install SCVMM agent service.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("shouldDeployAgent", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? ShouldDeployAgent { get; set; }
	
	
		/// <summary>
		/// Every field is optional and ShouldDeployAgent is bool?, so only assigned values go out:
		/// setting ShouldDeployAgent = false yields {"shouldDeployAgent":false}, while leaving it
		/// null omits it, unlike HypervScvmmRegister, where the bool is always written.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// Accepts {} and returns an instance with all four properties null, which the caller can
		/// use to tell absent fields from false or empty ones.
		/// </summary>
		public static HypervScvmmUpdate FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervScvmmUpdate>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// HypervUpdateMountConfig
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervUpdateMountConfig 
	{
	
		/// <summary>
		/// PowerStatus is a bool marked Required.Always, so ToJson always writes it and a fresh
		/// instance serializes as {"powerStatus":false}; on input, a missing key throws rather than
		/// defaulting to false.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("powerStatus", Required = global::Newtonsoft.Json.Required.Always)]
		public bool PowerStatus { get; set; }
	
	
		/// <summary>
		/// Cannot throw on required-value grounds, since the only property is a non-nullable bool.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// {} throws JsonSerializationException because "powerStatus" is required;
		/// {"powerStatus":true} returns PowerStatus == true.
		/// </summary>
		public static HypervUpdateMountConfig FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervUpdateMountConfig>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// HypervVirtualMachineDetail
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervVirtualMachineDetail 
	{
	
		/// <summary>
		/// Required.Always, so a null here makes both ToJson and FromJson throw; an empty string is
		/// allowed.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string ConfiguredSlaDomainId { get; set; }
	
		/// <summary>
		/// Optional nested object; when null it is left out of the output, and when present it is
		/// read with CloudInstantiationSpec's own attributes.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("cloudInstantiationSpec", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public CloudInstantiationSpec CloudInstantiationSpec { get; set; }
	
		[global::Newtonsoft.Json.JsonPropertyAttribute("id", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string Id { get; set; }
	
		[global::Newtonsoft.Json.JsonPropertyAttribute("name", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string Name { get; set; }
	
		[global::Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainName", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string ConfiguredSlaDomainName { get; set; }
	
		[global::Newtonsoft.Json.JsonPropertyAttribute("primaryClusterId", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string PrimaryClusterId { get; set; }
	
		/// <summary>
		/// StringEnumConverter writes the enum member's name as a JSON string rather than its
		/// number; on reading, a string that matches no SlaAssignment1 member throws. The
		/// DataAnnotations Required attribute can never fail on a non-nullable enum.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("slaAssignment", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public SlaAssignment1 SlaAssignment { get; set; }
	
		/// <summary>
		/// The effective SLA Domain ID and name are required, while the source object ID and name
		/// that follow are optional and may be absent from the JSON.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainId", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string EffectiveSlaDomainId { get; set; }
	
		[global::Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainName", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string EffectiveSlaDomainName { get; set; }
	
		/// <summary>
		/// Optional and dropped when null, unlike EffectiveSlaDomainId above, so callers must
		/// expect null here even when the effective SLA is set.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EffectiveSlaSourceObjectId { get; set; }
	
		[global::Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EffectiveSlaSourceObjectName { get; set; }
	
		[global::Newtonsoft.Json.JsonPropertyAttribute("hostId", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string HostId { get; set; }
	
		/// <summary>
		/// Required bool: a missing "isRelic" key throws on reading rather than defaulting to
		/// false.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("isRelic", Required = global::Newtonsoft.Json.Required.Always)]
		public bool IsRelic { get; set; }
	
		/// <summary>
		/// Nullable enum with NullValueHandling.Ignore: null means the key was absent and nothing
		/// is written, and a non-null value is written as its member name.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("operatingSystemType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public OperatingSystemType4? OperatingSystemType { get; set; }
	
		/// <summary>
		/// Optional bool?, so null means not reported, which is distinct from false.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("isAgentRegistered", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? IsAgentRegistered { get; set; }
	
		/// <summary>
		/// Required, non-nullable enum: FromJson throws when "guestOsType" is missing, and ToJson
		/// always writes a member name, even for an instance whose value was never assigned.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("guestOsType", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public GuestOsType GuestOsType { get; set; }
	
		/// <summary>
		/// Starts as an empty collection, so InfraPath is non-null on a fresh instance; "infraPath"
		/// is still required on input, and assigning null makes ToJson throw.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("infraPath", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required]
		public System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> InfraPath { get; set; } = new System.Collections.ObjectModel.Collection<ManagedHierarchyObjectAncestor>();
	

		
		/// <summary>
		/// A fresh instance throws here because its required strings, such as Id and HostId, are
		/// still null; once they are set, the enums are written as names and the five optional
		/// properties are omitted while null.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// Throws when any of the twelve Required.Always keys is missing or null, or when an enum
		/// string matches no member of its type.
		/// </summary>
		public static HypervVirtualMachineDetail FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervVirtualMachineDetail>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// HypervVirtualMachineMountSummary
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervVirtualMachineMountSummary 
	{
	
		/// <summary>
		/// Rubrik Hyper-V virtual machine mount ID.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("id", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string Id { get; set; }
	
		/// <summary>
		/// Date when the snapshot was taken.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("snapshotDate", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public global::System.DateTimeOffset SnapshotDate { get; set; }
	
		/// <summary>
		/// Rubrik ID of the source Hyper-V virtual machine.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("vmId", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string VmId { get; set; }
	
		/// <summary>
		/// Name of the source Hyper-V virtual machine.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("vmName", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		public string VmName { get; set; }
	
		/// <summary>
		/// Rubrik ID of the mounted Hyper-V virtual machine.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("mountedVmId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string MountedVmId { get; set; }
	
		/// <summary>
		/// Name of the mounted Hyper-V virtual machine.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("mountedVmName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string MountedVmName { get; set; }
	
		/// <summary>
		/// Rubrik host ID
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("hostId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string HostId { get; set; }
	
		/// <summary>
		/// Name of the Hyper-V host.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("hostName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string HostName { get; set; }
	
		/// <summary>
		/// Specify whether the mounted Hyper-V virtual machine is ready.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("isReady", Required = global::Newtonsoft.Json.Required.Always)]
		public bool IsReady { get; set; }
	
		/// <summary>
		/// Power status of the mounted Hyper-V virtual machine.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("powerStatus", Required = global::Newtonsoft.Json.Required.Always)]
		[global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public PowerStatus3 PowerStatus { get; set; }
	
		/// <summary>
		/// Request ID of the mount operation.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("mountRequestId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string MountRequestId { get; set; }
	
		/// <summary>
		/// Request ID of the unmount operation.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("unmountRequestId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string UnmountRequestId { get; set; }
	
	
		/// <summary>
		/// SnapshotDate, IsReady and PowerStatus are value types, so they are always written:
		/// SnapshotDate as ISO 8601 text with its offset, PowerStatus as a PowerStatus3 member
		/// name. The call still throws while Id, VmId or VmName is null, and the six optional
		/// strings are dropped when null.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// Requires "id", "snapshotDate", "vmId", "vmName", "isReady" and "powerStatus"; a missing
		/// one throws even when the C# default, such as false or DateTimeOffset.MinValue, would be
		/// usable.
		/// </summary>
		public static HypervVirtualMachineMountSummary FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervVirtualMachineMountSummary>(data);
		}
	}
}

namespace Selrifen.Rubrik.Api.Internal {
	using System = global::System;

	/// <summary>
	/// HypervVirtualMachineMountSummaryListResponse
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HypervVirtualMachineMountSummaryListResponse 
	{
	
		/// <summary>
		/// Optional paging flag; null when the response omits it.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool? HasMore { get; set; }

		/// <summary>
		/// Null when "data" is absent; each item is a mount summary whose required keys must all be
		/// present or the whole deserialization fails.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<HypervVirtualMachineMountSummary> Data { get; set; }
	
		/// <summary>
		/// Optional; not derived from Data.
		/// </summary>
		[global::Newtonsoft.Json.JsonPropertyAttribute("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? Total { get; set; }
	
	
		/// <summary>
		/// A fresh instance serializes as {}; if Data holds an item with a null Id, VmId or VmName,
		/// this call throws.
		/// </summary>
		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	
		/// <summary>
		/// The literal null gives a null result, and an item in "data" with a "powerStatus" that
		/// matches no PowerStatus3 member makes the call throw.
		/// </summary>
		public static HypervVirtualMachineMountSummaryListResponse FromJson(string data) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervVirtualMachineMountSummaryListResponse>(data);
		}
	}
}
