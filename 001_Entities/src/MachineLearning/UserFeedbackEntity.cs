namespace Entities.MachineLearning {
using Common;

	/// <summary>
	/// REPRESENT FEEDBACK FOR A BACKUP JOB RECEIVED FROM END USER.
	/// </summary>
	public class UserFeedbackEntity
	{
        #region Properties
        /// <summary>BACKUP ID THIS FEEDBACK IS FOR.</summary>
        [FieldName("backup_id")]
        public long BackupId { get; set; }

        /// <summary>CONFIDENCE LEVEL OF THIS BACKUP.</summary>
        [FieldName("confidence_level")]
        public bool ConfidenceLevel { get; set; }
        #endregion
    }
}
