namespace DordeVia.Model
{
    /// <summary>
    /// The product line of a <see cref="PeripheralDevice"/>.
    /// </summary>
    public enum PeripheralProduct
    {
    }
}
