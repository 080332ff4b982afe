/*
 * Renders one Ecosystem as a Blazorise card with a public switch, copy, edit and delete icon
 * buttons, a title, the description and an Enter button. The three modals are not created here;
 * the parent passes in modal instances, and each icon button shows one of them and hands it a
 * model. Toggling the switch changes Model in place and dispatches an update action through
 * Fluxor, while Enter navigates to a URL built from BaseUrl and the model's Id.
 */
using Blazorise;
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Modals;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateEcosystem;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components;

/// <summary>
/// Card view for a single Ecosystem whose actions are delegated to modals and the Fluxor store.
/// </summary>
public class SmallCard : Fluxor.Blazor.Web.Components.FluxorComponent
{
    /// <summary>
    /// Shared modal supplied by the parent; it must be set before the copy button is clicked,
    /// because ShowCopyModal calls it directly.
    /// </summary>
    [Parameter]
    public CopyModal<Ecosystem> CopyModal { get; set; }

    [Parameter]
    public DeleteModal<Ecosystem> DeleteModal { get; set; }

    [Parameter]
    public EditModal<Ecosystem> EditModal { get; set; }

    /// <summary>
    /// Used only by OnPublicChanged to send the update action to the store.
    /// </summary>
    [Inject]
    private IDispatcher Dispatcher { get; set; }

    /// <summary>
    ///     The base api url used to fetch core items
    /// </summary>
    [Parameter]
    public string BaseUrl { get; set; }

    /// <summary>
    /// Used only by GoToModel for client-side navigation.
    /// </summary>
    [Inject]
    private NavigationManager NavigationManager { get; set; }

    /// <summary>
    ///     Core model which will contain all information
    /// </summary>
    [Parameter]
    public Ecosystem Model { get; set; } = new();

    /// <summary>
    /// Handler for the footer Enter button.
    /// </summary>
    private void GoToModel()
    {
        // Appends the Id as the last path segment, so a BaseUrl of "/ecosystems" and an Id of 7
        // give "/ecosystems/7".
        NavigationManager.NavigateTo($"{BaseUrl}/{Model.Id}");
    }

    private void ShowCopyModal()
    {
        // The modal is shown first and its Model is assigned afterwards, in the same handler call.
        CopyModal.Show();
        // Copy receives whatever Clone returns, not this card's instance; the "as" cast yields
        // null if that result is not an Ecosystem.
        CopyModal.Model = Model.Clone() as Ecosystem;
    }

    private void ShowDeleteModal()
    {
        DeleteModal.Show();
        // Delete receives the card's own instance rather than a copy.
        DeleteModal.Model = Model;
    }

    private void ShowEditModal()
    {
        EditModal.Show();
        // Edit also receives the same instance, so any change the modal makes to that object shows
        // up in this card on its next render.
        EditModal.Model = Model;
    }

    /// <summary>
    /// Runs when the Public switch changes.
    /// </summary>
    private void OnPublicChanged(bool value)
    {
        // Model is changed in place before dispatching, so the card shows the new value even
        // before the store responds.
        Model.IsPublic = value;
        // The action carries the same Model object that this card renders.
        Dispatcher.Dispatch(new UpdateEcosystemAction(Model));
    }

    /// <summary>
    /// Sequence numbers are fixed literals, so the renderer's diff can match each element and
    /// component across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Card>(0);
        builder.AddAttribute(1, "class", "diagram-card shadow mb-3");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<CardHeader>(3);
            card.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenElement(5, "div");
                header.AddAttribute(6, "class", "d-flex");

                header.OpenElement(7, "div");
                header.AddAttribute(8, "class", "mr-auto");
                header.OpenComponent<Switch<bool>>(9);
                // The switch state always comes from Model.IsPublic and is not kept in a separate
                // field.
                header.AddAttribute(10, "Checked", Model.IsPublic);
                header.AddAttribute(11, "CheckedChanged", EventCallback.Factory.Create<bool>(this, OnPublicChanged));
                header.AddAttribute(12, "ChildContent", (RenderFragment)(label =>
                {
                    // Static label text placed before the info tooltip inside the switch.
                    label.AddMarkupContent(13, "\n                    Public\n                    ");
                    label.OpenComponent<Tooltip>(14);
                    label.AddAttribute(15, "Inline", true);
                    label.AddAttribute(16, "Multiline", true);
                    label.AddAttribute(17, "Placement", (object)Placement.Bottom);
                    // Explains the Public switch; the text is shown in the tooltip on the info
                    // icon.
                    label.AddAttribute(18, "Text", "Enabling 'Public' makes your ecosystem available for others if they have the link. If left unchecked, your ecosystem can only be accessed by you!");
                    label.AddAttribute(19, "ChildContent", (RenderFragment)(tip =>
                    {
                        tip.OpenComponent<Icon>(20);
                        tip.AddAttribute(21, "Name", (object)"fas fa-info-circle");
                        tip.CloseComponent();
                    }));
                    label.CloseComponent();
                }));
                header.CloseComponent();
                header.CloseElement();

                header.OpenElement(23, "div");
                header.AddAttribute(24, "class", "p-1");
                header.OpenComponent<Button>(25);
                header.AddAttribute(26, "Color", (object)Color.Link);
                // Each header icon button binds a lowercase onclick with MouseEventArgs to one
                // Show method; copy, edit and delete follow the same pattern.
                header.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowCopyModal));
                header.AddAttribute(28, "Padding", (object)Padding.Is0);
                header.AddAttribute(29, "ChildContent", (RenderFragment)(button =>
                {
                    button.OpenComponent<Icon>(30);
                    button.AddAttribute(31, "Name", (object)"fa-copy");
                    button.CloseComponent();
                }));
                header.CloseComponent();
                header.CloseElement();

                header.OpenElement(33, "div");
                header.AddAttribute(34, "class", "p-1");
                header.OpenComponent<Button>(35);
                header.AddAttribute(36, "Color", (object)Color.Link);
                header.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowEditModal));
                header.AddAttribute(38, "Padding", (object)Padding.Is0);
                header.AddAttribute(39, "ChildContent", (RenderFragment)(button =>
                {
                    button.OpenComponent<Icon>(40);
                    button.AddAttribute(41, "Name", (object)"fa-edit");
                    button.CloseComponent();
                }));
                header.CloseComponent();
                header.CloseElement();

                header.OpenElement(43, "div");
                header.AddAttribute(44, "class", "p-1");
                header.OpenComponent<Button>(45);
                header.AddAttribute(46, "Color", (object)Color.Link);
                header.AddAttribute(47, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowDeleteModal));
                header.AddAttribute(48, "Padding", (object)Padding.Is0);
                header.AddAttribute(49, "ChildContent", (RenderFragment)(button =>
                {
                    button.OpenComponent<Icon>(50);
                    button.AddAttribute(51, "Name", (object)"fa-trash-alt");
                    button.CloseComponent();
                }));
                header.CloseComponent();
                header.CloseElement();

                // Closes the d-flex row, so the title below sits on its own line under the switch
                // and buttons.
                header.CloseElement();

                header.OpenComponent<CardTitle>(53);
                // The size 5 is cast to int? before boxing, so the attribute value is a nullable
                // int.
                header.AddAttribute(54, "Size", (object)(int?)5);
                header.AddAttribute(55, "ChildContent", (RenderFragment)(title => title.AddContent(56, Model.Name)));
                header.CloseComponent();
            }));
            card.CloseComponent();

            card.OpenComponent<CardBody>(58);
            card.AddAttribute(59, "ChildContent", (RenderFragment)(body =>
            {
                body.OpenComponent<CardText>(60);
                // Description and Name are added as plain text content, not markup.
                body.AddAttribute(61, "ChildContent", (RenderFragment)(text => text.AddContent(62, Model.Description)));
                body.CloseComponent();
            }));
            card.CloseComponent();

            card.OpenComponent<CardFooter>(64);
            card.AddAttribute(65, "ChildContent", (RenderFragment)(footer =>
            {
                footer.OpenComponent<Button>(66);
                footer.AddAttribute(67, "Color", (object)Color.Success);
                footer.AddAttribute(68, "Block", true);
                // The full-width Enter button is the only control that leaves the page, through
                // GoToModel.
                footer.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToModel));
                footer.AddAttribute(70, "ChildContent", (RenderFragment)(button => button.AddContent(71, "Enter")));
                footer.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
