/*
 * Renders a Blazorise dialog that edits a model's Name and Description in place and hands that
 * same model object back to the parent on save. The text inputs are two-way bound, and their
 * change callbacks write directly into Model, so Model already holds the edits before Save is
 * clicked. Save raises OnSubmit with Model. Close and the header close button only call Hide,
 * which leaves any typed changes in Model. _modal is captured during rendering, so Show and Hide
 * work only after the first render.
 */
using System;
using System.Linq.Expressions;
using Blazorise;
using EcosystemMapGenerator.Core.Domain.Model.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Modals;

public class EditModal<TModel> : ComponentBase
    where TModel : Dubbed, new()
{
    [Parameter] public EventCallback<TModel> OnSubmit { get; set; }
    /// <summary>
    /// Not a [Parameter]: the caller assigns it, and the inputs below write into whatever object
    /// Model refers to.
    /// </summary>
    public TModel Model { get; set; } = new();
    private Blazorise.Modal _modal;

    /// <summary>
    /// Takes the runtime type name and removes every "Model" from it, so ActorModel becomes
    /// "Actor". It appears in the title ("Edit Actor") and on the Save button ("Save Actor").
    /// </summary>
    private string ModelType =>Model.GetType().Name.Replace("Model", "");
    
    public void Show()
    {
        _modal.Show();
    }

    public void Hide()
    {
        _modal.Hide();
    }

    /// <summary>
    /// Sequence numbers are fixed literals that the diff uses to match frames across renders, so
    /// any new frame needs its own number. The fragments read Model when they run, not when this
    /// method runs.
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
                        title.AddMarkupContent(10, "Edit ");
                        title.AddContent(11, ModelType);
                    }));
                    header.CloseComponent();
                    header.OpenComponent<CloseButton>(13);
                    // The header close button only hides the dialog; nothing already typed is
                    // reverted.
                    header.AddAttribute(14, "Clicked", EventCallback.Factory.Create(this, Hide));
                    header.CloseComponent();
                }));
                content.CloseComponent();

                content.OpenComponent<ModalBody>(16);
                content.AddAttribute(17, "ChildContent", (RenderFragment)(body =>
                {
                    body.OpenComponent<Field>(18);
                    body.AddAttribute(19, "ChildContent", (RenderFragment)(field =>
                    {
                        field.OpenComponent<FieldLabel>(20);
                        field.AddAttribute(21, "ChildContent", (RenderFragment)(label => label.AddContent(22, "Name")));
                        field.CloseComponent();
                        field.OpenComponent<TextEdit>(24);
                        field.AddAttribute(25, "Placeholder", "Enter name...");
                        // Text, TextChanged and TextExpression together form the two-way binding.
                        // Text shows the current value, TextChanged stores each edit into
                        // Model.Name, and TextExpression identifies the bound member for Blazorise
                        // validation. The callback is created with this as its receiver, so the
                        // component re-renders after each change.
                        field.AddAttribute(26, "Text", Model.Name);
                        field.AddAttribute(27, "TextChanged", EventCallback.Factory.Create<string>(this, value => Model.Name = value));
                        field.AddAttribute(28, "TextExpression", (Expression<Func<string>>)(() => Model.Name));
                        field.CloseComponent();
                    }));
                    body.CloseComponent();

                    body.OpenComponent<Field>(30);
                    body.AddAttribute(31, "ChildContent", (RenderFragment)(field =>
                    {
                        field.OpenComponent<FieldLabel>(32);
                        field.AddAttribute(33, "ChildContent", (RenderFragment)(label => label.AddContent(34, "Description")));
                        field.CloseComponent();
                        field.OpenComponent<MemoEdit>(36);
                        field.AddAttribute(37, "Rows", (int?)3);
                        field.AddAttribute(38, "Placeholder", "Enter description...");
                        // Uses the same binding pattern as the Name field, but targets
                        // Model.Description.
                        field.AddAttribute(39, "Text", Model.Description);
                        field.AddAttribute(40, "TextChanged", EventCallback.Factory.Create<string>(this, value => Model.Description = value));
                        field.AddAttribute(41, "TextExpression", (Expression<Func<string>>)(() => Model.Description));
                        field.CloseComponent();
                    }));
                    body.CloseComponent();
                }));
                content.CloseComponent();

                content.OpenComponent<ModalFooter>(43);
                content.AddAttribute(44, "ChildContent", (RenderFragment)(footer =>
                {
                    footer.OpenComponent<Button>(45);
                    footer.AddAttribute(46, "Color", Color.Secondary);
                    // Close only hides the dialog, and the edits that the inputs already wrote
                    // into Model are not undone.
                    footer.AddAttribute(47, "Clicked", EventCallback.Factory.Create(this, Hide));
                    footer.AddAttribute(48, "ChildContent", (RenderFragment)(button => button.AddContent(49, "Close")));
                    footer.CloseComponent();

                    footer.OpenComponent<Button>(51);
                    footer.AddAttribute(52, "Color", Color.Primary);
                    // Passes the edited Model, the same instance the inputs changed, to OnSubmit.
                    // Nothing here hides the dialog afterwards.
                    footer.AddAttribute(53, "Clicked", EventCallback.Factory.Create(this, () => OnSubmit.InvokeAsync(Model)));
                    footer.AddAttribute(54, "ChildContent", (RenderFragment)(button =>
                    {
                        button.AddContent(55, "Save ");
                        button.AddContent(56, ModelType);
                    }));
                    footer.CloseComponent();
                }));
                content.CloseComponent();
            }));
            modal.CloseComponent();
        }));
        // Assigns _modal, which Show and Hide dereference. It must follow the component's
        // attributes and come before CloseComponent.
        builder.AddComponentReferenceCapture(57, value => _modal = (Blazorise.Modal)value);
        builder.CloseComponent();
    }
}
