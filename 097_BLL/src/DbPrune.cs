/*
 * Prunes debug-log capture files first, then launches the database prune for the request with the
 * configured maintenance-window hours and returns the data layer's result.
 */
using BLL.Backup_Reporting;
using Common.Business;
using Common.Enums;
using DAL;
using Entities;

namespace BLL
{
    public class DbPrune
    {
        public static int LaunchDbPrune(int requestId)
        {
            RenraVoDAL.Instance.PruneDebugLogCaptureFiles();

            PruneSettings settings = ConfigParamBLL.GetPruningSettings();
            return DAL.DbPrune.Instance.LaunchDbPrune(requestId, settings.MaintenaceWindowHours);
        }
    }
}
