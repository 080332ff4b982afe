/*
 * Offers the interaction types held in Fluxor's InteractionTypeState as a bindable Blazorise
 * Select of ids. The selected value is the id string, while each option shows the type's name and
 * carries its description as a title attribute. A disabled null option acts as the prompt when
 * nothing is chosen. Because the class derives from FluxorComponent and injects the state, the
 * option list is rebuilt from the store on every render.
 */
using System.Linq.Expressions;
using Blazorise;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.InteractionTypeUseCase;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Selects;

public class InteractionTypeSelect : FluxorComponent
{
    /// <summary>
    /// Fluxor's base component subscribes to injected state like this one, so a change to the
    /// stored interaction types re-renders the list.
    /// </summary>
    [Inject] private IState<InteractionTypeState> InteractionTypeState { get; set; }
    [Parameter] public string SelectedValue { get; set; }
    [Parameter] public EventCallback<string> SelectedValueChanged { get; set; }
    [Parameter] public Expression<Func<string>> SelectedValueExpression { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Select<string>>(0);
        builder.AddAttribute(1, "SelectedValue", SelectedValue);
        builder.AddAttribute(2, "SelectedValueChanged", EventCallback.Factory.Create<string>(this, SelectedValueChanged));
        builder.AddAttribute(3, "SelectedValueExpression", SelectedValueExpression);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<SelectItem<string>>(5);
            // The null value matches a SelectedValue that has not been set, so an empty binding
            // shows this disabled prompt.
            content.AddAttribute(6, "Value", (string)null);
            content.AddAttribute(7, "Disabled", true);
            content.AddAttribute(8, "ChildContent", (RenderFragment)(item => item.AddContent(9, "Select a interaction type...")));
            content.CloseComponent();

            // Options keep the state's own order, and their values are ids, so two types with the
            // same name stay distinct.
            foreach (var interactionType in InteractionTypeState.Value.InteractionTypes)
            {
                content.OpenComponent<SelectItem<string>>(10);
                content.AddAttribute(11, "Value", interactionType.Id);
                // The description is passed as a title attribute alongside the name, as hover text
                // on the option.
                content.AddAttribute(12, "title", interactionType.Description);
                content.AddAttribute(13, "ChildContent", (RenderFragment)(item => item.AddContent(14, interactionType.Name)));
                content.CloseComponent();
            }
        }));
        builder.AddAttribute(15, "Feedback", (RenderFragment)(feedback =>
        {
            feedback.OpenComponent<ValidationError>(16);
            feedback.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
