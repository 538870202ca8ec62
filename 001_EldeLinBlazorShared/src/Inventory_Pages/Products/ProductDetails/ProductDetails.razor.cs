/*
 * Renders the product details page for an authorized user by building its render tree in code, and
 * reads all data and permission flags from the inherited base component. Nothing but the trailing
 * style block is emitted until both Perms and ProductDetails are set. The page shows names, SKU,
 * variants, stock and cost figures, remarks and images, then a tab control with units, supplier
 * references, stock and optional history. Supplier references are edited through a grid, a modal
 * dialog, a search modal and a delete confirmation, and their component references are captured
 * into base fields. Every binding callback is created with this component as receiver, so each
 * change re-renders the page.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System;
using System.Text.Json;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Components.Modals;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;

	namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails
{
	/// <summary>
	/// The attribute guards only the route; finer rights inside the page come from keys in Perms,
	/// which are checked while rendering.
	/// </summary>
	[Authorize]
	[Layout(typeof(InventoryLayout))]
	[Route("/ProductsDetails")]
	public class ProductsDetails : ProductsDetailsBase
	{
		/// <summary>
		/// Sequence numbers passed to builder calls are fixed literals that Blazor's diff uses to
		/// match frames between renders. Each must stay constant for its source position and unique
		/// within its builder, so new frames need new numbers rather than a renumbering. Every Open
		/// call must be paired with the matching Close in the same order, or the tree is invalid.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Both values may still be null while data is loading; in that case only the style
			// block at the end is rendered.
			if (Perms != null && this.ProductDetails != null)
			{
				// Div 0 wraps the whole page body and is closed after the audit footer. Div 1 is
				// the top row holding the details column, the image column and the page
				// explanation.
				builder.OpenElement(0, "div");
				builder.OpenElement(1, "div");
				builder.AddAttribute(2, "class", "row");
				builder.OpenElement(3, "div");
				builder.AddAttribute(4, "class", "col-md");
				builder.OpenElement(5, "div");

				builder.OpenElement(6, "div");
				builder.AddAttribute(7, "class", "row");
				builder.OpenElement(8, "div");
				builder.AddAttribute(9, "class", "col-md");
				builder.OpenComponent<GridItem>(10);
				// Captions are looked up in PDictionary with the literal keys shown here and
				// throughout, and the returned value becomes the GridItem caption.
				builder.AddAttribute(11, "Name", PDictionary["Product Name"]);
				builder.AddAttribute(12, "ChildContent", new RenderFragment(nameBuilder =>
				{
					// Two name inputs are rendered, one for ProductName and one for ProductName2.
					// By default the first gets e-custom2 and the second e-custom, and a
					// LanguageId of 2 swaps them; the style block gives those two classes
					// different dropdown icons.
					string firstNameCss = "e-custom2";
					string secondNameCss = "e-custom";
					if (LanguageId == 2)
					{
						firstNameCss = "e-custom";
						secondNameCss = "e-custom2";
					}
					nameBuilder.OpenElement(13, "div");
					nameBuilder.OpenComponent<AutoCompleteProductName>(14);
					nameBuilder.AddAttribute(15, "CssClass", firstNameCss);
					// Both inputs share the EditState and CategoryId bindings, so a change raised
					// by either one updates the same base fields, and both inputs receive the new
					// value on the next render.
					nameBuilder.AddAttribute(16, "IsEditing", EditState);
					nameBuilder.AddAttribute(17, "IsEditingChanged", EventCallback.Factory.Create<bool>(this, value => EditState = value));
					nameBuilder.AddAttribute(18, "CategoryId", CategoryId);
					nameBuilder.AddAttribute(19, "CategoryIdChanged", EventCallback.Factory.Create<int>(this, value => CategoryId = value));
					// The callback writes the chosen text straight into
					// ProductDetails.ProductName, mutating the loaded DTO that is also passed to
					// ProductUnits later in this render.
					nameBuilder.AddAttribute(20, "SelectedName", this.ProductDetails.ProductName);
					nameBuilder.AddAttribute(21, "SelectedNameChanged", EventCallback.Factory.Create<string>(this, value => this.ProductDetails.ProductName = value));
					nameBuilder.CloseComponent();
					nameBuilder.AddMarkupContent(22, "\n");
					nameBuilder.OpenComponent<AutoCompleteProductName>(23);
					nameBuilder.AddAttribute(24, "CssClass", secondNameCss);
					nameBuilder.AddAttribute(25, "IsEditing", EditState);
					nameBuilder.AddAttribute(26, "IsEditingChanged", EventCallback.Factory.Create<bool>(this, value => EditState = value));
					nameBuilder.AddAttribute(27, "CategoryId", CategoryId);
					nameBuilder.AddAttribute(28, "CategoryIdChanged", EventCallback.Factory.Create<int>(this, value => CategoryId = value));
					nameBuilder.AddAttribute(29, "SelectedName", this.ProductDetails.ProductName2);
					nameBuilder.AddAttribute(30, "SelectedNameChanged", EventCallback.Factory.Create<string>(this, value => this.ProductDetails.ProductName2 = value));
					nameBuilder.CloseComponent();
					nameBuilder.CloseElement();
				}));
				builder.CloseComponent();
				builder.CloseElement();
				builder.CloseElement();

				// AddMarkupContent inserts HTML as-is without encoding, so only constant strings
				// belong in these spacer calls.
				builder.AddMarkupContent(31, "\n<div style=\"height:5px;\"></div>\n");
				builder.OpenElement(32, "div");
				builder.AddAttribute(33, "class", "row");
				builder.OpenElement(34, "div");
				builder.AddAttribute(35, "class", "col-md");
				builder.OpenComponent<GridItem>(36);
				builder.AddAttribute(37, "Name", PDictionary["SKU"]);
				builder.AddAttribute(38, "ChildContent", new RenderFragment(skuBuilder =>
				{
					skuBuilder.OpenElement(39, "h3");
					skuBuilder.OpenElement(40, "b");
					// AddContent encodes the SKU as text, so it stays read-only even in edit
					// state.
					skuBuilder.AddContent(41, this.ProductDetails.Sku);
					skuBuilder.CloseElement();
					skuBuilder.CloseElement();
				}));
				builder.CloseComponent();
				builder.CloseElement();
				builder.CloseElement();

				// The variants row appears only when HasVariants is true and then iterates
				// ProductAttributeVariants, so that collection must be non-null whenever
				// HasVariants is true.
				if (HasVariants)
				{
					builder.AddMarkupContent(42, "<div style=\"height:5px;\"></div>\n");
					builder.OpenElement(43, "div");
					builder.AddAttribute(44, "class", "row");
					builder.OpenComponent<GridItem>(45);
					builder.AddAttribute(46, "ChildContent", new RenderFragment(variantsBuilder =>
					{
						variantsBuilder.OpenElement(47, "div");
						variantsBuilder.AddAttribute(48, "class", "d-flex flex-wrap");
						variantsBuilder.AddAttribute(49, "style", "gap: 0rem 1rem;");
						// Every iteration reuses sequence numbers 50 to 56 and sets no key, so
						// Blazor matches variant chips by position, and reordering the list
						// updates existing chips in place. For example, a parent attribute Size
						// with value L shows Size as the caption over a bordered L.
						foreach (ProductVariantsDto variant in this.ProductDetails.ProductAttributeVariants)
						{
							variantsBuilder.OpenComponent<GridItem>(50);
							variantsBuilder.AddAttribute(51, "NameTemplate", new RenderFragment(variantName =>
							{
								variantName.AddContent(52, variant.ParentAttributeName);
							}));
							variantsBuilder.AddAttribute(53, "ChildContent", new RenderFragment(variantValue =>
							{
								variantValue.OpenElement(54, "b");
								variantValue.AddAttribute(55, "class", "variant-tag");
								variantValue.AddContent(56, variant.AttributeName);
								variantValue.CloseElement();
							}));
							variantsBuilder.CloseComponent();
						}
						variantsBuilder.CloseElement();
					}));
					builder.CloseComponent();
					builder.CloseElement();
				}
				// Closes the inner div 5 and then the col-md div 3, ending the left-hand details
				// column.
				builder.CloseElement();
				builder.CloseElement();

				builder.AddMarkupContent(57, "\n");
				builder.OpenElement(58, "div");
				builder.AddAttribute(59, "class", "col-md");
				builder.OpenElement(60, "div");
				// Editable stock inputs appear only when all six conditions hold: edit state is
				// on, Perms holds EditStock, the page is not Disabled, ProductTypeId equals 1,
				// LocationIsInventory and CanEditStock. If any condition fails, the read-only
				// stock and cost view is shown instead.
				if (EditState && Perms.ContainsKey("EditStock") && !Disabled && ProductTypeId == 1 && LocationIsInventory && CanEditStock)
				{
					// With VCOST the cost input is shown above the stock input; without it only
					// stock can be entered.
					if (Perms.ContainsKey("VCOST"))
					{
						builder.OpenComponent<GridItem>(61);
						builder.AddAttribute(62, "Name", PDictionary["Cost"]);
						builder.AddAttribute(63, "ChildContent", new RenderFragment(costBuilder =>
						{
							costBuilder.OpenComponent<MdNumericTextBox<double>>(64);
							// A Min of 0 keeps the box from accepting negative cost. The entered
							// number is written to the base field cost, not to
							// ProductStockInCompany.
							costBuilder.AddAttribute(65, "Min", 0d);
							costBuilder.AddAttribute(66, "Value", cost);
							costBuilder.AddAttribute(67, "ValueChanged", EventCallback.Factory.Create<double>(this, value => cost = value));
							costBuilder.CloseComponent();
						}));
						builder.CloseComponent();
					}
					builder.OpenComponent<GridItem>(68);
					builder.AddAttribute(69, "NameTemplate", new RenderFragment(stockName =>
					{
						// Falls back to an empty caption if the lookup yields null.
						string stockLabel = PDictionary["Stock"] ?? "";
						stockName.OpenElement(70, "b");
						stockName.AddContent(71, stockLabel);
						stockName.CloseElement();
					}));
					builder.AddAttribute(72, "ChildContent", new RenderFragment(stockBuilder =>
					{
						stockBuilder.OpenComponent<MdNumericTextBox<double>>(73);
						stockBuilder.AddAttribute(74, "Min", 0d);
						stockBuilder.AddAttribute(75, "Value", stock);
						// The entered quantity lands in the base field stock, while
						// ProductDetails.StockQuantity, which the read-only view shows, is left
						// untouched.
						stockBuilder.AddAttribute(76, "ValueChanged", EventCallback.Factory.Create<double>(this, value => stock = value));
						stockBuilder.CloseComponent();
					}));
					builder.CloseComponent();
				}
				else
				{
					// An empty CompanyProductStock is created during rendering so that the company
					// stock and cost cells below can read StockQty, AvgCost and InitialCost
					// without null checks. The new object stays assigned to the base property.
					if (ProductStockInCompany == null)
					{
						ProductStockInCompany = new CompanyProductStock();
					}
					// With no UserLocation the label reads Stock (In Current Location); otherwise
					// it names the location, so a LocationName of Main gives Stock (In Main), with
					// each word taken from PDictionary.
					string locationStockLabel = UserLocation == null
						? PDictionary["Stock"] + " (" + PDictionary["In Current Location"] + ")"
						: $"{PDictionary["Stock"]} ({PDictionary["In"]} {UserLocation.LocationName})";
					string companyStockLabel = PDictionary["Stock"] + " (" + PDictionary["In Company"] + ")";

					builder.OpenElement(77, "div");
					builder.AddAttribute(78, "class", "row");
					builder.OpenElement(79, "div");
					builder.AddAttribute(80, "class", "col-md");
					builder.OpenComponent<GridItem>(81);
					builder.AddAttribute(82, "Name", locationStockLabel);
					builder.AddAttribute(83, "ChildContent", new RenderFragment(locationStock =>
					{
						// Quantity and unit name are joined with a space, so a StockQuantity of 15
						// and a UoMName of Box render as "15 Box". baseUnit must be set before
						// this fragment runs.
						string quantityText = $"{this.ProductDetails.StockQuantity} {baseUnit.UoMName}";
						locationStock.OpenElement(84, "b");
						locationStock.AddAttribute(85, "style", "color:blue;");
						locationStock.AddContent(86, quantityText);
						locationStock.CloseElement();
					}));
					builder.CloseComponent();
					builder.CloseElement();
					// Company-wide stock is shown only to users holding VIEWCOMPANYSTOCK;
					// otherwise the row holds only the location figure.
					if (Perms.ContainsKey("VIEWCOMPANYSTOCK"))
					{
						builder.OpenElement(87, "div");
						builder.AddAttribute(88, "class", "col-md");
						builder.OpenComponent<GridItem>(89);
						builder.AddAttribute(90, "Name", companyStockLabel);
						builder.AddAttribute(91, "ChildContent", new RenderFragment(companyStock =>
						{
							string quantityText = $"{ProductStockInCompany.StockQty} {baseUnit.UoMName}";
							companyStock.OpenElement(92, "b");
							companyStock.AddAttribute(93, "style", "color:blue;");
							companyStock.AddContent(94, quantityText);
							companyStock.CloseElement();
						}));
						builder.CloseComponent();
						builder.CloseElement();
					}
					builder.CloseElement();

					if (Perms.ContainsKey("VCOST"))
					{
						// Null costs become 0 and are rounded to decimalplaces digits, so an
						// AvgCost of 12.3456 with decimalplaces 2 gives 12.35, and a null
						// InitialCost shows 0.
						double Cost = Math.Round(ProductStockInCompany.AvgCost ?? 0, decimalplaces);
						double initialCost = Math.Round(ProductStockInCompany.InitialCost ?? 0, decimalplaces);
						// ProductCost is assigned here because the units tab receives it as a
						// parameter later in this same pass. When VCOST is missing or the edit
						// branch runs, ProductCost is not refreshed and keeps its prior value.
						ProductCost = Cost;
						builder.OpenElement(95, "div");
						builder.AddAttribute(96, "class", "row");
						builder.OpenElement(97, "div");
						builder.AddAttribute(98, "class", "col-md");
						builder.OpenComponent<GridItem>(99);
						builder.AddAttribute(100, "Name", PDictionary["Initial Cost"]);
						builder.AddAttribute(101, "ChildContent", new RenderFragment(initialCostBuilder =>
						{
							initialCostBuilder.OpenElement(102, "b");
							initialCostBuilder.AddAttribute(103, "style", "color:blue;");
							initialCostBuilder.AddContent(104, initialCost);
							initialCostBuilder.AddContent(105, " ");
							// The currency name comes from SharedAuthService.ActiveCompany, so
							// this member access requires an active company whenever VCOST is
							// held.
							initialCostBuilder.AddContent(106, SharedAuthService.ActiveCompany.CurrencyName);
							initialCostBuilder.CloseElement();
						}));
						builder.CloseComponent();
						builder.CloseElement();
						builder.AddMarkupContent(107, "\n");
						builder.OpenElement(108, "div");
						builder.AddAttribute(109, "class", "col-md");
						builder.OpenComponent<GridItem>(110);
						builder.AddAttribute(111, "Name", PDictionary["Avg. Cost"]);
						builder.AddAttribute(112, "ChildContent", new RenderFragment(avgCostBuilder =>
						{
							avgCostBuilder.OpenElement(113, "b");
							avgCostBuilder.AddAttribute(114, "style", "color:blue;");
							avgCostBuilder.AddContent(115, Cost);
							avgCostBuilder.AddContent(116, " ");
							avgCostBuilder.AddContent(117, SharedAuthService.ActiveCompany.CurrencyName);
							avgCostBuilder.CloseElement();
						}));
						builder.CloseComponent();
						builder.CloseElement();
						builder.CloseElement();
					}
				}
				// Closes div 60, which holds either the editable inputs or the read-only figures.
				builder.CloseElement();

				builder.AddMarkupContent(118, "\n<div style=\"height:5px;\"></div>\n");
				builder.OpenElement(119, "div");
				builder.AddAttribute(120, "class", "row");
				builder.OpenComponent<GridItem>(121);
				builder.AddAttribute(122, "NameTemplate", new RenderFragment(remarksName =>
				{
					remarksName.AddContent(123, PDictionary["Remarks"]);
				}));
				builder.AddAttribute(124, "ChildContent", new RenderFragment(remarksBuilder =>
				{
					// In edit state a multiline text box writes back into ProductDetails.Remarks.
					// The early return skips the read-only paragraph, so exactly one of the two is
					// rendered.
					if (EditState)
					{
						remarksBuilder.OpenComponent<SfTextBox>(125);
						remarksBuilder.AddAttribute(126, "Enabled", EditState);
						remarksBuilder.AddAttribute(127, "Multiline", true);
						remarksBuilder.AddAttribute(128, "HtmlAttributes", htmlattribute);
						remarksBuilder.AddAttribute(129, "Placeholder", PDictionary["Write the remarks here"]);
						remarksBuilder.AddAttribute(130, "Value", this.ProductDetails.Remarks);
						remarksBuilder.AddAttribute(131, "ValueChanged", EventCallback.Factory.Create<string>(this, value => this.ProductDetails.Remarks = value));
						// ValueExpression tells the text box which property it is bound to, which
						// Blazor inputs use to locate the field in an enclosing EditContext; keep
						// it in step with Value and ValueChanged.
						remarksBuilder.AddAttribute(132, "ValueExpression", (Expression<Func<string>>)(() => this.ProductDetails.Remarks));
						remarksBuilder.CloseComponent();
						return;
					}
					remarksBuilder.OpenElement(133, "p");
					remarksBuilder.AddAttribute(134, "style", "font-size: 1rem;");
					remarksBuilder.AddContent(135, this.ProductDetails.Remarks);
					remarksBuilder.CloseElement();
				}));
				builder.CloseComponent();
				builder.CloseElement();
				// Closes the col-md div 58, ending the stock, cost and remarks column.
				builder.CloseElement();

				builder.AddMarkupContent(136, "\n");
				builder.OpenElement(137, "div");
				builder.AddAttribute(138, "class", "col-md-3 FlexStart");
				// ProductImages gets the same DTO instance plus a two-way Disabled binding. If it
				// raises DisabledChanged, the whole page switches state, including the toolbar and
				// grid command buttons.
				builder.OpenComponent<ProductImages>(139);
				builder.AddAttribute(140, "ProductDetails", this.ProductDetails);
				builder.AddAttribute(141, "Disabled", Disabled);
				builder.AddAttribute(142, "DisabledChanged", EventCallback.Factory.Create<bool>(this, value => Disabled = value));
				builder.CloseComponent();
				builder.CloseElement();

				// The explanation shown under the images depends on HasVariants; only Customid
				// differs between the two branches.
				if (HasVariants)
				{
					builder.OpenComponent<ScreenExplantionComp>(143);
					builder.AddAttribute(144, "Screenid", 38);
					builder.AddAttribute(145, "Customid", 292);
					builder.AddAttribute(146, "CallerId", ScreenExpCAllerID.Value);
					builder.AddAttribute(147, "GeneralTypeOfInformation", false);
					builder.CloseComponent();
				}
				else
				{
					builder.OpenComponent<ScreenExplantionComp>(148);
					builder.AddAttribute(149, "Screenid", 38);
					builder.AddAttribute(150, "Customid", 291);
					builder.AddAttribute(151, "CallerId", ScreenExpCAllerID.Value);
					builder.AddAttribute(152, "GeneralTypeOfInformation", false);
					builder.CloseComponent();
				}
				// Closes the top row, div 1, opened at the start of the body.
				builder.CloseElement();

				builder.AddMarkupContent(153, "\n");
				builder.OpenElement(154, "div");
				builder.AddAttribute(155, "class", "row");
				builder.OpenComponent<SfTab>(156);
				builder.AddAttribute(157, "CssClass", "tab_content");
				// ContentLoad.Init makes the tab control create every tab's content when it
				// initializes rather than on selection. As a result, ProductUnits exists and
				// unitscomp is captured even before that tab is opened.
				builder.AddAttribute(158, "LoadOn", ContentLoad.Init);
				builder.AddAttribute(159, "EnableRtl", _languageHelper.IsRTL);
				builder.AddAttribute(160, "ChildContent", new RenderFragment(tabBuilder =>
				{
					tabBuilder.OpenComponent<TabAnimationSettings>(161);
					tabBuilder.AddAttribute(162, "ChildContent", new RenderFragment(animationBuilder =>
					{
						animationBuilder.OpenComponent<TabAnimationNext>(163);
						// Both directions use AnimationEffect.None, so tab switches are immediate.
						animationBuilder.AddAttribute(164, "Effect", AnimationEffect.None);
						animationBuilder.CloseComponent();
						animationBuilder.AddMarkupContent(165, "\n");
						animationBuilder.OpenComponent<TabAnimationPrevious>(166);
						animationBuilder.AddAttribute(167, "Effect", AnimationEffect.None);
						animationBuilder.CloseComponent();
					}));
					tabBuilder.CloseComponent();
					tabBuilder.AddMarkupContent(168, "\n");
					tabBuilder.OpenComponent<TabEvents>(169);
					// Each attempt to change tabs passes through the base Select handler with the
					// Syncfusion SelectingEventArgs before the switch takes place.
					tabBuilder.AddAttribute(170, "Selecting", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectingEventArgs>(this, Select));
					tabBuilder.CloseComponent();
					tabBuilder.AddMarkupContent(171, "\n");
					tabBuilder.OpenComponent<TabItems>(172);
					tabBuilder.AddAttribute(173, "ChildContent", new RenderFragment(itemsBuilder =>
					{
						itemsBuilder.OpenComponent<TabItem>(174);
						itemsBuilder.AddAttribute(175, "HeaderTemplate", new RenderFragment(header =>
						{
							header.OpenElement(176, "b");
							header.OpenElement(177, "h4");
							header.AddContent(178, PDictionary["Product Units"]);
							header.CloseElement();
							header.CloseElement();
						}));
						itemsBuilder.AddAttribute(179, "ContentTemplate", new RenderFragment(unitsTab =>
						{
							unitsTab.AddMarkupContent(180, "<br>\n");
							unitsTab.OpenComponent<ProductUnits>(181);
							// ProductUnits receives the unit list, both names, cost, tax, Perms
							// and captions, and it shares Disabled two-way with the page.
							unitsTab.AddAttribute(182, "ProductId", Id);
							unitsTab.AddAttribute(183, "UnitsListDto", RetailingListDto);
							unitsTab.AddAttribute(184, "ProductName", this.ProductDetails.ProductName);
							unitsTab.AddAttribute(185, "ProductName2", this.ProductDetails.ProductName2);
							unitsTab.AddAttribute(186, "UnitCategory", UnitCategory);
							unitsTab.AddAttribute(187, "Perms", Perms);
							unitsTab.AddAttribute(188, "ProductCost", ProductCost);
							unitsTab.AddAttribute(189, "SalesTax", SalesTax);
							unitsTab.AddAttribute(190, "PDictionary", PDictionary);
							unitsTab.AddAttribute(191, "Expires", Expires);
							unitsTab.AddAttribute(192, "Disabled", Disabled);
							unitsTab.AddAttribute(193, "DisabledChanged", EventCallback.Factory.Create<bool>(this, value => Disabled = value));
							// The reference in unitscomp is assigned only after the component is
							// created, so it is null during the first render and usable only from
							// event handlers or later lifecycle steps.
							unitsTab.AddComponentReferenceCapture(194, value => unitscomp = (ProductUnits)value);
							unitsTab.CloseComponent();
							unitsTab.AddMarkupContent(195, "\n");
							unitsTab.OpenComponent<ScreenExplantionComp>(196);
							unitsTab.AddAttribute(197, "Screenid", 38);
							unitsTab.AddAttribute(198, "Customid", 294);
							unitsTab.AddAttribute(199, "CallerId", ScreenExpCAllerID.Value);
							unitsTab.AddAttribute(200, "GeneralTypeOfInformation", false);
							unitsTab.CloseComponent();
						}));
						itemsBuilder.CloseComponent();
						itemsBuilder.AddMarkupContent(201, "\n");

						itemsBuilder.OpenComponent<TabItem>(202);
						itemsBuilder.AddAttribute(203, "HeaderTemplate", new RenderFragment(header =>
						{
							header.OpenElement(204, "b");
							header.OpenElement(205, "h4");
							header.AddContent(206, PDictionary["Suppliers"]);
							header.CloseElement();
							header.CloseElement();
						}));
						itemsBuilder.AddAttribute(207, "ContentTemplate", new RenderFragment(suppliersTab =>
						{
							suppliersTab.OpenElement(208, "div");
							suppliersTab.AddAttribute(209, "class", "row");
							suppliersTab.OpenElement(210, "div");
							suppliersTab.AddAttribute(211, "class", "col-sm-12");
							suppliersTab.OpenComponent<SfToolbar>(212);
							suppliersTab.AddAttribute(213, "ChildContent", new RenderFragment(toolbarBuilder =>
							{
								toolbarBuilder.OpenComponent<ToolbarItems>(214);
								toolbarBuilder.AddAttribute(215, "ChildContent", new RenderFragment(toolbarItems =>
								{
									// Adding a supplier reference is offered only when Perms holds
									// ADD and the page is not Disabled; the button passes 0 to
									// OpenProductRefDialog.
									if (Perms.ContainsKey("ADD") && !Disabled)
									{
										toolbarItems.OpenComponent<ToolbarItem>(216);
										toolbarItems.AddAttribute(217, "Align", ItemAlign.Left);
										toolbarItems.AddAttribute(218, "Template", new RenderFragment(addButton =>
										{
											addButton.OpenComponent<SfButton>(219);
											addButton.AddAttribute(220, "IsPrimary", true);
											addButton.AddAttribute(221, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenProductRefDialog(0)));
											addButton.AddAttribute(222, "Content", PDictionary["Add"]);
											addButton.CloseComponent();
										}));
										toolbarItems.CloseComponent();
									}
								}));
								toolbarBuilder.CloseComponent();
							}));
							suppliersTab.CloseComponent();
							suppliersTab.AddMarkupContent(223, "\n");

							suppliersTab.OpenComponent<SfGrid<SupplierReferenceDto>>(224);
							suppliersTab.AddAttribute(225, "DataSource", SuppliersList);
							// Adaptive UI in mobile mode with vertical row rendering lays each
							// supplier row out as stacked label and value pairs on narrow screens.
							suppliersTab.AddAttribute(226, "EnableAdaptiveUI", true);
							suppliersTab.AddAttribute(227, "AdaptiveUIMode", AdaptiveMode.Mobile);
							suppliersTab.AddAttribute(228, "RowRenderingMode", RowDirection.Vertical);
							suppliersTab.AddAttribute(229, "AllowPaging", true);
							suppliersTab.AddAttribute(230, "ChildContent", new RenderFragment(gridBuilder =>
							{
								gridBuilder.OpenComponent<GridEvents<SupplierReferenceDto>>(231);
								// Grid actions such as add, edit, save or delete raise
								// OnActionBegin before they run, and ActionBeginHandler4 in the
								// base class receives the action's arguments.
								gridBuilder.AddAttribute(232, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<SupplierReferenceDto>>(this, ActionBeginHandler4));
								gridBuilder.CloseComponent();
								gridBuilder.AddMarkupContent(233, "\n");
								gridBuilder.OpenComponent<GridEditSettings>(234);
								// Double-click editing is off, so edits start only from the
								// command buttons. Adding, editing and deleting are enabled at
								// grid level, while the buttons themselves are filtered by Perms
								// below.
								gridBuilder.AddAttribute(235, "AllowEditOnDblClick", false);
								gridBuilder.AddAttribute(236, "AllowAdding", true);
								gridBuilder.AddAttribute(237, "AllowEditing", true);
								gridBuilder.AddAttribute(238, "AllowDeleting", true);
								gridBuilder.CloseComponent();
								gridBuilder.AddMarkupContent(239, "\n");
								gridBuilder.OpenComponent<GridColumns>(240);
								gridBuilder.AddAttribute(241, "ChildContent", new RenderFragment(columns =>
								{
									columns.OpenComponent<GridColumn>(242);
									columns.AddAttribute(243, "Field", "SupplierName");
									columns.AddAttribute(244, "HeaderText", PDictionary["Supplier"]);
									// The Required rule makes the grid's validation reject a row
									// with an empty supplier name.
									columns.AddAttribute(245, "ValidationRules", new ValidationRules { Required = true });
									columns.CloseComponent();
									columns.AddMarkupContent(246, "\n");
									columns.OpenComponent<GridColumn>(247);
									columns.AddAttribute(248, "Field", "ProductReference");
									columns.AddAttribute(249, "HeaderText", PDictionary["Reference"]);
									columns.CloseComponent();
									columns.AddMarkupContent(250, "\n");
									columns.OpenComponent<GridColumn>(251);
									columns.AddAttribute(252, "Template", new RenderFragment<object>(context => templateBuilder =>
									{
										// The template context is typed object; a context of any
										// other type falls back to a new SupplierReferenceDto,
										// whose default Id is then passed to OpenDialog.
										SupplierReferenceDto supplierReference = context as SupplierReferenceDto ?? new SupplierReferenceDto();
										templateBuilder.OpenComponent<MdButton>(253);
										templateBuilder.AddAttribute(254, "IconClass", "fa-regular fa-eye");
										// transactionsBySupplier is captured from the component
										// rendered near the bottom of the page, and clicks only
										// happen after rendering, so the reference is set by the
										// time this runs.
										templateBuilder.AddAttribute(255, "OnClick", EventCallback.Factory.Create(this, () => transactionsBySupplier.OpenDialog(supplierReference.Id)));
										templateBuilder.CloseComponent();
									}));
									columns.CloseComponent();
									columns.AddMarkupContent(256, "\n");
									columns.OpenComponent<GridColumn>(257);
									columns.AddAttribute(258, "Width", "25%");
									columns.AddAttribute(259, "ChildContent", new RenderFragment(commandColumns =>
									{
										commandColumns.OpenComponent<GridCommandColumns>(260);
										commandColumns.AddAttribute(261, "ChildContent", new RenderFragment(commands =>
										{
											commands.OpenComponent<GridCommandColumn>(262);
											// Save and Cancel commands are always present. Edit
											// and Delete are added only when the page is not
											// Disabled and Perms holds the matching EDIT or DELETE
											// key.
											commands.AddAttribute(263, "Type", CommandButtonType.Save);
											commands.AddAttribute(264, "ButtonOption", new CommandButtonOptions { IconCss = "fas fa-save colorBlue", CssClass = "e-flat" });
											commands.CloseComponent();
											commands.AddMarkupContent(265, "\n");
											commands.OpenComponent<GridCommandColumn>(266);
											commands.AddAttribute(267, "Type", CommandButtonType.Cancel);
											commands.AddAttribute(268, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-cancel-icon colorRed", CssClass = "e-flat" });
											commands.CloseComponent();
											if (!Disabled)
											{
												if (Perms.ContainsKey("EDIT"))
												{
													commands.OpenComponent<GridCommandColumn>(269);
													commands.AddAttribute(270, "Type", CommandButtonType.Edit);
													commands.AddAttribute(271, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit colorBlue", CssClass = "e-flat" });
													commands.CloseComponent();
												}
												if (Perms.ContainsKey("DELETE"))
												{
													commands.OpenComponent<GridCommandColumn>(272);
													commands.AddAttribute(273, "Type", CommandButtonType.Delete);
													commands.AddAttribute(274, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete colorRed", CssClass = "e-flat" });
													commands.CloseComponent();
												}
											}
										}));
										commandColumns.CloseComponent();
									}));
									columns.CloseComponent();
								}));
								gridBuilder.CloseComponent();
							}));
							// The captured SuppliersGrid lets base code call methods on this grid
							// after render.
							suppliersTab.AddComponentReferenceCapture(275, value => SuppliersGrid = (SfGrid<SupplierReferenceDto>)value);
							suppliersTab.CloseComponent();
							suppliersTab.CloseElement();
							suppliersTab.CloseElement();
							suppliersTab.AddMarkupContent(276, "\n");
							suppliersTab.OpenComponent<ScreenExplantionComp>(277);
							suppliersTab.AddAttribute(278, "Screenid", 38);
							suppliersTab.AddAttribute(279, "Customid", 359);
							suppliersTab.AddAttribute(280, "CallerId", ScreenExpCAllerID.Value);
							suppliersTab.AddAttribute(281, "GeneralTypeOfInformation", false);
							suppliersTab.CloseComponent();
						}));
						itemsBuilder.CloseComponent();
						itemsBuilder.AddMarkupContent(282, "\n");

						itemsBuilder.OpenComponent<TabItem>(283);
						itemsBuilder.AddAttribute(284, "HeaderTemplate", new RenderFragment(header =>
						{
							header.OpenElement(285, "b");
							header.OpenElement(286, "h4");
							header.AddContent(287, PDictionary["Stock"]);
							header.CloseElement();
							header.CloseElement();
						}));
						itemsBuilder.AddAttribute(288, "ContentTemplate", new RenderFragment(stockTab =>
						{
							stockTab.AddMarkupContent(289, "<br>\n");
							stockTab.OpenComponent<StockDetails>(290);
							stockTab.AddAttribute(291, "Perms", Perms);
							stockTab.AddAttribute(292, "ProductId", Id);
							stockTab.AddAttribute(293, "isMaster", false);
							stockTab.CloseComponent();
							stockTab.AddMarkupContent(294, "\n");
							stockTab.OpenComponent<ScreenExplantionComp>(295);
							stockTab.AddAttribute(296, "Screenid", 38);
							stockTab.AddAttribute(297, "Customid", 295);
							stockTab.AddAttribute(298, "CallerId", ScreenExpCAllerID.Value);
							stockTab.AddAttribute(299, "GeneralTypeOfInformation", false);
							stockTab.CloseComponent();
						}));
						itemsBuilder.CloseComponent();

						// The history tab exists only when Perms holds VIEW HISTORY, a key that
						// contains a space, unlike the other permission keys.
						if (Perms.ContainsKey("VIEW HISTORY"))
						{
							itemsBuilder.OpenComponent<TabItem>(300);
							itemsBuilder.AddAttribute(301, "HeaderTemplate", new RenderFragment(header =>
							{
								header.OpenElement(302, "b");
								header.OpenElement(303, "h4");
								header.AddContent(304, PDictionary["Product History"]);
								header.CloseElement();
								header.CloseElement();
							}));
							itemsBuilder.AddAttribute(305, "ContentTemplate", new RenderFragment(historyTab =>
							{
								historyTab.OpenElement(306, "div");
								historyTab.AddAttribute(307, "class", "m-2 p-2");
								historyTab.OpenComponent<ProductHistoryCompV2>(308);
								historyTab.AddAttribute(309, "ShowAsTab", true);
								historyTab.AddAttribute(310, "IsMaster", false);
								historyTab.AddAttribute(311, "ProductId", Id);
								historyTab.CloseComponent();
								historyTab.CloseElement();
							}));
							itemsBuilder.CloseComponent();
						}
					}));
					tabBuilder.CloseComponent();
				}));
				builder.CloseComponent();
				builder.CloseElement();

				builder.AddMarkupContent(312, "\n");
				builder.OpenElement(313, "div");
				builder.AddAttribute(314, "class", "row");
				builder.OpenElement(315, "div");
				builder.OpenElement(316, "b");
				builder.AddContent(317, PDictionary["Created By"]);
				builder.AddContent(318, ":");
				builder.CloseElement();
				builder.AddContent(319, " ");
				builder.AddContent(320, this.ProductDetails.CreatedByName);
				builder.CloseElement();
				builder.AddMarkupContent(321, "\n");
				builder.OpenElement(322, "div");
				builder.OpenElement(323, "b");
				builder.AddContent(324, PDictionary["Date Created"]);
				builder.AddContent(325, ":");
				builder.CloseElement();
				builder.AddContent(326, " ");
				// The custom format dd-MM-yyyy always prints a two-digit day, a two-digit month
				// and a four-digit year separated by dashes, regardless of the culture's usual
				// order.
				builder.AddContent(327, $"{this.ProductDetails.DateCreated:dd-MM-yyyy}");
				builder.CloseElement();
				builder.AddMarkupContent(328, "\n");
				builder.OpenElement(329, "div");
				builder.OpenElement(330, "b");
				builder.AddContent(331, PDictionary["Modified By"]);
				builder.AddContent(332, ":");
				builder.CloseElement();
				builder.AddContent(333, " ");
				builder.AddContent(334, this.ProductDetails.UpdatedByName);
				builder.CloseElement();
				builder.AddMarkupContent(335, "\n");
				builder.OpenElement(336, "div");
				builder.OpenElement(337, "b");
				builder.AddContent(338, PDictionary["Last Modified Date"]);
				builder.AddContent(339, ":");
				builder.CloseElement();
				builder.AddContent(340, " ");
				builder.AddContent(341, $"{this.ProductDetails.DateLastModified:dd-MM-yyyy}");
				builder.CloseElement();
				// Closes the footer row 313 and then div 0, ending the page body.
				builder.CloseElement();
				builder.CloseElement();

				// The dialogs below are rendered after the page body but still inside the null
				// check; three of them are captured into base fields so that base code can reach
				// them.
				builder.OpenComponent<SearchProductsByReference>(342);
				// OnSaveSupplier receives the bool raised by SaveSupplier, and SelectedReference
				// is two-way bound so the base class sees the chosen reference.
				builder.AddAttribute(343, "SaveSupplier", EventCallback.Factory.Create<bool>(this, OnSaveSupplier));
				builder.AddAttribute(344, "SelectedRef", SelectedReference);
				builder.AddAttribute(345, "SelectedRefChanged", EventCallback.Factory.Create<string>(this, value => SelectedReference = value));
				builder.AddComponentReferenceCapture(346, value => SearchModal = (SearchProductsByReference)value);
				builder.CloseComponent();

				builder.OpenComponent<DeleteConfirmModal>(347);
				// The confirmation result is delivered to OnRefDeleteConfirmatin, and the message
				// text is bound both ways through ProductRefDeleteMessage.
				builder.AddAttribute(348, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, OnRefDeleteConfirmatin));
				builder.AddAttribute(349, "ConfirmationMessage", ProductRefDeleteMessage);
				builder.AddAttribute(350, "ConfirmationMessageChanged", EventCallback.Factory.Create<string>(this, value => ProductRefDeleteMessage = value));
				builder.AddComponentReferenceCapture(351, value => ReferenceDeleteConfirmation = (DeleteConfirmModal)value);
				builder.CloseComponent();

				// Only the reference is kept; the eye button in the supplier grid calls OpenDialog
				// on it with the row's Id.
				builder.OpenComponent<ProductTransactionsBySupplier>(352);
				builder.AddComponentReferenceCapture(353, value => transactionsBySupplier = (ProductTransactionsBySupplier)value);
				builder.CloseComponent();

				builder.OpenComponent<SfDialog>(354);
				builder.AddAttribute(355, "IsModal", true);
				builder.AddAttribute(356, "ShowCloseIcon", true);
				builder.AddAttribute(357, "CloseOnEscape", true);
				builder.AddAttribute(358, "AllowDragging", true);
				builder.AddAttribute(359, "Width", "400px");
				// Visible is two-way bound, so closing the dialog with the icon or Escape writes
				// false back to ProductRefDialogOpen, and setting that field to true shows the
				// dialog.
				builder.AddAttribute(360, "Visible", ProductRefDialogOpen);
				builder.AddAttribute(361, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ProductRefDialogOpen = value));
				builder.AddAttribute(362, "ChildContent", new RenderFragment(dialogBuilder =>
				{
					dialogBuilder.OpenComponent<DialogTemplates>(363);
					dialogBuilder.AddAttribute(364, "Header", new RenderFragment(header =>
					{
						header.OpenElement(365, "h3");
						header.OpenElement(366, "b");
						header.AddContent(367, ProductRefDialogHeader);
						header.CloseElement();
						header.CloseElement();
					}));
					dialogBuilder.AddAttribute(368, "Content", new RenderFragment(content =>
					{
						content.OpenElement(369, "div");
						content.AddAttribute(370, "class", "row");
						content.OpenElement(371, "div");
						content.AddAttribute(372, "class", "col-sm-12");
						content.OpenElement(373, "h3");
						content.AddAttribute(374, "style", "color:red;");
						content.OpenElement(375, "b");
						// ProductRefRequiredFileds is shown as a red heading above the inputs, so
						// any text assigned to it appears there on the next render.
						content.AddContent(376, ProductRefRequiredFileds);
						content.CloseElement();
						content.CloseElement();
						content.CloseElement();
						content.CloseElement();

						content.OpenComponent<GridItem>(377);
						content.AddAttribute(378, "Name", PDictionary["Supplier"]);
						content.AddAttribute(379, "ChildContent", new RenderFragment(supplierBuilder =>
						{
							supplierBuilder.OpenComponent<SearchSuppliers>(380);
							// Choosing a supplier writes its name into
							// EditSupplierRef.SupplierName, while the id travels through the
							// separate two-way SupplierIdValue binding, so both fields of the
							// edited reference get filled.
							supplierBuilder.AddAttribute(381, "SupplierChosen", EventCallback.Factory.Create<SearchSuppliers.SupplierDTO>(this, supplier => EditSupplierRef.SupplierName = supplier.SupplierName));
							supplierBuilder.AddAttribute(382, "SupplierIdValue", EditSupplierRef.SupplierId);
							supplierBuilder.AddAttribute(383, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, value => EditSupplierRef.SupplierId = value));
							supplierBuilder.CloseComponent();
						}));
						content.CloseComponent();
						content.AddMarkupContent(384, "\n");
						content.OpenComponent<GridItem>(385);
						content.AddAttribute(386, "Name", PDictionary["Product Reference"]);
						content.AddAttribute(387, "ChildContent", new RenderFragment(referenceBuilder =>
						{
							referenceBuilder.OpenComponent<SfTextBox>(388);
							referenceBuilder.AddAttribute(389, "Placeholder", PDictionary["Product Reference"]);
							referenceBuilder.AddAttribute(390, "FloatLabelType", FloatLabelType.Never);
							referenceBuilder.AddAttribute(391, "Value", EditSupplierRef.ProductReference);
							referenceBuilder.AddAttribute(392, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EditSupplierRef.ProductReference = value));
							referenceBuilder.AddAttribute(393, "ValueExpression", (Expression<Func<string>>)(() => EditSupplierRef.ProductReference));
							referenceBuilder.CloseComponent();
						}));
						content.CloseComponent();
					}));
					dialogBuilder.CloseComponent();
					dialogBuilder.AddMarkupContent(394, "\n");
					dialogBuilder.OpenComponent<DialogButtons>(395);
					dialogBuilder.AddAttribute(396, "ChildContent", new RenderFragment(buttons =>
					{
						buttons.OpenComponent<DialogButton>(397);
						buttons.AddAttribute(398, "IsPrimary", true);
						buttons.AddAttribute(399, "Content", PDictionary["Save"]);
						// Save does not close the dialog by itself; it calls
						// ProductReferenceValidations, and the dialog stays open until
						// ProductRefDialogOpen becomes false.
						buttons.AddAttribute(400, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ProductReferenceValidations));
						buttons.CloseComponent();
					}));
					dialogBuilder.CloseComponent();
				}));
				builder.CloseComponent();
			}

			// The style element is emitted on every render, even before data loads, and it is not
			// scoped, so its rules apply to the whole document while this page is shown. That
			// includes the primary button colours, the grid cell colours and the e-custom and
			// e-custom2 icon classes used by the name inputs.
			builder.AddMarkupContent(401, @"<style>
	.FlexEnd{
		justify-content: flex-end;
		display: flex;
		align-items: center;
	}
	.FlexStart{
		justify-content: flex-start;
		display: flex;
		align-items: flex-start;
	}
	.col-Header {
		border: 1px solid #31D5FE;
		border-radius: 0.5rem;
		background-color: white;
		width: 180px;
		padding: 3px;
		color: #007FEB;
	}
	.variant-tag {
		padding: 0.3rem 0.4rem;
		text-align: center;
		border: 1px solid #db0d6e;
	}

	.e-custom.e-ddl.e-input-group.e-control-wrapper .e-ddl-icon::before {
		content: url('https://api.iconify.design/mdi/abjad-arabic.svg');
		background: url('https://api.iconify.design/mdi/abjad-arabic.svg') no-repeat center center;
        font-family: 'e-icons';
        font-size: 16px;
        opacity: 0.4;
    }
	.e-custom2.e-ddl.e-input-group.e-control-wrapper .e-ddl-icon::before {
		content: url('https://api.iconify.design/ri/english-input.svg');
		background: url('https://api.iconify.design/ri/english-input.svg') no-repeat center center;
        font-family: 'e-icons';
        font-size: 16px;
        opacity: 0.4;
    }
	.e-detailrow{
		background-color: #F5F6FA;
	}
	#UnitsGrid.e-grid .e-altrow, #UnitsGrid.e-grid .e-row {
		box-shadow: 2px 2px 5px rgba(0, 0, 0, 0.5) !important;
	}
	td.e-rowcell.e-templatecell {
		color: #d90a60 !important;
	}
	.e-unboundcelldiv>button {
		color: #d90a60 !important;
	}
	.e-btn.e-primary {
		background-color: #db0d6e !important;
        color: white !important;
        border: none !important;
	}
	.e-btn.e-primary:hover {
		background-color: #bf0b60 !important;
	}
	.e-btn.e-primary:focus {
		background-color: #bf0b60 !important;
        border-color: #db0d6e !important;
        color: #fff !important;
        outline: #6c757d 0 solid !important;
        box-shadow: 0 0 0 4px rgba(191,11,96,.5) !important;
	}
</style>");
		}
	}
}
