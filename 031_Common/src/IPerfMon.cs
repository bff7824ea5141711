using System;

namespace Common
{
    /// <summary>
    ///     <para>A running operation timer; Stop (or Dispose) logs the elapsed time.</para>
    /// </summary>
    public interface IPerfMon : IDisposable
    {
        void Stop();
    }
}
