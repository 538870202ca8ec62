/*
 * Holds injected services, a flag set and a unit-category drop-down reference that form part of
 * the product-creation dialog's state, alongside the class's other partial files.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http.Json;
using Blazored.LocalStorage;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    [Authorize]
    public partial class CreateProductDialog
    {
        /// <summary>
        /// A single "Maxlength" entry of 21; as an instance field, each dialog instance gets its
        /// own dictionary.
        /// </summary>
        public Dictionary<string, object> Max20Chars = new()
        {
            {"Maxlength",21}
        };

        /// <summary>
        /// Filled by Blazor dependency injection because of [Inject], so it is still unset inside
        /// the constructor.
        /// </summary>
        [Inject]
        public IDictionaryService Dictionary { get; set; }

        [Inject] public LanguageHelper _languageHelper { get; set; }
        public bool AddProductRef { get; set; } = false;

        /// <summary>
        /// No initializer, so it starts false like the explicitly defaulted flags around it.
        /// </summary>
        public bool HasPricegroup { get; set; }

        /// <summary>
        /// The selected value is a byte, and the items are UnitCategoryDto; the property stays null
        /// until something assigns it.
        /// </summary>
        public SfDropDownList<byte, UnitCategoryDto> UnitOfMeasureCategory { get; set; }

        public bool ShowVariantEditDialog { get; set; } = false;

    }
}
