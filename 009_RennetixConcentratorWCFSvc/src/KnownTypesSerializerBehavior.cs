using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.Xml;
using Rennetix.Services;
using Rennetix.Services.Diagnostic;

namespace Rennetix.ConcentratorWCFSvc
{
    /// <summary>
    /// Serializer of the concentrator operations: it knows the data contracts of the Rennetix
    /// assemblies loaded when the first message goes, and the classes behind the interfaces of the
    /// contract, and carries System.Type through TypeSurrogate.
    /// </summary>
    public class KnownTypesSerializerBehavior : DataContractSerializerOperationBehavior
    {
        private static readonly Type[] s_interfaces = { typeof(ICmdResult), typeof(IDiagnostic), typeof(IDiagnosticResult) };
        private static readonly Lazy<List<Type>> s_knownTypes = new Lazy<List<Type>>(FindKnownTypes);

        public KnownTypesSerializerBehavior(OperationDescription operation) : base(operation)
        {
            DataContractSurrogate = new TypeSurrogate();
        }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return new DataContractSerializer(type, name, ns, WithKnownTypes(knownTypes), MaxItemsInObjectGraph, IgnoreExtensionDataObject, false, DataContractSurrogate);
        }

        public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
        {
            return new DataContractSerializer(type, name, ns, WithKnownTypes(knownTypes), MaxItemsInObjectGraph, IgnoreExtensionDataObject, false, DataContractSurrogate);
        }

        private static IEnumerable<Type> WithKnownTypes(IList<Type> knownTypes)
        {
            return (knownTypes ?? new Type[0]).Union(s_knownTypes.Value);
        }

        private static List<Type> FindKnownTypes()
        {
            IEnumerable<Type> types = AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => !assembly.IsDynamic && assembly.GetName().Name.StartsWith("Rennetix.", StringComparison.Ordinal))
                .SelectMany(assembly =>
                {
                    try
                    {
                        return assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        return ex.Types.Where(type => type != null).ToArray();
                    }
                });
            // Exceptions are ISerializable and may not stand among data contracts.
            return types.Where(type => (type.IsEnum || (type.IsClass && !type.IsAbstract)) && type.IsVisible && !type.ContainsGenericParameters
                    && !typeof(ISerializable).IsAssignableFrom(type)
                    && (type.IsDefined(typeof(DataContractAttribute), false) || type.IsDefined(typeof(CollectionDataContractAttribute), false)
                        || s_interfaces.Any(contract => contract.IsAssignableFrom(type))))
                .Concat(new[] { typeof(TypeSurrogate.TypeName) })
                .ToList();
        }
    }
}
