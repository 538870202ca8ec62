/*
 * Renders a Syncfusion dropdown of the locations the user may access, with an extra first entry
 * for all locations. On every parameter set, it reloads the list, puts the all-locations entry at
 * the top with LocationId 0 and an Arabic or English label, and turns a null LocationId into 0.
 * The dropdown's two-way binding writes picks back into LocationId. Its ValueChange event sets
 * IsChangesHappend and raises LocationIdChanged to the parent. LocationTemplate draws both the
 * list items and the selected value.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
    public class LocationSelector : ComponentBase
    {

        
        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject]
        private LanguageHelper languageHelper { get; set; }
        public List<UserLocationAccessView> UserLocations { get; set; } = new List<UserLocationAccessView>();
        public bool IsChangesHappend { get; set; } = false;
        private short? _value;

        /// <summary>
        /// The getter never returns null, because an unset value reads as 0. The setter ignores
        /// assignments of the current value.
        /// </summary>
        [Parameter]
        public short? LocationId 
        {
            get
            {
                return _value ?? 0;
            }
            set
            {
                if (_value == value)
                {
                    return;
                }
                _value = value;
            }
        }

        [Parameter]
        public EventCallback<short?> LocationIdChanged { get; set; }
        [Parameter]
        public EventCallback<short?> Locationrefresh { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDropDownList<short?, UserLocationAccessView>>(0);
            builder.AddAttribute(1, "DataSource", UserLocations);
            builder.AddAttribute(2, "Value", LocationId);
            builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<short?>(this, (short? value) => LocationId = value));
            builder.AddAttribute(4, "ValueExpression", (Expression<Func<short?>>)(() => LocationId));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListEvents<short?, UserLocationAccessView>>(6);
                content.AddAttribute(7, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<short?, UserLocationAccessView>>(this, ChangesInLocation));
                content.CloseComponent();

                content.OpenComponent<DropDownListFieldSettings>(8);
                // Items are shown by LocationName and keyed by LocationId, so the inserted entry
                // with LocationId 0 is the all-locations choice.
                content.AddAttribute(9, "Text", "LocationName");
                content.AddAttribute(10, "Value", "LocationId");
                content.CloseComponent();

                content.OpenComponent<DropDownListTemplates<UserLocationAccessView>>(11);
                content.AddAttribute(12, "ItemTemplate", new RenderFragment<UserLocationAccessView>(LocationTemplate));
                content.AddAttribute(13, "ValueTemplate", new RenderFragment<UserLocationAccessView>(LocationTemplate));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private RenderFragment LocationTemplate(UserLocationAccessView location) => template =>
        {
            template.OpenElement(0, "span");
            template.AddAttribute(1, "class", "d-flex align-items-center h-100");
            template.AddAttribute(2, "style", "padding: 0 1rem;");
            // Items with Id 0 show only their name. Others show code and name joined by " - ", so
            // code "W1" and name "Main" render as "W1 - Main".
            if (location.Id == 0)
            {
                template.AddContent(3, location.LocationName);
            }
            else
            {
                template.AddContent(4, location.LocationCode + " - " + location.LocationName);
            }
            template.CloseElement();
        };

        protected override async Task OnParametersSetAsync()
        {
            // The list is replaced before the insert below, so repeated parameter sets leave a
            // single all-locations entry instead of stacking new ones.
            UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
            // The language code is compared in lower case, so "AR" also gives the Arabic label.
            UserLocations.Insert(0, new UserLocationAccessView() { LocationId = 0, LocationName = languageHelper.LangCode.ToLower() == "ar" ? "كل المواقع" : "All Location" });
            // Because the getter already maps null to 0, this stores the current value with null
            // turned into 0.
            LocationId = LocationId ?? 0;
        }


        /// <summary>
        /// A cleared selection is reported to the parent as 0, the same value as all locations.
        /// </summary>
        public async Task ChangesInLocation(ChangeEventArgs<short?, UserLocationAccessView> args)
        {
            IsChangesHappend = true;
           await LocationIdChanged.InvokeAsync(args.Value ?? 0);
        }
    }
}
