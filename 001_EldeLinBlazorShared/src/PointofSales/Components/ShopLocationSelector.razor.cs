/*
 * Backs a Syncfusion combo box that picks a shop location by short id, using the same
 * select-then-lookup flow as the user search. valueChanged updates the bound id and notifies the
 * parent. It then matches the id against the combo box's loaded items and raises
 * OnLocationSelected, plus LocationChosen on a match. A language helper picks the placeholder text
 * by layout direction.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    public partial class ShopLocationSelector
{

        /// <summary>
        /// Must be assigned before valueChanged runs, because GetItemsAsync is called on it without
        /// a null check.
        /// </summary>
        public SfComboBox<short?, LocationsView> ComboBox { get; set; }
        [Inject]
        public LanguageHelper languageHelper { get; set; }
        #region default data

        [Parameter]
		public short? LocationIdValue { get; set; } = null;

        [Parameter]
        public EventCallback<short?> LocationIdValueChanged { get; set; }


        [Parameter]
        public EventCallback<bool> IsEditingChanged { get; set; }

		[Parameter]
		public EventCallback<bool> OnLocationSelected { get; set; }
		[Parameter]
		public EventCallback<LocationsView> LocationChosen { get; set; }

		#endregion
        #region query
        /// <summary>
        /// Each request selects only LocationName, returns at most 20 rows and asks for a total
        /// count.
        /// </summary>
        public Syncfusion.Blazor.Data.Query Query = new Syncfusion.Blazor.Data.Query()
           .Select(new List<string> { "LocationName" })
            .Take(20)
            .RequiresCount();
        #endregion
        #region parameters      


        [Parameter]
        public bool IsEditing { get; set; } = true;
        [Parameter]
        public string Placeholder { get; set; } = string.Empty;
        #endregion
        #region public

        /// <summary>
        /// Recomputed on every read, so the text follows IsRTL if the language changes at runtime.
        /// </summary>
        public string DefaultPlaceholder
        {
            get
            {
                if (languageHelper.IsRTL)
                {
                    return "اختر المواقع";
                }
                else
                {
                    return "Select a Locations";
                }
            }
        }
        #endregion
        public async Task valueChanged(short? value)
        {

            LocationIdValue = value;
        // The parent gets the new id before the lookup, even when no loaded item matches it.
        await LocationIdValueChanged.InvokeAsync(LocationIdValue);

        var items = await ComboBox.GetItemsAsync();

        var Location = items.FirstOrDefault(S => S.Id == value);
        if (Location != null)
        {
            await OnLocationSelected.InvokeAsync(true);
            await LocationChosen.InvokeAsync(Location);
        }
        else
        {
            // A cleared or unmatched value only reports false; LocationChosen is not raised.
            await OnLocationSelected.InvokeAsync(false);
        }

        
        }
	}
}
