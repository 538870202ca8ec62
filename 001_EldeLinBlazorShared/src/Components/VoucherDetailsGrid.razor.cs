/*
 * Prepares what the voucher details grid displays: a text dictionary, the active company's
 * settings and the voucher detail rows. During initialization it uses the dictionary passed by the
 * parent, or loads one from the dictionary service when none is passed. It then fetches the
 * company settings, and only after that sets RenderGrid. Anything checking that flag therefore
 * sees false until both lookups finish.
 */
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Options;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Components
{
	public partial class VoucherDetailsGrid : ComponentBase
	{
		[Inject]
		public IDictionaryService dictionaryService { get; set; }
		[Inject]
		public LanguageHelper languageHelper { get; set; }
		[Inject]
		public SharedAuthService authService { get; set; }
		[Parameter]
		public Dictionary<string, string> LDictionary
		{ get; set; }
		/// <summary>
		/// The working dictionary the component reads from; it starts empty and is replaced during
		/// initialization.
		/// </summary>
		private Dictionary<string, string> lDictionary { get; set; } = new Dictionary<string, string>();
		[Parameter]
		public IEnumerable<VoucherDetail> VoucherDetails { get; set; }= new List<VoucherDetail>();
		[Parameter]
		public bool ShowCostCenters { get; set; } = true;
		/// <summary>
		/// The default instance keeps this property non-null until the service result replaces it.
		/// </summary>
		public ComanySettings comanySettings { get; set; } = new ComanySettings();
		public decimal CreditSum { get; set; } = 0;
		public decimal DebitSum { get; set; } = 0;
        public bool RenderGrid { get; set; } = false;

        protected override async Task OnInitializedAsync()
		{
            // A null parameter means the parent supplied no dictionary, so one is fetched by the
            // fixed id 222.
            if (LDictionary == null)
            {
                lDictionary = await dictionaryService.GetDictionary(222);
            }
            else
                lDictionary = LDictionary;

            comanySettings = await authService.GetActiveCompanySettings();
            RenderGrid = true;
        }
	}
}
