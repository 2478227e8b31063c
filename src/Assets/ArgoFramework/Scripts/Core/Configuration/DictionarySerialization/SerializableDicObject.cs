using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Assets.ArgoFramework.Scripts.Core.Configuration.DictionarySerialization.Fields;

namespace Assets.ArgoFramework.Scripts.Core.Configuration.DictionarySerialization
{
    /// <summary>
    /// An object made of keyed fields, read and written through the indexer. As XML each field with a value
    /// is an element named by its key; values read back take the field's type, and fields absent from the
    /// XML keep their defaults.
    /// </summary>
    public abstract class SerializableDicObject<TKey> : IXmlSerializable
    {
        private readonly List<IDicField<TKey>> fields;

        protected SerializableDicObject(List<IDicField<TKey>> fields)
        {
            this.fields = fields;
        }

        public object this[TKey key]
        {
            get { return fields.Find(field => Equals(field.Key, key)).Value; }
            set { fields.Find(field => Equals(field.Key, key)).Value = value; }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty)
            {
                return;
            }
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                var name = reader.Name;
                var text = reader.ReadElementContentAsString();
                var field = fields.Find(f => f.Key.ToString() == name);
                if (field != null)
                {
                    field.Value = Convert.ChangeType(text, field.ValueType, CultureInfo.InvariantCulture);
                }
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (var field in fields)
            {
                if (field.Value != null)
                {
                    writer.WriteElementString(field.Key.ToString(), Convert.ToString(field.Value, CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
