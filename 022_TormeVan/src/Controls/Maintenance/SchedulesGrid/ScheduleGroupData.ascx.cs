using System.Web.UI;
using System.Web.UI.WebControls;
using AppServer.DataContracts;
using AppServer.FaultContracts;
using Common;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Controls.Maintenance.SchedulesGrid;

namespace TormeVan.Controls.Maintenance.SchedulesGrid
{
}
