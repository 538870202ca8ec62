/*
 * Builds a fixed accounting navigation menu as a Blazor render tree, with no state, parameters or
 * injected services, so every render produces the same structure. A single Tabs component wraps
 * seven MainMenuDropDown components: Sales, Purchases, Products, Payroll, Journals, Reports and
 * Setup. Each dropdown gets a heading fragment and a Links fragment made of DropDownLink
 * components. Some links also carry a SubMenu fragment of further DropDownLink entries. Every
 * fragment is a lambda that Blazor runs only when the receiving component renders it, so the
 * nested builders are filled lazily and each one belongs only to the fragment that receives it.
 */
using EldeLin.Blazor.Shared;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Domain;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

using Syncfusion.Blazor;
using Syncfusion.Blazor.PivotView;


namespace EldeLin.Blazor.Shared.AccountingPages;
/// <summary>
/// Stateless menu component: it declares no fields, parameters or lifecycle overrides, and all of
/// its output comes from the one rendering method below.
/// </summary>
public class MainMenuComp : ComponentBase
{
    /// <summary>
    /// Writes the whole menu in one pass. The integer passed to each builder call is a sequence
    /// number that Blazor's diffing uses to match frames between renders. Each number must stay
    /// fixed to its call site and appear only once in this method, running from 0 to 258 here. When
    /// adding a link, give each new call its own unused number and leave existing numbers alone, or
    /// the diff may pair unrelated frames.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Root of the tree. Everything else is passed to Tabs through its ChildContent fragment,
        // so the dropdowns appear only if Tabs renders that fragment.
        __builder.OpenComponent<Tabs>(0);
        // The ChildContent fragment gets its own builder (__builder2). Frames written here belong
        // to Tabs' content, not to this component's top level.
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) => {
            // First dropdown, Sales. Each dropdown follows the same pattern: open, DropDownName
            // fragment, Links fragment, close.
            __builder2.OpenComponent<MainMenuDropDown>(2);
            // The heading is passed as a fragment rather than a string, so MainMenuDropDown
            // chooses where the label is rendered. Blazor rejects an attribute name that matches
            // no parameter of the receiving component unless that component captures unmatched
            // values, so these names must match the component's parameter names exactly.
            __builder2.AddAttribute(3, "DropDownName", (RenderFragment)((__builder3) => {
                // AddMarkupContent inserts the text as raw markup. The surrounding newlines and
                // spaces come out as HTML whitespace, which browsers collapse around the word.
                __builder3.AddMarkupContent(4, "\n            Sales\n        ");
            }
            ));
            // The Links fragment holds the Sales entries in display order: Customers, Invoices,
            // Receipts, Statements.
            __builder2.AddAttribute(5, "Links", (RenderFragment)((__builder3) => {
                // Each DropDownLink is opened, given its Href and label, and closed before the
                // next one starts. Sequence numbers 6 to 9 cover this one link: open, Href,
                // ChildContent and label text.
                __builder3.OpenComponent<DropDownLink>(6);
                // The Href string is handed to DropDownLink exactly as written. This one carries
                // an ACC/ prefix while most others in the menu do not, so each target path has to
                // be checked on its own.
                __builder3.AddAttribute(7, "Href", "ACC/Customers");
                __builder3.AddAttribute(8, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(9, "\n                Customers\n            ");
                }
                ));
                __builder3.CloseComponent();
                // Whitespace text between sibling links. It only affects the spacing in the
                // produced HTML.
                __builder3.AddMarkupContent(10, "\n            ");
                __builder3.OpenComponent<DropDownLink>(11);
                // The Invoices entry points at the same path as its first submenu entry, Entries,
                // so the parent and that child lead to one destination.
                __builder3.AddAttribute(12, "Href", "InvoiceEntries");
                __builder3.AddAttribute(13, "ChildContent", (RenderFragment)((__builder4) => {
                    // AddContent adds plain text that Blazor HTML-encodes, unlike the
                    // AddMarkupContent labels elsewhere. For a plain word like this the visible
                    // result is the same.
                    __builder4.AddContent(14, "Invoices");
                }
                ));
                // SubMenu is a second fragment on the same DropDownLink. It must be added, like
                // every attribute, before the CloseComponent call for this link, or it would not
                // be attached to it.
                __builder3.AddAttribute(15, "SubMenu", (RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<DropDownLink>(16);
                    // First submenu entry, repeating the parent's InvoiceEntries path.
                    __builder4.AddAttribute(17, "Href", "InvoiceEntries");
                    __builder4.AddAttribute(18, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.AddMarkupContent(19, "\n                        Entries\n                    ");
                    }
                    ));
                    // Closes the Entries child inside the SubMenu builder (__builder4). Each
                    // nested builder must have its opens and closes balanced inside its own
                    // lambda.
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(20, "\n                    ");
                    __builder4.OpenComponent<DropDownLink>(21);
                    // Second submenu entry, labelled Returns, pointing at the invoice returns
                    // path.
                    __builder4.AddAttribute(22, "Href", "InvoiceReturns");
                    __builder4.AddAttribute(23, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.AddMarkupContent(24, "\n                        Returns\n                    ");
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                // Closes the Invoices link itself, after both its ChildContent and SubMenu
                // fragments were attached.
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(25, "\n            ");
                __builder3.OpenComponent<DropDownLink>(26);
                // Receipts mirrors Invoices: the parent path equals its Entries child, and a
                // Returns child follows.
                __builder3.AddAttribute(27, "Href", "ClientReceipts");
                __builder3.AddAttribute(28, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddContent(29, "Receipts");
                }
                ));
                // SubMenu for Receipts, with two entries built the same way as the Invoices
                // submenu.
                __builder3.AddAttribute(30, "SubMenu", (RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<DropDownLink>(31);
                    __builder4.AddAttribute(32, "Href", "ClientReceipts");
                    __builder4.AddAttribute(33, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.AddMarkupContent(34, "\n                        Entries\n                    ");
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(35, "\n                    ");
                    __builder4.OpenComponent<DropDownLink>(36);
                    // The Returns path differs from the parent only by its suffix; the parent path
                    // itself is reused for Entries above.
                    __builder4.AddAttribute(37, "Href", "ClientReceiptReturns");
                    __builder4.AddAttribute(38, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.AddMarkupContent(39, "\n                        Returns\n                    ");
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(40, "\n            ");
                __builder3.OpenComponent<DropDownLink>(41);
                // Last Sales link, with no submenu, so only Href and ChildContent are set before
                // the close.
                __builder3.AddAttribute(42, "Href", "ClientStatements");
                __builder3.AddAttribute(43, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(44, "\n                Statements\n            ");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            // Ends the Sales dropdown. Its Links fragment ran from sequence 5 to 44, and numbering
            // continues at 45 for the next sibling.
            __builder2.CloseComponent();
            // Whitespace between dropdowns inside Tabs' content.
            __builder2.AddMarkupContent(45, "\n    ");
            // Purchases dropdown. It is built like Sales, with Suppliers, Bills, Payments and
            // Statements, where Bills and Payments carry submenus.
            __builder2.OpenComponent<MainMenuDropDown>(46);
            __builder2.AddAttribute(47, "DropDownName", (RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(48, "\n            Purchases\n        ");
            }
            ));
            __builder2.AddAttribute(49, "Links", (RenderFragment)((__builder3) => {
                __builder3.OpenComponent<DropDownLink>(50);
                // Unlike the Sales customers path, this one has no ACC/ prefix.
                __builder3.AddAttribute(51, "Href", "Suppliers");
                __builder3.AddAttribute(52, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(53, "\n                Suppliers\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(54, "\n            ");
                __builder3.OpenComponent<DropDownLink>(55);
                // Bills uses the same parent-equals-first-child pattern as Invoices: the
                // BillEntries path appears on the parent and on its Entries child.
                __builder3.AddAttribute(56, "Href", "BillEntries");
                __builder3.AddAttribute(57, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(58, "\n                    Bills\n                ");
                }
                ));
                // The SubMenu fragment for Bills. It is attached after ChildContent and before the
                // Bills link closes.
                __builder3.AddAttribute(59, "SubMenu", (RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<DropDownLink>(60);
                    __builder4.AddAttribute(61, "Href", "BillEntries");
                    __builder4.AddAttribute(62, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.AddMarkupContent(63, "\n                        Entries\n                    ");
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(64, "\n                    ");
                    __builder4.OpenComponent<DropDownLink>(65);
                    // The Returns child of Bills uses its own path, BillReturns.
                    __builder4.AddAttribute(66, "Href", "BillReturns");
                    __builder4.AddAttribute(67, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.AddMarkupContent(68, "\n                        Returns\n                    ");
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                // Closes the Bills link together with its two-entry submenu.
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(69, "\n            ");
                __builder3.OpenComponent<DropDownLink>(70);
                // Payments follows the same layout as Receipts on the Sales side.
                __builder3.AddAttribute(71, "Href", "SupplierPayments");
                __builder3.AddAttribute(72, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(73, "\n                    Payments\n                ");
                }
                ));
                // The Payments submenu has two entries: Entries, which reuses the parent path, and
                // Returns.
                __builder3.AddAttribute(74, "SubMenu", (RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<DropDownLink>(75);
                    __builder4.AddAttribute(76, "Href", "SupplierPayments");
                    __builder4.AddAttribute(77, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.AddMarkupContent(78, "\n                        Entries\n                    ");
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(79, "\n                    ");
                    __builder4.OpenComponent<DropDownLink>(80);
                    __builder4.AddAttribute(81, "Href", "SupplierPaymentReturns");
                    __builder4.AddAttribute(82, "ChildContent", (RenderFragment)((__builder5) => {
                        __builder5.AddMarkupContent(83, "\n                        Returns\n                    ");
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(84, "\n            ");
                __builder3.OpenComponent<DropDownLink>(85);
                // Statements closes the Purchases list, with no submenu.
                __builder3.AddAttribute(86, "Href", "SupplierStatements");
                __builder3.AddAttribute(87, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(88, "\n                Statements\n            ");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(89, "\n    ");
            // Products dropdown: five flat links with no submenus, each built with open, Href,
            // label and close.
            __builder2.OpenComponent<MainMenuDropDown>(90);
            __builder2.AddAttribute(91, "DropDownName", (RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(92, "\n            Products\n        ");
            }
            ));
            __builder2.AddAttribute(93, "Links", (RenderFragment)((__builder3) => {
                __builder3.OpenComponent<DropDownLink>(94);
                // Retail, Wholesale, Services, Expenses and Assets all use single-word relative
                // paths.
                __builder3.AddAttribute(95, "Href", "Retail");
                __builder3.AddAttribute(96, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(97, "\n                Retail\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(98, "\n            ");
                __builder3.OpenComponent<DropDownLink>(99);
                __builder3.AddAttribute(100, "Href", "Wholesale");
                __builder3.AddAttribute(101, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(102, "\n                Wholesale\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(103, "\n            ");
                __builder3.OpenComponent<DropDownLink>(104);
                __builder3.AddAttribute(105, "Href", "Services");
                __builder3.AddAttribute(106, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(107, "\n                Services\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(108, "\n            ");
                __builder3.OpenComponent<DropDownLink>(109);
                __builder3.AddAttribute(110, "Href", "Expenses");
                __builder3.AddAttribute(111, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(112, "\n                Expenses\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(113, "\n            ");
                __builder3.OpenComponent<DropDownLink>(114);
                // The label reads Fixed Assets, but the path passed on is just Assets. The label
                // and the Href are independent, so changing one does not change the other.
                __builder3.AddAttribute(115, "Href", "Assets");
                __builder3.AddAttribute(116, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(117, "\n                Fixed Assets\n            ");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            // Ends Products. Its last number is 117, so the next dropdown starts at 119, with 118
            // used by the whitespace between them.
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(118, "\n    ");
            // Payroll dropdown: four flat links.
            __builder2.OpenComponent<MainMenuDropDown>(119);
            __builder2.AddAttribute(120, "DropDownName", (RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(121, "\n            Payroll\n        ");
            }
            ));
            __builder2.AddAttribute(122, "Links", (RenderFragment)((__builder3) => {
                __builder3.OpenComponent<DropDownLink>(123);
                // Employees and Departments use the ACC/ prefix, like Customers under Sales.
                // Payroll and Setup below do not.
                __builder3.AddAttribute(124, "Href", "ACC/Employees");
                __builder3.AddAttribute(125, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(126, "\n                Employees\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(127, "\n            ");
                __builder3.OpenComponent<DropDownLink>(128);
                __builder3.AddAttribute(129, "Href", "ACC/Departments");
                __builder3.AddAttribute(130, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(131, "\n                Departments\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(132, "\n            ");
                __builder3.OpenComponent<DropDownLink>(133);
                __builder3.AddAttribute(134, "Href", "Payroll");
                __builder3.AddAttribute(135, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(136, "\n                Payroll\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(137, "\n            ");
                __builder3.OpenComponent<DropDownLink>(138);
                // This link goes to the path Setup and is unrelated to the Setup dropdown further
                // down, whose links point at other paths.
                __builder3.AddAttribute(139, "Href", "Setup");
                __builder3.AddAttribute(140, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(141, "\n                Setup\n            ");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            // This whitespace holds two line breaks instead of one, which changes only the spacing
            // in the produced HTML.
            __builder2.AddMarkupContent(142, "\n\n    ");
            // Journals dropdown: five flat links.
            __builder2.OpenComponent<MainMenuDropDown>(143);
            __builder2.AddAttribute(144, "DropDownName", (RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(145, "\n            Journals\n        ");
            }
            ));
            __builder2.AddAttribute(146, "Links", (RenderFragment)((__builder3) => {
                __builder3.OpenComponent<DropDownLink>(147);
                // The General Vouchers label leads to the JournalEntries path. The labels Sales
                // and Purchases here repeat heading words used elsewhere in the menu, but they
                // point at different paths.
                __builder3.AddAttribute(148, "Href", "JournalEntries");
                __builder3.AddAttribute(149, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(150, "\n                General Vouchers\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(151, "\n            ");
                __builder3.OpenComponent<DropDownLink>(152);
                // The path is used exactly as spelled. The string must match whatever route
                // DropDownLink resolves it against.
                __builder3.AddAttribute(153, "Href", "DisburesmentSales");
                __builder3.AddAttribute(154, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(155, "\n                Sales\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(156, "\n            ");
                __builder3.OpenComponent<DropDownLink>(157);
                __builder3.AddAttribute(158, "Href", "DisburesmentPurchases");
                __builder3.AddAttribute(159, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(160, "\n                Purchases\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(161, "\n            ");
                __builder3.OpenComponent<DropDownLink>(162);
                __builder3.AddAttribute(163, "Href", "JournalsBankandCash");
                __builder3.AddAttribute(164, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(165, "\n                Bank and Cash\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(166, "\n            ");
                __builder3.OpenComponent<DropDownLink>(167);
                __builder3.AddAttribute(168, "Href", "JournalsExpenses");
                __builder3.AddAttribute(169, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(170, "\n                Expenses\n            ");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(171, "\n    ");
            // Reports dropdown: five flat links, one per financial statement or ledger view.
            __builder2.OpenComponent<MainMenuDropDown>(172);
            __builder2.AddAttribute(173, "DropDownName", (RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(174, "\n            Reports\n        ");
            }
            ));
            __builder2.AddAttribute(175, "Links", (RenderFragment)((__builder3) => {
                __builder3.OpenComponent<DropDownLink>(176);
                __builder3.AddAttribute(177, "Href", "BalanceSheet");
                __builder3.AddAttribute(178, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(179, "\n                Balance Sheet\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(180, "\n            ");
                __builder3.OpenComponent<DropDownLink>(181);
                __builder3.AddAttribute(182, "Href", "IncomeStatement");
                __builder3.AddAttribute(183, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(184, "\n                Income Statement\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(185, "\n            ");
                __builder3.OpenComponent<DropDownLink>(186);
                // The path has a Reports prefix while its label is just General Ledger, so search
                // by the path, not the label, when tracing the target.
                __builder3.AddAttribute(187, "Href", "ReportsGeneralLedger");
                __builder3.AddAttribute(188, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(189, "\n                General Ledger\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(190, "\n            ");
                __builder3.OpenComponent<DropDownLink>(191);
                __builder3.AddAttribute(192, "Href", "CashFlowStatement");
                __builder3.AddAttribute(193, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(194, "\n                Cash Flow Statement\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(195, "\n            ");
                __builder3.OpenComponent<DropDownLink>(196);
                __builder3.AddAttribute(197, "Href", "TrialBalance");
                __builder3.AddAttribute(198, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(199, "\n                Trial Balance\n            ");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            // Ends Reports at sequence 199. The Setup dropdown begins at 201, with 200 used by the
            // separating whitespace.
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(200, "\n    ");
            // Setup dropdown, the longest list, with eleven flat links and no submenus.
            __builder2.OpenComponent<MainMenuDropDown>(201);
            __builder2.AddAttribute(202, "DropDownName", (RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(203, "\n            Setup\n        ");
            }
            ));
            __builder2.AddAttribute(204, "Links", (RenderFragment)((__builder3) => {
                __builder3.OpenComponent<DropDownLink>(205);
                // Chart Of Accounts maps to AccountChart. From here on, label and path wording
                // often differ, as in Currencies to Currency and Cost Centres to CostCentre.
                __builder3.AddAttribute(206, "Href", "AccountChart");
                __builder3.AddAttribute(207, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(208, "\n                Chart Of Accounts\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(209, "\n            ");
                __builder3.OpenComponent<DropDownLink>(210);
                __builder3.AddAttribute(211, "Href", "Currency");
                __builder3.AddAttribute(212, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(213, "\n                Currencies\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(214, "\n            ");
                __builder3.OpenComponent<DropDownLink>(215);
                __builder3.AddAttribute(216, "Href", "Banks");
                __builder3.AddAttribute(217, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(218, "\n                Banks\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(219, "\n            ");
                __builder3.OpenComponent<DropDownLink>(220);
                __builder3.AddAttribute(221, "Href", "AccountTypes");
                __builder3.AddAttribute(222, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(223, "\n                Account Types\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(224, "\n            ");
                __builder3.OpenComponent<DropDownLink>(225);
                // The label Financial Reports Templates is longer than its path,
                // FinancialTemplates.
                __builder3.AddAttribute(226, "Href", "FinancialTemplates");
                __builder3.AddAttribute(227, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(228, "\n                Financial Reports Templates\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(229, "\n            ");
                __builder3.OpenComponent<DropDownLink>(230);
                __builder3.AddAttribute(231, "Href", "Taxes");
                __builder3.AddAttribute(232, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(233, "\n                Taxes\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(234, "\n            ");
                __builder3.OpenComponent<DropDownLink>(235);
                __builder3.AddAttribute(236, "Href", "Companies");
                __builder3.AddAttribute(237, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(238, "\n                Companies\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(239, "\n            ");
                __builder3.OpenComponent<DropDownLink>(240);
                __builder3.AddAttribute(241, "Href", "FinancialPeriods");
                __builder3.AddAttribute(242, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(243, "\n                Financial Periods\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(244, "\n            ");
                __builder3.OpenComponent<DropDownLink>(245);
                // Periods Closing sits right after Financial Periods. The order of Open calls in
                // this fragment is the order the links are displayed.
                __builder3.AddAttribute(246, "Href", "PeriodsClosing");
                __builder3.AddAttribute(247, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(248, "\n                Periods Closing\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(249, "\n            ");
                __builder3.OpenComponent<DropDownLink>(250);
                __builder3.AddAttribute(251, "Href", "CostCentre");
                __builder3.AddAttribute(252, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(253, "\n                Cost Centres\n            ");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(254, "\n            ");
                __builder3.OpenComponent<DropDownLink>(255);
                // Last link in the menu, using the highest sequence number, 258. A link added
                // after it would continue from 259.
                __builder3.AddAttribute(256, "Href", "AdditionalCostsSetup");
                __builder3.AddAttribute(257, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(258, "\n                Additional Costs Setup\n            ");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            // Closes the Setup dropdown, the final child in Tabs' content fragment.
            __builder2.CloseComponent();
        }
        ));
        // Closes the Tabs component opened at the start. It is the only open and close pair at the
        // top level, so this component renders exactly one root component.
        __builder.CloseComponent();
    }
}
