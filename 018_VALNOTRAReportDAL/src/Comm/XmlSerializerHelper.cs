/*
 * Converts objects to and from XML text with XmlSerializer. Serialize and Deserialize create a new
 * serializer on each call. GetObjectFromXml instead takes one from a per-type cache that
 * GetXmlSerializer fills under a lock, so repeated reads of one type reuse a single instance.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Collections.Generic;

namespace VALNOTRA.Report.DAL.Comm
{
    public static class XmlSerializerHelper
    {
        /// <summary>
        /// Shared by all threads for the process lifetime; no code here removes entries.
        /// </summary>
        static Dictionary<Type,XmlSerializer> serializerLookup = new Dictionary<Type,XmlSerializer>(100);

        public static string Serialize<T>(T t)
        {
            // A null object yields an empty string rather than XML.
            if(t == null)
                return string.Empty;

            using (StringWriter stream = new StringWriter())
            {
                // Uses the object's runtime type rather than T, so a derived instance is written
                // with its own members.
                XmlSerializer serializer   =  new XmlSerializer(t.GetType());
                serializer.Serialize(stream,t);
                return stream.ToString();   
            }
        }

        public static object Deserialize(Type type, string s)
        {
            using (StringReader stream = new StringReader(s))
            {
                XmlSerializer serializer = new XmlSerializer(type);
                return serializer.Deserialize(stream);              
            }
        }

        public static XmlSerializer GetXmlSerializer(Type type)
        {
            XmlSerializer result;

            // Every read and write of the lookup is made under its lock, so only one thread
            // creates and stores the serializer for a type, and no read meets a write.
            lock (serializerLookup)
            {
                if (!serializerLookup.TryGetValue(type, out result))
                {
                    result = new XmlSerializer(type);
                    try
                    {
                        serializerLookup.Add(type, result);
                    }
                    catch
                    {
                        // If Add throws, the lookup is checked again, and the exception is
                        // rethrown only when no serializer is stored for the type.
                        if (!serializerLookup.TryGetValue(type, out result))
                            throw;
                    }
                }
            }
            return result;

        }

        public static T GetObjectFromXml<T>(string xml) where T : class
        {
            // Null or empty text returns null without calling the serializer, and the "as T" below
            // likewise yields null for a result of another type.
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }
            XmlSerializer serializer = GetXmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return serializer.Deserialize(reader) as T;
            }
        }
    }
}
