namespace GAP
{
	using System;
	using System.Globalization;
	using Selrifen.ManagedAPI;
	using Selrifen.Capture;
	using DbLinq.Data.Linq;

	/// <summary>
	/// Gap Server Plugin Properties
	/// </summary>
	public class GapServerProperties
	{
		/// <summary>
		/// Product selected by user
		/// </summary>
		public GapProduct Product { get; set; }

		/// <summary>
		/// Instance name gap
		/// </summary>
		public string GapInstance { get; set; }

		///<summary>
		///Username authentication for MSSQl database or ODBC or CSV over HTTP
		/// </summary>
		public string UserName { get; set; }

		///<summary>
		///password authentication for MSSQl database or ODBC or CSV over HTTP
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// if exists file path = "FilePath" then the method suppose to get the GAP file from a folder
		/// </summary>
		public string FilePath { get; set; }

		/// <summary>
		/// if exists file path = "FileURL" then the method suppose to get the GAP file from the URL
		/// </summary>
		public string FileURL { get; set; }

		/// <summary>
		/// Separator to detect each line on the file
		/// </summary>
		public FieldSeparator Separator { get; set; }

		/// <summary>
		/// For custom connection through ODBC
		/// </summary>
		public string CustomOdbcConnectionString { get; set; }

		/// <summary>
		/// Database Authentication
		/// </summary>
		public Authentication DatabaseAuthentication { get; set; }
		
		/// <summary>
		/// SQLDatabase
		/// </summary>
		public string SQLDatabase { get; set; }
		
		/// <summary>
		/// SQLInstance
		/// </summary>
		public string SQLInstance { get; set; }
		
		/// <summary>
		/// SQLServerName
		/// </summary>
		public string SQLServerName { get; set; }
		
		/// <summary>
		/// SQL Query Option
		/// </summary>
		public SQLQueryOption SqlQueryOption { get; set; }

		/// <summary>
		/// SQL Query String has the query on a string
		/// </summary>
		public string SQLQueryString { get; set; }

		/// <summary>
		/// SQLQueryPathFile has the query on a file.sql
		/// </summary>
		public string SQLQueryPathFile { get; set; }

		/// <summary>
		/// SQL Query Timeout
		/// </summary>
		public int SQLQueryTimeout { get; set; }
		
		/// <summary>
		/// Date Format
		/// </summary>
		public GapDateFormat DateFormat { get; set; }

		/// <summary>
		/// Server name
		/// </summary>
		public string Server { get; set; }

		/// <summary>
		/// Time Zone
		/// </summary>
		public TimeZoneInfo TimeZone { get; set; }

		/// <summary>
		/// Number Format
		/// </summary>
		public NumberFormat NumFormat { get; set; }

		/// <summary>
		/// Capture Mode
		/// </summary>
		public Capture Capture
		{
			get; set;
		}

		/// <summary>
		/// Culture Provider
		/// </summary>
		public CultureInfo CultureProvider { get; set; }

		/// <summary>
		/// Default SQL query string
		/// </summary>
		private string DefaultSQLQuery = @"";

		/// <summary>
		/// Intializing default variables
		/// </summary>
		public GapServerProperties()
		{
			this.SQLQueryString = this.DefaultSQLQuery;
			this.Server = this.Server;
		}
	}
}
