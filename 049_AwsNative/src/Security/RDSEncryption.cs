/*
 * Answers whether the source of an RDS event is encrypted by looking it up in caller-supplied maps
 * of instances, clusters and snapshots, without calling the service. The Event overload checks for
 * a source identifier and type, then passes them to the string overload. That overload lower-cases
 * the type, cuts an ARN down to its last segment and picks the map by type. Null means unknown:
 * missing input, an unrecognised type, a null map or an identifier absent from its map.
 */
using System;
using System.Collections.Generic;
using Amazon.RDS.Model;

namespace AwsNative.Security
{
    /// <summary>
    /// Normaliza o atributo {@link AssetANAssetInfo#ENCRYPTED} para um {@link EventItem}
    /// do RDS com base nos metadados pré-carregados (mapas de clusters/instâncias/snapshots
    /// cacheados por volta de {@code DescribeDBClusters}/{@code DescribeDBInstances}/
    /// {@code DescribeDBSnapshots}).
    /// </summary>
    public static class RDSEncryption
    {
        public static bool? IsEventEncrypted(Event eventItem,
                                             IDictionary<string, DBCluster> clustersById,
                                             IDictionary<string, DBInstance> instancesById,
                                             IDictionary<string, DBSnapshot> snapshotsById)
        {
            if (eventItem == null)
                return null;

            if (string.IsNullOrEmpty(eventItem.SourceIdentifier))
                return null;

            if (string.IsNullOrEmpty((string)eventItem.SourceType))
                return null;

            // SourceType is cast to its string value so both overloads share one lookup path.
            return IsEventEncrypted((string)eventItem.SourceType, eventItem.SourceIdentifier, clustersById, instancesById, snapshotsById);
        }

        public static bool? IsEventEncrypted(string sourceType,
                                             string sourceIdentifier,
                                             IDictionary<string, DBCluster> clustersById,
                                             IDictionary<string, DBInstance> instancesById,
                                             IDictionary<string, DBSnapshot> snapshotsById)
        {
            if (string.IsNullOrEmpty(sourceType))
                return null;

            if (string.IsNullOrEmpty(sourceIdentifier))
                return null;

            // Trimming and invariant lower-casing let ' DB-Instance ' match 'db-instance'.
            var type = sourceType.Trim().ToLower(System.Globalization.CultureInfo.InvariantCulture);
            // Only the type is case-normalised; the identifier keeps its case, so whether it
            // matches depends on the comparer each map was built with.
            var normalizedId = NormalizeId(sourceIdentifier);

            switch (type)
            {
                case "db-instance":
                    if (instancesById == null)
                        return null;
                    if (!instancesById.TryGetValue(normalizedId, out var instance) || instance == null)
                        return null;
                    return instance.StorageEncrypted;

                case "db-cluster":
                    if (clustersById == null)
                        return null;
                    if (!clustersById.TryGetValue(normalizedId, out var cluster) || cluster == null)
                        return null;
                    return cluster.StorageEncrypted;

                case "db-snapshot":
                    if (snapshotsById == null)
                        return null;
                    if (!snapshotsById.TryGetValue(normalizedId, out var snapshot) || snapshot == null)
                        return null;
                    // Snapshots expose Encrypted rather than StorageEncrypted.
                    return snapshot.Encrypted;

                default:
                    return null;
            }
        }

        // Aceita tanto o ARN completo quanto o identificador simples
        private static string NormalizeId(string sourceIdentifier)
        {
            if (sourceIdentifier == null)
                return sourceIdentifier;

            // For 'arn:aws:rds:region:acct:db:mydb' there is no slash, so the text after the last
            // colon, 'mydb', is returned. A slash or colon that ends the string is skipped, and
            // when neither yields text the identifier is returned as given.
            if (sourceIdentifier.StartsWith("arn:", StringComparison.OrdinalIgnoreCase))
            {
                var slashIndex = sourceIdentifier.LastIndexOf('/');
                if (slashIndex >= 0 && slashIndex + 1 < sourceIdentifier.Length)
                    return sourceIdentifier.Substring(slashIndex + 1);

                var colonIndex = sourceIdentifier.LastIndexOf(':');
                if (colonIndex >= 0 && colonIndex + 1 < sourceIdentifier.Length)
                    return sourceIdentifier.Substring(colonIndex + 1);
            }

            return sourceIdentifier;
        }
    }
}
