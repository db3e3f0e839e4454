/*
 * Decodes two fixed analog input channels from one block of Modbus registers. Each channel's
 * enable flag, value, unit, minimum and maximum are read from fixed register positions. Each
 * two-word pair is combined with TwoWordsModBusValue, and each unit code is turned into a unit by
 * a private lookup.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueECIAnalogicInputMeters : DeviceValue
    {
        /// <summary>
        /// Always 2, matching the two channels decoded in UpdateServiceValue.
        /// </summary>
        public int Occurences
        {
            get { return 2; }
        }
        public DirisValueECIAnalogicInputMeters()
        {
            this.m_serviceValue = new CAnalogicMeters(2);
            this.m_protoValue = new ModBusValue();
        }

        /// <summary>
        /// Clears and refills the meter list, so it always ends with two entries, AI1 then AI2. The
        /// register block must hold at least 21 registers, because index 20 is read.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CAnalogicMeters mService = this.m_serviceValue as CAnalogicMeters;
            ModBusValue mValue = this.m_protoValue as ModBusValue;

            mService.Meters.Clear();

            // AI1
            CAnalogicMeter meter = new CAnalogicMeter();
            // Both channels take their enable flag from register 2. The flag is true only when
            // that register holds exactly 1.
            meter.Enable = (mValue.ValueAsRegisters[2] == 1);
            meter.AbsoluteValue = new TwoWordsModBusValue(mValue.ValueAsRegisters[4], mValue.ValueAsRegisters[5]).DoubleValue;
            meter.Unit = GetAnalogicUnit(mValue.ValueAsRegisters[10]);

            meter.MinimumValue = new TwoWordsModBusValue(mValue.ValueAsRegisters[11], mValue.ValueAsRegisters[12]).DoubleValue;
            meter.MaximumValue = new TwoWordsModBusValue(mValue.ValueAsRegisters[13], mValue.ValueAsRegisters[14]).DoubleValue;

            mService.Meters.Add(meter);

            // AI2
            meter = new CAnalogicMeter();
            meter.Enable = (mValue.ValueAsRegisters[2] == 1);
            // AI2's value is read from registers 7 and 8, its unit from register 16, and its
            // limits from registers 17 to 20.
            meter.AbsoluteValue = new TwoWordsModBusValue(mValue.ValueAsRegisters[7], mValue.ValueAsRegisters[8]).DoubleValue;
            meter.Unit = GetAnalogicUnit(mValue.ValueAsRegisters[16]);

            meter.MinimumValue = new TwoWordsModBusValue(mValue.ValueAsRegisters[17], mValue.ValueAsRegisters[18]).DoubleValue;
            meter.MaximumValue = new TwoWordsModBusValue(mValue.ValueAsRegisters[19], mValue.ValueAsRegisters[20]).DoubleValue;

            mService.Meters.Add(meter);
        }

        /// <summary>
        /// Maps codes 0 to 12 onto the listed units. Any other code gives _NC.
        /// </summary>
        private AnalogicalIOUnit GetAnalogicUnit(ushort analogicUnitId)
        {
            AnalogicalIOUnit unit = AnalogicalIOUnit._NC;

            switch (analogicUnitId)
            {
                #region
                case 0:
                unit = AnalogicalIOUnit.V;
                break;
                case 1:
                unit = AnalogicalIOUnit.kV;
                break;
                case 2:
                unit = AnalogicalIOUnit.A;
                break;
                case 3:
                unit = AnalogicalIOUnit.kA;
                break;
                case 4:
                unit = AnalogicalIOUnit.W;
                break;
                case 5:
                unit = AnalogicalIOUnit.kW;
                break;
                case 6:
                unit = AnalogicalIOUnit.MW;
                break;
                case 7:
                unit = AnalogicalIOUnit.Var;
                break;
                case 8:
                unit = AnalogicalIOUnit.kVar;
                break;
                case 9:
                unit = AnalogicalIOUnit.MVar;
                break;
                case 10:
                unit = AnalogicalIOUnit.VA;
                break;
                case 11:
                unit = AnalogicalIOUnit.kVA;
                break;
                case 12:
                unit = AnalogicalIOUnit.MVA;
                break;
                #endregion
                default:
                unit = AnalogicalIOUnit._NC;
                break;
            }

            return unit;
        }
    }
}
