namespace AcronisCyberCloud.Api
{
    /// <summary>
    /// Acronis error codes the plugin names. An error code with no entry in Const.CustomErrors is reported as
    /// UnknownError, whose entry is the "not mapped" one (ACC0000).
    /// </summary>
    public enum AcronisErrorCode : long
    {
        UnknownError = Const.CustomError_NotMapped
    }
}
