/*
 * Starts the WebAssembly client. It mounts App at #app and the head outlet, then registers two
 * HTTP clients against the host's base address, one that adds the access token and one that does
 * not. It also registers the authorization, Fluxor state store, file download and UI component
 * services before running.
 */
using BlazorDownloadFile;
using Blazorise;
using Blazorise.Icons.FontAwesome;
using EcosystemMapGenerator.Presentation.Web.BlazorClient;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Services;
using Fluxor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");

// The back end is served from the same address as the client; every call to it carries the
// signed-in user's token.
builder.Services.AddHttpClient("EcosystemMapGenerator.ServerAPI", client => client.BaseAddress = new Uri(builder.HostEnvironment.BaseAddress))
    .AddHttpMessageHandler<BaseAddressAuthorizationMessageHandler>();
// Components that inject a plain HttpClient get that named client.
builder.Services.AddScoped(sp => sp.GetRequiredService<IHttpClientFactory>().CreateClient("EcosystemMapGenerator.ServerAPI"));
// Wraps a client with the same base address but without the token handler, so its calls do not
// fail with AccessTokenNotAvailableException when no token is available.
builder.Services.AddScoped(_ => new UnauthenticatedHttpClient(new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) }));

builder.Services.AddApiAuthorization();
builder.Services.AddFluxor(options => options.ScanAssemblies(typeof(Program).Assembly));
builder.Services.AddBlazorDownloadFile();
builder.Services.AddBlazorise().AddFontAwesomeIcons();

await builder.Build().RunAsync();
