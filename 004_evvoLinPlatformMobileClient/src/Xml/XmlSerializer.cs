using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace evvoLin.Platform.Xml.Serialization
{
    /// <summary>
    /// The attributes that one member of a type is to be serialized with.
    /// </summary>
    public class XmlAttributes
    {
        private readonly XmlElementAttributes xmlElements = new XmlElementAttributes();

        public XmlElementAttributes XmlElements
        {
            get { return xmlElements; }
        }
    }

    /// <summary>
    /// Member overrides for XmlSerializer. AddTypes registers an override for the whole process:
    /// every serializer built with an overrides object afterwards applies it, e.g. the element
    /// types allowed inside Element.Items.
    /// </summary>
    public class XmlAttributeOverrides
    {
        private static readonly object locker = new object();
        private static readonly Dictionary<Tuple<Type, string>, Tuple<Type[], XmlAttributes>> registered = new Dictionary<Tuple<Type, string>, Tuple<Type[], XmlAttributes>>();

        /// <summary>
        /// A later call for the same type and member replaces the earlier one.
        /// </summary>
        public static void AddTypes(Type type, Type[] types, string member, XmlAttributes attributes)
        {
            lock (locker)
            {
                registered[Tuple.Create(type, member)] = Tuple.Create(types ?? new Type[0], attributes);
            }
        }

        internal static System.Xml.Serialization.XmlAttributeOverrides Build(out Type[] extraTypes)
        {
            var result = new System.Xml.Serialization.XmlAttributeOverrides();
            var types = new List<Type>();
            lock (locker)
            {
                foreach (var item in registered)
                {
                    var attributes = new System.Xml.Serialization.XmlAttributes();
                    foreach (XmlElementAttribute element in item.Value.Item2.XmlElements)
                    {
                        attributes.XmlElements.Add(element);
                    }
                    result.Add(item.Key.Item1, item.Key.Item2, attributes);
                    types.AddRange(item.Value.Item1);
                }
            }
            extraTypes = types.Distinct().ToArray();
            return result;
        }
    }

    /// <summary>
    /// Hands on to System.Xml.Serialization.XmlSerializer; the overrides constructor applies the
    /// overrides registered through XmlAttributeOverrides.AddTypes.
    /// </summary>
    public class XmlSerializer
    {
        private readonly System.Xml.Serialization.XmlSerializer serializer;

        public XmlSerializer(Type type)
        {
            serializer = new System.Xml.Serialization.XmlSerializer(type);
        }

        public XmlSerializer(Type type, XmlAttributeOverrides overrides)
        {
            Type[] extraTypes;
            var bclOverrides = XmlAttributeOverrides.Build(out extraTypes);
            serializer = new System.Xml.Serialization.XmlSerializer(type, bclOverrides, extraTypes, null, null);
        }

        public event XmlElementEventHandler UnknownElement
        {
            add { serializer.UnknownElement += value; }
            remove { serializer.UnknownElement -= value; }
        }

        public void Serialize(XmlWriter writer, object value)
        {
            serializer.Serialize(writer, value);
        }

        public object Deserialize(XmlReader reader)
        {
            return serializer.Deserialize(reader);
        }
    }
}
