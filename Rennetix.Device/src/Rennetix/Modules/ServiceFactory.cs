/*
 * Creates service instances through one shared factory object. CreateService builds a
 * ComplexService when the config is a ComplexServiceCfg and a Service otherwise, passing along the
 * final service name, protocol and owning device.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.Modules
{
   public  class ServiceFactory
   {
       #region Singleton Design Pattern
       private ServiceFactory()
       {

       }
       private static readonly ServiceFactory _Instance = new ServiceFactory();
       public static ServiceFactory Instance { get { return _Instance; } }

       #endregion
       public IService CreateService(string finaleServiceName,IServiceCfg cfg, Rennetix.Protocol.Protocol protocol,BaseDevice baseDev)
       {
           IService serviceCreated = null;
           if (cfg is ComplexServiceCfg)
           {
               serviceCreated = new Rennetix.Device.ComplexService(finaleServiceName, cfg as ComplexServiceCfg, protocol,baseDev);
           }
           else
           {
               // Any other config is passed through an as-cast, which yields null for configs that
               // are not ServiceCfg.
               serviceCreated = new Rennetix.Device.Service(finaleServiceName, cfg as ServiceCfg, protocol, baseDev);
           }

           return serviceCreated;
       }
    }
}
