using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Controls.Wizards.Obladex;
using AppServer.DataContracts;
using AppServer.FaultContracts;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using System.Data.SqlClient;
using Common;
using Common.Constants;
using System.Web;

namespace TormeVan.Controls.Maintenance
{
}
