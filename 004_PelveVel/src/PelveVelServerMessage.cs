/*
 * Holds one server message tied to a job. Populate copies a CvServerMessage and turns its
 * epoch-seconds timestamp into milliseconds and then a Selrifen date. It also uses the job id as
 * the comment and zeroes the error set and count.
 */
using Selrifen.ManagedAPI;
using System;

namespace PelveVel
{
	internal class PelveVelServerMessage
	{
		public long jobid { get; set; }

		public long eventdate { get; set; }

		public string comment { get; set; }

		public long? errorset { get; set; }

		public int errorcount { get; set; }

		public string failurecode { get; set; }

		public string messageid { get; set; }

		public string message { get; set; }

		public void Populate(CvServerMessage msg, TimeZoneInfo timeZone)
		{
			jobid = msg.JobID;
			eventdate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(msg.TimeSource * 1000L));
			comment = jobid.ToString();
			failurecode = msg.ErrorType.ToString();
			messageid = msg.MessageID.ToString();
			errorset = 0;
			errorcount = 0;
			message = msg.Message;
		}
	}
}
