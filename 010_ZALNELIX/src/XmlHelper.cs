/*
 * Shared helpers for reading and writing XML attributes with null handling and culture-independent
 * formatting, plus one writer configuration.
 */
using System;
using System.Globalization;
using System.Xml;

public static class XmlHelper
{
    private static XmlWriterSettings _settings = null;
    /// <summary>
    /// Параметры форматирования формирования документа
    /// </summary>
    public static XmlWriterSettings Settings
    {
        get
        {
            if (_settings == null)
            {
                // Created on first access and shared from then on: CRLF line breaks, tab
                // indentation, no XML declaration.
                _settings = new XmlWriterSettings()
                {
                    NewLineChars = "\r\n",
                    Indent = true,
                    IndentChars = "\t",
                    OmitXmlDeclaration = true,
                };
                
            }

            return _settings;
        }
    }

    public static string GetXmlAttribute(XmlReader reader, string name, string def = "")
    {
        // Only an absent attribute yields the default; an attribute present but empty returns an
        // empty string.
        return reader.GetAttribute(name) ?? def;
    }

    public static void WriteAttribute(XmlWriter w, string name, object value)
    {
        if (value != null)
        {
            // Null values write no attribute; others are formatted with the invariant culture, so
            // 1.5 becomes "1.5" whatever the locale.
            w.WriteAttributeString(name, Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }

    public static void WriteAttribute(XmlWriter w, string name, string value)
    {
        if (value != null)
        {
            // String arguments bind to this overload; null writes nothing, while an empty string
            // writes an empty attribute.
            w.WriteAttributeString(name, value);
        }
    }
}
