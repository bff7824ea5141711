namespace AlvaNix.Common
{
	/// <summary>
	/// An error code with its detail text.
	/// </summary>
	public class TBcError : TInterfacedObject, IBcError
	{
		private readonly int mv_nErrorCode;
		private readonly string mv_strErrorDetail;

		public TBcError(int nErrorCode, string strErrorDetail)
		{
			mv_nErrorCode = nErrorCode;
			mv_strErrorDetail = strErrorDetail;
		}

		public int GetErrorCode() { return mv_nErrorCode; }

		public string GetErrorDetail() { return mv_strErrorDetail; }

		public virtual string GetErrorName() { return "Error " + mv_nErrorCode; }

		public string GetErrorMessage()
		{
			return string.IsNullOrEmpty(mv_strErrorDetail) ? GetErrorName() : GetErrorName() + ": " + mv_strErrorDetail;
		}

		public string Message { get { return GetErrorMessage(); } }
	}
}
