using System.Runtime.Serialization;

namespace AppServer.DataContracts
{
    /// <summary>
    /// Carries the outcome of a callback; ErrorMessage is only meaningful when State is Error.
    /// </summary>
    [DataContract]
    public class CallbackInfo
    {
        [DataMember]
        public CallbackState State { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Used to store the state of the callback result
    /// </summary>
    [DataContract]
    public enum CallbackState
    {
        /// <summary>
        /// InProgress is the first member and so the default value of an unset State.
        /// </summary>
        [EnumMember]
        InProgress,
        [EnumMember]
        Success,
        [EnumMember]
        Error,
    }
}
