/*
 * Generic envelope for list responses: result items, an optional error and paging metadata, plus
 * helpers that count the items and merge a further page into this one.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace InfiniGuard.Dto
{
    public class ApiListEnvelope<TItem> : IHasMetadata, IHasListResult
    {
        [JsonProperty("result")]
        [JsonConverter(typeof(ResultArrayOrItemsConverter))]
        public List<TItem> Result { get; set; }

        [JsonProperty("error")]
        public ApiError Error { get; set; }

        [JsonProperty("metadata")]
        public ApiMetadata Metadata { get; set; }

        /// <summary>Returns the item count in the current Result.</summary>
        public int GetItemCount()
        {
            // A null Result counts as 0, so callers need not check for it.
            return Result?.Count ?? 0;
        }

        /// <summary>Appends items from another page response into this one.</summary>
        public void AppendFrom(IHasListResult other)
        {
            // The as cast gives null for a null argument or an envelope of another item type, and
            // nothing is appended.
            var src = other as ApiListEnvelope<TItem>;
            if (src?.Result != null)
            {
                // Sized to the incoming page; Metadata is left as it was.
                if (this.Result == null)
                    this.Result = new List<TItem>(src.Result.Count);
                this.Result.AddRange(src.Result);
            }
        }
    }
}
