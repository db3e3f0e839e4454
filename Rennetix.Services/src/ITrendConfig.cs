/*
 * Extends IValue with a read-only service identifier string and a byte OccurenceItem.
 */
namespace Rennetix.Services
{
    public interface ITrendConfig : IValue
    {
        string ServiceId
        {
            get;
        }

        byte OccurenceItem
        {
            get;
        }
    }
}
