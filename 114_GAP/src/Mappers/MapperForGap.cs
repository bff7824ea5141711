/*
 * Pulls backup job rows from an IGapPlugin: GetBackupJobs runs the plugin's Extract and then
 * returns its DataLoaded list, so each call extracts again.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Gap.Dto;
using GAP;

namespace Gap.Mappers
{
    internal class MapperForGap
    {
        private readonly BackupUpdateType _backupUpdateType;
        private IGapPlugin _gapPlugin;
        public MapperForGap(IGapPlugin gapPlugin, BackupUpdateType backupUpdateType)
        {
            _backupUpdateType = backupUpdateType;
            _gapPlugin = gapPlugin;
        }

        public List<BackupDataGapDto> GetBackupJobs()
        {
            _gapPlugin.Extract();
            return _gapPlugin.DataLoaded;
        }
    }
}
