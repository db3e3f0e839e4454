using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using System.Xml.Linq;

namespace Extensions
{
    /// <summary>
    /// Operation behaviour that carries the operation's parameters and result with
    /// NetDataContractSerializer, which writes the CLR type of each object, so derived types
    /// (triggers, action configs, tasks) cross the wire without being declared as known types.
    /// Both sides must use it. The formatter is set directly rather than through
    /// DataContractSerializerOperationBehavior, which Mono neither adds by default nor lets a
    /// behaviour swap while the behaviours are being applied.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class NetDataContractAttribute : Attribute, IOperationBehavior
    {
        public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
        {
            proxy.Formatter = new NetDataContractFormatter(description);
        }

        public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation dispatch)
        {
            dispatch.Formatter = new NetDataContractFormatter(description);
        }

        public void Validate(OperationDescription description)
        {
        }

        /// <summary>
        /// Writes the body as the operation's wrapper element holding one element per value, in the
        /// order of the message description's parts (the return value first in a reply).
        /// </summary>
        private class NetDataContractFormatter : IClientMessageFormatter, IDispatchMessageFormatter
        {
            private readonly MessageDescription m_request;
            private readonly MessageDescription m_reply;

            public NetDataContractFormatter(OperationDescription description)
            {
                m_request = description.Messages.First(m => m.Direction == MessageDirection.Input);
                m_reply = description.Messages.FirstOrDefault(m => m.Direction == MessageDirection.Output);
            }

            public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
            {
                return Message.CreateMessage(messageVersion, m_request.Action, new PartsWriter(m_request, Parts(m_request), parameters));
            }

            public object DeserializeReply(Message message, object[] parameters)
            {
                var values = ReadParts(message, m_reply, Parts(m_reply));
                return values.Length > 0 ? values[0] : null;
            }

            public void DeserializeRequest(Message message, object[] parameters)
            {
                ReadParts(message, m_request, Parts(m_request)).CopyTo(parameters, 0);
            }

            public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
            {
                return Message.CreateMessage(messageVersion, m_reply.Action, new PartsWriter(m_reply, Parts(m_reply), new[] { result }));
            }

            private static List<MessagePartDescription> Parts(MessageDescription message)
            {
                var parts = new List<MessagePartDescription>();
                var returnValue = message.Body.ReturnValue;
                if (returnValue != null && returnValue.Type != typeof(void))
                {
                    parts.Add(returnValue);
                }
                parts.AddRange(message.Body.Parts);
                return parts;
            }

            private static object[] ReadParts(Message message, MessageDescription description, List<MessagePartDescription> parts)
            {
                var values = new object[parts.Count];
                if (message.IsEmpty)
                {
                    return values;
                }
                using (XmlDictionaryReader body = message.GetReaderAtBodyContents())
                using (XmlDictionaryReader reader = XmlDictionaryReader.CreateDictionaryReader(WithClrTypes((XElement)XNode.ReadFrom(body)).CreateReader()))
                {
                    reader.ReadStartElement(description.Body.WrapperName, description.Body.WrapperNamespace);
                    for (int i = 0; i < parts.Count; i++)
                    {
                        values[i] = new NetDataContractSerializer(parts[i].Name, parts[i].Namespace).ReadObject(reader);
                    }
                }
                return values;
            }

            /// <summary>
            /// Mono's serializer writes a data contract held as object (a service parameter in a
            /// dictionary) with its contract name (i:type) and no CLR type (z:Type), which is all
            /// it reads back: the CLR type is added, found by the contract's namespace
            /// (http://schemas.datacontract.org/2004/07/ and the CLR namespace) and name.
            /// </summary>
            private static XElement WithClrTypes(XElement body)
            {
                XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance", z = "http://schemas.microsoft.com/2003/10/Serialization/";
                const string contracts = "http://schemas.datacontract.org/2004/07/";
                foreach (XElement element in body.Descendants().Where(e => e.Attribute(xsi + "type") != null && e.Attribute(z + "Type") == null))
                {
                    string[] name = element.Attribute(xsi + "type").Value.Split(':');
                    string ns = element.GetNamespaceOfPrefix(name[0]).NamespaceName;
                    Type type = !ns.StartsWith(contracts) ? null : AppDomain.CurrentDomain.GetAssemblies()
                        .Select(assembly => assembly.GetType(ns.Substring(contracts.Length) + "." + name[1])).FirstOrDefault(found => found != null);
                    if (type != null)
                    {
                        element.SetAttributeValue(z + "Type", type.FullName);
                        element.SetAttributeValue(z + "Assembly", type.Assembly.FullName);
                    }
                }
                return body;
            }

            private class PartsWriter : BodyWriter
            {
                private readonly MessageDescription m_description;
                private readonly List<MessagePartDescription> m_parts;
                private readonly object[] m_values;

                public PartsWriter(MessageDescription description, List<MessagePartDescription> parts, object[] values)
                    : base(true)
                {
                    m_description = description;
                    m_parts = parts;
                    m_values = values;
                }

                protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
                {
                    writer.WriteStartElement(m_description.Body.WrapperName, m_description.Body.WrapperNamespace);
                    for (int i = 0; i < m_parts.Count; i++)
                    {
                        new NetDataContractSerializer(m_parts[i].Name, m_parts[i].Namespace).WriteObject(writer, m_values[i]);
                    }
                    writer.WriteEndElement();
                }
            }
        }
    }
}
