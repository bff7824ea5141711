/*
 * Converts streams to byte arrays and Base64 text and writes bytes to files. The stream helpers
 * rewind seekable streams first, so they return the whole content rather than only what lies after
 * the current position. The file writers fall back to a timestamped name in a fixed temp folder
 * when the path is "auto".
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

#endregion

namespace Common
{
    public class UtilIO
    {
        public static byte[] StreamToByteArray(Stream stream)
        {
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }

            // ToArray returns the full content whatever the position. Non-seekable streams are
            // copied from wherever they currently stand.
            if (stream is MemoryStream)
            {
                return ((MemoryStream)stream).ToArray();
            }
            else
            if (stream.CanSeek)
            {
                var buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);
                return buffer;
            }
            else
            {
                using (var inputBuffer = new MemoryStream())
                {
                    stream.CopyTo(inputBuffer);
                    return inputBuffer.ToArray();
                }
            }
        }
        public static Stream Base64ToStream(string base64String)
        {
            var content = Convert.FromBase64String(base64String);
            return new MemoryStream(content);
        }
        public static string StreamToBase64(Stream stream)
        {
            byte[] content;

            if (stream == null || !stream.CanRead)
            {
                throw new ArgumentException("Stream cant be read");
            }

            if (stream.CanSeek)
            {
                stream.Seek(0, SeekOrigin.Begin);
            }

            using (var binaryReader = new BinaryReader(stream))
            {
                // Disposing the BinaryReader also closes the stream, so callers can't use the
                // stream after this call.
                content = stream.CanSeek ? binaryReader.ReadBytes((int)stream.Length) : StreamToByteArray(stream);
            }

            return Convert.ToBase64String(content);
        }
        private static string autoFileName(string prefix, string extension)
        {
            // Uses local time to the second; e.g. prefix excel-file with extension xlsx gives
            // excel-file--<yyyy-MM-dd-HH-mm-ss>.xlsx. Two writes within the same second get the
            // same name, and the later one overwrites the file.
            var currentDate = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
            return @"c:\temp\" + prefix + "--" + currentDate + "." + extension;
        }
        public static void WriteStreamAsExcelFile(Stream stream, string filePath = "auto")
        {
            var content = StreamToByteArray(stream);
            if (filePath == "auto") { filePath = autoFileName("excel-file", "xlsx"); }
            File.WriteAllBytes(filePath, content);
        }
        public static void WriteBase64AsExcelFile(string base64 , string filePath= "auto")
        {
            var content = Convert.FromBase64String(base64);
            if (filePath == "auto") { filePath = autoFileName("excel-file", "xlsx"); }
            File.WriteAllBytes(filePath, content);
        }

        public static void PlotStreamInTextfile(Stream stream, string filePath = "auto")
        {
            var content = StreamToByteArray(stream);
            PlotBytesInTextfile(content, filePath);
        }
        public static void PlotBytesInTextfile(byte[] bytes, string filePath = "auto")
        {
            if (filePath == "auto") { filePath = autoFileName("bytes-file", "txt"); }
            using (StreamWriter writer = new StreamWriter(path: filePath, append: false))
            {
                // Writes each byte as its decimal value, 0 to 255, one per line; append: false
                // replaces any existing file.
                foreach (var line in bytes)
                {
                    writer.WriteLine(line.ToString());
                }
            }
        }
    }
}
