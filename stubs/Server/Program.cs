// Stand-in for the back end and the sign-in server: hosts the built client, answers its REST API
// from memory (Api.cs) and signs users in with a small OpenID Connect server (SignIn.cs).
using EcosystemMapGenerator.Server;

var builder = WebApplication.CreateBuilder(args);
// The client's files are static web assets of the referenced project; outside Development they are
// only found through the build's manifest when asked for explicitly.
if (!builder.Environment.IsDevelopment()) builder.WebHost.UseStaticWebAssets();
builder.Services.AddSingleton<Store>();
builder.Services.AddSingleton<SignIn>();

var app = builder.Build();
app.UseBlazorFrameworkFiles();
app.UseStaticFiles();
app.MapSignIn();
app.MapApi();
app.MapFallbackToFile("index.html");
app.Run();
