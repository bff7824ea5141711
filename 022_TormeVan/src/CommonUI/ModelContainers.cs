/*
 * Groups small UI enums. In EDaysOfWeek each day is one bit, so Monday|Friday is 1 + 16 = 17 and
 * Sunday is 64. EDayofWeekNumber runs 0 to 4, and EDebugLevel uses 0, 100 and 127.
 */
using System;
using System.Web.UI.WebControls;

namespace TormeVan.CommonUI
{
    public enum EButtonType { Vertical, Horizontal }
    public enum TypeOfWizard { None, Add, Edit }
    public enum EDebugLevel { Disabled = 0, Medium = 100, High = 127 }
    [Flags]
    public enum EDaysOfWeek
    {
        Monday = 1 << 0,
        Tuesday = 1 << 1,
        Wednesday = 1 << 2,
        Thursday = 1 << 3,
        Friday = 1 << 4,
        Saturday = 1 << 5,
        Sunday = 1 << 6
    }
    public enum EDayofWeekNumber
    {
        First = 0,
        Second = 1,
        Third = 2, 
        Fourth = 3,
        Last = 4
    }
}
