/*
 * Gives the backup-specific TBrErrorCodes readable names while reusing the shared TBcError
 * storage. The constructor passes the enum as its int value, and GetErrorName switches back over
 * those values.
 */
using AlvaNix.Common;

namespace AlvaNix.BrGlobals
{
    public class TBrError : TBcError, IBcError
    {
        #region offsm

        public TBrError(TBrErrorCodes errorCode, string strErrorDetail)
            :base ((int)errorCode, strErrorDetail)
        {
        }

        #endregion
        #region virtuals

        /// <summary>
        /// Any code without a case here, including ones the base type defines, gets its name from
        /// TBcError.GetErrorName.
        /// </summary>
        public override string GetErrorName()
        {
            string strMessage = null;

            switch (GetErrorCode())
            {
                case (int)TBrErrorCodes.Connection:
                    strMessage = "Connection error";
                    break;
                case (int)TBrErrorCodes.Query:
                    strMessage = "Query error";
                    break;
                case (int)TBrErrorCodes.Serialization:
                    strMessage = "Serialization error";
                    break;
                case (int)TBrErrorCodes.Unexpected:
                    strMessage = "Unexpected error";
                    break;
                case (int)TBrErrorCodes.TooMuchData:
                    strMessage = "Exceeded maximum data";
                    break;
                default:
                    strMessage = base.GetErrorName();
                    break;
            }

            return strMessage;
        }
        #endregion
    }
}
