/*
 * Finds a type by its simple name inside Rennetix.services.dll, which is loaded from the folder of
 * the executing assembly. It returns null and logs at info level when no type matches.
 */
using Ixvetia.RemoteReading.Message;
using Ixvetia.RemoteReading.Dto;
using log4net;
using Ixvetia.RemoteReading.Client;
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.ServiceModel;
using Rennetix.WCFClient.Base;
using Rennetix.ConfigClient;
using Rennetix.ScheduleClient;
using Rennetix.DCSClient;

namespace Ixvetia.RemoteReading.Service
{
    static class Factory
    {
        static ILog s_logger = LogManager.GetLogger(typeof(Factory));

        public static Type CreateDeviceServiceType( String deviceServiceName )
        {
            Type deviceServiceType = null;

            String dirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Assembly.LoadFile throws if the DLL is absent from that folder, so a missing file
            // ends in an exception rather than a null result.
            Assembly assemblyServices = Assembly.LoadFile(Path.Combine(dirPath, "Rennetix.services.dll"));

            // The comparison uses Name, not FullName, so namespaces are ignored; if two types
            // share a simple name, the first one returned by GetTypes is chosen.
            deviceServiceType = assemblyServices.GetTypes().FirstOrDefault(type => type.Name == deviceServiceName);

            if (deviceServiceType == null)
            {
                s_logger.InfoFormat("Unable to find the Type of the service::ServiceName={0}", deviceServiceName);
            }

            return deviceServiceType;
        }
    }
}
