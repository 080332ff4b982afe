/*
 * Renders a Blazorise confirmation dialog for deleting a model and passes only the model's Id to
 * the parent when the user confirms. The title names the model, the body warning names its type
 * through ModelType, and a danger-colored Delete button is wired to SubmitAsync. Show and Hide
 * forward to the inner Blazorise.Modal, which is captured into _modal during rendering, so both
 * need the component to have rendered once. Model is not a [Parameter] and starts as a new TModel.
 */
using System;
using System.Threading.Tasks;
using Blazorise;
using EcosystemMapGenerator.Core.Domain.Model.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Modals;

public class DeleteModal<TModel> : ComponentBase
    where TModel : Dubbed, new()
{
    [Parameter] public EventCallback<string> OnSubmit { get; set; }
    public TModel Model { get; set; } = new();
    private Blazorise.Modal _modal;

    /// <summary>
    /// Uses the runtime type, which may be a subclass of TModel, and removes every occurrence of
    /// "Model" from its name. For example, a type named ActorModel gives "Actor", and a name
    /// without "Model" is shown unchanged.
    /// </summary>
    private string ModelType
        => Model.GetType().Name.Replace("Model", "");

    public void Show()
    {
        _modal.Show();
    }

    public void Hide()
    {
        _modal.Hide();
    }

    /// <summary>
    /// Sends Model.Id rather than the model itself, which matches the string payload of OnSubmit.
    /// Nothing here calls Hide, so the dialog stays open after submitting.
    /// </summary>
    private Task SubmitAsync()
        => OnSubmit.InvokeAsync(Model.Id);

    /// <summary>
    /// Sequence numbers are fixed literals that the diff uses to match frames across renders, so
    /// any new frame needs a number of its own. The fragments read Model and ModelType at render
    /// time.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Blazorise.Modal>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(modal =>
        {
            modal.OpenComponent<ModalContent>(2);
            modal.AddAttribute(3, "Centered", true);
            modal.AddAttribute(4, "Size", ModalSize.Large);
            modal.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ModalHeader>(6);
                content.AddAttribute(7, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<ModalTitle>(8);
                    header.AddAttribute(9, "ChildContent", (RenderFragment)(title =>
                    {
                        title.AddMarkupContent(10, "Do you want to delete ");
                        title.AddContent(11, Model.Name);
                        title.AddMarkupContent(12, "?");
                    }));
                    header.CloseComponent();
                    header.OpenComponent<CloseButton>(14);
                    // The header close button only hides the dialog; OnSubmit is not raised.
                    header.AddAttribute(15, "Clicked", EventCallback.Factory.Create(this, Hide));
                    header.CloseComponent();
                }));
                content.CloseComponent();

                content.OpenComponent<ModalBody>(17);
                content.AddAttribute(18, "ChildContent", (RenderFragment)(body =>
                {
                    body.OpenComponent<Text>(19);
                    body.AddAttribute(20, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddMarkupContent(21, "If you delete this ");
                        text.AddContent(22, ModelType);
                        text.AddMarkupContent(23, ", you will loose it forever!");
                    }));
                    body.CloseComponent();
                }));
                content.CloseComponent();

                content.OpenComponent<ModalFooter>(25);
                content.AddAttribute(26, "ChildContent", (RenderFragment)(footer =>
                {
                    footer.OpenComponent<Button>(27);
                    footer.AddAttribute(28, "Color", Color.Danger);
                    footer.AddAttribute(29, "Clicked", EventCallback.Factory.Create(this, SubmitAsync));
                    footer.AddAttribute(30, "ChildContent", (RenderFragment)(button => button.AddContent(31, "Delete")));
                    footer.CloseComponent();
                }));
                content.CloseComponent();
            }));
            modal.CloseComponent();
        }));
        // Captures the Blazorise.Modal instance into _modal. It must come after the component's
        // attributes and before CloseComponent.
        builder.AddComponentReferenceCapture(32, value => _modal = (Blazorise.Modal)value);
        builder.CloseComponent();
    }
}
