
/*
 * Declares two read-only identification value contracts: one holds a product name and an ID, the
 * other a serial number.
 */
namespace Rennetix.Services.Ident
{
    #region IDeviceId
    #endregion

    #region IProductInfo
    [AttrIsLeaf]
    public interface IProductInfo : IProductIdentification, IValue
    {
        string ProductName { get; }

        /// <summary>
        /// Nullable, so a product can report no ID.
        /// </summary>
        int? ProductID { get; }
    }
    #endregion

    #region IProductSerialNum
    [AttrIsLeaf]
    public interface IProductSerialNum : IProductIdentification, IValue
    {
        string SerialNumber { get; }
    }
    #endregion	

    #region IRASDeviceType
    #endregion
}
