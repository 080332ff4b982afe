// Stand-in for Blazorise validation, written from the project's callers (see FluentValidationHandler).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise;

public enum ValidationStatus { None, Success, Error }

public interface IValidation
{
    FieldIdentifier FieldIdentifier { get; }
    void NotifyValidationStarted();
    void NotifyValidationStatusChanged(ValidationStatus status, IEnumerable<string> messages);
}

public interface IValidationHandler
{
    void Validate(IValidation validation, object value);
}

// The Validations living inside one area (a data grid's edit row), so that area can check them all.
internal sealed class ValidationScope
{
    public readonly List<Validation> Items = new();
}

// Wraps one input: the input tells it its field and value; each new value runs through a handler
// created from HandlerType, whose verdict the input (is-invalid) and ValidationError show.
public class Validation : ComponentBase, IValidation, IDisposable
{
    [Parameter] public Type HandlerType { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [CascadingParameter] internal ValidationScope Scope { get; set; }

    private IValidationHandler handler;
    private Func<object> currentValue;

    public FieldIdentifier FieldIdentifier { get; private set; }
    public ValidationStatus Status { get; private set; }
    public IEnumerable<string> Messages { get; private set; } = Array.Empty<string>();

    protected override void OnInitialized() => Scope?.Items.Add(this);
    public void Dispose() => Scope?.Items.Remove(this);

    internal void Attach(FieldIdentifier field, Func<object> value)
    {
        FieldIdentifier = field;
        currentValue = value;
    }

    internal void Validate(object value)
    {
        if (HandlerType == null) return;
        handler ??= (IValidationHandler)Activator.CreateInstance(HandlerType);
        handler.Validate(this, value);
    }

    // Checks the input's current value again (a grid does this before saving a row).
    internal ValidationStatus Revalidate()
    {
        if (currentValue != null) Validate(currentValue());
        return Status;
    }

    public void NotifyValidationStarted() { }

    public void NotifyValidationStatusChanged(ValidationStatus status, IEnumerable<string> messages)
    {
        Status = status;
        Messages = messages ?? Array.Empty<string>();
        _ = InvokeAsync(StateHasChanged);
    }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenComponent<CascadingValue<Validation>>(0);
        b.AddAttribute(1, "Value", this);
        b.AddAttribute(2, "ChildContent", ChildContent);
        b.CloseComponent();
    }
}

public class ValidationError : BaseComponent
{
    [CascadingParameter] protected Validation Validation { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        if (Validation?.Status != ValidationStatus.Error) return;
        b.OpenElement(0, "div");
        AddAttributes(b, 1, "invalid-feedback d-block");
        foreach (var message in Validation.Messages)
        {
            b.OpenElement(3, "div");
            b.AddContent(4, message);
            b.CloseElement();
        }
        b.CloseElement();
    }
}
