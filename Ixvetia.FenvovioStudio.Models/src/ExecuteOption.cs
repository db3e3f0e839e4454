/*
 * Holds two on/off switches for an execution run, one for the load curve and one for tarification;
 * both start as false until a caller sets them.
 */
namespace Ixvetia.FenvovioStudio.Models
{
    public class ExecuteOption
    {
        bool p_ExecuteLoadCurve;
        bool p_ExecuteTarification;
        public ExecuteOption()
        {
            ExecuteLoadCurve = false;
            ExecuteTarification = false;
        }

        public bool ExecuteLoadCurve
        {
            get { return p_ExecuteLoadCurve; }
            set { p_ExecuteLoadCurve = value; }
        }
        public bool ExecuteTarification
        {
            get { return p_ExecuteTarification; }
            set { p_ExecuteTarification = value; }
        }
    }
}
