using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PowerProtectDM.Api
{
    /// <summary>
    /// Fixed-size pool: the semaphore count always equals the number of queued clients, so every
    /// GetClientAsync must be matched by exactly one ReleaseClient or the pool shrinks for good.
    /// </summary>
    public class HttpClientPool : IDisposable
    {
        // Queue to hold HttpClient instances for reuse.
        private readonly ConcurrentQueue<HttpClient> _clientQueue;

        // Semaphore to limit the number of simultaneous requests.
        private readonly SemaphoreSlim _semaphore;

        // Constructor to initialize the pool with a given number of HttpClient instances.
        public HttpClientPool(int poolSize, Action<HttpClientHandler> configureHandler = null, Uri baseAddress = null)
        {
            // A zero or negative size would leave the semaphore unable to ever grant a client, so
            // it is rejected up front.
            if (poolSize <= 0) 
                throw new ArgumentException("Pool size must be greater than zero.");

            // Initialize the queue and semaphore.
            _clientQueue = new ConcurrentQueue<HttpClient>();
            _semaphore = new SemaphoreSlim(poolSize, poolSize);

            for (int i = 0; i < poolSize; i++)
            {
                // Create a new HttpClientHandler for SSL/TLS and other configurations.
                var handler = new HttpClientHandler();
                // Each client gets its own handler, so the configure callback runs once per client
                // and must be repeatable.
                configureHandler?.Invoke(handler);  // Apply custom handler configurations if provided.

                // Create an HttpClient with the handler.
                var client = new HttpClient(handler);
                if (baseAddress != null) client.BaseAddress = baseAddress;

                _clientQueue.Enqueue(client);  // Add the configured HttpClient to the pool.
            }
        }

        // Asynchronous method to get an HttpClient from the pool, waiting if necessary.
        public async Task<HttpClient> GetClientAsync()
        {
            // The semaphore is awaited before dequeueing, so a successful wait guarantees a queued
            // client as long as releases are paired with gets.
            await _semaphore.WaitAsync();  // Wait for an available HttpClient.
            if (_clientQueue.TryDequeue(out var client))
                return client;  // Return the client if available.

            // This should not happen unless there's a logic error.
            throw new InvalidOperationException("No available HttpClient found.");
        }

        // Release an HttpClient back to the pool.
        public void ReleaseClient(HttpClient client)
        {
            // Enqueue comes before Release so a woken waiter always finds the client in the queue.
            _clientQueue.Enqueue(client);  // Add the client back to the pool.
            _semaphore.Release();  // Release the semaphore to allow other threads to proceed.
        }

        // Dispose all clients when the pool is no longer needed.
        public void Dispose()
        {
            // Dispose of each client in the queue.
            while (_clientQueue.TryDequeue(out var client))
                client.Dispose();

            // Clients that are checked out at this point are not in the queue and are not disposed
            // here.
            _semaphore.Dispose();  // Dispose of the semaphore.
        }
    }
}
