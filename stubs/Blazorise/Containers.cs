// Stand-in for Blazorise, written from the project's callers: components that keep open/shown state
// (bar menu, dropdown, modal, tabs).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise;

// Renders its content inside a cascading value of itself, so child parts can reach it and re-render with it.
public abstract class ParentComponent<TSelf> : ElementComponent where TSelf : ParentComponent<TSelf>
{
    protected void Cascade(RenderTreeBuilder b, int seq, RenderFragment content)
    {
        b.OpenComponent<CascadingValue<TSelf>>(seq);
        b.AddAttribute(seq + 1, "Value", (TSelf)this);
        b.AddAttribute(seq + 2, "ChildContent", content);
        b.CloseComponent();
    }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, Tag);
        AddAttributes(b, 1, Classes);
        Cascade(b, 3, ChildContent);
        b.CloseElement();
    }
}

public abstract class ChildComponent<TParent> : ElementComponent
{
    [CascadingParameter] protected TParent Parent { get; set; }
}

public class Bar : ParentComponent<Bar>
{
    [Parameter] public Breakpoint Breakpoint { get; set; }
    [Parameter] public Background Background { get; set; }
    internal bool MenuOpen;
    internal void ToggleMenu() { MenuOpen = !MenuOpen; StateHasChanged(); }
    protected override string Tag => "nav";
    protected override string Classes => Css.Join("navbar", Css.Expand(Breakpoint), Background == Background.Light ? "navbar-light" : null, Css.Bg(Background));
}

public class BarBrand : ElementComponent { protected override string Tag => "span"; protected override string Classes => "navbar-brand"; }
public class BarStart : ElementComponent { protected override string Classes => "navbar-nav mr-auto"; }
public class BarEnd : ElementComponent { protected override string Classes => "navbar-nav align-items-center"; }
public class BarLink : Link { protected override string LinkClasses => "nav-item nav-link"; }

public class BarMenu : ChildComponent<Bar>
{
    protected override string Classes => Css.Join("collapse navbar-collapse", Parent?.MenuOpen == true ? "show" : null);
}

public class BarToggler : ChildComponent<Bar>
{
    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "button");
        b.AddAttribute(1, "type", "button");
        b.AddAttribute(2, "aria-label", "Toggle navigation");
        b.AddAttribute(3, "onclick", EventCallback.Factory.Create(this, () => Parent?.ToggleMenu()));
        AddAttributes(b, 4, "navbar-toggler");
        b.AddMarkupContent(6, "<span class=\"navbar-toggler-icon\"></span>");
        b.CloseElement();
    }
}

public class Dropdown : ParentComponent<Dropdown>
{
    internal bool Open;
    internal void Set(bool open) { Open = open; StateHasChanged(); }
    protected override string Classes => Css.Join("dropdown", Open ? "show" : null);

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        base.BuildRenderTree(b);
        if (!Open) return;
        // A transparent layer under the open menu: a click anywhere else closes it.
        b.OpenElement(10, "div");
        b.AddAttribute(11, "style", "position:fixed;top:0;left:0;right:0;bottom:0;z-index:999");
        b.AddAttribute(12, "onclick", EventCallback.Factory.Create(this, () => Set(false)));
        b.CloseElement();
    }
}

public class DropdownToggle : ChildComponent<Dropdown>
{
    [Parameter] public Color Color { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "button");
        b.AddAttribute(1, "type", "button");
        b.AddAttribute(2, "aria-expanded", Parent?.Open == true ? "true" : "false");
        b.AddAttribute(3, "onclick", EventCallback.Factory.Create(this, () => Parent?.Set(!Parent.Open)));
        AddAttributes(b, 4, Css.Join("btn", Css.Name(Color) is { } c ? "btn-" + c : null, "dropdown-toggle"));
        b.AddContent(6, ChildContent);
        b.CloseElement();
    }
}

public class DropdownMenu : ChildComponent<Dropdown>
{
    protected override string Classes => Css.Join("dropdown-menu", Parent?.Open == true ? "show" : null);
}

public class DropdownItem : ChildComponent<Dropdown>
{
    [Parameter] public EventCallback<object> Clicked { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "button");
        b.AddAttribute(1, "type", "button");
        b.AddAttribute(2, "onclick", EventCallback.Factory.Create(this, OnClick));
        AddAttributes(b, 3, "dropdown-item");
        b.AddContent(5, ChildContent);
        b.CloseElement();
    }

    private async Task OnClick()
    {
        Parent?.Set(false);
        // Clicked gets null in this stub; Blazorise passes the item's Value parameter, which this
        // stub does not have.
        await Clicked.InvokeAsync(null);
    }
}

public class DropdownDivider : ElementComponent { protected override string Classes => "dropdown-divider"; }

// Hidden until Show(); shown as "modal d-block" with a backdrop. Hiding removes the content from the page.
public class Modal : ElementComponent
{
    private bool visible;

    public void Show() { visible = true; Refresh(); }
    public void Hide() { visible = false; Refresh(); }

    /// <summary>
    /// The backdrop has no click handler and no key is handled, so in this stub only Hide() closes
    /// the modal, unlike Blazorise, which also closes it on Escape or a click outside.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        if (!visible) return;
        b.OpenElement(0, "div");
        b.AddAttribute(1, "tabindex", "-1");
        b.AddAttribute(2, "role", "dialog");
        AddAttributes(b, 3, "modal fade show d-block");
        b.AddContent(5, ChildContent);
        b.CloseElement();
        b.AddMarkupContent(6, "<div class=\"modal-backdrop fade show\"></div>");
    }
}

public class ModalContent : ElementComponent
{
    [Parameter] public bool Centered { get; set; }
    [Parameter] public ModalSize Size { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "div");
        b.AddAttribute(1, "role", "document");
        AddAttributes(b, 2, Css.Join("modal-dialog", Centered ? "modal-dialog-centered" : null, Size == ModalSize.Large ? "modal-lg" : null));
        b.OpenElement(4, "div");
        b.AddAttribute(5, "class", "modal-content");
        b.AddContent(6, ChildContent);
        b.CloseElement();
        b.CloseElement();
    }
}

public class ModalHeader : ElementComponent { protected override string Classes => "modal-header"; }
public class ModalTitle : ElementComponent { protected override string Tag => "h5"; protected override string Classes => "modal-title"; }
public class ModalBody : ElementComponent { protected override string Classes => "modal-body"; }
public class ModalFooter : ElementComponent { protected override string Classes => "modal-footer"; }

public class CloseButton : BaseComponent
{
    [Parameter] public EventCallback Clicked { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "button");
        b.AddAttribute(1, "type", "button");
        b.AddAttribute(2, "aria-label", "Close");
        b.AddAttribute(3, "onclick", Clicked);
        AddAttributes(b, 4, "close");
        b.AddMarkupContent(6, "<span aria-hidden=\"true\">&times;</span>");
        b.CloseElement();
    }
}

// Every panel stays rendered; only the selected one is shown (Bootstrap's .tab-pane.active).
public class Tabs : ParentComponent<Tabs>
{
    [Parameter] public string SelectedTab { get; set; }
    [Parameter] public EventCallback<string> SelectedTabChanged { get; set; }
    [Parameter] public RenderFragment Items { get; set; }
    [Parameter] public RenderFragment Content { get; set; }

    private Tracked<string> selected;
    internal string Selected => selected.Value;

    protected override void OnParametersSet() => selected.Update(SelectedTab);

    internal async Task Select(string name)
    {
        selected.Value = name;
        StateHasChanged();
        await SelectedTabChanged.InvokeAsync(name);
    }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "div");
        AddAttributes(b, 1, null);
        Cascade(b, 3, c =>
        {
            c.OpenElement(0, "ul");
            c.AddAttribute(1, "class", "nav nav-tabs");
            c.AddAttribute(2, "role", "tablist");
            c.AddContent(3, Items);
            c.CloseElement();
            c.OpenElement(4, "div");
            c.AddAttribute(5, "class", "tab-content");
            c.AddContent(6, Content);
            c.CloseElement();
        });
        b.CloseElement();
    }
}

public class Tab : ChildComponent<Tabs>
{
    [Parameter] public string Name { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "li");
        AddAttributes(b, 1, "nav-item");
        b.OpenElement(3, "a");
        b.AddAttribute(4, "class", Css.Join("nav-link", Parent?.Selected == Name ? "active" : null));
        b.AddAttribute(5, "role", "tab");
        b.AddAttribute(6, "style", "cursor:pointer");
        b.AddAttribute(7, "onclick", EventCallback.Factory.Create(this, () => Parent?.Select(Name) ?? Task.CompletedTask));
        b.AddContent(8, ChildContent);
        b.CloseElement();
        b.CloseElement();
    }
}

public class TabPanel : ChildComponent<Tabs>
{
    [Parameter] public string Name { get; set; }
    protected override string Classes => Css.Join("tab-pane", Parent?.Selected == Name ? "active show" : null);
}
