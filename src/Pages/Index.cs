/*
 * Renders the landing page: a light jumbotron holding a title, a divider, an introductory
 * paragraph of raw HTML that lists the tool's purposes and two background articles, and a centred
 * area whose buttons depend on sign-in state. AuthorizeView chooses either the Authorized
 * fragment, a single button linking to the ecosystems list, or the NotAuthorized fragment, two
 * columns linking to register and login. Nesting goes through ChildContent render fragments, and
 * every Open call is closed inside the same fragment. The sequence numbers are fixed literals that
 * Blazor uses to diff successive renders.
 */
using Blazorise;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Pages;

[Route("/")]
public class Index : ComponentBase
{
    /// <summary>
    /// The tree is built top to bottom in one pass, with sequence numbers rising from 0 to 55
    /// across the nested fragments; each number should stay bound to the same call so the diff can
    /// match frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Container>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(containerBuilder =>
        {
            containerBuilder.OpenComponent<Jumbotron>(2);
            containerBuilder.AddAttribute(3, "Background", Background.Light);
            containerBuilder.AddAttribute(4, "Margin", Margin.Is1);
            containerBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(jumbotronBuilder =>
            {
                jumbotronBuilder.OpenComponent<JumbotronTitle>(6);
                jumbotronBuilder.AddAttribute(7, "Size", JumbotronTitleSize.Is4);
                jumbotronBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(titleBuilder =>
                {
                    titleBuilder.AddContent(9, "Welcome to the Ecosystem Map Generator!");
                }));
                jumbotronBuilder.CloseComponent();
                // Whitespace-only markup between components adds nothing visible beyond ordinary
                // HTML whitespace.
                jumbotronBuilder.AddMarkupContent(10, "\n            ");

                jumbotronBuilder.OpenComponent<Divider>(11);
                jumbotronBuilder.CloseComponent();
                jumbotronBuilder.AddMarkupContent(12, "\n            ");

                jumbotronBuilder.OpenComponent<Paragraph>(13);
                jumbotronBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(paragraphBuilder =>
                {
                    // AddMarkupContent writes these strings as raw, unencoded HTML, so the br, ul
                    // and anchor tags render as elements; the three fragments together form one
                    // paragraph body.
                    paragraphBuilder.AddMarkupContent(15,
                        "\n                Ecosystem Map Generator supports any ecosystem architecture design.<br><br>\n                It provides a systematic, easy, and flexible approach for:\n                ");
                    paragraphBuilder.AddMarkupContent(16,
                        "<ul><li>Identifying the elements (actors/objects, roles, and interactions) in the targeted ecosystem</li>\n                    <li>Visualizing the value chain and five interactions</li>\n                    <li>Code generation for further simulation and modeling</li></ul>\n                Theories behind the Ecosystem Map Generator:\n                ");
                    // The article links open in the same tab, since the anchors set no target.
                    paragraphBuilder.AddMarkupContent(17,
                        "<ul><li><a href=\"https://energyinformatics.springeropen.com/articles/10.1186/s42162-019-0100-4\">Business\n                            ecosystem modeling- the hybrid of system modeling and ecological modeling: an application\n                            of\n                            the smart\n                            grid</a></li>\n                    <li><a href=\"https://link.springer.com/article/10.1186/s42162-021-00142-y\">Business\n                            ecosystem architecture development: a case study of Electric Vehicle home charging</a></li></ul>");
                }));
                jumbotronBuilder.CloseComponent();
                jumbotronBuilder.AddMarkupContent(18, "\n            ");

                jumbotronBuilder.OpenComponent<Text>(19);
                jumbotronBuilder.AddAttribute(20, "Alignment", TextAlignment.Center);
                jumbotronBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    // AuthorizeView needs a cascading authentication state supplied higher in the
                    // tree; once that state is known, it renders exactly one of the two fragments
                    // below.
                    textBuilder.OpenComponent<AuthorizeView>(22);
                    // Signed-in users see one button leading to the ecosystems list, which is the
                    // page marked with Authorize.
                    textBuilder.AddAttribute(23, "Authorized", (RenderFragment<AuthenticationState>)(context => authorizedBuilder =>
                    {
                        authorizedBuilder.OpenComponent<Link>(24);
                        // The relative path resolves against the app's base address and reaches
                        // the /ecosystems route.
                        authorizedBuilder.AddAttribute(25, "To", "ecosystems");
                        authorizedBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(linkBuilder =>
                        {
                            // Nesting the Button inside the Link makes the whole button the
                            // navigation target, and Outline draws it as a bordered, unfilled
                            // primary button.
                            linkBuilder.OpenComponent<Button>(27);
                            linkBuilder.AddAttribute(28, "Color", Color.Primary);
                            linkBuilder.AddAttribute(29, "Outline", true);
                            linkBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(buttonBuilder =>
                            {
                                buttonBuilder.AddContent(31, "Go to your Ecosystems");
                            }));
                            linkBuilder.CloseComponent();
                        }));
                        authorizedBuilder.CloseComponent();
                    }));
                    // Anonymous users get two padded columns, register first and login second,
                    // each holding the same outlined primary button.
                    textBuilder.AddAttribute(32, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorizedBuilder =>
                    {
                        notAuthorizedBuilder.OpenComponent<Column>(33);
                        notAuthorizedBuilder.AddAttribute(34, "Padding", Padding.Is1);
                        notAuthorizedBuilder.AddAttribute(35, "ChildContent", (RenderFragment)(columnBuilder =>
                        {
                            columnBuilder.OpenComponent<Link>(36);
                            // Both paths are relative, like the ecosystems link, and point to
                            // routes under authentication/ rather than to this page.
                            columnBuilder.AddAttribute(37, "To", "authentication/register");
                            columnBuilder.AddAttribute(38, "ChildContent", (RenderFragment)(linkBuilder =>
                            {
                                linkBuilder.OpenComponent<Button>(39);
                                linkBuilder.AddAttribute(40, "Color", Color.Primary);
                                linkBuilder.AddAttribute(41, "Outline", true);
                                linkBuilder.AddAttribute(42, "ChildContent", (RenderFragment)(buttonBuilder =>
                                {
                                    buttonBuilder.AddContent(43, "Register");
                                }));
                                linkBuilder.CloseComponent();
                            }));
                            columnBuilder.CloseComponent();
                        }));
                        notAuthorizedBuilder.CloseComponent();
                        // This whitespace only separates the columns in the markup; the visible
                        // spacing comes from the Padding.Is1 setting.
                        notAuthorizedBuilder.AddMarkupContent(44, "\n                        ");

                        notAuthorizedBuilder.OpenComponent<Column>(45);
                        notAuthorizedBuilder.AddAttribute(46, "Padding", Padding.Is1);
                        notAuthorizedBuilder.AddAttribute(47, "ChildContent", (RenderFragment)(columnBuilder =>
                        {
                            columnBuilder.OpenComponent<Link>(48);
                            columnBuilder.AddAttribute(49, "To", "authentication/login");
                            columnBuilder.AddAttribute(50, "ChildContent", (RenderFragment)(linkBuilder =>
                            {
                                linkBuilder.OpenComponent<Button>(51);
                                linkBuilder.AddAttribute(52, "Color", Color.Primary);
                                linkBuilder.AddAttribute(53, "Outline", true);
                                linkBuilder.AddAttribute(54, "ChildContent", (RenderFragment)(buttonBuilder =>
                                {
                                    buttonBuilder.AddContent(55, "Login");
                                }));
                                linkBuilder.CloseComponent();
                            }));
                            columnBuilder.CloseComponent();
                        }));
                        notAuthorizedBuilder.CloseComponent();
                    }));
                    // Closes the AuthorizeView opened at sequence 22; the Close calls that follow
                    // unwind Text, Jumbotron and Container in reverse order of opening.
                    textBuilder.CloseComponent();
                }));
                jumbotronBuilder.CloseComponent();
            }));
            containerBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
