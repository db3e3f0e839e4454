/*
 * Describes one switch output: its chosen function and state, flags for external and available, an
 * index, and the lists of choices a user may pick from. The constructor fills
 * AvailableOutputFunctions and AvailableOutputStates with EnumValue pairs, each holding an enum's
 * integer and a string id built from a prefix and the member name. ValidationManager stays null
 * until InitializeValidation is called, and that method adds no rules here. Every property except
 * ValidationManager is a data member and travels with the object when it is serialized.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.Validation;
    using Ixvetia.Common.Misc.Extensions;


    /// <summary>
    /// Class definition for the Switch output        
    /// </summary>
    [DataContract]
    public class CfgOutput
    {
        #region Local variable

        /// <summary>
        /// Not a data member, so it is not carried through serialization; it is null until
        /// InitializeValidation or the setter assigns it.
        /// </summary>
        private ValidationManager m_VM;
        private SwitchOutputFunction m_OutputFunction;
        private OutputType m_OutputState;
        private bool m_IsExternal;
        private bool m_IsAvailable;
        /// <summary>
        /// Prefix for each function entry's EnumStringId; for example, SwitchOutputFunction.S1A
        /// gives "SwitchOutputFunction_S1A".
        /// </summary>
        private string SwitchOutputFunctionstr = "SwitchOutputFunction_";
        /// <summary>
        /// Prefix for each state entry's EnumStringId.
        /// </summary>
        private string OutputTypeStr = "OutputType_";

        private IList<EnumValue> m_AvailableOutputFunctions;
        private IList<EnumValue> m_AvailableOutputStates;
        private int m_IndexNumber;

        #endregion

        #region Constructor
        /// <summary>
        /// Builds both choice lists so a new instance can be offered to a user right away, and each
        /// call creates fresh lists, so two new instances do not share them. DataContractSerializer
        /// does not run this constructor on deserialization, so a deserialized object holds
        /// whatever lists were serialized.
        /// </summary>
        public CfgOutput()
        {

            AssignOutputFunctions();
            AssignOutputStates();
        }
        #endregion
        
        /// <summary>
        /// Callers that read this before InitializeValidation or the setter has run get null.
        /// </summary>
        public ValidationManager ValidationManager
        {
            get
            {
                return m_VM;
            }
            set
            {
                m_VM = value;
            }
        }

        /// <summary>
        /// Each call replaces any earlier manager, along with any rules set on it, with a new empty
        /// one; this class registers no rules, and because the method is virtual a derived class
        /// can add them.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
        }

        /// <summary>
        /// Builds a list of 32 function choices in a fixed order, each pairing the enum member's
        /// integer value with the prefix plus its name; the insertion order, not the integer
        /// values, decides the order callers see, so CA0 comes after CA2.
        /// </summary>
        private void AssignOutputFunctions()
        {
            // Setting through the property discards any list that an earlier call or a setter
            // placed there.
            AvailableOutputFunctions = new List<EnumValue>();
               
            // None is added first, so it heads the list of choices.
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.None,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.None.ToString()
            }); 
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.S1A,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.S1A.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.S2A,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.S2A.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.SCA,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.SCA.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.CA1,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.CA1.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.CA2,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.CA2.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.CA0,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.CA0.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.LO1,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.LO1.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.LO2,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.LO2.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.LSC,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.LSC.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.FLT,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.FLT.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.POP,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.POP.ToString()
            });
            // C01 through C14 follow in numeric order, fourteen entries in all.
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C01,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C01.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C02,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C02.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C03,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C03.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C04,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C04.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C05,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C05.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C06,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C06.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C07,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C07.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C08,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C08.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C09,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C09.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C10,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C10.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C11,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C11.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C12,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C12.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C13,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C13.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.C14,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C14.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.LCK,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.LCK.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.PTS,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.PTS.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.EES,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.EES.ToString()
            });
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.COM,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.COM.ToString()
            }); 

            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.COP,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.COP.ToString()
            });

            // MAN is the last entry; nothing here enumerates the enum itself, so a new
            // SwitchOutputFunction member becomes a choice only if an entry is added to this
            // method.
            AvailableOutputFunctions.Add(new EnumValue
            {
                Value = (int)SwitchOutputFunction.MAN,
                EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.MAN.ToString()
            });          
        }

        /// <summary>
        /// Builds a list of exactly two state choices whose Value fields come from OutputType.NO
        /// and OutputType.NC, in that order.
        /// </summary>
        private void AssignOutputStates()
        {
            // Assigned through the property, so the field and the serialized member refer to the
            // same new list.
            AvailableOutputStates = new List<EnumValue>();

            AvailableOutputStates.Add(new EnumValue
            {
                Value = (int)OutputType.NO,
                EnumStringId = OutputTypeStr + InputType.NO.ToString()
            });
            AvailableOutputStates.Add(new EnumValue
            {
                Value = (int)OutputType.NC,
                EnumStringId = OutputTypeStr + InputType.NC.ToString()
            });
        }

        #region Properties

        /// <summary>
        /// Holds the selected function; the setter does not check that the value appears in
        /// AvailableOutputFunctions.
        /// </summary>
        [DataMember]
        public SwitchOutputFunction OutputFunction
        {
            get
            {
                return m_OutputFunction;
            }
            set
            {
                m_OutputFunction = value;
            }
        }

        /// <summary>
        /// Holds the selected state; like OutputFunction, it accepts any value without checking it
        /// against AvailableOutputStates.
        /// </summary>
        [DataMember]
        public OutputType OutputState
        {
            get
            {
                return m_OutputState;
            }
            set
            {
                m_OutputState = value;
            }
        }


        /// <summary>
        /// IsExternal and IsAvailable are plain flags that default to false, and nothing in this
        /// class reads them.
        /// </summary>
        [DataMember]
        public bool IsExternal
        {
            get { return m_IsExternal; }
            set { m_IsExternal = value; }
        }

        [DataMember]
        public bool IsAvailable
        {
            get { return m_IsAvailable; }
            set { m_IsAvailable = value; }
        }        

        /// <summary>
        /// The setter replaces the list built by the constructor, and it accepts null.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableOutputFunctions
        {
            get { return m_AvailableOutputFunctions; }
            set { m_AvailableOutputFunctions = value; }
        }

        /// <summary>
        /// Replacing this list does not change OutputState, so the two can disagree.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableOutputStates
        {
            get { return m_AvailableOutputStates; }
            set { m_AvailableOutputStates = value; }
        }

        /// <summary>
        /// Stored and serialized as given, with no range or uniqueness enforced here.
        /// </summary>
        [DataMember]
        public int IndexNumber
        {
            get { return m_IndexNumber; }
            set { m_IndexNumber = value; }
        }

        #endregion
    }
}
