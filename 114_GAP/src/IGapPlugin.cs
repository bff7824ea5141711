/*
 * Contract for a backup product plugin: it holds server properties, validates them, tests the
 * connection and extracts records into DataLoaded.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using GAP;
using Gap.Dto;

namespace Gap
{
    public interface IGapPlugin
    {
        #region Properties
        GapServerProperties Properties { get; set; }

        List<BackupDataGapDto> DataLoaded { get; set; }

        string ProductDescription { get; set; }
        #endregion

        #region Methods

        void TestConnection();

        bool ValidateServerProperties(ref string error, bool isTestConn);
        void Extract();

        #endregion
    }
}
