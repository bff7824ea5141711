/*
 * Pairs two DateTime values as a range; nothing checks that DateFrom comes before DateTo.
 */
using System;

namespace Entities
{
    public class DateRange
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        
    }
}
