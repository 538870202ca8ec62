/*
 * Turns a successful HTTP response into an in-memory FileInfo record. The file name comes from the
 * Content-Disposition header, the type from Content-Type and the size from the number of bytes
 * read.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

using System.Text.Json;

namespace EldeLin.Blazor.Shared.Extensions;

public static class HttpClientExtensions
{
    /// <summary>
    /// A non-success status throws before the body is read. The whole body is then read into
    /// memory, so FileSize always equals FileBytes.Length.
    /// </summary>
    public static async Task<FileInfo> ProcessResponseAndGetFileInfo(this HttpClient client, HttpResponseMessage response)
	{
		response.EnsureSuccessStatusCode();

		var responseBytes = await response.Content.ReadAsByteArrayAsync();

		string fileName = GetFileName(response.Content.Headers);
		string contentType = response.Content.Headers.ContentType.MediaType;
		long fileSize = responseBytes.Length;
		string fileExtension = Path.GetExtension(fileName);

		return new FileInfo(fileName, contentType, fileSize, fileExtension, responseBytes);
	}

	private static string GetFileName(System.Net.Http.Headers.HttpContentHeaders contentHeaders)
	{
		if (contentHeaders.ContentDisposition != null)
		{
			var contentDisposition = contentHeaders.ContentDisposition;
			if (!string.IsNullOrEmpty(contentDisposition.FileName))
			{
				// Removes the quotes a quoted header name keeps. A response without a file name
				// gets "", so its FileExtension is also "".
				return contentDisposition.FileName.Trim('"');
			}
		}

		return "";
	}


}

public class FileInfo
{
    public string FileName { get; }
    public string ContentType { get; }
    public long FileSize { get; }
    public string FileExtension { get; }
    public byte[] FileBytes { get; }

	public FileInfo(string fileName, string contentType, long fileSize, string fileExtension, byte[] fileBytes)
	{
		FileName = fileName;
		ContentType = contentType;
		FileSize = fileSize;
		FileExtension = fileExtension;
		FileBytes = fileBytes;
	}
	/// <summary>
	/// Leaves FileBytes null.
	/// </summary>
	public FileInfo(string fileName, string contentType, long fileSize, string fileExtension)
	{
		FileName = fileName;
		ContentType = contentType;
		FileSize = fileSize;
		FileExtension = fileExtension;
	}

	public bool IsPDF()
	{
		// Contains rather than Equals, so ".pdf" and ".PDF" both match.
		return FileExtension.Contains("pdf", StringComparison.OrdinalIgnoreCase);
	}

	public bool IsImage()
	{
		return ContentType.StartsWith("image/", StringComparison.OrdinalIgnoreCase);
	}
}
