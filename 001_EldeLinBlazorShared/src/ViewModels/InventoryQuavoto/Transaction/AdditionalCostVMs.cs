/*
 * Describes landing-cost documents: a list row, a payment request, and a header with detail lines,
 * references to other documents and voucher data. The header's status flags are derived from
 * StatusId on each read. Clone gives a copy whose detail and reference lists can be edited without
 * touching the original.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;


public class AdditionalCostHDto
{
    public int Id { get; set; }
    public byte DocumentStatusId { get; set; }
    public byte DocumentTypeId { get; set; }
    public DateTime DocumentDate { get; set; }
    public string? DocumentTerms { get; set; } 
    public string? Remarks { get; set; }
    public byte CompanyId { get; set; } 
    public string StatusName { get; set; } = string.Empty;
    public double Total { get; set; }
    public string ReferenceNumber { get; set; } = string.Empty;  
}


public class PayLandingCostsDto
{
    public int HeaderId { get; set; }
    public double Amount { get; set; }
    public short? FundAccount { get; set; }
    public bool IsBank { get; set; }
} 


public class AdditionalCostHeaderDto
{ 
    public int Id { get; set; }
    public DateTime DocumentDate { get; set; } = DateTime.Now;
    public byte DocumentStatusId { get; set; } 
    public string StatusName { get; set; } = string.Empty; 
    public string ReferenceNumber { get; set; } = string.Empty;
    public byte DocumentTypeId { get; set; }  
    public string? DocumentTerms { get; set; }
    public string? Remarks { get; set; }  
    public byte CompanyId { get; set; }
    /// <summary>
    /// Separate from DocumentStatusId; IsPosted, IsPaid and IsDeleted read only this field.
    /// </summary>
    public byte StatusId { get; set; }
    /// <summary>
    /// Posted, closed and voucher-requested all count as posted, so a closed document reports both
    /// IsPosted and IsPaid.
    /// </summary>
    public bool IsPosted=> StatusId==(byte)EnumDocumentStatus.Posted || StatusId == (byte)EnumDocumentStatus.Closed || StatusId==(byte)EnumDocumentStatus.Voucher_Requested;
    public bool IsPaid=> StatusId == (byte)EnumDocumentStatus.Closed; 
    public bool IsDeleted => StatusId == (byte)EnumDocumentStatus.Deleted;
    public List<AdditionalCostDetailDto> AdditionalCostDetails { get; set; } = new();
    public List<AdditionalCostReferenceDto> AdditionalCostReferences { get; set; } = new();  
    public List<Accounting.VoucherCode> VoucherCodes { get; set; } = new();
    public List<Accounting.VoucherDetail> VoucherDetails { get; set; } = new(); 
    /// <summary>
    /// MemberwiseClone copies the list references, so the detail and reference lists are then
    /// rebuilt from cloned items. VoucherCodes and VoucherDetails are not rebuilt and remain the
    /// same list objects as in the original.
    /// </summary>
    public AdditionalCostHeaderDto Clone()
    {
        var clone = (AdditionalCostHeaderDto)MemberwiseClone();

        clone.AdditionalCostDetails = clone.AdditionalCostDetails.Select(v => v.Clone()).ToList();
        clone.AdditionalCostReferences = clone.AdditionalCostReferences.Select(v => v.Clone()).ToList();

        return clone;
    }
}

public class AdditionalCostDetailDto
{
    public int Id { get; set; }
    /// <summary>
    /// Each new instance gets a fresh key, but Clone copies it, so a clone shares its original's
    /// TempKey.
    /// </summary>
    public Guid TempKey { get; set; } = Guid.NewGuid();
    public int AdditionalCostHeaderId { get; set; }
    public string AdditionalCostHeaderName { get; set; } = string.Empty;
    public byte CurrencyId { get; set; }
    public string CurrencyName { get; set; } = string.Empty; 
    public double CurrencyRate { get; set; }
    public double? FxAmount { get; set; } 
    public double NetAmount { get; set; }
    /// <summary>
    /// Computed on each read; for example, NetAmount 100 at CurrencyRate 0.25 gives 25.
    /// </summary>
    public double LocalAmount => NetAmount * CurrencyRate;
    public byte? AdditionalCostSetupId { get; set; } 
    public byte DecimalPlaces { get; set; } = 3;
    public int? PartnerId { get; set; } 
    public string PartnerName { get; set; } = string.Empty;
    public double AmountPaid { get; set; } 
    /// <summary>
    /// A shallow copy is enough because every field is a value type or a string.
    /// </summary>
    public AdditionalCostDetailDto Clone()
    {
        return (AdditionalCostDetailDto)MemberwiseClone();
    }
}

public class AdditionalCostReferenceDto
{
    public int AdditionalCostHeaderId { get; set; }
    public int DocumentHeaderId { get; set; }
    public byte ReferenceTypeId { get; set; }
    public string DocReferenceNumber { get; set; } = string.Empty; 
    public AdditionalCostReferenceDto Clone()
    {
        return (AdditionalCostReferenceDto)MemberwiseClone();
    }
}
