/*
 * Backs a Syncfusion combo box for choosing a service, with the service id as a two-way bound
 * parameter and an Enabled switch. After each change, the full Service record is looked up among
 * the items the box has loaded and handed to ServiceChosen.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels;
using System;
using System.Threading.Tasks;
using Syncfusion.Blazor.Data;
using System.Collections.Generic;
using System.Linq;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.AccountingPages
{
	public partial class SearchServices : ComponentBase
    {
        public SfComboBox<int?, Service> ComboBox { get; set; }

        [Parameter]
        public bool Enabled { get; set; }= true;

        [Parameter]
        public int? ServiceIdValue { get; set; }

        [Parameter]
        public EventCallback<int?> ServiceIdValueChanged { get; set; }

        [Parameter]
        public EventCallback<Service> ServiceChosen { get; set; }

        [Inject]
        public LanguageHelper _languageHelper { get; set; }

        public async Task valueChanged(int? value)
        {
            ServiceIdValue = value;
            await ServiceIdValueChanged.InvokeAsync(ServiceIdValue);


            // The search covers only items already loaded into the combo box.
            var LatestService =  (await ComboBox.GetItemsAsync()).FirstOrDefault(S => S.Id == value); 

            // An id with no matching loaded item leaves ServiceChosen unraised, so no null is sent
            // the way the account search does.
            if (LatestService  !=null)
                await ServiceChosen.InvokeAsync(LatestService);
        }

        /// <summary>
        /// Data requests select only ServiceName, take at most 20 items and ask for a total count.
        /// </summary>
        public Query Query = new Query().Select(new List<string>() { "ServiceName" }).Take(20).RequiresCount();

    }
}
