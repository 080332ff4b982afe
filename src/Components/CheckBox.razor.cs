using Blazorise;
using EcosystemMapGenerator.Core.Domain.Model.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components;

/// <summary>
/// Renders one Blazorise Check per available element, ordered by Name, and keeps SelectedElements
/// in sync with the ticks. Selection is matched by Id, so T must carry a stable Id.
/// </summary>
public class CheckBox<T> : Fluxor.Blazor.Web.Components.FluxorComponent where T : Dubbed
{
    /// <summary>
    ///     All of the elements that are available as check box options.
    /// </summary>
    [Parameter]
    public List<T> AvailableElements { get; set; }

    /// <summary>
    ///     All of the elements that are selected by the check boxes.
    /// </summary>
    [Parameter]
    public List<T> SelectedElements { get; set; }

    /// <summary>
    ///     Whether or not the checkboxes are ticked or not.
    /// </summary>
    private List<bool> Ticks { get; set; } = new();

    protected override void OnInitialized()
    {
        base.OnInitialized();
        InitializeTicks();
    }

    /// <summary>
    ///     Initialize all ticks to false.
    /// </summary>
    private void InitializeTicks()
    {
        Ticks.Clear();
        // Ticks are built in Name order, so Ticks[i] lines up with the i-th element of the same
        // Name-sorted list used when rendering.
        foreach (var element in AvailableElements.OrderBy(x => x.Name))
            if (SelectedElements.Any(x => x.Id == element.Id))
                Ticks.Add(true);
            else
                Ticks.Add(false);
    }

    private void OnCountChanged()
    {
        // Rebuilds the ticks when there is no true at position Count. ElementAtOrDefault returns
        // false past the end, so this runs on nearly every render.
        if (!Ticks.ElementAtOrDefault(AvailableElements.Count)) InitializeTicks();
    }

    /// <summary>
    ///     Method for when checkbox has been toggled
    /// </summary>
    /// <param name="value">Whether or not toggle is set or not</param>
    /// <param name="index">Index in Ticks list</param>
    /// <param name="element">The element whose checkbox was toggled</param>
    private void OnTickClicked(bool value, int index, T element)
    {
        // Ticks is indexed by position in the Name-sorted list, not by position in
        // AvailableElements.
        Ticks[index] = value;

        //Code to track all ticked markers
        if (value)
        {
            SelectedElements.Add(element);
        }
        else
        {
            // The matching instance is looked up by Id so that a different object with the same Id
            // is still removed. If nothing matches, Find returns null and Remove changes nothing.
            SelectedElements.Remove(SelectedElements.Find(x => x.Id == element.Id));
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "select-box");
        for (var i = 0; i < AvailableElements.Count; i++)
        {
            // Copies the loop variable so each callback captures its own position instead of the
            // final value of i.
            var index = i;
            // Runs before Ticks[index] is read, so ticks are rebuilt when the list size has
            // changed since initialization.
            OnCountChanged();
            builder.OpenComponent<Check<bool>>(3);
            builder.AddAttribute(4, "Checked", Ticks[index]);
            builder.AddAttribute(5, "CheckedChanged", EventCallback.Factory.Create<bool>(this,
                isChecked => OnTickClicked(isChecked, index, AvailableElements.OrderBy(x => x.Name).ToList()[index])));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
                content.AddContent(7, AvailableElements.OrderBy(x => x.Name).ToList()[index].Name)));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
