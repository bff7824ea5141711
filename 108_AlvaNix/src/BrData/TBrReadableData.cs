/*
 * Base types for readable data objects. The plain variant reports itself as never empty. The array
 * variant is empty when it holds zero items. Both return false from IsEqual for any argument.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
    public class TBrReadableData : TInterfacedObject, IBrReadableData
    {
        virtual public bool IsEmpty() { return false; }

        virtual public bool IsEqual(IBrReadableData brData) { return false; }
    }


    public class TBrReadableArrayData : TBcArrayData, IBrReadableData
    {
        virtual public bool IsEmpty() { return CountItems() == 0; }

        virtual public bool IsEqual(IBrReadableData brData) { return false; }
    }
}
