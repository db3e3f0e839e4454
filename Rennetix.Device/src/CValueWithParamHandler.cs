/*
 * Keeps one CValue per request parameter, with a null parameter standing for a default load-number
 * parameter of 1. Each value's last read date is kept in that CValue's own LastUpdateDate. Lookups
 * scan the dictionary and compare with the stored key's Equals, so parameters match by equality
 * rather than by reference. DeviceValueWithParam forwards its value and read-date overrides to a
 * private handler, giving each device value its own per-parameter store.
 */
using log4net;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.Device
{
    public class CValueWithParamHandler
    {
        /// <summary>
        /// Logger for this class
        /// </summary>
        private static readonly ILog _Log = LogManager.GetLogger(typeof(CValueWithParamHandler));

        private Dictionary<object, DateTime> _lastReadDateByParam = new Dictionary<object, DateTime>();

        private Dictionary<object, Rennetix.Services.CValue> _lastValueByParam = new Dictionary<object, Rennetix.Services.CValue>();

        /// <summary>
        /// Key substituted whenever a caller passes null, so reads and writes without a parameter
        /// share one entry.
        /// </summary>
        private object _defaultParam = new CLoadNumberParam(1);
        private string _serviceName = "";

        public CValueWithParamHandler() { }
        /// <summary>
        /// Stores the initial value under the default key and remembers its ServiceName for values
        /// created later.
        /// </summary>
        public CValueWithParamHandler(Rennetix.Services.CValue defaultValue)
        {
            _serviceName = defaultValue.ServiceName;
            this.SetServiceValue(defaultValue);
        }

        /// <summary>
        /// Only updates an existing entry by writing the date into the stored CValue. With no entry
        /// for the parameter, the date is dropped.
        /// </summary>
        public void SetLastReadDate(object param, DateTime date)
        {
            if (_lastValueByParam != null)
            {
                if (param == null)
                    param = _defaultParam;

                var entry = _lastValueByParam.FirstOrDefault((k) => k.Key.Equals(param));

                if (entry.Key != null)
                {
                    _lastValueByParam[entry.Key].LastUpdateDate = date;
                }
            }
        }
        /// <summary>
        /// Returns DateTime.MinValue, not null, when no value is stored for the parameter.
        /// </summary>
        public DateTime? LastReadDate(object param)
        {
            var res = new DateTime?(DateTime.MinValue);
            if (param == null)
                param = _defaultParam;

            var entry = _lastValueByParam.FirstOrDefault((k) => k.Key.Equals(param));

            if (entry.Key != null && entry.Value!=null)
            {
                res = entry.Value.LastUpdateDate; 
            }

            return res;
        }
        /// <summary>
        /// Returns null and logs at debug level when the parameter has no entry.
        /// </summary>
        public Rennetix.Services.CValue GetServiceValue(object param = null)
        {
            Rennetix.Services.CValue res = null;

            if (param == null)
                param = _defaultParam;

            var entry = _lastValueByParam.FirstOrDefault((k) => k.Key.Equals(param));

            if (entry.Key != null)
            {
                res = entry.Value;
            }
            else
            {
                _Log.Debug(string.Format("Entry key doesn't exist in the ServiceValue property dictionnary::Key=${0}", param));
            }

            return res;
        }
        /// <summary>
        /// Replaces the value under a matching key, or adds a new entry keyed by the caller's
        /// parameter.
        /// </summary>
        public void SetServiceValue(Rennetix.Services.CValue newValue, object param = null)
        {
            if (_lastValueByParam != null)
            {
                if (param == null)
                    param = _defaultParam;

                var entry = _lastValueByParam.FirstOrDefault((k) => k.Key.Equals(param));

                if (entry.Key != null)
                {
                    _lastValueByParam[entry.Key] = newValue;
                }
                else
                {
                    _lastValueByParam.Add(param, newValue);
                }
            }
        }

        /// <summary>
        /// Creates a value only when none is stored. The type is built through its parameterless
        /// constructor, named after the handler's service name and stored under the parameter. A
        /// type that cannot be created or is not a CValue surfaces as ArgumentException.
        /// </summary>
        public CValue GetOrCreateServiceValue(object param, Type cValueTypeToCreate)
        {
            var res = GetServiceValue(param);

            if (res == null)
            {
                try
                {
                    res = (Activator.CreateInstance(cValueTypeToCreate, null) as Rennetix.Services.CValue);
                    res.ServiceName = this._serviceName;
                }
                catch (Exception exp)
                {
                    throw new ArgumentException("GetOrCreateServiceValue: The Type to create is not a CValue Type", "", exp.InnerException);
                }
                SetServiceValue(res, param);
            }

            return res;
        }
    }

    public abstract class DeviceValueWithParam : DeviceValue
    {
        private CValueWithParamHandler _valuesHandler = new CValueWithParamHandler();
        public override DateTime? LastReadDate(object param)
        {
            return _valuesHandler.LastReadDate(param);

        }

        public override void SetLastReadDate(object param, DateTime date)
        {
            _valuesHandler.SetLastReadDate(param, date);
        }

        public override Rennetix.Services.CValue GetServiceValue(object param = null)
        {
            return _valuesHandler.GetServiceValue(param);
        }

        public override void SetServiceValue(Rennetix.Services.CValue newValue, object param = null)
        {
            _valuesHandler.SetServiceValue(newValue, param);
        }

        protected Rennetix.Services.CValue GetOrCreateServiceValue(object param, Type cValueTypeToCreate)
        {
            return _valuesHandler.GetOrCreateServiceValue(param, cValueTypeToCreate);
        }
    }
}
