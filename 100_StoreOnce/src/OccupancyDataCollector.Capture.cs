/*
 * Dumps device data over GetResponse into text files in the given folder, unless the Gen4 path
 * takes over. The first pass writes one storage response per service set to a single file. The
 * second pass writes each service set's store responses to its own file. Both passes scan numeric
 * ids upward until a request fails.
 */
using System;
using System.IO;

namespace StoreOnce
{
    partial class OccupancyDataCollector
    {
        public void WriteCapture(string path)
        {
            if (_isGen4)
            {
                WriteCaptureForGen4(path);
                return;
            }

            string storageFile = Path.Combine(path, storageFileName);
            string storageUri;
            int count = 1;
            string responseString;
            // The file is overwritten, and newlines are stripped so each service set's response
            // takes one line.
            using (StreamWriter sw = new StreamWriter(storageFile, false))
            {
                while (true)
                {
                    storageUri = string.Format("/d2dservices/cluster/servicesets/{0}/storage/", count++);

                    // The first failed request ends the scan, so service sets are read only up to
                    // the first gap in the numbering.
                    if (GetResponse(storageUri, out responseString))
                        sw.WriteLine(responseString.Replace("\n", ""));
                    else
                        break;
                    
                }
            }

            int catId = 0;
            count = 1;
            string storeFile = Path.Combine(path, storeFileName);
            while (true)
            {
                catId = 0;
                // The file is created before any request, so a set with no stores still leaves an
                // empty file behind.
                using (StreamWriter sw = new StreamWriter(storeFile, false))
                {
                    while (true)
                    {
                        // Store ids start at 0, while service set numbers start at 1.
                        storageUri = string.Format("/d2dservices/cluster/servicesets/{1}/services/cat/stores/{0}/", catId++, count);

                        if (GetResponse(storageUri, out responseString))
                            sw.WriteLine(responseString.Replace("\n", ""));
                        else
                            break;
                    }
                    // A catId of 1 means the request for store 0 failed, so this set has no stores
                    // and the scan stops.
                    if (catId == 1)
                        break;
                } 
                // The suffix trails the set number by one: set 1 uses storeFileName, set 2 uses
                // the name with "1" before ".txt", and so on.
                storeFile = Path.Combine(path, storeFileName.Replace(".txt", string.Format("{0}.txt", count)));
                count++;
            }
        }
    }
}
