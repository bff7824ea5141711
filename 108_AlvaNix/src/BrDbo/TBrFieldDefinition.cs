/*
 * Captures one result column's ordinal, name and .NET type from a DbDataReader; TBrRecord uses the
 * ordinal to index its fields.
 */
using AlvaNix.Common;
using System;
using System.Data.Common;
using System.Data.SqlTypes;

namespace AlvaNix.BrDbo
{
	public class TBrFieldDefinition : IBrFieldDefinition
	{
		public int Id { get; private set; }
		public string Name { get; private set; }
		public Type Type { get; private set; }

		public TBrFieldDefinition(DbDataReader reader, int id)
		{
			Id = id;
			Name = reader.GetName(id);
			Type = reader.GetFieldType(id);
		}
	}
}
