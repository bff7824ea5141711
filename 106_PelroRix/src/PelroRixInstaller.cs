/*
 * Registers the service for automatic start when the installer runs. After the base install, it
 * finds the service executable through the SCM, asks the user for database authentication, and
 * writes the SelrifenDB connection string into the executable's .config. It then starts the
 * service if it is not running. The server and database names come from the install parameters
 * BOCADADBSRV and BOCADADBNAME. Any failure after the base install is shown in a message box
 * rather than thrown, so the registration itself stays in place.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml;

namespace PelroRix
{
    [RunInstaller(true)]
    public partial class PelroRixInstaller : Installer
    {
        private ServiceInstaller _svcInstaller;
        private ServiceProcessInstaller _prcInstaller;

        public PelroRixInstaller()
        {
            InitializeComponent();

            this._prcInstaller = new ServiceProcessInstaller();
            this._svcInstaller = new ServiceInstaller();

            this._svcInstaller.StartType = ServiceStartMode.Automatic;
            this._svcInstaller.ServiceName = PelroRix.SERVICE_NAME;

            this.Installers.Add(this._svcInstaller);
            this.Installers.Add(this._prcInstaller);
        }

        public override void Install(System.Collections.IDictionary stateSaver) 
        {
            // This has to run first, because GetFullPath queries the SCM for a service that only
            // exists once registration is done.
            base.Install(stateSaver);
            
            try {
                String servicePath = LibWrap.GetFullPath(PelroRix.SERVICE_NAME);
                // The SCM path may be quoted, so ".config" is added before quotes are removed:
                // "\"C:\x\PelroRix.exe\"" becomes "C:\x\PelroRix.exe.config".
                servicePath = servicePath + ".config";
                servicePath = servicePath.Replace("\"", String.Empty);
                // A parameter not passed to the installer comes back as null and goes into the
                // connection string as empty text.
                String serverName = this.Context.Parameters["BOCADADBSRV"];
                String databaseName = this.Context.Parameters["BOCADADBNAME"];
                UserSettingDlg dlg = new UserSettingDlg();
                // The dialog's result is not checked; its single button closes it, and the
                // credential fragment is read either way.
                dlg.ShowDialog();
                String userInfo = dlg.ConnectionString;

                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(servicePath);
                XmlNode connNode = xmldoc.DocumentElement.SelectSingleNode("/configuration/connectionStrings/add[@name='SelrifenDB']");
                // With no existing entry, a new "add" element is built; this requires a
                // connectionStrings section to exist, otherwise the append throws into the catch
                // below.
                if ((connNode == null) || (connNode.NodeType != XmlNodeType.Element)) {
                    XmlElement connElement = xmldoc.CreateElement("add");
                    XmlNode connAttribute = xmldoc.CreateNode(XmlNodeType.Attribute, "name", String.Empty);
                    connAttribute.Value = "SelrifenDB";
                    connElement.Attributes.SetNamedItem(connAttribute);
                    connAttribute = xmldoc.CreateNode(XmlNodeType.Attribute, "connectionString", "");
                    connAttribute.Value = CreateConnectionString(serverName, databaseName, null, userInfo);
                    connElement.Attributes.SetNamedItem(connAttribute);
                    xmldoc.DocumentElement.SelectSingleNode("/configuration/connectionStrings").AppendChild(connElement);
                }
                else {
                    // An existing entry keeps its other settings, and only the recognized
                    // placeholders are rewritten.
                    XmlElement connElement = (XmlElement)connNode;
                    connElement.Attributes["connectionString"].Value = CreateConnectionString(serverName, databaseName, 
                                connElement.Attributes["connectionString"].Value, userInfo);
                }
                xmldoc.Save(servicePath);
                ServiceController ctrl = new ServiceController(PelroRix.SERVICE_NAME);
                if (ctrl.Status != ServiceControllerStatus.Running) {
                    ctrl.Start();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// With an existing string, this does three exact, case-sensitive substring replacements:
        /// the local data source, the default catalog and the fixed user/password pair. Text that
        /// does not match stays as it is. Without one, it builds a new string: server "db1", name
        /// "Prod" and "Trusted_connection=Yes;" give "Data Source=db1;Initial Catalog=Prod;Connect
        /// Timeout=1800;Pooling=true;Max Pool Size=1000;Trusted_connection=Yes;".
        /// </summary>
        private String CreateConnectionString(String strServerName, String strDbName, String oldConnectionString, String strUserInfo)
        {
            if (oldConnectionString != null)
            {
                oldConnectionString = oldConnectionString.Replace(@"Data Source=(LOCAL)", "server=" + strServerName);
                oldConnectionString = oldConnectionString.Replace("Initial Catalog=SelrifenEnterprise", "Initial Catalog=" + strDbName);
                oldConnectionString = oldConnectionString.Replace("User Id=sa;Password=123;", strUserInfo);
                return oldConnectionString;
            }
            else
                return String.Format("Data Source={0};Initial Catalog={1};Connect Timeout=1800;Pooling=true;Max Pool Size=1000;{2}", strServerName, strDbName, strUserInfo);
        }
    }
}
