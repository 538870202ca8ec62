#pragma warning disable CA1416 // Validate platform compatibility

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
	using Microsoft.AspNetCore.Authorization;
	using Microsoft.AspNetCore.Components;
	using EldeLin.Blazor.Shared.helper;

	/// <summary>
	/// Only an authorized user gets this page from the router. The per-panel VIEW checks below only
	/// narrow what such a user sees inside the page; they do not take the place of this gate.
	/// </summary>
	[Authorize]
	[Layout(typeof(InventoryLayout))]
	[Route("/INV")]
	public class INVDashboard : INVDashboardBase
	{
		/// <summary>
		/// Filled by dependency injection before the first render. Its IsRTL is read only when
		/// choosing panel columns. The layout's and grids' EnableRtl read LanguageHelper.IsRTL
		/// instead.
		/// </summary>
		[Inject]
		LanguageHelper lang { get; set; }

		/// <summary>
		/// Runs on every render and rebuilds the whole tree from current state. Blazor diffs the
		/// result against the last tree by the integer passed as the first argument of each builder
		/// call. Those numbers must therefore stay fixed to their call sites, increase in source
		/// order, and not repeat. A new frame needs its own unused number, and two branches of one
		/// if/else are told apart by their different numbers.
		/// </summary>
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// Every label below is a PDictionary lookup, so the dashboard is left out entirely
			// while PDictionary is null, and a later render after it is set brings the panels in.
			// From that point each *_Perms dictionary must be non-null as well, because
			// ContainsKey is called on them directly. The style block at the end is outside this
			// check and is written on every render.
			if (PDictionary != null)
			{
				__builder.OpenElement(0, "div");
				// A full-width wrapper, so that the layout's four columns divide the whole
				// available width and not the width of the content.
				__builder.AddAttribute(1, "style", "width:100%");
				// The Syncfusion dashboard layout that arranges, drags and mirrors the panels. All
				// of its settings follow as attributes before its ChildContent.
				__builder.OpenComponent<Syncfusion.Blazor.Layouts.SfDashboardLayout>(2);
				// With EnablePersistence on, the saved arrangement of the panels is bound to this
				// ID. Renaming it makes every user start again from the default positions given
				// below.
				__builder.AddAttribute(3, "ID", "invdash");
				// Two gaps of 10 between cells: the first horizontal, the second vertical.
				// TypeCheck returns its argument unchanged and only fixes its static type as
				// double[].
				__builder.AddAttribute(4, "CellSpacing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(new double[2]
				{
					10.0,
					10.0
				}));
				// The width-to-height ratio of a single cell. At 2.0 a cell is half as tall as it
				// is wide, so a panel of SizeX 2 and SizeY 2 keeps the same 2:1 shape, apart from
				// the spacing between cells.
				__builder.AddAttribute(5, "CellAspectRatio", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2.0));
				// Four columns, and every panel here is SizeX 2, so two panels fit side by side.
				// Column 0 covers columns 0–1 and Column 2 covers columns 2–3. A panel at Column 3
				// would not fit beside another.
				__builder.AddAttribute(6, "Columns", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(4));
				// When this media query matches, the layout drops its four-column grid and
				// switches to its small-screen arrangement.
				__builder.AddAttribute(7, "MediaQuery", "max-width:700px");
				// Panels can be dragged only by their header, so pointer actions inside a grid,
				// such as resizing a column or scrolling, do not start a panel drag. The selector
				// is the same header class that the style block at the end colours and centres.
				__builder.AddAttribute(8, "DraggableHandle", ".e-panel-header");
				// Mirrors the layout itself for right-to-left languages. The panels' Column values
				// below are chosen separately, from lang.IsRTL.
				__builder.AddAttribute(9, "EnableRtl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LanguageHelper.IsRTL));
				// Keeps each user's dragged arrangement across reloads. Stored positions can
				// override the Column values written here, so edits to those values may not show
				// for users who have already moved panels.
				__builder.AddAttribute(10, "EnablePersistence", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
				// The nested fragments from here down run when the layout renders its own content,
				// not as direct steps of this method. They therefore read PDictionary and the
				// *_Perms dictionaries as they stand at that moment.
				__builder.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2)
				{
					// Container for the seven DashboardLayoutPanel entries. Their order here is
					// the order in which the layout receives them.
					__builder2.OpenComponent<Syncfusion.Blazor.Layouts.DashboardLayoutPanels>(12);
					__builder2.AddAttribute(13, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3)
					{
						// Latest-updated-prices panel, gated on LUPR_Perms, at Column 0 in both
						// directions. No panel sets Row, so vertical placement is left to the
						// layout's own stacking of panels that collide.
						__builder3.OpenComponent<Syncfusion.Blazor.Layouts.DashboardLayoutPanel>(14);
						__builder3.AddAttribute(15, "SizeX", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(16, "SizeY", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(17, "Column", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(0));
						// The header is a flex row of three children spread by
						// justify-content-between: an empty span, the title, and either the button
						// or a second empty span. Keeping three children in both cases holds the
						// title in the middle.
						__builder3.AddAttribute(18, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							__builder4.OpenElement(19, "div");
							__builder4.AddAttribute(20, "class", "d-flex align-items-center justify-content-between");
							__builder4.AddMarkupContent(21, "<span></span>\r\n                            ");
							__builder4.OpenElement(22, "span");
							// AddContent writes the looked-up text as an encoded text node, so
							// characters such as < in a translation show as text and are not
							// parsed as HTML.
							__builder4.AddContent(23, PDictionary.GetValueOrDefault("Latest Updated Prices"));
							__builder4.CloseElement();
							// Only the presence of the VIEW key counts, not the value stored with
							// it. The same key is checked again to pick the body, so in one render
							// a user gets both the button and the grid, or neither.
							if (LUPR_Perms.ContainsKey("VIEW"))
							{
								// Show More button with a chevron icon, normal weight and white
								// styling. Its label is the translated Show More text given as
								// ChildContent.
								__builder4.OpenComponent<Components.inputs.MdButton>(24);
								__builder4.AddAttribute(25, "IconClass", "fa-solid fa-chevron-circle-down");
								__builder4.AddAttribute(26, "IsBold", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false));
								__builder4.AddAttribute(27, "IsWhite", true);
								// Built with this component as the receiver, so the component is
								// re-rendered after the handler returns. The handler passes the
								// fixed name LatestUpdatedPricesReport to Link.
								__builder4.AddAttribute(28, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, delegate ()
								{
									Link("LatestUpdatedPricesReport");
								})));
								__builder4.AddAttribute(29, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.AddContent(30, PDictionary.GetValueOrDefault("Show More"));
								});
								__builder4.CloseComponent();
							}
							else
							{
								// Takes the button's place when VIEW is missing, so the header
								// still has three children and the title stays centred.
								__builder4.AddMarkupContent(31, "<span></span>");
							}
							// Closes the header div. Every Open in this fragment is matched by its
							// Close inside the same fragment, in both branches of the permission
							// check.
							__builder4.CloseElement();
						});
						// The panel body. It is chosen by the same LUPR_Perms check as the header,
						// so a user without VIEW sees the message and no grid.
						__builder3.AddAttribute(32, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							if (LUPR_Perms.ContainsKey("VIEW"))
							{
								// Grid typed to LatestUpdatedPricesView. Its rows come from the
								// data manager inside it, not from a DataSource attribute.
								__builder4.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<ViewModels.InventoryQuavoto.LatestUpdatedPricesView>>(33);
								__builder4.AddAttribute(34, "Width", "auto");
								__builder4.AddAttribute(35, "Height", "auto");
								__builder4.AddAttribute(36, "AllowResizing", true);
								// With adaptive UI in Mobile mode and vertical row rendering, a
								// small screen shows each record as stacked label and value lines,
								// one per column, instead of one wide row.
								__builder4.AddAttribute(37, "EnableAdaptiveUI", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
								__builder4.AddAttribute(38, "AdaptiveUIMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.AdaptiveMode.Mobile));
								__builder4.AddAttribute(39, "RowRenderingMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.RowDirection.Vertical));
								// The grid's direction comes from LanguageHelper.IsRTL, like the
								// layout's, so text inside a panel follows the same direction as
								// the layout around it.
								__builder4.AddAttribute(40, "EnableRtl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LanguageHelper.IsRTL));
								__builder4.AddAttribute(41, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(42);
									// CustomAdaptor makes the data manager get its rows from the
									// adaptor component in its ChildContent, here CustomAdapterV2,
									// and not from a URL of its own.
									__builder5.AddAttribute(43, "Adaptor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Adaptors.CustomAdaptor));
									__builder5.AddAttribute(44, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<helper.CustomAdapterV2<ViewModels.InventoryQuavoto.LatestUpdatedPricesView>>(45);
										// The row limit is written into the URL as Take=6, so
										// changing how many rows the panel asks for means editing
										// this string.
										__builder6.AddAttribute(46, "URl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("api/Dashboard/LatestUpdatedPrices?Take=6"));
										// Set on every URl on this page that already carries a
										// query string, which are the four Take=… endpoints, and
										// left off the three URls that have none.
										__builder6.AddAttribute(47, "ExtraParamsIncluded", true);
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
									// Whitespace between sibling components. AddMarkupContent
									// inserts it as raw markup, with no encoding.
									__builder5.AddMarkupContent(48, "\r\n                                ");
									__builder5.OpenComponent<Syncfusion.Blazor.Grids.GridPageSettings>(49);
									// Only this grid gets page settings. The other six grids use
									// the grid's defaults.
									__builder5.AddAttribute(50, "PageSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(3));
									__builder5.CloseComponent();
									__builder5.AddMarkupContent(51, "\r\n                                ");
									__builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(52);
									__builder5.AddAttribute(53, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(54);
										// Column fields are plain strings matched against
										// LatestUpdatedPricesView properties, so a misspelled or
										// renamed property is not caught when this code builds.
										__builder6.AddAttribute(55, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("ProductName"));
										// Each header is looked up in PDictionary by its English
										// key. The same key is reused across panels, such as
										// Product Name in four grids.
										__builder6.AddAttribute(56, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Product Name")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(57, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(58);
										__builder6.AddAttribute(59, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("UnitName"));
										__builder6.AddAttribute(60, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Unit Name")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(61, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(62);
										__builder6.AddAttribute(63, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("Date"));
										// Format "d" shows the culture's short date pattern, with
										// no time part.
										__builder6.AddAttribute(64, "Format", "d");
										__builder6.AddAttribute(65, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Date")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(66, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(67);
										__builder6.AddAttribute(68, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("OldPrice"));
										__builder6.AddAttribute(69, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Old Price")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(70, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(71);
										__builder6.AddAttribute(72, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("NewPrice"));
										__builder6.AddAttribute(73, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("New Price")));
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
								});
								__builder4.CloseComponent();
							}
							else
							{
								// Shown in place of the grid when VIEW is missing. No data manager
								// or adaptor is created in this branch, so this page does not
								// request the panel's endpoint.
								__builder4.AddMarkupContent(74, "<br>\r\n                            ");
								__builder4.OpenElement(75, "label");
								__builder4.AddAttribute(76, "style", "text-align: center;");
								__builder4.OpenElement(77, "h1");
								// The denial text is looked up in PDictionary here. The transfers
								// panel below writes its denial as fixed markup instead.
								__builder4.AddContent(78, PDictionary.GetValueOrDefault("You Do Not Have Permission!"));
								__builder4.CloseElement();
								__builder4.CloseElement();
							}
						});
						__builder3.CloseComponent();
						__builder3.AddMarkupContent(79, "\r\n\r\n                ");
						// Stagnant-products panel, gated on AAZIF_Perms, also at Column 0 in both
						// directions, so it competes with the first panel for the same columns and
						// is placed by the layout.
						__builder3.OpenComponent<Syncfusion.Blazor.Layouts.DashboardLayoutPanel>(80);
						__builder3.AddAttribute(81, "SizeX", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(82, "SizeY", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(83, "Column", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(0));
						__builder3.AddAttribute(84, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							__builder4.OpenElement(85, "div");
							__builder4.AddAttribute(86, "class", "d-flex align-items-center justify-content-between");
							__builder4.AddMarkupContent(87, "<span></span>\r\n                            ");
							__builder4.OpenElement(88, "span");
							__builder4.AddContent(89, PDictionary.GetValueOrDefault("Stagnant Products"));
							__builder4.CloseElement();
							if (AAZIF_Perms.ContainsKey("VIEW"))
							{
								__builder4.OpenComponent<Components.inputs.MdButton>(90);
								__builder4.AddAttribute(91, "IconClass", "fa-solid fa-chevron-circle-down");
								__builder4.AddAttribute(92, "IsBold", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false));
								__builder4.AddAttribute(93, "IsWhite", true);
								__builder4.AddAttribute(94, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, delegate ()
								{
									// Passes the fixed name ReportOfStagnantProducts to Link. Each
									// panel's button hands Link a different name.
									Link("ReportOfStagnantProducts");
								})));
								__builder4.AddAttribute(95, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.AddContent(96, PDictionary.GetValueOrDefault("Show More"));
								});
								__builder4.CloseComponent();
							}
							else
							{
								__builder4.AddMarkupContent(97, "<span></span>");
							}
							__builder4.CloseElement();
						});
						__builder3.AddAttribute(98, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							if (AAZIF_Perms.ContainsKey("VIEW"))
							{
								// Grid typed to StagnantProductsView. Unlike the first grid, it
								// sets no Height and has no page settings.
								__builder4.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<ViewModels.InventoryQuavoto.StagnantProductsView>>(99);
								__builder4.AddAttribute(100, "Width", "auto");
								__builder4.AddAttribute(101, "AllowResizing", true);
								__builder4.AddAttribute(102, "EnableRtl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LanguageHelper.IsRTL));
								__builder4.AddAttribute(103, "EnableAdaptiveUI", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
								__builder4.AddAttribute(104, "AdaptiveUIMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.AdaptiveMode.Mobile));
								__builder4.AddAttribute(105, "RowRenderingMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.RowDirection.Vertical));
								__builder4.AddAttribute(106, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(107);
									__builder5.AddAttribute(108, "Adaptor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Adaptors.CustomAdaptor));
									__builder5.AddAttribute(109, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<helper.CustomAdapterV2<ViewModels.InventoryQuavoto.StagnantProductsView>>(110);
										// No query string and no ExtraParamsIncluded. This page
										// puts no row limit on the URL for this panel.
										__builder6.AddAttribute(111, "URl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("api/Dashboard/StagnantProducts"));
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
									__builder5.AddMarkupContent(112, "\r\n                                ");
									__builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(113);
									__builder5.AddAttribute(114, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(115);
										__builder6.AddAttribute(116, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("SKU"));
										__builder6.AddAttribute(117, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("SKU")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(118, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(119);
										__builder6.AddAttribute(120, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("ProductName"));
										__builder6.AddAttribute(121, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Product Name")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(122, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(123);
										__builder6.AddAttribute(124, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("Price"));
										__builder6.AddAttribute(125, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Price")));
										// A custom cell for Price. It formats the value with the
										// row's own CurrencyFormat, then appends a space and
										// CurrencyName, so rows in different currencies each keep
										// their own format.
										__builder6.AddAttribute(126, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)delegate (object context)
										{
											return delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7)
											{
												// context arrives as object. The as cast gives null
												// for any other type instead of throwing.
												ViewModels.InventoryQuavoto.StagnantProductsView stagnantProductsView = context as ViewModels.InventoryQuavoto.StagnantProductsView;
												__builder7.OpenElement(127, "span");
												// If the cast gave null, the ?. chain stops before
												// ToString, so CurrencyFormat is never read and null
												// content renders nothing. For example, Price 12.5
												// with CurrencyFormat N2 and CurrencyName USD shows
												// "12.50 USD" under an en-US culture.
												__builder7.AddContent(128, stagnantProductsView?.Price.ToString(stagnantProductsView.CurrencyFormat));
												__builder7.AddContent(129, " ");
												__builder7.AddContent(130, stagnantProductsView?.CurrencyName);
												__builder7.CloseElement();
											};
										});
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(131, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(132);
										__builder6.AddAttribute(133, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("Qty"));
										__builder6.AddAttribute(134, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Qty")));
										__builder6.AddAttribute(135, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)delegate (object context)
										{
											return delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7)
											{
												__builder7.OpenElement(136, "span");
												// N2 adds group separators and exactly two decimals:
												// a Qty of 1234.5 shows as 1,234.50 under en-US. A
												// failed cast leaves the span empty.
												__builder7.AddContent(137, (context as ViewModels.InventoryQuavoto.StagnantProductsView)?.Qty.ToString("N2"));
												__builder7.CloseElement();
											};
										});
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(138, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(139);
										// Shown as the raw value, with no template and no format.
										__builder6.AddAttribute(140, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("NumberOfMovement"));
										__builder6.AddAttribute(141, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Number Of Movement")));
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
								});
								__builder4.CloseComponent();
							}
							else
							{
								// Same denial message as the first panel, looked up in
								// PDictionary.
								__builder4.AddMarkupContent(142, "<br>\r\n                            ");
								__builder4.OpenElement(143, "label");
								__builder4.AddAttribute(144, "style", "text-align: center;");
								__builder4.OpenElement(145, "h1");
								__builder4.AddContent(146, PDictionary.GetValueOrDefault("You Do Not Have Permission!"));
								__builder4.CloseElement();
								__builder4.CloseElement();
							}
						});
						__builder3.CloseComponent();
						__builder3.AddMarkupContent(147, "\r\n\r\n                ");
						// Latest-created-products panel, gated on LCPR_Perms. It covers columns
						// 0–1 left-to-right and columns 2–3 right-to-left. The next panel uses the
						// opposite choice, so the two swap sides together when the direction
						// changes.
						__builder3.OpenComponent<Syncfusion.Blazor.Layouts.DashboardLayoutPanel>(148);
						__builder3.AddAttribute(149, "SizeX", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(150, "SizeY", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(151, "Column", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(lang.IsRTL ? 2 : 0));
						__builder3.AddAttribute(152, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							__builder4.OpenElement(153, "div");
							__builder4.AddAttribute(154, "class", "d-flex align-items-center justify-content-between");
							__builder4.AddMarkupContent(155, "<span></span>\r\n                            ");
							__builder4.OpenElement(156, "span");
							__builder4.AddContent(157, PDictionary.GetValueOrDefault("Latest Created Products"));
							__builder4.CloseElement();
							if (LCPR_Perms.ContainsKey("VIEW"))
							{
								__builder4.OpenComponent<Components.inputs.MdButton>(158);
								__builder4.AddAttribute(159, "IconClass", "fa-solid fa-chevron-circle-down");
								__builder4.AddAttribute(160, "IsBold", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false));
								__builder4.AddAttribute(161, "IsWhite", true);
								__builder4.AddAttribute(162, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, delegate ()
								{
									// Passes the fixed name LatestCreatedProductsReport to Link.
									Link("LatestCreatedProductsReport");
								})));
								__builder4.AddAttribute(163, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.AddContent(164, PDictionary.GetValueOrDefault("Show More"));
								});
								__builder4.CloseComponent();
							}
							else
							{
								__builder4.AddMarkupContent(165, "<span></span>");
							}
							__builder4.CloseElement();
						});
						__builder3.AddAttribute(166, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							if (LCPR_Perms.ContainsKey("VIEW"))
							{
								// Grid typed to LatestProductsView, with the same adaptive and
								// resize settings as the others, written in a different order. The
								// order of parameters has no effect.
								__builder4.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<ViewModels.InventoryQuavoto.LatestProductsView>>(167);
								__builder4.AddAttribute(168, "Width", "auto");
								__builder4.AddAttribute(169, "EnableAdaptiveUI", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
								__builder4.AddAttribute(170, "AdaptiveUIMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.AdaptiveMode.Mobile));
								__builder4.AddAttribute(171, "RowRenderingMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.RowDirection.Vertical));
								__builder4.AddAttribute(172, "AllowResizing", true);
								__builder4.AddAttribute(173, "EnableRtl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LanguageHelper.IsRTL));
								__builder4.AddAttribute(174, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(175);
									__builder5.AddAttribute(176, "Adaptor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Adaptors.CustomAdaptor));
									__builder5.AddAttribute(177, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<helper.CustomAdapterV2<ViewModels.InventoryQuavoto.LatestProductsView>>(178);
										// This panel asks for Take=7, while the other three Take
										// URLs ask for 6.
										__builder6.AddAttribute(179, "URl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("api/Dashboard/LatestProducts?Take=7"));
										__builder6.AddAttribute(180, "ExtraParamsIncluded", true);
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
									__builder5.AddMarkupContent(181, "\r\n                                ");
									__builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(182);
									__builder5.AddAttribute(183, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(184);
										__builder6.AddAttribute(185, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("ProductName"));
										__builder6.AddAttribute(186, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Product Name")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(187, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(188);
										__builder6.AddAttribute(189, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("CategoryName"));
										__builder6.AddAttribute(190, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Category Name")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(191, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(192);
										__builder6.AddAttribute(193, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("SKU"));
										__builder6.AddAttribute(194, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("SKU")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(195, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(196);
										__builder6.AddAttribute(197, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("CreatedDate"));
										__builder6.AddAttribute(198, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Created Date")));
										// Format comes after HeaderText here and before it in the
										// Date columns. The order of component parameters does not
										// matter.
										__builder6.AddAttribute(199, "Format", "d");
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(200, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(201);
										__builder6.AddAttribute(202, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("CreatedBy"));
										__builder6.AddAttribute(203, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Created By")));
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
								});
								__builder4.CloseComponent();
							}
							else
							{
								__builder4.AddMarkupContent(204, "<br>\r\n                            ");
								__builder4.OpenElement(205, "label");
								__builder4.AddAttribute(206, "style", "text-align: center;");
								__builder4.OpenElement(207, "h1");
								__builder4.AddContent(208, PDictionary.GetValueOrDefault("You Do Not Have Permission!"));
								__builder4.CloseElement();
								__builder4.CloseElement();
							}
						});
						__builder3.CloseComponent();
						__builder3.AddMarkupContent(209, "\r\n\r\n                ");
						// Latest-internal-transfers panel, gated on IIT_Perms. It is the mirror of
						// the panel before it: columns 2–3 left-to-right and columns 0–1
						// right-to-left.
						__builder3.OpenComponent<Syncfusion.Blazor.Layouts.DashboardLayoutPanel>(210);
						__builder3.AddAttribute(211, "SizeX", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(212, "SizeY", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(213, "Column", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(lang.IsRTL ? 0 : 2));
						__builder3.AddAttribute(214, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							__builder4.OpenElement(215, "div");
							__builder4.AddAttribute(216, "class", "d-flex align-items-center justify-content-between");
							__builder4.AddMarkupContent(217, "<span></span>\r\n                            ");
							__builder4.OpenElement(218, "span");
							__builder4.AddContent(219, PDictionary.GetValueOrDefault("Latest Internal Transfers"));
							__builder4.CloseElement();
							if (IIT_Perms.ContainsKey("VIEW"))
							{
								__builder4.OpenComponent<Components.inputs.MdButton>(220);
								__builder4.AddAttribute(221, "IconClass", "fa-solid fa-chevron-circle-down");
								__builder4.AddAttribute(222, "IsBold", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false));
								__builder4.AddAttribute(223, "IsWhite", true);
								__builder4.AddAttribute(224, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, delegate ()
								{
									// Passes the fixed name TransfersSend to Link.
									Link("TransfersSend");
								})));
								__builder4.AddAttribute(225, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.AddContent(226, PDictionary.GetValueOrDefault("Show More"));
								});
								__builder4.CloseComponent();
							}
							else
							{
								__builder4.AddMarkupContent(227, "<span></span>");
							}
							__builder4.CloseElement();
						});
						__builder3.AddAttribute(228, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							if (IIT_Perms.ContainsKey("VIEW"))
							{
								__builder4.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<ViewModels.InventoryQuavoto.LatestTransfersView>>(229);
								__builder4.AddAttribute(230, "Width", "auto");
								__builder4.AddAttribute(231, "AllowResizing", true);
								__builder4.AddAttribute(232, "EnableRtl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LanguageHelper.IsRTL));
								__builder4.AddAttribute(233, "EnableAdaptiveUI", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
								__builder4.AddAttribute(234, "AdaptiveUIMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.AdaptiveMode.Mobile));
								__builder4.AddAttribute(235, "RowRenderingMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.RowDirection.Vertical));
								__builder4.AddAttribute(236, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(237);
									__builder5.AddAttribute(238, "Adaptor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Adaptors.CustomAdaptor));
									__builder5.AddAttribute(239, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<helper.CustomAdapterV2<ViewModels.InventoryQuavoto.LatestTransfersView>>(240);
										// No query string and no ExtraParamsIncluded, like the
										// stagnant-products URL.
										__builder6.AddAttribute(241, "URl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("api/Dashboard/LatestTransfers"));
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
									__builder5.AddMarkupContent(242, "\r\n                                ");
									__builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(243);
									__builder5.AddAttribute(244, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(245);
										__builder6.AddAttribute(246, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("ReferenceNumber"));
										__builder6.AddAttribute(247, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Reference Number")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(248, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(249);
										__builder6.AddAttribute(250, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("LocationName"));
										__builder6.AddAttribute(251, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Location Name")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(252, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(253);
										__builder6.AddAttribute(254, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("Date"));
										__builder6.AddAttribute(255, "Format", "d");
										__builder6.AddAttribute(256, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Date")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(257, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(258);
										__builder6.AddAttribute(259, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("StatusId"));
										__builder6.AddAttribute(260, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Status")));
										// The status column draws the InventoryStatus component
										// from StatusId instead of showing the number.
										__builder6.AddAttribute(261, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)delegate (object context)
										{
											return delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7)
											{
												__builder7.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InventoryStatus>(262);
												// If the row is not a LatestTransfersView, the cast
												// gives null and the ?? still passes a byte, 1, so
												// the component always receives a value.
												__builder7.AddAttribute(263, "StatusId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck((context as ViewModels.InventoryQuavoto.LatestTransfersView)?.StatusId ?? (byte)1));
												__builder7.CloseComponent();
											};
										});
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
								});
								__builder4.CloseComponent();
							}
							else
							{
								__builder4.AddMarkupContent(264, "<br>\r\n                            ");
								// Unlike every other panel, this denial text is fixed markup and
								// not a PDictionary lookup. It shows these exact words whatever
								// PDictionary holds, and it is inserted as raw HTML.
								__builder4.AddMarkupContent(265, "<label style=\"text-align: center;\"><h1>You Do Not Have Permission!</h1></label>");
							}
						});
						__builder3.CloseComponent();
						__builder3.AddMarkupContent(266, "\r\n                ");
						// Latest-purchase-orders panel, gated on PPO_Perms. It uses the same
						// column choice as the transfers panel, right side left-to-right and left
						// side right-to-left.
						__builder3.OpenComponent<Syncfusion.Blazor.Layouts.DashboardLayoutPanel>(267);
						__builder3.AddAttribute(268, "SizeX", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(269, "SizeY", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(270, "Column", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(lang.IsRTL ? 0 : 2));
						__builder3.AddAttribute(271, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							__builder4.OpenElement(272, "div");
							__builder4.AddAttribute(273, "class", "d-flex align-items-center justify-content-between");
							__builder4.AddMarkupContent(274, "<span></span>\r\n                            ");
							__builder4.OpenElement(275, "span");
							__builder4.AddContent(276, PDictionary.GetValueOrDefault("Latest Purchase Orders"));
							__builder4.CloseElement();
							if (PPO_Perms.ContainsKey("VIEW"))
							{
								__builder4.OpenComponent<Components.inputs.MdButton>(277);
								__builder4.AddAttribute(278, "IconClass", "fa-solid fa-chevron-circle-down");
								__builder4.AddAttribute(279, "IsBold", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false));
								__builder4.AddAttribute(280, "IsWhite", true);
								__builder4.AddAttribute(281, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, delegate ()
								{
									// Passes the fixed name PurchaseOrders to Link.
									Link("PurchaseOrders");
								})));
								__builder4.AddAttribute(282, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.AddContent(283, PDictionary.GetValueOrDefault("Show More"));
								});
								__builder4.CloseComponent();
							}
							else
							{
								__builder4.AddMarkupContent(284, "<span></span>");
							}
							__builder4.CloseElement();
						});
						__builder3.AddAttribute(285, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							if (PPO_Perms.ContainsKey("VIEW"))
							{
								// Grid typed to LatestPurchaseOrderView. It loads from a URL with
								// no row limit.
								__builder4.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<ViewModels.InventoryQuavoto.LatestPurchaseOrderView>>(286);
								__builder4.AddAttribute(287, "Width", "auto");
								__builder4.AddAttribute(288, "EnableAdaptiveUI", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
								__builder4.AddAttribute(289, "AdaptiveUIMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.AdaptiveMode.Mobile));
								__builder4.AddAttribute(290, "RowRenderingMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.RowDirection.Vertical));
								__builder4.AddAttribute(291, "EnableRtl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LanguageHelper.IsRTL));
								__builder4.AddAttribute(292, "AllowResizing", true);
								__builder4.AddAttribute(293, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(294);
									__builder5.AddAttribute(295, "Adaptor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Adaptors.CustomAdaptor));
									__builder5.AddAttribute(296, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<helper.CustomAdapterV2<ViewModels.InventoryQuavoto.LatestPurchaseOrderView>>(297);
										__builder6.AddAttribute(298, "URl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("api/Dashboard/LatestPurchaseOrder"));
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
									__builder5.AddMarkupContent(299, "\r\n                            ");
									__builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(300);
									__builder5.AddAttribute(301, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(302);
										__builder6.AddAttribute(303, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("ReferenceNumber"));
										__builder6.AddAttribute(304, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Reference Number")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(305, "\r\n                                ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(306);
										__builder6.AddAttribute(307, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("SupplierName"));
										__builder6.AddAttribute(308, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Supplier Name")));
										__builder6.AddAttribute(309, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)delegate (object context)
										{
											return delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7)
											{
												// Cast of the row object for the supplier cell. A
												// failed cast leaves an empty paragraph.
												ViewModels.InventoryQuavoto.LatestPurchaseOrderView latestPurchaseOrderView = context as ViewModels.InventoryQuavoto.LatestPurchaseOrderView;
												// SupplierName sits in a p element. The page-wide p
												// rule in the style block gives it white-space
												// normal, so long names wrap inside the cell.
												__builder7.OpenElement(310, "p");
												__builder7.AddContent(311, latestPurchaseOrderView?.SupplierName);
												__builder7.CloseElement();
											};
										});
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(312, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(313);
										__builder6.AddAttribute(314, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("Date"));
										__builder6.AddAttribute(315, "Format", "d");
										__builder6.AddAttribute(316, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Date")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(317, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(318);
										__builder6.AddAttribute(319, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("StatusId"));
										__builder6.AddAttribute(320, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Status")));
										__builder6.AddAttribute(321, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)delegate (object context)
										{
											return delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7)
											{
												__builder7.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InventoryStatus>(322);
												// Same fallback to status 1 as the transfers grid,
												// for rows that are not LatestPurchaseOrderView.
												__builder7.AddAttribute(323, "StatusId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck((context as ViewModels.InventoryQuavoto.LatestPurchaseOrderView)?.StatusId ?? (byte)1));
												__builder7.CloseComponent();
											};
										});
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
								});
								__builder4.CloseComponent();
							}
							else
							{
								__builder4.AddMarkupContent(324, "<br>\r\n                            ");
								__builder4.OpenElement(325, "label");
								__builder4.AddAttribute(326, "style", "text-align: center;");
								__builder4.OpenElement(327, "h1");
								__builder4.AddContent(328, PDictionary.GetValueOrDefault("You Do Not Have Permission!"));
								__builder4.CloseElement();
								__builder4.CloseElement();
							}
						});
						__builder3.CloseComponent();
						__builder3.AddMarkupContent(329, "\r\n                ");
						// Top-sold-products panel, gated on TSPR_Perms, at columns 0–1
						// left-to-right and 2–3 right-to-left, the same choice as the
						// latest-created-products panel.
						__builder3.OpenComponent<Syncfusion.Blazor.Layouts.DashboardLayoutPanel>(330);
						__builder3.AddAttribute(331, "SizeX", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(332, "SizeY", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(333, "Column", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(lang.IsRTL ? 2 : 0));
						__builder3.AddAttribute(334, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							__builder4.OpenElement(335, "div");
							__builder4.AddAttribute(336, "class", "d-flex align-items-center justify-content-between");
							__builder4.AddMarkupContent(337, "<span></span>\r\n                            ");
							__builder4.OpenElement(338, "span");
							__builder4.AddContent(339, PDictionary.GetValueOrDefault("Top Sold Products"));
							__builder4.CloseElement();
							if (TSPR_Perms.ContainsKey("VIEW"))
							{
								__builder4.OpenComponent<Components.inputs.MdButton>(340);
								__builder4.AddAttribute(341, "IconClass", "fa-solid fa-chevron-circle-down");
								__builder4.AddAttribute(342, "IsBold", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false));
								__builder4.AddAttribute(343, "IsWhite", true);
								__builder4.AddAttribute(344, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, delegate ()
								{
									// Passes the fixed name TopSoldProductsReport to Link.
									Link("TopSoldProductsReport");
								})));
								__builder4.AddAttribute(345, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.AddContent(346, PDictionary.GetValueOrDefault("Show More"));
								});
								__builder4.CloseComponent();
							}
							else
							{
								__builder4.AddMarkupContent(347, "<span></span>");
							}
							__builder4.CloseElement();
						});
						__builder3.AddAttribute(348, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							if (TSPR_Perms.ContainsKey("VIEW"))
							{
								// Grid typed to TopProductsView. The top-purchase grid below uses
								// the same type, so a change to that type reaches both panels.
								__builder4.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<ViewModels.InventoryQuavoto.TopProductsView>>(349);
								__builder4.AddAttribute(350, "Width", "auto");
								__builder4.AddAttribute(351, "AllowResizing", true);
								__builder4.AddAttribute(352, "EnableRtl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LanguageHelper.IsRTL));
								__builder4.AddAttribute(353, "EnableAdaptiveUI", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
								__builder4.AddAttribute(354, "AdaptiveUIMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.AdaptiveMode.Mobile));
								__builder4.AddAttribute(355, "RowRenderingMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.RowDirection.Vertical));
								__builder4.AddAttribute(356, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(357);
									__builder5.AddAttribute(358, "Adaptor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Adaptors.CustomAdaptor));
									__builder5.AddAttribute(359, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<helper.CustomAdapterV2<ViewModels.InventoryQuavoto.TopProductsView>>(360);
										// Six rows are asked for in the URL, and
										// ExtraParamsIncluded is set because the URL already has a
										// query string.
										__builder6.AddAttribute(361, "URl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("api/Dashboard/TopSoldProducts?Take=6"));
										__builder6.AddAttribute(362, "ExtraParamsIncluded", true);
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
									__builder5.AddMarkupContent(363, "\r\n                                ");
									__builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(364);
									__builder5.AddAttribute(365, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(366);
										__builder6.AddAttribute(367, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("SKU"));
										__builder6.AddAttribute(368, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("SKU")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(369, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(370);
										__builder6.AddAttribute(371, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("ProductName"));
										__builder6.AddAttribute(372, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Product Name")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(373, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(374);
										__builder6.AddAttribute(375, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("Qty"));
										__builder6.AddAttribute(376, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Qty")));
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
								});
								__builder4.CloseComponent();
							}
							else
							{
								__builder4.AddMarkupContent(377, "<br>\r\n                            ");
								__builder4.OpenElement(378, "label");
								__builder4.AddAttribute(379, "style", "text-align: center;");
								__builder4.OpenElement(380, "h1");
								__builder4.AddContent(381, PDictionary.GetValueOrDefault("You Do Not Have Permission!"));
								__builder4.CloseElement();
								__builder4.CloseElement();
							}
						});
						__builder3.CloseComponent();
						__builder3.AddMarkupContent(382, "\r\n                ");
						// Top-purchase-products panel, gated on TPPR_Perms. It takes the same
						// column choice as the top-sold panel, so the layout stacks the two in the
						// same columns.
						__builder3.OpenComponent<Syncfusion.Blazor.Layouts.DashboardLayoutPanel>(383);
						__builder3.AddAttribute(384, "SizeX", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(385, "SizeY", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(2));
						__builder3.AddAttribute(386, "Column", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(lang.IsRTL ? 2 : 0));
						__builder3.AddAttribute(387, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							__builder4.OpenElement(388, "div");
							__builder4.AddAttribute(389, "class", "d-flex align-items-center justify-content-between");
							__builder4.AddMarkupContent(390, "<span></span>\r\n                            ");
							__builder4.OpenElement(391, "span");
							__builder4.AddContent(392, PDictionary.GetValueOrDefault("Top Purchase Products"));
							__builder4.CloseElement();
							if (TPPR_Perms.ContainsKey("VIEW"))
							{
								__builder4.OpenComponent<Components.inputs.MdButton>(393);
								__builder4.AddAttribute(394, "IconClass", "fa-solid fa-chevron-circle-down");
								__builder4.AddAttribute(395, "IsBold", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false));
								__builder4.AddAttribute(396, "IsWhite", true);
								__builder4.AddAttribute(397, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, delegate ()
								{
									// Passes the fixed name TopPurchaseProductsReport to Link.
									Link("TopPurchaseProductsReport");
								})));
								__builder4.AddAttribute(398, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.AddContent(399, PDictionary.GetValueOrDefault("Show More"));
								});
								__builder4.CloseComponent();
							}
							else
							{
								__builder4.AddMarkupContent(400, "<span></span>");
							}
							__builder4.CloseElement();
						});
						__builder3.AddAttribute(401, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
						{
							if (TPPR_Perms.ContainsKey("VIEW"))
							{
								__builder4.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<ViewModels.InventoryQuavoto.TopProductsView>>(402);
								__builder4.AddAttribute(403, "Width", "auto");
								__builder4.AddAttribute(404, "AllowResizing", true);
								__builder4.AddAttribute(405, "EnableRtl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LanguageHelper.IsRTL));
								__builder4.AddAttribute(406, "EnableAdaptiveUI", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true));
								__builder4.AddAttribute(407, "AdaptiveUIMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.AdaptiveMode.Mobile));
								__builder4.AddAttribute(408, "RowRenderingMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.RowDirection.Vertical));
								__builder4.AddAttribute(409, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
								{
									__builder5.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(410);
									__builder5.AddAttribute(411, "Adaptor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Adaptors.CustomAdaptor));
									__builder5.AddAttribute(412, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<helper.CustomAdapterV2<ViewModels.InventoryQuavoto.TopProductsView>>(413);
										// Same row type as the top-sold grid. Only this endpoint
										// tells the two panels' data apart.
										__builder6.AddAttribute(414, "URl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("api/Dashboard/TopPurchaseProducts?Take=6"));
										__builder6.AddAttribute(415, "ExtraParamsIncluded", true);
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
									__builder5.AddMarkupContent(416, "\r\n                                ");
									__builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(417);
									__builder5.AddAttribute(418, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
									{
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(419);
										__builder6.AddAttribute(420, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("SKU"));
										__builder6.AddAttribute(421, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("SKU")));
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(422, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(423);
										__builder6.AddAttribute(424, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("ProductName"));
										__builder6.AddAttribute(425, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Product Name")));
										// ProductName gets a template here but not in the top-sold
										// grid. The template wraps the name in a p so that the
										// page-wide p rule lets it wrap.
										__builder6.AddAttribute(426, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)delegate (object context)
										{
											return delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder7)
											{
												// A failed cast gives null, and ?.ProductName then
												// renders an empty paragraph.
												ViewModels.InventoryQuavoto.TopProductsView topProductsView = context as ViewModels.InventoryQuavoto.TopProductsView;
												__builder7.OpenElement(427, "p");
												__builder7.AddContent(428, topProductsView?.ProductName);
												__builder7.CloseElement();
											};
										});
										__builder6.CloseComponent();
										__builder6.AddMarkupContent(429, "\r\n                                    ");
										__builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(430);
										__builder6.AddAttribute(431, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("Qty"));
										__builder6.AddAttribute(432, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Qty")));
										__builder6.CloseComponent();
									});
									__builder5.CloseComponent();
								});
								__builder4.CloseComponent();
							}
							else
							{
								// Same denial message as most panels, looked up in PDictionary.
								__builder4.AddMarkupContent(433, "<br>\r\n                            ");
								__builder4.OpenElement(434, "label");
								__builder4.AddAttribute(435, "style", "text-align: center;");
								__builder4.OpenElement(436, "h1");
								__builder4.AddContent(437, PDictionary.GetValueOrDefault("You Do Not Have Permission!"));
								__builder4.CloseElement();
								__builder4.CloseElement();
							}
						});
						__builder3.CloseComponent();
					});
					__builder2.CloseComponent();
				});
				// Closes the layout component and then the full-width div, in the reverse order of
				// opening. This ends the part that exists only while PDictionary is set.
				__builder.CloseComponent();
				__builder.CloseElement();
			}
			// Written on every render, including while PDictionary is null, and not scoped. The p
			// rule and the .e-grid rules reach every matching element on the page while this
			// component is shown. The rules set the layout's z-index to 9 and fix the header
			// colours. They make panel content fit its height and scroll vertically, and they let
			// grid headers and cells wrap at 13px.
			__builder.AddMarkupContent(438, "<style>\r\n    .e-dashboardlayout {\r\n        z-index: 9 !important;\r\n    }\r\n\r\n    p {\r\n        color: currentColor;\r\n        white-space: normal;\r\n    }\r\n\r\n    .e-panel-header {\r\n        background-color: rgba(0, 0, 0, .1);\r\n        text-align: center;\r\n    }\r\n\r\n    .e-dashboardlayout.e-control .e-panel .e-panel-header {\r\n        height: fit-content;\r\n        font-size: 15px;\r\n        font-weight: 500;\r\n        background-color: #f5f6fc !important;\r\n    }\r\n\r\n    .e-dashboardlayout.e-control .e-panel .e-panel-container .e-panel-header {\r\n        color: #5400bf\r\n    }\r\n\r\n    .e-panel-content {\r\n        text-align: center;\r\n        margin-top: -.1rem;\r\n    }\r\n\r\n    .e-panel .e-panel-transition {\r\n        height: fit-content;\r\n    }\r\n\r\n    .e-dashboardlayout.e-control .e-panel .e-panel-content {\r\n        height: fit-content;\r\n        overflow: hidden;\r\n        overflow-y: auto;\r\n        /* position: sticky;\r\n                z-index: 98 !important;*/\r\n    }\r\n\r\n    .e-grid .e-headercelldiv {\r\n        height: auto;\r\n        white-space: normal !important;\r\n    }\r\n\r\n    .e-grid .e-rowcell {\r\n        font-size: 13px !important;\r\n        white-space: normal !important;\r\n    }\r\n\r\n    .e-grid .e-emptyrow td {\r\n        font-size: 13px;\r\n    }\r\n    /*.e-panel .e-panel-transition .e-lib .e-draggable{\r\n                z-index: 99;\r\n            }*/\r\n\r\n</style>");
		}
	}
}
