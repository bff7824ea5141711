using System.Linq;
using Selrifen.Capture;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// Writes a capture as a plugin's capture mode does (SDK CaptureUtil): the default "capture" file, then one
    /// file holding each tagged result, serialized as the plugin serializes it, in the order the plugin reads them.
    /// </summary>
    public static class PluginCapture
    {
        public static void Write(string folder, string plugin, string build, string captureName, params (string Tag, object Data)[] records)
        {
            // The SDK keeps the capture folder and flag in static fields: test classes running side by side take turns.
            lock (typeof(PluginCapture))
            {
                CaptureUtil.SetPluginVersion(plugin, build);
                CaptureUtil.SetCaptureDirectory(folder);
                CaptureUtil.SetCaptureFlag("capture");
                using (var main = CaptureUtil.Get())
                using (var capture = CaptureUtil.Get(captureName))
                {
                    foreach (var record in records)
                        capture.WriteCapture(record.Tag, capture.DataContractSerializeObject(record.Data));
                }
            }
        }
    }
}
