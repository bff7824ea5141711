using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.Base;
using Selrifen.DataCollection.Connectors.Wrappers;
using System.Collections.Immutable;

namespace Selrifen.DataCollection.Connectors
{
    /// <summary>
    /// Wrapper class for plugin connector
    /// </summary>
    public class PluginWrapper
    {
        //AzureREST
        //GcpNative
        //PowerScaleOneFS
        //DataDomain
        //EMCUnity
        //Cohesity
        //NetApp
        //AwsNative
        //S3 Compatible Storage
        //IONOS
        //InfiniGuard
        //InfiniBox
        /// <summary>
        /// Verifies support detail from IsGetBackupActivitySupported for corresponding product name
        /// </summary>
        /// <param name="productName"></param>
        /// <returns></returns>
        public static bool HasBackupActivityCollection(string productName) => productName switch
        {
            AzureRestPluginWrapper.ProductName=>AzureRestPluginWrapper.HasBackupActivityCollection(),
            GcpNativePluginWrapper.ProductName=>GcpNativePluginWrapper.HasBackupActivityCollection(),
            PowerScaleOneFSPluginWrapper.ProductName => PowerScaleOneFSPluginWrapper.HasBackupActivityCollection(),
            DataDomainPluginWrapper.ProductName => DataDomainPluginWrapper.HasBackupActivityCollection(),
            EMCUnityPluginWrapper.ProductName => EMCUnityPluginWrapper.HasBackupActivityCollection(),
            CohesityPluginWrapper.ProductName => CohesityPluginWrapper.HasBackupActivityCollection(),
            NetAppPluginWrapper.ProductName => NetAppPluginWrapper.HasBackupActivityCollection(),
            AWSPluginWrapper.ProductName => AWSPluginWrapper.HasBackupActivityCollection(),
            GenericStoragePluginWrapper.ProductName => GenericStoragePluginWrapper.HasBackupActivityCollection(),
            IonosPluginWrapper.ProductName => IonosPluginWrapper.HasBackupActivityCollection(),
            InfiniGuardPluginWrapper.ProductName => InfiniGuardPluginWrapper.HasBackupActivityCollection(),
            InfiniBoxPluginWrapper.ProductName => InfiniBoxPluginWrapper.HasBackupActivityCollection(),
            _ => false
        };

        /// <summary>
        /// Verifies support detail from IsGetInProgressJobsSupported for corresponding product name
        /// </summary>
        /// <param name="productName"></param>
        /// <returns></returns>
        public static bool HasInProgressJobsCollection(string productName) => productName switch
        {
            AzureRestPluginWrapper.ProductName => AzureRestPluginWrapper.HasInProgressJobsCollection(),
            GcpNativePluginWrapper.ProductName => GcpNativePluginWrapper.HasInProgressJobsCollection(),
            PowerScaleOneFSPluginWrapper.ProductName => PowerScaleOneFSPluginWrapper.HasInProgressJobsCollection(),
            DataDomainPluginWrapper.ProductName => DataDomainPluginWrapper.HasInProgressJobsCollection(),
            EMCUnityPluginWrapper.ProductName => EMCUnityPluginWrapper.HasInProgressJobsCollection(),
            CohesityPluginWrapper.ProductName => CohesityPluginWrapper.HasInProgressJobsCollection(),
            NetAppPluginWrapper.ProductName => NetAppPluginWrapper.HasInProgressJobsCollection(),
            AWSPluginWrapper.ProductName => AWSPluginWrapper.HasInProgressJobsCollection(),
            GenericStoragePluginWrapper.ProductName => GenericStoragePluginWrapper.HasInProgressJobsCollection(),
            IonosPluginWrapper.ProductName => IonosPluginWrapper.HasInProgressJobsCollection(),
            InfiniGuardPluginWrapper.ProductName => InfiniGuardPluginWrapper.HasInProgressJobsCollection(),
            InfiniBoxPluginWrapper.ProductName => InfiniBoxPluginWrapper.HasInProgressJobsCollection(),
            _ => false
        };

        /// <summary>
        /// Verifies support detail from IsGetPolicySupported for corresponding product name
        /// </summary>
        /// <param name="productName"></param>
        /// <returns></returns>
        public static bool HasPolicyCollection(string productName) => productName switch
        {
            AzureRestPluginWrapper.ProductName => AzureRestPluginWrapper.HasPolicyCollection(),
            GcpNativePluginWrapper.ProductName => GcpNativePluginWrapper.HasPolicyCollection(),
            PowerScaleOneFSPluginWrapper.ProductName => PowerScaleOneFSPluginWrapper.HasPolicyCollection(),
            DataDomainPluginWrapper.ProductName => DataDomainPluginWrapper.HasPolicyCollection(),
            EMCUnityPluginWrapper.ProductName => EMCUnityPluginWrapper.HasPolicyCollection(),
            CohesityPluginWrapper.ProductName => CohesityPluginWrapper.HasPolicyCollection(),
            NetAppPluginWrapper.ProductName => NetAppPluginWrapper.HasPolicyCollection(),
            AWSPluginWrapper.ProductName => AWSPluginWrapper.HasPolicyCollection(),
            GenericStoragePluginWrapper.ProductName => GenericStoragePluginWrapper.HasPolicyCollection(),
            IonosPluginWrapper.ProductName => IonosPluginWrapper.HasPolicyCollection(),
            InfiniGuardPluginWrapper.ProductName => InfiniGuardPluginWrapper.HasPolicyCollection(),
            InfiniBoxPluginWrapper.ProductName => InfiniBoxPluginWrapper.HasPolicyCollection(),
            _ => false
        };

        /// <summary>
        /// Verifies support detail from IsGetHardwareSupported for corresponding product name
        /// </summary>
        /// <param name="productName"></param>
        /// <returns></returns>
        public static bool HasLegacyStorageCollection(string productName) => productName switch
        {
            AzureRestPluginWrapper.ProductName => AzureRestPluginWrapper.HasLegacyStorageCollection(),
            GcpNativePluginWrapper.ProductName => GcpNativePluginWrapper.HasLegacyStorageCollection(),
            PowerScaleOneFSPluginWrapper.ProductName => PowerScaleOneFSPluginWrapper.HasLegacyStorageCollection(),
            DataDomainPluginWrapper.ProductName => DataDomainPluginWrapper.HasLegacyStorageCollection(),
            EMCUnityPluginWrapper.ProductName => EMCUnityPluginWrapper.HasLegacyStorageCollection(),
            CohesityPluginWrapper.ProductName => CohesityPluginWrapper.HasLegacyStorageCollection(),
            NetAppPluginWrapper.ProductName => NetAppPluginWrapper.HasLegacyStorageCollection(),
            AWSPluginWrapper.ProductName => AWSPluginWrapper.HasLegacyStorageCollection(),
            GenericStoragePluginWrapper.ProductName => GenericStoragePluginWrapper.HasLegacyStorageCollection(),
            IonosPluginWrapper.ProductName => IonosPluginWrapper.HasLegacyStorageCollection(),
            InfiniGuardPluginWrapper.ProductName => InfiniGuardPluginWrapper.HasLegacyStorageCollection(),
            InfiniBoxPluginWrapper.ProductName => InfiniBoxPluginWrapper.HasLegacyStorageCollection(),
            _ => false
        };

        /// <summary>
        /// Verifies support detail from IsGetStorageSupported for corresponding product name
        /// </summary>
        /// <param name="productName"></param>
        /// <returns></returns>
        public static bool HasStorageCollection(string productName) => productName switch
        {
            AzureRestPluginWrapper.ProductName => AzureRestPluginWrapper.HasStorageCollection(),
            GcpNativePluginWrapper.ProductName => GcpNativePluginWrapper.HasStorageCollection(),
            PowerScaleOneFSPluginWrapper.ProductName => PowerScaleOneFSPluginWrapper.HasStorageCollection(),
            DataDomainPluginWrapper.ProductName => DataDomainPluginWrapper.HasStorageCollection(),
            EMCUnityPluginWrapper.ProductName => EMCUnityPluginWrapper.HasStorageCollection(),
            CohesityPluginWrapper.ProductName => CohesityPluginWrapper.HasStorageCollection(),
            NetAppPluginWrapper.ProductName => NetAppPluginWrapper.HasStorageCollection(),
            AWSPluginWrapper.ProductName => AWSPluginWrapper.HasStorageCollection(),
            GenericStoragePluginWrapper.ProductName => GenericStoragePluginWrapper.HasStorageCollection(),
            IonosPluginWrapper.ProductName => IonosPluginWrapper.HasStorageCollection(),
            InfiniGuardPluginWrapper.ProductName => InfiniGuardPluginWrapper.HasStorageCollection(),
            InfiniBoxPluginWrapper.ProductName => InfiniBoxPluginWrapper.HasStorageCollection(),
            _ => false
        };
    }
}
