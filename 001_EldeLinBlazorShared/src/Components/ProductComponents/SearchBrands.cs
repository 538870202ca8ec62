/*
 * Renders a searchable brand picker as a Syncfusion combo box whose options are loaded on demand
 * from a brands search API through a custom data adaptor. A pick from the list goes through
 * valueChanged into BrandSelected, which stores the id, tells the parent through
 * SelectedBrandChanged and BrandChosen, and closes the popup. When a search finds nothing, the
 * popup shows an add button that calls NewBrand. NewBrand saves a brand named after the text last
 * typed into the filter and then selects it through the same BrandSelected path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Components.ProductComponents
{
    public class SearchBrands : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // OnInitialized sets this flag before the first render, so the combo normally appears;
            // if building the dictionary threw, nothing would render.
            if (!RenderComponent)
            {
                return;
            }

            builder.OpenComponent<SfComboBox<int?, BrandDto>>(0);
            builder.AddAttribute(1, "Enabled", IsEditing);
            builder.AddAttribute(2, "Placeholder", TranslateTxt("Search Brands By Name"));
            builder.AddAttribute(3, "AllowFiltering", true);
            builder.AddAttribute(4, "EnableVirtualization", true);
            builder.AddAttribute(5, "Value", SelectedBrand);
            // This only updates the local value; the parent is notified by the ValueChange event
            // handler below.
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => SelectedBrand = value));
            builder.AddAttribute(7, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => SelectedBrand));
            // The data manager, field mapping, events and templates are all child content of the
            // combo box, so they configure this one instance.
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(comboContent =>
            {
                comboContent.OpenComponent<SfDataManager>(9);
                comboContent.AddAttribute(10, "Adaptor", Adaptors.CustomAdaptor);
                comboContent.AddAttribute(11, "ChildContent", (RenderFragment)(managerContent =>
                {
                    managerContent.OpenComponent<CustomAdaptor<BrandDto>>(12);
                    managerContent.AddAttribute(13, "Url", "api/Brands/SearchBrands");
                    managerContent.CloseComponent();
                }));
                comboContent.CloseComponent();

                comboContent.OpenComponent<ComboBoxFieldSettings>(15);
                // BrandName is shown as the option text and Id is stored as the value, which makes
                // the int? value a brand id.
                comboContent.AddAttribute(16, "Text", "BrandName");
                comboContent.AddAttribute(17, "Value", "Id");
                comboContent.CloseComponent();

                comboContent.OpenComponent<ComboBoxEvents<int?, BrandDto>>(19);
                comboContent.AddAttribute(20, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int?, BrandDto>>(this, valueChanged));
                // The typed filter text is kept so NewBrand can use it as the name of a brand
                // created from the no-records template.
                comboContent.AddAttribute(21, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, (args) => { BrandName = args.Text; }));
                comboContent.CloseComponent();

                comboContent.OpenComponent<ComboBoxTemplates<BrandDto>>(23);
                comboContent.AddAttribute(24, "NoRecordsTemplate", (RenderFragment)(templateContent =>
                {
                    templateContent.OpenElement(25, "div");
                    templateContent.AddAttribute(26, "class", "d-flex justify-content-center align-items-center flex-column");
                    templateContent.OpenComponent<MdButton>(27);
                    templateContent.AddAttribute(28, "IconClass", "fa-solid fa-plus");
                    templateContent.AddAttribute(29, "OnClick", EventCallback.Factory.Create(this, NewBrand));
                    templateContent.AddAttribute(30, "ChildContent", (RenderFragment)(buttonContent =>
                    {
                        buttonContent.AddContent(31, TranslateTxt("Add New Brand"));
                    }));
                    templateContent.CloseComponent();
                    templateContent.CloseElement();
                }));
                comboContent.CloseComponent();
            }));
            // Replaces the placeholder instance created at construction with the rendered combo,
            // so HidePopupAsync acts on the visible control.
            builder.AddComponentReferenceCapture(32, value => BrandComboBox = (SfComboBox<int?, BrandDto>)value);
            builder.CloseComponent();
        }

        [Inject]
        public IMastersService BrandService { get; set; }

        [Inject]
        public LanguageHelper languageHelper { get; set; }

        [Parameter]
        public int? SelectedBrand { get; set; }

        [Parameter]
        public EventCallback<int?> SelectedBrandChanged { get; set; }

        [Parameter]
        public EventCallback<bool> IsEditingChanged { get; set; }

        [Parameter]
        public EventCallback<BrandDto> BrandChosen { get; set; }

        /// <summary>
        /// Defaults to true and is passed to the combo's Enabled setting, so the picker is editable
        /// unless the parent turns it off.
        /// </summary>
        [Parameter]
        public bool IsEditing { get; set; } = true;



        /// <summary>
        /// In left-to-right mode the English text is returned as is; in right-to-left mode it is
        /// looked up in BDictionary, and a key that is missing there yields null.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            if (!languageHelper.IsRTL)
            {
                return Txt;
            }

            return BDictionary.GetValueOrDefault(Txt);
        }
        public Dictionary<string, string> BDictionary { get; set; } = new Dictionary<string, string>();
        public bool RenderComponent { get; set; } = false;
        protected override void OnInitialized()
        {
            try
            {
                // Holds right-to-left versions of the two visible strings, keyed by the exact
                // English text passed to TranslateTxt.
                BDictionary = new Dictionary<string, string>() { { "Search Brands By Name", "البحث عن العلامات التجارية" }, { "Add New Brand", "علامة تجارية جديدة" } };
                RenderComponent = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }




        public SfComboBox<int?, BrandDto> BrandComboBox { get; set; } = new SfComboBox<int?, BrandDto>();

        public string BrandName { get; set; } = string.Empty;
        public async Task valueChanged(ChangeEventArgs<int?, BrandDto> e)
        {
            await BrandSelected(e.Value, e.ItemData);
        }
        /// <summary>
        /// The parent is told the new id first, and BrandChosen runs only when full brand data is
        /// present, so listeners on BrandChosen never receive null.
        /// </summary>
        public async Task BrandSelected(int? Id, BrandDto brand)
        {
            SelectedBrand = Id;
            await SelectedBrandChanged.InvokeAsync(SelectedBrand);
            if (brand != null)
            {
                await BrandChosen.InvokeAsync(brand);
            }

            StateHasChanged();
            // Closes the dropdown after a pick or after adding a brand, so the list does not stay
            // open over the form.
            await BrandComboBox.HidePopupAsync();
        }
        public async Task NewBrand()
        {
            // The filter text is used for both the brand name and the Arabic name, so with the
            // filter set to Acme both fields are saved as Acme.
            var brandDto = new BrandDto()
            {
                BrandName = BrandName,
                BrandArabicName = BrandName,

            };

            // The brand returned by the service supplies the id that is then selected.
            brandDto = await BrandService.AddBrand(brandDto);

            await BrandSelected(brandDto.Id, brandDto);
        }
    }
}
