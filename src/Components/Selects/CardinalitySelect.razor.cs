/*
 * Exposes the Cardinality enum as a bindable Blazorise Select, built in code rather than markup. A
 * disabled first option holds the enum's default value as a "choose one" prompt. Every other enum
 * value becomes an option labelled with its name. The parent's SelectedValue, change callback and
 * expression are forwarded, and a ValidationError in Feedback shows any validation message for the
 * bound property.
 */
using System.Linq.Expressions;
using Blazorise;
using EcosystemMapGenerator.Core.Domain.Enums;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Selects;

public class CardinalitySelect : FluxorComponent
{
    [Parameter] public Cardinality SelectedValue { get; set; }
    [Parameter] public EventCallback SelectedValueChanged { get; set; }
    /// <summary>
    /// Forwarding the parent's expression lets Blazorise attach validation state to the parent's
    /// own field instead of to this wrapper.
    /// </summary>
    [Parameter] public Expression<Func<Cardinality>> SelectedValueExpression { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Select<Cardinality>>(0);
        builder.AddAttribute(1, "SelectedValue", SelectedValue);
        // The untyped callback is wrapped so Select<Cardinality> gets the typed callback it
        // expects; the wrapped delegate still receives the chosen value.
        builder.AddAttribute(2, "SelectedValueChanged", EventCallback.Factory.Create<Cardinality>(this, SelectedValueChanged));
        builder.AddAttribute(3, "SelectedValueExpression", SelectedValueExpression);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<SelectItem<Cardinality>>(5);
            // Because the disabled prompt uses default(Cardinality), a model whose cardinality was
            // never set renders showing this prompt.
            content.AddAttribute(6, "Value", default(Cardinality));
            content.AddAttribute(7, "Disabled", true);
            content.AddAttribute(8, "ChildContent", (RenderFragment)(item => item.AddContent(9, "Select a cardinality...")));
            content.CloseComponent();

            // The zero value is skipped here since the placeholder already represents it; this
            // keeps it out of the selectable options.
            foreach (var cardinality in Enum.GetValues<Cardinality>().Where(i => i != default))
            {
                content.OpenComponent<SelectItem<Cardinality>>(10);
                content.AddAttribute(11, "Value", cardinality);
                content.AddAttribute(12, "ChildContent", (RenderFragment)(item => item.AddContent(13, cardinality.ToString())));
                content.CloseComponent();
            }
        }));
        // Feedback holds only a ValidationError, which shows messages for the field named by
        // SelectedValueExpression.
        builder.AddAttribute(14, "Feedback", (RenderFragment)(feedback =>
        {
            feedback.OpenComponent<ValidationError>(15);
            feedback.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
