/*
 * Describes an analog input channel. On construction it fills two option lists, for modes and for
 * units, as value/string-id pairs. Its serializable properties hold the chosen mode, unit, name
 * and two calibration points. InitializeValidation adds name-length and Y-range rules on top of
 * whatever the base registers. The AnalogicalIOUnit enum supplies the unit values, and only its
 * first fourteen members are offered in the option list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    #region enum


    /// <summary>
    /// Members after None have no explicit value, so they continue from 14: GVA is 14, GVAr is 15,
    /// and so on up to shz at 40. Inserting a member before shz shifts every member after it,
    /// including the ints stored in EnumValue.Value.
    /// </summary>
    public enum AnalogicalIOUnit
    {
        A = 0,
        V = 1,
        W = 2,
        KW = 3,
        VAR = 4,
        KVAR = 5,
        VA = 6,
        KVA = 7,
        C = 8,
        F = 9,
        mbar = 10,
        bar = 11,
        CustomUnit = 12,
        None = 13,
        GVA,
        GVAr,
        GVAr_H,
        GW,
        KPI,
        MVA,
        MVAr,
        MVAr_H,
        MVar,
        MW,
        No_unit,
        PerCent,
        Unit_undetermined,
        Var,
        Wh,
        Ws,
        _NC,
        kA,
        kV,
        /// <summary>
        /// kVA (33) is a separate member from KVA (7) because enum names are case-sensitive; the
        /// same holds for kW (37) and KW (3), and for Var (27) and VAR (4).
        /// </summary>
        kVA,
        kVAr,
        kVAr_H,
        kVar,
        kW,
        mA,
        pf,
        shz,
    };
    #endregion

    [DataContract]
    public class CfgAnalogInput : CfgInputOutputBase
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these prefixes are already set
        /// when the Assign methods below read them.
        /// </summary>
        private string OutputTypeStr = "AnalogicalMode_";
        private string OutputUnitStr = "AnalogicalIOUnit_";

        /// <summary>
        /// Both option lists are DataMembers, and the serializer does not call this constructor, so
        /// a deserialized instance carries the lists from the data instead.
        /// </summary>
        public CfgAnalogInput()
        {  
            AssignAvailableOutputType();
            AssignAvailableAnalogicalIOUnit();
        }

        /// <summary>
        /// Gets available output types
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableOutputType { get; set; }
        /// <summary>
        /// Gets available output units
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableOutputUnit { get; set; }
        /// <summary>
        /// Mode Name
        /// </summary>
        [DataMember]
        public String Name { get; set; }

        /// <summary>
        /// mA mode
        /// </summary>
        [DataMember]
        public AnalogicalMode AnalogType { get; set; }

        /// <summary>
        /// Analog Unit type
        /// </summary>
        [DataMember]
        public AnalogicalIOUnit AnalogInputUnit { get; set; }
        /// <summary>
        /// Minimal X value.
        /// </summary>
        [DataMember]
        public int XOneValue { get; set; }

        /// <summary>
        /// Minimal Y value.
        /// </summary>
        [DataMember]
        public int YOneValue { get; set; }

        /// <summary>
        /// Maximal X value.
        /// </summary>
        [DataMember]
        public int XTwoValue { get; set; }

        /// <summary>
        /// Maximal Y value.
        /// </summary>
        [DataMember]
        public int YTwoValue { get; set; }

        /// <summary>
        /// Calls the base first and then adds rules to ValidationManager without creating one, so
        /// it relies on the base call to have left a manager in place.
        /// </summary>
        public override void InitializeValidation()
        {     
            base.InitializeValidation(); 
            // Name must be 1 to 32 characters long; the bounds go to the message as "1" and "32".
            ValidationManager.SetRuleFor(
                () => Name,
                new LengthOfStringValidator(1, 32),
                "EciAnaLogicalInputNameLengthValidation",new List<String>() { 1.ToString(), 32.ToString() });

            // Both Y values share the message id AnalogicalYValue and the range -9999999 to
            // 9999999; the X values get no rule here.
            ValidationManager.SetRuleFor(
                 () => YOneValue,
                    new RangeValidator<int>(-9999999, 9999999),
                     "AnalogicalYValue",
                     new List<String>() { (-9999999).ToString(), 9999999.ToString() });

            ValidationManager.SetRuleFor(
                 () => YTwoValue,
                    new RangeValidator<int>(-9999999, 9999999),
                     "AnalogicalYValue",
                     new List<String>() { (-9999999).ToString(), 9999999.ToString() });
        }

        /// <summary>
        /// Assign Available Output type options.
        /// </summary>
        private void AssignAvailableOutputType()
        {
            AvailableOutputType = new List<EnumValue>();
            // Two modes are offered, with string ids such as "AnalogicalMode_mA4_20".
            AvailableOutputType.Add(new EnumValue() { Value = (int)AnalogicalMode.mA0_20, EnumStringId = OutputTypeStr + AnalogicalMode.mA0_20.ToString() });
            AvailableOutputType.Add(new EnumValue() { Value = (int)AnalogicalMode.mA4_20, EnumStringId = OutputTypeStr + AnalogicalMode.mA4_20.ToString() });
        }

        /// <summary>
        /// Assign Available Analogical IO Unit options 
        /// </summary>
        private void AssignAvailableAnalogicalIOUnit()
        {
            AvailableOutputUnit = new List<EnumValue>();
            // Lists the members A through None in enum order, which are values 0 to 13. For
            // example, KW gives Value 3 and EnumStringId "AnalogicalIOUnit_KW". Members from GVA
            // (14) onward are not offered here.
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.A, EnumStringId = OutputUnitStr + AnalogicalIOUnit.A.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.V, EnumStringId = OutputUnitStr + AnalogicalIOUnit.V.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.W, EnumStringId = OutputUnitStr + AnalogicalIOUnit.W.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.KW, EnumStringId = OutputUnitStr + AnalogicalIOUnit.KW.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.VAR, EnumStringId = OutputUnitStr + AnalogicalIOUnit.VAR.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.KVAR, EnumStringId = OutputUnitStr + AnalogicalIOUnit.KVAR.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.VA, EnumStringId = OutputUnitStr + AnalogicalIOUnit.VA.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.KVA, EnumStringId = OutputUnitStr + AnalogicalIOUnit.KVA.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.C, EnumStringId = OutputUnitStr + AnalogicalIOUnit.C.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.F, EnumStringId = OutputUnitStr + AnalogicalIOUnit.F.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.mbar, EnumStringId = OutputUnitStr + AnalogicalIOUnit.mbar.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.bar, EnumStringId = OutputUnitStr + AnalogicalIOUnit.bar.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.CustomUnit, EnumStringId = OutputUnitStr + AnalogicalIOUnit.CustomUnit.ToString() });
            // CustomUnit and None close the list, making fourteen entries.
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.None, EnumStringId = OutputUnitStr + AnalogicalIOUnit.None.ToString() });
        }

    }
}
