/*
 * Plain holder for one job's media placement: the library, pool, drive pool, device and volume
 * names, keyed by job id.
 */
namespace PelveVel
{
	public class PelveVelJobMediaInfoHistory
	{
		public long JobId { get; set; }

		public string LibrayName { get; set; }

		public string PoolName { get; set; }

		public string DrivePoolName { get; set; }

		public string DeviceName { get; set; }

		public string VolumenName { get; set; }
	}
}
