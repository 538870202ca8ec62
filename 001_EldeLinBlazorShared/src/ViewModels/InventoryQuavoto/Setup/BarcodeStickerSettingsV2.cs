/*
 * Acts both as the data shape of a location's barcode sticker layout and as a client for the
 * sticker settings endpoints. Each method passes a relative URL to HttpClientHelper, adds a body
 * for writes, and returns what the helper yields. Nothing is cached or validated here. The
 * field-order calls take the setting's Id, so a location's setting has to be read first to learn
 * that Id. GetFullZpl needs both a setting and the field values, and it returns ZPL text built
 * from them.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup
{
    /// <summary>
    /// The barcode sticker layout of a location. The sticker settings screen also injects it to
    /// read and store the layout and its field order through api/BarcodeStickerSettings.
    /// </summary>
    public class BarcodeStickerSettingsV2
    {
        /// <summary>
        /// Only the injecting constructor sets this. Instances built with the parameterless
        /// constructor leave it null, so any API call made on them fails.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;

        /// <summary>
        /// Use this constructor when the class serves only as data; the helper stays null.
        /// </summary>
        public BarcodeStickerSettingsV2()
        {
        }

        /// <summary>
        /// Constructor for the service role; the helper it receives sends every request below.
        /// </summary>
        public BarcodeStickerSettingsV2(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// Heights, widths and margins are nullable decimals, so each may be left unset.
        /// </summary>
        public decimal? BarcodeHeight { get; set; }
        public string BarcodeType { get; set; }
        public decimal? BarcodeWidth { get; set; }
        public decimal? BusinessNameHeight { get; set; }
        public decimal? BusinessNameWidth { get; set; }
        public decimal? DateHeight { get; set; }
        public decimal? DateWidth { get; set; }
        public decimal? HeightOfSticker { get; set; }
        /// <summary>
        /// UpdateBarcodeStickerSetting builds its URL from this Id, and GetStickerFieldsOrder
        /// expects the same value as its SettingId.
        /// </summary>
        public int Id { get; set; }
        public decimal? LeftMargin { get; set; }
        /// <summary>
        /// PrinterDensity is a nullable byte, so it holds 0 to 255 or nothing.
        /// </summary>
        public byte? PrinterDensity { get; set; }
        public decimal? ProductNameHeight { get; set; }
        public decimal? ProductNameWidth { get; set; }
        public decimal? ProductPriceHeight { get; set; }
        public decimal? ProductPriceWidth { get; set; }
        public decimal? RowsDistance { get; set; }
        /// <summary>
        /// ShowBarcodeText and ShowBarcodeTextAbove are strings, not booleans, and their values are
        /// passed through unchanged.
        /// </summary>
        public string ShowBarcodeText { get; set; }
        public string ShowBarcodeTextAbove { get; set; }
        public decimal? SkuHeight { get; set; }
        public decimal? SkuWidth { get; set; }
        public decimal? SupplierCodeHeight { get; set; }
        public decimal? SupplierCodeWidth { get; set; }
        public decimal? TopMargin { get; set; }
        public decimal? WidthOfSticker { get; set; }

        /// <summary>
        /// Reads the setting of one location, with the location id placed in the path.
        /// </summary>
        public async Task<BarcodeStickerSettingsV2> GetBarcodeStickerSettings(short LocationId)
        {
            return await httpClientHelper.Get<BarcodeStickerSettingsV2>($"api/BarcodeStickerSettings/Location/{LocationId}", true);
        }

        /// <summary>
        /// Sends the whole setting to a URL keyed by setting.Id, so Id must belong to the row being
        /// changed.
        /// </summary>
        public async Task<BarcodeStickerSettingsV2> UpdateBarcodeStickerSetting(BarcodeStickerSettingsV2 setting)
        {
            return await httpClientHelper.Update<BarcodeStickerSettingsV2>($"api/BarcodeStickerSettings/{setting.Id}", setting, true);
        }

        /// <summary>
        /// Lists the fields a sticker can show; no setting is needed for this call.
        /// </summary>
        public async Task<IEnumerable<BarcodeStickerFieldView>> GetStickerFields()
        {
            return await httpClientHelper.Get<IEnumerable<BarcodeStickerFieldView>>("api/BarcodeStickerSettings/Fields", true);
        }

        /// <summary>
        /// Reads the field order of one setting, passing SettingId as a query value.
        /// </summary>
        public async Task<IEnumerable<BarcodeStickerFieldsOrderView>> GetStickerFieldsOrder(int SettingId)
        {
            return await httpClientHelper.Get<IEnumerable<BarcodeStickerFieldsOrderView>>($"api/BarcodeStickerSettings/FieldsOrder?BacodeStickerSettingId={SettingId}", true);
        }

        /// <summary>
        /// Adds one field-order row and returns whatever the helper gives back for it.
        /// </summary>
        public async Task<BarcodeStickerFieldsOrderView> NewStickerFieldsOrder(BarcodeStickerFieldsOrderView fieldOrder)
        {
            return await httpClientHelper.Add<BarcodeStickerFieldsOrderView>("api/BarcodeStickerSettings/FieldsOrder", fieldOrder, true);
        }

        /// <summary>
        /// Removes a field-order row by its id, which is a short here.
        /// </summary>
        public async Task RemoveStickerFieldsOrder(short Id)
        {
            await httpClientHelper.Delete($"api/BarcodeStickerSettings/FieldsOrder/{Id}", true);
        }

        /// <summary>
        /// The server swaps the ordinals of the two rows of the setting.
        /// </summary>
        public async Task SwitchStickerFieldsOrder(FieldOrderSwitchView switchView)
        {
            // Update is called with object as its result type, and the result is discarded.
            await httpClientHelper.Update<object, FieldOrderSwitchView>("api/BarcodeStickerSettings/FieldsOrder/Switch", switchView, true);
        }

        /// <summary>
        /// The ZPL of a sticker laid out by the setting and filled with the given fields.
        /// </summary>
        public async Task<string> GetFullZpl(BarcodeFields fields, BarcodeStickerSettingsV2 setting)
        {
            // The body is an anonymous object holding Fields and Setting, so both go in one
            // request. The ZPL comes back as the string result.
            return await httpClientHelper.Add<string, object>("api/BarcodeStickerSettings/FullZpl", new { Fields = fields, Setting = setting }, true);
        }
    }
}
