/*
 * Builds a database connection from the form's fields, opens it, runs the typed SQL and shows the
 * rows in a list view, optionally repeating this to time each stage. The test button handler
 * drives the flow: ValidInput parses the fields into fields of the form, GetIDbConnection picks a
 * connection kind from the combo, GetConnectionString and GetDbConnection build the connection,
 * and GetDbAapter picks an ODBC or SQL adapter to fill a DataTable. Elapsed times build up in the
 * perf fields until ClearStatus resets them. HidePassword masks the connection string so the menu
 * can show the last one used.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;

namespace TestDbConnection
{
    public partial class TestConnection 
        : System.Windows.Forms.Form
    {
        #region performance variables

        /// <summary>
        /// Running totals and counts per timed stage; ClearStatus zeroes them, so each summary
        /// covers one button press or one run since the last clear.
        /// </summary>
        TimeSpan _perfGetIdbConnectionTime;
        int _perfGetIdbConnectionCount;

        TimeSpan _perfOpenConnectionTime;
        int _perfOpenConnectionCount;

        TimeSpan _perfGetAndFillTime;
        int _perfGetAndFillCount;

        #endregion

        /// <summary>
        /// Timeout used when the timeout box is empty or not positive.
        /// </summary>
        const int defaultTimeout = 10;
        /// <summary>
        /// Both keys are lower case because HidePassword searches a lower-cased copy of the
        /// connection string.
        /// </summary>
        private readonly string shortPasswordKey = "pwd=";
        private readonly string longPasswordKey = "password=";
        /// <summary>
        /// Set by ValidInput and copied into ConnectionProperties.ConnectionTimeout on each
        /// iteration.
        /// </summary>
        private int timeout = defaultTimeout;
        int? portNumber; // This allows it to be null if NULL or not set
        /// <summary>
        /// Null when the loop count box is empty; ValidInput only leaves a positive value or null
        /// when it returns true.
        /// </summary>
        int?  _loopCount;
        /// <summary>
        /// Holds the port text cleared when the native type is chosen, so it can be put back when
        /// another type is picked.
        /// </summary>
        string previousPortNumber = String.Empty;
        /// <summary>
        /// Updated on every iteration before the connection is opened, so the menu can show the
        /// string even after a failed open.
        /// </summary>
        string lastConnectionStringWithoutPassword = String.Empty;

        #region ConnectionSelection

        /// <summary>
        /// The order matters: connectionCombo_SelectedIndexChanged and IsOdbcConnection index into
        /// this array by the combo's SelectedIndex, and index 2 is the fallback selection.
        /// </summary>
        private ConnectionSelection[] AvailableSelections = new ConnectionSelection[]
            {
                new ConnectionSelection() { DisplayName = "SQL (Native connection)", SelectedValue = ConnectionType.SqlNative  },
                new ConnectionSelection() { DisplayName = "SQL (ODBC connection)", SelectedValue = ConnectionType.SqlOdbc  },
                new ConnectionSelection() { DisplayName = "Active Directory Password", SelectedValue = ConnectionType.AzureActiveDirectoryPassword  },
                new ConnectionSelection() { DisplayName = "SQL Anywhere 17 (ODBC connection)", SelectedValue = ConnectionType.SqlAnywhere  }
            };

        #endregion
        private System.Windows.Forms.CheckBox ckbUsesWindowsAuth;
        private System.Windows.Forms.GroupBox loginGroup;
        private System.Windows.Forms.TextBox passwordText;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox userNameText;
        private System.Windows.Forms.TextBox sqlText;
        private System.Windows.Forms.Button TestConnectionButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox authGroup;
        private System.Windows.Forms.GroupBox propertiesGroup;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox timeoutText;
        private System.Windows.Forms.TextBox portNumberText;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label dabaseLabel;
        private System.Windows.Forms.Label serverNameLabel;
        private System.Windows.Forms.TextBox dbNameText;
        private System.Windows.Forms.TextBox serverNameText;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListView resultView;
        private System.Windows.Forms.TextBox statusText;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox connectionCombo;
        private System.Windows.Forms.TextBox hostNameText;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label DataSourceLabel;
        private System.Windows.Forms.MenuStrip appMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem showConnectionStringToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectionStringToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearMessageToolStripMenuItem;
        
        private System.Windows.Forms.CheckBox ckbLoopPerfTest;
        private System.Windows.Forms.TextBox textLoopCount;
        private System.Windows.Forms.Label label6;
        private System.ComponentModel.IContainer components;

        public TestConnection()
        {
            // Windows Form Designer 
            this.InitializeComponent();

            // The array is bound as the data source, with DisplayMember and ValueMember set, so
            // SelectedValue yields a ConnectionType and GetIDbConnection can cast it.
            connectionCombo.DataSource = AvailableSelections;
            connectionCombo.DisplayMember = "DisplayName";
            connectionCombo.ValueMember = "SelectedValue";

            // Native SQL is chosen as the start selection, which runs the selection handler and
            // clears and disables the port box.
            this.connectionCombo.SelectedValue = ConnectionType.SqlNative;
        }

        private void TestDBConnection_Load(object sender, System.EventArgs e)
        {
            this.EnableDisableLoginGroup();
        }

        private void ckbUsesWindowsAuth_CheckedChanged(object sender, System.EventArgs e)
        {
            this.EnableDisableLoginGroup();
        }

        /// <summary>
        /// The login box is enabled only when Windows authentication is unchecked; the handler
        /// calls this on load and on each checkbox change.
        /// </summary>
        private void EnableDisableLoginGroup()
        {
            loginGroup.Enabled = !ckbUsesWindowsAuth.Checked;
        }

        /// <summary>
        /// Creates a fresh connection-kind object for the combo's current type; the timing covers
        /// only this construction, not any network work.
        /// </summary>
        private IDbConnection GetIDbConnection()
        {
            IDbConnection idbConnection;
            DateTime perfStartTime = DateTime.Now;

            switch ((ConnectionType)connectionCombo.SelectedValue)
            {
                case ConnectionType.SqlAnywhere:
                    idbConnection = new SqlAnywhereOdbcConnection(null);
                    break;
                
                case ConnectionType.AzureActiveDirectoryPassword:
                    idbConnection = new SqlAzureAADPasswordConnection();
                    break;
                
                case ConnectionType.SqlOdbc:
                    idbConnection = new SqlOdbcConnection(null);
                    break;
                
                // Any value not listed above falls through to the native SQL connection.
                case ConnectionType.SqlNative:    
                default:
                    idbConnection = new SqlNativeConnection();
                    break;
            }

            DateTime perfEndTime = DateTime.Now;
            TimeSpan ts = perfEndTime.Subtract(perfStartTime);
            _perfGetIdbConnectionCount++;
            _perfGetIdbConnectionTime += ts;

            return idbConnection;
        }

        /// <summary>
        /// Returns null when no connection object is given; otherwise the connection object turns
        /// the properties into its own string format.
        /// </summary>
        private string GetConnectionString(IDbConnection idbConnection, ConnectionProperties connectionProperties)
        {
            if (idbConnection != null)
            {
                return idbConnection.GetConnectionString(connectionProperties);
            }

            return null;
        }

        /// <summary>
        /// Builds the string from the properties and then the connection in one call; the test
        /// handler uses the string overload instead so it can keep the string for masking.
        /// </summary>
        private TestDBConnection GetDbConnection(IDbConnection idbConnection, ConnectionProperties connectionProperties)
        {
            if (idbConnection != null)
            {
                return idbConnection.GetDBConnection(GetConnectionString(idbConnection, connectionProperties));
            }

            return null;
        }

        private TestDBConnection GetDbConnection(IDbConnection idbConnection, string connectionString)
        {
            if (idbConnection != null)
            {
                return idbConnection.GetDBConnection(connectionString);
            }

            return null;
        }
        
        /// <summary>
        /// Reads the type by SelectedIndex from AvailableSelections, which only lines up because
        /// that array is the combo's data source.
        /// </summary>
        private bool IsOdbcConnection
        {
            get
            {
                var connectionType = AvailableSelections[connectionCombo.SelectedIndex].SelectedValue;

                switch (connectionType)
                {
                    case ConnectionType.SqlOdbc:
                    case ConnectionType.SqlAnywhere:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// The cast must match the concrete connection: ODBC and SQL Anywhere give OdbcConnection,
        /// native and Active Directory give SqlConnection. Returns null if the connection is
        /// missing or not valid.
        /// </summary>
        private TestDBAdapter GetDbAapter(TestDBConnection dbConnection, string sqlQuery)
        {
            if (dbConnection != null && dbConnection.IsValid())
            {
                if (IsOdbcConnection)
                {
                    return TestOdbcAdapter.GetAdapter((OdbcConnection)dbConnection.Connection, sqlQuery);
                }
                else
                {
                    return TestSqlAdapter.GetAdapter((SqlConnection)dbConnection.Connection, sqlQuery);
                }
            }
            return null;
        }

        /// <summary>
        /// Empties the status box and zeroes every perf counter, so the totals printed later start
        /// from this call.
        /// </summary>
        private void ClearStatus()
        {
            statusText.Text = string.Empty;
            statusText.ScrollToCaret();

            _perfGetIdbConnectionTime = new TimeSpan(0);
            _perfGetIdbConnectionCount = 0;

            _perfOpenConnectionTime = new TimeSpan(0);
            _perfOpenConnectionCount = 0;

            _perfGetAndFillTime = new TimeSpan(0);
            _perfGetAndFillCount = 0;
        }

        /// <summary>
        /// Each non-empty message goes on its own line, stamped like "14:05:09 123: message"; a
        /// null or empty message adds nothing but still calls ScrollToCaret.
        /// </summary>
        private void AppendStatus(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                if (statusText.Text.Length > 0)
                {
                    statusText.Text += Environment.NewLine;
                }

                statusText.Text += string.Format("{0:H:mm:ss fff}: {1}", DateTime.Now, message);
            }

            statusText.ScrollToCaret();
        }

        /// <summary>
        /// Placeholder 3 is the counter name. Example: 500 ms over 25 runs prints "total time 500
        /// ms, 25 runs, avg time 20 ms". Callers only call this when count is above zero.
        /// </summary>
        private void AppendPerfStatus(string counter, TimeSpan time, int count)
        {
            AppendStatus(string.Format("{3} total time {0} ms, {1} runs, avg time {2} ms",
                time.TotalMilliseconds,
                count,
                time.TotalMilliseconds / count,
                counter));
        }

        /// <summary>
        /// Every check runs even after one fails, so all errors are reported at once; the fields
        /// parsed here are read by the test handler only when this returns true.
        /// </summary>
        private bool ValidInput()
        {
            bool valid = true;

            if (string.IsNullOrEmpty(serverNameText.Text))
            {
                AppendStatus(string.Format("ERROR: Please enter non-empty server name."));
                valid = false;
            }

            if (string.IsNullOrEmpty(dbNameText.Text))
            {
                AppendStatus(string.Format("ERROR: Please enter non-empty database name."));
                valid = false;
            }

            // An empty port means no port (null); text that is not an integer makes the input
            // invalid.
            int p;
            if (string.IsNullOrEmpty(portNumberText.Text))
            {
                portNumber = null;
            }
            else if (Int32.TryParse(portNumberText.Text, out p))
            {
                portNumber = p;
            }
            else
            {
                AppendStatus(string.Format("ERROR: Please enter valid port number: {0}", portNumberText.Text));
                valid = false;
            }
            
            if (string.IsNullOrEmpty(textLoopCount.Text))
            {
                _loopCount = null;
            }
            else
            {
                // Starting from -1 means text that does not parse, such as "abc", fails the
                // positive check below, as do "0" and "-3".
                _loopCount = -1;
                if (Int32.TryParse(textLoopCount.Text, out p))
                {
                    _loopCount = p;
                }

                if (_loopCount <= 0)
                {
                    AppendStatus(string.Format("ERROR: Loop count must be a positive integer: {0}", textLoopCount.Text));
                    valid = false;
                }
            }

            int t;
            // An empty timeout is filled back in with the default, in the box as well as the
            // field.
            if (string.IsNullOrEmpty(timeoutText.Text))
            {
                timeoutText.Text = defaultTimeout.ToString();
                timeout = defaultTimeout;
            }
            else if (Int32.TryParse(timeoutText.Text, out t))
            {
                // Zero or negative values still pass validation; they fall back to the default and
                // only log a notice.
                if (t > 0)
                {
                    timeout = t;
                }
                else
                {
                    timeout = defaultTimeout;
                    AppendStatus(string.Format("Invalid timeout value entered ({1}). Using 10 minutes as default: {0}", Environment.NewLine, timeoutText.Text));
                }
            }
            else
            {
                valid = false;
                AppendStatus(string.Format("Please enter valid timeout value: {1}{0}.", Environment.NewLine, timeoutText.Text));
            }

            return valid;
        }

        /// <summary>
        /// Clear removes the old columns as well as the rows, so each call rebuilds the view; a
        /// null table or one with no columns leaves it empty.
        /// </summary>
        private void PopulateResult(DataTable dt)
        {
            resultView.Clear();
            resultView.View = View.Details;

            if ((dt != null) && (dt.Columns.Count > 0))
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    resultView.Columns.Add(dt.Columns[i].ToString());
                }

                foreach (DataRow dr in dt.Rows)
                {
                    // The first column becomes the item text and each further column a sub-item,
                    // matching the column headers added above.
                    ListViewItem item1 = new ListViewItem((dr[0].ToString()));
                    for (int i = 1; i < dt.Columns.Count; i++)
                    {
                        item1.SubItems.Add(dr[i].ToString());
                    }

                    resultView.Items.Add(item1);
                }
            }
        }

        /// <summary>
        /// Validates, then runs the connect-open-query cycle once, or the loop count times when
        /// loop mode is checked, and prints the per-stage timing summary at the end.
        /// </summary>
        private void TestConnectionButton_Click(object sender, System.EventArgs e)
        {
            ClearStatus();

            if (ValidInput())
            {
                bool runLoop = ckbLoopPerfTest.Checked;
                int i = 0;

                // If loop mode is checked but the loop box was empty, count stays null; i < null
                // is false, so no iteration runs.
                int? count = _loopCount;
                if (!runLoop)
                {
                    count = 1;
                }

                AppendStatus(string.Format("Test Connection running for {0} loops...", count));

                while (i < count)
                {
                    // A new connection object is made on each iteration, so construction time is
                    // counted once per loop; this call sits outside the try block.
                    IDbConnection idbConnection = this.GetIDbConnection();

                    TestDBConnection dbConnection = null;
                    TestDBAdapter dbAdapter = null;

                    try
                    {
                        ConnectionProperties connectionProperties = new ConnectionProperties()
                        {
                            Server = this.serverNameText.Text,
                            PortNumber = portNumber,
                            Database = this.dbNameText.Text,
                            UserName = this.userNameText.Text,
                            Password = this.passwordText.Text,
                            ConnectionTimeout = timeout,
                            HostName = this.hostNameText.Text,
                            winAuth = ckbUsesWindowsAuth.Checked,
                            connectionType = idbConnection.GetConnectionType()
                        };

                        string connectionString = this.GetConnectionString(idbConnection, connectionProperties);

                        dbConnection = this.GetDbConnection(idbConnection, connectionString);
                        // Masked before opening, so the menu shows this string even if the open
                        // fails below.
                        lastConnectionStringWithoutPassword = this.HidePassword(connectionString);
                       
                        if ((dbConnection != null) && dbConnection.IsValid())
                        {
                            DateTime perfStartTime = DateTime.Now;
                            dbConnection.Open();
                            DateTime perfEndTime = DateTime.Now;
                            TimeSpan ts = perfEndTime.Subtract(perfStartTime);
                            _perfOpenConnectionTime += ts;
                            _perfOpenConnectionCount++;

                            // The adapter creation and the Fill are timed together as the
                            // GetAndFill stage.
                            perfStartTime = DateTime.Now;
                            dbAdapter = this.GetDbAapter(dbConnection, sqlText.Text);
                            DataTable dt = new DataTable();
                            dbAdapter.Fill(dt);
                            perfEndTime = DateTime.Now;
                            ts = perfEndTime.Subtract(perfStartTime);
                            _perfGetAndFillTime += ts;
                            _perfGetAndFillCount++;

                            // Only the last iteration fills the list view, so a 25-loop run
                            // rebuilds it once, with the data of run 25.
                            if (i == (count - 1))
                            {
                                PopulateResult(dt);
                            }
                        }
                        else
                        {
                            AppendStatus(string.Format("Failed to create SQL connection with: {1}{0}", Environment.NewLine, lastConnectionStringWithoutPassword));
                        }
                    }
                    catch (Exception exp)
                    {
                        AppendStatus(string.Format("Error: {1}{0}", Environment.NewLine, exp.Message));
                    }
                    finally
                    {
                        if (dbAdapter != null)
                        {
                            dbAdapter.Dispose();
                        }

                        if (dbConnection != null && dbConnection.IsValid() && dbConnection.State == ConnectionState.Open)
                        {
                            dbConnection.Close();
                        }
                    }

                    i += 1;
                }
            }

            // Reached even when validation fails; the perf counters are then zero, so no summary
            // lines print.
            AppendStatus("Test Connection Run complete");

            if (_perfGetIdbConnectionCount > 0)
            {
                AppendPerfStatus("GetIdbConnection", _perfGetIdbConnectionTime, _perfGetIdbConnectionCount);
            }

            if (_perfOpenConnectionCount > 0)
            {
                AppendPerfStatus("OpenConnection", _perfOpenConnectionTime, _perfOpenConnectionCount);
            }

            if (_perfGetAndFillCount > 0)
            {
                AppendPerfStatus("GetAndFill", _perfGetAndFillTime, _perfGetAndFillCount);
            }
        }

        /// <summary>
        /// Sets which inputs are enabled for the chosen type and moves the port text in and out of
        /// previousPortNumber.
        /// </summary>
        private void connectionCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With no selection, index 2, the Active Directory Password entry, is chosen so the
            // lookup below has a valid index.
            if (connectionCombo.SelectedIndex == -1)
            {
                connectionCombo.SelectedIndex = 2;
            }

            var connectionType = AvailableSelections[connectionCombo.SelectedIndex].SelectedValue;
            bool conn = false;

            // Restoring before the switch brings a port back when leaving native. Example: port
            // "2638" under ODBC; choosing native stores it and clears the box; choosing SQL
            // Anywhere then finds the box empty and puts "2638" back.
            if (String.IsNullOrEmpty(portNumberText.Text))
            {
                portNumberText.Text = previousPortNumber;
            }

            // Windows authentication is enabled again by default; only the Active Directory case
            // turns it off.
            ckbUsesWindowsAuth.Enabled = true;

            switch (connectionType)
            {
                case ConnectionType.SqlAnywhere:
                    portNumberText.Enabled = true;
                    conn = true;
                    ckbUsesWindowsAuth.Checked = false;
                    break;

                case ConnectionType.SqlNative:
                default:
                    // SQL Native connection string builder doesn't support Port, only support tcp\servername, and tcp:hostip,port
                    // But, some people uses the connection string to Sql Native connection accepting port, this test will break
                    // This test could not differentiate between cases, and assumes port not specified when testing native connection.
                    portNumberText.Enabled = false;
                    // Saved before clearing so the restore step above can bring it back on the
                    // next selection.
                    previousPortNumber = portNumberText.Text;
                    portNumberText.Text = String.Empty;
                    break;

                case ConnectionType.SqlOdbc:
                    portNumberText.Enabled = true;
                    break;

                case ConnectionType.AzureActiveDirectoryPassword:
                    portNumberText.Enabled = true;
                    ckbUsesWindowsAuth.Enabled = false;
                    // Unchecking raises CheckedChanged, which enables the login group so a user
                    // name and password can be typed.
                    ckbUsesWindowsAuth.Checked = false;
                    userNameText.Enabled = true;
                    passwordText.Enabled = true;
                    break;
            }

            // The host name box is enabled only for SQL Anywhere, where conn is set to true.
            hostNameText.Enabled = conn;
        }

        /// <summary>
        /// A null connection leaves the last stored string as it is.
        /// </summary>
        private void SetLastConnectionStringUsed(SqlConnection sqlConnection)
        {
            if (sqlConnection != null)
            {
                lastConnectionStringWithoutPassword = this.HidePassword(sqlConnection.ConnectionString);
            }
        }

        /// <summary>
        /// Records the masked connection string, then runs the query; the returned reader is left
        /// open for the caller to read and close.
        /// </summary>
        private SqlDataReader ExecuteCommand(SqlConnection sqlConnection , string sqlText)
        {
            this.SetLastConnectionStringUsed(sqlConnection);

            SqlDataReader rdr = null;

            using (SqlCommand cmd = new SqlCommand(sqlText, sqlConnection))
            {
                rdr = cmd.ExecuteReader();
            }

            return rdr;
        }

        /// <summary>
        /// Records the masked connection string, then returns the number of rows affected as
        /// reported by ExecuteNonQuery.
        /// </summary>
        private int ExecuteNonQuery(SqlConnection sqlConnection, string sqlText)
        {
            this.SetLastConnectionStringUsed(sqlConnection);

            using (SqlCommand cmd = new SqlCommand(sqlText, sqlConnection))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Given a connection string with a password, hide it
        /// This is used for displaying the connection string without exposing the password to allow verification
        /// when testing.
        /// </summary>
        private string HidePassword (string password)
        {
            // The parameter holds a whole connection string; null, empty or whitespace input is
            // returned as it is.
            string newPassword = password;

            if ( !String.IsNullOrWhiteSpace(newPassword))
            {
                newPassword = password.ToLower();

                // Find the "pwd="
                int position;
                int posAfterKey = -1;

                // "pwd=" is tried first and "password=" only if it is missing, with the match made
                // case-insensitive through the lower-cased copy.
                position = newPassword.ToLower().IndexOf(shortPasswordKey);
                if (position > -1)
                {
                    posAfterKey = position + shortPasswordKey.Length;
                }
                else
                {
                    position = newPassword.ToLower().IndexOf(longPasswordKey);
                    if (position > -1)
                    {
                        posAfterKey = position + longPasswordKey.Length;
                    }
                }

                if (posAfterKey > -1)
                {
                    // The key has been found, locate the end of the password
                    position = password.IndexOf(';', posAfterKey);
                    if (position > -1)
                    {
                        newPassword = password.Substring(0, posAfterKey) + "*" + password.Substring(position);
                    }
                    else
                    {
                        // With no ';' after the key the password runs to the end, so everything
                        // after the key becomes one "*".
                        newPassword = password.Substring(0, posAfterKey) + "*";
                    }
                }
                else
                {
                    // With no password key found the original string is returned unchanged.
                    newPassword = password;
                }
            }

            return newPassword;
        }

        private void connectionStringToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ClearStatus also zeroes the perf counters, so showing the string discards the last
            // run's timing totals.
            ClearStatus();
            AppendStatus("Connection string:");
            this.AppendStatus(lastConnectionStringWithoutPassword);
        }

        private void clearMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearStatus();
        }

        private void label6_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Loop mode is read from the checkbox when the test button is clicked, so nothing needs to
        /// change here.
        /// </summary>
        private void ckbLoopPerfTest_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
