/*
 * Renders a static, centred about page inside a Blazorise container: a heading followed by raw
 * HTML paragraphs that credit the concept, the funding, the programming and the maintenance, each
 * with a link. The render tree is built by hand. Each Open call needs a matching Close call, and
 * the sequence numbers stay fixed literals so Blazor can diff one render against the next.
 */
using Blazorise;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Pages;

[Route("/about/")]
public class About : ComponentBase
{
    /// <summary>
    /// Nesting is expressed through ChildContent render fragments, and each lambda writes only
    /// inside the component that owns it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Container>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(containerBuilder =>
        {
            containerBuilder.OpenComponent<Text>(2);
            containerBuilder.AddAttribute(3, "Alignment", TextAlignment.Center);
            containerBuilder.AddAttribute(4, "Size", "HeadingSize.Is1");
            containerBuilder.AddAttribute(5, "class", "mt-5");
            containerBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.OpenComponent<Heading>(7);
                textBuilder.AddAttribute(8, "Size", HeadingSize.Is1);
                textBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(headingBuilder =>
                {
                    headingBuilder.AddContent(10, "About");
                }));
                textBuilder.CloseComponent();
                // AddMarkupContent inserts its string as raw HTML without encoding, so the anchors
                // and line breaks render as elements, while the embedded newlines and indents
                // collapse as ordinary HTML whitespace.
                textBuilder.AddMarkupContent(11,
                    "\n        The concept of the Ecosystem Map Generator is created and developed by Associate Professor,\n        ");
                textBuilder.AddMarkupContent(12,
                    "<a href=\"https://research.university.example/persons/researcher\"><strong>\n                Alex\n                Example\n            </strong></a>, Example University.<br><br>\n        The project is funded by\n        ");
                textBuilder.AddMarkupContent(13,
                    "<a href=\"https://research.university.example/centre\"><strong>\n                Example\n                Research\n                Centre\n            </strong></a>.<br><br>\n        The tool is programmed by\n        ");
                textBuilder.AddMarkupContent(14,
                    "<a href=\"https://profiles.example/developer\"><strong> Sam Developer</strong></a> and maintained by \n        ");
                textBuilder.AddMarkupContent(15,
                    "<a href=\"https://profiles.example/maintainer\"><strong>Robin Maintainer</strong></a>.\n    ");
            }));
            containerBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
