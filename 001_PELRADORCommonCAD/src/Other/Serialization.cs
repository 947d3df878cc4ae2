/*
 * Converts objects to and from XML with XmlSerializer. Serialiaze writes indented UTF-8 XML into a
 * memory stream and reads it back as a string, and Deserialize parses such text back as the type
 * the caller names.
 */
namespace PELRADOR.Common.CAD.Other
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// xml序列化反序列化类
    /// </summary>
    public class Serialization
    {
        /// <summary>
        /// 序列化成 XML
        /// </summary>
        /// <param name="obj">传入参数</param>
        /// <returns></returns>
        public static string Serialiaze(object obj)
        {
            // The serializer is built from the runtime type, so a null obj throws
            // NullReferenceException here.
            XmlSerializer s = new XmlSerializer(obj.GetType());
            MemoryStream stream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);

            writer.Formatting = System.Xml.Formatting.Indented;
            s.Serialize(writer, obj);

            // The stream is rewound so the reader starts at the beginning. StreamReader detects
            // the UTF-8 byte order mark and leaves it out of the string.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            StreamReader sr = new StreamReader(stream);
            string xml = sr.ReadToEnd();

            writer.Close();
            stream.Close();
            return xml;
        }

        /// <summary>
        ///  反序列化
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static object Deserialize(string xml,System.Type type)
        {
            // The type must match the root element that was serialized. The result is returned as
            // object and the caller must cast it.
            XmlSerializer s = new XmlSerializer(type);
            StringReader sr = new StringReader(xml);
            object stu = (object)s.Deserialize(sr);
            return stu;
        }
    }
}
