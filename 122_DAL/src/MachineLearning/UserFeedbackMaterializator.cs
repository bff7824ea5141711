/*
 * Maps each reader row to a UserFeedbackEntity through the adapter's generic ReadObject, for
 * UserFeedback_DAL's typed reads.
 */
using FrameWork.Core;
using DAL.Core;
using Entities.MachineLearning;

namespace DAL.MachineLearning
{
    public class UserFeedbackMaterializator : MaterializatorBase<UserFeedbackEntity>
    {
        protected override UserFeedbackEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<UserFeedbackEntity>();
        }
    }
}
