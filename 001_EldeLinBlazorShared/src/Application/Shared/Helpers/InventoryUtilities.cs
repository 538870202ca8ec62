namespace EldeLin.Application.Shared.Helpers
{
    /// <summary>
    /// Unit conversions between a product's base unit and one of its package units. Unit type 1
    /// is the base unit, type 2 holds PackageUnitRatio base units and type 3 is a fraction
    /// (1/ratio) of the base unit. A zero ratio or an unknown type gives 0.
    /// </summary>
    public static class InventoryUtilities
    {
        /// <summary>
        /// From the base unit to the package unit the value is multiplied by the package's size
        /// (prices, costs, quantities given in package units going to base); otherwise it is
        /// divided by it.
        /// </summary>
        public static double? ConvertUnit(bool isFromBaseUnitToDestination, double? value, byte unitTypeId, decimal unitRatio)
        {
            if (value == null)
                return null;
            double ratio = (double)unitRatio;
            switch (unitTypeId)
            {
                case 1:
                    return value;
                case 2:
                    if (ratio == 0) return 0;
                    return isFromBaseUnitToDestination ? value * ratio : value / ratio;
                case 3:
                    if (ratio == 0) return 0;
                    return isFromBaseUnitToDestination ? value / ratio : value * ratio;
                default:
                    return 0;
            }
        }

        public static double? ConvertQtyFromChoosenUnitToBaseUnit(double? qty, byte unitTypeId, decimal unitRatio)
            => ConvertUnit(true, qty, unitTypeId, unitRatio);

        public static double? ConvertPriceFromBaseUnitToChoosenUnit(double? price, byte unitTypeId, decimal unitRatio)
            => ConvertUnit(true, price, unitTypeId, unitRatio);
    }
}
