using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI
{
    /// <summary>
    /// Marshals the XML API messages exchanged with the media engine.
    /// </summary>
    public static class XMLUtils
    {
        private const string SCHEMA_NAMESPACE = "http://www.dratavia.com/cmad/xml/schema";

        /// <summary>
        /// Serializes a request or response, with the prefix on the namespace of its root element.
        /// </summary>
        public static byte[] ObjToXml(object obj, string prefix)
        {
            XmlRootAttribute root = (XmlRootAttribute)Attribute.GetCustomAttribute(obj.GetType(), typeof(XmlRootAttribute));
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(prefix, root.Namespace);
            namespaces.Add("n2", SCHEMA_NAMESPACE);

            using (MemoryStream stream = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = new UTF8Encoding(false);
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    new XmlSerializer(obj.GetType()).Serialize(writer, obj, namespaces);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Deserializes the xml as the type; null when it doesn't parse.
        /// </summary>
        public static object XmlToObj(string xml, Type type)
        {
            try
            {
                using (StringReader reader = new StringReader(xml))
                {
                    return new XmlSerializer(type).Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Creates the request object that the root element of a notification names; null when there is none.
        /// </summary>
        public static object CreateRequestObject(int msgId, int msgLen, string xml)
        {
            string name;
            try
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                {
                    reader.MoveToContent();
                    name = reader.LocalName;
                }
            }
            catch (XmlException)
            {
                return null;
            }

            Type type = typeof(XMLUtils).Assembly.GetType("RealPresenceDesktop.XMLAPI.request." + name);
            return type == null ? null : XmlToObj(xml, type);
        }

        /// <summary>
        /// Creates the response object (XxxResp) that acknowledges a request (XxxReq).
        /// </summary>
        public static object CreateResponseObjectFromRequest(object req)
        {
            string name = req.GetType().Name;
            if (name.EndsWith("Req"))
            {
                name = name.Substring(0, name.Length - 3);
            }

            Type type = typeof(XMLUtils).Assembly.GetType("RealPresenceDesktop.XMLAPI.response." + name + "Resp");
            return type == null ? null : Activator.CreateInstance(type);
        }
    }
}
