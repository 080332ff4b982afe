/*
 * Lists the ecosystems held in a Fluxor state as a responsive grid of cards on a page that
 * requires authorization, and offers add, edit, delete and copy through four modal dialogs. Every
 * change is sent as a dispatched action rather than by changing the list here, and FluxorComponent
 * re-renders when the injected state changes. The modals are created in the render tree and
 * captured into fields, and the cards and the add button reach them through those fields.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Components;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Modals;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateEcosystem;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CopyEcosystem;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteEcosystem;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllEcosystems;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateEcosystem;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Blazorise;
using Blazorise.Icons.FontAwesome;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Pages;

[Route("/ecosystems")]
[Authorize]
public class Ecosystems : FluxorComponent
{
    /// <summary>
    /// Filled by reference capture after the render that creates each modal; they are null before
    /// that and stay null while the list state is null, because the early return skips the modals.
    /// </summary>
    private AddModal<Core.Domain.Model.Ecosystem> _addModal;
    private EditModal<Core.Domain.Model.Ecosystem> _editModal;
    private DeleteModal<Core.Domain.Model.Ecosystem> _deleteModal;
    private CopyModal<Core.Domain.Model.Ecosystem> _copyModal;

    [Inject] private IState<EcosystemState> EcosystemsState { get; set; }
    [Inject] private IDispatcher Dispatcher { get; set; }
    
    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Requests the full list once per component instance; nothing renders until the state's
        // list is non-null.
        Dispatcher.Dispatch(new ReadAllEcosystemsAction());
    }

    private void ShowAddModal()
    {
        // Each opening starts from a fresh, empty ecosystem, so values from an earlier add do not
        // carry over.
        _addModal.Show();
        _addModal.Model = new Core.Domain.Model.Ecosystem();
    }
    
    /// <summary>
    /// Handlers for the modals' OnSubmit callbacks: each dispatches the matching action and then
    /// closes its modal without waiting for the outcome.
    /// </summary>
    private void Create(Core.Domain.Model.Ecosystem ecosystem)
    {
        Dispatcher.Dispatch(new CreateEcosystemAction(ecosystem));
        _addModal.Hide();
    }

    private void Update(Core.Domain.Model.Ecosystem ecosystem)
    {
        Dispatcher.Dispatch(new UpdateEcosystemAction(ecosystem));
        _editModal.Hide();
    }

    /// <summary>
    /// The delete modal reports only the identifier, hence the string callback.
    /// </summary>
    private void Delete(string id)
    {
        Dispatcher.Dispatch(new DeleteEcosystemAction(id));
        _deleteModal.Hide();
    }

    private void Copy(Core.Domain.Model.Ecosystem ecosystem)
    {
        Dispatcher.Dispatch(new CopyEcosystemAction(ecosystem));
        _copyModal.Hide();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Null means the list has not arrived yet; an empty list still renders the add button and
        // the modals.
        if (EcosystemsState.Value.Ecosystems == null)
        {
            return;
        }

        builder.OpenComponent<Row>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(rowBuilder =>
        {
            // Sequence numbers 2 to 10 repeat for each item, as Blazor expects inside loops; with
            // no keys set, cards are matched to items by position when the list changes.
            foreach (var ecosystem in EcosystemsState.Value.Ecosystems)
            {
                rowBuilder.OpenComponent<Column>(2);
                rowBuilder.AddAttribute(3, "ColumnSize",
                    ColumnSize.IsHalf.OnTablet.IsThird.OnDesktop.IsQuarter.OnWidescreen.IsFull);
                rowBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(columnBuilder =>
                {
                    columnBuilder.OpenComponent<SmallCard>(5);
                    columnBuilder.AddAttribute(6, "BaseUrl", "ecosystems");
                    columnBuilder.AddAttribute(7, "Model", ecosystem);
                    // These values are read at build time, so cards built in the same pass that
                    // first creates the modals receive the fields' earlier null values; later
                    // renders pass the captured instances.
                    columnBuilder.AddAttribute(8, "EditModal", _editModal);
                    columnBuilder.AddAttribute(9, "DeleteModal", _deleteModal);
                    columnBuilder.AddAttribute(10, "CopyModal", _copyModal);
                    columnBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(11, "\n    ");

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "sticky sticky-bottom text-center");
        builder.OpenComponent<RoundButton>(14);
        builder.AddAttribute(15, "IconName", IconName.Add);
        builder.AddAttribute(16, "Color", Color.Primary);
        builder.AddAttribute(17, "Size", Size.Large);
        // Opening the add modal goes through ShowAddModal, which relies on the captured _addModal
        // reference.
        builder.AddAttribute(18, "OnClick", EventCallback.Factory.Create(this, ShowAddModal));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<AddModal<Core.Domain.Model.Ecosystem>>(19);
        builder.AddAttribute(20, "OnSubmit", EventCallback.Factory.Create<Core.Domain.Model.Ecosystem>(this, Create));
        // Assigns _addModal once the component exists; the following three modals are captured the
        // same way.
        builder.AddComponentReferenceCapture(21, value => _addModal = (AddModal<Core.Domain.Model.Ecosystem>)value);
        builder.CloseComponent();
        builder.AddMarkupContent(22, "\n    ");

        builder.OpenComponent<EditModal<Core.Domain.Model.Ecosystem>>(23);
        builder.AddAttribute(24, "OnSubmit", EventCallback.Factory.Create<Core.Domain.Model.Ecosystem>(this, Update));
        builder.AddComponentReferenceCapture(25, value => _editModal = (EditModal<Core.Domain.Model.Ecosystem>)value);
        builder.CloseComponent();
        builder.AddMarkupContent(26, "\n    ");

        builder.OpenComponent<DeleteModal<Core.Domain.Model.Ecosystem>>(27);
        builder.AddAttribute(28, "OnSubmit", EventCallback.Factory.Create<string>(this, Delete));
        builder.AddComponentReferenceCapture(29, value => _deleteModal = (DeleteModal<Core.Domain.Model.Ecosystem>)value);
        builder.CloseComponent();
        builder.AddMarkupContent(30, "\n    ");

        builder.OpenComponent<CopyModal<Core.Domain.Model.Ecosystem>>(31);
        builder.AddAttribute(32, "OnSubmit", EventCallback.Factory.Create<Core.Domain.Model.Ecosystem>(this, Copy));
        builder.AddComponentReferenceCapture(33, value => _copyModal = (CopyModal<Core.Domain.Model.Ecosystem>)value);
        builder.CloseComponent();
    }
}
