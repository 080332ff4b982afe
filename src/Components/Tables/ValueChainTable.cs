/*
 * Shows the current ecosystem's value chains in an inline-editable Blazorise DataGrid and turns
 * grid edits into Fluxor actions instead of changing the grid's data itself. On start it asks for
 * the value chains of the cascaded ecosystem and for all ecosystems. Insert and update both go
 * through Save, removal goes through Delete, and cancel goes through Cancel. Save and Delete
 * rebuild or use a ValueChain, dispatch a create, update or delete action, then clear the current
 * ecosystem's SavedLayout and dispatch an ecosystem update. BuildRenderTree reads the list to
 * display, and the roles and agents offered for selection, from the injected state's
 * CurrentEcosystem.
 */
using Blazorise;
using Blazorise.DataGrid;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Tables
{
    /// <summary>
    /// Supplies the grid's Save, Delete and GetItemFromCommand overrides and builds the whole
    /// markup by hand in BuildRenderTree, with columns for name, description, roles, agents and
    /// commands.
    /// </summary>
    public class ValueChainTable : DataGridTable<Core.Domain.Model.ValueChain>
    {
        /// <summary>
        /// Injected store slice; Save, Delete and every render read CurrentEcosystem from it, so
        /// that ecosystem must be set before this component renders or handles an edit.
        /// </summary>
        [Inject]
        private Fluxor.IState<State.EcosystemUseCase.EcosystemState> EcosystemState { get; set; }

        /// <summary>
        /// Injected dispatcher; every data change in this component is sent as an action through
        /// it.
        /// </summary>
        [Inject]
        private Fluxor.IDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Cascaded from a parent component; used both to scope the value-chain read and as the
        /// EcosystemId stamped on every item built by GetItemFromCommand.
        /// </summary>
        [CascadingParameter]
        public string EcosystemId { get; set; }

        /// <summary>
        /// Runs the base initialisation first, then requests the data this table shows; the rows
        /// only appear once the state the grid reads from has been filled.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            // Scoped to the cascaded ecosystem, so EcosystemId must already be set when the
            // component initialises.
            Dispatcher.Dispatch(new State.EcosystemUseCase.ReadAllValueChains.ReadAllValueChainsAction(EcosystemId));
            // Also reads all ecosystems, not only the current one.
            Dispatcher.Dispatch(new State.EcosystemUseCase.ReadAllEcosystems.ReadAllEcosystemsAction());
        }

        /// <summary>
        /// Handles both RowInserted and RowUpdated, so whether a row is new is decided here from
        /// its Id rather than by which grid event fired.
        /// </summary>
        protected override void Save(SavedRowItem<Core.Domain.Model.ValueChain, Dictionary<string, object>> command)
        {
            var persistedItem = GetItemFromCommand(command.Item, command.Values);

            // An empty or null Id marks a row that has never been stored. For example, a row just
            // added with New has no Id and is created, while a row loaded with Id "vc1" is
            // updated.
            if (string.IsNullOrEmpty(persistedItem.Id))
            {
                Dispatcher.Dispatch(new State.EcosystemUseCase.CreateValueChain.CreateValueChainAction(persistedItem));
            }
            else
            {
                Dispatcher.Dispatch(new State.EcosystemUseCase.UpdateValueChain.UpdateValueChainAction(persistedItem));
            }

            // Clears the stored layout on the state object before the ecosystem update is
            // dispatched, so the update carries an empty SavedLayout after any change to the value
            // chains.
            EcosystemState.Value.CurrentEcosystem.SavedLayout = string.Empty;
            Dispatcher.Dispatch(new State.EcosystemUseCase.UpdateEcosystem.UpdateEcosystemAction(EcosystemState.Value.CurrentEcosystem));
        }

        /// <summary>
        /// Handles RowRemoved. Rows that are already stored are deleted through an action. Rows
        /// without an Id are taken out of the in-memory list directly.
        /// </summary>
        protected override void Delete(Core.Domain.Model.ValueChain item)
        {
            // An Id means the item is stored, so deletion is requested by Id.
            if (!string.IsNullOrEmpty(item.Id))
            {
                Dispatcher.Dispatch(new State.EcosystemUseCase.DeleteValueChain.DeleteValueChainAction(item.Id));
            }
            else
            {
                // Removes the unsaved row from CurrentEcosystem.ValueChains, the same list bound
                // to the grid's Data.
                EcosystemState.Value.CurrentEcosystem.ValueChains.Remove(item);
            }

            // Same layout reset and ecosystem update as in Save, applied after either branch.
            EcosystemState.Value.CurrentEcosystem.SavedLayout = string.Empty;
            Dispatcher.Dispatch(new State.EcosystemUseCase.UpdateEcosystem.UpdateEcosystemAction(EcosystemState.Value.CurrentEcosystem));
        }

        /// <summary>
        /// Wired only to the Cancel button. It first lets the grid leave edit mode, then requests
        /// the value chains again for this ecosystem.
        /// </summary>
        void Cancel(CommandContext commandContext)
        {
            // Passes null, so the grid's own cancel callback runs before the fresh read is
            // dispatched.
            commandContext.Clicked.InvokeAsync(null);
            // Requesting the list again means the next render is based on the freshly read value
            // chains rather than on what was typed into the cancelled row.
            Dispatcher.Dispatch(new State.EcosystemUseCase.ReadAllValueChains.ReadAllValueChainsAction(EcosystemId));
        }

        /// <summary>
        /// Builds a new ValueChain from the grid's edit values instead of changing the row object
        /// in place. Only Id is taken from the original row.
        /// </summary>
        protected override Core.Domain.Model.ValueChain GetItemFromCommand(Core.Domain.Model.ValueChain commandItem, Dictionary<string, object> commandValues)
        {
            // Each key is the property name. GetValueOrDefault returns null when a key is missing,
            // and the `as` casts return null when a value has another type. So if the values hold
            // only Name = "Retail", then Description, Roles and Agents all come out null.
            // EcosystemId always comes from the cascaded parameter.
            return new Core.Domain.Model.ValueChain
            {
                Id = commandItem.Id,
                EcosystemId = EcosystemId,
                Name = commandValues.GetValueOrDefault(nameof(Core.Domain.Model.ValueChain.Name)) as string,
                Description = commandValues.GetValueOrDefault(nameof(Core.Domain.Model.ValueChain.Description)) as string,
                Roles = commandValues.GetValueOrDefault(nameof(Core.Domain.Model.ValueChain.Roles)) as List<Core.Domain.Model.Role>,
                Agents = commandValues.GetValueOrDefault(nameof(Core.Domain.Model.ValueChain.Agents)) as List<Core.Domain.Model.Agent>
            };
        }

        /// <summary>
        /// Builds the DataGrid and its columns in code. The constant numbers passed to each builder
        /// call are Blazor's sequence numbers, which the renderer uses to match frames between
        /// renders, so each call site keeps the same number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataGrid<Core.Domain.Model.ValueChain>>(0);
            // Binds directly to the current ecosystem's list, so the grid shows whatever that list
            // holds at render time.
            builder.AddAttribute(1, "Data", (IEnumerable<Core.Domain.Model.ValueChain>)EcosystemState.Value.CurrentEcosystem.ValueChains);
            builder.AddAttribute(2, "Editable", true);
            // Returns false for every item, so no row can be selected.
            builder.AddAttribute(3, "RowSelectable", new Func<Core.Domain.Model.ValueChain, bool>(item => false));
            builder.AddAttribute(4, "Narrow", true);
            builder.AddAttribute(5, "EditMode", DataGridEditMode.Inline);
            builder.AddAttribute(6, "PageSize", 100);
            // Inserted and updated rows both raise Save; the grid passes the row and a dictionary
            // of edited cell values.
            builder.AddAttribute(7, "RowInserted", EventCallback.Factory.Create<SavedRowItem<Core.Domain.Model.ValueChain, Dictionary<string, object>>>(this, Save));
            builder.AddAttribute(8, "RowUpdated", EventCallback.Factory.Create<SavedRowItem<Core.Domain.Model.ValueChain, Dictionary<string, object>>>(this, Save));
            builder.AddAttribute(9, "RowRemoved", EventCallback.Factory.Create<Core.Domain.Model.ValueChain>(this, Delete));
            // With internal editing off, the grid leaves its Data untouched on insert, update or
            // remove, so all changes rely on the Save and Delete handlers.
            builder.AddAttribute(10, "UseInternalEditing", false);
            builder.AddAttribute(11, "SortMode", DataGridSortMode.Multiple);
            // The columns follow in order: Name, Description, Roles, Agents, then the command
            // column. Plain whitespace markup sits between them.
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<DataGridColumn<Core.Domain.Model.ValueChain>>(13);
                gridBuilder.AddAttribute(14, "Field", "Name");
                gridBuilder.AddAttribute(15, "Caption", "Name");
                gridBuilder.AddAttribute(16, "Sortable", true);
                gridBuilder.AddAttribute(17, "Editable", true);
                // The edit cell is a TextEdit wrapped in a Validation that uses FluentValidation
                // with the ValueChain validator, and a ValidationError shows its message.
                gridBuilder.AddAttribute(18, "EditTemplate", (RenderFragment<CellEditContext<Core.Domain.Model.ValueChain>>)(context => editBuilder =>
                {
                    editBuilder.OpenComponent<Validation>(19);
                    // The handler type is given, not an instance, so Blazorise creates the handler
                    // itself.
                    editBuilder.AddAttribute(20, "HandlerType", typeof(Services.FluentValidationHandler<Core.Domain.Validators.ValueChainValidator>));
                    editBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(validationBuilder =>
                    {
                        validationBuilder.OpenComponent<TextEdit>(22);
                        validationBuilder.AddAttribute(23, "Placeholder", "Type a name...");
                        validationBuilder.AddAttribute(24, "Text", (string)context.CellValue);
                        // Typed text goes into the cell value, which is what arrives in Save's
                        // values dictionary under "Name".
                        validationBuilder.AddAttribute(25, "TextChanged", EventCallback.Factory.Create<string>(this, value => context.CellValue = value));
                        // Points validation at the Name property of the row being edited, so the
                        // validator checks that field.
                        validationBuilder.AddAttribute(26, "TextExpression", (Expression<Func<string>>)(() => context.Item.Name));
                        validationBuilder.AddAttribute(27, "Feedback", (RenderFragment)(feedbackBuilder =>
                        {
                            feedbackBuilder.OpenComponent<ValidationError>(28);
                            feedbackBuilder.CloseComponent();
                        }));
                        validationBuilder.CloseComponent();
                    }));
                    editBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
                // Whitespace markup between columns; it has no effect on the data.
                gridBuilder.AddMarkupContent(29, "\n    ");

                gridBuilder.OpenComponent<DataGridColumn<Core.Domain.Model.ValueChain>>(30);
                gridBuilder.AddAttribute(31, "Field", "Description");
                gridBuilder.AddAttribute(32, "Caption", "Description");
                gridBuilder.AddAttribute(33, "Sortable", true);
                gridBuilder.AddAttribute(34, "Editable", true);
                // Same pattern as the Name column, but bound to Description and validated against
                // that property.
                gridBuilder.AddAttribute(35, "EditTemplate", (RenderFragment<CellEditContext<Core.Domain.Model.ValueChain>>)(context => editBuilder =>
                {
                    editBuilder.OpenComponent<Validation>(36);
                    editBuilder.AddAttribute(37, "HandlerType", typeof(Services.FluentValidationHandler<Core.Domain.Validators.ValueChainValidator>));
                    editBuilder.AddAttribute(38, "ChildContent", (RenderFragment)(validationBuilder =>
                    {
                        validationBuilder.OpenComponent<TextEdit>(39);
                        validationBuilder.AddAttribute(40, "Placeholder", "Type a description...");
                        validationBuilder.AddAttribute(41, "Text", (string)context.CellValue);
                        validationBuilder.AddAttribute(42, "TextChanged", EventCallback.Factory.Create<string>(this, value => context.CellValue = value));
                        validationBuilder.AddAttribute(43, "TextExpression", (Expression<Func<string>>)(() => context.Item.Description));
                        validationBuilder.AddAttribute(44, "Feedback", (RenderFragment)(feedbackBuilder =>
                        {
                            feedbackBuilder.OpenComponent<ValidationError>(45);
                            feedbackBuilder.CloseComponent();
                        }));
                        validationBuilder.CloseComponent();
                    }));
                    editBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(46, "\n    ");

                // Roles is a select column that cannot be sorted. It shows the roles as paragraphs
                // and edits them with a checkbox list.
                gridBuilder.OpenComponent<DataGridSelectColumn<Core.Domain.Model.ValueChain>>(47);
                gridBuilder.AddAttribute(48, "Field", "Roles");
                gridBuilder.AddAttribute(49, "Caption", "Roles");
                gridBuilder.AddAttribute(50, "Sortable", false);
                gridBuilder.AddAttribute(51, "Editable", true);
                gridBuilder.AddAttribute(52, "DisplayTemplate", (RenderFragment<Core.Domain.Model.ValueChain>)(context => displayBuilder =>
                {
                    // An empty list shows the "Empty..." text, and the loop below then adds
                    // nothing. The list must not be null, since Count is read directly.
                    if (context.Roles.Count == 0)
                    {
                        displayBuilder.AddMarkupContent(53, "<p>Empty...</p>");
                    }

                    // Roles are shown in name order. One Paragraph is added per role, reusing the
                    // same sequence numbers on each pass of the loop.
                    foreach (var role in context.Roles.OrderBy(i => i.Name))
                    {
                        displayBuilder.OpenComponent<Paragraph>(54);
                        displayBuilder.AddAttribute(55, "ChildContent", (RenderFragment)(paragraphBuilder =>
                        {
                            paragraphBuilder.AddContent(56, role.Name);
                            // An info icon with a tooltip is added only when the role has a
                            // non-empty description.
                            if (!string.IsNullOrEmpty(role.Description))
                            {
                                paragraphBuilder.OpenComponent<Tooltip>(57);
                                paragraphBuilder.AddAttribute(58, "Inline", true);
                                paragraphBuilder.AddAttribute(59, "Multiline", true);
                                paragraphBuilder.AddAttribute(60, "Text", role.Description);
                                paragraphBuilder.AddAttribute(61, "ChildContent", (RenderFragment)(tooltipBuilder =>
                                {
                                    tooltipBuilder.OpenComponent<Icon>(62);
                                    tooltipBuilder.AddAttribute(63, "Name", "fas fa-info-circle");
                                    tooltipBuilder.CloseComponent();
                                }));
                                paragraphBuilder.CloseComponent();
                            }
                        }));
                        displayBuilder.CloseComponent();
                    }
                }));
                // Editing offers every role of the current ecosystem as a choice.
                gridBuilder.AddAttribute(64, "EditTemplate", (RenderFragment<CellEditContext<Core.Domain.Model.ValueChain>>)(context => editBuilder =>
                {
                    editBuilder.OpenComponent<CheckBox<Core.Domain.Model.Role>>(65);
                    editBuilder.AddAttribute(66, "AvailableElements", EcosystemState.Value.CurrentEcosystem.Roles);
                    // The cell value is cast to List<Role> and passed as the selected set.
                    // GetItemFromCommand reads the same key back with `as List<Role>`, so any
                    // other type there would end up as null Roles.
                    editBuilder.AddAttribute(67, "SelectedElements", (List<Core.Domain.Model.Role>)context.CellValue);
                    editBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(68, "\n    ");

                gridBuilder.OpenComponent<DataGridSelectColumn<Core.Domain.Model.ValueChain>>(69);
                gridBuilder.AddAttribute(70, "Field", "Agents");
                gridBuilder.AddAttribute(71, "Caption", "Agents");
                gridBuilder.AddAttribute(72, "Sortable", false);
                gridBuilder.AddAttribute(73, "Editable", true);
                // Same display rules as Roles, for agents: "Empty..." when the list is empty,
                // otherwise agents sorted by name, with a tooltip icon only where a description
                // exists.
                gridBuilder.AddAttribute(74, "DisplayTemplate", (RenderFragment<Core.Domain.Model.ValueChain>)(context => displayBuilder =>
                {
                    if (context.Agents.Count == 0)
                    {
                        displayBuilder.AddMarkupContent(75, "<p>Empty...</p>");
                    }

                    foreach (var agent in context.Agents.OrderBy(i => i.Name))
                    {
                        displayBuilder.OpenComponent<Paragraph>(76);
                        displayBuilder.AddAttribute(77, "ChildContent", (RenderFragment)(paragraphBuilder =>
                        {
                            paragraphBuilder.AddContent(78, agent.Name);
                            if (!string.IsNullOrEmpty(agent.Description))
                            {
                                paragraphBuilder.OpenComponent<Tooltip>(79);
                                paragraphBuilder.AddAttribute(80, "Inline", true);
                                paragraphBuilder.AddAttribute(81, "Multiline", true);
                                paragraphBuilder.AddAttribute(82, "Text", agent.Description);
                                paragraphBuilder.AddAttribute(83, "ChildContent", (RenderFragment)(tooltipBuilder =>
                                {
                                    tooltipBuilder.OpenComponent<Icon>(84);
                                    tooltipBuilder.AddAttribute(85, "Name", "fas fa-info-circle");
                                    tooltipBuilder.CloseComponent();
                                }));
                                paragraphBuilder.CloseComponent();
                            }
                        }));
                        displayBuilder.CloseComponent();
                    }
                }));
                // Offers every agent of the current ecosystem. The cell value must be a
                // List<Agent> for GetItemFromCommand to read it back under Agents.
                gridBuilder.AddAttribute(86, "EditTemplate", (RenderFragment<CellEditContext<Core.Domain.Model.ValueChain>>)(context => editBuilder =>
                {
                    editBuilder.OpenComponent<CheckBox<Core.Domain.Model.Agent>>(87);
                    editBuilder.AddAttribute(88, "AvailableElements", EcosystemState.Value.CurrentEcosystem.Agents);
                    editBuilder.AddAttribute(89, "SelectedElements", (List<Core.Domain.Model.Agent>)context.CellValue);
                    editBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(90, "\n    ");

                // Custom buttons for the grid commands. New, Edit, Delete and Save forward
                // straight to the grid's own Clicked callback, which then raises RowInserted,
                // RowUpdated or RowRemoved.
                gridBuilder.OpenComponent<DataGridCommandColumn<Core.Domain.Model.ValueChain>>(91);
                gridBuilder.AddAttribute(92, "NewCommandTemplate", (RenderFragment<NewCommandContext>)(context => commandBuilder =>
                {
                    commandBuilder.OpenComponent<Button>(93);
                    commandBuilder.AddAttribute(94, "Clicked", EventCallback.Factory.Create(this, context.Clicked));
                    commandBuilder.AddAttribute(95, "Color", Color.Success);
                    commandBuilder.AddAttribute(96, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.OpenComponent<Icon>(97);
                        buttonBuilder.AddAttribute(98, "Name", IconName.Add);
                        buttonBuilder.CloseComponent();
                        buttonBuilder.AddMarkupContent(99, " New\n            ");
                    }));
                    commandBuilder.CloseComponent();
                }));
                gridBuilder.AddAttribute(100, "EditCommandTemplate", (RenderFragment<EditCommandContext<Core.Domain.Model.ValueChain>>)(context => commandBuilder =>
                {
                    commandBuilder.OpenComponent<Button>(101);
                    commandBuilder.AddAttribute(102, "Clicked", EventCallback.Factory.Create(this, context.Clicked));
                    commandBuilder.AddAttribute(103, "Color", Color.Primary);
                    commandBuilder.AddAttribute(104, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.OpenComponent<Icon>(105);
                        buttonBuilder.AddAttribute(106, "Name", IconName.Edit);
                        buttonBuilder.CloseComponent();
                        buttonBuilder.AddMarkupContent(107, " Edit\n            ");
                    }));
                    commandBuilder.CloseComponent();
                }));
                gridBuilder.AddAttribute(108, "DeleteCommandTemplate", (RenderFragment<DeleteCommandContext<Core.Domain.Model.ValueChain>>)(context => commandBuilder =>
                {
                    commandBuilder.OpenComponent<Button>(109);
                    commandBuilder.AddAttribute(110, "Clicked", EventCallback.Factory.Create(this, context.Clicked));
                    commandBuilder.AddAttribute(111, "Color", Color.Danger);
                    commandBuilder.AddAttribute(112, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.OpenComponent<Icon>(113);
                        buttonBuilder.AddAttribute(114, "Name", "fas fa-trash-alt");
                        buttonBuilder.CloseComponent();
                        buttonBuilder.AddMarkupContent(115, " Delete\n            ");
                    }));
                    commandBuilder.CloseComponent();
                }));
                gridBuilder.AddAttribute(116, "SaveCommandTemplate", (RenderFragment<CommandContext<Core.Domain.Model.ValueChain>>)(context => commandBuilder =>
                {
                    commandBuilder.OpenComponent<Button>(117);
                    commandBuilder.AddAttribute(118, "Clicked", EventCallback.Factory.Create(this, context.Clicked));
                    commandBuilder.AddAttribute(119, "Color", Color.Success);
                    commandBuilder.AddAttribute(120, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.OpenComponent<Icon>(121);
                        buttonBuilder.AddAttribute(122, "Name", IconName.Save);
                        buttonBuilder.CloseComponent();
                        buttonBuilder.AddMarkupContent(123, " Save\n            ");
                    }));
                    commandBuilder.CloseComponent();
                }));
                gridBuilder.AddAttribute(124, "CancelCommandTemplate", (RenderFragment<CommandContext<Core.Domain.Model.ValueChain>>)(context => commandBuilder =>
                {
                    commandBuilder.OpenComponent<Button>(125);
                    // Cancel alone is routed through this component's Cancel method, so the value
                    // chains are requested again after the grid cancels the edit.
                    commandBuilder.AddAttribute(126, "Clicked", EventCallback.Factory.Create(this, () => Cancel(context)));
                    commandBuilder.AddAttribute(127, "Color", Color.Light);
                    commandBuilder.AddAttribute(128, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.OpenComponent<Icon>(129);
                        buttonBuilder.AddAttribute(130, "Name", IconName.Ban);
                        buttonBuilder.CloseComponent();
                        buttonBuilder.AddMarkupContent(131, " Cancel\n            ");
                    }));
                    commandBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
