/*
 * Converts objects to and from XML text with XmlSerializer, building a new serializer on each
 * call.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace VALNOTRA.Internal.Common
{
    public class XmlSerializerHelper
    {
        public static string Serialize<T>(T t)
        {

            using (StringWriter sw = new StringWriter())
            {
                // Uses the runtime type of t rather than T, so a derived instance is written with
                // its own members; a null t throws NullReferenceException.
                XmlSerializer xz = new XmlSerializer(t.GetType());
                xz.Serialize(sw, t);

                return sw.ToString();
            }

        }

        public static object Deserialize(Type type, string s)
        {

            using (StringReader sr = new StringReader(s))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // A DTD in the input raises XmlException, and no external resources are resolved.
                // The result is object and must be cast by the caller.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(sr, settings))
                {
                    XmlSerializer xz = new XmlSerializer(type);
                    return xz.Deserialize(reader);
                }
            }

        }
    }
}
