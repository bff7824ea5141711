using System;
using System.Collections.Generic;
using System.Reflection;
using AlvaNix.BrDbo;

namespace AlvaNix.BrGlobals
{
    /// <summary>
    /// Rows of a settings table held as an option value: LoadRecords reads the executed query's
    /// rows, filling each record field from the column of the same name.
    /// </summary>
    public abstract class TBrTable<TRecord> where TRecord : new()
    {
        public List<TRecord> Records { get; } = new List<TRecord>();

        public void LoadRecords(IBrQuery query)
        {
            Records.Clear();
            var fields = typeof(TRecord).GetFields(BindingFlags.Public | BindingFlags.Instance);
            while (!query.EOF)
            {
                var record = new TRecord();
                object boxed = record;
                foreach (var field in query.GetFieldDefinitions())
                {
                    var target = Array.Find(fields, f => string.Equals(f.Name, field.Name, StringComparison.OrdinalIgnoreCase));
                    if (target == null)
                        continue;
                    var value = typeof(IBrField).GetMethod("GetValue").MakeGenericMethod(target.FieldType)
                        .Invoke(query.FieldByName(field.Name), new object[] { null });
                    target.SetValue(boxed, value);
                }
                Records.Add((TRecord)boxed);
                query.Next();
            }
            query.Close();
        }
    }

    public class table_errorcategorynames : TBrTable<table_errorcategorynames.Record>
    {
        public class Record
        {
            public int errorcategory;
            public string categoryname;
            public int categorytype;
        }
    }

    public class table_errorcategories : TBrTable<table_errorcategories.Record>
    {
        public class Record
        {
            public string productname;
            public string proprietaryerrorcode;
            public int errorcategory;
        }
    }

    public class table_zwebpathmap : TBrTable<table_zwebpathmap.Record>
    {
        public class Record
        {
            public string weburl;
            public string filepath;
        }
    }

    public class table_zinstallations : TBrTable<table_zinstallations.Record>
    {
        public class Record
        {
            public int hostnode_id;
            public string hostname;
            public Guid installation_guid;
            public string dusstatus;

            public BrGlobalConstants.DusStatus DusStatusSelected
            {
                get
                {
                    BrGlobalConstants.DusStatus status;
                    return Enum.TryParse(dusstatus, true, out status) ? status : BrGlobalConstants.DusStatus.disabled;
                }
            }
        }
    }

    public static class BrGlobalConstants
    {
        /// <summary>
        /// zinstallations.dusstatus: the database update service role of an installation.
        /// </summary>
        public enum DusStatus
        {
            master,
            enabled,
            disabled
        }
    }
}
