using System.Collections.Generic;
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.Common.ResponseModels;
using System.Diagnostics.CodeAnalysis;

namespace Selrifen.Ticketing.MicroFocus
{
	/// <summary>
	/// Wraps one result, either a typed Result or an Incident. Neither member is set by the
	/// constructor.
	/// </summary>
	public class RESTSingleResponseMicroFocus<T> :RESTResponse,IRestSingleResponse<T>, IRestResponse
	{
		public RESTSingleResponseMicroFocus()
		{
		}

		/// <summary>
		/// Result of the REST query into a structured object of Type T
		/// </summary>
		public T Result { get; set; }

		/// <summary>
		/// Incident of the REST query into a structured object of type IncidentMicroFocus
		/// </summary>
		public IncidentMicroFocus Incident{ get; set; }

		/// <summary>
		/// The content returned from a failed or successful request.
		/// </summary>
		public string[] Messages { get; set; }

		/// <summary>
		/// The status codes returned from a failed or successful request
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "Code")]
		public int ReturnCode { get; set; }

		/// <summary>
		/// Gets the number of objects contained within the Result
		/// </summary>
		public int ResultCount
		{
			get
			{
				// Counts 1 when either member is set and 0 only when both are null.
				if(Result == null && Incident == null)
				{
					return 0;
				}

				return 1;
			}
		}

		/// <summary>
		/// Wraps the incident under the same "Result" key as the query response. Incident must be
		/// non-null or this throws.
		/// </summary>
		public Dictionary<string, object> ToIncidentResult()
		{
			Dictionary<string, object> r = new Dictionary<string, object>();
			r.Add("Result", (this.Incident.ToIncidentResult()));
			return r;
		}

	}
}
