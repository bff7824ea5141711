/*
 * Adapts the AWSCaptureUtility hooks to IGenericClient.ExecuteAsync through a sync and an async
 * entry point that share the same KeyNotFoundException fallback.
 */
using Selrifen.DataCollection.Connectors.Abstractions.GenericClients;
using System.Collections.Concurrent;

namespace Selrifen.DataCollection.Connectors.AWS;

/// <summary>
/// Bridges the AWSCaptureUtility.Override* hooks into IGenericClient.ExecuteAsync,
/// optionally swallowing KeyNotFoundException and returning a default value.
/// </summary>
public static class OverrideBridge
{
    public static T ExecuteSync<T>(
        IGenericClient client,
        Func<object?> operation,
        string resourceTag,
        bool swallow,
        Func<object?>? defaultWrapper)
    {
        try
        {
            // The synchronous operation is wrapped in a completed task; GetAwaiter().GetResult()
            // blocks and rethrows the original exception rather than an AggregateException, so the
            // filter below can match it.
            return client.ExecuteAsync<T>(
                    () => Task.FromResult(operation()),
                    resourceTag,
                    new Dictionary<string, string>(),
                    1,
                    default,
                    null)
                .GetAwaiter().GetResult();
        }
        catch (KeyNotFoundException) when (swallow)
        {
            // Reached only when swallow is true, otherwise the exception propagates. With no
            // defaultWrapper the result is default(T); else the wrapper's value is cast to T,
            // throwing InvalidCastException on a type mismatch.
            return defaultWrapper is null ? default! : (T)defaultWrapper()!;
        }
    }

    public static async Task<T> ExecuteAsync<T>(
        IGenericClient client,
        Func<Task<object?>> operation,
        string resourceTag,
        bool swallow,
        Func<object?>? defaultWrapper)
    {
        try
        {
            return await client.ExecuteAsync<T>(operation, resourceTag, new Dictionary<string, string>(), 1, default, null);
        }
        catch (KeyNotFoundException) when (swallow)
        {
            return defaultWrapper is null ? default! : (T)defaultWrapper()!;
        }
    }
}
