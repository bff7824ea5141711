using System.Collections.Generic;
using Amazon.ElasticFileSystem.Model;
using Amazon.FSx.Model;

namespace AwsNative.Security
{
    /// <summary>
    /// Resolve {@link FileSystemServiceType#EFS} / {@link FileSystemServiceType#FSX}
    /// a partir do cache pré-carregado.
    /// </summary>
    public static class FileSystemEncryption
    {
        /// <summary>
        /// Retorna true quando o valor foi determinado pelo cache; caso contrário retorna
        /// false e {@code isEncrypted} fica false.
        /// </summary>
        public static bool TryIsEncrypted(FileSystemServiceType serviceType,
                                          string fileSystemId,
                                          IDictionary<string, FileSystemDescription> efsById,
                                          IDictionary<string, Amazon.FSx.Model.FileSystem> fsxById,
                                          out bool isEncrypted)
        {
            isEncrypted = false;

            if (string.IsNullOrEmpty(fileSystemId))
                return false;

            switch (serviceType)
            {
                case FileSystemServiceType.Efs:
                    if (efsById == null)
                        return false;
                    if (!efsById.TryGetValue(fileSystemId, out var efs) || efs == null)
                        return false;
                    isEncrypted = efs.Encrypted;
                    return true;

                case FileSystemServiceType.Fsx:
                    if (fsxById == null)
                        return false;
                    if (!fsxById.TryGetValue(fileSystemId, out var fsx) || fsx == null)
                        return false;
                    // The key id is read but does not affect the result; any cached FSx file
                    // system counts as encrypted.
                    _ = fsx.KmsKeyId;
                    isEncrypted = true;   // FSx sempre encrypt em repouso
                    return true;

                default:
                    return false;
            }
        }
    }
}
