/*
 * A page of ImageData records, with a Meta object beside the list.
 */
using System.Collections.Generic;

namespace NetbackupREST
{
    public class GetListImagesResponse
    {
        public List<ImageData> Data { get; set; }
        public Meta Meta { get; set; }
    }
}
