// Stand-in for Blazorise, written from the project's callers: the values they pass and their Bootstrap 4 classes.
namespace Blazorise;

/// <summary>
/// Only these colours exist in this stub, whereas Blazorise's Color also offers Warning, Info and
/// Dark.
/// </summary>
public enum Color { None, Primary, Secondary, Success, Danger, Light, Link }
public enum Background { None, Light }
public enum Size { None, Small, Large }
public enum HeadingSize { Is1 = 1, Is2, Is3, Is4, Is5, Is6 }
public enum TextAlignment { None, Left, Center, Right }
public enum JumbotronTitleSize { Is1 = 1, Is2, Is3, Is4 }
public enum ModalSize { Default, Large }
public enum Placement { Top, Right, Bottom }
public enum Breakpoint { None, Tablet, Desktop, Widescreen }
/// <summary>
/// Only these five icon names exist here, whereas Blazorise's IconName lists many more.
/// </summary>
public enum IconName { Add, Copy, Edit, Save, Ban }

public interface IFluentSpacing { string Class { get; } }
public interface IFluentColumn { string Class { get; } }

internal sealed record Spacing(string Class) : IFluentSpacing;

/// <summary>
/// Only Is0, Is1 and Is3 exist here, and none can be narrowed to a side or a breakpoint.
/// Blazorise's Padding offers Is0 to Is5 with side and breakpoint chaining.
/// </summary>
public static class Padding
{
    public static IFluentSpacing Is0 { get; } = new Spacing("p-0");
    public static IFluentSpacing Is1 { get; } = new Spacing("p-1");
    public static IFluentSpacing Is3 { get; } = new Spacing("p-3");
}

/// <summary>
/// Only Is1 exists here, and it always applies to all sides. Blazorise's Margin offers Is0 to Is5
/// and Auto with side and breakpoint chaining.
/// </summary>
public static class Margin
{
    public static IFluentSpacing Is1 { get; } = new Spacing("m-1");
}

// A chain of sizes, each optionally followed by the breakpoint it applies from:
// ColumnSize.Is8.OnDesktop.Is12.OnTablet gives "col-lg-8 col-md-12".
public sealed class FluentColumn : IFluentColumn
{
    private readonly List<(string Size, string On)> parts = new();

    private FluentColumn Add(string size) { parts.Add((size, null)); return this; }
    private FluentColumn On(string bp) { parts[^1] = (parts[^1].Size, bp); return this; }

    public FluentColumn Is2 => Add("2");
    public FluentColumn Is8 => Add("8");
    public FluentColumn Is10 => Add("10");
    public FluentColumn Is12 => Add("12");
    public FluentColumn IsHalf => Add("6");
    public FluentColumn IsThird => Add("4");
    public FluentColumn IsQuarter => Add("3");
    public FluentColumn IsFull => Add("12");
    public FluentColumn OnTablet => On("md");
    public FluentColumn OnDesktop => On("lg");
    public FluentColumn OnWidescreen => On("xl");

    public string Class => string.Join(" ", parts.Select(p => p.On == null ? $"col-{p.Size}" : $"col-{p.On}-{p.Size}"));
}

/// <summary>
/// Only these starting sizes exist in this stub, whereas Blazorise's ColumnSize offers every size
/// from Is1 to Is12.
/// </summary>
public static class ColumnSize
{
    public static FluentColumn Is2 => new FluentColumn().Is2;
    public static FluentColumn Is8 => new FluentColumn().Is8;
    public static FluentColumn Is10 => new FluentColumn().Is10;
    public static FluentColumn Is12 => new FluentColumn().Is12;
    public static FluentColumn IsHalf => new FluentColumn().IsHalf;
    public static FluentColumn IsThird => new FluentColumn().IsThird;
    public static FluentColumn IsQuarter => new FluentColumn().IsQuarter;
    public static FluentColumn IsFull => new FluentColumn().IsFull;
}

internal static class Css
{
    public static string Join(params string[] parts) => string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));

    public static string Name(Color c) => c switch
    {
        Color.None => null,
        _ => c.ToString().ToLowerInvariant(),
    };

    public static string Align(TextAlignment a) => a == TextAlignment.None ? null : "text-" + a.ToString().ToLowerInvariant();

    public static string Bg(Background b) => b == Background.Light ? "bg-light" : null;

    public static string Expand(Breakpoint b) => b switch
    {
        Breakpoint.Tablet => "navbar-expand-md",
        Breakpoint.Desktop => "navbar-expand-lg",
        Breakpoint.Widescreen => "navbar-expand-xl",
        _ => "navbar-expand",
    };
}
