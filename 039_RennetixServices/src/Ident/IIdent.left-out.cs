
/*
 * Declares two AttrIsLeaf value contracts: a read-only DeviceId string and a settable
 * RASDeviceType string.
 */
namespace Rennetix.Services.Ident
{
    [AttrIsLeaf]
    public interface IDeviceId : IValue
    {
        string DeviceId { get; }
    }
    [AttrIsLeaf]
    public interface IRASDeviceType : IValue
    {
        string RASDeviceType { get; set; }
    }
}
