/*
 * Chooses which backup mapper to build from the capture mode. For Capture or Playback, an
 * API-backed mapper is built and wrapped inside a capture mapper that receives the same update
 * type. For None or any other value, the API-backed mapper is returned on its own. Both branches
 * pass the same API clients, update type and job parameters to the API-backed mapper.
 */
using Selrifen.Capture;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;

namespace Selrifen.Rubrik.Mappers
{
    class RubrikBackupMapperFactory
    {
        public RubrikBackupMapperFactory()
        {
        }

        /// <summary>
        /// Never returns null, because every mode value falls into one of the two branches.
        /// </summary>
        public IRubrikBackupMapper Factory(Selrifen.Capture.Capture captureMode
            , Selrifen.Rubrik.Api.RubrikApiClient apiClient
            , Selrifen.Rubrik.Api.Internal.RubrikInternalApiClient apiInternalClient
            , JobRequestParams jobRequestParams
            , BackupUpdateType backupUpdateType 
            )
        {
            switch (captureMode)
            {
                case Selrifen.Capture.Capture.Capture:
                // Capture and Playback share one branch, so both modes get the same wrapper around
                // the API mapper.
                case Selrifen.Capture.Capture.Playback:
                    {
                        return new RubrikBackupMapperForCapture(backupUpdateType
                            , new RubrikBackupMapperForApi(apiClient 
                                , apiInternalClient
                                , backupUpdateType
                                , jobRequestParams
                                )
                             );
                    }
                case Selrifen.Capture.Capture.None:
                // The default branch sends unrecognised mode values to the plain API mapper, just
                // like None.
                default:
                    {
                        return new RubrikBackupMapperForApi(apiClient
                            , apiInternalClient
                            , backupUpdateType
                            , jobRequestParams
                        );
                    }
            }

        }
    }
}
