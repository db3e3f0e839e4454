/*
 * Type codes whose names, through ToString, become the Variable.Type strings set by subclass
 * constructors.
 */
namespace Ixvetia.EnergyServer.Model
{
    public enum VariableType
    {
        ANA,
        MET,
        DIG,
        ALM,
        LC,
        CONS,
        TEMP
    }
}
