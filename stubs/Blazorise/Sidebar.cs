// Stand-in for Blazorise's sidebar, written from the project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise.Sidebar;

public class Sidebar : ElementComponent { protected override string Tag => "nav"; protected override string Classes => "sidebar col border-right"; }
public class SidebarContent : ElementComponent { protected override string Classes => "sidebar-content"; }
public class SidebarNavigation : ElementComponent { protected override string Tag => "ul"; protected override string Classes => "nav flex-column"; }
public class SidebarItem : ElementComponent { protected override string Tag => "li"; protected override string Classes => "nav-item"; }

// A clickable entry; a click flips IsShow and raises Toggled with the new state (a caret shows it when
// something listens).
public class SidebarLink : ElementComponent
{
    [Parameter] public bool IsShow { get; set; }
    [Parameter] public EventCallback<bool> Toggled { get; set; }
    private Tracked<bool> show;

    protected override void OnParametersSet() => show.Update(IsShow);

    public async Task Toggle(bool value)
    {
        show.Value = value;
        StateHasChanged();
        await Toggled.InvokeAsync(value);
    }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "div");
        b.AddAttribute(1, "onclick", EventCallback.Factory.Create(this, () => Toggle(!show.Value)));
        AddAttributes(b, 2, "nav-link d-flex justify-content-between");
        b.OpenElement(4, "span");
        b.AddContent(5, ChildContent);
        b.CloseElement();
        if (Toggled.HasDelegate)
            b.AddMarkupContent(6, show.Value ? "<i class=\"fas fa-angle-down\"></i>" : "<i class=\"fas fa-angle-right\"></i>");
        b.CloseElement();
    }
}

public class SidebarSubItem : ElementComponent
{
    [Parameter] public bool IsShow { get; set; }
    private Tracked<bool> show;

    protected override void OnParametersSet() => show.Update(IsShow);

    public void Toggle(bool value) { show.Value = value; Refresh(); }

    protected override string Tag => "ul";
    protected override string Classes => Css.Join("nav flex-column pl-3", show.Value ? null : "d-none");
}
