/*
 * A Blazor component that shows the current ecosystem as a graph drawn by a JavaScript
 * CytoscapeViewer module, with filter switches on the left and layout and export controls in the
 * footer. The ecosystem comes from Fluxor state. RenderAsync sends either its saved layout or its
 * serialized data to JavaScript, and Save reads the layout back from JavaScript, stores it on the
 * ecosystem and dispatches an update. Each filter switch writes a flag into Filters by property
 * name and asks JavaScript to show or hide a matching selector. The markup is built by hand in
 * BuildRenderTree, which nests RenderBody, RenderFilters, RenderGraph and RenderFooter as child
 * content of Blazorise components.
 */
using EcosystemMapGenerator.Core.Application.Services.CsvWriter;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateEcosystem;
using BlazorDownloadFile;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Text.Json;
using Blazorise;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.CytoscapeViewer
{
    public class Viewer : ComponentBase
    {
        /// <summary>
        /// Holds the checked state of every switch; RenderFilters reads it on each render, so a
        /// switch keeps the value last written by FilterAsync.
        /// </summary>
        private Filters Filters { get; set; } = new();

        /// <summary>
        /// Assigned by the component reference capture in RenderGraph, so it stays null until the
        /// graph section has rendered once; Save reaches it only through null-conditional calls for
        /// that reason.
        /// </summary>
        private Alert? saveLayoutAlert;

        [Inject]
        private IBlazorDownloadFileService DownloadFileService { get; set; } = null!;

        [Inject]
        private IJSRuntime JsRuntime { get; set; } = null!;

        [Inject]
        private HttpClient Client { get; set; } = null!;

        [Inject]
        private IState<EcosystemState> EcosystemState { get; set; } = null!;

        [Inject]
        private IDispatcher Dispatcher { get; set; } = null!;

        /// <summary>
        /// RenderGraph reads this to decide whether to show the Loader and whether the graph div is
        /// visible; RenderAsync sets it before its JavaScript call and clears it afterwards.
        /// </summary>
        public bool IsLoading { get; set; } = false;

        /// <summary>
        /// Gets the layout object from JavaScript and serializes it to a JSON string. It sets that
        /// string as the current ecosystem's SavedLayout and sends the ecosystem in an
        /// UpdateEcosystemAction, so a later RenderAsync takes the load path. It then shows the
        /// confirmation alert for a few seconds.
        /// </summary>
        public async void Save()
        {
            var layout = JsonSerializer.Serialize(await JsRuntime.InvokeAsync<object>("CytoscapeViewer.save").ConfigureAwait(false));
            var ecosystem = EcosystemState.Value.CurrentEcosystem;
            ecosystem.SavedLayout = layout;
            Dispatcher.Dispatch(new UpdateEcosystemAction(ecosystem));
            saveLayoutAlert?.Show();
            // The loop runs three ticks of 1000 ms, with time going 3, 2, 1, 0. The view
            // re-renders on each tick, and the alert is hidden after about three seconds.
            var time = 3;
            while(time > 0)
            {
                time--;
                StateHasChanged();
                await Task.Delay(1000);               
            }
            saveLayoutAlert?.Hide();

        }

        /// <summary>
        /// Only asks JavaScript to rearrange the graph and changes no .NET state; the new positions
        /// reach the ecosystem state only through a later Save.
        /// </summary>
        public async void Layout()
        {
            await JsRuntime.InvokeVoidAsync("CytoscapeViewer.layout").ConfigureAwait(false);
        }

        /// <summary>
        /// Raises IsLoading and re-renders, then waits 100 ms so the loader can be drawn before the
        /// JavaScript work starts. A non-empty SavedLayout wins and is passed to load unchanged; a
        /// null or empty one sends the whole ecosystem, serialized to JSON, to render instead.
        /// Clearing IsLoading afterwards makes the graph div visible again.
        /// </summary>
        public async Task RenderAsync()
        {
            IsLoading = true;
            StateHasChanged();
            await Task.Delay(100);
            if (!string.IsNullOrEmpty(EcosystemState.Value.CurrentEcosystem.SavedLayout))
                await JsRuntime.InvokeVoidAsync("CytoscapeViewer.load", EcosystemState.Value.CurrentEcosystem.SavedLayout).ConfigureAwait(false);
            else
                await JsRuntime.InvokeVoidAsync("CytoscapeViewer.render", JsonSerializer.Serialize(EcosystemState.Value.CurrentEcosystem)).ConfigureAwait(false);
            
            IsLoading = false;
            StateHasChanged();
        }

        /// <summary>
        /// Passes the ecosystem name and the full flag to JavaScript; the footer's Full item passes
        /// true and its Section item passes false.
        /// </summary>
        private async Task Png(bool full)
        {
            await JsRuntime.InvokeVoidAsync("CytoscapeViewer.png", EcosystemState.Value.CurrentEcosystem.Name, full);
        }

        private async Task Fit()
        {
            await JsRuntime.InvokeVoidAsync("CytoscapeViewer.fit");
        }

        /// <summary>
        /// Writer.Write turns the current ecosystem into a stream, which is offered as a download
        /// named after the ecosystem with an .xlsx extension.
        /// </summary>
        private async Task Export()
        {
            var stream = Writer.Write(EcosystemState.Value.CurrentEcosystem);
            await DownloadFileService.DownloadFile(EcosystemState.Value.CurrentEcosystem.Name + ".xlsx", stream, "application/octet-stream");
        }

        /// <summary>
        /// Posts the current ecosystem as JSON to the relative "code" path of the injected client
        /// and streams the response body into a download named after the ecosystem.
        /// </summary>
        private async Task GenerateCode()
        {
            // An error status throws, so the app's error bar reports it and no error body is
            // downloaded as the .alp file.
            var response = await Client.PostAsJsonAsync("code", EcosystemState.Value.CurrentEcosystem);            
            response.EnsureSuccessStatusCode();
            await DownloadFileService.DownloadFile(EcosystemState.Value.CurrentEcosystem.Name + ".alp", response.Content.ReadAsStream(), "application/octet-stream");
        }

        /// <summary>
        /// propertyName must name a property on Filters that GetProperty can find, as the fixed
        /// names in RenderFilters do. The flag is stored first and then sent to JavaScript together
        /// with the selector. For example, turning off Roles sets ShowRoles to false and calls
        /// filter with ".role" and false.
        /// </summary>
        protected async Task FilterAsync(bool value, string propertyName, string selection)
        {
            Filters.GetType().GetProperty(propertyName)!.SetValue(Filters, value);
            await JsRuntime.InvokeVoidAsync("CytoscapeViewer.filter", selection, value);
        }

        /// <summary>
        /// Builds a card with an empty header, a body holding the filters and graph, and a footer
        /// holding the buttons. Sequence numbers are fixed literals rather than computed values, so
        /// Blazor's diffing can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Card>(0);
            builder.AddAttribute(1, "class", "h-100");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<CardHeader>(3);
                card.CloseComponent();
                card.OpenComponent<CardBody>(4);
                card.AddAttribute(5, "class", "h-100");
                card.AddAttribute(6, "Padding", (IFluentSpacing)Padding.Is0);
                card.AddAttribute(7, "ChildContent", (RenderFragment)RenderBody);
                card.CloseComponent();
                card.OpenComponent<CardFooter>(8);
                card.AddAttribute(9, "Alignment", "TextAlignment.Right");
                card.AddAttribute(10, "ChildContent", (RenderFragment)RenderFooter);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Container>(0);
            builder.AddAttribute(1, "Fluid", true);
            builder.AddAttribute(2, "class", "h-100");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(container =>
            {
                container.OpenComponent<Row>(4);
                container.AddAttribute(5, "class", "h-100");
                container.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenComponent<Column>(7);
                    row.AddAttribute(8, "ColumnSize", (IFluentColumn)ColumnSize.Is2);
                    row.AddAttribute(9, "style", "background-color: rgba(0, 0, 0, 0.03); border-right: 1px solid rgba(0,0,0,.125);");
                    row.AddAttribute(10, "class", "pt-10");
                    row.AddAttribute(11, "ChildContent", (RenderFragment)RenderFilters);
                    row.CloseComponent();
                    row.OpenComponent<Column>(12);
                    row.AddAttribute(13, "ColumnSize", (IFluentColumn)ColumnSize.Is10);
                    row.AddAttribute(14, "class", "h-100");
                    row.AddAttribute(15, "ChildContent", (RenderFragment)RenderGraph);
                    row.CloseComponent();
                }));
                container.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Heading>(0);
            builder.AddAttribute(1, "Size", HeadingSize.Is4);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(heading => heading.AddContent(3, "Filters")));
            builder.CloseComponent();
            builder.OpenComponent<Divider>(4);
            builder.CloseComponent();
            // Each switch takes its own outer sequence number, and RenderFilterSwitch wraps its
            // frames in a region, so the inner numbers 0 to 5 do not clash across calls.
            RenderFilterSwitch(builder, 5, Filters.ShowRoles, "ShowRoles", ".role", "Roles", false);
            builder.OpenComponent<Divider>(6);
            builder.CloseComponent();
            RenderFilterSwitch(builder, 7, Filters.ShowAgents, "ShowAgents", ".agent", "Agents", false);
            RenderFilterSwitch(builder, 8, Filters.ShowActors, "ShowActors", ".actor", "Actors", true);
            RenderFilterSwitch(builder, 9, Filters.ShowObjects, "ShowObjects", ".object", "Objects", true);
            builder.OpenComponent<Divider>(10);
            builder.CloseComponent();
            RenderFilterSwitch(builder, 11, Filters.ShowInteractions, "ShowInteractions", ".interaction", "Interactions", false);
            // The value-type switches select elements by a color attribute instead of a class; the
            // bracketed selector text is passed to JavaScript unchanged.
            RenderFilterSwitch(builder, 12, Filters.ShowMonetaryValueInteractions, "ShowMonetaryValueInteractions", "[color = 'magenta']", "Monetary Value (Pink)", true);
            RenderFilterSwitch(builder, 13, Filters.ShowIntangibleValueInteractions, "ShowIntangibleValueInteractions", "[color = 'gray']", "Intangible Value (Gray)", true);
            RenderFilterSwitch(builder, 14, Filters.ShowGoodsInteractions, "ShowGoodsInteractions", "[color = 'darkorange']", "Goods (Orange)", true);
            RenderFilterSwitch(builder, 15, Filters.ShowInformationInteractions, "ShowInformationInteractions", "[color = 'royalblue']", "Information (Blue)", true);
            RenderFilterSwitch(builder, 16, Filters.ShowDataInteractions, "ShowDataInteractions", "[color = 'limegreen']", "Data (Green)", true);
        }

        /// <summary>
        /// isChecked is the Filters value read at render time. The callback captures propertyName
        /// and selection, so each switch updates only its own flag and selector. small only adds
        /// the Size attribute.
        /// </summary>
        private void RenderFilterSwitch(RenderTreeBuilder builder, int sequence, bool isChecked, string propertyName, string selection, string label, bool small)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<Switch<bool>>(0);
            if (small)
                builder.AddAttribute(1, "Size", Size.Small);
            builder.AddAttribute(2, "Checked", isChecked);
            builder.AddAttribute(3, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => FilterAsync(value, propertyName, selection)));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(5, label)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The success alert is always part of the tree, so the reference capture gives Save an
        /// instance to show and hide. The loader appears only while IsLoading is true.
        /// </summary>
        private void RenderGraph(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Alert>(0);
            builder.AddAttribute(1, "Color", Color.Success);
            builder.AddAttribute(2, "style", "position:absolute; top: 0px; z-index: 999999");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(alert =>
            {
                alert.OpenComponent<AlertMessage>(4);
                alert.AddAttribute(5, "ChildContent", (RenderFragment)(message => message.AddContent(6, "Your layout has been saved!")));
                alert.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(7, component => saveLayoutAlert = (Alert)component);
            builder.CloseComponent();
            if (IsLoading)
            {
                builder.OpenComponent<Loader>(8);
                builder.CloseComponent();
            }
            builder.OpenElement(9, "div");
            // Hiding the div with visibility, rather than leaving it out, keeps the element with
            // id cytoscape-viewer in the DOM while the loader is showing.
            builder.AddAttribute(10, "style", !IsLoading ? "visibility:visible" : "visibility:hidden");
            builder.AddAttribute(11, "id", "cytoscape-viewer");
            builder.CloseElement();
        }

        /// <summary>
        /// Lays out two groups that the flex classes push to opposite ends: on the left the Save,
        /// Optimize and Fit buttons, and on the right the Png and Export dropdowns.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-between");

            builder.OpenElement(2, "div");
            builder.OpenComponent<Button>(3);
            builder.AddAttribute(4, "Color", Color.Success);
            builder.AddAttribute(5, "Outline", true);
            builder.AddAttribute(6, "Clicked", EventCallback.Factory.Create(this, Save));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(button => button.AddContent(8, "Save Layout")));
            builder.CloseComponent();
            builder.OpenComponent<Button>(9);
            builder.AddAttribute(10, "Color", Color.Primary);
            builder.AddAttribute(11, "Clicked", EventCallback.Factory.Create(this, Layout));
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(button => button.AddContent(13, "Optimize Layout")));
            builder.CloseComponent();
            builder.OpenComponent<Button>(14);
            builder.AddAttribute(15, "Color", Color.Primary);
            builder.AddAttribute(16, "Clicked", EventCallback.Factory.Create(this, Fit));
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(button => button.AddContent(18, "Fit to Screen")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(19, "div");
            // Png needs a flag, so each item wraps it in a lambda; GenerateCode and Export already
            // match Func<Task> and are passed as method groups.
            RenderDropdown(builder, 20, "Png", "Full", () => Png(true), "Section", () => Png(false));
            RenderDropdown(builder, 21, "Export", "Export to AnyLogic", GenerateCode, "Export to Excel", Export);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Renders a toggle showing the title and a menu with two items separated by a divider. The
        /// region makes sequences 0 to 17 local to each call, and the outer numbers 20 and 21 keep
        /// the two dropdowns apart.
        /// </summary>
        private void RenderDropdown(RenderTreeBuilder builder, int sequence, string title, string firstLabel, Func<Task> firstAction, string secondLabel, Func<Task> secondAction)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<Dropdown>(0);
            builder.AddAttribute(1, "style", "display: inline-block");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(dropdown =>
            {
                dropdown.OpenComponent<DropdownToggle>(3);
                dropdown.AddAttribute(4, "Color", Color.Primary);
                dropdown.AddAttribute(5, "ChildContent", (RenderFragment)(toggle => toggle.AddContent(6, title)));
                dropdown.CloseComponent();
                dropdown.OpenComponent<DropdownMenu>(7);
                dropdown.AddAttribute(8, "ChildContent", (RenderFragment)(menu =>
                {
                    menu.OpenComponent<DropdownItem>(9);
                    menu.AddAttribute(10, "Clicked", EventCallback.Factory.Create<object>(this, firstAction));
                    menu.AddAttribute(11, "ChildContent", (RenderFragment)(item => item.AddContent(12, firstLabel)));
                    menu.CloseComponent();
                    menu.OpenComponent<DropdownDivider>(13);
                    menu.CloseComponent();
                    menu.OpenComponent<DropdownItem>(14);
                    menu.AddAttribute(15, "Clicked", EventCallback.Factory.Create<object>(this, secondAction));
                    menu.AddAttribute(16, "ChildContent", (RenderFragment)(item => item.AddContent(17, secondLabel)));
                    menu.CloseComponent();
                }));
                dropdown.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
