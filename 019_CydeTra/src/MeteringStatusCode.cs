namespace CydeTra
{
    /// <summary>
    /// The outcome of reporting usage to the marketplace, recorded as the metering status (AddAwsMeteringStatus's
    /// status). EndPointFailure, CreateMeterClientFailure and DuplicateRequestFailure are failures on the marketplace's
    /// side, which don't count against the customer.
    /// </summary>
    public enum MeteringStatusCode
    {
        Okay = 0,
        Failed = 1,
        UnExpectedExpection = 2,
        EndPointFailure = 3,
        CreateMeterClientFailure = 4,
        DuplicateRequestFailure = 5,
    }
}
