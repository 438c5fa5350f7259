namespace VALNOTRA.Report.API
{
    using System.Linq;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// 百度SOAP头(AuthHeader/ResHeader)按XmlSerializer格式收发。
    /// Mono的XmlSerializer消息格式器不读回复头（ResHeader总为null），请求头又按DataContract写出；
    /// 这里包住原格式器补上这两步。.NET上原格式器已处理好，ResHeader不为null时不再改动。
    /// </summary>
    public class BaiduSoapHeaderBehavior : IEndpointBehavior
    {
        /// <summary>
        /// Must equal the namespace in the MessageHeader attributes of the message contracts,
        /// because FindHeader matches on name and namespace; otherwise no header is rewritten or
        /// read back.
        /// </summary>
        private const string HeaderNamespace = "http://api.baidu.com/valnotra/common/v2";

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            foreach (ClientOperation operation in clientRuntime.Operations)
            {
                if (operation.Formatter != null)
                {
                    // Each operation's formatter is wrapped, so every call through this endpoint
                    // goes through HeaderFormatter.
                    operation.Formatter = new HeaderFormatter(operation.Formatter);
                }
            }
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

        public void Validate(ServiceEndpoint endpoint) { }

        private class HeaderFormatter : IClientMessageFormatter
        {
            private readonly IClientMessageFormatter _inner;

            public HeaderFormatter(IClientMessageFormatter inner)
            {
                _inner = inner;
            }

            public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
            {
                var message = _inner.SerializeRequest(messageVersion, parameters);
                // parameters[0] is the message contract object; only single-argument calls whose
                // type has a public AuthHeader field are rewritten.
                var field = parameters.Length == 1 && parameters[0] != null ? parameters[0].GetType().GetField("AuthHeader") : null;
                var index = message.Headers.FindHeader("AuthHeader", HeaderNamespace);
                if (field != null && index >= 0)
                {
                    // Removing and inserting at the same index keeps the header order.
                    message.Headers.RemoveAt(index);
                    message.Headers.Insert(index, new XmlSerializerHeader("AuthHeader", field.GetValue(parameters[0])));
                }
                return message;
            }

            public object DeserializeReply(Message message, object[] parameters)
            {
                var reply = _inner.DeserializeReply(message, parameters);
                var field = reply == null ? null : reply.GetType().GetField("ResHeader");
                var index = message.Headers.FindHeader("ResHeader", HeaderNamespace);
                // ResHeader is filled only when the inner formatter left it null, so a value it
                // already read is kept.
                if (field != null && field.GetValue(reply) == null && index >= 0)
                {
                    using (var reader = message.Headers.GetReaderAtHeader(index))
                    {
                        // Root name and namespace must match the header element, or Deserialize
                        // rejects it.
                        field.SetValue(reply, new XmlSerializer(field.FieldType, new XmlRootAttribute("ResHeader") { Namespace = HeaderNamespace }).Deserialize(reader));
                    }
                }
                return reply;
            }
        }

        private class XmlSerializerHeader : MessageHeader
        {
            private readonly string _name;
            private readonly object _value;

            public XmlSerializerHeader(string name, object value)
            {
                _name = name;
                _value = value;
            }

            public override string Name { get { return _name; } }

            public override string Namespace { get { return HeaderNamespace; } }

            protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
            {
                if (_value == null)
                {
                    // A null value writes the header element with no children.
                    return;
                }
                var document = new XDocument();
                using (var documentWriter = document.CreateWriter())
                {
                    new XmlSerializer(_value.GetType(), new XmlRootAttribute(_name) { Namespace = HeaderNamespace }).Serialize(documentWriter, _value);
                }
                // The header element itself is written by MessageHeader, so only the children of
                // the serialized root are copied; writing the root too would nest AuthHeader
                // inside AuthHeader.
                foreach (var element in document.Root.Elements().ToList())
                {
                    element.WriteTo(writer);
                }
            }
        }
    }
}
