/*
 * Describes periodic energy meters. CPeriodicMeter groups impulse meters for one input with a
 * weight, an enable flag, an extended unit and an input number, and CPeriodicMeters holds a list
 * of them. ExtensionInputUnit turns a numeric unit code into an InputExtendedUnit. Neither meter
 * class exposes its readings through Value: CPeriodicMeter returns an empty string and
 * CPeriodicMeters returns its list's ToString.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	[DataContract]
	public class CPeriodicMeter : CValue, IPeriodicMeter
	{
		public CPeriodicMeter()
		{
			// Starts empty so meters can be added at once; Value never reads it.
			this.Meters = new List<CImpulseMeter>();
		}

		[DataMember]
		public List<CImpulseMeter> Meters { get; set; }

		[DataMember]
		public double Weight { get; set; }

		[DataMember]
		public bool Enable { get; set; }

		/// <summary>
		/// Can be filled from a numeric code with ExtensionInputUnit.GetExtendedInputUnit.
		/// </summary>
		[DataMember]
		public InputExtendedUnit ExtendedUnit { get; set; }

		[DataMember]
		public int InputNumber { get; set; }


		public override string Value
		{
			get { return ""; }
		}

		public override string DefaultUnit
		{
			get { return ""; }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			// Returns the empty Value whatever format and provider are given.
			return this.Value;
		}
	}

    #region PeriodByAreaInfo

    public static class ExtensionInputUnit
    {
        /// <summary>
        /// The code's tens digit picks the multiplier and its ones digit the quantity. Ones digits
        /// 0 to 6 map to Wh, varh, VAh, m3, Nm3, J and Imp, and tens digits 1, 2 and 3 give the k,
        /// M and G forms. For example, 21 is tens 2 and ones 1, so it gives Mvarh. Code 9, any code
        /// ending in 7 or 8, 36 and every other unlisted code fall to None, so an unknown code is
        /// never an error.
        /// </summary>
        public static InputExtendedUnit GetExtendedInputUnit(UInt16 unitExtend)
        {
            InputExtendedUnit unit;
            switch(unitExtend)
            {
                case 0:
                    unit = InputExtendedUnit.Wh;
                    break;
                case 1:
                    unit = InputExtendedUnit.varh;
                    break;
                case 2:
                    unit = InputExtendedUnit.VAh;
                    break;
                case 3:
                    unit = InputExtendedUnit.m3;
                    break;
                case 4:
                    unit = InputExtendedUnit.Nm3;
                    break;
                case 5:
                    unit = InputExtendedUnit.J;
                    break;
                case 6:
                    unit = InputExtendedUnit.Imp;
                    break;
                case 9:
                    unit = InputExtendedUnit.None;
                    break;
                case 10:
                    unit = InputExtendedUnit.kWh;
                    break;
                case 11:
                    unit = InputExtendedUnit.kvarh;
                    break;
                case 12:
                    unit = InputExtendedUnit.kVAh;
                    break;
                case 13:
                    unit = InputExtendedUnit.km3;
                    break;
                case 14:
                    unit = InputExtendedUnit.kNm3;
                    break;
                case 15:
                    unit = InputExtendedUnit.kJ;
                    break;
                case 16:
                    unit = InputExtendedUnit.kImp;
                    break;
                case 20:
                    unit = InputExtendedUnit.MWh;
                    break;
                case 21:
                    unit = InputExtendedUnit.Mvarh;
                    break;
                case 22:
                    unit = InputExtendedUnit.MVAh;
                    break;
                case 23:
                    unit = InputExtendedUnit.Mm3;
                    break;
                case 24:
                    unit = InputExtendedUnit.MNm3;
                    break;
                case 25:
                    unit = InputExtendedUnit.MJ;
                    break;
                case 26:
                    unit = InputExtendedUnit.MImp;
                    break;
                case 30:
                    unit = InputExtendedUnit.GWh;
                    break;
                case 31:
                    unit = InputExtendedUnit.Gvarh;
                    break;
                case 32:
                    unit = InputExtendedUnit.GVAh;
                    break;
                case 33:
                    unit = InputExtendedUnit.Gm3;
                    break;
                case 34:
                    unit = InputExtendedUnit.GNm3;
                    break;
                case 35:
                    unit = InputExtendedUnit.GJ;
                    break;
                default:
                    unit = InputExtendedUnit.None;
                    break;
            }
            return unit;
        }
    }

    #endregion

	#region multiple periodic energy meters

	[DataContract]
	public class CPeriodicMeters : CValue, IPeriodicMeters
	{
		public CPeriodicMeters()
		{
			// Starts empty, and Value then gives the list's ToString, which throws if
			// PeriodicMeters is set to null.
			this.PeriodicMeters = new  List<IPeriodicMeter>();
		}

		public override string Value
		{
			get	{ return this.PeriodicMeters.ToString(); }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Value;
		}

		public override string DefaultUnit
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Typed by interface, so any IPeriodicMeter can be stored, not just CPeriodicMeter.
		/// </summary>
		[DataMember]
		public List<IPeriodicMeter> PeriodicMeters { get; set; }

	}

	#endregion



}
