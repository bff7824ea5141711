/*
 * Defines the zone fields shared by ZoneDataContractBase and two data contracts built on it. Zone
 * adds a parent id and a type id, and ZoneType adds a maximum depth and a cardinality. Each
 * subclass carries its own DataContract attribute, so its members serialize together with the base
 * members.
 */
using System.Runtime.Serialization;
using Common.Enums;

namespace AppServer.DataContracts
{
    /// <summary>
    /// The Data Transfer object used to return a zone or zone type.
    /// </summary>
    [DataContract]
    public class ZoneDataContractBase
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string FqName { get; set; }

        [DataMember]
        public bool HasChildren { get; set; }

        /// <summary>
        /// Stays at its enum default unless set directly or through the nine-argument Zone
        /// constructor.
        /// </summary>
        [DataMember]
        public EUserZoneAssignmentType UserZoneAssignmentType { get; set; }

        [DataMember]
        public int? SuccessThreshold { get; set; }
    }

    [DataContract]
    public class Zone : ZoneDataContractBase
    {
        [DataMember]
        public int? ParentId { get; set; }

        [DataMember]
        public int TypeId { get; set; }

        public Zone()
        {
        }

        /// <summary>
        /// Leaves UserZoneAssignmentType at its default; the overload below chains here and then
        /// sets it.
        /// </summary>
        public Zone(int id, string name, string desc, string fqzonename, int? parentId, int typeId, bool hasChildren, int? successThreshold)
        {
            ID = id;
            Name = name;
            Description = desc;
            FqName = fqzonename;
            ParentId = parentId;
            TypeId = typeId;
            HasChildren = hasChildren;
            SuccessThreshold = successThreshold;
        }

        /// <summary>
        /// Runs the eight-argument constructor first and only then assigns the assignment type, so
        /// both constructors fill the same fields.
        /// </summary>
        public Zone(int id, string name, string desc, string fqzonename, int? parentId, int typeId, bool hasChildren, EUserZoneAssignmentType userZoneAssignmentType, int? SuccessThreshold)
            : this(id, name, desc, fqzonename, parentId, typeId, hasChildren, SuccessThreshold)
        {
            UserZoneAssignmentType = userZoneAssignmentType;
        }

    }

    [DataContract]
    public class ZoneType : ZoneDataContractBase
    {
        [DataMember]
        public int MaxDepth { get; set; }

        [DataMember]
        public int Cardinality { get; set; }

        public ZoneType()
        {
        }

        /// <summary>
        /// FqName is set to the plain name, so for a zone type the two always match at
        /// construction. SuccessThreshold and UserZoneAssignmentType stay at their defaults.
        /// </summary>
        public ZoneType(int id, int maxDepth, int cardinality, string name, string desc, bool hasChildren)
        {
            ID = id;
            MaxDepth = maxDepth;
            Cardinality = cardinality;
            Name = name;
            Description = desc;
            FqName = name;
            HasChildren = hasChildren;
        }
    }
}
