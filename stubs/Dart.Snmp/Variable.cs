// Stand-in for the Dart.Snmp library: a variable binding (object identifier and value) and a list of them.
using System.Collections.Generic;
using Dart.Snmp.SimpleType;

namespace Dart.Snmp
{
    public class Variable
    {
        public Variable(string id) : this(id, null) { }

        public Variable(string id, TypeBase value)
        {
            Id = id;
            Value = value;
        }

        public string Id { get; }

        /// <summary>Null in a request that only names the variable.</summary>
        public TypeBase Value { get; }

        public override string ToString() => $"{Id}={Value}";
    }

    public class VariableCollection : List<Variable>
    {
    }
}
