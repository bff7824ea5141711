/*
 * Converts annotation date ranges between local time and UTC around calls to AnnotationDAL.
 * AddAnnotation and the range query both pass their input dates through
 * PrepareDatesClientsAndTimeZone before calling the DAL. AddAnnotation also stamps creation and
 * modification times and mails the annotation only after a successful insert. The range query
 * converts the stored UTC dates of each result back into the requested zone. A time zone id of 200
 * switches these methods from one fixed zone to per-client zones looked up through TimeZoneBLL.
 */
using System;
using System.Collections.Generic;
using DAL;
using Entities;
using Common;
using BLL.Mailing;
using Common.Enums;
using TimeZone = Entities.TimeZone;

namespace BLL
{
    public class AnnotationBLL
    {
        /// <summary>
        /// Prepare dates & clients for sending into DB.
        /// </summary>
        /// <param name="clientIds"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="timezone_id"></param>
        private static void PrepareDatesClientsAndTimeZone(int[] clientIds, DateTime fromDate, DateTime toDate,
            out DateTime fromDateUtc, out DateTime toDateUtc, int timezone_id)
        {
            // With id 200 and at least one client, the widest UTC window over all clients' zones
            // is kept: the earliest converted start and the latest converted end. Example: a local
            // start of 09:00 for clients in UTC+2 and UTC-5 converts to 07:00 and 14:00 UTC, so
            // 07:00 becomes the start.
            if (clientIds != null && clientIds.Length > 0 && timezone_id == 200)
            {
                TimeZoneInfo clientTimeZoneInfo;

                // Seeded with the extreme values so that the first client's converted dates always
                // replace them.
                DateTime clientFromDate = DateTime.MaxValue;
                DateTime clientToDate = DateTime.MinValue;
                foreach (var clientId in clientIds)
                {
                    TimeZone timeZone = TimeZoneBLL.GetTimeZoneByClientId(clientId);
                    clientTimeZoneInfo = TimeZoneBLL.GetTimeZoneInfoByTimeZone(timeZone);
                    // The kind is reset to Unspecified so the value is read as wall-clock time in
                    // the client's zone; a Local or Utc kind that disagrees with the source zone
                    // makes ConvertTimeToUtc throw.
                    var fromDate1 = DateTime.SpecifyKind(fromDate, DateTimeKind.Unspecified);
                    fromDate1 = TimeZoneInfo.ConvertTimeToUtc(fromDate1, clientTimeZoneInfo);
                    if (fromDate1 < clientFromDate)
                    {
                        clientFromDate = fromDate1;
                    }
                    var toDate1 = DateTime.SpecifyKind(toDate, DateTimeKind.Unspecified);
                    toDate1 = TimeZoneInfo.ConvertTimeToUtc(toDate1, clientTimeZoneInfo);
                    if (toDate1 > clientToDate)
                    {
                        clientToDate = toDate1;
                    }
                }
                // Reached only when the latest converted end still precedes the earliest converted
                // start; both bounds then collapse to the same current time.
                if (clientToDate.CompareTo(clientFromDate) < 0)
                { // it must be incorrect dates (may be in one client's timezone only)
                    clientFromDate = clientToDate = DateTime.Now; // to let user to see current annotation as a current date at least
                }
                fromDateUtc = clientFromDate;
                toDateUtc = clientToDate;
            }
            else
            {
                // Used for every other id, and also for id 200 when the client list is null or
                // empty; both dates are converted from that single zone.
                TimeZoneInfo selfTimeZoneInfo = TimeZoneBLL.GetTimeZoneInfoById(timezone_id);
                fromDateUtc = DateTime.SpecifyKind(fromDate, DateTimeKind.Unspecified);
                fromDateUtc = TimeZoneInfo.ConvertTimeToUtc(fromDateUtc, selfTimeZoneInfo);
                toDateUtc = DateTime.SpecifyKind(toDate, DateTimeKind.Unspecified);
                toDateUtc = TimeZoneInfo.ConvertTimeToUtc(toDateUtc, selfTimeZoneInfo);
            }
        }

        /// <summary>
        /// Stores the annotation with its start and end rewritten to UTC, overwriting the caller's
        /// values on annt, and mails it only when the DAL reports success.
        /// </summary>
        public static void AddAnnotation(Annotation annt, int[] clientIds, long[] backupIds)
        {
            DateTime fromDateUtc = new DateTime();
            DateTime toDateUtc = new DateTime();
            PrepareDatesClientsAndTimeZone(clientIds, annt.StartDate, annt.EndDate, out fromDateUtc, out toDateUtc,
            annt.TimeZoneId);
            annt.StartDate = fromDateUtc;
            annt.EndDate = toDateUtc;
            EDBResult result = AnnotationDAL.Instance.AddAnnotation(annt, clientIds, backupIds);

            // These timestamps are set after the DAL call, so they are the values MailAnnotation
            // receives. With id 200 they stay in UTC; otherwise they are expressed in the
            // annotation's own zone. An existing DateCreated is never replaced.
            DateTime nowUtc = DateTime.UtcNow;
            if (annt.TimeZoneId == 200)
            {
                if (!annt.DateCreated.HasValue)
                {
                    annt.DateCreated = nowUtc;
                }
                annt.DateModified = nowUtc;
            }
            else
            {
                TimeZoneInfo selfTimeZone = TimeZoneBLL.GetTimeZoneInfoById(annt.TimeZoneId);
                if (!annt.DateCreated.HasValue)
                {
                    annt.DateCreated = TimeZoneInfo.ConvertTimeFromUtc(nowUtc, selfTimeZone);
                }
                annt.DateModified = TimeZoneInfo.ConvertTimeFromUtc(nowUtc, selfTimeZone);
            }

            if (result == EDBResult.Success)
            {
                MailingBLL.MailAnnotation(annt, clientIds, annt.EmailAddresses);
            }
        }

        /// <summary>
        /// Plain pass-through; unlike the range query, no time zone conversion is applied to the
        /// returned dates.
        /// </summary>
        public static Annotation GetAnnotationById(int annId)
        {
            return AnnotationDAL.Instance.GetAnnotationById(annId);
        }

        public static void DeleteAnnotation(int annId)
        {
            AnnotationDAL.Instance.DeleteAnnotation(annId);
        }

        /// <summary>
        /// When timeZoneId is null, the dates reach the DAL unchanged and the results come back
        /// unconverted. Otherwise the window is widened to UTC as in AddAnnotation, and each result
        /// is converted back.
        /// </summary>
        public static List<Annotation> GetAnnotationsByClientIdAndDateRange(int[] clientIds, DateTime dateFrom, DateTime dateTo, int? timeZoneId)
        {
            TimeZoneInfo requestedTimeZone = null;
            if (timeZoneId.HasValue)
            {
                DateTime fromDateUtc;
                DateTime toDateUtc;
                PrepareDatesClientsAndTimeZone(clientIds, dateFrom, dateTo, out fromDateUtc, out toDateUtc, timeZoneId.Value);
                dateFrom = fromDateUtc;
                dateTo = toDateUtc;
            }

            List<Annotation> anns = AnnotationDAL.Instance.GetAnnotationsByClientIdAndDateRange(clientIds, dateFrom, dateTo);
            if (timeZoneId.HasValue)
            {
                foreach (var annt in anns)
                {
                    // With id 200, an annotation that has a ClientId is converted into that
                    // client's own zone rather than one shared zone.
                    if (annt.ClientId.HasValue && timeZoneId.Value == 200)
                    {
                        TimeZone timeZone = TimeZoneBLL.GetTimeZoneByClientId(annt.ClientId.Value);
                        requestedTimeZone = TimeZoneBLL.GetTimeZoneInfoByTimeZone(timeZone);
                    }
                    else if (timeZoneId.Value != 200)
                    {
                        requestedTimeZone = TimeZoneBLL.GetTimeZoneInfoById(timeZoneId.Value);
                    }

                    if (requestedTimeZone != null)
                    {
                        // DateCreated is nullable and is converted only when set; all four dates
                        // are treated as UTC values coming from the DAL.
                        annt.DateCreated = annt.DateCreated.HasValue ? TimeZoneInfo.ConvertTimeFromUtc(annt.DateCreated.Value, requestedTimeZone) : (DateTime?)annt.DateCreated;
                        annt.DateModified = TimeZoneInfo.ConvertTimeFromUtc(annt.DateModified, requestedTimeZone);
                        annt.StartDate = TimeZoneInfo.ConvertTimeFromUtc(annt.StartDate, requestedTimeZone);
                        annt.EndDate = TimeZoneInfo.ConvertTimeFromUtc(annt.EndDate, requestedTimeZone);
                    }
                }
            }
            return anns;
        }
    } //end of public class AnnotationBLL

} //end of namespace BLL
