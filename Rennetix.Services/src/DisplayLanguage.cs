namespace Rennetix.Services
{
    /// <summary>
    /// Display language of Emails and SNMP traps
    /// </summary>
    public enum DisplayLanguage
    {
        /// <summary>
        /// Values are explicit, so reordering members leaves the stored numbers unchanged.
        /// </summary>
        English = 0,
        French = 1,
        German = 2,
        Italian = 3,
        Polish = 4,
        Spanish = 5,
        Turkish = 6,
        Flemish = 7,
        Chinese = 8,
        Brazilian,
        Czech,
        Francais,
        Italiano,
        Peninsular_Espanola,
        Russian,
    }
}
