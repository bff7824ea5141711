/*
 * Assembly-internal contract for list loading from an ActionStack, with emptiness and record ID.
 */
namespace TormeVan.CommonUI
{
    interface IDataList
    {
        void LoadData(ActionStack actionParameter, bool restore);
        bool IsEmpty { get; }
        string RECID { get; }
    }
}
