using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.Common.ResponseModels;

namespace Selrifen.Ticketing.MicroFocus
{
	/// <summary>
	/// Wraps a list query result. The constructor leaves an empty list, no messages and code 0, so
	/// a fresh instance reports zero results.
	/// </summary>
	public class RESTQueryResponseMicroFocus : RESTResponse
	{
		public RESTQueryResponseMicroFocus()
		{
			Content = new List<Selrifen.Ticketing.MicroFocus.MicroFocus>();
			Messages = new string[0];
			ReturnCode = 0;

		}

		/// <summary>
		/// The status codes returned from a failed or successful request
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "Code")]
		public int ReturnCode { get; set; }

		/// <summary>
		/// The content returned from a failed or successful request.
		/// </summary>
		public string[] Messages { get; set; }

		/// <summary>
		/// Result of the REST query into a structured object.  The results will return as a collection of MicroFocus objects <see cref="ICollection{T}"/>
		/// </summary>
		public ICollection<Selrifen.Ticketing.MicroFocus.MicroFocus> Content { get; set; }

		/// <summary>
		/// Gets the number of objects contained within the Result
		/// </summary>
		public int ResultCount
		{
			// Content is settable and may be null, so this reports 0 instead of throwing.
			get
			{
				if (Content == null)
				{
					return 0;
				}

				return Content.Count;
			}
		}

		/// <summary>
		/// Builds a dictionary with one "Result" key holding one dictionary per incident. An empty
		/// Content gives an empty list. A null Content throws, unlike ResultCount.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, object> Result()
		{
			List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();   // this is a list of results
			foreach (var c in this.Content)
			{
				result.Add(c.Incident.ToIncidentResult());
			}
			// we will always wrap result in a Dictionary
			Dictionary<string, object> output = new Dictionary<string, object>();
			output.Add("Result", result);
			return output;
		}
	}
}
