/*
 * Declares four alarm enumerations: severity, status, type and verification state, each numbered
 * implicitly from zero.
 */
namespace Rennetix.Services
{
    public enum ALARM_SEVERITY
    {
        None,
        Information,
        Warning,
        Default

    }

    public enum ALARM_STATUS
    {
        Active, 
        Inactive,
        /// <summary>
        /// None is value 2 here, so a default-initialised ALARM_STATUS reads as Active.
        /// </summary>
        None,
        Finished,
        FinishedAndAck,
    }

    public enum ALARM_TYPE
    {
        State,
        Edge,
        System
    }

    public enum ALARM_VERIFIED
    {
        Checked, 
        Unchecked,
        None
    }
}
