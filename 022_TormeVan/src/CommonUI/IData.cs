/*
 * Assembly-internal contract for loading one record by integer ID and toggling visibility.
 */
using System;

namespace TormeVan.CommonUI
{
    interface IData
    {
        void LoadData(Int32 nID);
        bool VisibleData { get; set; }
    }
}
