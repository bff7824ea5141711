using System;
using System.Reflection;
using System.Threading;

// Compiled into every net48 test assembly (tests/Directory.Build.props). xunit.runner.console unloads the test
// assembly's AppDomain when its tests end, and sets a 1 ms timer (TestFramework.Dispose) just before. Mono 6.8 aborts
// the domain's threads at the unload; an abort that meets its Timer-Scheduler thread while that sorts its timers
// (as it does when the 1 ms timer is set and when it fires) becomes an unhandled InvalidOperationException, and the
// runner hangs on its way out with no result. So the unload waits here, before the threads are aborted, until the
// scheduler waits with no timer falling due in the next moments. On another runtime this does nothing.
internal static class TimerSchedulerAtUnload
{
    private const BindingFlags Fields = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Register() => AppDomain.CurrentDomain.DomainUnload += (_, _) => WaitUntilTheSchedulerIsIdle();

    private static void WaitUntilTheSchedulerIsIdle()
    {
        var scheduler = typeof(Timer).GetNestedType("Scheduler", Fields);
        var instance = scheduler?.GetField("instance", Fields)?.GetValue(null);
        var changed = scheduler?.GetField("changed", Fields)?.GetValue(instance) as WaitHandle;
        var nextRun = scheduler?.GetField("current_next_run", Fields);
        var monotonic = typeof(Timer).GetMethod("GetTimeMonotonic", Fields);
        if (instance == null || changed == null || nextRun == null || monotonic == null)
            return;
        // Idle: waiting, not woken, and its next timer not due within 50 ms. A timer that falls due every few
        // milliseconds would keep it busy: then the unload goes on after a second.
        for (var waited = 0; waited < 1000; waited++)
        {
            lock (instance)
            {
                if (!changed.WaitOne(0) && (long)nextRun.GetValue(instance) > (long)monotonic.Invoke(null, null) + 50 * TimeSpan.TicksPerMillisecond)
                    return;
            }
            Thread.Sleep(1);
        }
    }
}

namespace System.Runtime.CompilerServices
{
    // net48 has no ModuleInitializerAttribute; the compiler takes this one.
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
