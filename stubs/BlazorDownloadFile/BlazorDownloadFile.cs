// Stand-in for BlazorDownloadFile, written from the project's callers: saves a stream as a file in the browser.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace BlazorDownloadFile;

public interface IBlazorDownloadFileService
{
    Task DownloadFile(string fileName, Stream stream, string contentType);
}

// Reads the stream (from its current position) to base64 and hands it to window.blazorDownloadFile,
// defined in _content/BlazorDownloadFile/blazorDownloadFile.js.
internal sealed class BlazorDownloadFileService : IBlazorDownloadFileService
{
    private readonly IJSRuntime js;

    public BlazorDownloadFileService(IJSRuntime js) => this.js = js;

    public async Task DownloadFile(string fileName, Stream stream, string contentType)
    {
        using var buffer = new MemoryStream();
        await stream.CopyToAsync(buffer);
        await js.InvokeVoidAsync("blazorDownloadFile", fileName, Convert.ToBase64String(buffer.ToArray()), contentType);
    }
}

public static class BlazorDownloadFileServiceCollectionExtensions
{
    public static IServiceCollection AddBlazorDownloadFile(this IServiceCollection services) =>
        services.AddScoped<IBlazorDownloadFileService, BlazorDownloadFileService>();
}
