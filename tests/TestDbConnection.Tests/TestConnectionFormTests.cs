using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using TestDbConnection;
using Xunit;

namespace TestDbConnection.Tests
{
    // Runs under Xvfb (build-and-test.sh wraps mono in xvfb-run).
    public class TestConnectionFormTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static int ClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void FormOpensWithNativeSqlAndWindowsAuthentication()
        {
            using (var form = new TestConnection())
            {
                form.Show();
                Application.DoEvents();

                Assert.True(form.Visible);
                Assert.Equal("Test Database Connection", form.Text);
                Assert.Equal(ConnectionType.SqlNative, Find<ComboBox>(form, "connectionCombo").SelectedValue);
                Assert.Equal(4, Find<ComboBox>(form, "connectionCombo").Items.Count);
                Assert.False(Find<TextBox>(form, "portNumberText").Enabled);
                Assert.True(Find<CheckBox>(form, "ckbUsesWindowsAuth").Checked);
                Assert.False(Find<GroupBox>(form, "loginGroup").Enabled);
                Assert.True(Find<Button>(form, "TestConnectionButton").Enabled);
            }
        }

        // Active Directory Password disables Windows authentication; another type enables it again, and SQL
        // Anywhere after the native type enables the port box.
        [Fact]
        public void SwitchingTypesEnablesWindowsAuthenticationAndThePortAgain()
        {
            using (var form = new TestConnection())
            {
                form.Show();
                Application.DoEvents();
                var combo = Find<ComboBox>(form, "connectionCombo");

                combo.SelectedValue = ConnectionType.AzureActiveDirectoryPassword;
                Assert.False(Find<CheckBox>(form, "ckbUsesWindowsAuth").Enabled);
                combo.SelectedValue = ConnectionType.SqlNative;
                Assert.True(Find<CheckBox>(form, "ckbUsesWindowsAuth").Enabled);

                combo.SelectedValue = ConnectionType.SqlAnywhere;
                Assert.True(Find<TextBox>(form, "portNumberText").Enabled);
            }
        }

        [Theory]
        [InlineData(true, "Error: ")]
        [InlineData(false, "ERROR: Please enter non-empty server name.")]
        public void TestConnectionReportsAFailureInTheStatusBox(bool unreachableServer, string expected)
        {
            using (var form = new TestConnection())
            {
                form.Show();
                Application.DoEvents();
                Find<TextBox>(form, "serverNameText").Text = unreachableServer ? "127.0.0.1," + ClosedPort() : "";
                Find<TextBox>(form, "dbNameText").Text = "master";
                Find<TextBox>(form, "timeoutText").Text = "3";

                Find<Button>(form, "TestConnectionButton").PerformClick();

                string status = Find<TextBox>(form, "statusText").Text;
                Assert.Contains(expected, status);
                Assert.Contains("Test Connection Run complete", status);
                Assert.Equal(0, Find<ListView>(form, "resultView").Items.Count);
            }
        }
    }
}
