/*
 * Converts between the dashboard schedule form (DashboardScheduleRequestDTO) and the stored
 * schedule records. GetScheduleInformation finds the current user's schedule for a dashboard and
 * rebuilds the form fields from the schedule row. It decodes the stored hour and weekday enum
 * values and splits startminute into hour and minute. ScheduleDashboard goes the other way: after
 * checking that Chrome is installed, it removes the dashboard's existing schedule, saves a new
 * ScheduleGroup, creates an emailing schedule bound to it, attaches the dashboard and rewrites its
 * email blocs. The private helpers translate between numbers, weekday names and the
 * EScheduleGroupHours and EScheduleGroupWeekDays enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using AppServer.DataContracts;
using BLL.Group;
using Common;
using Entities;
using Common.Enums;
using System.Data;
using Entities.Dashboards;

namespace BLL.Dashboard.ScheduleDashboard
{
	public class ScheduleDashboardBLL
	{
		/// <summary>
		/// Only the first schedule created by this user for this dashboard is used. When there is
		/// none, an empty DTO is returned.
		/// </summary>
		public static DashboardScheduleRequestDTO GetScheduleInformation(int idDashboard, string sid)
		{
			int idUser = GroupBLL.GetUserBySid(sid).ID;
			List<DashboardCustomizationSchedule> dashboardsScheduled =
				DashboardCustomizationScheduleBLL.GetAllDashboardScheduled();
			DashboardCustomizationSchedule scheduleFiltered = dashboardsScheduled
				.Where(t => (t.dashboardsettings_id == idDashboard) && (t.user_id_creator == idUser))
				.FirstOrDefault();
			DashboardScheduleRequestDTO returnedValue = new DashboardScheduleRequestDTO();

			if (scheduleFiltered != null)
			{
				// Reads the first row of the first table returned for the schedule's command
				// object, so at least one row must exist.
				DataRow dashboardSchedule = DashboardCustomizationScheduleBLL
					.GetDashboardScheduleInformationByCommandObjectId(scheduleFiltered.commandobject_id.Value)
					.Tables[0]
					.Rows[0];
				returnedValue.frequency = dashboardSchedule["frequency"].ToString();
				returnedValue.idTimeZone = int.Parse(dashboardSchedule["timezone_id"].ToString());
				returnedValue.sid = sid;
				returnedValue.idDashboard = idDashboard;
				returnedValue.emailSubject = dashboardSchedule["emailsSubject"].ToString();
				returnedValue.emailToAddresses = dashboardSchedule["emails"].ToString();
				// For weekly, monthly and quarterly schedules, startminute holds minutes after
				// midnight. For example, 570 gives minute 30 here and hour 9 from the /60 below.
				// Daily schedules store only the minute, which % 60 leaves unchanged.
				returnedValue.minute = int.Parse(dashboardSchedule["startminute"].ToString()) % 60;

				// These columns may be DBNull, and the DTO fields then keep their default values.
				if (!Convert.IsDBNull(dashboardSchedule["exportProviderEnabled"]))
					returnedValue.exportProviderEnabled = bool.Parse(dashboardSchedule["exportProviderEnabled"].ToString());
				
				if (!Convert.IsDBNull(dashboardSchedule["addEmailBlocNameToTheSubject"]))
					returnedValue.addEmailBlocNameToTheSubject =
						bool.Parse(dashboardSchedule["addEmailBlocNameToTheSubject"].ToString());

				switch (returnedValue.frequency)
				{
					case "daily":
						// Daily schedules keep the hour as an EScheduleGroupHours value in the
						// hourly column. ReverseHours maps it back to the member, and
						// ConvertTextToNumber turns the member's name into the hour; for example,
						// member Nine gives 9.
						EScheduleGroupHours hour = ReverseHours(int.Parse(dashboardSchedule["hourly"].ToString()));
						int hourText = ConvertTextToNumber(hour.ToString());
						returnedValue.hour = hourText;
						break;
					case "weekly":
						returnedValue.hour = int.Parse(dashboardSchedule["startminute"].ToString()) / 60;
						// The weekly column holds an EScheduleGroupWeekDays value, and its member
						// name becomes dayOfWeek.
						EScheduleGroupWeekDays weekDay = ReverseWeekDay(int.Parse(dashboardSchedule["weekly"].ToString()));
						returnedValue.dayOfWeek = weekDay.ToString();
						break;
					case "monthly":
						returnedValue.hour = int.Parse(dashboardSchedule["startminute"].ToString()) / 60;
						returnedValue.dayOfMonth = int.Parse(dashboardSchedule["dayofmonth"].ToString());
						break;
					case "quarterly":
						returnedValue.hour = int.Parse(dashboardSchedule["startminute"].ToString()) / 60;
						returnedValue.dayOfMonth = int.Parse(dashboardSchedule["dayofmonth"].ToString());
						break;
				}

				// Email blocs are looked up by dashboard id, not by schedule.
				List<int> emailBlocs = new List<int>();
				DataSet emailBlocsInDB = DashboardCustomizationScheduleBLL.GetEmailBlocs(idDashboard);
				foreach (DataRow row in emailBlocsInDB.Tables[0].Rows)
				{
					emailBlocs.Add(int.Parse(row["emailbloc_id"].ToString()));
				}

				returnedValue.emailBlocs = emailBlocs.ToArray();
			}

			return returnedValue;
		}

		/// <summary>
		/// Maps 0 to 23 to the member with the matching English name; any other value stays Zero.
		/// </summary>
		static EScheduleGroupHours GetCorrespondedHour(int hour)
		{
			EScheduleGroupHours returnedValue = EScheduleGroupHours.Zero;
			switch (hour)
			{
				case 0:
					returnedValue = EScheduleGroupHours.Zero;
					break;
				case 1:
					returnedValue = EScheduleGroupHours.One;
					break;
				case 2:
					returnedValue = EScheduleGroupHours.Two;
					break;
				case 3:
					returnedValue = EScheduleGroupHours.Three;
					break;
				case 4:
					returnedValue = EScheduleGroupHours.Four;
					break;
				case 5:
					returnedValue = EScheduleGroupHours.Five;
					break;
				case 6:
					returnedValue = EScheduleGroupHours.Six;
					break;
				case 7:
					returnedValue = EScheduleGroupHours.Seven;
					break;
				case 8:
					returnedValue = EScheduleGroupHours.Eight;
					break;
				case 9:
					returnedValue = EScheduleGroupHours.Nine;
					break;
				case 10:
					returnedValue = EScheduleGroupHours.Ten;
					break;
				case 11:
					returnedValue = EScheduleGroupHours.Eleven;
					break;
				case 12:
					returnedValue = EScheduleGroupHours.Twelve;
					break;
				case 13:
					returnedValue = EScheduleGroupHours.Thirteen;
					break;
				case 14:
					returnedValue = EScheduleGroupHours.Fourteen;
					break;
				case 15:
					returnedValue = EScheduleGroupHours.Fifteen;
					break;
				case 16:
					returnedValue = EScheduleGroupHours.Sixteen;
					break;
				case 17:
					returnedValue = EScheduleGroupHours.Seventeen;
					break;
				case 18:
					returnedValue = EScheduleGroupHours.Eighteen;
					break;
				case 19:
					returnedValue = EScheduleGroupHours.Nineteen;
					break;
				case 20:
					returnedValue = EScheduleGroupHours.Twenty;
					break;
				case 21:
					returnedValue = EScheduleGroupHours.TwentyOne;
					break;
				case 22:
					returnedValue = EScheduleGroupHours.TwentyTwo;
					break;
				case 23:
					returnedValue = EScheduleGroupHours.TwentyThree;
					break;
				default:
					break;
			}

			return returnedValue;
		}

		/// <summary>
		/// Matches case-insensitively through ToLower. Any unrecognised name leaves the result at
		/// Monday.
		/// </summary>
		static EScheduleGroupWeekDays GetCorrespondedWeekDay(string weekDay)
		{
			EScheduleGroupWeekDays returnedValue = EScheduleGroupWeekDays.Monday;

			switch (weekDay.ToLower())
			{
				case "monday":
					returnedValue = EScheduleGroupWeekDays.Monday;
					break;
				case "tuesday":
					returnedValue = EScheduleGroupWeekDays.Tuesday;
					break;
				case "wednesday":
					returnedValue = EScheduleGroupWeekDays.Wednesday;
					break;
				case "thursday":
					returnedValue = EScheduleGroupWeekDays.Thursday;
					break;
				case "friday":
					returnedValue = EScheduleGroupWeekDays.Friday;
					break;
				case "saturday":
					returnedValue = EScheduleGroupWeekDays.Saturday;
					break;
				case "sunday":
					returnedValue = EScheduleGroupWeekDays.Sunday;
					break;
				default:
					break;
			}

			return returnedValue;
		}

		/// <summary>
		/// Does a linear search for the member whose numeric value equals the stored one; an
		/// unmatched value gives Monday.
		/// </summary>
		static EScheduleGroupWeekDays ReverseWeekDay(int weekDayInBits)
		{
			foreach (EScheduleGroupWeekDays day in Enum.GetValues(typeof(EScheduleGroupWeekDays)))
			{
				if ((int) day == weekDayInBits)
				{
					return day;
				}
			}

			return EScheduleGroupWeekDays.Monday;
		}

		/// <summary>
		/// An unmatched stored value gives Eight, which differs from GetCorrespondedHour's fallback
		/// of Zero.
		/// </summary>
		static EScheduleGroupHours ReverseHours(int hoursInBits)
		{
			foreach (EScheduleGroupHours hour in Enum.GetValues(typeof(EScheduleGroupHours)))
			{
				if ((int) hour == hoursInBits)
				{
					return hour;
				}
			}

			return EScheduleGroupHours.Eight;
		}

		/// <summary>
		/// Returns the index of the word equal to text, ignoring case, which inverts the naming
		/// used by GetCorrespondedHour. Text not in the list, such as the member name None, yields
		/// 0.
		/// </summary>
		static int ConvertTextToNumber(string text)
		{
			string[] numberWords =
			{
				"Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven",
				"Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen",
				"Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen", "Twenty",
				"TwentyOne", "TwentyTwo", "TwentyThree"
			};
			int returnedValue = 0;

			for (int i = 0; i < numberWords.Length; i++)
			{
				if (numberWords[i].ToLower() == text.ToLower())
				{
					returnedValue = i;
					break;
				}
			}

			return returnedValue;
		}

		/// <summary>
		/// Each call replaces the dashboard's schedule rather than editing it. Any exception in a
		/// later step is caught and returned as Success=false with its message, and records saved
		/// by earlier steps are not removed here.
		/// </summary>
		public static ResponseDefault ScheduleDashboard(
			DashboardScheduleRequestDTO request,
			string userSid)
		{
			ResponseDefault response = new ResponseDefault();
			try
			{
				if(!ManageSetup.ManageGoogleChromeBLL.IsGoogleChromeInstalledOnTheServer())
				{
					response.Success = false;
					response.Message = "The dashboard cannot be scheduled because Google Chrome is not installed on the server. Please install Google Chrome.";
					return response;
				}
				
				// Removal uses request.sid, while the group below is saved under userSid.
				DashboardCustomizationScheduleBLL.RemoveDashboardToSchedule(request.idDashboard, request.sid);
				ScheduleGroup scheduleGroup = new ScheduleGroup();
				{
					scheduleGroup.GroupName = $"Dashboard-{Guid.NewGuid().ToString()}";
					// ScheduleType is Daily for every frequency; only Frequency and its related
					// fields differ.
					scheduleGroup.ScheduleType = EScheduleGroupType.Daily;
					scheduleGroup.IsEnabled = true;
					scheduleGroup.TimezoneId = request.idTimeZone;
					scheduleGroup.StartDateTime = null;
					scheduleGroup.Interval = 0;
					// Daily keeps the hour as an enum in Hourly and only the minute in
					// StartMinute. The other frequencies pack hour and minute into StartMinute, so
					// 9:30 gives 570, and set Hourly to None. An unrecognised frequency leaves
					// these fields unset.
					switch (request.frequency)
					{
						case "daily":
							scheduleGroup.Frequency = EScheduleFrequency.Daily;
							scheduleGroup.Hourly = GetCorrespondedHour(request.hour);
							scheduleGroup.StartMinute = request.minute;
							break;
						case "weekly":
							scheduleGroup.Frequency = EScheduleFrequency.Weekly;
							scheduleGroup.Weekly = GetCorrespondedWeekDay(request.dayOfWeek);
							scheduleGroup.StartMinute = 60 * request.hour + request.minute;
							scheduleGroup.Hourly = EScheduleGroupHours.None;
							break;
						case "monthly":
							scheduleGroup.Frequency = EScheduleFrequency.Monthly;
							scheduleGroup.DayOfMonth = (byte) request.dayOfMonth;
							scheduleGroup.StartMinute = 60 * request.hour + request.minute;
							scheduleGroup.Hourly = EScheduleGroupHours.None;
							break;
						case "quarterly":
							scheduleGroup.Frequency = EScheduleFrequency.Quarterly;
							scheduleGroup.DayOfMonth = (byte) request.dayOfMonth;
							scheduleGroup.StartMinute = 60 * request.hour + request.minute;
							scheduleGroup.Hourly = EScheduleGroupHours.None;
							break;
					}
				}

				// ScheduleGroupId.Value below needs the save to have assigned an id; a null id
				// throws InvalidOperationException, which the catch turns into a failed response.
				EDBResult resultOperation =
					ScheduleGroupBLL.SaveScheduleGroup(scheduleGroup, userSid);
				int emailedObjectCommandobjectId =
					CommandRequestObjectBLL.CreateCommandObject(
						(int) Entities.Enums.EnumZCommandObjectTypes.objectemailschedule).CommandObjectId;
				// The name is unique per tick of DateTime.Now. CommandObjectId starts at 0 and is
				// read after SetEmailingSchedule when attaching the dashboard.
				EmailingSchedule newEmailing = new EmailingSchedule
				{
					EmailingScheduleName = $"SN{DateTime.Now.Ticks}",
					ScheduleId = scheduleGroup.ScheduleGroupId.Value,
					FileTypes = "pdf",
					EmailEnabled = 1,
					ExportEnabled = 1,
					ExportProviderEnabled =
						request.exportProviderEnabled ? 1 : 0,

					ObladexCacheEnabled = 0,
					IncludeReportURL = false,
					IncludeCriteria = true,
					IncludeReportDescription = false,
					IncludeEmailBlocNameInSubject = false,
					EmailedObjectCommandobjectIds = new List<int>(),
					SaveOption = 0,
					UNCPath = "",
					AbsoluteURI = "",
					AltaVexExportEnable = true,
					AltaVexSavedreportId = null,
					AltaVexCSV = false,
					AltaVexHtm = false,
					ZipFilesWhenSizeOverMB = -1,
					CommandObjectId = 0,
					EmailedObjectCommandobjectId = emailedObjectCommandobjectId,

					Emails = request.emailToAddresses,
					EmailsSubject = request.emailSubject,
					EmailsMessage = "Here is the dashboard that you requested"
				};

				EmailingScheduleBLL.SetEmailingSchedule(newEmailing);

				UserInfo userInfo = GroupBLL.GetUserBySid(request.sid);
				if (userInfo == null)
				{
					throw new Exception($"User was not found in zwebusers with the sid {request.sid}");
				}
				DashboardCustomizationScheduleBLL.AttachDashboardToSchedule(request.idDashboard,
					newEmailing.CommandObjectId, userInfo.ID, request.addEmailBlocNameToTheSubject,
					request.exportProviderEnabled);

				// The blocs are cleared and then re-added so the stored set follows
				// request.emailBlocs.
				DashboardCustomizationScheduleBLL.RemoveEmailBlocs(request.idDashboard);
				foreach (int idEmailbloc in request.emailBlocs)
				{
					DashboardCustomizationScheduleBLL.AddEmailBlocs(request.idDashboard,
						idEmailbloc);
				}
				
				response.Success = true;
			}
			catch (Exception e)
			{
				response.Success = false;
				response.Message = $"Error on creating the schedule: {e.Message}";
			}

			return response;
		}
	}
}
