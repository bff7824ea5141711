/*
 * Declares a writable tree node that counts its items, finds one by unique id and lists them.
 */
using System.Collections.Generic;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrTreeMgmtData : IBcWritableTreeNode, IBrWritableData
{
 int Count();

 IBcOrdinalItem FindItem(int nUniqueID);

 IReadOnlyList<IUnknown> GetUnknowns()  ;
}
}
