using System;
using System.IO;
using System.Xml.Serialization;

namespace BrameLix
{
    /// <summary>
    /// Writes an object of the given type to an XML file and reads it back.
    /// </summary>
    public class XmlSerialization
    {
        private readonly XmlSerializer _serializer;

        public XmlSerialization(Type type)
        {
            _serializer = new XmlSerializer(type);
        }

        public void SerializeObject(object obj, string path)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                _serializer.Serialize(writer, obj);
            }
        }

        public object DeserializeObject(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                return _serializer.Deserialize(reader);
            }
        }
    }
}
