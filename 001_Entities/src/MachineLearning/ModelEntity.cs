namespace Entities.MachineLearning {
using System;
using Common;

    ///<summary>THIS ENTITY WILL REPRESENT A MODEL IN CLASSIFICATION PROCESS FOR CLASSIFYING 
    ///OR PREIDCTING BACKUP SIZE.</summary>
    public class ModelEntity
    {
        #region Properties
        /// <summary>ID OF THIS MODEL.</summary>
        [FieldName("model_id")]
        public int ModelId { get; set; }

        /// <summary>THIS WILL DENOTE THE POSSIBLE CLIENT NAME (COMPUTER). 
        /// 0 FOR AVERAGE.</summary>
        [FieldName("client_id")]
        public int ClientId { get; set; }

        /// <summary>THIS CAN DENOTE THE SERVER TYPE AT WHICH MODEL WILL BE CREATED, 
        /// BY FOLLOWING ENUM INT VALES FROM DATAORIGIN_TYPE.
        /// 0 FOR AVERAGE.</summary>
        [FieldName("target_id")]
        public int TargetId { get; set; }

        ///<summary>THIS CAN DENOTE THE BACKUP LEVEL OF A TARGET AT WHICH A MODEL
        /// CAN BE MADE, BY FOLLOWING ENUM INT VALUES FROM BACKUPLEVEL_TYPE.
        /// 0 FOR AVERAGE.</summary>
        [FieldName("level_id")]
        public int LevelId { get; set; }

        /// <summary>THIS IS THE BACKUP POLICY THIS MODEL CAN BE ASSOCIATED WITH.
        /// THIS IS BASICALLY BACKUP DEFINED POLICIES.
        /// 0 FOR AVERAGE.</summary>
        [FieldName("backuppolicy_id")]
        public int? BackupPolicyId { get; set; }

        ///<summary>THIS WILL GIVE MODEL TYPE BY FOLLOWING VALUES FROM 
        /// ENUM INT VALUES FROM MODELTYPE_ID TABLE.</summary>
        [FieldName("model_type")]
        public string ModelType { get; set; }

        ///<summary>THIS WILL DESCRIBE A CURRENT MODEL STATUS BY FOLLOWING 
        /// ENUM INT VALUES FROM MODELSTATUS_ID TABLE.</summary>
        [FieldName("model_status")]
        public string ModelStatus { get; set; }

        /// <summary>LOCAL FILE LOCATION WHERE THE MODEL RESIDES IN LOCAL MODEL CACHE.</summary>
        [FieldName("model_file")]
        public string ModelFile { get; set; }
       
        #region [Model Metrics]
        /// <summary>
        /// Classification metrics are nullable so a model with no measured results can be stored.
        /// </summary>
        [FieldName("accuracy")]
        public double? Accuracy { get; set; }

        [FieldName("precision")]
        public double? Precision { get; set; }

        [FieldName("recall")]
        public double? Recall { get; set; }

        [FieldName("f1_score")]
        public double? F1Score { get; set; }

        [FieldName("auc_roc")]
        public double? AucRoc { get; set; }
        #endregion [Model Metrics]

        #region [Other_Properties]
        /// <summary>
        /// Timestamps are non-nullable; a missing database value has no null to map to here.
        /// </summary>
        [FieldName("training_started_at")]
        public DateTime TrainingStartedAt { get; set; }

        [FieldName("training_ended_at")]
        public DateTime TrainingEndedAt { get; set; }

        [FieldName("last_training_check_at")]
        public DateTime LastTrainingCheckAt { get; set; }

        [FieldName("last_training_check_comment")]
        public string LastTrainingCheckComment { get; set; }
        #endregion [Other_Properties]

        #endregion Properties
    }
}
