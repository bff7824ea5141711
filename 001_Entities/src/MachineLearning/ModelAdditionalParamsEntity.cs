namespace Entities.MachineLearning {

    ///<summary>
    ///Model additional parameters
    ///</summary>
    public class ModelAdditionalParamsEntity
    {
        ///<summary>
        ///Number of cases which are caused by user feedback and have not been included in the training
        ///from the positive class ( IsResolved == TRUE )
        ///</summary>
        public int SampleSizePositiveCases { get; set; }

        ///<summary>
        ///Number of cases which are caused by user feedback and have not been included in the training
        ///from the negative class ( IsResolved == FALSE )
        ///</summary>
        public int SampleSizeNegativeCases { get; set; }

        ///<summary>
        ///Number of user feedback that caused this classification/regression model transformation
        ///</summary>
        public int CountOfUserFeedback { get; set; }

        ///<summary>
        ///Comments about anything that needs to be stored along with this model 
        ///</summary>        
        public string Comments { get; set; }
    }
}
