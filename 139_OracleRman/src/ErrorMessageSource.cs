/*
 * Names the two sources an error message can come from, RMAN or Oracle.
 */
namespace OracleRman
{
    public enum ErrorMessageSource
    {
        Rman,
        Oracle
    }
}
