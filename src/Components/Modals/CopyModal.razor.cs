/*
 * Renders a Blazorise confirmation dialog that asks whether to copy a model and hands that model
 * back to the parent when the user confirms. The render tree is built by hand: a modal holding a
 * header with the model's name and a close button, a body sentence, and a footer button that
 * invokes OnSubmit with Model. The inner Blazorise.Modal instance is captured into _modal during
 * rendering. Show and Hide forward to it, so they only work after the first render.
 */
using Blazorise;
using EcosystemMapGenerator.Core.Domain.Model.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Modals;

public class CopyModal<TModel> : ComponentBase
    where TModel : Dubbed, new()
{
    [Parameter] public EventCallback<TModel> OnSubmit { get; set; }
    /// <summary>
    /// Not a [Parameter]. It starts as a new TModel, so Model is non-null on the first render
    /// before any caller assigns it.
    /// </summary>
    public TModel Model { get; set; } = new();
    private Blazorise.Modal _modal;

    public void Show()
    {
        _modal.Show();
    }

    public void Hide()
    {
        _modal.Hide();
    }

    /// <summary>
    /// Sequence numbers are fixed literals that the renderer's diff uses to match frames between
    /// renders, so each frame needs its own number. The ChildContent lambdas read Model.Name when
    /// they run, not when this method runs.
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
                        title.AddMarkupContent(10, "Do you want to copy ");
                        title.AddContent(11, Model.Name);
                        title.AddMarkupContent(12, "?");
                    }));
                    header.CloseComponent();
                    header.OpenComponent<CloseButton>(14);
                    // The header close button only hides the dialog and does not raise OnSubmit.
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
                        text.AddMarkupContent(21, "This will add an exact copy of ");
                        text.AddContent(22, Model.Name);
                        text.AddMarkupContent(23, ".");
                    }));
                    body.CloseComponent();
                }));
                content.CloseComponent();

                content.OpenComponent<ModalFooter>(25);
                content.AddAttribute(26, "ChildContent", (RenderFragment)(footer =>
                {
                    footer.OpenComponent<Button>(27);
                    footer.AddAttribute(28, "Color", Color.Primary);
                    // Only raises OnSubmit with the current Model; nothing here calls Hide
                    // afterwards. Because the callback is created with this as its receiver, this
                    // component re-renders after the callback completes.
                    footer.AddAttribute(29, "Clicked", EventCallback.Factory.Create(this, () => OnSubmit.InvokeAsync(Model)));
                    footer.AddAttribute(30, "ChildContent", (RenderFragment)(button => button.AddContent(31, "Make copy")));
                    footer.CloseComponent();
                }));
                content.CloseComponent();
            }));
            modal.CloseComponent();
        }));
        // A reference capture has to follow the component's attributes and come before
        // CloseComponent. It assigns _modal, which Show and Hide dereference.
        builder.AddComponentReferenceCapture(32, value => _modal = (Blazorise.Modal)value);
        builder.CloseComponent();
    }
}
