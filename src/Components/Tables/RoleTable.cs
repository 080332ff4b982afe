/*
 * Shows the roles of the current ecosystem in a Blazorise data grid that is edited inline, and
 * turns each grid edit into Fluxor actions. On initialization it asks for the roles of the
 * cascaded ecosystem id and for all ecosystems. The grid then reads its rows straight from the
 * current ecosystem in the shared ecosystem state. Inserted and updated rows both pass through
 * Save, which rebuilds a Role from the edited cell values and dispatches a create or an update.
 * Removed rows pass through Delete, which dispatches a delete or drops an unsaved row from the
 * in-memory list. Both paths then clear the ecosystem's saved layout and dispatch an ecosystem
 * update.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Core.Domain.Validators;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Services;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateRole;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteRole;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllEcosystems;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllRoles;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateEcosystem;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateRole;
using Fluxor;
using Blazorise;
using Blazorise.DataGrid;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Tables;

/// <summary>
/// Overrides Save, Delete and GetItemFromCommand of DataGridTable&lt;Role&gt;, and builds its
/// render tree by hand rather than from markup.
/// </summary>
public class RoleTable : DataGridTable<Role>
{
    /// <summary>
    /// Value is read again on every access, so each method and each render sees the latest state
    /// snapshot and not a copy taken at injection.
    /// </summary>
    [Inject]
    private IState<EcosystemState> EcosystemState { get; set; }

    [Inject]
    private IDispatcher Dispatcher { get; set; }

    /// <summary>
    /// Comes from an ancestor component. It is used both to scope the role read and to stamp
    /// EcosystemId on every role built in GetItemFromCommand, so it stays null if no ancestor
    /// cascades a string.
    /// </summary>
    [CascadingParameter]
    public string EcosystemId { get; set; }

    protected override void OnInitialized()
    {
        // The base initialization runs before the reads are dispatched.
        base.OnInitialized();

        // Two separate actions are dispatched here; nothing in this method waits for either one
        // before the first render.
        Dispatcher.Dispatch(new ReadAllRolesAction(EcosystemId));
        Dispatcher.Dispatch(new ReadAllEcosystemsAction());
    }

    protected override void Save(Blazorise.DataGrid.SavedRowItem<Role, Dictionary<string, object>> command)
    {
        // The role is built fresh from the grid's values rather than taken from command.Item, so
        // the row object the grid holds is not altered here.
        var newRole = GetItemFromCommand(command.Item, command.Values);

        // A null or empty Id marks a row that was just inserted in the grid and never stored, so
        // it is created; any other Id is treated as an existing role.
        if (string.IsNullOrEmpty(newRole.Id))
        {
            Dispatcher.Dispatch(new CreateRoleAction(newRole));
        }
        else
        {
            Dispatcher.Dispatch(new UpdateRoleAction(newRole));
        }

        // The layout is cleared on the state's own ecosystem object before the update is
        // dispatched, so the dispatched ecosystem carries the empty layout.
        EcosystemState.Value.CurrentEcosystem.SavedLayout = "";
        Dispatcher.Dispatch(new UpdateEcosystemAction(EcosystemState.Value.CurrentEcosystem));
    }

    /// <summary>
    /// Called by the grid's RowRemoved event with the row object itself, not a rebuilt copy.
    /// </summary>
    protected override void Delete(Role item)
    {
        // Only a role that has an Id can be deleted by id; a row without one exists only in the
        // current ecosystem's list.
        if (!string.IsNullOrEmpty(item.Id))
        {
            Dispatcher.Dispatch(new DeleteRoleAction(item.Id));
        }
        else
        {
            // Removes the grid's own row object from the list that the grid also uses as its Data,
            // so the row goes away without a dispatched delete.
            EcosystemState.Value.CurrentEcosystem.Roles.Remove(item);
        }
        
        EcosystemState.Value.CurrentEcosystem.SavedLayout = "";
        Dispatcher.Dispatch(new UpdateEcosystemAction(EcosystemState.Value.CurrentEcosystem));
    }

    /// <summary>
    /// Keeps Id from the original item, because no column edits it, and takes the ecosystem from
    /// the cascaded value. The text fields are looked up by the column Field names; a missing key
    /// or a non-string value gives null. For example, values {"Name": "Buyer"} with no other keys
    /// yield Name "Buyer" and null Description and References.
    /// </summary>
    protected override Role GetItemFromCommand(Role commandItem, Dictionary<string, object> commandValues)
    {
        var newRole = new Role();

        newRole.Id = commandItem.Id;
        newRole.EcosystemId = EcosystemId;

        newRole.Name = commandValues.GetValueOrDefault("Name") as string;
        newRole.Description = commandValues.GetValueOrDefault("Description") as string;
        newRole.References = commandValues.GetValueOrDefault("References") as string;

        return newRole;
    }

    /// <summary>
    /// The sequence numbers are fixed literals that run upward through the whole tree, including
    /// inside the lambdas, so the renderer can compare renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataGrid<Role>>(0);
        // Binds the grid to the Roles collection of the current ecosystem, so any change to that
        // collection appears on the next render.
        builder.AddAttribute(1, "Data", (IEnumerable<Role>)EcosystemState.Value.CurrentEcosystem.Roles);
        builder.AddAttribute(2, "Editable", true);
        // Returns false for every row, so no row can be selected.
        builder.AddAttribute(3, "RowSelectable", (Func<Role, bool>)(role => false));
        builder.AddAttribute(4, "Narrow", true);
        builder.AddAttribute(5, "EditMode", DataGridEditMode.Inline);
        builder.AddAttribute(6, "PageSize", 100);
        // Inserts and updates use the same handler; Save tells them apart by the Id.
        builder.AddAttribute(7, "RowInserted", EventCallback.Factory.Create<SavedRowItem<Role, Dictionary<string, object>>>(this, Save));
        builder.AddAttribute(8, "RowUpdated", EventCallback.Factory.Create<SavedRowItem<Role, Dictionary<string, object>>>(this, Save));
        builder.AddAttribute(9, "RowRemoved", EventCallback.Factory.Create<Role>(this, Delete));
        // With internal editing off, the grid does not write edits into the row objects, so
        // changes reach the data only through the values passed to Save.
        builder.AddAttribute(10, "UseInternalEditing", false);
        builder.AddAttribute(11, "SortMode", DataGridSortMode.Multiple);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(columns =>
        {
            columns.OpenComponent<DataGridColumn<Role>>(13);
            // This Field string is also the dictionary key that GetItemFromCommand reads for Name;
            // the two must match.
            columns.AddAttribute(14, "Field", "Name");
            columns.AddAttribute(15, "Caption", "Name");
            columns.AddAttribute(16, "Sortable", true);
            columns.AddAttribute(17, "Editable", true);
            // Each edit cell is wrapped in a Validation that uses RoleValidator through the
            // FluentValidation handler.
            columns.AddAttribute(18, "EditTemplate", (RenderFragment<CellEditContext<Role>>)(context => validation =>
            {
                validation.OpenComponent<Validation>(19);
                validation.AddAttribute(20, "HandlerType", typeof(FluentValidationHandler<RoleValidator>));
                validation.AddAttribute(21, "ChildContent", (RenderFragment)(editor =>
                {
                    editor.OpenComponent<TextEdit>(22);
                    editor.AddAttribute(23, "Placeholder", "Type a name...");
                    editor.AddAttribute(24, "Text", (string)context.CellValue);
                    // The typed text goes into CellValue, and that is what ends up in the values
                    // dictionary on save.
                    editor.AddAttribute(25, "TextChanged", EventCallback.Factory.Create<string>(this, value => { context.CellValue = value; }));
                    // Points validation at the item's Name property, so the validator's rule for
                    // that field is the one applied and shown.
                    editor.AddAttribute(26, "TextExpression", (Expression<Func<string>>)(() => context.Item.Name));
                    editor.AddAttribute(27, "Feedback", (RenderFragment)(feedback =>
                    {
                        feedback.OpenComponent<ValidationError>(28);
                        feedback.CloseComponent();
                    }));
                    editor.CloseComponent();
                }));
                validation.CloseComponent();
            }));
            columns.CloseComponent();
            columns.AddMarkupContent(29, "\n    ");

            columns.OpenComponent<DataGridColumn<Role>>(30);
            // Must match the "Description" key read in GetItemFromCommand.
            columns.AddAttribute(31, "Field", "Description");
            columns.AddAttribute(32, "Caption", "Description");
            columns.AddAttribute(33, "Sortable", true);
            columns.AddAttribute(34, "Editable", true);
            columns.AddAttribute(35, "EditTemplate", (RenderFragment<CellEditContext<Role>>)(context => validation =>
            {
                validation.OpenComponent<Validation>(36);
                validation.AddAttribute(37, "HandlerType", typeof(FluentValidationHandler<RoleValidator>));
                validation.AddAttribute(38, "ChildContent", (RenderFragment)(editor =>
                {
                    editor.OpenComponent<TextEdit>(39);
                    editor.AddAttribute(40, "Placeholder", "Type a description...");
                    editor.AddAttribute(41, "Text", (string)context.CellValue);
                    // Works like the Name editor, storing the text in CellValue.
                    editor.AddAttribute(42, "TextChanged", EventCallback.Factory.Create<string>(this, value => { context.CellValue = value; }));
                    editor.AddAttribute(43, "TextExpression", (Expression<Func<string>>)(() => context.Item.Description));
                    editor.AddAttribute(44, "Feedback", (RenderFragment)(feedback =>
                    {
                        feedback.OpenComponent<ValidationError>(45);
                        feedback.CloseComponent();
                    }));
                    editor.CloseComponent();
                }));
                validation.CloseComponent();
            }));
            columns.CloseComponent();
            columns.AddMarkupContent(46, "\n    ");

            columns.OpenComponent<DataGridColumn<Role>>(47);
            // Must match the "References" key read in GetItemFromCommand.
            columns.AddAttribute(48, "Field", "References");
            columns.AddAttribute(49, "Caption", "References");
            columns.AddAttribute(50, "Sortable", true);
            columns.AddAttribute(51, "Editable", true);
            columns.AddAttribute(52, "EditTemplate", (RenderFragment<CellEditContext<Role>>)(context => validation =>
            {
                validation.OpenComponent<Validation>(53);
                validation.AddAttribute(54, "HandlerType", typeof(FluentValidationHandler<RoleValidator>));
                validation.AddAttribute(55, "ChildContent", (RenderFragment)(editor =>
                {
                    // References uses a multi-line MemoEdit instead of the single-line TextEdit of
                    // the other two columns.
                    editor.OpenComponent<MemoEdit>(56);
                    editor.AddAttribute(57, "Placeholder", "Type references...");
                    editor.AddAttribute(58, "Text", (string)context.CellValue);
                    editor.AddAttribute(59, "TextChanged", EventCallback.Factory.Create<string>(this, value => { context.CellValue = value; }));
                    editor.AddAttribute(60, "TextExpression", (Expression<Func<string>>)(() => context.Item.References));
                    editor.AddAttribute(61, "Feedback", (RenderFragment)(feedback =>
                    {
                        feedback.OpenComponent<ValidationError>(62);
                        feedback.CloseComponent();
                    }));
                    editor.CloseComponent();
                }));
                validation.CloseComponent();
            }));
            columns.CloseComponent();
            columns.AddMarkupContent(63, "\n    ");

            // The command column swaps in custom buttons for the grid's New, Edit, Delete, Save
            // and Cancel commands.
            columns.OpenComponent<DataGridCommandColumn<Role>>(64);
            columns.AddAttribute(65, "NewCommandTemplate", (RenderFragment<NewCommandContext>)(context => button =>
            {
                button.OpenComponent<Button>(66);
                // Passes the click on to the grid's own command handler, so the button only
                // changes how the command looks.
                button.AddAttribute(67, "Clicked", EventCallback.Factory.Create(this, context.Clicked));
                button.AddAttribute(68, "Color", Color.Success);
                button.AddAttribute(69, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<Icon>(70);
                    content.AddAttribute(71, "Name", (object)IconName.Add);
                    content.CloseComponent();
                    content.AddMarkupContent(72, " New\n            ");
                }));
                button.CloseComponent();
            }));
            columns.AddAttribute(73, "EditCommandTemplate", (RenderFragment<EditCommandContext<Role>>)(context => button =>
            {
                button.OpenComponent<Button>(74);
                // Switches the row into inline edit mode through the grid's own command handler.
                button.AddAttribute(75, "Clicked", EventCallback.Factory.Create(this, context.Clicked));
                button.AddAttribute(76, "Color", Color.Primary);
                button.AddAttribute(77, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<Icon>(78);
                    content.AddAttribute(79, "Name", (object)IconName.Edit);
                    content.CloseComponent();
                    content.AddMarkupContent(80, " Edit\n            ");
                }));
                button.CloseComponent();
            }));
            columns.AddAttribute(81, "DeleteCommandTemplate", (RenderFragment<DeleteCommandContext<Role>>)(context => button =>
            {
                button.OpenComponent<Button>(82);
                // Starting the delete from here leads to the RowRemoved callback and so to Delete.
                button.AddAttribute(83, "Clicked", EventCallback.Factory.Create(this, context.Clicked));
                button.AddAttribute(84, "Color", Color.Danger);
                button.AddAttribute(85, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<Icon>(86);
                    // The trash icon is given as a CSS class string rather than an IconName value
                    // like the other buttons.
                    content.AddAttribute(87, "Name", (object)"fas fa-trash-alt");
                    content.CloseComponent();
                    content.AddMarkupContent(88, " Delete\n            ");
                }));
                button.CloseComponent();
            }));
            columns.AddAttribute(89, "SaveCommandTemplate", (RenderFragment<CommandContext<Role>>)(context => button =>
            {
                button.OpenComponent<Button>(90);
                // Commits the inline edit, which raises RowInserted or RowUpdated and so runs
                // Save.
                button.AddAttribute(91, "Clicked", EventCallback.Factory.Create(this, context.Clicked));
                button.AddAttribute(92, "Color", Color.Success);
                button.AddAttribute(93, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<Icon>(94);
                    content.AddAttribute(95, "Name", (object)IconName.Save);
                    content.CloseComponent();
                    content.AddMarkupContent(96, " Save\n            ");
                }));
                button.CloseComponent();
            }));
            columns.AddAttribute(97, "CancelCommandTemplate", (RenderFragment<CommandContext<Role>>)(context => button =>
            {
                button.OpenComponent<Button>(98);
                // Leaves edit mode without raising RowInserted or RowUpdated, so Save does not
                // run.
                button.AddAttribute(99, "Clicked", EventCallback.Factory.Create(this, context.Clicked));
                button.AddAttribute(100, "Color", Color.Light);
                button.AddAttribute(101, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<Icon>(102);
                    content.AddAttribute(103, "Name", (object)IconName.Ban);
                    content.CloseComponent();
                    content.AddMarkupContent(104, " Cancel\n            ");
                }));
                button.CloseComponent();
            }));
            columns.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
