using System;

namespace Common
{
    /// <summary>
    ///     <para>The rest of Logger: the shared instance and the overloads taking an exception first.</para>
    /// </summary>
    public partial class Logger
    {
        private static readonly Lazy<Logger> instance = new Lazy<Logger>(() => new Logger());

        public static Logger Instance
        {
            get { return instance.Value; }
        }

        public virtual void Fatal(string message, Exception ex)
        {
            Log(Fatal, ex, message);
        }

        public virtual void Error(Exception ex, string message = "")
        {
            Log(Error, ex, message);
        }

        public virtual void Warn(Exception ex, string message = "")
        {
            Log(Warn, ex, message);
        }

        public virtual void Info(Exception ex, string message = "")
        {
            Log(Info, ex, message);
        }
    }
}
