/*
 * Renders nothing and, as soon as it initializes, navigates to the login route with the current
 * full URI percent-escaped into the returnUrl query parameter.
 */
using Microsoft.AspNetCore.Components;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Shared;
#nullable disable
public class RedirectToLogin : ComponentBase
{
    [Inject]
    private NavigationManager Navigation { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
    }

    protected override void OnInitialized()
    {
        Navigation.NavigateTo("authentication/login?returnUrl=" + Uri.EscapeDataString(Navigation.Uri));
    }
}
