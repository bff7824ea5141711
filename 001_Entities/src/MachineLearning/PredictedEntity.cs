namespace Entities.MachineLearning {

    ///<summary>REPRESENT A SINGLE PROCESS ID WITH ITS CLASSIFICATION IN A ML MODEL.</summary>
    public class PredictedEntity
    {
        ///<summary>ID OF THIS OBJECT, BACKUP_ID DIRECTLY TAKEN FROM BACKUPJOB_DATATABLE IN CURRENT BACKUP >V7</summary>
        public long id { get; set; }

        ///<summary>CONFIDENCE OF CLASSIFICATION FOR THIS BACKUP</summary>
        public double confidence { get; set; }
    }
}
