using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using Common;

namespace Selrifen.Ticketing.ConnectWise
{
	/// <summary>
	/// ConnectWise REST API Client 
	/// See <see href="https://developer.connectwise.com/ManageREST#Create_a_new_Ticket_Note"/> for details.
	/// </summary>
	public class ConnectWiseRestApiClient
	{
		private const string ConnectWise = "ConnectWise";
		private ConnectWiseRequestManager _requestManager;
		private Entities.TicketingInstanceApiConnection _connectWiseInstance;
		private string _companyName;

		public ConnectWiseRestApiClient(Entities.TicketingInstanceApiConnection connectWiseInstance)
		{
			// The company lookup runs before any other request, on a separate request manager
			// built for that call only. Its reply fills CompanyId and PrimaryAffectedService on
			// the connection, and the main request manager below is built only after those are
			// set.
			var tempRequestManager = new ConnectWiseRequestManager(connectWiseInstance, isCompanyInfoRequest: true);
			_companyName = connectWiseInstance.CompanyName;
			var resource = Url.CompanyInfo + _companyName;
			// The lookup is a GET that returns CompanyInfoRsp. Any failure here stops construction,
			// so no client exists without a resolved company.
			var companyInfoRsp = tempRequestManager.ExecuteGetRequest<CompanyInfoRsp>(resource: resource, requestParam: null);
			connectWiseInstance.CompanyId = companyInfoRsp.CompanyID;
			// Every "/" is removed from the codebase value, so a codebase like "v4_6_release/" is
			// stored as "v4_6_release".
			connectWiseInstance.PrimaryAffectedService = companyInfoRsp.Codebase.Replace("/", "");

			// This manager is built from the connection that now carries CompanyId and the
			// codebase from the lookup.
			_requestManager = new ConnectWiseRequestManager(connectWiseInstance, isCompanyInfoRequest: false);

			this._connectWiseInstance = connectWiseInstance;
		}

		private string GetNotesUrl(int ticketId)
		{
			// This builds "service/tickets/{id}/notes", for example "service/tickets/42/notes".
			return $"{"service/tickets"}/{ticketId}/{"notes"}";
		}

		/// <summary>
		/// ConnectWise has non-specific error responses. We can attempt to get more detail by looking at the error
		/// fields and form a reasonable message for how the Add/Edit operation failed.
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		private static string? GetErrorTicket(dynamic obj, string message)
		{
			var sb = new StringBuilder();

			try
			{
				//Without an error list there is nothing more specific to report.
				if (obj.errors == null)
				{
					return message;
				}

				// Only errors with code "NotFound" and a field and message are added. Errors of
				// any other kind are left out of the combined text.
				foreach (dynamic err in obj.errors)
				{
					//Only 'not found' errors with a field and a message can be refined.
					if (err.field != null && err.message != null && err.code != null && err.code == "NotFound")
					{
						string field = err.field;
						string msg = err.message;

						//The best refinement we have is to look for the field name in the messages, which is both
						//ugly and a little risky, since the message text is not part of any published contract.
						//We'll take what we get.
						string fieldToUpper = (field.IndexOf("/") == -1 ? field : field.Substring(0, field.IndexOf("/"))).ToUpper();
						// If the field is "board/name" and the message is "Board Help not found",
						// the field is cut to "BOARD" and found at index 0.
						int index = msg.ToUpper().IndexOf(fieldToUpper);
						string notFoundText = "NOT FOUND";
						int index2 = msg.ToUpper().IndexOf(notFoundText);

						if (index != -1 && index2 != -1)
						{
							// This keeps the text after the field name, for example " Help not
							// found".
							msg = msg.Substring(index + fieldToUpper.Length);

							// The index of "NOT FOUND" is looked up again because msg has just
							// been shortened.
							index2 = msg.ToUpper().IndexOf(notFoundText);

							// The "- 1" drops the space before "not found". For " Help not found",
							// index2 is 6, so fieldVal is " Help" with its leading space kept.
							string fieldVal = msg.Substring(0, index2 - 1);

							//Format sentence nicely
							field = field.First().ToString().ToUpper() + field.Substring(1);

							// In the message, "/" in the field name is shown as a space, so
							// "Board/name" appears as "Board name".
							sb.Append("The field " + field.Replace("/", " ") + " never has the value " + fieldVal + " in your ConnectWise instance. You must set the field to an existing value.\n\n");
						}
						else
						{
							//Couldn't find the field in the message. Just passing the default 
							//message is probably better than nothing.
							sb.Append(msg + "\n\n");
						}
					}
				}

				// If no usable error was found, or the errors list is empty, the caller's original
				// message is returned unchanged.
				return sb.Length == 0 ? message : sb.ToString();
			}
			catch (Exception ex)
			{
				// Any failure while reading the dynamic reply, such as a missing member or an
				// unexpected type, ends up here. The caller still gets the original message.
				Log.Error("GetErrorTicket(dynamic obj, string message) failed with exception.", ex);

				//If there is an irregularity encountered, at least return the original message.
				return message;
			}
		}


		/// <summary>
		/// Adds a Note to a Ticket
		/// Update ticket object with noteData.
		/// Refer <see href="https://developer.connectwise.com/ManageREST#Create_a_new_Ticket_Note">here</see> for details.
		/// </summary>
		/// <param name="ticketId">Integer specifying the ticket Id</param>
		/// <param name="noteData"></param>
		/// <returns>Returns the created Ticket Note</returns>
		public TicketNoteRsp AddNoteToTicket(int ticketId, Dictionary<string, object> noteData)
		{
			var resource = GetNotesUrl(ticketId);

			Log.Info("ITSM:  - ConnectWise API: POST - URL: " + resource);

			return _requestManager.ExecutePostRequest<TicketNoteRsp>(resource: resource, requestParam: noteData)!;
		}

		/// <summary>
		/// Generates a new ticket in ConnectWise.
		/// <see href="https://developer.connectwise.com/ManageREST#Create_a_new_Ticket"/> for details.
		/// </summary>
		/// <param name="incidentData">Object containing properties supported by the Ticket endpoint.</param>
		/// <returns>Returns the created Ticket</returns>
		public TicketRsp CreateTicket(Dictionary<string, object> incidentData)
		{
			var resource = Url.Tickets;

			Log.Info("ITSM:  - ConnectWise API: POST - URL: " + resource);

			return _requestManager.ExecutePostRequest<TicketRsp>(resource: resource, requestParam: incidentData);
		}

		/// <summary>
		/// Closes a ConnectWise ticket.
		/// <see href="https://developer.connectwise.com/ManageREST#Create_a_Ticket_Field_Value"/> for details.
		/// </summary>
		/// <param name="ticketId">Integer specifying the ticketId</param>
		/// <param name="incidentData">Object containing properties supported by the Ticket PUT endpoint</param>
		/// <returns>Object containing ticket values</returns>
		public TicketRsp CloseTicket(int ticketId, Dictionary<string, object> incidentData)
		{
			var resource = $"{Url.Tickets}/{ticketId}";

			Log.Info("ITSM:  - ConnectWise API: PUT - URL: " + resource);

			return _requestManager.ExecutePutRequest<TicketRsp>(resource: resource, requestParam: incidentData);
		}

		/// <summary>
		/// Gets a list of the resolution notes for a single ticket
		/// </summary>
		/// <param name="ticketId">Integer specifying the Ticket Id</param>
		/// <returns>The notes of the matching Ticket.</returns>
		public List<TicketNoteRsp> GetTicketNotes(int ticketId)
		{
			var resource = GetNotesUrl(ticketId);
			// This asks only for resolution notes, and only for their id, ticket id and text.
			// Other note fields will be unset in the result.
			var parameters = new Dictionary<string, string>
			{
				{"conditions", "resolutionFlag=true"},
				{"fields", "id,ticketId,text"}
			};

			return _requestManager.ExecuteGetRequest<List<TicketNoteRsp>>(resource: resource, requestParam: parameters);
		}

		/// <summary>
		/// Gets a ConnectWise Ticket by its ID
		/// </summary>
		/// <param name="ticketId">Integer specifying the Ticket Id</param>
		/// <returns>A Ticket</returns>
		public TicketRsp GetTicketyById(int ticketId)
		{
			var resource = $"{Url.Tickets}/{ticketId}";
			// Only these fields are requested. Any other TicketRsp members stay at their defaults.
			var parameters = new Dictionary<string, string>
			{
				{"fields", "id,summary,status,severity,impact,priority,board,company,team"}
			};

			Log.Info("ITSM:  - ConnectWise API: GET - URL: " + resource);

			return _requestManager.ExecuteGetRequest<TicketRsp>(resource: resource, requestParam: parameters);
		}

		/// <summary>
		/// Gets a list of all Tickets from ConnectWise.
		/// </summary>
		/// <param name="requestParam"></param>
		/// <returns>A List of Tickets</returns>
		public List<TicketRsp> GetTickets(Dictionary<string, string>? requestParam)
		{
			Log.Info("ITSM:  - ConnectWise API: GET - URL: " + Url.Tickets);

			return _requestManager.ExecuteGetRequest<List<TicketRsp>>(resource: Url.Tickets, requestParam: requestParam);
		}

		/// <summary>
		/// Gets a list of all Priorities from ConnectWise.
		/// </summary>
		/// <returns>A List of Priorities</returns>
		public List<PriorityRsp> GetPriorities()
		{
			Log.Info("ITSM:  - ConnectWise API: GET - URL: " + Url.Priorities);

			return _requestManager.ExecuteGetRequest<List<PriorityRsp>>(resource: Url.Priorities, requestParam: null);
		}

		/// <summary>
		/// Gets a list of all Companies from ConnectWise.
		/// </summary>
		/// <returns>A List of Companies</returns>
		public List<CompanyRsp> GetCompanies(Dictionary<string, string>? requestParam)
		{
			Log.Info("ITSM:  - ConnectWise API: GET - URL: " + Url.Companies);

			return _requestManager.ExecuteGetRequest<List<CompanyRsp>>(resource: Url.Companies, requestParam: requestParam);
		}

		/// <summary>
		/// Entry points for the ConnectWise API
		/// </summary>
		private static class Url
		{
			public const string CompanyInfo = "login/companyinfo/";
			public const string Tickets = "service/tickets";
			public const string Companies = "company/companies";
			public const string Priorities = "service/priorities";
		}
	}
}
