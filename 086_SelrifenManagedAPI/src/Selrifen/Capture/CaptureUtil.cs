/*
 * Records tagged strings into a per-name SQLite file while capturing, and later replays them in
 * the same order during playback. Instances are cached by name, and the name also picks the
 * database file. The global and per-tag modes, the capture directory and the plugin version are
 * static settings. Set them before Get, because the constructor reads them once to decide whether
 * to delete and recreate the file, open it for reading, or open nothing. The serialize/deserialize
 * pairs turn objects into stored strings and back, using shared markers for null and for failed
 * serialization. Dispose commits, closes the connection, and throws if any serialization failed.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Selrifen.ManagedAPI;

namespace Selrifen.Capture
{
    public class CaptureUtil : IDisposable
    {
        /// <summary>
        /// Copy-on-write cache: readers use Volatile.Read without locking, and writers copy the
        /// dictionary under the lock and publish the new copy with Volatile.Write, so a reader
        /// never sees a dictionary while it is being changed.
        /// </summary>
        private static Dictionary<string, CaptureUtil> instances = new Dictionary<string, CaptureUtil>();

		private class Schema
		{
			/// <summary>
			/// Ordinals of the columns returned by the SELECT in CreateCommandToSelect (id, time,
			/// tag, data); they must keep that order.
			/// </summary>
			public enum Position { ID, TIME, TAG, DATA };

			public static readonly string dbExtension = "db";
			/// <summary>
			/// AUTOINCREMENT gives each row a larger id than the rows before it, and playback
			/// depends on that to read rows in write order. The data column is written and read as
			/// text through string parameters.
			/// </summary>
			public static readonly string CREATE_TABLE_STATEMENT = "CREATE TABLE IF NOT EXISTS captureData ( " +
				" id INTEGER PRIMARY KEY AUTOINCREMENT, " +
				" time TEXT, " +
				" tag TEXT, " +
				" data BLOB )";
		}

		enum Mode { Off, Capture, Playback }

        private string instanceName;

        /// <summary>
        /// Default mode for any tag that has no entry in modes.
        /// </summary>
        private static Mode allMode = Mode.Off;

        /// <summary>
        /// Per-tag overrides of allMode; written by Capture, Playback and their Off variants
        /// without any lock.
        /// </summary>
        private static Dictionary<string, Mode> modes = new Dictionary<string, Mode>();

        private SQLiteConnection DBConnection;

        private bool useGroupedTransactions;

        private SQLiteTransaction DBTransaction;

		private bool inTransaction;

        /// <summary>
        /// A grouped transaction is committed by the first write that happens more than this many
        /// seconds after it began.
        /// </summary>
        private static int SECONDS_TO_COMMIT_TRANSACTION = 10;

        private DateTime startedTransaction;

        private bool startedCapturing;

        private bool startedPlayback;

		private bool serializationFailure;

		/// <summary>
		/// Extra types handed to DataContractSerializer; they are applied only when the list is
		/// non-null and non-empty.
		/// </summary>
		public static List<Type> serializationSettingsKnownTypes = new List<Type>();

		private static string captureDirectory;

		private static string pluginName;

		private static string buildLabel;

        /// <summary>
        /// Tag of the header row that each instance writes before its first data row; playback
        /// requires it to be the first row read.
        /// </summary>
        private const string START_CAPTURE = "<start/>";

		/// <summary>
		/// Stored in place of a null object, and turned back into default(T) by every deserialize
		/// method except the JSON one.
		/// </summary>
		public const string SERIALIZED_NULL = "<null />";

		/// <summary>
		/// Prefix of the text stored when serialization fails; every deserialize method except the
		/// JSON one throws on data that starts with it.
		/// </summary>
		private const string SERIALIZATION_FAILED = "<SerializationFailed>";

		private const string SERIALIZATION_FAILED_END = "</SerializationFailed>";

        public static CaptureUtil Get()
        {
            return Get("capture");
        }

        /// <summary>
        /// Returns the instance for this name, creating it on first use. The name is also the
        /// database file name, so Get("capture") uses capture.db. The second lookup under the lock
        /// covers two threads that both missed the lock-free read.
        /// </summary>
        public static CaptureUtil Get(string name)
        {
			if (Volatile.Read(ref instances).TryGetValue(name, out var cached)) return cached;

			lock (typeof(CaptureUtil))
			{
				if (instances.ContainsKey(name)) return instances[name];
				CaptureUtil newInstance = new CaptureUtil(name, name);

				var updated = new Dictionary<string, CaptureUtil>(instances);
				updated[name] = newInstance;
				Volatile.Write(ref instances, updated);
				return newInstance;
			}
        }

        /// <summary>
        /// Construction throws ArgumentException unless SetPluginVersion ran first, because
        /// pluginName and buildLabel start out null.
        /// </summary>
        private CaptureUtil(string name, string dbName)
        {
			CheckPluginVersion(pluginName, buildLabel);

            instanceName = name;

			string captureFilePath = GetCaptureFilePath(dbName);

			// Recreate the cache file the very first time, if in capture mode and task is starting on a session of capturing data.
			Mode openMode = allMode;
			// With no global mode, any tag set to Capture wins over Playback. For example, modes
			// {a: Playback, b: Capture} opens in capture mode and deletes the existing file. With
			// every tag Off, no connection is opened, so later writes or reads throw from
			// CheckDBConnection.
			if (openMode == Mode.Off)
			{
				if (modes.ContainsValue(Mode.Capture)) openMode = Mode.Capture;
				else if (modes.ContainsValue(Mode.Playback)) openMode = Mode.Playback;
			}

			switch (openMode)
			{
				case Mode.Capture:
					{
						if (File.Exists(captureFilePath)) File.Delete(captureFilePath);

						OpenCaptureDBConnection(dbName);

						CreateSchema();

						break;
					}
				case Mode.Playback:
					{
						CheckCaptureFile(captureFilePath);

						OpenCaptureDBConnection(dbName);

						break;
					}
				default:
					break;
			}
        }

        /// <summary>
        /// Dispose(false) does nothing here, because all cleanup sits inside the disposing branch.
        /// </summary>
        ~CaptureUtil()
        {
            Dispose(false);
        }

        /// <summary>
        /// Changes the default for every tag without an override. It decides how databases are
        /// opened only for instances created afterwards, while Capturing and PlayingBack read it on
        /// each call.
        /// </summary>
        public static void CaptureAll()
        {
            allMode = Mode.Capture;
        }

        public static void PlaybackAll()
        {
            allMode = Mode.Playback;
        }

        public static void Capture(string tag)
        {
            modes[tag] = Mode.Capture;
        }

        /// <summary>
        /// CaptureOff and PlaybackOff both store Off, which hides the tag from allMode too: the tag
        /// then reads as neither capturing nor playing back.
        /// </summary>
        public static void CaptureOff(string tag)
        {
            modes[tag] = Mode.Off;
        }

        public static void Playback(string tag)
        {
            modes[tag] = Mode.Playback;
        }

        public static void PlaybackOff(string tag)
        {
            modes[tag] = Mode.Off;
        }

        /// <summary>
        /// A per-tag entry wins over allMode. With allMode Capture and modes {x: Off},
        /// Capturing("x") is false and Capturing("y") is true.
        /// </summary>
        public bool Capturing(string tag)
        {
            Mode mode = modes.ContainsKey(tag) ? modes[tag] : allMode;
            return mode == Mode.Capture;
        }

        public bool PlayingBack(string tag)
        {
            Mode mode = modes.ContainsKey(tag) ? modes[tag] : allMode;
            return mode == Mode.Playback;
        }

		/// <summary>
		/// When true, WriteCapture wraps writes in a transaction that it commits on a write after
		/// SECONDS_TO_COMMIT_TRANSACTION have passed, or when Commit or Dispose runs.
		/// </summary>
		public void GroupWritesInTransactions(bool b)
		{
			useGroupedTransactions = b;
		}

        /// <summary>
        /// The directory is read when an instance computes its file path, so it affects only
        /// instances created afterwards. A null or blank value makes paths relative to the working
        /// directory.
        /// </summary>
        public static void SetCaptureDirectory(string directory)
        {
            if (directory == null || directory.Trim() == "")
            {
                captureDirectory = null;
            }
            else
            {
                // Create directory if it doesn't exist.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // Check again. If it still doesn't exist, an exception will be thrown.
                CheckCaptureDirectory(directory);

                captureDirectory = directory;
            }
        }

        /// <summary>
        /// The DirectoryInfo constructor is used only for its argument checks on the path text; any
        /// exception is logged and rethrown.
        /// </summary>
        private static void CheckCaptureDirectory(string directory)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(directory);
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("CheckCaptureDirectory failure: invalid parameter directory {0}, exception : {1}", directory, ex.ToString()));
                throw ex;
            }

            if (!Directory.Exists(directory))
            {
                string ErrorMessage = string.Format("CheckCaptureDirectory failure: directory {0} doesn't exist.", directory);

                Logger.LogError(ErrorMessage);
                throw new DirectoryNotFoundException(ErrorMessage);
            }
        }

        private static void CheckCaptureFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                string ErrorMessage = string.Format("CheckCaptureFile failure: capture file {0} doesn't exist.", filePath);

                Logger.LogError(ErrorMessage);
                throw new FileNotFoundException(ErrorMessage);
            }
        }

        /// <summary>
        /// "capture" and "playback" set the global mode. Otherwise the text is split on '/', the
        /// first segment is dropped, and each remaining segment becomes a tag: "capture/a/b"
        /// captures a and b. Any text not starting with "capture" means playback, so "playback/x"
        /// plays back x. Null or blank input changes nothing.
        /// </summary>
        public static void SetCaptureFlag(string flag)
        {
            if (flag == null || flag.Trim() == "")
            {
                return;
            }

            flag = flag.Trim();
            if (flag == "capture")
            {
                CaptureAll();
            }
            else
            {
                if (flag == "playback")
                {
                    PlaybackAll();
                }
                else
                {
                    bool capture = flag.StartsWith("capture");

                    bool first = true;
                    foreach (string tag in flag.Split('/'))
                    {
                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            if (capture)
                            {
                                Capture(tag);
                            }
                            else
                            {
                                Playback(tag);
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Validation runs first, so invalid input throws and leaves the earlier values in place.
		/// </summary>
		public static void SetPluginVersion(string name, string label)
		{
			// Check value before setting internal variables
			CheckPluginVersion(name, label);

			pluginName = name;

			buildLabel = label;
		}

		private static void CheckPluginVersion(string pluginName, string buildLabel)
		{
			if (pluginName == null || pluginName.Trim() == "")
			{
				Logger.LogError("CheckPluginVersion failure: invalid parameter pluginName null or empty.");
				throw new ArgumentException("CheckPluginVersion failure: invalid parameter pluginName null or empty.");
			}

			if (buildLabel == null || buildLabel.Trim() == "")
			{
				Logger.LogError("CheckPluginVersion failure: invalid parameter buildLabel null or empty.");
				throw new ArgumentException("CheckPluginVersion failure: invalid parameter buildLabel null or empty.");
			}
		}

		/// <summary>
		/// Null becomes SERIALIZED_NULL. A SerializationException is logged and returned wrapped in
		/// the failure markers, and it sets serializationFailure so that Dispose throws later.
		/// Other exceptions propagate.
		/// </summary>
		public string SoapSerializeObject(object obj)
		{
			if (obj == null)
				return CaptureUtil.SERIALIZED_NULL;

			// Serialization will fail to the fail log if an object referenced in the chain is not serializable

			using (MemoryStream stream = new MemoryStream())
			{
				try
				{
					XmlSerializer serializer = new XmlSerializer(typeof(Object));
					serializer.Serialize(stream, obj);

					stream.Flush();
					// Rewinding is required because writing leaves the position at the end, where
					// the reader would find nothing.
					stream.Seek(0, SeekOrigin.Begin);
				}
				catch (System.Runtime.Serialization.SerializationException ex)
				{
					serializationFailure = true;
					Logger.LogError("Serialization failure happened during the capture");
					return CaptureUtil.SERIALIZATION_FAILED + ex.ToString() + CaptureUtil.SERIALIZATION_FAILED_END;
				}

				using (StreamReader reader = new StreamReader(stream))
				{
					return reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Reverses SoapSerializeObject: the null marker yields default(T) and the failure marker
		/// raises InvalidDataException before any XML parsing.
		/// </summary>
		public T SoapDeserializeObject<T>(string data)
		{
			if (data == CaptureUtil.SERIALIZED_NULL)
				return default;

			if (data.StartsWith(CaptureUtil.SERIALIZATION_FAILED))
				throw new InvalidDataException("Cannot deserialize an object that failed serialization: " + data);

			XmlSerializer serializer = new XmlSerializer(typeof(Object));

            using (TextReader reader = new StringReader(data))
            {

                var output = (T)serializer.Deserialize(reader);
                return output;
            }
            
		}

		public string DataContractSerializeObject(object obj)
		{
			if (obj == null)
				return CaptureUtil.SERIALIZED_NULL;

			// Serialization will fail to the fail log if an object referenced in the chain is not serializable

			DataContractSerializer serializer = new DataContractSerializer(obj.GetType(), getDataContractSerializerSettings());

			using (MemoryStream stream = new MemoryStream())
			{
				try
				{
					serializer.WriteObject(stream, obj);

					stream.Flush();
					stream.Seek(0, SeekOrigin.Begin);
				}
				catch (System.Runtime.Serialization.SerializationException ex)
				{
					serializationFailure = true;
					Logger.LogError("Serialization failure happened during the capture");
					return CaptureUtil.SERIALIZATION_FAILED + ex.ToString() + CaptureUtil.SERIALIZATION_FAILED_END;
				}

				StringBuilder output = new StringBuilder();
				using (StreamReader reader = new StreamReader(stream))
				{
                    int bufferSize = 100000;
                    int charRead;

                    char[] buffer = new char[bufferSize];

                    // Copies the stream in blocks of up to 100000 characters until the reader
                    // reaches the end.
                    while (!reader.EndOfStream)
                    {
                        charRead = reader.ReadBlock(buffer, 0, bufferSize);
                        if (charRead > 0)
                            output.Append(buffer, 0, charRead);
                    }
                }

				return output.ToString();
			}
		}
         
		/// <summary>
		/// Puts the text back into a byte stream through a StreamWriter so that
		/// DataContractSerializer can read it as a Stream.
		/// </summary>
		public T DataContractDeserializeObject<T>(string data)
		{
			if (data == CaptureUtil.SERIALIZED_NULL)
				return default;

			if (data.StartsWith(CaptureUtil.SERIALIZATION_FAILED))
				throw new InvalidDataException("Cannot deserialize an object that failed serialization: " + data);

			DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T), getDataContractSerializerSettings());

			using (MemoryStream stream = new MemoryStream())
			{
				using (StreamWriter writer = new StreamWriter(stream))
				{
                    writer.Write(data);
                    // StreamWriter buffers, so without Flush the stream could still be empty when
                    // it is rewound and read.
                    writer.Flush();
					stream.Seek(0, SeekOrigin.Begin);

					T t = (T)dataContractSerializer.ReadObject(stream);
					return t;
				}
			}
		}

		// Not thread safe.
		public static void SetSerializationSettingsKnownTypes(List<Type> knownTypes)
		{
			CaptureUtil.serializationSettingsKnownTypes = knownTypes;
		}

		/// <summary>
		/// A new settings object is built per call. PreserveObjectReferences keeps shared
		/// references and cycles intact across a round trip. With a null list the ?. check is
		/// false, so KnownTypes is left unset.
		/// </summary>
		public DataContractSerializerSettings getDataContractSerializerSettings()
		{
			DataContractSerializerSettings dataContractSerializerSettings = new DataContractSerializerSettings();

			dataContractSerializerSettings.PreserveObjectReferences = true;
			if (CaptureUtil.serializationSettingsKnownTypes?.Count > 0)
			{
				dataContractSerializerSettings.KnownTypes = CaptureUtil.serializationSettingsKnownTypes;
			}

			return dataContractSerializerSettings;
		}

		/// <summary>
		/// Uses the runtime type. An InvalidOperationException from Serialize becomes a
		/// failure-marker string, but unlike the SOAP and DataContract variants it does not set
		/// serializationFailure, so Dispose will not throw for it.
		/// </summary>
		public string XmlSerializeObject(object obj)
		{
			if (obj == null)
				return CaptureUtil.SERIALIZED_NULL;

			XmlSerializer serializer = new XmlSerializer(obj.GetType());
			using (TextWriter writer = new StringWriter())
			{
				try
				{
					serializer.Serialize(writer, obj);
				}
				catch (InvalidOperationException ex)
					{
					// SerializationFailed for object with nested collections or non-serializable properties
					return SERIALIZATION_FAILED + ex.ToString() + SERIALIZATION_FAILED_END;
				}
				return writer.ToString();
			}
		}

		public T XmlDeserializeObject<T>(string data)
		{
			if (data == CaptureUtil.SERIALIZED_NULL)
				return default;

			if (data.StartsWith(CaptureUtil.SERIALIZATION_FAILED))
				throw new InvalidDataException("Cannot deserialize an object that failed serialization: " + data);

			XmlSerializer serializer = new XmlSerializer(typeof(T));
			using (TextReader reader = new StringReader(data)) 
			{
				return (T)serializer.Deserialize(reader);
			}
		}

		/// <summary>
		/// Uses no null or failure markers; Json.NET output is returned as is, and a null object
		/// becomes the JSON text null.
		/// </summary>
		public string JsonSerializeObject(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		public T JsonDeserializeObject<T>(string data)
		{
			return JsonConvert.DeserializeObject<T>(data);
		}

        /// <summary>
        /// Reads rows in id order after lastId. The first row must be the START_CAPTURE header.
        /// After that, the first row with targetTag is returned, rows of tags not in playback mode
        /// are skipped, and a row of another tag that is in playback mode throws. Example: rows 1
        /// header, 2 "log" (not playing back), 3 "net": ReadPlayback("net") consumes 1, skips 2 and
        /// returns 3's data.
        /// </summary>
        public string ReadPlayback(string targetTag)
        {
            // Ok, crude, but should work.
            while (true)
            {
                long id;
                string time;
                string tag;
                string data;

                // Running past the last row throws NoMoreRecordsToPlaybackException rather than
                // returning a sentinel.
                if (!ReadPlaybackFromDB(lastId, out id, out time, out tag, out data))
                {
                    throw new NoMoreRecordsToPlaybackException("No more results playing back " + targetTag);
                }

                if (!startedPlayback)
                {
                    if (tag == START_CAPTURE)
                    {
                        startedPlayback = true;
                        lastId = id;
                    }
                    else
                    {
                        throw new ApplicationException("Missing start of capture; found " + tag);
                    }
                }
                else
                {
                    if (tag == targetTag)
                    {
                        Logger.LogDebug("Playing back ", time, tag, id);
                        lastId = id;
                        return data;
                    }
                    else
                    {
                        if (PlayingBack(tag))
                        {
                            Logger.LogError("Playback error, out of sequence data ", time, tag, id);
                            // lastId is not advanced here, so the out-of-sequence row stays next
                            // in line for a later call.
                            throw new ApplicationException("Playback error, out of sequence data");
                        }
                        else
                        {
                            lastId = id;
                            Logger.LogInfo("Skipping playback" + time, tag, id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Id of the last row consumed by playback; starting at long.MinValue makes the first query
        /// return the lowest id.
        /// </summary>
        private long lastId = long.MinValue;
        /// <summary>
        /// With grouping, the first write opens a transaction. The header row, holding the plugin
        /// name and build label, is written once per instance before the first data row. Example
        /// with grouping: writes at 0 s, 4 s and 11 s are committed by the third write; a write at
        /// 12 s starts a new transaction. A quiet period leaves writes uncommitted until the next
        /// write, Commit or Dispose.
        /// </summary>
        public void WriteCapture(string tag, string data)
        {
			if (useGroupedTransactions && !inTransaction)
			{
                inTransaction = true;
				startedTransaction = System.DateTime.Now;
				CheckDBConnection();
				DBTransaction = DBConnection.BeginTransaction();
			}

			if (!startedCapturing)
            {           
				// Add a capture header to the database indicating the capture start
				string metaBuildLabel = string.Format("{0} plugin, build: {1}", pluginName, buildLabel);
				WriteCaptureToDB(System.DateTime.Now, START_CAPTURE, metaBuildLabel);
				startedCapturing = true;
            }

			WriteCaptureToDB(DateTime.Now, tag, data);

			TimeSpan commit_to_db_transaction_timeout = new TimeSpan(0, 0, CaptureUtil.SECONDS_TO_COMMIT_TRANSACTION);
			if (useGroupedTransactions &&
				commit_to_db_transaction_timeout < System.DateTime.Now - startedTransaction)
			{
				Commit();
				inTransaction = false;
			}
		}


        /// <summary>
        /// Removing the instance from the cache means the next Get with this name builds a new
        /// instance; in capture mode that deletes the file and starts again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Order matters: the cache entry goes first, pending writes are committed before the
        /// connection closes, and the serialization error is raised only after both.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // remove the instance from the known instances
                if (!String.IsNullOrWhiteSpace(instanceName))
                {
                    lock (typeof(CaptureUtil))
                    {
                        var updated = new Dictionary<string, CaptureUtil>(instances);
                        updated.Remove(instanceName);
                        Volatile.Write(ref instances, updated);
                    }
                }

                Commit();

                // Get ready to close the cache connection
                lock (this)
                {
                    if (DBConnection is not null && DBConnection.State == System.Data.ConnectionState.Open)
                    {
                        DBConnection.Close();
                        DBConnection.Dispose();
                    }
                    DBConnection = null;
                }

				// Throw exception after the database has been committed and database connection closed
				if (serializationFailure)
					throw new ApplicationException("Serialization error happened during the capture");


            }
        }

		/// <summary>
		/// No-op outside a transaction. Clearing inTransaction lets the next grouped write open a
		/// fresh transaction.
		/// </summary>
		public void Commit()
		{
			// don't commit if not in a transaction
			if (inTransaction)
			{
				// close the transaction - writes to database
				if (DBTransaction is not null)
				{
					DBTransaction.Commit();
					DBTransaction.Dispose();
					DBTransaction = null;
				}
				inTransaction = false;
			}
		}

		/// <summary>
		/// FailIfMissing=False lets SQLite create the file when it does not exist.
		/// </summary>
		private string GetConnectionString(string dbName)
		{
			DbConnectionStringBuilder connectionStringBuilder = new SQLiteConnectionStringBuilder() as DbConnectionStringBuilder;

			string captureFilePath = GetCaptureFilePath(dbName);
			// Collapses every pair of backslashes into one, so dir\\capture.db becomes
			// dir\capture.db.
			captureFilePath = captureFilePath.Replace(@"\\", @"\");
			connectionStringBuilder.Add("Data Source", captureFilePath);
			connectionStringBuilder.Add("FailIfMissing", "False");

			return connectionStringBuilder.ConnectionString;
		}

		/// <summary>
		/// Builds dbName plus ".db", placed under captureDirectory when one is set, otherwise
		/// relative to the working directory.
		/// </summary>
		private string GetCaptureFilePath(string dbName)
		{
			string filePath;

			if (captureDirectory != null)
				filePath = Path.Combine(captureDirectory, dbName + "." + Schema.dbExtension);
			else
				filePath = dbName + "." + Schema.dbExtension;

			return filePath;
		}

		/// <summary>
		/// The connection is null after Dispose, and also when the instance was created with every
		/// mode Off.
		/// </summary>
		private void CheckDBConnection()
		{
			  if (DBConnection is null)
				throw new ApplicationException("Capture database was already closed probably called Dispose more than once.");
		}

		private void OpenCaptureDBConnection(string dbName)
        {
			DBConnection = new SQLiteConnection(GetConnectionString(dbName));
			DBConnection.Open();
        }

        private void CreateSchema()
        {
			CheckDBConnection();

			using (SQLiteCommand command = DBConnection.CreateCommand())
			{
				command.CommandText = Schema.CREATE_TABLE_STATEMENT;
				command.ExecuteNonQuery();
			}
        }

        /// <summary>
        /// Values are bound as parameters, so tag and data text is never parsed as SQL. The caller
        /// owns and disposes the returned command.
        /// </summary>
        private SQLiteCommand CreateCommandToInsert(string time, string tag, string blob)
        {
			CheckDBConnection();

			SQLiteCommand SQLiteCommandToInsert = DBConnection.CreateCommand();

			string sql = "INSERT INTO captureData (time, tag, data) VALUES(@time,@tag,@data)";
			SQLiteCommandToInsert.CommandText = sql;
			SQLiteCommandToInsert.Parameters.Add(new SQLiteParameter("@time", time));
			SQLiteCommandToInsert.Parameters.Add(new SQLiteParameter("@tag", tag));
			SQLiteCommandToInsert.Parameters.Add(new SQLiteParameter("@data", blob));

            return SQLiteCommandToInsert;
        }

        private void WriteCaptureToDB(DateTime time, string tag, string data)
        {
			// Time is stored as UTC in the "u" pattern, a sortable text ending in Z.
			string timeString = time.ToUniversalTime().ToString("u");

			using (SQLiteCommand command = CreateCommandToInsert(timeString, tag, data))
			{
				command.ExecuteNonQuery();
			}
        }

		/// <summary>
		/// Selects at most one row: the row with the smallest id strictly greater than lastId.
		/// </summary>
		private SQLiteCommand CreateCommandToSelect(long lastId)
        {
			CheckDBConnection();

			SQLiteCommand SQLiteCommandToSelect = DBConnection.CreateCommand();
			
			string sql = "SELECT id, time, tag, data FROM captureData WHERE id > @id ORDER BY id asc LIMIT 1";
			SQLiteCommandToSelect.CommandText = sql;
			SQLiteCommandToSelect.Parameters.Add(new SQLiteParameter("@id", lastId));

			return SQLiteCommandToSelect;
        }

		/// <summary>
		/// Returns false, with zero and empty strings in the out values, when no later row exists.
		/// </summary>
		private bool ReadPlaybackFromDB(long lastId, out long id, out string time, out string tag, out string data)
        {
			using (SQLiteCommand command = CreateCommandToSelect(lastId))
			{
				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					if (!reader.HasRows)
					{
						id = 0;
						time = "";
						tag = "";
						data = "";

						return false;
					}

					// Reader only has one row
					reader.Read();
					// Columns are read by the Position ordinals, which match the SELECT column
					// order; the data column is read back as a string.
					id = reader.GetInt64((int)CaptureUtil.Schema.Position.ID);
					time = reader.GetString((int)CaptureUtil.Schema.Position.TIME);
					tag = reader.GetString((int)CaptureUtil.Schema.Position.TAG);
					data = reader.GetString((int)CaptureUtil.Schema.Position.DATA);

					return true;
				}
			}
        }
    }
}
