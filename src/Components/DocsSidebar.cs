/*
 * Renders a fixed, multi-level documentation sidebar with Blazorise sidebar components: eight
 * top-level entries, two of which open nested groups, and four of those nested entries open a
 * further group. Every entry is a raw anchor whose click handler sets the browser's location hash,
 * so navigation happens within the current page and not through Blazor routing. Each expandable
 * entry's SidebarLink raises Toggled, and the handler forwards the open state to a SidebarSubItem
 * that was stored in a field by reference capture during rendering. Those fields are assigned only
 * after the matching part of the tree has rendered, so every Toggled handler depends on that
 * capture having happened first.
 */
using Blazorise.Sidebar;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components;

/// <summary>
/// Component with no parameters and no lifecycle overrides: its whole output comes from
/// BuildRenderTree, and its only state is the component references captured while that tree
/// renders.
/// </summary>
public class DocsSidebar : ComponentBase
{
    /// <summary>
    /// Holds the root Blazorise Sidebar instance once the render tree has been attached; nothing in
    /// this class reads it after assignment.
    /// </summary>
    private Sidebar sidebar;

    /// <summary>
    /// SidebarSubItem holding entries 7.1 to 7.6. It stays null until the reference capture inside
    /// the entry 7 markup runs, and the entry 7 Toggled handler calls Toggle on it.
    /// </summary>
    private SidebarSubItem ecosystemOverviewSidebarSubItems;
    /// <summary>
    /// SidebarSubItem holding entries 8.1 to 8.7. The entry 8 Toggled handler calls Toggle on it,
    /// and it is captured only after the whole nested 8.x content has been emitted.
    /// </summary>
    private SidebarSubItem ecosystemWorkspaceSidebarSubItems;
    /// <summary>
    /// Third-level group holding 8.4.1 to 8.4.3. Its capture runs inside the fragment rendered by
    /// the 8.x group, so it is assigned later than the top-level group references.
    /// </summary>
    private SidebarSubItem rolesTableSidebarSubItems;
    /// <summary>
    /// Third-level group holding 8.5.1 to 8.5.3, captured and toggled the same way as the roles
    /// group.
    /// </summary>
    private SidebarSubItem agentsSidebarSubItems;
    /// <summary>
    /// Third-level group holding 8.6.1 to 8.6.3, captured and toggled the same way as the roles
    /// group.
    /// </summary>
    private SidebarSubItem interactionsSidebarSubItems;
    /// <summary>
    /// Third-level group holding 8.7.1 to 8.7.4, the only third-level group with four entries.
    /// </summary>
    private SidebarSubItem diagramViewerSidebarSubItems;

    /// <summary>
    /// Builds the whole tree in one pass as nested Open/AddAttribute/CloseComponent calls. Each
    /// ChildContent lambda gets its own builder (__builder2 through __builder10) and runs when the
    /// receiving component renders its content. Every frame uses a literal sequence number from 0
    /// to 246 in source order. Blazor's diff matches frames between renders by these numbers, so a
    /// new entry needs its own unique literal numbers and must not renumber or reuse existing ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Root frame at sequence 0. It is closed only at the very end of the method, after its
        // reference capture, so every nested call below belongs to this Sidebar.
        __builder.OpenComponent<Blazorise.Sidebar.Sidebar>(0);
        // Sets an inline z-index of 0 on the sidebar, so positioned page content with a higher
        // z-index is stacked above it.
        __builder.AddAttribute(1, "style", "z-index: 0;");
        // The sidebar's only content is this fragment. Attributes must be added right after
        // OpenComponent and before any child frames, which is why style and ChildContent come
        // first.
        __builder.AddAttribute(2, "ChildContent", (RenderFragment)((__builder2) => {
            // SidebarContent wraps the navigation list, so the nesting is Sidebar, then
            // SidebarContent, then SidebarNavigation, then the items.
            __builder2.OpenComponent<SidebarContent>(3);
            __builder2.AddAttribute(4, "ChildContent", (RenderFragment)((__builder3) => {
                // SidebarNavigation holds the eight top-level SidebarItem entries in display
                // order: six plain links (1 to 6), then the two expandable groups (7 and 8).
                __builder3.OpenComponent<SidebarNavigation>(5);
                __builder3.AddAttribute(6, "ChildContent", (RenderFragment)((__builder4) => {
                    // First plain entry. Its SidebarLink has no Toggled handler and no IsShow, so
                    // the link only carries the anchor markup and opens nothing.
                    __builder4.OpenComponent<SidebarItem>(7);
                    __builder4.AddAttribute(8, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.OpenComponent<SidebarLink>(9);
                        __builder5.AddAttribute(10, "ChildContent", (RenderFragment)((__builder6) => {
                            // href="javascript:;" stops the browser from following a link, and the
                            // onclick sets the location hash to 'glossary'. The browser then
                            // scrolls to an element with that id if the page has one. The label's
                            // leading number is plain text and is not tied to any sequence or
                            // order in the code.
                            __builder6.AddMarkupContent(11, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'glossary\';\">1 Glossary</a>");
                        }));
                        __builder5.CloseComponent();
                    }));
                    __builder4.CloseComponent();
                    // Adds a whitespace-only text node between sibling items. It keeps its own
                    // sequence number, so removing it means leaving its number unused, not
                    // shifting later numbers down.
                    __builder4.AddMarkupContent(12, "\n            ");
                    __builder4.OpenComponent<SidebarItem>(13);
                    __builder4.AddAttribute(14, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.OpenComponent<SidebarLink>(15);
                        __builder5.AddAttribute(16, "ChildContent", (RenderFragment)((__builder6) => {
                            // Same pattern as Glossary. The hash target 'register' must match an
                            // element id on the page exactly, because nothing here checks that it
                            // exists.
                            __builder6.AddMarkupContent(17, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'register\';\">2 Register</a>");
                        }));
                        __builder5.CloseComponent();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(18, "\n            ");
                    __builder4.OpenComponent<SidebarItem>(19);
                    __builder4.AddAttribute(20, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.OpenComponent<SidebarLink>(21);
                        __builder5.AddAttribute(22, "ChildContent", (RenderFragment)((__builder6) => {
                            // Hash target 'log-in'. Only the page fragment changes here: this
                            // markup makes no sign-in call.
                            __builder6.AddMarkupContent(23, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'log-in\';\">3 Log in</a>");
                        }));
                        __builder5.CloseComponent();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(24, "\n            ");
                    __builder4.OpenComponent<SidebarItem>(25);
                    __builder4.AddAttribute(26, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.OpenComponent<SidebarLink>(27);
                        __builder5.AddAttribute(28, "ChildContent", (RenderFragment)((__builder6) => {
                            // Hash target 'log-out'. Like the other entries, it only moves the
                            // page to the matching section.
                            __builder6.AddMarkupContent(29, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'log-out\';\">4 Log out</a>");
                        }));
                        __builder5.CloseComponent();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(30, "\n            ");
                    __builder4.OpenComponent<SidebarItem>(31);
                    __builder4.AddAttribute(32, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.OpenComponent<SidebarLink>(33);
                        __builder5.AddAttribute(34, "ChildContent", (RenderFragment)((__builder6) => {
                            // Hash target 'forgot-password', the fifth of the six plain top-level
                            // entries.
                            __builder6.AddMarkupContent(35, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'forgot-password\';\">5 Forgot Password</a>");
                        }));
                        __builder5.CloseComponent();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(36, "\n            ");
                    __builder4.OpenComponent<SidebarItem>(37);
                    __builder4.AddAttribute(38, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.OpenComponent<SidebarLink>(39);
                        __builder5.AddAttribute(40, "ChildContent", (RenderFragment)((__builder6) => {
                            // Last plain top-level entry, targeting 'user-profile'. The entries
                            // after this one carry expandable groups.
                            __builder6.AddMarkupContent(41, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'user-profile\';\">6 User Profile</a>");
                        }));
                        __builder5.CloseComponent();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(42, "\n            ");
                    // Entry 7 is the first expandable entry. Its fragment emits both the
                    // SidebarLink and, as a sibling inside the same SidebarItem, the
                    // SidebarSubItem that the link toggles.
                    __builder4.OpenComponent<SidebarItem>(43);
                    __builder4.AddAttribute(44, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.OpenComponent<SidebarLink>(45);
                        // With this as the receiver, ComponentBase handles the event, so
                        // DocsSidebar is rendered again after the handler runs. The bool says
                        // whether the link was opened or closed.
                        __builder5.AddAttribute(46, "Toggled", EventCallback.Factory.Create<bool>(this, (bool isOpen) => {
                            // Forwards that state to the captured group. If Toggled fired before
                            // the capture further down had run, this field would still be null and
                            // the call would throw.
                            ecosystemOverviewSidebarSubItems.Toggle(isOpen);
                        }));
                        // IsShow is true, so the link starts in the open state. This agrees with
                        // the group below, which also starts shown.
                        __builder5.AddAttribute(47, "IsShow", true);
                        __builder5.AddAttribute(48, "ChildContent", (RenderFragment)((__builder6) => {
                            // The label has a newline and indentation inside it. HTML collapses
                            // that whitespace, so it displays as "7 Ecosystems Overview".
                            __builder6.AddMarkupContent(49, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'ecosystems-overview\';\">7 Ecosystems\n                        Overview</a>");
                        }));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(50, "\n                ");
                        // The group for entries 7.1 to 7.6 is opened here at sequence 51. Its
                        // reference capture comes after its ChildContent attribute, at sequence
                        // 89, just before the matching CloseComponent.
                        __builder5.OpenComponent<SidebarSubItem>(51);
                        // Starts the group expanded, so 7.1 to 7.6 are visible before any toggle.
                        __builder5.AddAttribute(52, "IsShow", true);
                        // Six child SidebarItem entries, each a link with no Toggled handler, so
                        // this group has no further level.
                        __builder5.AddAttribute(53, "ChildContent", (RenderFragment)((__builder6) => {
                            __builder6.OpenComponent<SidebarItem>(54);
                            __builder6.AddAttribute(55, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(56);
                                __builder7.AddAttribute(57, "ChildContent", (RenderFragment)((__builder8) => {
                                    // Hash target 'create-a-new-ecosystem'. The newlines around
                                    // "7.1 Create a new Ecosystem" collapse to single spaces when
                                    // shown.
                                    __builder8.AddMarkupContent(58, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'create-a-new-ecosystem\';\">\n                                7.1 Create\n                                a new Ecosystem</a>");
                                }));
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(59, "\n                    ");
                            __builder6.OpenComponent<SidebarItem>(60);
                            __builder6.AddAttribute(61, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(62);
                                __builder7.AddAttribute(63, "ChildContent", (RenderFragment)((__builder8) => {
                                    // Hash 'edit-an-existing-ecosystem', second child of group 7.
                                    __builder8.AddMarkupContent(64, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'edit-an-existing-ecosystem\';\">\n                                7.2 Edit an existing Ecosystem</a>");
                                }));
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(65, "\n                    ");
                            __builder6.OpenComponent<SidebarItem>(66);
                            __builder6.AddAttribute(67, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(68);
                                __builder7.AddAttribute(69, "ChildContent", (RenderFragment)((__builder8) => {
                                    // Hash 'delete-an-existing-ecosystem', third child of group 7.
                                    __builder8.AddMarkupContent(70, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'delete-an-existing-ecosystem\';\">\n                                7.3 Delete an existing Ecosystem</a>");
                                }));
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(71, "\n                    ");
                            __builder6.OpenComponent<SidebarItem>(72);
                            __builder6.AddAttribute(73, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(74);
                                __builder7.AddAttribute(75, "ChildContent", (RenderFragment)((__builder8) => {
                                    // Hash 'copy-an-existing-ecosystem', fourth child of group 7.
                                    __builder8.AddMarkupContent(76, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'copy-an-existing-ecosystem\';\">\n                                7.4 Copy an existing Ecosystem</a>");
                                }));
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(77, "\n                    ");
                            __builder6.OpenComponent<SidebarItem>(78);
                            __builder6.AddAttribute(79, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(80);
                                __builder7.AddAttribute(81, "ChildContent", (RenderFragment)((__builder8) => {
                                    // Hash 'enter-an-existing-ecosystem', fifth child of group 7.
                                    __builder8.AddMarkupContent(82, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'enter-an-existing-ecosystem\';\">\n                                7.5 Enter an existing Ecosystem</a>");
                                }));
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(83, "\n                    ");
                            __builder6.OpenComponent<SidebarItem>(84);
                            __builder6.AddAttribute(85, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(86);
                                __builder7.AddAttribute(87, "ChildContent", (RenderFragment)((__builder8) => {
                                    // Last child of group 7, hash
                                    // 'change-visibility-of-an-existing-ecosystem'. Its label
                                    // spans five source lines but shows as one line of words.
                                    __builder8.AddMarkupContent(88, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'change-visibility-of-an-existing-ecosystem\';\">\n                                7.6 Change\n                                visibility of an\n                                existing\n                                Ecosystem</a>");
                                }));
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                        }));
                        // Records the SidebarSubItem opened at sequence 51 into the field that the
                        // entry 7 Toggled handler uses. It sits after the attributes and before
                        // CloseComponent, so it binds to that sub-item and not to the enclosing
                        // SidebarItem.
                        __builder5.AddComponentReferenceCapture(89, (__value) => {
                            ecosystemOverviewSidebarSubItems = (SidebarSubItem)__value;
                        });
                        // Closes the group 7 SidebarSubItem. The CloseComponent two frames up had
                        // closed the link, and the one after this closes the SidebarItem.
                        __builder5.CloseComponent();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(90, "\n            ");
                    // Entry 8 uses the same link-plus-group pattern as entry 7. Its group mixes
                    // three plain links (8.1 to 8.3) with four entries (8.4 to 8.7) that each
                    // carry their own SidebarSubItem.
                    __builder4.OpenComponent<SidebarItem>(91);
                    __builder4.AddAttribute(92, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.OpenComponent<SidebarLink>(93);
                        // Toggles the whole 8.x group. Collapsing it sends false to Toggle on the
                        // outer group only. Nothing here calls Toggle on the four nested groups.
                        __builder5.AddAttribute(94, "Toggled", EventCallback.Factory.Create<bool>(this, (bool isOpen) => {
                            ecosystemWorkspaceSidebarSubItems.Toggle(isOpen);
                        }));
                        __builder5.AddAttribute(95, "IsShow", true);
                        __builder5.AddAttribute(96, "ChildContent", (RenderFragment)((__builder6) => {
                            // Hash 'ecosystem-workspace'. The label displays as "8 Ecosystem
                            // Workspace".
                            __builder6.AddMarkupContent(97, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'ecosystem-workspace\';\">8 Ecosystem\n                        Workspace</a>");
                        }));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(98, "\n                ");
                        // The outer 8.x group at sequence 99. Its reference capture comes last in
                        // the fragment, at sequence 245, after all nested content.
                        __builder5.OpenComponent<SidebarSubItem>(99);
                        __builder5.AddAttribute(100, "IsShow", true);
                        __builder5.AddAttribute(101, "ChildContent", (RenderFragment)((__builder6) => {
                            __builder6.OpenComponent<SidebarItem>(102);
                            __builder6.AddAttribute(103, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(104);
                                __builder7.AddAttribute(105, "ChildContent", (RenderFragment)((__builder8) => {
                                    // Hash 'sorting-in-tables', the first of three plain children
                                    // in the 8.x group.
                                    __builder8.AddMarkupContent(106, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'sorting-in-tables\';\">\n                                8.1 Sorting in\n                                Tables</a>");
                                }));
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(107, "\n                    ");
                            __builder6.OpenComponent<SidebarItem>(108);
                            __builder6.AddAttribute(109, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(110);
                                __builder7.AddAttribute(111, "ChildContent", (RenderFragment)((__builder8) => {
                                    // Hash 'creating-elements-with-keyboard-shortcuts'. Only the
                                    // hash changes here: no keyboard handling is wired up in this
                                    // component.
                                    __builder8.AddMarkupContent(112, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'creating-elements-with-keyboard-shortcuts\';\">\n                                8.2 Creating\n                                Elements\n                                with Keyboard Shortcuts</a>");
                                }));
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(113, "\n                    ");
                            __builder6.OpenComponent<SidebarItem>(114);
                            __builder6.AddAttribute(115, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(116);
                                __builder7.AddAttribute(117, "ChildContent", (RenderFragment)((__builder8) => {
                                    // Hash 'copying-a-public-ecosystem-to-your-own-collection',
                                    // the last plain child before the nested groups begin.
                                    __builder8.AddMarkupContent(118, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'copying-a-public-ecosystem-to-your-own-collection\';\">\n                                8.3 Copying a Public Ecosystem to your own collection</a>");
                                }));
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(119, "\n                    ");
                            // Entry 8.4 repeats the expandable pattern one level deeper. Its link
                            // and SidebarSubItem are built with __builder7 inside the outer
                            // group's content fragment.
                            __builder6.OpenComponent<SidebarItem>(120);
                            __builder6.AddAttribute(121, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(122);
                                // Forwards the open state to the roles group only. Sibling groups
                                // 8.5 to 8.7 keep their own state.
                                __builder7.AddAttribute(123, "Toggled", EventCallback.Factory.Create<bool>(this, (bool isOpen) => {
                                    rolesTableSidebarSubItems.Toggle(isOpen);
                                }));
                                __builder7.AddAttribute(124, "IsShow", true);
                                __builder7.AddAttribute(125, "ChildContent", (RenderFragment)((__builder8) => {
                                    // Hash 'the-roles-table'. The label shows as "8.4 The Roles
                                    // Table".
                                    __builder8.AddMarkupContent(126, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'the-roles-table\';\">\n                                8.4 The\n                                Roles\n                                Table</a>");
                                }));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(127, "\n                        ");
                                // Roles group at sequence 128, started open by IsShow on the next
                                // line. The reference capture for it sits at sequence 148.
                                __builder7.OpenComponent<SidebarSubItem>(128);
                                __builder7.AddAttribute(129, "IsShow", true);
                                __builder7.AddAttribute(130, "ChildContent", (RenderFragment)((__builder8) => {
                                    // Three leaf links: create, edit and delete a role, with
                                    // hashes 'create-a-role', 'edit-a-role' and 'delete-a-role'.
                                    __builder8.OpenComponent<SidebarItem>(131);
                                    __builder8.AddAttribute(132, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(133);
                                        __builder9.AddAttribute(134, "ChildContent", (RenderFragment)((__builder10) => {
                                            __builder10.AddMarkupContent(135, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'create-a-role\';\">\n                                        8.4.1 Create\n                                        a Role</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                    __builder8.AddMarkupContent(136, "\n                            ");
                                    __builder8.OpenComponent<SidebarItem>(137);
                                    __builder8.AddAttribute(138, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(139);
                                        __builder9.AddAttribute(140, "ChildContent", (RenderFragment)((__builder10) => {
                                            __builder10.AddMarkupContent(141, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'edit-a-role\';\">\n                                        8.4.2 Edit a\n                                        Role</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                    __builder8.AddMarkupContent(142, "\n                            ");
                                    __builder8.OpenComponent<SidebarItem>(143);
                                    __builder8.AddAttribute(144, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(145);
                                        __builder9.AddAttribute(146, "ChildContent", (RenderFragment)((__builder10) => {
                                            __builder10.AddMarkupContent(147, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'delete-a-role\';\">\n                                        8.4.3 Delete\n                                        a Role</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                }));
                                // Assigns rolesTableSidebarSubItems. This runs only when the outer
                                // 8.x group renders its content, so the roles Toggled handler
                                // depends on that render having happened.
                                __builder7.AddComponentReferenceCapture(148, (__value) => {
                                    rolesTableSidebarSubItems = (SidebarSubItem)__value;
                                });
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(149, "\n                    ");
                            // Entry 8.5 has the same three-child structure as 8.4, with its own
                            // field and capture at sequence 178.
                            __builder6.OpenComponent<SidebarItem>(150);
                            __builder6.AddAttribute(151, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(152);
                                // Passes the bool from the 8.5 link to the agents group. The three
                                // nested groups each use a separate field, so one handler cannot
                                // affect another.
                                __builder7.AddAttribute(153, "Toggled", EventCallback.Factory.Create<bool>(this, (bool isOpen) => {
                                    agentsSidebarSubItems.Toggle(isOpen);
                                }));
                                __builder7.AddAttribute(154, "IsShow", true);
                                __builder7.AddAttribute(155, "ChildContent", (RenderFragment)((__builder8) => {
                                    __builder8.AddMarkupContent(156, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'the-agents-table\';\">\n                                8.5 The\n                                Agents Table</a>");
                                }));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(157, "\n                        ");
                                __builder7.OpenComponent<SidebarSubItem>(158);
                                __builder7.AddAttribute(159, "IsShow", true);
                                __builder7.AddAttribute(160, "ChildContent", (RenderFragment)((__builder8) => {
                                    __builder8.OpenComponent<SidebarItem>(161);
                                    __builder8.AddAttribute(162, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(163);
                                        __builder9.AddAttribute(164, "ChildContent", (RenderFragment)((__builder10) => {
                                            // Hash 'create-an-agent'. The three agent leaves
                                            // follow the same create, edit, delete order as the
                                            // role leaves.
                                            __builder10.AddMarkupContent(165, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'create-an-agent\';\">\n                                        8.5.1 Create an\n                                        Agent</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                    __builder8.AddMarkupContent(166, "\n                            ");
                                    __builder8.OpenComponent<SidebarItem>(167);
                                    __builder8.AddAttribute(168, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(169);
                                        __builder9.AddAttribute(170, "ChildContent", (RenderFragment)((__builder10) => {
                                            __builder10.AddMarkupContent(171, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'edit-an-agent\';\">\n                                        8.5.2 Edit an Agent</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                    __builder8.AddMarkupContent(172, "\n                            ");
                                    __builder8.OpenComponent<SidebarItem>(173);
                                    __builder8.AddAttribute(174, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(175);
                                        __builder9.AddAttribute(176, "ChildContent", (RenderFragment)((__builder10) => {
                                            __builder10.AddMarkupContent(177, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'delete-an-agent\';\">\n                                        8.5.3 Delete an\n                                        Agent</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                }));
                                // Stores the agents group, which the Toggled handler above needs
                                // before any click on the 8.5 link.
                                __builder7.AddComponentReferenceCapture(178, (__value) => {
                                    agentsSidebarSubItems = (SidebarSubItem)__value;
                                });
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(179, "\n                    ");
                            // Entry 8.6 repeats the three-child pattern, with sequence numbers 180
                            // to 208.
                            __builder6.OpenComponent<SidebarItem>(180);
                            __builder6.AddAttribute(181, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(182);
                                __builder7.AddAttribute(183, "Toggled", EventCallback.Factory.Create<bool>(this, (bool isOpen) => {
                                    // Routes the 8.6 link's Toggled state to
                                    // interactionsSidebarSubItems.
                                    interactionsSidebarSubItems.Toggle(isOpen);
                                }));
                                __builder7.AddAttribute(184, "IsShow", true);
                                __builder7.AddAttribute(185, "ChildContent", (RenderFragment)((__builder8) => {
                                    __builder8.AddMarkupContent(186, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'the-interactions-table\';\">\n                                8.6 The Interactions Table</a>");
                                }));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(187, "\n                        ");
                                __builder7.OpenComponent<SidebarSubItem>(188);
                                __builder7.AddAttribute(189, "IsShow", true);
                                __builder7.AddAttribute(190, "ChildContent", (RenderFragment)((__builder8) => {
                                    __builder8.OpenComponent<SidebarItem>(191);
                                    __builder8.AddAttribute(192, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(193);
                                        __builder9.AddAttribute(194, "ChildContent", (RenderFragment)((__builder10) => {
                                            // Hash 'create-a-interaction'. The
                                            // 'edit-a-interaction' and 'delete-a-interaction'
                                            // hashes follow the same wording, and each must equal
                                            // the target id character for character.
                                            __builder10.AddMarkupContent(195, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'create-a-interaction\';\">\n                                        8.6.1 Create a Interaction</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                    __builder8.AddMarkupContent(196, "\n                            ");
                                    __builder8.OpenComponent<SidebarItem>(197);
                                    __builder8.AddAttribute(198, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(199);
                                        __builder9.AddAttribute(200, "ChildContent", (RenderFragment)((__builder10) => {
                                            __builder10.AddMarkupContent(201, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'edit-a-interaction\';\">\n                                        8.6.2 Edit\n                                        a Interaction</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                    __builder8.AddMarkupContent(202, "\n                            ");
                                    __builder8.OpenComponent<SidebarItem>(203);
                                    __builder8.AddAttribute(204, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(205);
                                        __builder9.AddAttribute(206, "ChildContent", (RenderFragment)((__builder10) => {
                                            __builder10.AddMarkupContent(207, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'delete-a-interaction\';\">\n                                        8.6.3 Delete a Interaction</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                }));
                                // Stores the interactions group. Like the other nested captures,
                                // it sits just before the CloseComponent of the SidebarSubItem it
                                // refers to.
                                __builder7.AddComponentReferenceCapture(208, (__value) => {
                                    interactionsSidebarSubItems = (SidebarSubItem)__value;
                                });
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(209, "\n                    ");
                            // Entry 8.7 is the last nested group and the only one with four
                            // leaves, using sequence numbers 210 to 244.
                            __builder6.OpenComponent<SidebarItem>(210);
                            __builder6.AddAttribute(211, "ChildContent", (RenderFragment)((__builder7) => {
                                __builder7.OpenComponent<SidebarLink>(212);
                                __builder7.AddAttribute(213, "Toggled", EventCallback.Factory.Create<bool>(this, (bool isOpen) => {
                                    // Sends the 8.7 link's open state to
                                    // diagramViewerSidebarSubItems.
                                    diagramViewerSidebarSubItems.Toggle(isOpen);
                                }));
                                __builder7.AddAttribute(214, "IsShow", true);
                                __builder7.AddAttribute(215, "ChildContent", (RenderFragment)((__builder8) => {
                                    __builder8.AddMarkupContent(216, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'the-ecosystem-diagram-viewer\';\">\n                                8.7 The Ecosystem Diagram Viewer</a>");
                                }));
                                __builder7.CloseComponent();
                                __builder7.AddMarkupContent(217, "\n                        ");
                                // Diagram viewer group at sequence 218, started shown. Its
                                // children are filters, layout options, and two export entries.
                                __builder7.OpenComponent<SidebarSubItem>(218);
                                __builder7.AddAttribute(219, "IsShow", true);
                                __builder7.AddAttribute(220, "ChildContent", (RenderFragment)((__builder8) => {
                                    __builder8.OpenComponent<SidebarItem>(221);
                                    __builder8.AddAttribute(222, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(223);
                                        __builder9.AddAttribute(224, "ChildContent", (RenderFragment)((__builder10) => {
                                            // Hash 'filters'. The label is "8.7.1 Filters".
                                            __builder10.AddMarkupContent(225, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'filters\';\">\n                                        8.7.1 Filters</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                    __builder8.AddMarkupContent(226, "\n                            ");
                                    __builder8.OpenComponent<SidebarItem>(227);
                                    __builder8.AddAttribute(228, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(229);
                                        __builder9.AddAttribute(230, "ChildContent", (RenderFragment)((__builder10) => {
                                            // Hash 'layout-options'.
                                            __builder10.AddMarkupContent(231, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'layout-options\';\">\n                                        8.7.2 Layout Options</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                    __builder8.AddMarkupContent(232, "\n                            ");
                                    __builder8.OpenComponent<SidebarItem>(233);
                                    __builder8.AddAttribute(234, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(235);
                                        __builder9.AddAttribute(236, "ChildContent", (RenderFragment)((__builder10) => {
                                            // Hash 'export-to-png'. This only moves the page to
                                            // the matching section: nothing here produces an
                                            // export.
                                            __builder10.AddMarkupContent(237, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'export-to-png\';\">\n                                        8.7.3 Export\n                                        to PNG</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                    __builder8.AddMarkupContent(238, "\n                            ");
                                    __builder8.OpenComponent<SidebarItem>(239);
                                    __builder8.AddAttribute(240, "ChildContent", (RenderFragment)((__builder9) => {
                                        __builder9.OpenComponent<SidebarLink>(241);
                                        __builder9.AddAttribute(242, "ChildContent", (RenderFragment)((__builder10) => {
                                            // Hash 'export-to-excel', the final leaf, at sequence
                                            // 243.
                                            __builder10.AddMarkupContent(243, "<a href=\"javascript:;\" onclick=\"document.location.hash=\'export-to-excel\';\">\n                                        8.7.4 Export\n                                        to Excel</a>");
                                        }));
                                        __builder9.CloseComponent();
                                    }));
                                    __builder8.CloseComponent();
                                }));
                                // Stores the diagram viewer group at sequence 244, the last nested
                                // capture before the outer 8.x group closes.
                                __builder7.AddComponentReferenceCapture(244, (__value) => {
                                    diagramViewerSidebarSubItems = (SidebarSubItem)__value;
                                });
                                __builder7.CloseComponent();
                            }));
                            __builder6.CloseComponent();
                        }));
                        // Captures the outer 8.x group. It is emitted after the whole nested
                        // fragment, but it is still a frame of the SidebarSubItem opened at
                        // sequence 99, not of any nested group.
                        __builder5.AddComponentReferenceCapture(245, (__value) => {
                            ecosystemWorkspaceSidebarSubItems = (SidebarSubItem)__value;
                        });
                        __builder5.CloseComponent();
                    }));
                    // Closes the entry 8 SidebarItem, the last of the eight top-level items.
                    __builder4.CloseComponent();
                }));
                // Closes SidebarNavigation. The next CloseComponent closes SidebarContent.
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
        }));
        // Captures the root Sidebar at sequence 246, the highest number in the method. Any frame
        // added to the Sidebar itself would go before this capture and use a new number.
        __builder.AddComponentReferenceCapture(246, (__value) => {
            sidebar = (Sidebar)__value;
        });
        // Closes the root Sidebar opened at sequence 0, which balances every OpenComponent call in
        // the method.
        __builder.CloseComponent();
    }
}
