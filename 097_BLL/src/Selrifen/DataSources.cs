/*
 * Streams the users that match a filter in a binary layout: a header holding a column count, a
 * five-byte block and five column names, then one record per user with a null-flag byte followed
 * by only the non-null values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.SqlClient;
using Common;
using DAL;
using Entities;

namespace Selrifen
{
	public static class DataSources
	{
		public static Stream ActiveDirectoryUsers(Entities.Reports.Report r, Dictionary<string, QueryCriteriaItem> criteria)
		{
			// An empty filter is used when there is no Filter criterion or it has no values; only
			// the first value is read.
			string filter = "";
			if (criteria.ContainsKey("Filter") && criteria["Filter"].Values.Count > 0)
				filter = (string)criteria["Filter"].Values[0];

			return new ActiveDirectoryStream(filter, null, null);
		}

		private class ActiveDirectoryStream : PipeStream
		{
			private BinaryWriter writer;
			private List<AppServer.DataContracts.UserInfo> users;
			int curInd = 0;

			public ActiveDirectoryStream(string filter, string userName, string password)
			{
				users = BLL.Group.GroupBLL.FindUsers(filter, null, null);
				writer = new BinaryWriter(buffer);
				//columns
				writer.Write(5);
				writer.Write(new byte[] { 3, 0, 0, 0, 0 });
				// write 5 headers
				writer.Write("UserID");
				writer.Write("SID");
				writer.Write("Name");
				writer.Write("EMail");
				writer.Write("Group");
				writer.Flush();
				// Rewinds the stream so the header written above is read first.
				buffer.Position = 0;
			}

			protected override bool FetchRecord()
			{
				if (curInd >= users.Count)
					return false;

				// Bits 2, 4, 8 and 16 mark SID, Name, EMail and Group as null, and ID has no bit.
				// For example, a user with a null Name and Group gets 20, and only ID, SID and
				// EMail are written.
				byte[] nulls = new byte[] { 0 };
				if (users[curInd].SID == null) nulls[0] |= 2; // nulls
				if (users[curInd].Name == null) nulls[0] |= 4; // nulls
				if (users[curInd].EMail == null) nulls[0] |= 8; // nulls
				if (users[curInd].Group == null) nulls[0] |= 16; // nulls
				writer.Write(nulls);
				writer.Write(users[curInd].ID);
				if (users[curInd].SID != null) writer.Write(users[curInd].SID);
				if (users[curInd].Name != null) writer.Write(users[curInd].Name);
				if (users[curInd].EMail != null) writer.Write(users[curInd].EMail);
				if (users[curInd].Group != null) writer.Write(users[curInd].Group);

				curInd++;

				return true;
			}
		}
	}
}
