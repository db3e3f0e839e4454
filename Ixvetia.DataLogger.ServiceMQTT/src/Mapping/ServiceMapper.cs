/*
 * Turns a service name into its mapped name using service-mapping.json and, for indexed services,
 * appends an index.
 */
using System;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.Framework.Extension;
using System.Collections.Generic;

namespace Ixvetia.DataLogger.ServiceMQTT.Mapping
{
    internal class ServiceMapper
    {
        Dictionary<string, string> _serviceNameMapping;
        string _indexedServices;

        public ServiceMapper(string indexedServices)
        {
            _indexedServices = indexedServices;
            var serializer = new Serializer();
			// The mapping file is read once, at construction, from a path relative to the current
			// directory.
			_serviceNameMapping = serializer.DeserializeWithJsonSerializer<Dictionary<string, string>>("Mapping/service-mapping.json");
		}

        internal string Map(string serviceName, int index)
        {
            string serviceNamePattern = serviceName.TrimEndDigits();
            string indexPattern = serviceName.Right(serviceNamePattern);
            bool isIndexed = false;

            if (indexPattern.IsNullOrEmpty())
            {
                // _indexedServices is a single string, so this is a substring test: "Meter" is
                // also found in "Meters".
                isIndexed = _indexedServices.Contains(serviceName);
                if (_serviceNameMapping.ContainsKey(serviceName))
                {
                    serviceName = _serviceNameMapping[serviceName];
                }
            }
            else
            {
                // The numeric suffix replaces the index argument, and int.Parse throws if the
                // suffix is too large for an int.
                index = int.Parse(indexPattern);
                var mappingKey = serviceName.TrimEndDigits();
                if (_serviceNameMapping.ContainsKey(mappingKey))
                {
                    // The name counts as indexed only when its base is in the mapping. Otherwise
                    // it keeps its digits and gets no further suffix.
                    isIndexed = true;
                    serviceName = _serviceNameMapping[mappingKey];
                }  
            }

            // An index of 0 adds no suffix. For example, if the mapping gives "X" and the index is
            // 2, the result is "X2".
            if (isIndexed && index != 0)
            {
                serviceName = $"{ serviceName }{ index }";
            }

            return serviceName;
        }
    }
}
