// Stand-in for Blazorise form inputs, written from the project's callers.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise;

// An input keeps its own current value (so re-renders with an old parameter do not undo typing), raises
// the change callback, and, inside a Validation, validates every new value.
public abstract class InputComponent<TValue> : BaseComponent
{
    [Parameter] public RenderFragment Feedback { get; set; }
    [CascadingParameter] protected Validation Validation { get; set; }

    private Tracked<TValue> current;
    private bool attached;
    protected TValue Current => current.Value;

    protected abstract TValue ParameterValue { get; }
    protected abstract EventCallback<TValue> ValueChanged { get; }
    protected abstract Expression<Func<TValue>> ValueExpression { get; }

    protected override void OnParametersSet()
    {
        current.Update(ParameterValue);
        if (!attached && Validation != null && ValueExpression != null)
        {
            Validation.Attach(FieldIdentifier.Create(ValueExpression), () => current.Value);
            attached = true;
        }
    }

    protected async Task Change(TValue value)
    {
        current.Value = value;
        await ValueChanged.InvokeAsync(value);
        Validation?.Validate(value);
    }

    /// <summary>
    /// Only an error changes the control's class, so a value that passes leaves the control plain.
    /// Blazorise's Bootstrap provider also adds is-valid on success.
    /// </summary>
    protected string InvalidClass => Validation?.Status == ValidationStatus.Error ? "is-invalid" : null;
}

public abstract class TextInput : InputComponent<string>
{
    [Parameter] public string Text { get; set; }
    [Parameter] public EventCallback<string> TextChanged { get; set; }
    [Parameter] public Expression<Func<string>> TextExpression { get; set; }
    [Parameter] public string Placeholder { get; set; }

    protected override string ParameterValue => Text;
    protected override EventCallback<string> ValueChanged => TextChanged;
    protected override Expression<Func<string>> ValueExpression => TextExpression;

    protected void Render(RenderTreeBuilder b, string tag, int? rows)
    {
        b.OpenElement(0, tag);
        if (tag == "input") b.AddAttribute(1, "type", "text");
        if (rows != null) b.AddAttribute(2, "rows", rows.Value);
        b.AddAttribute(3, "placeholder", Placeholder);
        b.AddAttribute(4, "value", Current);
        b.AddAttribute(5, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => Change(e.Value?.ToString())));
        AddAttributes(b, 6, Css.Join("form-control", InvalidClass));
        b.CloseElement();
        b.AddContent(8, Feedback);
    }
}

public class TextEdit : TextInput
{
    protected override void BuildRenderTree(RenderTreeBuilder b) => Render(b, "input", null);
}

public class MemoEdit : TextInput
{
    [Parameter] public int? Rows { get; set; }
    protected override void BuildRenderTree(RenderTreeBuilder b) => Render(b, "textarea", Rows);
}

// Options carry an index as their value; the index maps back to the item's typed Value (null, enums, strings).
public class Select<TValue> : InputComponent<TValue>
{
    [Parameter] public TValue SelectedValue { get; set; }
    [Parameter] public EventCallback<TValue> SelectedValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>> SelectedValueExpression { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override TValue ParameterValue => SelectedValue;
    protected override EventCallback<TValue> ValueChanged => SelectedValueChanged;
    protected override Expression<Func<TValue>> ValueExpression => SelectedValueExpression;

    private readonly Dictionary<string, SelectItem<TValue>> items = new();
    private int next;

    internal string Register(SelectItem<TValue> item)
    {
        var key = (next++).ToString();
        items[key] = item;
        StateHasChanged();
        return key;
    }

    internal void Unregister(string key) => items.Remove(key);

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        var selected = items.FirstOrDefault(i => EqualityComparer<TValue>.Default.Equals(i.Value.Value, Current)).Key;
        b.OpenElement(0, "select");
        b.AddAttribute(1, "value", selected ?? "");
        b.AddAttribute(2, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
            items.TryGetValue(e.Value?.ToString() ?? "", out var item) ? Change(item.Value) : Task.CompletedTask));
        AddAttributes(b, 3, Css.Join("custom-select", InvalidClass));
        b.OpenComponent<CascadingValue<Select<TValue>>>(5);
        b.AddAttribute(6, "Value", this);
        b.AddAttribute(7, "IsFixed", true);
        b.AddAttribute(8, "ChildContent", ChildContent);
        b.CloseComponent();
        b.CloseElement();
        b.AddContent(9, Feedback);
    }
}

public class SelectItem<TValue> : BaseComponent, IDisposable
{
    [Parameter] public TValue Value { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [CascadingParameter] protected Select<TValue> Select { get; set; }

    private string key;

    protected override void OnInitialized() => key = Select?.Register(this);
    public void Dispose() => Select?.Unregister(key);

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "option");
        b.AddAttribute(1, "value", key);
        b.AddAttribute(2, "disabled", Disabled);
        AddAttributes(b, 3, null);
        b.AddContent(5, ChildContent);
        b.CloseElement();
    }
}

// A checkbox (custom-checkbox) or, for Switch, a Bootstrap 4 switch; the label is tied to the input by id.
public class Check<TValue> : BaseComponent
{
    private static int ids;
    private readonly string id = "check-" + Interlocked.Increment(ref ids);
    private Tracked<TValue> current;

    [Parameter] public TValue Checked { get; set; }
    [Parameter] public EventCallback<TValue> CheckedChanged { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected virtual string Classes => "custom-control custom-checkbox";

    /// <summary>
    /// Check never looks up a surrounding Validation, so neither it nor Switch is validated or
    /// marked invalid here. Blazorise's check inputs take part in validation like its other inputs.
    /// </summary>
    protected override void OnParametersSet() => current.Update(Checked);

    private Task Change(ChangeEventArgs e)
    {
        var value = (TValue)(object)(e.Value is bool v ? v : bool.TryParse(e.Value?.ToString(), out var p) && p);
        current.Value = value;
        return CheckedChanged.InvokeAsync(value);
    }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "div");
        AddAttributes(b, 1, Classes);
        b.OpenElement(3, "input");
        b.AddAttribute(4, "type", "checkbox");
        b.AddAttribute(5, "class", "custom-control-input");
        b.AddAttribute(6, "id", id);
        b.AddAttribute(7, "checked", current.Value is true);
        b.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, Change));
        b.CloseElement();
        b.OpenElement(9, "label");
        b.AddAttribute(10, "class", "custom-control-label");
        b.AddAttribute(11, "for", id);
        b.AddContent(12, ChildContent);
        b.CloseElement();
        b.CloseElement();
    }
}

public class Switch<TValue> : Check<TValue>
{
    [Parameter] public Size Size { get; set; }
    protected override string Classes => Css.Join("custom-control custom-switch", Size == Size.Small ? "small" : null);
}
