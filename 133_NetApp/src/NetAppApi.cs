/*
 * Wraps calls to a NetApp server through NaServer, turning any exception into a debug log entry
 * and a null result, and converts returned elements to XElement.
 * ExecuteSnapshotListInfoWithCapture adds record and playback: when the tag is playing back, it
 * parses stored XML and makes no server call; otherwise it sends a snapshot-list-info request for
 * one volume, converts the reply and, if the tag is capturing, writes that XML under it. A failed
 * call is recorded as a "<null />" element, which playback turns into a null result.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using NetApp.Manage;
using System.Xml.Linq;

namespace NetApp
{
    class NetAppApi
    {

        /// <summary>
        /// Sends a command given by name; a null or empty command, or any exception, yields null,
        /// so callers see failure only as null with the cause left in the debug log.
        /// </summary>
        public static NaElement InvokeNetAppApi(NaServer NetAppServer, string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                Logger.LogDebug("NetApp API: Invalid parameter command");
                return null;
            }

            try
            {
                Logger.LogDebug("NetApp API: Executing the command {0}", command);
                return NetAppServer.Invoke(command);
            }
            catch (Exception ex)
            {
                Logger.LogDebug("NetApp: {0} failed {1}", "InvokeNetAppApi", ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Same contract as the string overload, for a request already built as an element and sent
        /// with InvokeElem.
        /// </summary>
        public static NaElement InvokeNetAppApi(NaServer NetAppServer, NaElement command)
        {
            if (command == null)
            {
                Logger.LogDebug("NetApp API: Invalid parameter command");
                return null;
            }

            try
            {
                Logger.LogDebug("NetApp API: Executing the command {0}", command.ToString());
                return NetAppServer.InvokeElem(command);
            }
            catch (Exception ex)
            {
                Logger.LogDebug("NetApp: {0} failed {1}", "InvokeNetAppApi", ex.Message);
                return null;
            }
        }



        /// <summary>
        /// Converts by reparsing the element's string form; null input gives null, but an
        /// XmlException is logged and rethrown, so unlike the invoke wrappers a malformed reply
        /// reaches the caller as an exception.
        /// </summary>
        public static XElement ParseNetAppElementToXML(NaElement element)
        {
            if(element == null)
            {
                Logger.LogDebug("NetApp ParseNetAppElementToXML: Invalid parameter element");
                return null;
            }

            XDocument xDoc = null;
            try
            {
                xDoc = XDocument.Parse(element.ToString());
            }
            catch (System.Xml.XmlException xe)
            {
                Logger.LogDebug("NetApp: Failed to parse the element for {0},  error: {1}", element.ToString(), xe.Message);
                throw;
            }

            return xDoc.Root;
        }


        /// <summary>
        /// Executes the snapshot-list-info command for a volume, or reads its result back from the capture
        /// </summary>
        public static XElement ExecuteSnapshotListInfoWithCapture(string tag, NaServer NetAppServer, string volume)
        {
            XElement snapshotsInfoElementFromFile;
            NaElement snapshotListInfoElement;
            if (CaptureUtil.Get().PlayingBack(tag))
            {
                snapshotsInfoElementFromFile = XElement.Parse(CaptureUtil.Get().ReadPlayback(tag));
                // A stored marker turns back into null here.
                if ("<null />" == snapshotsInfoElementFromFile.ToString())
                    return null;
            }
            else
            {
                // Execute the commands:
                snapshotListInfoElement = ExecuteSnapshotListInfo(NetAppServer, volume);

                if (snapshotListInfoElement == null)
                {
                    Logger.LogDebug("NetApp: ExecuteSnapshotListInfo returned null");
                    // The marker keeps a failed call recordable, since the capture stores text and
                    // the playback branch recognises this exact form.
                    snapshotsInfoElementFromFile = XElement.Parse("<null />");
                }
                else
                    snapshotsInfoElementFromFile = ParseNetAppElementToXML(snapshotListInfoElement);

                // Capture the result
                if (CaptureUtil.Get().Capturing(tag))
                    CaptureUtil.Get().WriteCapture(tag, snapshotsInfoElementFromFile.ToString());
            }

            return snapshotsInfoElementFromFile;
        }

        public static NaElement ExecuteSnapshotListInfo(NaServer NetAppServer, string volume)
        {
            // Snapshots
            NaElement snapshotListInfoElement = new NaElement("snapshot-list-info");
            // The request carries a single volume child naming the volume to list.
            NaElement volumeElement = new NaElement("volume", volume);
            snapshotListInfoElement.AddChildElement(volumeElement);
            // Goes through the catching wrapper, so a failed call returns null rather than
            // throwing.
            return InvokeNetAppApi(NetAppServer, snapshotListInfoElement);
        }

    }
}
