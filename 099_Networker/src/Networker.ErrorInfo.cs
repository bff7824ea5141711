using System.Data.Linq.Mapping;
using Selrifen.ManagedAPI;

namespace Networker
{
	/// <summary>
	/// Carries two error messages, a code and an ErrorSet; built with the empty constructor, the texts start
	/// null and the ErrorSet is BACKUP_NOT_AN_ERROR.
	/// </summary>
	public class ErrorInfo
	{
        public string ErrorText1 = null;
        public string ErrorText2 = null;
        public string ErrorCode = null;
        public ErrorSet ErrorSet;
        public ErrorInfo() { }
        public ErrorInfo(string text1, string text2, string code, ErrorSet set)
        {
            ErrorText1 = text1;
            ErrorText2 = text2;
            ErrorCode  = code;
            ErrorSet   = set;
        }
    }
}
