namespace Ixvetia.EnergyServer.Model
{
    /// <summary>
    /// List of Exceed type 
    /// </summary>
    public enum ThresholdExceedType : int
    {
        /// <summary>
        /// The metric will be triggered if it exceeds the upper limit values
        /// </summary>
        PositiveExceed = 0,

        /// <summary>
        /// The metric will be triggered if it exceeds the lower limit values
        /// </summary>
        NegativeExceed = 1, 

        /// <summary>
        /// The metric will be triggered if it is beyond either the upper or lower limit conditions.
        /// </summary>
        Both =2
    }

    /// <summary>
    /// Downer is 0 and is the default for a new ThresholdAlarmTrigger.
    /// </summary>
    public enum ActivationMode
    {
        Downer = 0,
        Upper = 1,
    }

    /// <summary>
    /// Activates either on the exceed itself or at period end when no exceed happened.
    /// </summary>
    public enum ActivationModeType
    {
        ActivateOnThresholdExceed = 0,
        ActivateAtPeriodEndIfNoThresholdExceed = 1
    }

    /// <summary>
    /// Same values as ActivationMode, but a separate type, so the two need a cast to convert.
    /// </summary>
    public enum ActivationOnExceed
    {
        Downer = 0,
        Upper = 1
    }
}
