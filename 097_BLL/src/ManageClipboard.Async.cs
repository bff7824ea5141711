using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using BLL;
using Entities;
using Common;

namespace BLL
{
	/// <summary>
	/// Thin pass-through to the data layer singleton for activity lookups.
	/// </summary>
	public class ActivityBLL
	{
		/// <summary>
		/// Gets the activities by request id.
		/// </summary>
		/// <param name="requestId">The request id.</param>
		/// <returns></returns>
		public static List<Activity> GetActivitiesByRequestId ( int requestId )
		{
			return DAL.ActivityDAL.Instance.GetActivitiesByRequestId ( requestId );
		}

		public ActivityBLL ()
		{
		}

	}
}
