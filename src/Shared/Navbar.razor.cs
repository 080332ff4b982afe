/*
 * Renders the top navigation bar: a brand link to the home route, a toggler, and a menu split into
 * a left group of page links and a right group with an About button and the login display. The
 * Ecosystems link sits inside an AuthorizeView, so only signed-in users see it. Every link is a
 * BarLink whose To value is a route path, and all content is built in a single BuildRenderTree
 * pass of nested child-content lambdas.
 */
using Microsoft.AspNetCore.Components;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Shared;
#nullable disable
public class Navbar : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::Blazorise.Bar>(0);
        // With the Desktop breakpoint, Blazorise shows the menu expanded on desktop-width screens
        // and collapses it below that width, where the BarToggler opens and closes it.
        __builder.AddAttribute(1, "Breakpoint", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Blazorise.Breakpoint>(global::Blazorise.Breakpoint.Desktop));
        __builder.AddAttribute(2, "Background", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Blazorise.Background>(global::Blazorise.Background.Light));
        __builder.AddAttribute(3, "Theme", "Theme.Light");
        __builder.AddAttribute(4, "class", "shadow-sm");
        __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            // The brand is itself a link to the root route, so clicking the icon and title goes to
            // the same page as Home.
            __builder2.OpenComponent<global::Blazorise.BarLink>(6);
            __builder2.AddAttribute(7, "To", "/");
            __builder2.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::Blazorise.BarBrand>(9);
                __builder3.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<global::Blazorise.Icon>(11);
                    // The icon name is a Font Awesome class, so the icon only draws when that icon
                    // set is loaded for the page.
                    __builder4.AddAttribute(12, "Name", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>("fa-project-diagram"));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(13, " Ecosystem Map Generator\n        ");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(14, "\n    ");
            // BarToggler shows and hides the BarMenu that follows it on screens narrower than the
            // breakpoint.
            __builder2.OpenComponent<global::Blazorise.BarToggler>(15);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(16, "\n    ");
            __builder2.OpenComponent<global::Blazorise.BarMenu>(17);
            __builder2.AddAttribute(18, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::Blazorise.BarStart>(19);
                __builder3.AddAttribute(20, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<global::Blazorise.BarLink>(21);
                    __builder4.AddAttribute(22, "To", "/");
                    __builder4.AddAttribute(23, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        // Home and Docs sit outside AuthorizeView, so anonymous users see them
                        // too.
                        __builder5.AddMarkupContent(24, "\n                Home\n            ");
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(25, "\n            ");
                    // With no Roles or Policy set, AuthorizeView renders its ChildContent for any
                    // authenticated user and nothing for anonymous ones. The context argument
                    // carries the AuthenticationState, but the link does not use it.
                    __builder4.OpenComponent<global::Microsoft.AspNetCore.Components.Authorization.AuthorizeView>(26);
                    __builder4.AddAttribute(27, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (__builder5) =>
                    {
                        __builder5.OpenComponent<global::Blazorise.BarLink>(28);
                        __builder5.AddAttribute(29, "To", "/ecosystems");
                        __builder5.AddAttribute(30, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            __builder6.AddMarkupContent(31, "\n                    Ecosystems\n                ");
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(32, "\n            ");
                    __builder4.OpenComponent<global::Blazorise.BarLink>(33);
                    __builder4.AddAttribute(34, "To", "/docs");
                    __builder4.AddAttribute(35, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.AddMarkupContent(36, "\n                Docs\n            ");
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(37, "\n        ");
                // BarEnd pushes its items to the far side of the bar, away from the BarStart
                // group.
                __builder3.OpenComponent<global::Blazorise.BarEnd>(38);
                __builder3.AddAttribute(39, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<global::Blazorise.BarLink>(40);
                    __builder4.AddAttribute(41, "To", "/about");
                    __builder4.AddAttribute(42, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        // The About entry is drawn as a light button inside the link, so clicking
                        // the button follows the link's route.
                        __builder5.OpenComponent<global::Blazorise.Button>(43);
                        __builder5.AddAttribute(44, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Blazorise.Color>(Blazorise.Color.Light));
                        __builder5.AddAttribute(45, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                        {
                            // AddContent writes plain text, which Blazor encodes. The other labels
                            // use AddMarkupContent, which inserts raw markup.
                            __builder6.AddContent(46, "About");
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(47, "\n            ");
                    // LoginDisplay comes last in the right-hand group, after the About button.
                    __builder4.OpenComponent<global::EcosystemMapGenerator.Presentation.Web.BlazorClient.Shared.LoginDisplay>(48);
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }
}
