// Stand-in for the Dart.Snmp library: MIB modules read for their object names. Parse collects
// each "name ... ::= { parent number }" definition; GenerateNodes resolves them into Nodes
// (name to numeric object identifier), starting from iso, org, dod, internet.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Dart.Snmp
{
    public class Mib
    {
        private static readonly Regex Definition = new Regex(@"([a-zA-Z][\w-]*)\s+(?:OBJECT IDENTIFIER|OBJECT-TYPE|OBJECT-IDENTITY|MODULE-IDENTITY|NOTIFICATION-TYPE)\b(?:(?!::=).)*::=\s*\{\s*([a-zA-Z][\w-]*)\s+(\d+)\s*\}", RegexOptions.Singleline);
        private readonly Dictionary<string, KeyValuePair<string, string>> _definitions = new Dictionary<string, KeyValuePair<string, string>>();

        public Dictionary<string, string> Nodes { get; } = new Dictionary<string, string> { { "iso", "1" }, { "org", "1.3" }, { "dod", "1.3.6" }, { "internet", "1.3.6.1" } };

        public void Parse(Stream stream)
        {
            string text = Regex.Replace(new StreamReader(stream).ReadToEnd(), "--[^\n]*", string.Empty);
            foreach (Match m in Definition.Matches(text))
                _definitions[m.Groups[1].Value] = new KeyValuePair<string, string>(m.Groups[2].Value, m.Groups[3].Value);
        }

        public void GenerateNodes()
        {
            for (bool added = true; added;)
            {
                added = false;
                foreach (var d in _definitions)
                {
                    if (!Nodes.ContainsKey(d.Key) && Nodes.TryGetValue(d.Value.Key, out string parent))
                    {
                        Nodes[d.Key] = parent + "." + d.Value.Value;
                        added = true;
                    }
                }
            }
        }
    }
}
