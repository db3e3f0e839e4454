using Ixvetia.EnergyServer.CEP.Core;
using Ixvetia.EnergyServer.Model;
using System;

namespace Ixvetia.EnergyServer.Infrastructure.Event
{
    /// <summary>
    /// Represent energy data
    /// </summary>
    public class EnergyData
    {
        /// <summary>
        /// Time stamp for data
        /// </summary>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Corresponded key configured for the data
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Value of energy data
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Nature of data
        /// </summary>
        public byte Quality { get; set; }

        /// <summary>
        /// Reason why the data was not correctly acquired
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// Related variable
        /// </summary>
        public Variable Variable { get; set; }

        /// <summary>
        /// Device where Variable is attached
        /// </summary>
        public Device Device { get; set; }
    }
}
