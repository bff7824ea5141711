/*
 * Holds a role's id, name and description, each tied to a result column by FieldName.
 */
using Common;

namespace Entities.Group
{
    public class ZRoleEntity
    {

        #region Properties

        [FieldName("role_id")]
        public int Id { get; set; }

        [FieldName("rolename")]
        public string Name { get; set; }

        [FieldName("description")]
        public string Description { get; set; }

        #endregion
    }
}
