/*
 * Renders a Blazorise modal dialog for creating a new item of any model type that has a Name and a
 * Description. The dialog is built in code with the render-tree builder, and its title and submit
 * button show the model's type name. The two text inputs write directly into Model. The submit
 * button passes that same Model instance to OnSubmit. Show and Hide act on the inner Blazorise
 * modal, whose reference is captured while the component renders, so they only work once the
 * component has rendered.
 */
using System.Linq.Expressions;
using Blazorise;
using EcosystemMapGenerator.Core.Domain.Model.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Modals;

/// <summary>
/// TModel must derive from Dubbed and have a parameterless constructor, so Model can be created
/// with new() and the form can edit the Name and Description it relies on.
/// </summary>
public class AddModal<TModel> : ComponentBase
    where TModel : Dubbed, new()
{
    /// <summary>
    /// Both inputs mutate this instance in place, and the same instance goes to OnSubmit, so typed
    /// values stay in it until a caller assigns a new Model.
    /// </summary>
    public TModel Model { get; set; } = new();
    /// <summary>
    /// This is null until the reference capture at the end of BuildRenderTree runs, which is why
    /// Show and Hide depend on a prior render.
    /// </summary>
    private Blazorise.Modal _modal;
    [Parameter] public EventCallback<TModel> OnSubmit { get; set; }
    /// <summary>
    /// This uses the runtime type, not TModel, and removes every "Model" occurrence from its name;
    /// for example, a type named AgentModel gives "Agent", so the title reads "New Agent".
    /// </summary>
    private string ModelType => Model.GetType().Name.Replace("Model", "");

    public void Show() => _modal.Show();

    public void Hide() => _modal.Hide();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals so the renderer can match frames between renders;
        // they have to stay constant per code position rather than be computed.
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
                        title.AddContent(10, "New ");
                        title.AddContent(11, ModelType);
                    }));
                    header.CloseComponent();
                    header.OpenComponent<CloseButton>(13);
                    // The header's close button and the footer's Close button share Hide, so both
                    // dismiss the dialog without touching Model.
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
                        // Text, TextChanged and TextExpression together form the two-way binding
                        // that @bind-Text would produce, so typing updates Model.Name and the next
                        // render shows it.
                        field.AddAttribute(26, "Text", Model.Name);
                        field.AddAttribute(27, "TextChanged", EventCallback.Factory.Create<string>(this, value => Model.Name = value));
                        // The expression tells Blazorise which model property this input stands
                        // for, which it uses to tie validation state to Name.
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
                        field.AddAttribute(39, "Text", Model.Description);
                        field.AddAttribute(40, "TextChanged", EventCallback.Factory.Create<string>(this, value => Model.Description = value));
                        // The same binding pattern as the Name field, pointed at Description so
                        // its validation is tracked separately.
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
                    footer.AddAttribute(47, "Clicked", EventCallback.Factory.Create(this, Hide));
                    footer.AddAttribute(48, "ChildContent", (RenderFragment)(button => button.AddContent(49, "Close")));
                    footer.CloseComponent();

                    footer.OpenComponent<Button>(51);
                    footer.AddAttribute(52, "Color", Color.Primary);
                    // This only raises OnSubmit with the current Model; the dialog stays open and
                    // Model is not reset here, so any hiding or clearing is up to the handler or
                    // the caller.
                    footer.AddAttribute(53, "Clicked", EventCallback.Factory.Create(this, () => OnSubmit.InvokeAsync(Model)));
                    footer.AddAttribute(54, "ChildContent", (RenderFragment)(button =>
                    {
                        button.AddContent(55, "Add ");
                        button.AddContent(56, ModelType);
                    }));
                    footer.CloseComponent();
                }));
                content.CloseComponent();
            }));
            modal.CloseComponent();
        }));
        // The reference capture is added after all of the modal's attributes and before its frame
        // is closed, assigning _modal each time the Blazorise component instance is created.
        builder.AddComponentReferenceCapture(57, value => _modal = (Blazorise.Modal)value);
        builder.CloseComponent();
    }
}
