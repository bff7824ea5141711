/*
 * Maps status codes and names to report icons of type T, where each derived class supplies the
 * actual icons for one output kind. The constructor fills the dictionary through RegisterIcons,
 * which reads the abstract icon properties. Derived auto-property initializers run before this
 * base constructor, so those properties already hold values when they are read. Lookups through
 * the hiding indexer return MissingMapping instead of throwing. Two static helpers let derived
 * classes replace a built-in Bitmap with an image file on disk, and they keep the built-in image
 * when loading goes wrong.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Selrifen.Reporting.Renderers.Icons
{
    internal abstract class BaseReportIconRepository<T> : Dictionary<string, T>, IReportIconRepository<T>
    {
        public abstract T RedX { get; }

        public abstract T CustomRedX { get; }

        public abstract T GrayCheck { get; }

        public abstract T GreenCheck { get; }

        public abstract T YellowDash { get; }

        public abstract T IpFailed { get; }

        public abstract T IpFuture { get; }

        public abstract T IpInProgress { get; }

        public abstract T IpMissedWindow { get; }

        public abstract T IpQueued { get; }

        public abstract T IpRestarted { get; }

        public abstract T IpSuccess { get; }

        public abstract T IpSevered { get; }

        public abstract T PageLogo { get; }

        public abstract T MissingMapping { get; }

        public abstract T UnexpectedMissing { get; }

        public abstract T NotScheduled { get; }



        /// <summary>
        /// Calls the virtual RegisterIcons from the constructor, so an override runs before the
        /// derived class's constructor body, and fields set in that body are still unset at this
        /// point.
        /// </summary>
        protected BaseReportIconRepository()
        {
            RegisterIcons();
        }

        /// <summary>
        /// Several keys share one icon: "-999" and "UnexpectedMissing" both give UnexpectedMissing,
        /// and "-888" and "NotScheduled" both give NotScheduled. Each assignment goes through the
        /// indexer setter below, so a repeated key overwrites its entry instead of throwing.
        /// </summary>
        protected virtual void RegisterIcons()
        {
            this["F"] = RedX;
            this["CustomF"] = CustomRedX;
            this["E"] = GrayCheck;
            this["S"] = GreenCheck;
            this["-999"] = UnexpectedMissing;
            this["UnexpectedMissing"] = UnexpectedMissing;
            this["NotScheduled"] = NotScheduled;
            this["-888"] = NotScheduled; 
            this["P"] = YellowDash;
            this["FailedIP"] = IpFailed;
            this["Future"] = IpFuture;
            this["Running"] = IpInProgress;
            this["MissedWindow"] = IpMissedWindow;
            this["Pending"] = IpQueued;
            this["Restarted"] = IpRestarted;
            this["SuccessIP"] = IpSuccess;
            this["PageLogo"] = PageLogo;
            this["Missing"] = MissingMapping;
        }

        /// <summary>
        /// Hides the Dictionary indexer, so only code holding the repository's own type gets the
        /// fallback; reads through a Dictionary&lt;string, T&gt; reference still throw for unknown
        /// keys. Example: this["X"] with no "X" entry returns MissingMapping.
        /// </summary>
        public new T this[string iconName]
        {
            get { return TryGetValue(iconName, out T value) ? value : MissingMapping; }
            set { base[iconName] = value; }
        }

        /// <summary>
        /// Uses a copy under CommonApplicationData\DalneNo\images named after the file. On first
        /// use it is seeded from path, or from the default image, so customers can replace it. Any
        /// failure falls back to the default.
        /// </summary>
        protected static Bitmap GetAlternateImage(Bitmap defaultImage, string path)
        {
            Bitmap image = defaultImage;

            // Only the file name of path decides where the copy lives; for example, path
            // \..\WebUI\Images\pdflogo.png maps to
            // CommonApplicationData\DalneNo\images\pdflogo.png.
            var fileName = Path.GetFileName(path);

            var customerImage = Path.Combine(
                Environment.GetFolderPath(
                    Environment.SpecialFolder.CommonApplicationData),
                "DalneNo", "images", fileName);

            Trace.TraceLog("ReportExport - Looking for custom image at: " + customerImage);

            // One export at a time: another could read the copy while this one writes it. Both
            // repositories (each T) seed the same file, so the lock is the open type's.
            lock (typeof(BaseReportIconRepository<>))
            try
            {
                // Seeding happens only while the copy is absent; once it exists, later changes to
                // path or to the default image have no effect until the copy is deleted.
                if (!File.Exists(customerImage))
                {
                    var customerImageFolder = Path.GetDirectoryName(customerImage);
                    if (!Directory.Exists(customerImageFolder))
                    {
                        Directory.CreateDirectory(customerImageFolder);
                    }

                    //if the file exists, copy it only. Otherwise, save the image
                    if (File.Exists(path))
                    {
                        File.Copy(path, customerImage, true);
                    }
                    else
                    {
                        defaultImage.Save(customerImage);
                    }
                }

                // Reads the whole file into memory before decoding, so the file handle is closed
                // by the time the Bitmap is built.
                using (var memStream = new MemoryStream(File.ReadAllBytes(customerImage)))
                {
                    image = new Bitmap(memStream);
                }
            }
            catch (Exception e)
            {
                Trace.TraceErrorLog("ReportExport - Unable to load image: " + customerImage, e);
                image = defaultImage;
            }

            return image;
        }

        /// <summary>
        /// Unlike GetAlternateImage, this reads the file beside the running assembly directly and
        /// makes no copy. The path is joined by plain concatenation, so path must start with a
        /// separator: an assembly folder C:\app\bin plus \..\WebUI\images\x.png gives
        /// C:\app\bin\..\WebUI\images\x.png.
        /// </summary>
        protected static Bitmap GetAlternateImageCustomFailureIcon(Bitmap defaultImage, string path)
        {
            Bitmap image = defaultImage;

                string imagePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + path;
            Trace.TraceLog("ReportExport - Looking for custom image at:" + imagePath);

            if (!File.Exists(imagePath))
            {
                Trace.TraceLog("ReportExport - custom image does not exist at:" + imagePath + "\tUsing default image.");
                return defaultImage;
            }

            try
            {
                // The cast sits inside the try, so a file that decodes to an image other than a
                // Bitmap also leaves the default in place.
                image = (Bitmap) Image.FromFile(imagePath);
                Trace.TraceLog("ReportExport - Custom image loaded:" + imagePath);
            }
            catch (Exception e)
            {
                Trace.TraceErrorLog("ReportExport - Unable to load custom image:" + imagePath,e);
            }
            return image;
        }
    }
}
