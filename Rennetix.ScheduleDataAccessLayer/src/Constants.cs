namespace Rennetix.ScheduleDataAccessLayer
{
    /// <summary>
    /// Constants ised by the Rennetix.ScheduleDataAccessLayer.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// File name joined to the repository path to locate the alarm definitions.
        /// </summary>
        public const string ALARMS_DEFINITION_FILENAME = "AlarmsDefinitions.xml";

    }
}
