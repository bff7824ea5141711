using Selrifen.ManagedAPI;

namespace vRanger.vRangerFetch
{
    /// <summary>
    /// A media operation tagged with the task id it belongs to. Times are in the ToSelrifenDate
    /// form.
    /// </summary>
    class VRangerMediaOperation
    {
        public string taskid;
        public long starttime;
        public long endtime;
        public MediaOperation mediaOperation;
        public VRangerMediaOperation(){
            this.mediaOperation = new MediaOperation();
        }
    }
}
