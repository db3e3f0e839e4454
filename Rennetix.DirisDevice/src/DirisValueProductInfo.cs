/*
 * An abstract base for product-information values. Derived classes pass a manufacturer, an order
 * text and the product code read from the device to UpdateProductInfo, which fills the
 * CProductInfo held in m_serviceValue. The device code is translated into an internal ProductID
 * and a name: manufacturer, a space, the order text, a space and a fixed suffix per code.
 * ProductRange is a protected set of range constants in steps of 100.
 */
using Services = Rennetix.Services;
using Device = Rennetix.Device;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueProductInfo : Device.DeviceValue
    {
        /// <summary>
        /// Product Range Internal Coding
        /// </summary>
        protected enum ProductRange
        {
            /// <summary>
            /// The ProductRange values are separate from the ProductID numbers assigned in
            /// UpdateProductInfo; the switch there neither reads nor limits them.
            /// </summary>
            None = 0,
            /// <summary>
            /// Countis
            /// </summary>
            Countis = 100,
            /// <summary>
            /// Protection
            /// </summary>
            Protection = 200,
            /// <summary>
            /// ATyS
            /// </summary>
            ATyS = 300,
            /// <summary>
            /// Diris
            /// </summary>
            Diris = 400,
        }
        /// <summary>
        /// UpdateProductInfo
        /// </summary>
        protected void UpdateProductInfo(string manufacturer, string productOrder, int productIDFromDevice)
        {
            // m_serviceValue must already be a CProductInfo, otherwise the as-cast gives null and
            // the first assignment throws NullReferenceException. Each case sets both ProductID
            // and ProductName, so nothing from an earlier code survives. Example: manufacturer
            // "M", order "X1" and code 12 give ProductID 2 and a name starting "M X1 " followed by
            // that case's suffix.
            switch (productIDFromDevice)
            {
                // Internal IDs do not follow device-code order (5→8, 10→7, 12→2), so each mapping
                // is a fixed pair that cannot be computed. The cases are not in numeric order,
                // which a switch ignores.
                case 5:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 8;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " A10V3";
                    break;
                case 10:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 7;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " A20V3";
                    break;
                case 12:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 2;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " A40V3";
                    break;
                case 15:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 3;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " A60";
                    break;
                case 20:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 4;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " N300";
                    break;
                case 21:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 5;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " N600";
                    break;
                // Codes 132 to 139 are consecutive, yet their IDs run 13 to 17 and then 19, 20 and
                // 18 for the last three.
                case 132:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 13;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " E33 : 100A COM";
                    break;
                case 133:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 14;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " E34 : 100A COM_MID";
                    break;
                case 134:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 15;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " E43 : 5A COM";
                    break;
                case 135:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 16;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " E44 : 5A COM_MID";
                    break;
                case 136:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 17;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " E63 : Tri Mono";
                    break;
                case 137:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 19;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " ECI2 : without ana inputs";
                    break;
                case 138:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 20;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " ECI3 : with ana inputs";
                    break;
                case 139:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 18;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " ECI : compatibility with old version";
                    break;
                case 48:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 10;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " Ci";
                    break;
                case 100:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 9;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " E53";
                    break;
                case 127:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 12;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " AP";
                    break;
                // Codes 141 and 142 get their own IDs, 6 and 1, distinct from the IDs 7 and 2 of
                // codes 10 and 12.
                case 141:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 6;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " A20<V3";
                    break;
                case 142:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 1;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " A40<V3";
                    break;
                // The highest internal IDs, 21 and 22, belong to codes 143 and 45, so a new
                // mapping should take an ID not already used above.
                case 143:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 21;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " A14";
                    break;
                case 45:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = 22;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = manufacturer + " " + productOrder + " A-30";
                    break;
                // Any unlisted code, including 0 or a negative number, sets ProductID to null and
                // ProductName to an empty string, marking the product as unknown.
                default:
                    (this.m_serviceValue as Services.CProductInfo).ProductID = null;
                    (this.m_serviceValue as Services.CProductInfo).ProductName = string.Empty;
                    break;
            }
        }
    }
}
