using log4net;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Rennetix.Protocol
{
	/// <summary>
	/// Process-wide cache of loaded assemblies, their types by simple name, and one created
	/// instance per type name.
	/// </summary>
	public class AssemblyManager
	{
		/// <summary>
		/// Singleton property
		/// </summary>
		private static AssemblyManager _instance;

		/// <summary>
		/// Log manager
		/// </summary>
		ILog _logger = LogManager.GetLogger(typeof(AssemblyManager));

		private ConcurrentDictionary<string, ConcurrentDictionary<string, Type>> _typesByAssemblyName = new ConcurrentDictionary<string, ConcurrentDictionary<string, Type>>();
		private ConcurrentDictionary<string, Assembly> _assemblies = new ConcurrentDictionary<string, Assembly>();
		private ConcurrentDictionary<string, Dictionary<string, Object>> _instanceByAssemblyName = new ConcurrentDictionary<string, Dictionary<string, Object>>();

		/// <summary>
		/// Get the instance of the manager.
		/// </summary>
		public static AssemblyManager Instance
		{
			get
			{
				// Lazy creation without a lock; two first callers on different threads can each
				// build an instance.
				if (_instance == null)
				{
					_instance = new AssemblyManager();
				}

				return _instance;
			}
		}

		/// <summary>
		/// Private .ctor for singleton
		/// </summary>
		private AssemblyManager()
		{
		}

		/// <summary>
		/// Get the type needed.
		/// </summary>
		/// <param name="assemblyName">The name of the assembly.</param>
		/// <param name="serviceName">The name of the service.</param>
		/// <returns>The service's type.</returns>
		public Type GetType(string assemblyName, string serviceName)
		{
			Type type;

			// Types of an assembly are indexed once; later calls go straight to the cached
			// dictionary.
			if (!_typesByAssemblyName.ContainsKey(assemblyName))
			{
				ConcurrentDictionary<string, Type> typesByServiceName = new ConcurrentDictionary<string, Type>();
				var assembly = GetAssembly(assemblyName);
				// Enums and nested types are skipped, so only top-level classes can be found by
				// simple name.
				foreach (var itemType in assembly.GetTypes().Where(item => !item.IsEnum && !item.IsNested))
				{
					// Two types with the same simple name in different namespaces collide; the
					// first one kept wins and the rest are logged.
					if (!typesByServiceName.TryAdd(itemType.Name, itemType))
					{
						_logger.ErrorFormat("Service already exist::Assembly={0}::Service={1}", assemblyName, serviceName);
					}
				}
				// This fallback result is overwritten by the lookup below, so only the simple-name
				// index decides the returned type.
				if (!typesByServiceName.TryGetValue(serviceName, out type))
				{
					type = assembly.GetType(serviceName);
				}
				_typesByAssemblyName.TryAdd(assemblyName, typesByServiceName);
			}

			// Returns null when the service name is not a top-level type name of the assembly.
			_typesByAssemblyName[assemblyName].TryGetValue(serviceName, out type);

			return type;
		}

		/// <summary>
		/// Gets the assembly.
		/// </summary>
		/// <returns>The assembly.</returns>
		/// <param name="assemblyName">Name of the assembly.</param>
		public Assembly GetAssembly(string assemblyName)
		{
			Assembly assembly = null;
			try
			{
				// Loaded assemblies are reused, so a path is loaded from disk only once.
				if (!_assemblies.TryGetValue(assemblyName, out assembly))
				{
					// A null name means the executing assembly; a null key is then passed to
					// TryAdd, which throws and lands in the catch.
					assembly = assemblyName != null ? Assembly.LoadFrom(assemblyName) : Assembly.GetExecutingAssembly();
					_assemblies.TryAdd(assemblyName, assembly);
				}
			}
			catch
			{
				// Load failures are logged and null is returned instead of throwing.
				_logger.Error(string.Format("Unable to load the assembly::Assembly={0}", assemblyName));
			}

			return assembly;
		}

		/// <summary>
		/// Gets the instance of requested type.
		/// </summary>
		/// <returns>The instance.</returns>
		/// <param name="assemblyName">Assembly name.</param>
		/// <param name="typeName">Type name.</param>
		internal object GetInstance(string assemblyName, string typeName)
		{
			// Each type name yields one shared instance per assembly, created on first request and
			// reused afterwards.
			Object obj;
			var assembly = GetAssembly(assemblyName);

			if (!_instanceByAssemblyName.ContainsKey(assemblyName))
            {
				_instanceByAssemblyName.TryAdd(assemblyName, new Dictionary<string, Object>());
            }
			if (!_instanceByAssemblyName[assemblyName].ContainsKey(typeName))
			{
				// Type name matching here ignores case.
				obj = assembly.CreateInstance(typeName, true);
				// The inner dictionary is not thread-safe; concurrent first requests for the same
				// type can throw on Add.
				_instanceByAssemblyName[assemblyName].Add(typeName, obj);
			}
			else
			{
				obj = _instanceByAssemblyName[assemblyName][typeName];
			}
			return obj;
		}
	}
}
