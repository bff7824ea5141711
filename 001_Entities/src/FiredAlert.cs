/*
 * An Alert with an added Title, which has no FieldName attribute.
 */
using Common;

namespace Entities
{
    public class FiredAlert : Alert
    {
        public string Title { get; set; }
    }
}
