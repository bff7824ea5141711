// Stand-in for the DbLinq library: the single-entity side of an association ([Association] on the
// child), held in the entity's Storage field.
namespace DbLinq.Data.Linq
{
    public struct EntityRef<TEntity> where TEntity : class
    {
        TEntity entity;

        public TEntity Entity
        {
            get { return entity; }
            set { entity = value; }
        }
    }
}
