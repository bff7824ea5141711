/*
 * Turns each data-reader row into an Annotation entity by handing the column mapping to the reader
 * adapter's generic ReadObject.
 */
using System.Data.SqlClient;
using Common;
using Common.NLogLogger;
using Entities;

namespace DAL
{
    public class AnnotationMaterializator : MaterializatorBase<Entities.Annotation>
    {
        protected override Entities.Annotation ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.Annotation>();
        }
    }
}
