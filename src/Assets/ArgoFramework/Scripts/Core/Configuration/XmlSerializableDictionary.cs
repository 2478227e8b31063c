/*
 * Lets XmlSerializer read and write a Dictionary by writing each pair itself, with one
 * XmlSerializer for keys and one for values. The enclosing dictionary element is written by the
 * caller's serializer, so WriteXml writes only the items.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    /// <summary>
    /// A dictionary that XmlSerializer can write and read, as
    /// &lt;item&gt;&lt;key&gt;(TKey as XML)&lt;/key&gt;&lt;value&gt;(TValue as XML)&lt;/value&gt;&lt;/item&gt; elements in a
    /// &lt;dictionary&gt; root.
    /// </summary>
    [XmlRoot("dictionary")]
    public class XmlSerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>
        /// Static, so built once per TKey/TValue pair of types and shared by all instances.
        /// </summary>
        private static readonly XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
        private static readonly XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Read before ReadStartElement moves past the start tag; an empty <dictionary/> has no
            // end tag to read.
            var isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty)
            {
                return;
            }
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                // The serializer reads the whole element it wrote, e.g. <int>5</int> for an int
                // key.
                var key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                var value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadEndElement();
                // The indexer lets a repeated key overwrite the earlier value instead of throwing,
                // as Add would.
                this[key] = value;
            }
            // Consumes the closing dictionary tag once no element is left.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (var pair in this)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, pair.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, pair.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
