namespace Rennetix.Services
{
    /// <summary>
    /// This enum corresponds to the different operating modes which are available for each of IO
    /// </summary>
    public enum LogicalIOMode
    {
        /// <summary>
        /// Each mode has an explicit number, so a stored or exchanged number maps to a mode by
        /// value. Renumbering or reordering members changes what an existing number means.
        /// </summary>
        BinStateAndPulseMeter = 0,
        TopSynchro = 1,
        TripBreaker = 2,
        Tariff1to2 = 3,
        Tariff3to4 = 4,
        Tariff5to8 = 5,
        PulseMeter = 6
    }    
}
