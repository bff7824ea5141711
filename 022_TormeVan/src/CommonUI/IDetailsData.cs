/*
 * Public contract that exposes only a read-only integer record ID.
 */
using System;

namespace TormeVan.CommonUI
{
    public interface IDetailsData
    {
        Int32 RecID { get; }
    }
}
