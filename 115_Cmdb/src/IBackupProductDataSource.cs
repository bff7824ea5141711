/*
 * Disposable source exposing a connection test and product version.
 */
using System;

namespace Cmdb
{
    interface IBackupProductDataSource : IDisposable
    {
        #region methods
        bool TestServiceNowConnection();
        string GetProductVersion();
        #endregion
    }
}
