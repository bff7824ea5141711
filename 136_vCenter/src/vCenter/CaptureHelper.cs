/*
 * Replays a stored, deserialized result for a tag in playback instead of running the async call;
 * otherwise runs it and, when capturing, serializes and records its result under the tag.
 */
using System;
using System.Threading.Tasks;
using Selrifen.Capture;

namespace vCenter
{
    public static class CaptureHelper
    {
        /// <summary>
        /// Capture execution method.
        /// </summary>
        public static async Task<T> ExecuteCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag)
        {
            Selrifen.Capture.CaptureUtil capture = Selrifen.Capture.CaptureUtil.Get();

            if (capture.PlayingBack(tag))
            {
                string playback = capture.ReadPlayback(tag);
                return capture.DataContractDeserializeObject<T>(playback);
            }

            T returnObj = await mapperFunc();

            // Writing follows the await, so a throwing mapperFunc records nothing.
            if (capture.Capturing(tag))
            {
                string output = capture.DataContractSerializeObject(returnObj);
                capture.WriteCapture(tag, output);
            }

            return returnObj;
        }

    }
}
