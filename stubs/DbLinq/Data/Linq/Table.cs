// Stand-in for the DbLinq library: the queryable table of one entity type. Queries over it run
// through DbLinq.Linq.QueryProvider; rows are written with BulkInsert and removed with
// DeleteAllOnSubmit + SubmitChanges.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DbLinq.Linq;

namespace DbLinq.Data.Linq
{
    public sealed class Table<TEntity> : IQueryable<TEntity>, ITableSource where TEntity : class
    {
        internal Table(DataContext context)
        {
            Context = context;
            Expression = Expression.Constant(this);
            Provider = new QueryProvider();
        }

        public DataContext Context { get; }

        public Type ElementType => typeof(TEntity);
        public Expression Expression { get; }
        public IQueryProvider Provider { get; }

        /// <summary>Rows per INSERT statement for BulkInsert(entities); 0 leaves it to the vendor.</summary>
        public int BulkInsertPageSize { get; set; }

        /// <summary>Inserts the rows at once, in one transaction (the context's, else one of its own).</summary>
        public void BulkInsert(IEnumerable<TEntity> entities) => BulkInsert(entities, BulkInsertPageSize);

        public void BulkInsert(IEnumerable<TEntity> entities, int pageSize)
        {
            Context.Vendor.BulkInsert(this, entities, pageSize, Context.Transaction);
        }

        /// <summary>Queues the rows for deletion by primary key at the next SubmitChanges.</summary>
        public void DeleteAllOnSubmit<TSubEntity>(IEnumerable<TSubEntity> entities) where TSubEntity : TEntity
        {
            foreach (var entity in entities) Context.RegisterDelete(entity);
        }

        IEnumerable ITableSource.Load(string where, IList<object> args) => Context.Load<TEntity>(where, args);

        /// <summary>All rows; each becomes an object (and is tracked) when the enumeration reaches it.</summary>
        public IEnumerator<TEntity> GetEnumerator() => Context.Load<TEntity>(null, null).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
