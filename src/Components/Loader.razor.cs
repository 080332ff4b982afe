/*
 * Renders a fixed loading spinner, with a "Loading..." label for screen readers, as one static
 * markup block; it takes no parameters and keeps no state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components;

public class Loader : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence number 0 is enough because this markup is the component's only render frame.
        builder.AddMarkupContent(0,
            "<div class=\"spinner\">" +
            "<div class=\"spinner-border text-primary\" style=\"width: 3rem; height: 3rem;\" role=\"status\">" +
            "<span class=\"sr-only\">Loading...</span>" +
            "</div>" +
            "</div>");
    }
}
