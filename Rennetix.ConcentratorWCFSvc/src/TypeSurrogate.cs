/*
 * Plugs into the data contract serializer as a surrogate. On the way out, a Type value is swapped
 * for a TypeName holding its assembly-qualified name; on the way in, a TypeName is turned back
 * through Type.GetType. Other objects pass through unchanged, and the export and import hooks do
 * nothing.
 */
using System;
using System.CodeDom;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Serialization;

namespace Rennetix.ConcentratorWCFSvc
{
    /// <summary>
    /// Sends a System.Type (a diagnostic type, a result's DiagnosticType) as its assembly-qualified
    /// name: the serializer cannot build a RuntimeType back.
    /// </summary>
    public class TypeSurrogate : IDataContractSurrogate
    {
        [DataContract]
        public class TypeName
        {
            [DataMember]
            public string Name { get; set; }
        }

        public Type GetDataContractType(Type type)
        {
            // IsAssignableFrom also catches RuntimeType, the concrete class that Type values have
            // at run time.
            return typeof(Type).IsAssignableFrom(type) ? typeof(TypeName) : type;
        }

        public object GetObjectToSerialize(object obj, Type targetType)
        {
            Type type = obj as Type;
            return type != null ? new TypeName { Name = type.AssemblyQualifiedName } : obj;
        }

        public object GetDeserializedObject(object obj, Type targetType)
        {
            TypeName name = obj as TypeName;
            // Type.GetType returns null when the named type cannot be found on the receiving side,
            // so the member then arrives as null.
            return name != null ? Type.GetType(name.Name) : obj;
        }

        public object GetCustomDataToExport(MemberInfo memberInfo, Type dataContractType)
        {
            return null;
        }

        public object GetCustomDataToExport(Type clrType, Type dataContractType)
        {
            return null;
        }

        public void GetKnownCustomDataTypes(Collection<Type> customDataTypes)
        {
        }

        public Type GetReferencedTypeOnImport(string typeName, string typeNamespace, object customData)
        {
            return null;
        }

        public CodeTypeDeclaration ProcessImportedType(CodeTypeDeclaration typeDeclaration, CodeCompileUnit compileUnit)
        {
            return typeDeclaration;
        }
    }
}
