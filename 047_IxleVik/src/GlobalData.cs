/*
 * Lazily creates one shared instance that holds the application's virtual root path and its mapped
 * physical directory, both read once from the hosting environment. Holder locks on the type
 * object, so concurrent first callers build only one instance.
 */
using System;
using System.Web.Hosting;

namespace IxleVik
{

   public sealed class GlobalData
   {
      private static GlobalData _objHolder;

      private readonly string _strAppPath = String.Empty;
      private readonly string _strPhysPath = string.Empty;

      public const string SLASH = "/";

      private GlobalData()
      {
         // Maps the virtual root to its directory on disk.
         _strPhysPath = HostingEnvironment.MapPath(HostingEnvironment.ApplicationVirtualPath);
         _strAppPath = HostingEnvironment.ApplicationVirtualPath;
      }

      public static GlobalData Holder
      {
         get
         {
            lock (typeof(GlobalData))
            {
               if (_objHolder == null)
               {
                  _objHolder = new GlobalData();
               }
               return _objHolder;
            }
         }
      }

      public string AppPath
      {
         get { return (_strAppPath); }
      }

      public string PhysicalAppPath
      {
         get { return (_strPhysPath); }
      }
   }
}
