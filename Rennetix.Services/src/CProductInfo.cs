/*
 * Identifies a product by name and optional numeric ID as a serializable CValue, and declares a
 * list of device types. Value and ToFormattedString return only the name; the ID is carried but
 * never appears in the text.
 */
using System;
using Rennetix.Services.Ident;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CProductInfo : CValue, IProductInfo
    {
        /// <summary>
        /// None is 0 and the rest count up by one in declaration order, so A40v2 is 1, A40v3 is 2
        /// and A60 is 3. Adding a member in the middle renumbers every member after it.
        /// </summary>
        public enum EDeviceType
        {
            None = 0,
            A40v2,
            A40v3,
            A60,
            N300,
            N600,
            A20,
            A20v3,
            A10v3,
            E53,
            CountisCi,
            CMv2,
            AP,
            E33,
            E34,
            E43,
            E44,
            E63,
            ECI,
            ECI2,
            ECI3,
            A14,
            A30
            
        }


        #region Variables
        private string m_ProductName;
        private int? m_ProductID;
        #endregion
        #region Constructors
        public CProductInfo()
        {
        }
        #endregion
        #region Data Member
        [DataMember]
        public string ProductName
        {
            get { return m_ProductName; }
            set { m_ProductName = value; }
        }
        [DataMember]
        public int? ProductID
        {
            get { return m_ProductID; }
            set { m_ProductID = value; }
        }
        #endregion

        #region Implementation of CValue
        public override string Value
        {
            // Null when no name has been set.
            get { return ProductName; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        public override string DefaultUnit
        {
            get { return string.Empty ; }
        }
        #endregion
    }
}
