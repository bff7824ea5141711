/*
 * Base response with a success flag and a message, defaulting to success with an empty message.
 */
using System;

namespace Entities
{
    public class ResponseDefaultDTO
    {
        public bool Success { get; set; } = true;
        public string Message { get; set; } = String.Empty;

        public override string ToString()
        {
            return string.Format("Success: {0} Message: {1}", Success, Message);
        }
    }
}
