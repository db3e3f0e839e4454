namespace Rennetix.Services
{
    public enum IMDMaxCf : int
    {
        /// <summary>
        /// The stored values are indexes 0–3, not capacitances: µF1000 is stored as 3.
        /// </summary>
        µF10 = 0,
        µF150 = 1,
        µF300 = 2,
        µF1000 = 3
    }
}
