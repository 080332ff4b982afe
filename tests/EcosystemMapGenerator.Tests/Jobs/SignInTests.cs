using Bunit;
using EcosystemMapGenerator.Presentation.Web.BlazorClient;

namespace EcosystemMapGenerator.Tests.Jobs;

/// <summary>Job 4: the App's router sends a signed-out visit to a signed-in page to the login, coming back after.</summary>
public class SignInTests
{
    [Fact]
    public void SignedOutVisitToEcosystemsGoesToTheLogin()
    {
        using var client = ClientHarness.SignedOut();
        client.Navigation.NavigateTo("ecosystems");

        client.Ctx.Render<App>();

        Assert.Equal("http://localhost/authentication/login?returnUrl=" + Uri.EscapeDataString("http://localhost/ecosystems"), client.Navigation.Uri);
        client.Ctx.JSInterop.VerifyInvoke("AuthenticationService.signIn");
    }
}
