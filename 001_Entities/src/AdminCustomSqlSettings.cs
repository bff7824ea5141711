/*
 * Three independent flags, AllowUpdate, AllowDelete and AllowToRunSp, all false on a new instance.
 */
namespace Entities
{
    public class AdminCustomSqlSettings
    {
        public bool AllowUpdate { get; set; }

        public bool AllowDelete { get; set; }

        public bool AllowToRunSp { get; set; }
    }
}
