/*
 * Lists storage pools by running the pool list command in CSV form and mapping each row to a
 * StoragePoolSsh by column name rather than position. The first non-empty row is read as the
 * header and builds a name-to-index map. Each later row is read through GetField, which yields
 * empty text for an unknown column or a short row. Capacity and percentage columns go through
 * ParseStorageValue, which truncates to whole numbers. Blank output gives an empty list.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage.Ssh
{
    public class GetStoragePoolsQueryHandler : GetQuerySshHandlerBase<GetStoragePoolsSshQuery, StoragePoolsSshResponse>
    {
        public GetStoragePoolsQueryHandler(ILogger<GetStoragePoolsQueryHandler> logger, IClientFactory sshClientFactory) : base(logger, sshClientFactory)
        {
        }

        public override string GetCommand()
        {
            return "isi storagepool list --format=csv";
        }

        public override StoragePoolsSshResponse MapResponse(SshNetResponse command)
        {
            var response = new StoragePoolsSshResponse();
            if (string.IsNullOrEmpty(command?.Result))
            {
                return response;
            }

            using var sr = new StringReader(command.Result);
            using var parser = new TextFieldParser(sr);

            parser.TextFieldType = FieldType.Delimited;
            parser.SetDelimiters(",");
            parser.HasFieldsEnclosedInQuotes = true;

            // Case-insensitive, so "hdd used" in the header still matches "HDD Used".
            var columnIndex = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            bool header = true;

            while (!parser.EndOfData)
            {
                string[] fields = parser.ReadFields();
                // Empty rows are skipped before the header check, so they neither become the
                // header nor add a pool.
                if (fields is null || fields.Length == 0)
                {
                    continue;
                }

                if (header)
                {
                    for (var index = 0; index < fields.Length; index++)
                    {
                        // Header names are trimmed of spaces and quote characters; if two columns
                        // share a name, the later index wins.
                        columnIndex[fields[index].Trim().Trim('"')] = index;
                    }

                    header = false;
                    continue;
                }

                // The header is fixed after the first row, so without a Name column every data row
                // is dropped and the list stays empty.
                if (!columnIndex.ContainsKey("Name"))
                {
                    continue;
                }

                response.StoragePools.Add(new StoragePoolSsh()
                {
                    Name = GetField(fields, columnIndex, "Name"),
                    Nodes = GetField(fields, columnIndex, "Nodes"),
                    RequestedProtection = GetField(fields, columnIndex, "Requested Protection"),
                    Type = GetField(fields, columnIndex, "Type"),
                    Children = GetField(fields, columnIndex, "Children"),
                    HddUsed = ParseStorageValue(GetField(fields, columnIndex, "HDD Used")),
                    HddTotal = ParseStorageValue(GetField(fields, columnIndex, "HDD Total")),
                    HddPercentUsed = ParseStorageValue(GetField(fields, columnIndex, "HDD % Used")),
                    SsdUsed = ParseStorageValue(GetField(fields, columnIndex, "SSD Used")),
                    SsdTotal = ParseStorageValue(GetField(fields, columnIndex, "SSD Total")),
                    SsdPercentUsed = ParseStorageValue(GetField(fields, columnIndex, "SSD % Used"))
                });
            }

            return response;
        }

        /// <summary>
        /// Returns a field value by column name, or empty string when not present.
        /// </summary>
        private static string GetField(string[] fields, Dictionary<string, int> columnIndex, string columnName)
        {
            if (!columnIndex.TryGetValue(columnName, out var index))
            {
                return string.Empty;
            }

            // Guards rows shorter than the header, for example a 5-field row asked for index 7.
            if (index >= fields.Length)
            {
                return string.Empty;
            }

            return fields[index];
        }

        /// <summary>
        /// Converts OneFS storage numeric text (for example "80.562") to a long value.
        /// </summary>
        private static long ParseStorageValue(string value)
        {
            // A blank or missing column counts as 0.
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0;
            }

            // The cast truncates toward zero, so "80.562" becomes 80 and a percentage of "45.9"
            // becomes 45. Text that is not a number makes double.Parse throw FormatException,
            // which propagates out of MapResponse and Handle.
            return (long)double.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
