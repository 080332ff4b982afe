// Stand-in for Blazorise's DataGrid, written from the project's callers: a Bootstrap table with sorting,
// inline editing through the command column, and paging.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise.DataGrid;

public enum DataGridEditMode { Inline }
public enum DataGridSortMode { Single, Multiple }

public class CommandContext { public EventCallback Clicked { get; init; } }
public class CommandContext<TItem> : CommandContext { public TItem Item { get; init; } }
public class NewCommandContext : CommandContext { }
public class EditCommandContext<TItem> : CommandContext<TItem> { }
public class DeleteCommandContext<TItem> : CommandContext<TItem> { }

public class CellEditContext<TItem>
{
    public CellEditContext(TItem item, object cellValue) { Item = item; CellValue = cellValue; }
    public TItem Item { get; }
    public object CellValue { get; set; }
}

public class SavedRowItem<TItem, TValues>
{
    public SavedRowItem(TItem item, TValues values) { Item = item; Values = values; }
    public TItem Item { get; }
    public TValues Values { get; }
}

// Columns render nothing themselves; they register with the grid, which reads their settings.
public class DataGridColumn<TItem> : ComponentBase, IDisposable
{
    [CascadingParameter] protected DataGrid<TItem> Grid { get; set; }
    [Parameter] public string Field { get; set; }
    [Parameter] public string Caption { get; set; }
    [Parameter] public bool Sortable { get; set; } = true;
    [Parameter] public bool Editable { get; set; }
    [Parameter] public RenderFragment<TItem> DisplayTemplate { get; set; }
    [Parameter] public RenderFragment<CellEditContext<TItem>> EditTemplate { get; set; }

    protected override void OnInitialized() => Grid?.AddColumn(this);
    public void Dispose() => Grid?.RemoveColumn(this);
    protected override void BuildRenderTree(RenderTreeBuilder b) { }

    /// <summary>
    /// A Field naming a nested path with dots matches no property here and gives null, whereas
    /// Blazorise follows such paths.
    /// </summary>
    internal object ValueOf(TItem item) =>
        item == null || string.IsNullOrEmpty(Field) ? null : typeof(TItem).GetProperty(Field)?.GetValue(item);
}

/// <summary>
/// This is an ordinary column in this stub; Blazorise's select column edits its value with a select
/// box.
/// </summary>
public class DataGridSelectColumn<TItem> : DataGridColumn<TItem> { }

public class DataGridCommandColumn<TItem> : DataGridColumn<TItem>
{
    [Parameter] public RenderFragment<NewCommandContext> NewCommandTemplate { get; set; }
    [Parameter] public RenderFragment<EditCommandContext<TItem>> EditCommandTemplate { get; set; }
    [Parameter] public RenderFragment<DeleteCommandContext<TItem>> DeleteCommandTemplate { get; set; }
    [Parameter] public RenderFragment<CommandContext<TItem>> SaveCommandTemplate { get; set; }
    [Parameter] public RenderFragment<CommandContext<TItem>> CancelCommandTemplate { get; set; }
}

public class DataGrid<TItem> : BaseComponent
{
    [Parameter] public IEnumerable<TItem> Data { get; set; }
    [Parameter] public bool Editable { get; set; }
    [Parameter] public DataGridEditMode EditMode { get; set; }
    [Parameter] public Func<TItem, bool> RowSelectable { get; set; }
    [Parameter] public bool Narrow { get; set; }
    [Parameter] public int PageSize { get; set; } = 10;
    [Parameter] public DataGridSortMode SortMode { get; set; }
    [Parameter] public bool UseInternalEditing { get; set; } = true;
    [Parameter] public EventCallback<SavedRowItem<TItem, Dictionary<string, object>>> RowInserted { get; set; }
    [Parameter] public EventCallback<SavedRowItem<TItem, Dictionary<string, object>>> RowUpdated { get; set; }
    [Parameter] public EventCallback<TItem> RowRemoved { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    private readonly List<DataGridColumn<TItem>> columns = new();
    private readonly List<(DataGridColumn<TItem> Column, bool Descending)> sorts = new();
    private TItem editItem, selectedItem;
    private bool editing, isNew;
    private Dictionary<DataGridColumn<TItem>, CellEditContext<TItem>> cells;
    private ValidationScope validations;
    private int page;

    internal void AddColumn(DataGridColumn<TItem> column) { columns.Add(column); StateHasChanged(); }
    internal void RemoveColumn(DataGridColumn<TItem> column) { columns.Remove(column); sorts.RemoveAll(s => s.Column == column); }

    private IEnumerable<DataGridColumn<TItem>> EditableColumns =>
        columns.Where(c => c.Editable && c is not DataGridCommandColumn<TItem> && !string.IsNullOrEmpty(c.Field));

    private void StartEdit(TItem item, bool asNew)
    {
        (editItem, isNew, editing) = (item, asNew, true);
        cells = EditableColumns.ToDictionary(c => c, c => new CellEditContext<TItem>(item, c.ValueOf(item)));
        validations = new ValidationScope();
    }

    private void CloseEdit() { editing = false; editItem = default; cells = null; }

    private async Task Save()
    {
        // Every validation in the row checks its current value; any error keeps the row open.
        if (validations.Items.ToList().Select(v => v.Revalidate()).ToList().Contains(ValidationStatus.Error)) return;
        var values = new Dictionary<string, object>();
        foreach (var (column, cell) in cells) values[column.Field] = cell.CellValue;
        var (item, wasNew) = (editItem, isNew);
        if (UseInternalEditing)
        {
            foreach (var (field, value) in values) typeof(TItem).GetProperty(field)?.SetValue(item, value);
            if (wasNew && Data is ICollection<TItem> list && !list.IsReadOnly) list.Add(item);
        }
        CloseEdit();
        await (wasNew ? RowInserted : RowUpdated).InvokeAsync(new SavedRowItem<TItem, Dictionary<string, object>>(item, values));
    }

    private async Task Delete(TItem item)
    {
        if (editing && Equals(editItem, item)) CloseEdit();
        if (UseInternalEditing && Data is ICollection<TItem> list && !list.IsReadOnly) list.Remove(item);
        await RowRemoved.InvokeAsync(item);
    }

    // Single mode sorts by one column; Multiple keeps earlier ones. A click cycles ascending, descending, off.
    private void Sort(DataGridColumn<TItem> column)
    {
        var i = sorts.FindIndex(s => s.Column == column);
        if (i < 0)
        {
            if (SortMode == DataGridSortMode.Single) sorts.Clear();
            sorts.Add((column, false));
        }
        else if (!sorts[i].Descending) sorts[i] = (column, true);
        else sorts.RemoveAt(i);
    }

    private static int Compare(object a, object b)
    {
        if (a is IComparable || b is IComparable) return Comparer<object>.Default.Compare(a, b);
        string Text(object o) => (o?.GetType().GetProperty("Name")?.GetValue(o) ?? o)?.ToString();
        return string.Compare(Text(a), Text(b), StringComparison.CurrentCultureIgnoreCase);
    }

    private List<TItem> Rows()
    {
        var rows = (Data ?? Enumerable.Empty<TItem>()).ToList();
        if (sorts.Count > 0)
        {
            var comparer = Comparer<TItem>.Create((x, y) =>
            {
                foreach (var (column, descending) in sorts)
                {
                    var r = Compare(column.ValueOf(x), column.ValueOf(y));
                    if (r != 0) return descending ? -r : r;
                }
                return 0;
            });
            rows = rows.OrderBy(r => r, comparer).ToList();
        }
        return rows;
    }

    private EventCallback Command(Func<Task> action) => EventCallback.Factory.Create(this, action);
    private EventCallback Command(Action action) => EventCallback.Factory.Create(this, action);

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenComponent<CascadingValue<DataGrid<TItem>>>(0);
        b.AddAttribute(1, "Value", this);
        b.AddAttribute(2, "IsFixed", true);
        b.AddAttribute(3, "ChildContent", ChildContent);
        b.CloseComponent();

        var visible = columns.Where(c => Editable || c is not DataGridCommandColumn<TItem>).ToList();
        var rows = Rows();
        var size = Math.Max(1, PageSize);
        var pages = Math.Max(1, (rows.Count + size - 1) / size);
        page = Math.Min(page, pages - 1);

        b.OpenElement(4, "table");
        AddAttributes(b, 5, Css.Join("table", Narrow ? "table-sm" : null));
        b.OpenElement(7, "thead");
        b.OpenElement(8, "tr");
        foreach (var column in visible)
        {
            b.OpenElement(9, "th");
            if (column is DataGridCommandColumn<TItem> command)
                b.AddContent(10, command.NewCommandTemplate?.Invoke(new NewCommandContext
                    { Clicked = Command(() => StartEdit(Activator.CreateInstance<TItem>(), true)) }));
            else
            {
                if (column.Sortable && !string.IsNullOrEmpty(column.Field))
                {
                    b.AddAttribute(11, "style", "cursor:pointer");
                    b.AddAttribute(12, "onclick", Command(() => Sort(column)));
                }
                b.AddContent(13, column.Caption);
                var i = sorts.FindIndex(s => s.Column == column);
                if (i >= 0) b.AddMarkupContent(14, sorts[i].Descending ? " <i class=\"fas fa-sort-down\"></i>" : " <i class=\"fas fa-sort-up\"></i>");
            }
            b.CloseElement();
        }
        b.CloseElement();
        b.CloseElement();

        b.OpenElement(15, "tbody");
        if (editing && isNew) RenderEditRow(b, visible);
        foreach (var item in rows.Skip(page * size).Take(size))
        {
            if (editing && !isNew && Equals(item, editItem)) { RenderEditRow(b, visible); continue; }
            b.OpenElement(16, "tr");
            if (selectedItem != null && Equals(item, selectedItem)) b.AddAttribute(17, "class", "table-active");
            // In this stub the selection is kept only inside the grid; Blazorise also exposes it
            // through SelectedRow and SelectedRowChanged.
            b.AddAttribute(18, "onclick", Command(() => { if (RowSelectable?.Invoke(item) ?? true) selectedItem = item; }));
            foreach (var column in visible)
            {
                b.OpenElement(19, "td");
                if (column is DataGridCommandColumn<TItem> command)
                {
                    b.AddContent(20, command.EditCommandTemplate?.Invoke(new EditCommandContext<TItem>
                        { Item = item, Clicked = Command(() => StartEdit(item, false)) }));
                    b.AddContent(21, command.DeleteCommandTemplate?.Invoke(new DeleteCommandContext<TItem>
                        { Item = item, Clicked = Command(() => Delete(item)) }));
                }
                else if (column.DisplayTemplate != null) b.AddContent(22, column.DisplayTemplate(item));
                else b.AddContent(23, column.ValueOf(item)?.ToString());
                b.CloseElement();
            }
            b.CloseElement();
        }
        b.CloseElement();
        b.CloseElement();

        if (pages > 1)
        {
            b.OpenElement(24, "nav");
            b.AddAttribute(25, "class", "d-flex align-items-center");
            b.OpenElement(26, "button");
            b.AddAttribute(27, "class", "btn btn-light btn-sm");
            b.AddAttribute(28, "disabled", page == 0);
            b.AddAttribute(29, "onclick", Command(() => page--));
            b.AddContent(30, "‹");
            b.CloseElement();
            b.OpenElement(31, "span");
            b.AddAttribute(32, "class", "mx-2");
            b.AddContent(33, $"Page {page + 1} of {pages}");
            b.CloseElement();
            b.OpenElement(34, "button");
            b.AddAttribute(35, "class", "btn btn-light btn-sm");
            b.AddAttribute(36, "disabled", page >= pages - 1);
            b.AddAttribute(37, "onclick", Command(() => page++));
            b.AddContent(38, "›");
            b.CloseElement();
            b.CloseElement();
        }
    }

    private void RenderEditRow(RenderTreeBuilder b, List<DataGridColumn<TItem>> visible)
    {
        b.OpenRegion(40);
        b.OpenElement(0, "tr");
        b.SetKey(validations);
        b.OpenComponent<CascadingValue<ValidationScope>>(1);
        b.AddAttribute(2, "Value", validations);
        b.AddAttribute(3, "IsFixed", true);
        b.AddAttribute(4, "ChildContent", (RenderFragment)(c =>
        {
            foreach (var column in visible)
            {
                c.OpenElement(0, "td");
                if (column is DataGridCommandColumn<TItem> command)
                {
                    c.AddContent(1, command.SaveCommandTemplate?.Invoke(new CommandContext<TItem> { Item = editItem, Clicked = Command(Save) }));
                    c.AddContent(2, command.CancelCommandTemplate?.Invoke(new CommandContext<TItem> { Item = editItem, Clicked = Command(CloseEdit) }));
                }
                else if (cells.TryGetValue(column, out var cell) && column.EditTemplate != null) c.AddContent(3, column.EditTemplate(cell));
                else if (column.DisplayTemplate != null) c.AddContent(4, column.DisplayTemplate(editItem));
                else c.AddContent(5, column.ValueOf(editItem)?.ToString());
                c.CloseElement();
            }
        }));
        b.CloseComponent();
        b.CloseElement();
        b.CloseRegion();
    }
}
