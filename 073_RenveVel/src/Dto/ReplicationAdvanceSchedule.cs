/*
 * Reuses every AdvanceSchedule element under the XML type name replicationAdvanceSchedule, and
 * adds no members.
 */
using System.Xml.Serialization;

namespace RenveVel.Dto
{
    [XmlType("replicationAdvanceSchedule")]
    public class ReplicationAdvanceSchedule : AdvanceSchedule
    {

    }
}
