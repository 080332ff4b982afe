// Stand-in for Blazorise, written from the project's callers: shared base for all components.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Blazorise;

public abstract class BaseComponent : ComponentBase
{
    // Attributes that are not parameters (class, style, id, title, onclick, ...) go on the root element.
    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

    // Puts the captured attributes on the open element, merging a passed "class" with the component's own.
    protected void AddAttributes(RenderTreeBuilder b, int seq, string classes, params string[] skip)
    {
        if (Attributes != null)
            b.AddMultipleAttributes(seq, Attributes.Where(a => a.Key != "class" && !skip.Contains(a.Key)));
        var merged = Css.Join(classes, Attributes?.GetValueOrDefault("class")?.ToString());
        if (merged.Length > 0) b.AddAttribute(seq + 1, "class", merged);
    }

    // Runs an "onclick" passed as an attribute (as Razor's @onclick on a component gives it).
    protected Task InvokeAttributeClick(MouseEventArgs e) => Attributes?.GetValueOrDefault("onclick") switch
    {
        EventCallback<MouseEventArgs> cb => cb.InvokeAsync(e),
        EventCallback cb => cb.InvokeAsync(e),
        Func<MouseEventArgs, Task> f => f(e),
        Action<MouseEventArgs> a => Run(() => a(e)),
        Func<Task> f => f(),
        Action a => Run(a),
        _ => Task.CompletedTask,
    };

    private static Task Run(Action a) { a(); return Task.CompletedTask; }

    protected void Refresh() => _ = InvokeAsync(StateHasChanged);
}

// A component that is one element around its child content.
public abstract class ElementComponent : BaseComponent
{
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected virtual string Tag => "div";
    protected virtual string Classes => null;

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, Tag);
        AddAttributes(b, 1, Classes);
        b.AddContent(3, ChildContent);
        b.CloseElement();
    }
}

// Keeps a component's own copy of a value that a parameter sets: the copy changes to the parameter only
// when the parameter itself changes, so re-renders with an old parameter value do not undo user input.
internal struct Tracked<T>
{
    private T last;
    private bool seen;
    public T Value;

    public void Update(T parameter)
    {
        if (seen && EqualityComparer<T>.Default.Equals(parameter, last)) return;
        Value = last = parameter;
        seen = true;
    }
}
