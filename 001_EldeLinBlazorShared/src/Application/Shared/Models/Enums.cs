namespace EldeLin.Application.Shared.Models
{
    /// <summary>Id sets the documents store on their lines.</summary>
    public static class Enums
    {
        /// <summary>Which lookup matched a line's product code (the line's ProductCodeTypeId).</summary>
        public static class ProductCodeType
        {
            public const byte ProductSKUCode = 1;
            public const byte ProductReferenceCode = 2;
            public const byte Barcode = 3;
        }
    }
}
