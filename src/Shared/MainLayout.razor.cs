/*
 * Lays out every routed page as a fixed header holding the navigation bar, a scrolling content
 * area holding the page body followed by the error component, and a fixed footer holding the
 * footer component. The whole tree is built in one pass of BuildRenderTree. Each nested
 * child-content lambda fills the slot of the component opened just before it. Open and close calls
 * must stay balanced, or frames end up under the wrong parent.
 */
using Microsoft.AspNetCore.Components;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Shared;
#nullable disable
public class MainLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The integer passed to each builder call is its sequence number. Blazor's diffing matches
        // frames between renders by these numbers, so they stay fixed literals in source order
        // rather than being computed.
        __builder.OpenComponent<global::Blazorise.Layout>(0);
        __builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<global::Blazorise.LayoutHeader>(2);
            __builder2.AddAttribute(3, "Fixed", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            __builder2.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::EcosystemMapGenerator.Presentation.Web.BlazorClient.Shared.Navbar>(5);
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(6, "\r\n    ");
            __builder2.OpenComponent<global::Blazorise.LayoutContent>(7);
            __builder2.AddAttribute(8, "Margin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.IFluentSpacing>(Blazorise.Padding.Is3));
            // The full-height flex column with overflow-auto lets the page body scroll inside this
            // area while the fixed header and footer stay in place.
            __builder2.AddAttribute(9, "class", "d-flex flex-column h-100 overflow-auto");
            __builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.AddContent(11, Body);
                __builder3.AddMarkupContent(12, "\r\n        ");
                __builder3.OpenComponent<global::EcosystemMapGenerator.Presentation.Web.BlazorClient.Shared.BlazorError>(13);
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(14, "\r\n    ");
            __builder2.OpenComponent<global::Blazorise.LayoutFooter>(15);
            __builder2.AddAttribute(16, "Fixed", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            __builder2.AddAttribute(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::EcosystemMapGenerator.Presentation.Web.BlazorClient.Shared.Footer>(18);
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }
}
