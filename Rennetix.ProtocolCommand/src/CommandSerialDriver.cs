/*
 * A serial driver that serves as its own master. Connect first sets Master through CreateMaster,
 * then opens the base serial link only if a master was found. Master is null until Connect has
 * run.
 */
using Rennetix.Driver;
using Rennetix.DriverSerial;
using log4net;
using System;

namespace Rennetix.ProtocolCommand
{
    public interface ICommandDriver : IDisposable
    {
        DriverSerial.DriverSerial CreateMaster();
        DriverSerial.DriverSerial Master { get; }
    }

    public class CommandSerialDriver : DriverSerial.DriverSerial, ICommandDriver
    {
        private DriverSerial.DriverSerial m_Master = null;

        public CommandSerialDriver(DriverCfg driverCfg)
            : base(driverCfg)
        {
        }

        public DriverSerial.DriverSerial Master
        {
            get { return m_Master; }
        }

        /// <summary>
        /// Returns this driver when Port is set, otherwise null.
        /// </summary>
        public DriverSerial.DriverSerial CreateMaster()
        {
            DriverSerial.DriverSerial drvMaster = null;

            if (Port != null)
            {
                drvMaster = this;
            }

            return drvMaster;
        }

        public override bool Connect()
        {
            bool connect = false;

            // Runs on every Connect, so Master tracks the current Port.
            m_Master = CreateMaster();

            if (m_Master != null)
            {
                connect = base.Connect();
            }

            return connect;
        }
    }
}
