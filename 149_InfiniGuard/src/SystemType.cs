/*
 * Lists the two system kinds. InfiniGuard is 0, which makes it default(SystemType).
 */
namespace InfiniGuard
{
    public enum SystemType
    {
        InfiniGuard = 0,
        InfiniBox = 1
    }
}
