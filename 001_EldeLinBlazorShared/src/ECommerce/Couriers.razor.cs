/*
 * Shows the courier list as an editable grid, with edit rights taken from the Perm component for
 * screen code "CUR" and header texts translated through a dictionary loaded at start-up. Perm
 * hands its permission dictionary into the grid content, where the ADD, DELETE and EDIT keys
 * switch grid editing on or off. The grid reads and saves couriers through the api/courier Web API
 * endpoint. Each row expands into an EComDeliveryLocations panel for that courier, which gets the
 * same permission flags.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ECommerce.Component;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.ECommerce
{
	/// <summary>
	/// The whole page is built in BuildRenderTree, placed inside ECommerceLayout and reached at
	/// /couriers.
	/// </summary>
	[Layout(typeof(ECommerceLayout))]
	[Route("/couriers")]
	public class Couriers : ComponentBase
    {
        [Inject]
        public Services.Contracts.IDictionaryService dictionaryService { get; set; }
        /// <summary>
        /// Starts as an empty dictionary so Translate has something to read during the first
        /// render, which Blazor runs before the awaited load in OnInitializedAsync finishes.
        /// </summary>
        public Dictionary<string, string> LangDictionary { get; set; } = new Dictionary<string, string>();
        protected override async Task OnInitializedAsync()
        {
            // Fetches the dictionary with a fixed id and replaces the whole LangDictionary with
            // it, which triggers a second render with the loaded texts.
            LangDictionary = await dictionaryService.GetDictionary(3388);
        }
        /// <summary>
        /// Uses the given text as the lookup key in LangDictionary through
        /// DictionaryExtension.GetValueOrDefault; a key that is not present gets whatever that
        /// helper returns for a miss.
        /// </summary>
        public string Translate(string text)
        {
            return EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(LangDictionary, text);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Perm renders ChildContent with a permission dictionary; below only the presence of a
            // key is checked and its value is never read.
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", "CUR");
            builder.AddAttribute(2, "ChildContent", new RenderFragment<Dictionary<string, string>>(perms => builder2 =>
            {
                builder2.OpenComponent<PageTemplate>(3);
                builder2.AddAttribute(4, "TopLeft", new RenderFragment(builder3 =>
                {
                    builder3.OpenComponent<Title>(5);
                    builder3.AddAttribute(6, "ChildContent", new RenderFragment(builder4 =>
                    {
                        builder4.AddContent(7, Translate("Couriers"));
                    }));
                    builder3.CloseComponent();
                }));
                builder2.AddAttribute(8, "ChildContent", new RenderFragment(builder3 =>
                {
                    // The "Add" toolbar button is always listed, but adding works only when
                    // AllowAdding below is true.
                    builder3.OpenComponent<SfGrid<CourierView>>(9);
                    builder3.AddAttribute(10, "Toolbar", new List<string> { "Add" });
                    builder3.AddAttribute(11, "ChildContent", new RenderFragment(builder4 =>
                    {
                        builder4.OpenComponent<GridEditSettings>(12);
                        // Each edit action is on only when its key is present; for example, perms
                        // holding only "EDIT" allow editing rows but neither adding nor deleting
                        // them.
                        builder4.AddAttribute(13, "AllowAdding", perms.ContainsKey("ADD"));
                        builder4.AddAttribute(14, "AllowDeleting", perms.ContainsKey("DELETE"));
                        builder4.AddAttribute(15, "AllowEditing", perms.ContainsKey("EDIT"));
                        builder4.CloseComponent();

                        // With WebApiAdaptor and Offline false, the grid sends each read and each
                        // add, edit or delete to api/courier on the server instead of loading all
                        // data once and working locally.
                        builder4.OpenComponent<SfDataManager>(17);
                        builder4.AddAttribute(18, "Offline", false);
                        builder4.AddAttribute(19, "Adaptor", Adaptors.WebApiAdaptor);
                        builder4.AddAttribute(20, "Url", "api/courier");
                        builder4.CloseComponent();

                        builder4.OpenComponent<GridColumns>(22);
                        builder4.AddAttribute(23, "ChildContent", new RenderFragment(builder5 =>
                        {
                            builder5.OpenComponent<GridColumn>(24);
                            // The hidden Id column is the primary key, which the grid needs to
                            // match an edited or deleted row to its server record.
                            builder5.AddAttribute(25, "Field", "Id");
                            builder5.AddAttribute(26, "IsPrimaryKey", true);
                            builder5.AddAttribute(27, "Visible", false);
                            builder5.CloseComponent();

                            builder5.OpenComponent<GridColumn>(29);
                            builder5.AddAttribute(30, "Field", "CourierName");
                            builder5.AddAttribute(31, "HeaderText", Translate("Name"));
                            builder5.CloseComponent();

                            // This column has no Field and holds only the per-row Edit, Delete,
                            // Save and Cancel buttons, right-aligned.
                            builder5.OpenComponent<GridColumn>(33);
                            builder5.AddAttribute(34, "TextAlign", TextAlign.Right);
                            builder5.AddAttribute(35, "ChildContent", new RenderFragment(builder6 =>
                            {
                                builder6.OpenComponent<GridCommandColumns>(36);
                                builder6.AddAttribute(37, "ChildContent", new RenderFragment(builder7 =>
                                {
                                    builder7.OpenComponent<GridCommandColumn>(38);
                                    builder7.AddAttribute(39, "Type", CommandButtonType.Edit);
                                    builder7.AddAttribute(40, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit", CssClass = "e-flat" });
                                    builder7.CloseComponent();

                                    builder7.OpenComponent<GridCommandColumn>(42);
                                    builder7.AddAttribute(43, "Type", CommandButtonType.Delete);
                                    builder7.AddAttribute(44, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat" });
                                    builder7.CloseComponent();

                                    builder7.OpenComponent<GridCommandColumn>(46);
                                    builder7.AddAttribute(47, "Type", CommandButtonType.Save);
                                    builder7.AddAttribute(48, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-save", CssClass = "e-flat" });
                                    builder7.CloseComponent();

                                    builder7.OpenComponent<GridCommandColumn>(50);
                                    builder7.AddAttribute(51, "Type", CommandButtonType.Cancel);
                                    builder7.AddAttribute(52, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-cancel-icon", CssClass = "e-flat" });
                                    builder7.CloseComponent();
                                }));
                                builder6.CloseComponent();
                            }));
                            builder5.CloseComponent();
                        }));
                        builder4.CloseComponent();

                        builder4.OpenComponent<GridTemplates>(54);
                        // Runs for each expanded row with that row's data as context, cast to
                        // CourierView; the child gets the same permission keys, with EDIT passed
                        // as AllowUpdating, plus the courier's Countries and Id.
                        builder4.AddAttribute(55, "DetailTemplate", new RenderFragment<object>(context => builder5 =>
                        {
                            var courier = context as CourierView;
                            builder5.OpenComponent<EComDeliveryLocations>(56);
                            builder5.AddAttribute(57, "AllowAdding", perms.ContainsKey("ADD"));
                            builder5.AddAttribute(58, "AllowDeleting", perms.ContainsKey("DELETE"));
                            builder5.AddAttribute(59, "AllowUpdating", perms.ContainsKey("EDIT"));
                            builder5.AddAttribute(60, "EComCountries", courier.Countries);
                            builder5.AddAttribute(61, "CourierId", courier.Id);
                            builder5.CloseComponent();
                        }));
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
