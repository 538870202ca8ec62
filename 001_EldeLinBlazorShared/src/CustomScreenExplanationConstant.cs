namespace EldeLin.Blazor.Shared
{
    /// <summary>
    /// Help texts (Customid of the help panel) of the supplier bill and payment entry screens.
    /// </summary>
    public static class CustomScreenExplanationConstant
    {
        public const int SuppliersBills_new = 81;
        public const int SuppliersBillReturn_new = 82;
        public const int SuppliersBills_edit = 115;
        public const int SuppliersBillReturn_edit = 116;
        public const int SuppliersPayments = 97;
        public const int SuppliersPaymentReturns = 98;
    }
}
