/*
 * Describes one package: id, type, build string, file path, description, an availability flag and
 * an optional product id.
 */
using Common;
using System;

namespace Entities
{
    public class Package
    {
        [Common.FieldName("package_id")]
        public int PackageId { get; set; }

        [Common.FieldName("type")]
        public string Type { get; set; }

        [Common.FieldName("enum_build")]
        public string EnumBuild { get; set; }

        [Common.FieldName("filepath")]
        public string FilePath { get; set; }

        [Common.FieldName("description")]
        public string Description { get; set; }

        [Common.FieldName("available")]
        public bool Available { get; set; }

        /// <summary>
        /// ProductId is nullable, so a package need not be tied to any product.
        /// </summary>
        [Common.FieldName("product_id")]
        public int? ProductId { get; set; }
    }
}
