namespace AwsNative
{
    /// <summary>
    /// The collectors read the AWS SDK's model dates as plain DateTime values; the SDK built here (AWSSDK v4) gives
    /// them as DateTime?, with an unset date as null where the older SDK gave DateTime's default.
    /// </summary>
    internal static class SdkNullableExtensions
    {
        public static DateTime ToUniversalTime(this DateTime? value) => value.GetValueOrDefault().ToUniversalTime();
    }
}
