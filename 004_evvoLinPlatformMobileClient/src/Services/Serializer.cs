/*
 * Converts objects to and from XML strings with cached serializers, one per type, shared by all
 * instances under a static lock. The serializer for Response is built with overrides that let
 * Element's Items hold four built-in element types plus any types the injected settings add. Every
 * other type gets a plain serializer. Serialize and Deserialize both fetch from that cache, and
 * null or empty input is answered before any XML work.
 */
namespace evvoLin.Platform.Mobile.Client.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;

    using evvoLin.Platform.Common.LogProvider;
    using evvoLin.Platform.Entity;
    using evvoLin.Platform.Mobile.BL;
    using evvoLin.Platform.Xml.Serialization;

    /// <summary>
    /// These settings contribute no extra element types, which leaves the Response serializer with
    /// the four built-in types only.
    /// </summary>
    public class EmptySerializerSettings : ISerializerSettings
    {
        public Type[] GetElementTypes()
        {
            return new Type[0];
        }
    }

    /// <summary>Класс Serializer.</summary>
    public class Serializer : ISerializer
    {
        /// <summary>The locker.</summary>
        private static readonly object locker = new object();

        /// <summary>The serializers.</summary>
        private static readonly Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();

        /// <summary>The log.</summary>
        private readonly ILog log;

        /// <summary>The reader settings.</summary>
        private readonly XmlReaderSettings readerSettings;

        /// <summary>The serializer settings.</summary>
        private readonly ISerializerSettings serializerSettings;

        /// <summary>The writer settings.</summary>
        private readonly XmlWriterSettings writerSettings;

        /// <summary>Initializes a new instance of the <see cref="Serializer"/> class.</summary>
        /// <param name="log">The log.</param>
        /// <param name="serializerSettings">The serializer settings.</param>
        public Serializer(ILog log, ISerializerSettings serializerSettings)
        {
            this.log = log;
            this.serializerSettings = serializerSettings;
            this.readerSettings = new XmlReaderSettings();
            this.writerSettings = new XmlWriterSettings
                                      {
                                          Encoding = new UnicodeEncoding(false, false), 
                                          Indent = false, 
                                          NewLineOnAttributes = false, 
                                          NewLineHandling = NewLineHandling.Entitize, 
                                          OmitXmlDeclaration = false, 
                                          CloseOutput = true
                                      };
            // This later assignment wins, so output is indented; newlines inside text are
            // entitized, the XML declaration is written, and disposing the XmlWriter also closes
            // its underlying writer.
            this.writerSettings.Indent = true;
        }

        /// <summary>Gets the serializer.</summary>
        /// <param name="type">The type.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="log">The log.</param>
        /// <returns>XmlSerializer.</returns>
        private static XmlSerializer GetSerializer(Type type, ISerializerSettings settings, ILog log)
        {
            // The cache is static, so the first caller for a type builds its serializer and every
            // later caller, across instances, reuses it. The lock keeps two threads from building
            // and adding the same key, which would make Add throw.
            lock (locker)
            {
                if (!serializers.ContainsKey(type))
                {
                    // The list always starts with four types, so the Count check below always
                    // passes and only the requested type decides the branch.
                    List<Type> innerTypes = new List<Type> { typeof(WidgetControl), typeof(CacheControl), typeof(DataSourceControl), typeof(Settings)};
                    innerTypes.AddRange(settings.GetElementTypes());

                    if (type == typeof(Response) && innerTypes.Count > 0)
                    {
                        var attrs = new XmlAttributes();

                        foreach (Type it in innerTypes)
                        {
                            // Each inner type becomes an element named by its class name,
                            // unqualified and non-nullable, so a WidgetControl element maps to the
                            // WidgetControl type.
                            var inner = new System.Xml.Serialization.XmlElementAttribute
                            {
                                ElementName = it.Name,
                                    Type = it,
                                    Form = XmlSchemaForm.Unqualified,
                                    Namespace = null,
                                    DataType =
                                        null,
                                    IsNullable
                                        = false
                            };
                            attrs.XmlElements.Add(inner);
                        }

                        XmlAttributeOverrides attrOverrides = new XmlAttributeOverrides();
                        XmlAttributeOverrides.AddTypes(typeof(Element), innerTypes.ToArray(), "Items", attrs);

                        XmlSerializer serializer = new XmlSerializer(type, attrOverrides);
                        // The handler logs each unknown element with its inner XML, line, position
                        // and the expected elements.
                        serializer.UnknownElement += (sender, e) =>
                            {
                                log.Info("Unknown Element");
                                log.Info("\t" + e.Element.Name + " " + e.Element.InnerXml);
                                log.Info("\t LineNumber: " + e.LineNumber);
                                log.Info("\t LinePosition: " + e.LinePosition);
                                log.Info("\t Expected Elements: " + e.ExpectedElements);
                                log.Info(sender.ToString());
                            };
                        serializers.Add(type, serializer);
                    }
                    else
                    {
                        serializers.Add(type, new XmlSerializer(type));
                    }
                }

                return serializers[type];
            }
        }

        /// <summary>Serializes the specified value.</summary>
        /// <typeparam name="T">Тип.</typeparam>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public string Serialize<T>(T value)
        {
            // A null value gives a null string rather than an empty document.
            if (value == null)
            {
                return null;
            }

            var serializer = GetSerializer(typeof(T), this.serializerSettings, this.log);

            // The inner using has to end before ToString so that the XmlWriter flushes everything
            // into the StringWriter.
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, this.writerSettings))
                {
                    serializer.Serialize(xmlWriter, value);
                }

                return stringWriter.ToString();
            }
        }

        /// <summary>Deserializes the specified XML.</summary>
        /// <typeparam name="T">Тип.</typeparam>
        /// <param name="xml">The XML.</param>
        /// <returns>T.</returns>
        public T Deserialize<T>(string xml)
        {
            // Null or empty XML gives default(T), which is null for reference types and zero
            // values for value types.
            if (string.IsNullOrEmpty(xml))
            {
                return default(T);
            }

            try
            {
                using (var stringReader = new StringReader(xml))
                {
                    using (var xmlReader = XmlReader.Create(stringReader, this.readerSettings))
                    {
                        // The serializer comes from the shared cache, so the Response overrides
                        // apply here as well.
                        return (T)GetSerializer(typeof(T), serializerSettings, log).Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception)
            {
                // On any failure the whole input is logged and the exception is rethrown with its
                // original stack.
                this.log.Error("Error in xml: " + xml);
                throw;
            }
        }
    }
}
