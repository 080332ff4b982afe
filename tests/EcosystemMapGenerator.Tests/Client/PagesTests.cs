/*
 * Renders the public pages in bUnit and checks what a visitor sees. The Home links depend on
 * whether the user is signed in, and About carries its credits. Every Docs sidebar anchor must
 * lead to a heading, and the nested sidebar entries must fold. Docs fetches its content through an
 * UnauthenticatedHttpClient. RenderDocs registers one whose handler answers from the repository's
 * src/wwwroot folder, which it finds by walking up from the test binaries to the solution file.
 */
using System.Net;
using System.Text.RegularExpressions;
using Bunit;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Pages;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Services;
using Microsoft.Extensions.DependencyInjection;
using Home = EcosystemMapGenerator.Presentation.Web.BlazorClient.Pages.Index;

namespace EcosystemMapGenerator.Tests.Client;

/// <summary>The public pages: Home, About and Docs (with its sidebar).</summary>
public class PagesTests : BunitContext
{
    [Theory]
    [InlineData(false, "authentication/register Register|authentication/login Login")]
    [InlineData(true, "ecosystems Go to your Ecosystems")]
    public void HomeOffersGuestsRegisterAndLoginAndUsersTheirEcosystems(bool signedIn, string expected)
    {
        var auth = AddAuthorization();
        if (signedIn) auth.SetAuthorized("alice");

        // Only in-app links are compared, so absolute http links are dropped. Each remaining link
        // becomes "href text", so targets and captions are checked together, in page order.
        var links = Render<Home>().FindAll("a").Where(a => !a.GetAttribute("href")!.StartsWith("http"))
            .Select(a => a.GetAttribute("href") + " " + a.TextContent.Trim());

        // The expected string splits on '|' into one entry per link. The sequence comparison fails
        // on an extra, missing or reordered link.
        Assert.Equal(expected.Split('|'), links);
    }

    [Fact]
    public void AboutShowsTheCredits()
    {
        var cut = Render<About>();
        Assert.Equal("About", cut.Find("h1").TextContent.Trim());
        Assert.Contains("The concept of the Ecosystem Map Generator is created and developed by", cut.Markup);
        Assert.Contains("Robin Maintainer", cut.Find("a[href='https://profiles.example/maintainer']").TextContent);
    }

    private IRenderedComponent<Docs> RenderDocs()
    {
        // The client is registered before Render so the page's injected client resolves to the
        // file-serving handler. The base address gives relative request paths a root to resolve
        // against.
        Services.AddSingleton(new UnauthenticatedHttpClient(new HttpClient(new ShippedFiles()) { BaseAddress = new Uri("http://localhost/") }));
        return Render<Docs>();
    }

    [Fact]
    public void DocsHaveAHeadingForEverySidebarAnchor()
    {
        var cut = RenderDocs();
        // The docs content arrives asynchronously, so the test waits for the first h2 before it
        // reads the anchors.
        cut.WaitForAssertion(() => cut.Find("h2"));

        var anchors = cut.FindAll("nav.sidebar a[onclick]")
            .Select(a => Regex.Match(a.GetAttribute("onclick")!, @"document\.location\.hash='([^']+)'").Groups[1].Value).ToList();

        Assert.Equal(34, anchors.Count);
        // Each id must belong to a heading element. AngleSharp reports HTML tag names in upper
        // case, so the pattern is H1 to H6.
        Assert.All(anchors, id => Assert.Matches("^H[1-6]$", cut.Find($"[id='{id}']").TagName));
    }

    [Fact]
    public void DocsSidebarEntriesWithSubItemsFoldAndUnfold()
    {
        var cut = RenderDocs();
        List<AngleSharp.Dom.IElement> Foldable() => cut.FindAll("div.nav-link").Where(l => l.QuerySelector("i") != null).ToList();
        // A nav-link div that holds an icon is a foldable entry, and its next sibling holds its
        // sub-items.
        Assert.Equal(6, Foldable().Count); // 7, 8, 8.4, 8.5, 8.6, 8.7

        // Each entry starts unfolded: one click adds d-none to the sub-items and a second click
        // removes it. Foldable() is queried again after each click because a re-render can replace
        // the elements.
        for (var i = 0; i < 6; i++)
        {
            Assert.DoesNotContain("d-none", Foldable()[i].NextElementSibling!.ClassName);
            Foldable()[i].Click();
            Assert.Contains("d-none", Foldable()[i].NextElementSibling!.ClassName);
            Foldable()[i].Click();
            Assert.DoesNotContain("d-none", Foldable()[i].NextElementSibling!.ClassName);
        }
    }

    /// <summary>Serves the files shipped in src/wwwroot, as the client's host does.</summary>
    private sealed class ShippedFiles : HttpMessageHandler
    {
        /// <summary>
        /// Resolved once per run. FindSolution recurses up from the test output directory until it
        /// sees the .sln file, and src/wwwroot is taken under that folder.
        /// </summary>
        private static readonly string Root = Path.Combine(FindSolution(new DirectoryInfo(AppContext.BaseDirectory)), "src", "wwwroot");

        private static string FindSolution(DirectoryInfo dir) =>
            dir.GetFiles("EcosystemMapGenerator.sln").Length > 0 ? dir.FullName : FindSolution(dir.Parent!);

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The request path, without its leading slash, is mapped under Root. An existing file
            // comes back as 200 with its bytes, and any other path as 404 with no content.
            var file = Path.Combine(Root, request.RequestUri!.AbsolutePath.TrimStart('/'));
            return Task.FromResult(File.Exists(file)
                ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent(File.ReadAllBytes(file)) }
                : new HttpResponseMessage(HttpStatusCode.NotFound));
        }
    }
}
