/*
 * Describes one importable column (field, English and Arabic headers, position, required flag); on
 * initialization it registers itself with the cascaded ExcelImport parent.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Text.Json.Serialization;

namespace EldeLin.Blazor.Shared.Components.Excel;

public class ExcelColumn<TItem> : ComponentBase
{

    [Parameter] public string Field { get; set; } = string.Empty;
    [Parameter] public string HeaderTextAR { get; set; } = string.Empty;
    [Parameter] public string HeaderText { get; set; } = string.Empty;
    [Parameter] public int? Index { get; set; }
    [Parameter] public bool IsRequired { get; set; }
    /// <summary>
    /// JsonIgnore keeps the parent reference out of System.Text.Json output.
    /// </summary>
    [JsonIgnore,CascadingParameter]
    public ExcelImport<TItem> ExcelImport { get; set; }

    protected override void OnInitialized()
    {
        ExcelImport.AddExcelColumn(this);
    }


}
