/*
 * Keeps one shared manager that loads four modules by reflection from the concentrator assembly
 * and hands them out through properties and a list. IocCreate must run before the properties are
 * read, or they return null. Each loaded object is cast with as, so a failed load or a type
 * mismatch leaves null, and that null is still added to ModulesList.
 */
using Rennetix.Modules;
using Rennetix.Modules.Cache;
using Rennetix.Modules.Notifier;
using Rennetix.Protocol;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Rennetix.Manager
{
    public class SingManager
    {
        
        private static SingManager m_Instance;
        public static SingManager Instance
        {
            get
            {
                // The instance is built on the first read of Instance, and later reads return that
                // same object.
                if (m_Instance == null)
                {
                    m_Instance = new SingManager();
                }
                return m_Instance;
            }
        }


        log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(SingManager));
        
        Rennetix.Modules.Cache.ICache m_cache = null;
        INotifier m_SyncNotifier = null;
        INotifier m_FreqNotifier = null;
        IClientTask m_RegWatcher = null;
        Rennetix.Modules.IModule m_Polling = null;
        Rennetix.Modules.IModule m_DcsDiagnosticMgr = null;
        Rennetix.Modules.IModule m_DeviceVersionMgr = null;
        List<Rennetix.Modules.IModule> m_ModulesList = new List<Rennetix.Modules.IModule>();

        /// <summary>
        /// The order of the Add calls fixes the list order: cache, version manager, polling, DCS
        /// diagnostic. Calling this again replaces the fields and appends four more entries.
        /// </summary>
        public void IocCreate()
        {
            m_cache = MyCreateInstance("Rennetix.Concentrator.dll", "Rennetix.Concentrator.Cache.DfltCache", null) as Rennetix.Modules.Cache.ICache;
            m_ModulesList.Add(m_cache);
            m_DeviceVersionMgr = MyCreateInstance("Rennetix.Concentrator.dll", "Rennetix.Concentrator.Diagnostic.DeviceVersionManager", null) as Rennetix.Modules.IModule;
            m_ModulesList.Add(m_DeviceVersionMgr);
            m_Polling = MyCreateInstance("Rennetix.Concentrator.dll", "Rennetix.Concentrator.Diagnostic.Polling", null) as Rennetix.Modules.IModule;
            m_ModulesList.Add(m_Polling);
            m_DcsDiagnosticMgr = MyCreateInstance("Rennetix.Concentrator.dll", "Rennetix.Concentrator.Diagnostic.DcsDiagnosticManager", null) as Rennetix.Modules.IModule;
            m_ModulesList.Add(m_DcsDiagnosticMgr);
        }

        /// <summary>
        /// Returns null when the assembly is not found, when no type matches class_name, or when
        /// any exception is thrown, since the catch discards it. The name is matched
        /// case-insensitively, and null class_params picks the parameterless constructor.
        /// </summary>
        private object MyCreateInstance(string assembly_name, string class_name, object[] class_params)
        {
            object instance = null;
            try
            {
                var assembly = AssemblyManager.Instance.GetAssembly(assembly_name);
                if (assembly != null)
                    instance = assembly.CreateInstance(class_name, true, BindingFlags.Default, null, class_params, System.Globalization.CultureInfo.InvariantCulture, null);
            }
            catch (Exception)
            {
            }
            return instance;
        }




        public Rennetix.Modules.Cache.ICache CacheMgr
        {
            get { return m_cache; }
        }

        public Rennetix.Modules.IModule PollingMgr
        {
            get { return m_Polling; }
        }
        public Rennetix.Modules.IModule DeviceVersionMgr
        {
            get { return m_DeviceVersionMgr; }
        }
        public Rennetix.Modules.IModule DcsDiagnosticMgr
        {
            get { return m_DcsDiagnosticMgr; }
        }



        /// <summary>
        /// Returns the live list rather than a copy, so callers that change it change the manager's
        /// own list.
        /// </summary>
        public List<Rennetix.Modules.IModule> ModulesList
        {
            get { return m_ModulesList; }
        }
    }
}
