/*
 * Contract that turns a database error code and message into a raised exception.
 */
namespace DAL
{
    public interface IDatabaseErrorHandler
    {
        void RaiseException(int errorCode, string extendedMessage);
    }
}
