/*
 * Carries document type lookups and report rows. DocumentGroupViewModel pairs a document type's
 * code and name with the headers listed under it, and DocumentHeaderForReportsViewModel flattens
 * one header, with display names next to their ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class DocumentGroupViewModel
    {
        public byte Id { get; set; }
        public string DocumentCode { get; set; }
        public string DocumentName { get; set; }
        public IEnumerable<DocumentHeaderForReportsViewModel> Documents { get; set; }
    }
    public class DocumentTypeViewModel
    {
        public byte Id { get; set; }
        public string DocumentCode { get; set; }
        public string DocumentName { get; set; }

    }
    
    public class DocumentHeaderForReportsViewModel
    {
        public int Id { get; set; }
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// Defaults to type 1, and DocumentTypeName and DocumnetStatusName start empty rather than
        /// null, while SupplierName has no default.
        /// </summary>
        public byte? DocumentTypeId { get; set; } = 1;
        public string DocumentTypeName { get; set; } = string.Empty;
        public short TargetLocationId { get; set; }
        public DateTime? DocumentDate { get; set; }
        public byte DocumentStatusId { get; set; }
        public string DocumnetStatusName { get; set; } = string.Empty;
        public int SupplierId { get; set; }
        public string SupplierName { get; set; }
    }
}
