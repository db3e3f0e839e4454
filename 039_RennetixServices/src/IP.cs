/*
 * Active power in settable watts, with a read-only kilowatt view.
 */
namespace Rennetix.Services
{
    public interface IP : IPower
    {
        double Watts { get; set; }
        double kWatts { get; }
    }
}
