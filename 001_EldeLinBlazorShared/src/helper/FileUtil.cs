/*
 * Extension that calls the JavaScript function saveAsFile with the file name and the bytes encoded
 * as Base64.
 */
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.helper;

public static class FileUtil
{
    /// <summary>
    /// Save As
    /// </summary>
    public static ValueTask<object> SaveAs(this IJSRuntime js, string filename, byte[] data)
        => js.InvokeAsync<object>(
        "saveAsFile",
        filename,
        Convert.ToBase64String(data));
}
