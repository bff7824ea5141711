/*
 * Nested holders for backup image details: a response wraps ImageData, whose attributes name the
 * client and the policy and list the image fragments.
 */
using System.Collections.Generic;

namespace NetbackupREST
{
    public class ImageFragment
    {
        public string MediaId { get; set; }
        public string Host { get; set; }
        public long Kbytes64 { get; set; }
    }
    public class ImageAttributes
    {
        public string ClientName { get; set; }
        public string PolicyName { get; set; }
        public List<ImageFragment> Fragments { get; set; }
    }
    public class ImageData
    {
        public ImageAttributes Attributes { get; set; }
        /// <summary>
        /// Returns a new ImageData with Attributes left null. Unlike VMImageData, this class has no
        /// IsEmpty check.
        /// </summary>
        internal static ImageData Empty()
        {
            return new ImageData();
        }
    }
    public class GetImageDetailResponse
    {
        public ImageData Data { get; set; }
    }
}
