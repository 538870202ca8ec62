/*
 * Takes a spreadsheet the user selects and shows its first worksheet in a grid with one column per
 * header cell. OnChange opens each selected file in memory and exports the sheet's used range to a
 * DataTable, treating the first row as column names. It then hands the table to
 * GenerateListFromTable, which fills Columns and AccountList. Columns stays null until a file has
 * been processed, and while it is null a text prompt is shown instead of the grid. Each file
 * overwrites table, Columns and AccountList, so after a multi-file selection the grid shows the
 * last file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.XlsIO;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup;

/// <summary>
/// A component that lets the user pick a spreadsheet and displays its first worksheet as a grid
/// whose columns come from the sheet's header row.
/// </summary>
public class ImportChart : ComponentBase
{
    private SfGrid<ExpandoObject> Grid;
    /// <summary>
    /// Column names in sheet order. Null means no file has been processed yet, and rendering uses
    /// that to choose between the grid and the prompt.
    /// </summary>
    private string[] Columns;

    /// <summary>
    /// Holds one ExpandoObject per data row, keyed by column name. It is replaced as a whole list
    /// for each file, never appended to.
    /// </summary>
    public List<ExpandoObject> AccountList;
    
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // AutoUpload is false, so choosing a file does not send it anywhere. The selection raises
        // ValueChange, and OnChange reads the file contents locally.
        __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfUploader>(0);
        __builder.AddAttribute(1, "AutoUpload", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
        // Only .xls and .xlsx files can be selected.
        __builder.AddAttribute(2, "AllowedExtensions", ".xls, .xlsx");
        __builder.AddAttribute(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<Syncfusion.Blazor.Inputs.UploaderEvents>(4);
            __builder2.AddAttribute(5, "ValueChange", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.UploadChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.UploadChangeEventArgs>(this, new System.Action<Syncfusion.Blazor.Inputs.UploadChangeEventArgs>(OnChange))));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
        if(Columns is not null)
        {
#pragma warning disable 1591
            // The grid binds to AccountList and takes two boolean options set to true. Its
            // reference is captured into Grid.
            global::__Blazor.EldeLin.Blazor.Shared.AccountingPages.Setup.ImportChart.TypeInference.CreateSfGrid_0<global::System.Dynamic.ExpandoObject>(__builder, 6, 7, AccountList, 8, true, 9, true, 10, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(11);
                __builder2.AddAttribute(12, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Emits one column per header name with only Field set, so the grid's columns
                    // follow whatever headers the uploaded sheet has.
                    foreach(var c in Columns)
                    {
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(13);
                        __builder3.AddAttribute(14, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(c));
                        __builder3.CloseComponent();
                    }
                }
                ));
                __builder2.CloseComponent();
            }
            ), 15, (Action<global::Syncfusion.Blazor.Grids.SfGrid<global::System.Dynamic.ExpandoObject>>)((global::Syncfusion.Blazor.Grids.SfGrid<global::System.Dynamic.ExpandoObject> __value) => {
                Grid = __value;
            }
            ));
#pragma warning restore 1591
        }
        else
        {
            // Shown before any file has been processed, while Columns is still null.
            __builder.AddMarkupContent(16, "<div>Upload an excel file to show grid</div>");
        }
    }

    private void OnChange(Syncfusion.Blazor.Inputs.UploadChangeEventArgs args)
    {
        // Each selected file runs the full pipeline in turn, so the last file's data replaces
        // anything the earlier ones produced.
        foreach (var file in args.Files)
        {
            
            //Instantiate the spreadsheet creation engine.
            ExcelEngine excelEngine = new ExcelEngine();   
            //Instantiate the excel application object.
            IApplication application = excelEngine.Excel;           
            application.DefaultVersion = ExcelVersion.Excel2016;
                        
            //Open the uploaded Excel file from memory.
            using var fileStream2 = new MemoryStream(file.Stream.ToArray());

            //Input workbook
            IWorkbook inputWorkbook = application.Workbooks.Open(fileStream2);
            //Import first worksheet to dataTable
            IWorksheet worksheet = inputWorkbook.Worksheets[0];
            
            //Import only used data to data table.
            table  = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.ColumnNames);
                       
            // Running this step sets Columns, which makes the next render show the grid instead of
            // the prompt.
            GenerateListFromTable(table);

            
        }
    }

    /// <summary>
    /// Holds the DataTable exported from the most recently processed file.
    /// </summary>
    public DataTable table = new DataTable();
    
    /// <summary>
    /// Builds the grid data from the table. Columns takes the table's column names in ordinal
    /// order. Each row becomes an ExpandoObject with one entry per column, taking the value at that
    /// column's ordinal in the row. A table with no rows yields an empty list while Columns is
    /// still set, so the grid renders with headers and no data.
    /// </summary>
    public void GenerateListFromTable(DataTable input)
    {
        var lst = new List<ExpandoObject>();
        Columns = input.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
        foreach (DataRow row in input.Rows)
        {
            var obj = new ExpandoObject();
            foreach (DataColumn column in input.Columns)
                obj.TryAdd(column.ColumnName, row.ItemArray[column.Ordinal]);
        
            lst.Add(obj);
        }
        // The finished list is assigned only after every row is built, so the grid never binds to
        // a partly filled list.
        AccountList = lst;

    }
    
    public string GetPath(string filename)
    {
        // GetFileName drops any directory part of the name before it is combined with the current
        // working directory. For example, "in/chart.xlsx" becomes "chart.xlsx" under that
        // directory.
        return Path.Combine(Environment.CurrentDirectory, Path.GetFileName(filename));
    }
}
