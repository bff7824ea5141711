/*
 * Modal dialog that lets the installer choose Windows or SQL authentication. ConnectionString
 * returns only the credential fragment, which CreateConnectionString appends to or substitutes
 * into the full connection string.
 */
using System;
using System.Windows.Forms;

namespace PelroRix
{
    public partial class UserSettingDlg : Form
    {
        private const string _cstrWinAuth = @"Trusted_connection=Yes;";
        private const string _cstrSQLAuthTemplate = @"User Id={0};Password={1};";
        public UserSettingDlg()
        {
            InitializeComponent();
        }

        private void chkUseWinAuth_CheckedChanged(object sender, EventArgs e)
        {
            // The user name and password boxes are enabled only while Windows authentication is
            // unchecked.
            txtPassword.Enabled = txtUserName.Enabled = !chkUseWinAuth.Checked;
        }

        public string ConnectionString {
            get {                
                // TrimEnd(null) strips trailing whitespace from the user name only; the password
                // is used exactly as typed.
                return (!chkUseWinAuth.Checked ? String.Format(_cstrSQLAuthTemplate ,
                     txtUserName.Text.TrimEnd(null), txtPassword.Text) : _cstrWinAuth);
            }
        }
    }
}
