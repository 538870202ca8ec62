namespace EldeLin.ViewModels.Identity
{
    /// <summary>
    /// Screen ids of the supplier forms, as the help panel (ScreenExplantionComp) takes them.
    /// </summary>
    public enum FormsIdentity
    {
        SupplierBills = 45,
        SupplierBillsReturn = 46,
        SupplierPaymentEntry = 47,
        SupplierPaymentReturns = 161
    }
}
