namespace Common.Enums
{
	/// <summary>
	/// Result of a metrics run. Values follow the generated copy (022 PelroRix/Enums.cs: Fail 0,
	/// DismissedDueToDateLtoeRecentRun 1, Success 2, UntrackedException 3); the server returns
	/// GeneralFailure/NotRun and PMMetricsDisabled/TelemetryDisabled where the client reads Failure and
	/// Disabled.
	/// </summary>
	public enum ERunMetricsResult
	{
		Failure = 0,
		GeneralFailure = Failure,
		NotRun = Failure,

		Disabled = 1,
		PMMetricsDisabled = Disabled,
		TelemetryDisabled = Disabled,

		Success = 2,
	}
}
