/*
 * Shows the agents of one ecosystem in an editable Blazorise grid, built by hand in
 * BuildRenderTree, and turns the grid's insert, update and delete events into Fluxor actions. Rows
 * come from EcosystemState's CurrentEcosystem.Agents. Inline edit cells write into the grid's
 * CellValue, and GetItemFromCommand later reads those values back into a fresh Agent when the row
 * is saved. Each save or delete is followed by an UpdateEcosystemAction for the current ecosystem
 * after its SavedLayout has been reset. Text and type editors are wrapped in a FluentValidation
 * handler using AgentValidator.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Tables
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Blazorise;
    using Blazorise.DataGrid;
    using EcosystemMapGenerator.Core.Domain.Enums;
    using EcosystemMapGenerator.Core.Domain.Model;
    using EcosystemMapGenerator.Core.Domain.Validators;
    using EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Selects;
    using EcosystemMapGenerator.Presentation.Web.BlazorClient.Services;
    using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
    using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllAgents;
    using Fluxor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;

    public class AgentTable : DataGridTable<Agent>
    {
        /// <summary>
        /// Store slice read for the grid data, the role choices and the ecosystem sent with
        /// UpdateEcosystemAction.
        /// </summary>
        [Inject]
        private IState<EcosystemState> EcosystemState { get; set; } = default!;

        [Inject]
        private IDispatcher Dispatcher { get; set; } = default!;

        /// <summary>
        /// Supplied by an ancestor component; used to load agents and stamped onto every agent
        /// built from the grid.
        /// </summary>
        [CascadingParameter]
        public string EcosystemId { get; set; } = default!;

        protected override void OnInitialized()
        {
            // Base initialization runs before the load actions are dispatched.
            base.OnInitialized();

            // Requests this ecosystem's agents and the full ecosystem list; the grid shows
            // whatever CurrentEcosystem.Agents holds when it renders.
            Dispatcher.Dispatch(
                new ReadAllAgentsAction(EcosystemId));
            Dispatcher.Dispatch(
                new State.EcosystemUseCase.ReadAllEcosystems.ReadAllEcosystemsAction());
        }

        protected override void Save(SavedRowItem<Agent, Dictionary<string, object>> command)
        {
            // Works on a new Agent built from the edited values, not on the grid's row object.
            Agent agent = this.GetItemFromCommand(command.Item, command.Values);

            // A row added through the New command has no Id yet, so it is created; any row with an
            // Id is updated. Insert and update events both land here.
            if (string.IsNullOrEmpty(agent.Id))
            {
                Dispatcher.Dispatch(
                    new State.EcosystemUseCase.CreateAgent.
                    CreateAgentAction(agent));
            }
            else
            {
                Dispatcher.Dispatch(
                    new State.EcosystemUseCase.UpdateAgent.UpdateAgentAction(agent));
            }

            // Changed on the current state object before the update is dispatched, so the
            // UpdateEcosystemAction carries the reset SavedLayout.
            this.EcosystemState.Value.CurrentEcosystem.SavedLayout = "";
            Dispatcher.Dispatch(
                new State.EcosystemUseCase.UpdateEcosystem.UpdateEcosystemAction(
                    this.EcosystemState.Value.CurrentEcosystem));
        }

        protected override void Delete(Agent item)
        {
            // Only agents with an Id need a delete action; an unsaved row is taken straight out of
            // the in-memory list.
            if (!string.IsNullOrEmpty(item.Id))
            {
                Dispatcher.Dispatch(
                    new State.EcosystemUseCase.DeleteAgent.
                    DeleteAgentAction(item.Id));
            }
            else
            {
                this.EcosystemState.Value.CurrentEcosystem.Agents.Remove(item);
            }

            // Same reset and ecosystem update as in Save, so deletes and saves handle the layout
            // the same way.
            this.EcosystemState.Value.CurrentEcosystem.SavedLayout = "";
            Dispatcher.Dispatch(
                new State.EcosystemUseCase.UpdateEcosystem.UpdateEcosystemAction(
                    this.EcosystemState.Value.CurrentEcosystem));
        }

        private void Cancel(CommandContext commandContext)
        {
            // Runs the grid's own cancel, then asks again for the agents of EcosystemId so the
            // grid's Data reflects the store once the edit is dropped.
            commandContext.Clicked.InvokeAsync();
            Dispatcher.Dispatch(
                new ReadAllAgentsAction(EcosystemId));
        }

        protected override Agent GetItemFromCommand(
            Agent commandItem, Dictionary<string, object> commandValues)
        {
            // Values are looked up by the column Field names ("Name", "AgentType", …). Only Id
            // comes from the original item, which keeps the empty Id that Save checks. EcosystemId
            // always comes from the cascading parameter.
            Agent agent = new()
            {
                Id = commandItem.Id,
                EcosystemId = EcosystemId,
                Name = commandValues.GetValueOrDefault("Name") as string,
                Description = commandValues.GetValueOrDefault("Description") as string,
                AgentType = (AgentType)commandValues.GetValueOrDefault("AgentType"),
                Roles = commandValues.GetValueOrDefault("Roles") as List<Role>,
                References = commandValues.GetValueOrDefault("References") as string,
            };

            return agent;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataGrid<Agent>>(0);
            // Grid data is the list inside the current ecosystem state, so Delete's direct Remove
            // on that list affects what is shown.
            builder.AddAttribute(1, "Data", EcosystemState.Value.CurrentEcosystem.Agents);
            builder.AddAttribute(2, "Editable", true);
            // Returns false for every row, so no row can be selected.
            builder.AddAttribute(3, "RowSelectable", new Func<Agent, bool>(_ => false));
            builder.AddAttribute(4, "Narrow", true);
            builder.AddAttribute(5, "EditMode", DataGridEditMode.Inline);
            builder.AddAttribute(6, "PageSize", 100);
            builder.AddAttribute(7, "RowInserted",
                EventCallback.Factory.Create<SavedRowItem<Agent, Dictionary<string, object>>>(this, Save));
            builder.AddAttribute(8, "RowUpdated",
                EventCallback.Factory.Create<SavedRowItem<Agent, Dictionary<string, object>>>(this, Save));
            builder.AddAttribute(9, "RowRemoved",
                EventCallback.Factory.Create<Agent>(this, Delete));
            // With internal editing off, the grid leaves all changes to the list to the
            // RowInserted, RowUpdated and RowRemoved handlers above.
            builder.AddAttribute(10, "UseInternalEditing", false);
            builder.AddAttribute(11, "SortMode", DataGridSortMode.Multiple);
            // Columns are built in a separate fragment that is passed as the grid's child content.
            builder.AddAttribute(12, "ChildContent", (RenderFragment)BuildColumns);
            builder.CloseComponent();
        }

        private void BuildColumns(RenderTreeBuilder builder)
        {
            // Sequence numbers keep rising across all columns (0 to 37) so that each attribute has
            // its own fixed position in the render tree.
            builder.OpenComponent<DataGridColumn<Agent>>(0);
            builder.AddAttribute(1, "Field", "Name");
            builder.AddAttribute(2, "Caption", "Name");
            builder.AddAttribute(3, "Sortable", true);
            builder.AddAttribute(4, "Editable", true);
            builder.AddAttribute(5, "EditTemplate", (RenderFragment<CellEditContext<Agent>>)(context =>
                RenderTextEdit<TextEdit>(context, "Type a name...", () => context.Item.Name)));
            builder.CloseComponent();

            builder.OpenComponent<DataGridSelectColumn<Agent>>(6);
            builder.AddAttribute(7, "Field", "AgentType");
            builder.AddAttribute(8, "Caption", "Type");
            builder.AddAttribute(9, "Sortable", true);
            builder.AddAttribute(10, "Editable", true);
            // Shows "Empty..." while the type still has its enum default, for example on a freshly
            // inserted row. Otherwise it shows the enum name.
            builder.AddAttribute(11, "DisplayTemplate", (RenderFragment<Agent>)(agent => display =>
            {
                AgentType? agentType = agent?.AgentType;

                if (agentType == default(AgentType))
                {
                    display.AddContent(0, "Empty...");
                    return;
                }

                display.AddContent(1, agentType.ToString());
            }));
            builder.AddAttribute(12, "EditTemplate", (RenderFragment<CellEditContext<Agent>>)(context =>
                RenderValidated(select =>
                {
                    select.OpenComponent<AgentTypeSelect>(0);
                    // The cell value is unboxed to AgentType. Each selection writes back into
                    // CellValue, and the expression names Item.AgentType as the field for
                    // validation.
                    select.AddAttribute(1, "SelectedValue", (AgentType)context.CellValue);
                    select.AddAttribute(2, "SelectedValueChanged",
                        EventCallback.Factory.Create(this, (object value) => context.CellValue = value));
                    select.AddAttribute(3, "SelectedValueExpression",
                        (Expression<Func<AgentType>>)(() => context.Item.AgentType));
                    select.CloseComponent();
                })));
            builder.CloseComponent();

            builder.OpenComponent<DataGridColumn<Agent>>(13);
            builder.AddAttribute(14, "Field", "Description");
            builder.AddAttribute(15, "Caption", "Description");
            builder.AddAttribute(16, "Sortable", true);
            builder.AddAttribute(17, "Editable", true);
            builder.AddAttribute(18, "EditTemplate", (RenderFragment<CellEditContext<Agent>>)(context =>
                RenderTextEdit<TextEdit>(context, "Type a description...", () => context.Item.Description)));
            builder.CloseComponent();

            builder.OpenComponent<DataGridSelectColumn<Agent>>(19);
            builder.AddAttribute(20, "Field", "Roles");
            builder.AddAttribute(21, "Caption", "Roles");
            builder.AddAttribute(22, "Sortable", false);
            builder.AddAttribute(23, "Editable", true);
            builder.AddAttribute(24, "DisplayTemplate", (RenderFragment<Agent>)(agent => display =>
            {
                // An agent with no roles shows "Empty..." and the loop below adds nothing.
                if (agent.Roles.Count == 0)
                {
                    display.AddMarkupContent(0, "<p>Empty...</p>");
                }

                // Roles are shown sorted by name, one paragraph each, without changing the order
                // of the agent's list.
                foreach (Role role in agent.Roles.OrderBy(r => r.Name))
                {
                    display.OpenComponent<Paragraph>(1);
                    display.AddAttribute(2, "ChildContent", RenderRole(role));
                    display.CloseComponent();
                }
            }));
            builder.AddAttribute(25, "EditTemplate", (RenderFragment<CellEditContext<Agent>>)(context => edit =>
            {
                // Offers every role of the current ecosystem and passes the very List object held
                // in CellValue as the selected set.
                edit.OpenComponent<CheckBox<Role>>(0);
                edit.AddAttribute(1, "AvailableElements", EcosystemState.Value.CurrentEcosystem.Roles);
                edit.AddAttribute(2, "SelectedElements", (List<Role>)context.CellValue);
                edit.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DataGridColumn<Agent>>(26);
            builder.AddAttribute(27, "Field", "References");
            builder.AddAttribute(28, "Caption", "References");
            builder.AddAttribute(29, "Sortable", true);
            builder.AddAttribute(30, "Editable", true);
            builder.AddAttribute(31, "EditTemplate", (RenderFragment<CellEditContext<Agent>>)(context =>
                RenderTextEdit<MemoEdit>(context, "Type references...", () => context.Item.References)));
            builder.CloseComponent();

            builder.OpenComponent<DataGridCommandColumn<Agent>>(32);
            builder.AddAttribute(33, "NewCommandTemplate", (RenderFragment<NewCommandContext>)(context =>
                RenderCommandButton(context.Clicked, Color.Success, IconName.Add, " New")));
            builder.AddAttribute(34, "EditCommandTemplate", (RenderFragment<EditCommandContext<Agent>>)(context =>
                RenderCommandButton(context.Clicked, Color.Primary, IconName.Edit, " Edit")));
            builder.AddAttribute(35, "DeleteCommandTemplate", (RenderFragment<DeleteCommandContext<Agent>>)(context =>
                RenderCommandButton(context.Clicked, Color.Danger, "fas fa-trash-alt", " Delete")));
            builder.AddAttribute(36, "SaveCommandTemplate", (RenderFragment<CommandContext<Agent>>)(context =>
                RenderCommandButton(context.Clicked, Color.Success, IconName.Save, " Save")));
            // Cancel goes through this class's Cancel method instead of straight to
            // context.Clicked, so the agents are reloaded after the grid cancels.
            builder.AddAttribute(37, "CancelCommandTemplate", (RenderFragment<CommandContext<Agent>>)(context =>
                RenderCommandButton(
                    EventCallback.Factory.Create(this, () => Cancel(context)), Color.Light, IconName.Ban, " Cancel")));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps any editor so it is checked against AgentValidator through Blazorise's
        /// FluentValidation handler.
        /// </summary>
        private static RenderFragment RenderValidated(RenderFragment content)
        {
            return builder =>
            {
                builder.OpenComponent<Validation>(0);
                builder.AddAttribute(1, "HandlerType", typeof(FluentValidationHandler<AgentValidator>));
                builder.AddAttribute(2, "ChildContent", content);
                builder.CloseComponent();
            };
        }

        /// <summary>
        /// Used for TextEdit and MemoEdit, which take the same Text, TextChanged, TextExpression,
        /// Placeholder and Feedback parameters. Text starts from CellValue and each change goes
        /// back into CellValue, not into the Agent. The expression tells validation which Agent
        /// property is being checked.
        /// </summary>
        private RenderFragment RenderTextEdit<TEdit>(
            CellEditContext<Agent> context, string placeholder, Expression<Func<string>> textExpression)
            where TEdit : IComponent
        {
            return RenderValidated(edit =>
            {
                edit.OpenComponent<TEdit>(0);
                edit.AddAttribute(1, "Placeholder", placeholder);
                edit.AddAttribute(2, "Text", (string)context.CellValue);
                edit.AddAttribute(3, "TextChanged",
                    EventCallback.Factory.Create<string>(this, value => context.CellValue = value));
                edit.AddAttribute(4, "TextExpression", textExpression);
                // Places the validation message for this field beneath the editor.
                edit.AddAttribute(5, "Feedback", (RenderFragment)(feedback =>
                {
                    feedback.OpenComponent<ValidationError>(0);
                    feedback.CloseComponent();
                }));
                edit.CloseComponent();
            });
        }

        /// <summary>
        /// Shows the role name, and adds an info icon with a multiline tooltip only when the role
        /// has a description.
        /// </summary>
        private static RenderFragment RenderRole(Role role)
        {
            return builder =>
            {
                builder.AddContent(0, role.Name);

                if (!string.IsNullOrEmpty(role.Description))
                {
                    builder.OpenComponent<Tooltip>(1);
                    builder.AddAttribute(2, "Inline", true);
                    builder.AddAttribute(3, "Multiline", true);
                    builder.AddAttribute(4, "Text", role.Description);
                    builder.AddAttribute(5, "ChildContent", (RenderFragment)(icon =>
                    {
                        icon.OpenComponent<Icon>(0);
                        icon.AddAttribute(1, "Name", (object)"fas fa-info-circle");
                        icon.CloseComponent();
                    }));
                    builder.CloseComponent();
                }
            };
        }

        /// <summary>
        /// The icon is an object because callers pass either an IconName value or a CSS class
        /// string such as "fas fa-trash-alt". Captions begin with a space to separate them from the
        /// icon.
        /// </summary>
        private RenderFragment RenderCommandButton(EventCallback clicked, Color color, object icon, string caption)
        {
            return builder =>
            {
                builder.OpenComponent<Button>(0);
                // Wraps the given callback again with this component as receiver, so this
                // component handles the click.
                builder.AddAttribute(1, "Clicked", EventCallback.Factory.Create(this, clicked));
                builder.AddAttribute(2, "Color", color);
                builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<Icon>(0);
                    content.AddAttribute(1, "Name", icon);
                    content.CloseComponent();
                    content.AddContent(2, caption);
                }));
                builder.CloseComponent();
            };
        }
    }
}
