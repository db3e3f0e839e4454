namespace Rennetix.Services
{
    public enum EventMode : int
    {
        /// <summary>
        /// Disable is 0, so a default-valued EventMode leaves the event off.
        /// </summary>
        Disable = 0,        //Do not use
        LogicalState = 1,   //Logical state
        AnalogicalValue = 2,//Analogical value
        Combination = 3     //Combination
    }
}
