/*
 * Sends a scheduled dashboard as a PDF. SendDashboardFromScheduleCommandObject loads the schedule
 * row for a command object, renders the dashboard to PDF through ExportDashboardBLL and mails it
 * to the schedule's addresses. It then renders and mails a separate PDF to each email bloc and,
 * when the flag is set, passes the first PDF to an export provider. The returned response is the
 * first failure among these stages, or the last stage's response when all succeed.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using BLL.Dashboard.ExportDashboard;
using BLL.Mailing;
using BLL.ReportExp;
using Entities;

namespace BLL.Dashboard.ScheduleDashboard
{
	public class SendDashboardByEmailBLL
	{
		/// <summary>
		/// Builds the body from the dashboard name, user name, schedule description and time zone
		/// columns. Convert.ToString turns DBNull into an empty string.
		/// </summary>
		static string CreateEmailMessage(DataRow row)
		{
			string messageText =
				$@"
Please open the attached file to view your Selrifen Dashboard: {Convert.ToString(row["dashboardname"])}

Scheduled By: {Convert.ToString(row["username"])}
Schedule: {Convert.ToString(row["scheduleDescription"])} {Convert.ToString(row["timezonename"])}
";
			return messageText;
		}

		public static ResponseDefault SendDashboardFromScheduleCommandObject(int commandObjectId)
		{
			DataSet dashboardSchedule =
				DashboardCustomizationScheduleBLL
					.GetDashboardScheduleInformationByCommandObjectId(commandObjectId);
			DataRow row = dashboardSchedule.Tables[0].Rows[0];
			ResponseDefault response = new ResponseDefault();
			// The attachment name is the dashboard name with disallowed characters replaced by
			// spaces; for example, "Sales: Q1" gives "Sales  Q1.pdf".
			string fileName = $"{RemoveSpecialCharacters(Convert.ToString(row["dashboardname"]))}.pdf";
			string emailMessage = CreateEmailMessage(row);
			int idDashboard = int.Parse(row["idDashboard"].ToString());
			// The as bool? cast yields null for DBNull or a non-bool column, so the flag then
			// becomes false.
			bool exportProviderEnabled = (row["exportProviderEnabled"] as bool?).GetValueOrDefault();
			
			// .Result blocks until the asynchronous capture finishes; null is passed for the email
			// bloc.
			ExportResult exportResult = ExportDashboardBLL.ExtractPdfOfDashboardFromWebUI(idDashboard,null).Result;
			if (!exportResult.Success)
			{
				response.Success = false;
				response.Message =
					$"Error while capturing the PDF of dashboard through AppServer. Details: {exportResult.ErrorMessage}";
				return response;
			}
			
			response = SendDashboardByEmail(exportResult, row["emails"].ToString(), row["emailsSubject"].ToString(),
				emailMessage, idDashboard, fileName);
			// Blocs are sent even when the main email failed; their response only replaces a
			// successful one.
			ResponseDefault blocsResponse = SendEmailsBlocs(row, idDashboard, emailMessage, fileName);
			if (response.Success)
				response = blocsResponse;

			if(exportProviderEnabled)
			{
				ResponseDefault exportResponse = ExportDashboardToExportProvider(exportResult, fileName);
				if (response.Success)
					response = exportResponse;
			}
			
			return response;
		}
		
		/// <summary>
		/// Returns a new response in every path. When the factory gives no exporter, nothing is
		/// exported; exceptions from the export propagate.
		/// </summary>
		static ResponseDefault ExportDashboardToExportProvider(ExportResult exportResult,string fileName)
		{
			ResponseDefault response = new ResponseDefault();
			ExporterFactory exporterFactory = new ExporterFactory();
		
			var exporter = exporterFactory.Create();
			if (exporter != null)
			{
				byte[] fileBytes = Convert.FromBase64String(exportResult.PdfBase64);
				Stream fileStream = new MemoryStream(fileBytes);
				exporter.ExportFileAsync(fileStream, fileName).GetAwaiter().GetResult();
			}

			return response;
		}

		/// <summary>
		/// Stops at the first bloc that fails. With no blocs, the new default response is returned.
		/// </summary>
		static ResponseDefault SendEmailsBlocs(DataRow row, int idDashboard, string emailMessage, string fileName)
		{
			ResponseDefault response = new ResponseDefault();
			bool addEmailBlocNameToTheSubject = bool.Parse(row["addEmailBlocNameToTheSubject"].ToString());

			DataSet emailBlocsInDB = DashboardCustomizationScheduleBLL.GetEmailBlocs(idDashboard);
			foreach (DataRow row2 in emailBlocsInDB.Tables[0].Rows)
			{
				int idEmailBloc = int.Parse(row2["emailbloc_id"].ToString());
				EmailBloc emailBloc = EmailBlocBLL.GetById(idEmailBloc);
				string subject = row["emailsSubject"].ToString();
				if (addEmailBlocNameToTheSubject)
				{
					subject = subject + " - "  + emailBloc.Name;
				}
				
				response = SendDashboardByEmailBloc(subject, emailMessage, 
					idDashboard, fileName, idEmailBloc);
				
				if(!response.Success)
				{
					return response;
				}
			}

			return response;
		}

		public static string RemoveSpecialCharacters(string input)
		{
			// Keeps word characters, whitespace and . ! @ $ % ^ & * ( ) - /; every other character
			// becomes a space.
			return Regex.Replace(input, @"[^\w\s.!@$%^&*()\-\/]", " ");
		}
		
		/// <summary>
		/// Renders a separate PDF for this bloc and mails it to the bloc's addresses. Returns a new
		/// default response on success, or the capture error or mailing response on failure.
		/// </summary>
		public static ResponseDefault SendDashboardByEmailBloc(string subject, string messageText,
			int idDashboard, string fileName, int idEmailBloc)
		{
			ResponseDefault response = new ResponseDefault();
			EmailBloc emailBloc = EmailBlocBLL.GetById(idEmailBloc);
			ExportResult exportResult = ExportDashboardBLL.ExtractPdfOfDashboardFromWebUI(idDashboard, idEmailBloc).Result;
			if (!exportResult.Success)
			{
				response.Success = false;
				response.Message =
					$"Error while capturing the PDF of dashboard through AppServer. Details: {exportResult.ErrorMessage}";
				return response;
			}
			string emails = emailBloc.EmailAddresses;
			ResponseDefault response2 = MailingBLL.SendEmailWithPdfInBase64Format(emails,
				subject, messageText, fileName, exportResult.PdfBase64, exportResult.ImageBase64, idDashboard, "");
			
			if(!response2.Success)
			{
				response = response2;
			}
			
			return response;
		}
		
		/// <summary>
		/// Mails the PDF that was already rendered. Returns a new default response on success, or
		/// the mailing response when it reports failure.
		/// </summary>
		public static ResponseDefault SendDashboardByEmail(ExportResult exportResult, string emails,
			string subject, string messageText,
			int idDashboard,
			string fileName)
		{
			ResponseDefault response = new ResponseDefault();
			ResponseDefault response2 = MailingBLL.SendEmailWithPdfInBase64Format(emails, subject, messageText,
				fileName, exportResult.PdfBase64, exportResult.ImageBase64, idDashboard, "");
			if (!response2.Success)
				response = response2;

			return response;
		}

		
	}
}
