/*
 * Computes the smallest and largest standard UTC offsets, in whole hours, among the report-server
 * time zones selected by the criteria. It gets the zones from TimeZoneDAL.GetReportServerTimezones
 * and resolves each DotNetName against the host's time zone database. It then takes the minimum
 * and maximum BaseUtcOffset of the resolved zones.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Entities;
using TimeZone = Entities.TimeZone;

namespace DAL
{
    public class MaxBiasDAL : ItemDAO<MaxTimezoneBias, TimeZoneBiasMaterializor>
    {
        protected MaxBiasDAL() {}

        public static MaxBiasDAL Instance
        {
            get
            {
                // The instance lives in the inherited _instance field and is cast back to this
                // type when returned.
                if (_instance == null)
                {
                    _instance = new MaxBiasDAL();
                }
                return (MaxBiasDAL)_instance;
            }
        }

        public MaxTimezoneBias GetMaxTimezoneBias(Dictionary<string, QueryCriteriaItem> criteria)
        {
			// If no zones come back, or none resolve, MinBias and MaxBias keep the defaults of a
			// new MaxTimezoneBias.
			MaxTimezoneBias ret = new MaxTimezoneBias();

			List<TimeZone> servertimezones = TimeZoneDAL.Instance.GetReportServerTimezones(criteria);
            if ((servertimezones != null) && servertimezones.Any())
            {
                List<System.TimeZoneInfo> systimezones = new List<System.TimeZoneInfo>();
                foreach (TimeZone tz in servertimezones)
                {
                    try
                    {
                        // An id the host does not know is skipped, so one bad record does not fail
                        // the whole result.
                        systimezones.Add(System.TimeZoneInfo.FindSystemTimeZoneById(tz.DotNetName));
                    }
                    catch (System.TimeZoneNotFoundException)
                    {
                    }
                }

                if (systimezones.Any())
                {
					// BaseUtcOffset ignores daylight saving, and .Hours drops minutes: +5:30 gives
					// 5, and -3:30 gives -3.
					ret.MinBias = systimezones.Min(x => x.BaseUtcOffset).Hours;
					ret.MaxBias = systimezones.Max(x => x.BaseUtcOffset).Hours;
                }
            }
			return ret;
		}
    }
}
