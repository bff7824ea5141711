/*
 * Holds one log capture file name under the logcapturefilename field.
 */
using Common;

namespace Entities
{
    public class RenraVo
    {
        [FieldName("logcapturefilename")]
        public string LogCaptureFileName { get; set; }
    }
}
