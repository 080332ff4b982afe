using Blazorise;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components;

/// <summary>
/// Wraps a Blazorise Button in a div with the "round-button" class and shows a single icon as its
/// content.
/// </summary>
public class RoundButton : ComponentBase
{
    /// <summary>
    ///     The color of the button
    /// </summary>
    [Parameter]
    public Color Color { get; set; }

    /// <summary>
    ///     Whether or not the button is disabled
    /// </summary>
    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>
    ///     Name of icon to be displayed on button
    /// </summary>
    [Parameter]
    public IconName IconName { get; set; }

    /// <summary>
    ///     Callback method
    /// </summary>
    [Parameter]
    public EventCallback OnClick { get; set; }

    /// <summary>
    ///     The size of the button
    /// </summary>
    [Parameter]
    public Size Size { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "round-button");
        builder.OpenComponent<Button>(3);
        builder.AddAttribute(4, "Color", (object)Color);
        builder.AddAttribute(5, "Disabled", Disabled);
        // Forwards the parent's OnClick through a callback created with this component as
        // receiver, so the parent's handler still runs on a click.
        builder.AddAttribute(6, "Clicked", EventCallback.Factory.Create(this, OnClick));
        builder.AddAttribute(7, "Size", (object)Size);
        // Passed as an unmatched attribute, so these classes are added on top of Blazorise's own
        // button classes.
        builder.AddAttribute(8, "class", "btn shadow-lg");
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Icon>(10);
            content.AddAttribute(11, "Name", (object)IconName);
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
