namespace Rennetix.Services
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Read Modbus Generic Param Object Class
    /// </summary>
    [DataContract]
    public class CReadModbusGenericParam : CParam
    {
        /// <summary>
        /// Gets or sets the string identifier of the generic service.
        /// </summary>
        /// <value>
        /// The service label.
        /// </value>
        [DataMember]
        public string ServiceLabel { get; set; }

        /// <summary>
        /// Gets or sets the unit of the value returned for this service.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the Modbus function code of this service.
        /// </summary>
        /// <value>
        /// The function code.
        /// </value>
        [DataMember]
        public int FunctionCode { get; set; }

        /// <summary>
        /// Gets or sets the Modbus start address of this service.
        /// </summary>
        /// <value>
        /// The start address.
        /// </value>
        [DataMember]
        public int StartAddress { get; set; }

        /// <summary>
        /// Gets or sets the length (in words) of data returned by this service.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        [DataMember]
        public int Len { get; set; }

        /// <summary>
        /// Gets or sets the type of the data (unsigned short, float, uint, ...).
        /// </summary>
        /// <value>
        /// The type of the data.
        /// </value>
        [DataMember]
        public DataType DataType { get; set; }

        /// <summary>
        /// Gets or sets service type.
        /// </summary>
        /// <value>
        /// The service type.
        /// </value>
        [DataMember]
        public string ServiceType { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a CReadModbusGenericParam, including null, is never equal.
            bool result = false;
            if (obj is CReadModbusGenericParam)
            {
                // Equality covers label, start address, length, data type and service type only.
                // FunctionCode and Unit are not compared, so two params that differ only in those
                // fields are equal.
                result = string.Compare((obj as CReadModbusGenericParam).ServiceLabel, this.ServiceLabel) == 0 ? true : false;
                // Each later check can only turn the result to false, never back to true.
                result = (obj as CReadModbusGenericParam).StartAddress == this.StartAddress ? result : false;
                result = (obj as CReadModbusGenericParam).Len == this.Len ? result : false;
                result = (obj as CReadModbusGenericParam).DataType == this.DataType ? result : false;
                // string.Compare is case-sensitive here, and two null service types count as
                // equal.
                result = string.Compare((obj as CReadModbusGenericParam).ServiceType, this.ServiceType) == 0 ? result : false;
            }

            return result;
        }
    }
}
