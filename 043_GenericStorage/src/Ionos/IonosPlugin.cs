/*
 * Registers IONOS as its own plugin product, inheriting all properties and connection testing from
 * the S3-compatible storage plugin unchanged.
 */
using Selrifen.ManagedAPI;
using GenericStorage;

namespace Ionos;

[Plugin(
	IonosPlugin.PRODUCT_NAME, "1.0", "IONOS",
	"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>"
)]
public class IonosPlugin : GenericStoragePlugin
{
	public const string PRODUCT_NAME = "IONOS";
}
