using System;
using System.Collections.Generic;
using System.IO;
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
    /// Serializer of the concentrator operations: it knows the data contracts (and the classes
    /// below them) of the Rennetix assemblies beside the program or loaded, and the classes behind
    /// the interfaces of the contract, and carries System.Type through TypeSurrogate.
    /// </summary>
    public class KnownTypesSerializerBehavior : DataContractSerializerOperationBehavior
    {
        private static readonly Type[] s_interfaces = { typeof(ICmdResult), typeof(IDiagnostic), typeof(IDiagnosticDriver), typeof(IDiagnosticResult) };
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
            // The Rennetix assemblies beside the program are loaded first, so the device, driver and
            // protocol classes are known before anything has used them.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Rennetix.*.dll"))
            {
                try
                {
                    Assembly.Load(AssemblyName.GetAssemblyName(file));
                }
                catch (Exception)
                {
                }
            }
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
            // Exceptions are ISerializable and may not stand among data contracts; a type the
            // serializer refuses is left out, and of two types under one contract name the first
            // is kept.
            XsdDataContractExporter exporter = new XsdDataContractExporter();
            Dictionary<XmlQualifiedName, Type> known = new Dictionary<XmlQualifiedName, Type>();
            foreach (Type type in types.Where(type => (type.IsEnum || (type.IsClass && !type.IsAbstract)) && type.IsVisible && !type.ContainsGenericParameters
                    && !typeof(ISerializable).IsAssignableFrom(type)
                    && (IsDataContract(type) || s_interfaces.Any(contract => contract.IsAssignableFrom(type))))
                .Concat(new[] { typeof(TypeSurrogate.TypeName) }))
            {
                try
                {
                    XmlQualifiedName name = exporter.GetSchemaTypeName(type);
                    if (!known.ContainsKey(name))
                        known.Add(name, type);
                }
                catch (InvalidDataContractException)
                {
                }
            }
            return known.Values.ToList();
        }

        /// <summary>
        /// A data contract, or a plain class below one (CDouble below CGenericObject).
        /// </summary>
        private static bool IsDataContract(Type type)
        {
            return type != null && (type.IsDefined(typeof(DataContractAttribute), false) || type.IsDefined(typeof(CollectionDataContractAttribute), false) || IsDataContract(type.BaseType));
        }
    }
}
