namespace Gap
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.IO;
	using GAP;
	using Selrifen.ManagedAPI;
	using Selrifen.ManagedAPI.Extensions;
	using Gap.Dto;
	using Gap.ProductManager.Utils;

	/// <summary>
	/// Gap CSV file system access object
	/// </summary>
	public class GapCSV_FS : GapFileUtils, IGapPlugin
	{
		/// <summary>
		/// Gap plugin properties
		/// </summary>
		public GapServerProperties Properties { get; set; }

		/// <summary>
		/// Data from server source
		/// </summary>
		public List<BackupDataGapDto> DataLoaded { get; set; }

		/// <summary>
		/// Product description
		/// </summary>
		public string ProductDescription { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public GapCSV_FS(GapServerProperties properties, string productDescription)
		{
			Properties = properties;
			ProductDescription = productDescription;
			
			//update separator
			Separator = char.Parse(properties.Separator.GetDescription());
		}

		/// <summary>
		/// Test connection for File System
		/// </summary>
		public void TestConnection()
		{
			Logger.LogDomInfo(string.Format("Testing connection {0}... ", ProductDescription));

			try
			{
				string msgValidation = "";
				if (this.ValidateServerProperties(ref msgValidation, true))
				{
					if (!string.IsNullOrEmpty(Properties.UserName) || !string.IsNullOrEmpty(Properties.UserName))
					{
						var imp = new Impersonation(Properties.UserName, Properties.Password, true, () =>
						{
							Exist();
						});
					}
					else
					{
						Exist();
					}
				}
				else
				{
					var errorMsg = string.Format("Server properties: {0}", msgValidation);
					Logger.LogError(errorMsg);
					throw new Exception(errorMsg);	
				}
			}
			catch (Exception exc)
			{
				var errorMsg = string.Format("{0}: Failed to open connection. {1}", ProductDescription, exc.Message);
				Logger.LogError(errorMsg);
				throw new TestConnectionException(errorMsg);
			}
		}
		
		/// <summary>
		/// Validate Server Properties.
		/// </summary>
		/// <returns>true = valid - false = error on properties</returns>
		public bool ValidateServerProperties(ref string error, bool isTestConn)
		{
			//Then if user name is empty and just pass
			if (!string.IsNullOrEmpty(Properties.UserName) && string.IsNullOrEmpty(Properties.Password))
			{
				error = string.Format("You must provide the {0}.", "password");
				return false;
			}

			if (string.IsNullOrEmpty(Properties.FilePath))
			{
				error = string.Format("You must provide the {0}.", "file path.");
				return false;
			}

            if (Path.GetExtension(Properties.FilePath).ToLowerInvariant() != ".csv")
			{
				error = string.Format("A file with a CSV extension is expected: {0}", Properties.FilePath);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Extract info from File
		/// </summary>
		public void Extract()
		{
			Logger.LogDomInfo(string.Format("Extracting data from {0}... ", ProductDescription));

			try
			{
				string msgValidation = "";
				if (this.ValidateServerProperties(ref msgValidation, false))
				{
					//----------------------------------------------
					// Impersonate the provided credentials, then open the GAP log.
					// We need to test inside the Impersonation delegate, because the
					// credentials supplied in the properties tells who needs to get impersonated.
					if (!string.IsNullOrEmpty(Properties.UserName) || !string.IsNullOrEmpty(Properties.UserName))
					{
						var imp = new Impersonation(Properties.UserName, Properties.Password, true, () =>
						{
							ReadFile();
						});
					}
					else
					{
						ReadFile();
					}
				}
				else
				{
					var errorMsg = string.Format("Server properties: {0}", msgValidation);
					Logger.LogError(errorMsg);
					throw new Exception(errorMsg);
				}
			}
			catch (Exception exc)
			{
				var errorMsg = string.Format("{0}: Failed extracting data. {1}", ProductDescription, exc.Message);
				Logger.LogError(errorMsg);
				throw new CollectBackupException(errorMsg);
			}
		}

		private void Exist()
		{
			//If file does not exits. End program here
			if (!File.Exists(Properties.FilePath))
			{
				throw new Exception(string.Format("File does not exist. {0}", Properties.FilePath));
			}
		}

		/// <summary>
		/// Read a csv file from a folder
		/// </summary>
		private void ReadFile()
		{
			//If file does not exits. End program here
			if (!File.Exists(Properties.FilePath))
			{
				throw new Exception(string.Format("File does not exist. {0}", Properties.FilePath));
			}

			//open file
			var sr = new StreamReader(Properties.FilePath);
			DataLoaded = ReadDataFile(sr, Properties);
			sr.Dispose();
		}
	}
}
