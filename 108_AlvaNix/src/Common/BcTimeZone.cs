/*
 * Declares a time zone contract that names a zone several ways, gives its standard and daylight
 * biases and its System.TimeZoneInfo, and converts times to and from UTC. Also declares a registry
 * with fixed UTC, local, backup-server and default zones, and lookup by id, by name or by an
 * optional report id.
 */
using System;
using System.Runtime.InteropServices;

namespace AlvaNix.Common
{
	/// <summary>
	/// Interface that corresponds to TBcTimeZone
	/// </summary>
	[ComVisible(false)]
	public interface IBcTimeZone 
	{
		int				TimeZoneId				{ get; }
		string			TimeZoneName			{ get; }	
		string			TimeZoneInfoName		{ get; }
		string			TimeZoneDotNetName		{ get; }
		int				StandardBias			{ get; }
		int				DaylightBias			{ get; }
		System.TimeZoneInfo TimeZoneInfo		{ get; }

		DateTime		ConvertTimeFromUtc	(DateTime value					);
		DateTime		ConvertTimeToUtc	(DateTime value					);
		bool			Equals				(IBcTimeZone other				);
	}

	[ComVisible(false)]
	public interface IBcTimeZones
	{
		IBcTimeZone		Utc						{ get; }
		IBcTimeZone		Local					{ get; }
		IBcTimeZone		BackupServer			{ get; }
		IBcTimeZone		Default					{ get; }

		IBcTimeZone		GetTimeZoneById		( int timeZoneId				);
		IBcTimeZone		GetTimeZoneByName	( string timeZoneName			);
		IBcTimeZone		GetReportTimeZone	( int? reportTimeZoneId			);


	}
}
