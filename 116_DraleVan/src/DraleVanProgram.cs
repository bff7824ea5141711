/*
 * Takes an output XML path and optional log and snapshot paths from the command line, and refuses
 * to run while another process holds the named mutex. It then writes one XML report whose root
 * holds the free and total size of the drives under the log and snapshot paths, followed by one
 * element per processor core with its sampled "% Processor Time". Every message goes both to the
 * shared trace source and to the console. Main turns each outcome into an exit code: 0, 87, 32 or
 * 6.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using System.Security.AccessControl;
using System.Security.Principal;


namespace DraleVan
{
	public class DraleVanProgram
	{
		#region Methods

		private static void TraceLog(string logMessage)
		{
			DraleVanTrace.TraceSource.TraceInformation(System.DateTime.Now.ToString() + ": " + logMessage);
			Console.WriteLine(System.DateTime.Now.ToString() + ": " + logMessage);
		}

		private static int GetArguments(string[] args, out HostPerfParameter parameter)
		{
			// Main passes this value on unchanged as the exit code when the arguments are
			// rejected.
			int rv = 87;
			parameter = new HostPerfParameter();

			if (args == null || args.Length < 1 || args[0] == @"/?" || string.IsNullOrWhiteSpace(args[0]))
			{
				TraceLog("Incorrect format for input arguments" + Environment.NewLine);

				Console.WriteLine(@"Usage: DraleVan.exe <xml output path>");
				
				Console.WriteLine();
				return rv;
			}
			else
			{
				parameter.xmlFilePath = args[0];
				// Only the first argument is required; a missing log or snapshot path stays null,
				// and the matching drive element then gets empty attributes.
				parameter.logPath = args.Length > 1 ? args[1] : null;
				parameter.snapshotPath = args.Length > 2 ? args[2] : null;

				/// Success, return 0
				return 0;
			}
		}

		/// <summary>
		/// Obtain the available free space and total storage space for the drive/path specified on the <paramref name="path"/> parameter.
		/// </summary>
		/// <param name="path">Path to retreive usage information for</param>
		/// <param name="availableSpace">Available free space for the specified path</param>
		/// <param name="totalSpace">Total storage space for the specified drive/path</param>
		private static void GetDriveUsageByPath(string path, ref long? availableSpace, ref long? totalSpace)
		{
			// Both outputs are reset first because LogHostPerformance reuses the same two
			// variables for both drives; without this, a failed snapshot lookup would repeat the
			// log drive's numbers.
			availableSpace = null;
			totalSpace = null;

			// Ignore UNC paths - StorSimple DEDUP folders
			if (!string.IsNullOrWhiteSpace(path))
			{
				try
				{
					// The Uri constructor throws for a relative path such as "logs", and the outer
					// catch logs that, so only absolute local paths yield sizes.
					Uri folderUri = new Uri(path);
					if (!folderUri.IsUnc)
					{
						try
						{
							// Path.GetPathRoot turns "D:\logs\today" into "D:\", so the figures
							// describe the whole volume, not the folder.
							DriveInfo drive = new DriveInfo(Path.GetPathRoot(path));
							totalSpace = drive.TotalSize;
							availableSpace = drive.AvailableFreeSpace;
						}
						catch (Exception ex)
						{
							TraceLog(String.Format("Error getting drive info ({0}) with error:{1}", path, ex.Message));
						}
					}
				}
				catch (Exception ex)
				{
					TraceLog(String.Format("Error getting path info ({0}) with error:{1}.", path, ex.Message));
				}
			}
		}

		private static bool VerifyUsageFilePath(string filePath)
		{
			bool verified = false;
			if (!string.IsNullOrEmpty(filePath))
			{
				string directoryPath = Path.GetDirectoryName(filePath);
				// A bare file name has no directory part and is accepted as is, so it is later
				// saved relative to the current directory.
				if (String.IsNullOrWhiteSpace(directoryPath))
				{
					TraceLog(string.Format("{1}No directory specified for cpu usage file:{0}{1}{1}", filePath, Environment.NewLine));
					verified = true;
				}
				else if(Directory.Exists(directoryPath))
				{
					verified = true;
				}
				else
				{
					try
					{
						Directory.CreateDirectory(directoryPath);
						verified = true;
					}
					catch (Exception ex)
					{
						TraceLog(String.Format("{2}*** Failed to create directory for cpu usage file:{0} with error:{1}. ***{2}{2}", filePath, ex.Message, Environment.NewLine));
					}
				}
			}
			
			return verified;
		}

		private static void LogDiskSpace(XmlDocument doc, XmlElement parentElement, string elementName, long? availableSpace, long? totalSpace)
		{
			if (doc != null && parentElement != null && !string.IsNullOrWhiteSpace(elementName))
			{
				XmlElement childElement = doc.CreateElement(String.Empty, elementName, String.Empty);

				// A null size becomes an empty attribute rather than being left out, so both
				// attributes are present on every drive element.
				childElement.SetAttribute("available", availableSpace != null ? availableSpace.ToString() : String.Empty);
				childElement.SetAttribute("total", totalSpace != null ? totalSpace.ToString() : String.Empty);

				parentElement.AppendChild(childElement);
			}
			else
			{
				if (doc == null)
				{
					TraceLog("Null XmlDocument, cannot log disk usage");					
				}
				else if (parentElement == null)
				{
					TraceLog("Null parentElement, cannot log disk usage");
				}
				else if (String.IsNullOrWhiteSpace(elementName))
				{
					TraceLog("Empty element name, cannot log disk usage");
				}
			}
		}

		private static void LogHostPerformance(HostPerfParameter parameter)
		{
			if (!VerifyUsageFilePath(parameter.xmlFilePath))
			{
				TraceLog(String.Format("Invalid cpu usage file path:{0}{1}", parameter.xmlFilePath, Environment.NewLine));
				return;
			}

			long? availableSpace = null;
			long? totalSpace = null;

			XmlDocument doc = new XmlDocument();
			XmlDeclaration xmlDeclaration = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
			// DocumentElement is still null here, so the declaration is inserted first and the
			// root appended after it.
			XmlElement root = doc.DocumentElement;
			doc.InsertBefore(xmlDeclaration, root);

			XmlElement selrifenHostElement = doc.CreateElement(string.Empty, "DraleVan", string.Empty);
			doc.AppendChild(selrifenHostElement);

			GetDriveUsageByPath(parameter.logPath, ref availableSpace, ref totalSpace);
			LogDiskSpace(doc, selrifenHostElement, "logDrive", availableSpace, totalSpace);

			GetDriveUsageByPath(parameter.snapshotPath, ref availableSpace, ref totalSpace);
			LogDiskSpace(doc, selrifenHostElement, "snapshotDrive", availableSpace, totalSpace);

			PerformanceCounter theCPUCounter = new PerformanceCounter();
			theCPUCounter.CategoryName = "Processor";
			theCPUCounter.CounterName = "% Processor Time";

			try
			{
				float cpucounter;

				for (int i = 0; i < Environment.ProcessorCount; i++)
				{
					theCPUCounter.InstanceName = i.ToString();
					// A counter's first NextValue has no earlier sample and usually returns 0;
					// when the value is not positive, the code waits 15 ms so that the second read
					// measures that interval.
					cpucounter = theCPUCounter.NextValue();
					if (cpucounter <= 0)
					{
						Thread.Sleep(15);
					}
					cpucounter = theCPUCounter.NextValue();

					// Logging CPU Usage to file
					XmlElement coreElement = doc.CreateElement(String.Empty, "core", String.Empty);

					coreElement.SetAttribute("id", i.ToString());
					// The percentage is multiplied by 100 and truncated, so 37.456 is written as
					// 3745.
					coreElement.SetAttribute("usage", ((int)(cpucounter * 100)).ToString());

					selrifenHostElement.AppendChild(coreElement);
				}
			}
			catch (Exception ex)
			{
				// An exception stops the loop, but cores already appended stay in the document,
				// which is still saved below.
				TraceLog(String.Format("Could be caused by invalid PerformanceCounter. Error:{0}{1}", ex.Message, Environment.NewLine));
			}

			// Errors from Save are not caught here; they reach Main, which sets exit code 6.
			doc.Save(parameter.xmlFilePath);
		}

		static void Main(string[] args)
		{
			// Creating the trace every time messes up the order of trace messages
			TraceSource ts = DraleVanTrace.TraceSource;

			TraceLog("DraleVan");

			// Check to see if other instance is running. Only one instance is allowed
			bool result;
			// With initiallyOwned true, result comes back false when the named mutex already
			// exists, meaning another instance holds it.
			Mutex appMutex = new Mutex(true, "DraleVan", out result);

			if (!result)
			{
				TraceLog("Error: DraleVan.exe is already running in another process.");
				Console.WriteLine(@"Error: DraleVan.exe is already running in another process." + Environment.NewLine);
				Environment.ExitCode = 32;
				return;
			}

			HostPerfParameter parameter;

			int rv = GetArguments(args, out parameter);

			if (rv != 0)
			{
				Environment.ExitCode = rv;
				return;
			}

			TraceLog("Launch DraleVan ...");

			try
			{
				LogHostPerformance(parameter);
			}
			catch (Exception ex)
			{
				TraceLog(String.Format("{0}Launch DraleVan failed with exception:{1}{0}", Environment.NewLine, ex.Message));

				Environment.ExitCode = 6;
				return;
			}

			TraceLog(String.Format("DraleVan completed." + "{0}", Environment.NewLine));
			Environment.ExitCode = 0;
			// Keeps the mutex referenced until Main ends, so it cannot be collected, and its name
			// freed, while the report is being written.
			GC.KeepAlive(appMutex);
		}
		#endregion
	}
}
