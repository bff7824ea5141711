// Stand-in for the DbLinq library: the many side of an association ([Association] on the parent).
// Adding or removing an entity calls the attach/detach actions the entity class passed in; an
// OnAdding handler can refuse an add.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DbLinq.Data.Linq
{
    /// <summary>Called before an entity is added; setting add to false keeps it out.</summary>
    public delegate void EntitySetAddingHandler<TEntity>(TEntity entity, ref bool add);

    public sealed class EntitySet<TEntity> : IList<TEntity> where TEntity : class
    {
        readonly List<TEntity> entities = new List<TEntity>();
        readonly Action<TEntity> onAdd;
        readonly Action<TEntity> onRemove;

        public EntitySet() { }

        public EntitySet(Action<TEntity> onAdd, Action<TEntity> onRemove)
        {
            this.onAdd = onAdd;
            this.onRemove = onRemove;
        }

        public event EntitySetAddingHandler<TEntity> OnAdding;

        /// <summary>An entity already in the set is not added twice.</summary>
        public void Add(TEntity entity)
        {
            if (entities.Contains(entity)) return;
            var add = true;
            OnAdding?.Invoke(entity, ref add);
            if (!add) return;
            entities.Add(entity);
            onAdd?.Invoke(entity);
        }

        public void AddRange(IEnumerable<TEntity> collection)
        {
            foreach (var entity in collection) Add(entity);
        }

        public bool Remove(TEntity entity)
        {
            if (!entities.Remove(entity)) return false;
            onRemove?.Invoke(entity);
            return true;
        }

        public void Clear()
        {
            while (entities.Count > 0) RemoveAt(entities.Count - 1);
        }

        public void Insert(int index, TEntity entity)
        {
            if (entities.Contains(entity)) return;
            entities.Insert(index, entity);
            onAdd?.Invoke(entity);
        }

        public void RemoveAt(int index)
        {
            var entity = entities[index];
            entities.RemoveAt(index);
            onRemove?.Invoke(entity);
        }

        public TEntity this[int index]
        {
            get { return entities[index]; }
            set
            {
                onRemove?.Invoke(entities[index]);
                entities[index] = value;
                onAdd?.Invoke(value);
            }
        }

        public int Count => entities.Count;
        public bool Contains(TEntity entity) => entities.Contains(entity);
        public int IndexOf(TEntity entity) => entities.IndexOf(entity);
        public void CopyTo(TEntity[] array, int arrayIndex) => entities.CopyTo(array, arrayIndex);
        public IEnumerator<TEntity> GetEnumerator() => entities.GetEnumerator();

        bool ICollection<TEntity>.IsReadOnly => false;
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
