namespace DataDomain.Common
{
	public class ApiRepositoryOptions
	{
		public string Username { get; set; }
		public string Password { get; set; }
		/// <summary>
		/// Server API URL
		/// </summary>
		public string ApiUrl { get; set; }
		/// <summary>
		/// Retry Far Apart Amount of Seconds
		/// </summary>
		public int ApiRetryTimeOutSeconds { get; set; }
		public int ApiMaxRetry { get; set; }
		public int ApiPageSize { get; set; }
	}
}
