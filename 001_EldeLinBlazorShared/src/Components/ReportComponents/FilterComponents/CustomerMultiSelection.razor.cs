/*
 * Offers a searchable, virtualized multi-select of customers fetched from a server endpoint, and
 * reports the chosen customer ids, and optionally their names, to the host page. The data manager
 * passes requests, shaped by the shared Query, to the custom adaptor configured with the endpoint
 * URL. Customers is the dropdown's bound value and is also edited in place by the select and
 * remove handlers. Those handlers raise CustomersChanged and, when a display list is present,
 * CustomersDisplayChanged. Clearing replaces both lists with new empty ones and notifies the host
 * of each.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using System.Linq;
using static EldeLin.Blazor.Shared.Inventory_Pages.SearchCustomers;

namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents
{
    public class CustomerMultiSelection : ComponentBase
    {

        /// <summary>
        /// Projects each request to the CustomerName and CustomerCode columns, asks for at most 20
        /// rows and requests the total count along with them.
        /// </summary>
        public Query Query = new Query()
            .Select(new List<string>() { "CustomerName", "CustomerCode" })
            .Take(20)
            .RequiresCount();

        public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>
        {
           {"Select a Client","اختر العميل" }
        };

        /// <summary>
        /// No default instance: null means the host does not track names, and the handlers skip
        /// that step.
        /// </summary>
        [Parameter] public List<string> CustomersDisplay { get; set; }
        [Parameter] public EventCallback<List<string>> CustomersDisplayChanged { get; set; }

        #region Customer

        /// <summary>
        /// Also without a default; if the host passes null, Add or Remove throws inside the
        /// handler's try, the exception is discarded and no callback is raised.
        /// </summary>
        [Parameter] public List<int> Customers { get; set; }
        [Parameter] public EventCallback<List<int>> CustomersChanged { get; set; }

        public async Task HandleRemoveSelect(RemoveEventArgs<CustomerDTO> args)
        {
            try
            {
                // The id list is updated and announced before the name list, so the host always
                // sees the id change first.
                Customers.Remove(args.ItemData.Id);
                await CustomersChanged.InvokeAsync(Customers);
                if(CustomersDisplay != null)
                {
                    CustomersDisplay.Remove(args.ItemData.CustomerName);
                    await CustomersDisplayChanged.InvokeAsync(CustomersDisplay);
                }
            }
            catch (Exception   ) { }


        }

        public async Task HandleSelect(SelectEventArgs<CustomerDTO> args)
        {
            try
            {
                Customers.Add(args.ItemData.Id);
                await CustomersChanged.InvokeAsync(Customers);
                if(CustomersDisplay != null)
                {
                    // Example: selecting customer Id 42 appends 42 to Customers and then its
                    // CustomerName to CustomersDisplay, each followed by its own callback.
                    CustomersDisplay.Add(args.ItemData.CustomerName);
                    await CustomersDisplayChanged.InvokeAsync(CustomersDisplay);
                }
            }
            catch (Exception ) { }
        }



        #endregion

        [Inject] private LanguageHelper languageHelper { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfMultiSelect<List<int>, CustomerDTO>>(0);
            builder.AddAttribute(1, "Placeholder", Translate("Select a Client"));
            // Passing the shared Query makes every fetch use the same projection and 20-row limit.
            builder.AddAttribute(2, "Query", Query);
            builder.AddAttribute(3, "AllowFiltering", true);
            builder.AddAttribute(4, "EnableVirtualization", true);
            builder.AddAttribute(5, "Value", Customers);
            // Assigns the dropdown's value list to Customers without raising CustomersChanged;
            // only the select, remove and clear handlers notify the host.
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<List<int>>(this, value => { Customers = value; }));
            builder.AddAttribute(7, "ValueExpression", (Expression<Func<List<int>>>)(() => Customers));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<SfDataManager>(9);
                childBuilder.AddAttribute(10, "Adaptor", Adaptors.CustomAdaptor);
                childBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(adaptorBuilder =>
                {
                    adaptorBuilder.OpenComponent<CustomAdaptor<CustomerDTO>>(12);
                    adaptorBuilder.AddAttribute(13, "Url", "api/Helper/GetCustomersList?IsActive=true&");
                    adaptorBuilder.CloseComponent();
                }));
                childBuilder.CloseComponent();
                childBuilder.OpenComponent<MultiSelectFieldSettings>(15);
                childBuilder.AddAttribute(16, "Text", "CustomerName");
                childBuilder.AddAttribute(17, "Value", "Id");
                childBuilder.CloseComponent();
                childBuilder.OpenComponent<MultiSelectEvents<List<int>, CustomerDTO>>(19);
                childBuilder.AddAttribute(20, "OnValueRemove", EventCallback.Factory.Create<RemoveEventArgs<CustomerDTO>>(this, HandleRemoveSelect));
                childBuilder.AddAttribute(21, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<CustomerDTO>>(this, HandleSelect));
                childBuilder.AddAttribute(22, "Cleared", EventCallback.Factory.Create<MouseEventArgs>(this, Cleared));
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private string Translate(string key)
        {
            // Any language other than ar, in any letter case, gets the English key back.
            if (languageHelper.LangCode.ToLower() == "ar")
            {
                return Lang.GetValueOrDefault(key);
            }
            else
            {
                return key;
            }
        }

        private async Task Cleared()
        {
            // Both lists are replaced rather than emptied, and CustomersDisplay becomes non-null
            // even if the host passed null.
            Customers = new List<int>();
            CustomersDisplay = new List<string>();
            await CustomersChanged.InvokeAsync(Customers);
            await CustomersDisplayChanged.InvokeAsync(CustomersDisplay);
        }
    }
}
