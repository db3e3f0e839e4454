using Rennetix.Validation;
using Rennetix.System.Silverlight;

namespace Rennetix.Services.Ident
{
    #region IDeviceId
    /// <summary>
    /// Leaf node holding the device identifier string.
    /// </summary>
    [AttrIsLeaf]
    public interface IDeviceId : IValue
    {
        string DeviceId { get; }
    }
    #endregion

    #region IProductInfo
    [AttrIsLeaf]
    public interface IProductInfo : IProductIdentification, IValue
    {
        string ProductName { get; }

        /// <summary>
        /// Nullable, so a missing product ID stays apart from 0.
        /// </summary>
        int? ProductID { get; }
    }
    #endregion

    #region IProductSerialNum
    [AttrIsLeaf]
    public interface IProductSerialNum : IProductIdentification, IValue
    {
        /// <summary>
        /// Serial number kept as text.
        /// </summary>
        string SerialNumber { get; }
    }
    #endregion	

    #region IRASDeviceType
    /// <summary>
    /// Settable device type kept as text.
    /// </summary>
    [AttrIsLeaf]
    public interface IRASDeviceType : IValue
    {
        string RASDeviceType { get; set; }
    }
    #endregion
}
