// Stand-in for Blazorise, written from the project's callers: layout, text, card, button and icon components.
using Blazorise.Icons.FontAwesome;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Blazorise;

public class Layout : ElementComponent { protected override string Classes => "d-flex flex-column vh-100"; }

public class LayoutHeader : ElementComponent
{
    [Parameter] public bool Fixed { get; set; }
    protected override string Tag => "header";
    protected override string Classes => Css.Join("flex-shrink-0", Fixed ? "sticky-top" : null);
}

public class LayoutContent : ElementComponent
{
    [Parameter] public IFluentSpacing Margin { get; set; }
    protected override string Tag => "main";
    protected override string Classes => Css.Join("flex-grow-1", Margin?.Class);
}

public class LayoutFooter : ElementComponent
{
    /// <summary>
    /// Fixed is accepted but ignored in this stub, unlike Blazorise, which pins the footer in
    /// place.
    /// </summary>
    [Parameter] public bool Fixed { get; set; }
    protected override string Tag => "footer";
    protected override string Classes => "flex-shrink-0";
}

public class Container : ElementComponent
{
    [Parameter] public bool Fluid { get; set; }
    protected override string Classes => Fluid ? "container-fluid" : "container";
}

public class Row : ElementComponent { protected override string Classes => "row"; }

public class Column : ElementComponent
{
    [Parameter] public IFluentColumn ColumnSize { get; set; }
    [Parameter] public IFluentSpacing Padding { get; set; }
    protected override string Classes => Css.Join(ColumnSize?.Class ?? "col", Padding?.Class);
}

public class Divider : ElementComponent { protected override string Tag => "hr"; }

public class Paragraph : ElementComponent { protected override string Tag => "p"; }

public class Text : ElementComponent
{
    [Parameter] public TextAlignment Alignment { get; set; }
    protected override string Tag => "span";
    protected override string Classes => Alignment == TextAlignment.None ? null : Css.Join("d-block", Css.Align(Alignment));
}

public class Heading : ElementComponent
{
    [Parameter] public HeadingSize Size { get; set; } = HeadingSize.Is1;
    [Parameter] public TextAlignment Alignment { get; set; }
    protected override string Tag => "h" + (int)Size;
    protected override string Classes => Css.Align(Alignment);
}

public class Jumbotron : ElementComponent
{
    [Parameter] public Background Background { get; set; }
    [Parameter] public IFluentSpacing Margin { get; set; }
    protected override string Classes => Css.Join("jumbotron", Css.Bg(Background), Margin?.Class);
}

public class JumbotronTitle : ElementComponent
{
    [Parameter] public JumbotronTitleSize Size { get; set; } = JumbotronTitleSize.Is4;
    protected override string Tag => "h1";
    protected override string Classes => "display-" + (int)Size;
}

// Renders <a href>; a relative To resolves against the page's base href and the router takes the click.
public class Link : ElementComponent
{
    [Parameter] public string To { get; set; }
    protected virtual string LinkClasses => null;

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "a");
        b.AddAttribute(1, "href", To);
        AddAttributes(b, 2, LinkClasses);
        b.AddContent(4, ChildContent);
        b.CloseElement();
    }
}

public class Card : ElementComponent { protected override string Classes => "card"; }
public class CardHeader : ElementComponent { protected override string Classes => "card-header"; }
public class CardFooter : ElementComponent { protected override string Classes => "card-footer"; }
public class CardText : ElementComponent { protected override string Tag => "p"; protected override string Classes => "card-text"; }

public class CardBody : ElementComponent
{
    [Parameter] public IFluentSpacing Padding { get; set; }
    protected override string Classes => Css.Join("card-body", Padding?.Class);
}

public class CardTitle : ElementComponent
{
    [Parameter] public int? Size { get; set; }
    protected override string Tag => "h" + (Size ?? 5);
    protected override string Classes => "card-title";
}

public class Field : ElementComponent { protected override string Classes => "form-group"; }
public class FieldLabel : ElementComponent { protected override string Tag => "label"; }

public class Button : ElementComponent
{
    [Parameter] public Color Color { get; set; }
    [Parameter] public bool Outline { get; set; }
    [Parameter] public Size Size { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public bool Block { get; set; }
    [Parameter] public IFluentSpacing Padding { get; set; }
    [Parameter] public EventCallback Clicked { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        var color = Css.Name(Color);
        b.OpenElement(0, "button");
        b.AddAttribute(1, "type", "button");
        b.AddAttribute(2, "disabled", Disabled);
        b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        AddAttributes(b, 4, Css.Join("btn", color == null ? null : Outline ? "btn-outline-" + color : "btn-" + color,
            Size == Size.Small ? "btn-sm" : Size == Size.Large ? "btn-lg" : null, Block ? "btn-block" : null, Padding?.Class), "onclick");
        b.AddContent(6, ChildContent);
        b.CloseElement();
    }

    private async Task OnClick(MouseEventArgs e)
    {
        await InvokeAttributeClick(e);
        await Clicked.InvokeAsync();
    }
}

// Name is an IconName (mapped to Font Awesome 5) or a class string; a string without a style prefix gets "fas".
public class Icon : BaseComponent
{
    [Parameter] public object Name { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        b.OpenElement(0, "i");
        AddAttributes(b, 1, FontAwesomeIcons.ClassOf(Name));
        b.CloseElement();
    }
}

// Shows Text as the element's title (the browser's own tooltip).
public class Tooltip : ElementComponent
{
    [Parameter] public string Text { get; set; }
    [Parameter] public bool Inline { get; set; }
    [Parameter] public bool Multiline { get; set; }
    [Parameter] public Placement Placement { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        // Multiline has no effect in this stub, and Placement only becomes a data attribute that
        // the browser's title tooltip ignores; Blazorise draws its own positioned tooltip.
        b.OpenElement(0, Inline ? "span" : "div");
        b.AddAttribute(1, "title", Text);
        b.AddAttribute(2, "data-placement", Placement.ToString().ToLowerInvariant());
        AddAttributes(b, 3, Inline ? "d-inline-block" : null);
        b.AddContent(5, ChildContent);
        b.CloseElement();
    }
}

public class Alert : ElementComponent
{
    [Parameter] public Color Color { get; set; }
    private bool visible;

    public void Show() { visible = true; Refresh(); }
    public void Hide() { visible = false; Refresh(); }

    protected override void BuildRenderTree(RenderTreeBuilder b)
    {
        if (!visible) return;
        b.OpenElement(0, "div");
        b.AddAttribute(1, "role", "alert");
        AddAttributes(b, 2, Css.Join("alert", Css.Name(Color) is { } c ? "alert-" + c : null));
        b.AddContent(4, ChildContent);
        b.CloseElement();
    }
}

public class AlertMessage : ElementComponent { protected override string Tag => "span"; }
