/*
 * Fetches a Markdown document over HTTP when the page initialises, converts it to HTML with
 * Markdig, and shows it beside a sidebar in a responsive row.
 */
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Components;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Services;
using Blazorise;
using Markdig;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Pages;

[Route("/docs")]
public class Docs : ComponentBase
{
    [Inject] private UnauthenticatedHttpClient Client { get; set; }

    /// <summary>
    /// Holds the converted HTML; until the fetch completes it keeps its default value and the
    /// column renders empty.
    /// </summary>
    private MarkupString markup;

    protected override async Task OnInitializedAsync()
    {
        base.OnInitialized();

        // Advanced extensions turn on Markdig's extra syntax, such as tables, beyond plain
        // CommonMark.
        MarkdownPipeline pipeline = new MarkdownPipelineBuilder()
            .UseAdvancedExtensions()
            .Build();

        string response = await Client.GetClient()
            .GetStringAsync("docs/docs.md")
            .ConfigureAwait(false);

        // Casting to MarkupString makes Blazor emit the HTML unencoded; the component renders
        // again once this initialisation task finishes.
        markup = (MarkupString)Markdig.Markdown.ToHtml(response, pipeline);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Row>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(rowBuilder =>
        {
            rowBuilder.OpenComponent<DocsSidebar>(2);
            rowBuilder.CloseComponent();
            rowBuilder.AddMarkupContent(3, "\n    ");

            rowBuilder.OpenComponent<Column>(4);
            rowBuilder.AddAttribute(5, "ColumnSize", ColumnSize.Is8.OnDesktop.Is12.OnTablet);
            rowBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(columnBuilder =>
            {
                columnBuilder.AddContent(7, markup);
            }));
            rowBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
