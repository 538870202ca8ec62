#pragma warning disable 1591

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using Microsoft.AspNetCore.Components;
    using System.Net.Http.Json;
    using System.Text.Json;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Routing;
    using EldeLin.Blazor.Shared.Services;
    using NPOI.SS.Formula.Functions;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Configuration;
    using System.IO;
    using PSC.Blazor.Components.BrowserDetect;
    using Syncfusion.Blazor.Navigations;
    using Blazored.Toast;
    using Syncfusion.Blazor.Charts;
    using ISO3166;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.AspNetCore.Components.Forms.Mapping;
    using Neodynamic.Blazor.JSPrintManager;
    using Toolbelt.Blazor.HttpClientInterceptor;
    using System.Web;
    using Microsoft.AspNetCore.SignalR.Client;
    using ApexCharts;
    using Syncfusion.Blazor;
    using Syncfusion.Blazor.Calendars;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor.Spinner;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Data;

    public partial class DocumentsListAssets : EldeLin.Blazor.Shared.Inventory_Pages.Transactions.DocumentListAssetsBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.TransactionHeadersParent>(0);
            __builder.AddAttribute(1, "ScreenCode", ScreenCode);
            __builder.AddAttribute(2, "BaseRoute", BaseRoute);
            __builder.AddAttribute(3, "DocumentTypeId", DocumentTypeId);
            __builder.AddAttribute(4, "Query", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Data.Query>(this, 
              Filter
            ));
            __builder.AddAttribute(5, "CallerId", CallerId);
            __builder.AddAttribute(6, "GridDiv", (Microsoft.AspNetCore.Components.RenderFragment<System.Collections.Generic.Dictionary<string, string>>)((Perms) => (__builder2) => {
                if (POHeaders != null)
                {
                    __Blazor.EldeLin.Blazor.Shared.Inventory_Pages.Transactions.DocumentsListAssets.TypeInference.CreateSfGrid_0<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.AssetsDocumentHeaderView>(__builder2, 7, 8, 
                        GetGridId() ?? ""
                    , 9, 
                        POHeaders
                    , 10, 
                        true
                    , 11, 
                        true
                    , 12, 
                        true
                    , 13, 
                        "800"
                    , 14, 
                        40
                    , 15, 
                        true
                    , 16, 
                        true
                    , 17, 
                        true
                    , 18, (__builder3) => {
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridEditSettings>(19);
                        __builder3.AddAttribute(20, "AllowEditing", false);
                        __builder3.AddAttribute(21, "AllowDeleting", true);
                        __builder3.AddAttribute(22, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridFilterSettings>(23);
                            __builder4.AddAttribute(24, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(25, "\n                 ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.AssetsDocumentHeaderView>>(26);
                        __builder3.AddAttribute(27, "OnRecordDoubleClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.AssetsDocumentHeaderView>>(this, 
                            (Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.AssetsDocumentHeaderView> args) => { RowDoubleClick(args.RowData.Id, args.RowData.ReferenceNumber); }
                        ));
                        __builder3.AddAttribute(28, "CommandClicked", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.CommandClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.AssetsDocumentHeaderView>>(this, 
                            OnCommandClicked
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(29, "\n\n\n                 ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(30);
                        __builder3.AddAttribute(31, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(32);
                            __builder4.AddAttribute(33, "Field", "ReferenceNumber");
                            __builder4.AddAttribute(34, "HeaderText", 
                                             StockDictionary["Reference Number"]
                            );
                            __builder4.CloseComponent();
                 if (DocumentTypeId == 4)
                {
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(35);
                            __builder4.AddAttribute(36, "Field", "SourceParty");
                            __builder4.AddAttribute(37, "HeaderText", 
                                         StockDictionary["Source"]
                            );
                            __builder4.CloseComponent();
                }
                else if (DocumentTypeId == 21)
                {
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(38);
                            __builder4.AddAttribute(39, "Field", "SupplierName");
                            __builder4.AddAttribute(40, "HeaderText", 
                                           StockDictionary["Customer"]
                            );
                            __builder4.CloseComponent();
                }
                else
                {
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(41);
                            __builder4.AddAttribute(42, "Field", "SupplierName");
                            __builder4.AddAttribute(43, "HeaderText", 
                                           StockDictionary["Supplier"]
                            );
                            __builder4.CloseComponent();
                }
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(44);
                            __builder4.AddAttribute(45, "Field", "TargetLocationName");
                            __builder4.AddAttribute(46, "HeaderText", 
                                              StockDictionary["Location"]
                            );
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(47, "\n                    ");
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(48);
                            __builder4.AddAttribute(49, "Field", "DocumentDate");
                            __builder4.AddAttribute(50, "HeaderText", 
                                         StockDictionary["Date"]
                            );
                            __builder4.AddAttribute(51, "AllowSearching", 
                                                                                      false
                            );
                            __builder4.AddAttribute(52, "Format", "d");
                            __builder4.AddAttribute(53, "Type", 
                                                                                                      Syncfusion.Blazor.Grids.ColumnType.DateTime
                            );
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(54, "\n                    ");
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(55);
                            __builder4.AddAttribute(56, "Field", "TotalAmountForList");
                            __builder4.AddAttribute(57, "HeaderText", 
                                               StockDictionary["Total Amount"]
                            );
                            __builder4.AddAttribute(58, "AllowSearching", 
                                                                                                             false
                            );
                            __builder4.AddAttribute(59, "Visible", 
                                                                                                                        TotalAmountVisibility
                            );
                            __builder4.AddAttribute(60, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                            var order = context as ViewModels.InventoryQuavoto.AssetsDocumentHeaderView;
                            var DocTotalReal = string.Format("{0:0.000}", order.TotalAmountForList);
                                __builder5.OpenElement(61, "span");
                                __builder5.AddContent(62, 
                                            DocTotalReal
                                );
                                __builder5.CloseElement();
                            }));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(63, "\n                    ");
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(64);
                            __builder4.AddAttribute(65, "Field", "RowCount");
                            __builder4.AddAttribute(66, "HeaderText", 
                                        StockDictionary["Item Count"]
                            );
                            __builder4.AddAttribute(67, "AllowSearching", 
                                                                                            false
                            );
                            __builder4.AddAttribute(68, "Visible", 
                                                                                                   TotalAmountVisibility
                            );
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(69, "\n\n\n\n                    ");
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridForeignColumn<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.DocumentStatus>>(70);
                            __builder4.AddAttribute(71, "ForeignDataSource", 
                                                          DocumentStatuses
                            );
                            __builder4.AddAttribute(72, "ForeignKeyField", "Id");
                            __builder4.AddAttribute(73, "ForeignKeyValue", "StatusName");
                            __builder4.AddAttribute(74, "Field", "DocumentStatusId");
                            __builder4.AddAttribute(75, "HeaderText", 
                                                                                                                                      StockDictionary["Status"]
                            );
                            __builder4.AddAttribute(76, "TextAlign", 
                                                                                                                                                                        Syncfusion.Blazor.Grids.TextAlign.Center
                            );
                            __builder4.AddAttribute(77, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                    var po = context as ViewModels.InventoryQuavoto.AssetsDocumentHeaderView;
                                __builder5.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Status>(78);
                                __builder5.AddAttribute(79, "StatusName", 
                                                                 po.DocumnetStatusName
                                );
                                __builder5.AddAttribute(80, "StatusId", 
                                                                                          po.DocumentStatusId
                                );
                                __builder5.AddAttribute(81, "ModuleCode", "INV");
                                __builder5.CloseComponent();
                            }));
                            __builder4.CloseComponent();
                        if (Perms.ContainsKey("DELETE"))
                        {
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(82);
                            __builder4.AddAttribute(83, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumns>(84);
                                __builder5.AddAttribute(85, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                    __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(86);
                                    __builder6.AddAttribute(87, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Delete);
                                    __builder6.AddAttribute(88, "ButtonOption", (object)(new Syncfusion.Blazor.Grids.CommandButtonOptions()
                                                    {
                                                        IconCss = "e-icons e-delete colorRed",
                                                        CssClass = "e-flat"
                                                    }));
                                    __builder6.CloseComponent();
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    , 89, (__value) => PurchaseOrderListGrid = __value);
                }
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(90, "\n\n\n\n\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.Modals.DeleteConfirmModal>(91);
            __builder.AddAttribute(92, "ConfirmationChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, 
                                             ConfirmDelete
            ));
            __builder.AddAttribute(93, "ConfirmationMessage", 
                                                                                         deleteMessage
            );
            __builder.AddComponentReferenceCapture(94, (__value) => {
                                                                 DeleteConfirmation = (EldeLin.Blazor.Shared.Components.Modals.DeleteConfirmModal)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(95, "\n\n\n\n");
            __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(96);
            __builder.AddAttribute(97, "Content", "Cannot delete approved document");
            __builder.AddAttribute(98, "Timeout", 
                                    2000
            );
            __builder.AddAttribute(99, "Icon", "e-pan");
            __builder.AddAttribute(100, "ShowCloseButton", true);
            __builder.AddAttribute(101, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(102);
                __builder2.AddAttribute(103, "X", "Center");
                __builder2.CloseComponent();
            }
            ));
            __builder.AddComponentReferenceCapture(104, (__value) => {
                                                  UnableToDelete = (Syncfusion.Blazor.Notifications.SfToast)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(105, "\n\n\n");
            __builder.AddMarkupContent(106, @"<style>

    .container {
        align-items: end
    }
    
    .e-primary {
        padding-left: 0.5em;
        width: 7.3em;
        height: 2.3em;
        font-weight: 600;
        box-shadow: 0px 3px 6px #00000029;
    }

    .e-primary:hover {
        box-shadow: 0px 3px 6px #00000029 !important;
    }

    .fa-solid.fa-plus.e-btn-icon.e-icon-left {
        padding-left: 0.5em
    }

    .e-input-group, .e-input-group.e-control-wrapper {
        position: relative;
        height: 32px;
        margin-left: auto;
        margin-right: 0;
        border-color: #BCE0FD;
    }

        .e-input-group:not(.e-success):not(.e-warning):not(.e-error), .e-input-group.e-control-wrapper:not(.e-success):not(.e-warning):not(.e-error) {
            border-color: #BCE0FD;
        }


    .e-toast-content {
        background-color: #aa46466e;
    }

 


</style>");
        }
        #pragma warning restore 1998

        [global::Microsoft.AspNetCore.Components.InjectAttribute] private NavigationManager NavigationManager { get; set; }
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private HttpClient Http { get; set; }
    }
}
namespace __Blazor.EldeLin.Blazor.Shared.Inventory_Pages.Transactions.DocumentsListAssets
{
    #line hidden
    internal static class TypeInference
    {
        public static void CreateSfGrid_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Collections.Generic.IEnumerable<T> __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.String __arg5, int __seq6, global::System.Double __arg6, int __seq7, global::System.Boolean __arg7, int __seq8, global::System.Boolean __arg8, int __seq9, global::System.Boolean __arg9, int __seq10, global::Microsoft.AspNetCore.Components.RenderFragment __arg10, int __seq11, global::System.Action<Syncfusion.Blazor.Grids.SfGrid<T>> __arg11)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<T>>(seq);
        __builder.AddAttribute(__seq0, "ID", __arg0);
        __builder.AddAttribute(__seq1, "DataSource", __arg1);
        __builder.AddAttribute(__seq2, "AllowPaging", __arg2);
        __builder.AddAttribute(__seq3, "AllowSorting", __arg3);
        __builder.AddAttribute(__seq4, "EnableVirtualization", __arg4);
        __builder.AddAttribute(__seq5, "Height", __arg5);
        __builder.AddAttribute(__seq6, "RowHeight", __arg6);
        __builder.AddAttribute(__seq7, "AllowReordering", __arg7);
        __builder.AddAttribute(__seq8, "AllowResizing", __arg8);
        __builder.AddAttribute(__seq9, "AllowSelection", __arg9);
        __builder.AddAttribute(__seq10, "ChildContent", __arg10);
        __builder.AddComponentReferenceCapture(__seq11, (__value) => { __arg11((global::Syncfusion.Blazor.Grids.SfGrid<T>)__value); });
        __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
