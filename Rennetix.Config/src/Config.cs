/*
 * WCF service for the config interface. AddCfgElt gets the manager that matches the element from a
 * factory and runs its DoTheJob; BrowseElt gets a browse manager from another factory and returns
 * what it yields. Both calls time themselves and log the request, the result and the elapsed
 * milliseconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using log4net;
using Rennetix.ConfigBothSidesItf.CfgElt;
using Rennetix.ConfigBothSidesItf.BrowseElt;
using Rennetix.Base.Model;
using Rennetix.Config.CfgElt;
using Rennetix.Config.BrowseElt;

namespace Rennetix.Config
{
    /// <summary>
    /// Single instance with single concurrency makes WCF use one Config object and run its calls
    /// one at a time, which serializes this service's use of the shared database context.
    /// UseSynchronizationContext=false stops calls from being marshaled to the host's
    /// synchronization context.
    /// </summary>
    [ServiceBehavior(InstanceContextMode= InstanceContextMode.Single, ConcurrencyMode= ConcurrencyMode.Single, UseSynchronizationContext=false)]
    public class Config : ConfigBothSidesItf.IConfig
    {
        private ILog m_log = LogManager.GetLogger(typeof(Config));
            
        public Config()
        {
            LogConstructor();
        }


        public bool AddCfgElt(Rennetix.ConfigBothSidesItf.CfgElt.CfgEltBase elt)
        {
            var stopWatch = Stopwatch.StartNew();
            var result = false;

            m_log.DebugFormat("Call of AddCfgElt");

            // When the factory returns null, no job runs and false is returned.
            CfgEltBaseMgt eltMgt = CfgEltMgtFactory.GetCfgElt(elt);
            if (eltMgt != null)
            {
                result = eltMgt.DoTheJob();
            }

            m_log.InfoFormat("AddCfgElt::Request={0}::Result={1}::Elapsed time={2}", elt, result, stopWatch.ElapsedMilliseconds);

            return result;
        }
        
        public List<ModelBase> BrowseElt(BrowseEltBase elt) 
        {
            var stopWatch = Stopwatch.StartNew();

            IEnumerable<ModelBase> result = null;

            m_log.DebugFormat("Call end of BrowseElt");

            BrowseEltBaseMgt eltMgt = BrowseEltMgtFactory.GetBrowseElt(elt);
            if (eltMgt != null)
            {
                result = eltMgt.Browse();
            }

            // Callers always get a list: a missing manager or a null browse result becomes an
            // empty list.
            if (result == null)
            {
                result = new List<ModelBase>();
            }

            m_log.InfoFormat("BrowseElt::Request={0}::Result={1}::Elasped time={2}", elt, result.Count(), stopWatch.ElapsedMilliseconds);

            return result.ToList();
        }
        
        private string LogConstructor()
        {
            var log = string.Format("{0}::Thread={1}", GetType().Name, System.Threading.Thread.CurrentThread.ManagedThreadId);

            ServiceBehaviorAttribute behaviorAttribute = null;
            // When the object is built outside a service operation there is no OperationContext,
            // so only the type name and the thread id are logged.
            if (OperationContext.Current != null)
            {
                log += string.Format("::SessionId={0}::InstanceContext={1}",
                    OperationContext.Current.SessionId,
                    OperationContext.Current.InstanceContext.GetHashCode());

                behaviorAttribute = OperationContext.Current.Host.Description.Behaviors.OfType<ServiceBehaviorAttribute>().FirstOrDefault();
            }
            if (behaviorAttribute != null)
            {
                log += string.Format("ConcurrencyMode={0}::InstanceContextMode={1}", behaviorAttribute.ConcurrencyMode,
                    behaviorAttribute.InstanceContextMode);
            }

            m_log.Info(log);
            return log;
        }


    }

}
