/*
 * Names a service by string and holds OccurenceItem in one byte, 0 to 255.
 */
namespace Rennetix.Services
{
    public interface ITrendConfig : IValue
    {
        string ServiceId { get; }

        byte OccurenceItem { get; }
    }
}
