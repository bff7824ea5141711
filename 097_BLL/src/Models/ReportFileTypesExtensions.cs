/*
 * Maps a ReportFileTypes value to a file extension, reading it through reflection from the
 * Description attribute on that enum member.
 */
namespace BLL.Models
{
    using System.ComponentModel;

    internal static class ReportFileTypesExtensions
    {
        public static string ToFileExtension(this ReportFileTypes fileType)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fileType.GetType().GetField(fileType.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);

            // A member without a Description attribute yields an empty string.
            return attributes.Length > 0 ? attributes[0].Description : string.Empty;
        }
    }
}
