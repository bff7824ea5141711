using System.Web.UI;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;
using AppServer.DataContracts;
using TormeVan.CommonUI;
using TormeVan.Controls.Maintenance.SchedulesGrid;

namespace TormeVan.Controls.Maintenance.SchedulesGrid
{
}
