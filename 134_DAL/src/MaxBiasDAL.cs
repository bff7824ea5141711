using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using MaxBias = Entities.MaxTimezoneBias;
using TimeZone = Entities.TimeZone;

namespace DAL
{
    /// <summary>
    /// Finds the smallest and largest base UTC offsets among the report servers' time zones.
    /// </summary>
    public class MaxBiasDAL : ItemDAO<MaxBias, TimeZoneBiasMaterializor>
    {
        #region Singleton

        protected MaxBiasDAL()
        {
        }

        public static MaxBiasDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MaxBiasDAL();
                }
                return (MaxBiasDAL)_instance;
            }
        }

        #endregion

        /// <summary>
        /// Retrieves max time zone bias value using criteria.
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns>Returns max time zone bias value using criteria.</returns>
        public MaxBias GetMaxTimezoneBias(Dictionary<string, QueryCriteriaItem> criteria)
        {
            MaxBias maxBias = new MaxBias();

            List<TimeZone> timeZones = TimeZoneDAL.Instance.GetReportServerTimezones(criteria);

            if ((timeZones != null) && timeZones.Any())
            {
                List<TimeZoneInfo> timeZoneInfos = new List<TimeZoneInfo>();

                foreach (var timeZone in timeZones)
                {
                    try
                    {
                        // Only system zones are looked up here, so custom zones are skipped just
                        // like invalid names.
                        timeZoneInfos.Add(TimeZoneInfo.FindSystemTimeZoneById(timeZone.DotNetName));
                    }
                    catch (TimeZoneNotFoundException)
                    {
                        //Do not need to log anything. This happens when
                        //a invalid .NET time zone value is in the db.
                        //ignore the exception and proceed.
                    }
                }

                if (timeZoneInfos.Any())
                {
                    // TimeSpan.Hours drops the minutes, so +05:30 is counted as 5. The base offset
                    // also ignores daylight saving time.
                    maxBias.MinBias = timeZoneInfos.Min(x => x.BaseUtcOffset).Hours;
                    maxBias.MaxBias = timeZoneInfos.Max(x => x.BaseUtcOffset).Hours;
                }
            }

            // If no zone resolves, the object is returned with its default values.
            return maxBias;
        }
    }
}
