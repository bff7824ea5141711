/*
 * Reads and stores named images as base64 strings through the data layer. The ImageType overloads
 * use the enum member's name as the image name, so renaming a member changes which stored image it
 * reaches. factoryDefault is passed on unchanged.
 */
using Common;
using DAL;
using System.Collections.Generic;

namespace BLL
{
	public class ImageBLL
	{
		public enum ImageType
		{
			ProductLogo,
			ExportLogo,
			CustomFailureIcon
		}

		public static Dictionary<string, string> GetAllActiveImages() => ImageDAL.GetAllActiveImages();

		public static string GetImage(ImageType imageType, bool factoryDefault = false) =>
			GetImage(imageType.ToString(), factoryDefault);

		public static string GetImage(string name, bool factoryDefault = false)
		{
			return ImageDAL.GetImage(name, factoryDefault);
		}

		public static void SetImage(ImageType imageType, string base64File) => SetImage(imageType.ToString(), base64File);

		public static void SetImage(string name, string base64File)
		{
			 ImageDAL.SetImage(name, base64File);
		}
	}
}
