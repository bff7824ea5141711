using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using RestSharp;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Factories;
using Selrifen.DataCollection.Connectors.HttpClients;
using Xunit;

namespace Selrifen.DataCollection.Pipeline.Tests;

/// <summary>
/// Capture records each vendor answer in the capture file under a key made of the attempt, the resource and the
/// parameters; playback answers the same request from that file with the vendor gone.
/// </summary>
public class CaptureTests
{
    private static Pipeline CapturePipeline() => new(configure: services =>
    {
        // What 013's DependencyContainer registers for the REST clients.
        services.AddSingleton<IRestClient, CustomRestClient>();
        services.AddSingleton(provider => new Lazy<IRestClient>(() => provider.GetRequiredService<IRestClient>()));
        services.AddSingleton<IClientFactory, ClientFactory>();
    });

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static RestRequest PoolRequest(string baseUrl, string page) =>
        new RestRequest(baseUrl + "api/types/pool/instances").AddQueryParameter("page", page);

    [Fact]
    public async Task PlaybackGivesTheCapturedAnswerWithoutTheVendor()
    {
        using var pipeline = CapturePipeline();
        var baseUrl = $"http://127.0.0.1:{FreePort()}/";
        var vendor = new HttpListener();
        vendor.Prefixes.Add(baseUrl);
        vendor.Start();
        var answering = Task.Run(async () =>
        {
            var context = await vendor.GetContextAsync();
            var body = Encoding.UTF8.GetBytes("{\"entries\":[{\"name\":\"pool-a\",\"sizeTotal\":500}]}");
            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
            context.Response.Close();
        });

        pipeline.Configuration["Capture"] = bool.TrueString;
        var captured = await pipeline.Services.GetRequiredService<IClientFactory>().CreateRestSharpClient()
            .ExecuteAsync(1, PoolRequest(baseUrl, "1"), CancellationToken.None);
        await answering;
        vendor.Stop();

        pipeline.Configuration["Capture"] = bool.FalseString;
        pipeline.Configuration["Playback"] = bool.TrueString;
        var playback = pipeline.Services.GetRequiredService<IClientFactory>().CreateRestSharpClient();
        var replayed = await playback.ExecuteAsync(1, PoolRequest(baseUrl, "1"), CancellationToken.None);

        Assert.Equal(HttpStatusCode.OK, captured.StatusCode);
        Assert.Equal(captured.StatusCode, replayed.StatusCode);
        Assert.Equal(captured.Content, replayed.Content);
        Assert.True(replayed.IsSuccessStatusCode);
        // Another page, or the same page at another attempt, was never recorded.
        await Assert.ThrowsAsync<KeyNotFoundException>(() => playback.ExecuteAsync(1, PoolRequest(baseUrl, "2"), CancellationToken.None));
        await Assert.ThrowsAsync<KeyNotFoundException>(() => playback.ExecuteAsync(2, PoolRequest(baseUrl, "1"), CancellationToken.None));
    }
}
