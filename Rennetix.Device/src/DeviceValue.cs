using System;
using System.Collections.Generic;

using log4net;

using Rennetix.Services;

namespace Rennetix.Device
{
    /// <summary>
    /// Pairs the raw protocol value of one data point with the CValue it publishes. Subclasses
    /// define how the first is converted into the second in UpdateServiceValue.
    /// </summary>
    public abstract class DeviceValue
    {
        private ILog m_Log = LogManager.GetLogger(typeof(DeviceValue));

        public Protocol.Protocol Protocol { get; set; }
        public BaseDevice BaseDevice { get; set; }
        public Protocol.ServiceCfg Cfg { get; set; }

        /// <summary>
        /// Internal full protocole data
        /// </summary>
        protected IProtoValue m_protoValue;
        /// <summary>
        /// Publish device data
        /// </summary>
        protected CValue m_serviceValue;

        protected DeviceValue()
        {
        }

        protected DeviceValue(IProtoValue protoValue, CValue serviceValue)
        {
            m_protoValue = protoValue;
            m_serviceValue = serviceValue;
        }

        protected virtual IProtoValue ProtoValue
        {
            get { return this.m_protoValue; }
        }
        protected virtual CValue ServiceValue
        {
            get { return this.m_serviceValue; }
            set { this.m_serviceValue = value; }
        }

        /// <summary>
        /// This method is used to create new service values from other service values
        /// after a read forced using the <see cref="ReadServiceForced"/> call
        /// The implementation of this method has to ensure proper conversion and instanciation
        /// of the new service values.
        /// </summary>
        /// <param name="l_results"> the list of command results that have been executed for this service</param>
        /// <returns></returns>
        public virtual bool ComputeReferencedServicesResults(List<ICmdResult> l_results)
        {
            return false;
        }

        /// <summary>
        /// Cette méthode ne doit pas etre appelé, il faut utilisé Services.UpdateValue
        /// Met à jour les informations fournies
        /// </summary>
        /// <param name="new_info"></param>
        public bool UpdateServiceWith(object new_info, object cacheParam)
        {
            // Locks on the instance so the protocol update, the recomputed service value and the
            // read date change together for any caller that locks the same object.
            lock (this)
            {
                // The service value is recomputed only when the protocol value reports a change.
                // The read date below is stamped on every call, so an unchanged read still counts
                // as fresh.
                bool b_has_changed = this.m_protoValue.UpdateWith(new_info);

                if (b_has_changed)
                {
                    this.UpdateServiceValue(cacheParam);
                }
                // SetLastReadDate dereferences m_serviceValue, so a service value must exist
                // before the first update.
                this.SetLastReadDate(cacheParam, DateTime.Now);
                return b_has_changed;
            }
        }

        protected abstract void UpdateServiceValue(object cacheParam);

        /// <summary>
        /// Internal call to method <see cref="Protocol.Protocol.ReadServiceForced()"/>
        /// </summary>
        /// <param name="s_dev_name">Deveice instance name</param>
        /// <returns>return result of operation</returns>
        public virtual ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // Reads with this instance's own Cfg and passes no value object to the protocol.
            return Protocol.ReadServiceForced(s_dev_name, Cfg, null, param);
        }

        public virtual ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // Writes the protocol value this instance holds, not the value argument. Callers must
            // store the new value first through SetServiceValue, as Service does.
            return protocol.WriteServiceForced(s_dev_name, service, this.ProtoValue, null);
        }

        public virtual ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, CValue value, Protocol.Protocol protocol, object param)
        {
            return protocol.WriteServiceForced(s_dev_name, service, this.ProtoValue, param);
        }

        /// <summary>
        /// This method could be implemented to check if service is available
        /// Call in the device after reading its identification
        /// </summary>
        /// <param name="serviceCfg"></param>
        /// <param name="protocol"></param>
        /// <returns>true if service should be supported</returns>
        public virtual bool CheckTheAvailablityOfThisService(Protocol.ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            return true;
        }

        /// <summary>
        /// Returns the service value data filtered with "fromThisDateUntilNow"; device values
        /// override it to apply the filter.
        /// </summary>
        /// <param name="fromThisDateUntilNow">Date from when we want to get data</param>
        /// <returns>the service value filtered by date</returns>
        public virtual CValue GetValueFilteredByDate(DateTime? fromThisDateUntilNow)
        {
            // By default the date is ignored and the whole value is returned.
            return GetServiceValue();
        }

        public virtual CValue GetServiceValue(object param = null)
        {
            return ServiceValue;
        }

        public virtual void SetServiceValue(CValue newValue, Object param = null)
        {
            ServiceValue = newValue;
        }

        /// <summary>
        /// Can be overriden to initialize resources used by the device value
        /// </summary>
        public virtual void Init()
        {
            //Noop
        }

        /// <summary>
        /// Can be overriden to unload resources used by the device value
        /// </summary>
        public virtual void UnloadDeviceValue()
        {
        }

        public virtual DateTime? LastReadDate(object param)
        {
            // Null when no service value has been set.
            return this.m_serviceValue?.LastUpdateDate;
        }

        public virtual void SetLastReadDate(object param, DateTime date)
        {
            this.m_serviceValue.LastUpdateDate = date;
        }
    }
}
