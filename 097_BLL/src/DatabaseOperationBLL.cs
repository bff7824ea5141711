using System.Collections.Generic;
using DAL;
using Entities;
using System.Security.Principal;

namespace BLL
{
	/// <summary>
	/// Thin wrapper that limits operation lists to the SIDs the current user may see, and cancels
	/// requests one by one.
	/// </summary>
	public class DatabaseOperationBLL
	{
		/// <summary>
		/// Gets a list of database operations, optionally filtered by command type, status code and scheduling status.
		/// </summary>
		/// <param name="commandType">The particular command type to fetch (specify null or empty for no filtering).</param>
		/// <param name="statusCode">The particular status code to fetch (specify null for no filtering).</param>
		/// <param name="isScheduled">An indicator of whether to limit results to only scheduled or not scheduled commands (-1 for no filtering).</param>
		/// <returns>A strongly typed list of isntances of class <see cref="DatabaseOperation"/>.</returns>
		public static List<DatabaseOperation> GetDatabaseOperationList(string commandType, Common.Enums.EStatusCode statusCode, Common.Enums.ESchedulingStatus isScheduled, WindowsIdentity securityContext)
		{
			// Visibility is passed as an XML list of allowed SIDs built from securityContext, not
			// as the caller's own SID.
			return DatabaseOperationDAL.Instance.GetDatabaseOperationList(commandType, statusCode, isScheduled, Group.GroupBLL.GetAllowedSIDSForCurrentUserAsXmlString(securityContext));
		}

		/// <summary>
		/// Cancels a (scheduled or not) command request.
		/// </summary>
		/// <param name="requestIds">Id of the request to cancel (specify -1 to cancel all active requests).</param>
		/// <param name="userName">Passed in to facilitate gating the cancelling of only the requests by a particular user.</param>
		public static void CancelRequest(int[] requestIds, string userName)
		{
			// A null or empty array does nothing. Each id is cancelled separately with no
			// transaction, so a failure partway leaves the earlier ones cancelled.
			if(requestIds != null  &&  requestIds.Length != 0)
			{
				for(int nIdx = 0;  nIdx < requestIds.Length;  nIdx ++)
					DatabaseOperationDAL.Instance.CancelRequest(requestIds[nIdx], userName);
			}
		}
	}
}
