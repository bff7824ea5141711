/*
 * Supplies MaterializatorBase with the step that reads one EmailBloc through the adapter's
 * ReadObject.
 */
using Entities;

namespace DAL
{
    public class EmailBlocMaterializator : MaterializatorBase<EmailBloc>
    {
        protected override EmailBloc ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<EmailBloc>();
        }
    }
}
