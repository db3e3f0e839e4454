using System;
using System.Linq;

namespace Rennetix.Services
{
    /// <summary>
    /// Members carry no explicit values, so each name's number is its position counting from None
    /// as 0; inserting or reordering members shifts every later number.
    /// </summary>
    public enum SwitchOutputFunction
    {
        None,

        /// <summary>
        /// S1:Available (Source1 Available)
        /// </summary>
        S1A,

        /// <summary>
        /// S2:Available (Source2 Available)
        /// </summary>
        S2A,

        /// <summary>
        /// The both sources are available
        /// </summary>
        SCA,

        /// <summary>
        /// CB 1 is closed
        /// </summary>
        CA1, 

        /// <summary>
        /// CB 2 is closed
        /// </summary>
        CA2,

        /// <summary>
        /// No one of the both CB is closed
        /// </summary>
        CA0,

        /// <summary>
        /// Load Status Output 1
        /// </summary>
        LO1,

        /// <summary>
        /// Load Status Output 2
        /// </summary>
        LO2,

        /// <summary>
        /// Load Status Output 0 (both LSO are OFF)
        /// </summary>
        LSC,
        
        /// <summary>
        /// Fault (problem)
        /// </summary>
        FLT,

        /// <summary>
        /// Network on good phase rotation
        /// </summary>
        POP, // Positive Phase Rotation

        /// <summary>
        /// Auxiliary command by digital input
        /// </summary>
        C01,

        /// <summary>
        /// Auxiliary command by RTC 1
        /// </summary>
        C02,

        /// <summary>
        /// Auxiliary command by RTC 2
        /// </summary>
        C03,

        /// <summary>
        /// Auxiliary command by RTC 3
        /// </summary>
        C04,

        /// <summary>
        /// Auxiliary command by RTC 4
        /// </summary>
        C05,

        /// <summary>
        /// Auxiliary command by Comm
        /// </summary>
        C06,

        /// <summary>
        /// Last CB toogle position for OTS
        /// </summary>
        C07,

        /// <summary>
        /// Local Command Source1
        /// </summary>
        C08,

        /// <summary>
        /// Local Command Source2
        /// </summary>
        C09,

        /// <summary>
        /// Local Command Position 0
        /// </summary>
        C10,

        /// <summary>
        /// Local Command Exchange request
        /// </summary>
        C11,

        /// <summary>
        /// Local Command RazAlm
        /// </summary>
        C12,

        /// <summary>
        /// Local Command Global Reset
        /// </summary>
        C13,

        /// <summary>
        /// Local Command Test On Load
        /// </summary>
        C14,

        /// <summary>
        /// Block All Changes
        /// </summary>
        LCK,

        /// <summary>
        /// Periodic test switch activated
        /// </summary>
        PTS,

        /// <summary>
        /// Exercised emergency supply activated
        /// </summary>
        EES,

        /// <summary>
        /// Communication Alarm
        /// </summary>
        COM,

        /// <summary>
        /// Command by hardware inputs
        /// </summary>
        CP1,

        /// <summary>
        /// Command by Date
        /// </summary>
        CP2,

        /// <summary>
        /// Command by Modbus(originaly it was called MDB, but in SCM Silverlight 5.0.8 this message is not in the dictionary...)
        /// </summary>
        CP3,

        /// <summary>
        /// Test On Source 1
        /// </summary>
        TOS,

        /// <summary>
        /// Test on Source 2
        /// </summary>
        EOS,

        /// <summary>
        /// Rotation of the priority source change
        /// </summary>
        ROS,

        /// <summary>
        /// Priority Open CB on priority source loss
        /// </summary>
        COP,

        /// <summary>
        /// Forced manual operation
        /// </summary>
        MAN,

        /// <summary>
        /// Alarm LSC0
        /// </summary>
        LSC0
    }
    /// <summary>
    /// No explicit values, so the members count up from 0 in declaration order.
    /// </summary>
    public enum SwitchPhaseRotation
    {
        VerifyCompatible ,
        VerifyABC ,
        VerifyACB
    }
    /// <summary>
    /// Implicit values from 0; None must stay first so that the default means no test is running.
    /// </summary>
    public enum SwitchTestInProgress
    {
        None,   // No Test In Progress
        TOF,    // Test OFf Load in progress
        EOF,    // Exercise OFf load in progress
        TOL,    // Test On Load in progress
        EOL     // Exercise On Load in progress
    }
    /// <summary>
    /// An enumeration of alarm types of the POWER SWITCH product.
    /// </summary>
    public enum SystemAlarmType
    {
        None                                = 0x00,
        NetRotation                         = 0x01,
        VIAssociation                       = 0x02,
        CTDisconnected                      = 0x03,
        BadCTPrim                           = 0x04,
        MailSending                         = 0x05,
        SNTPSynchro                         = 0x06,
        ModbusSlaveTimeout                  = 0x07,
        ModbusAddressConflict               = 0x08,
        IndusAreaInvalid                    = 0x09,
        RTCBackupBatteryVoltageTooLow		= 0x0A,
        FTP                                 = 0x0B
    }
    /// <summary>
    /// Cause_Unknown (2) is neither an upper nor a lower threshold and is kept apart from both.
    /// </summary>
    public enum THRESHOLD_TYPE
    {
        Upper_Threshold = 0,
        Lower_Threshold = 1,
        Cause_Unknown = 2, /* (for not possible event from measurement, but INTELLIGENT_ALARMID can contain this value when there is no intelligent alarm on queue at this time) */
    }
    /// <summary>
    /// NotUsed is 0, so an unset tariff source reads as unused.
    /// </summary>
    public enum TariffSource
    {
        NotUsed = 0, // Unsed",
        COM     = 1, // COM",
        Inputs  = 2, // "Inputs",
        TimeSlot = 3, // TimeSlot
    }
    /// <summary>
    /// No explicit values: Blank is 0, k is 1, M is 2.
    /// </summary>
    public enum UnitThreshold
    {
        Blank,
        k,
        M,
    }
    /// <summary>
    /// Each member's value is the secondary voltage in volts, for example V110 = 110, so a cast
    /// gives the volts directly; 0 is not a defined value.
    /// </summary>
    public enum VTSecondary	//! tension secondaire maximale du transformateur de tension utiliser.
    {
        V60 = 60,
        V100 = 100,
        V110 = 110,
        V115 = 115,
        V120 = 120,
        V173 = 173,
        V190 = 190
    }
    /// <summary>
    /// Types of voltage associations to be used for Auto configure current inputs
    /// </summary>
    public enum VoltageAssociation	//! Paire à associer dans la procédure d’association AutoI / AutoU
    {
        LineV1 = 0,       // "V1",   // Line voltage 1  
        LineV2 = 1,       // "V2",   // Line voltage 2  
        LineV3 = 2,       // "V3",   // Line voltage 3  
        LineVn = 3,       // "Vn"    // Line voltage n  
        /// <summary>
        /// Set to 4, just past LineVn (3).
        /// </summary>
        LineVUndefined = 0x04 // only for TWinD V2 & V3 devices
    }
    /// <summary>
    /// No explicit values, so Yes is 0 and the default of a field is Yes, not No.
    /// </summary>
    public enum YesNoStatus
	{
        Yes,
        No
	}
}
