// Stands in for the agsXMPP library part Xml.StreamParser (XML stream -> element objects), written from this project's callers.
using System.IO;
using System.Xml;
using agsXMPP.Factory;
using agsXMPP.Xml.Dom;

namespace agsXMPP.Xml
{
    /// <summary>Reads an XMPP stream; each element directly under the stream root comes back built by the ElementFactory.</summary>
    public class StreamParser
    {
        private readonly XmlReader reader;

        public StreamParser(Stream stream)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            settings.CloseInput = false;
            reader = XmlReader.Create(stream, settings);
        }

        /// <summary>Parses one element (a whole document) from text.</summary>
        public static Element Parse(string xml)
        {
            return new StreamParser(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<s>" + xml + "</s>"))).Next();
        }

        /// <summary>The next top-level element, or null when the stream ends.</summary>
        public Element Next()
        {
            Element current = null;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Depth == 0) continue;
                    Element e = ElementFactory.GetElement(reader.LocalName, reader.NamespaceURI);
                    bool empty = reader.IsEmptyElement;
                    while (reader.MoveToNextAttribute())
                        if (reader.Prefix != "xmlns" && reader.Name != "xmlns") e.SetAttribute(reader.Name, reader.Value);
                    if (current != null) current.AddChild(e);
                    if (!empty) current = e;
                    else if (current == null) return e;
                }
                else if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA)
                {
                    if (current != null) current.AddChild(new Text(reader.Value));
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (current == null) return null;
                    Element parent = current.Parent as Element;
                    if (parent == null) return current;
                    current = parent;
                }
            }
            return null;
        }
    }
}
