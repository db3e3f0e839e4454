/*
 * Describes one generic Modbus read as a set of serializable parameters: a label, a unit, a
 * function code, a start address, a length, a data type and a service type. Each field is a plain
 * get/set pair with no checks. Ranges, such as a non-negative start address or a positive length,
 * are left to the code that uses these values. Equals decides whether two requests match, using
 * some of these fields.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// ReadModbusGeneric parameter container.
    /// </summary>
    [DataContract]
    public class CReadModbusGenericParam : CParam
    {
        private string serviceLabel;
        private string unit;
        private int functionCode;
        private int startAddress;
        private int length;
        private DataType dataType;
        private string serviceType;
        /// <summary>
        /// ServiceLabel accessor.
        /// </summary>
        [DataMember]
        public string ServiceLabel
        {
            get { return serviceLabel; }
            set { serviceLabel = value; }
        }
        /// <summary>
        /// Unit accessor.
        /// </summary>
        [DataMember]
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        /// <summary>
        /// FunctionCode accessor.
        /// </summary>
        [DataMember]
        public int FunctionCode
        {
            get { return functionCode; }
            set { functionCode = value; }
        }
        /// <summary>
        /// StartAddress accessor.
        /// </summary>
        [DataMember]
        public int StartAddress
        {
            get { return startAddress; }
            set { startAddress = value; }
        }
        /// <summary>
        /// Len accessor.
        /// </summary>
        [DataMember]
        public int Len
        {
            get { return length; }
            set { length = value; }
        }
        /// <summary>
        /// DataType accessor.
        /// </summary>
        [DataMember]
        public DataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        /// <summary>
        /// ServiceType accessor.
        /// </summary>
        [DataMember]
        public string ServiceType
        {
            get { return serviceType; }
            set { serviceType = value; }
        }
        /// <summary>
        /// Overrides the Equals method.
        /// </summary>
        /// <param name="obj">object to compare.</param>
        /// <returns>returns whether object is equal.</returns>
        public override bool Equals(object obj)
        {
            // Anything that is not a CReadModbusGenericParam, including null, leaves this false.
            bool status = false;
            if (obj is CReadModbusGenericParam)
            {
                status = (String.Compare((obj as CReadModbusGenericParam).ServiceLabel as string, ServiceLabel) == 0)? status: false;
                // The result is set here from the start address alone. Each later line keeps it
                // only when its own field also matches, so equality needs the same StartAddress,
                // Len, DataType and ServiceType. FunctionCode and Unit are not compared.
                status = ((obj as CReadModbusGenericParam).StartAddress == StartAddress) ? true : false;
                status = ((obj as CReadModbusGenericParam).Len == Len) ? status : false;
                status = ((obj as CReadModbusGenericParam).DataType == DataType) ? status : false;
                // String.Compare here is case-sensitive and culture-sensitive, and two null
                // service types count as equal.
                status = (String.Compare((obj as CReadModbusGenericParam).ServiceType as string, ServiceType) == 0) ? status : false;
            }
            return status;
        }
    }
}
