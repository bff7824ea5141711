/*
 * Declares a class with no members and no base type beyond object.
 */
namespace AlvaNix.BrData
{
public class TBrSlaComplianceGridData
{
}
}
