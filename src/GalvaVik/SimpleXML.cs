/*
 * Wraps an XmlDocument loaded from a file so that settings can be read and written by path under a
 * root element. The constructor loads the file; if loading fails, it starts a new document that
 * holds only a declaration and the root, and Save writes the document back to the same path. The
 * typed GetValue and PutValue overloads format numbers and booleans as text with one shared
 * NumberFormatInfo, invariant by default. They then pass through the string overloads, which
 * prefix the root name to every path. PutValue builds missing elements on demand, while the
 * GetValueFromNode family reads relative to a node the caller supplies instead of the root.
 */
namespace GalvaVik
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Xml;

    public class SimpleXml
    {
        private string documentPath; // XML-Dokument
        /// <summary>
        /// Used both to format defaults into text and to parse stored text, so reads and writes
        /// agree on the decimal separator as long as this format is not swapped between them.
        /// </summary>
        private NumberFormatInfo defaultNumberFormatInfo = CultureInfo.InvariantCulture.NumberFormat;
        private string root;
        private XmlDocument xmlDocument = new XmlDocument();

        public SimpleXml(string fileName, string rootNode)
        {
            this.documentPath = fileName;
            this.root = rootNode;
            // A null resolver stops Load from fetching external DTDs or entities.
            this.xmlDocument.XmlResolver = null;

            // Any load failure, such as a missing or malformed file, falls back to a fresh
            // document. If a loaded file's top element is not named rootNode, root-prefixed paths
            // find nothing, so reads return their defaults.
            try
            {
                this.xmlDocument.Load(this.documentPath);
            }
            catch
            {
                this.xmlDocument.AppendChild(this.xmlDocument.CreateXmlDeclaration("1.0", "utf-8", ""));
                this.xmlDocument.AppendChild(this.xmlDocument.CreateElement(this.root));
            }
        }

        /// <summary>
        /// Replaces the format for all later conversions; text already stored in the document is
        /// not rewritten.
        /// </summary>
        public NumberFormatInfo NumberFormat
        {
            set
            {
                this.defaultNumberFormatInfo = value;
            }
        }

        public XmlDocument XmlDocument
        {
            get
            {
                return this.xmlDocument;
            }
        }

        public string Root
        {
            get
            {
                return this.root;
            }
        }

        /// <summary>
        /// The default is turned into text, looked up as a string, then parsed back. A missing node
        /// therefore yields the default, but present text that does not parse throws: stored "abc"
        /// raises FormatException.
        /// </summary>
        public int GetValue(string xPath, int defaultValue)
        {
            return Convert.ToInt32(this.GetValue(xPath, Convert.ToString(defaultValue, this.defaultNumberFormatInfo)), this.defaultNumberFormatInfo);
        }

        public void PutValue(string xPath, int value)
        {
            this.PutValue(xPath, Convert.ToString(value, this.defaultNumberFormatInfo));
        }

        public decimal GetValue(string xPath, decimal defaultValue)
        {
            return Convert.ToDecimal(this.GetValue(xPath, Convert.ToString(defaultValue, this.defaultNumberFormatInfo)), this.defaultNumberFormatInfo);
        }

        public void PutValue(string xPath, decimal value)
        {
            this.PutValue(xPath, Convert.ToString(value, this.defaultNumberFormatInfo));
        }

        public double GetValue(string xPath, double defaultValue)
        {
            return Convert.ToDouble(this.GetValue(xPath, Convert.ToString(defaultValue, this.defaultNumberFormatInfo)), this.defaultNumberFormatInfo);
        }

        public void PutValue(string xPath, double value)
        {
            this.PutValue(xPath, Convert.ToString(value, this.defaultNumberFormatInfo));
        }

        public bool GetValue(string xPath, bool defaultValue)
        {
            return Convert.ToBoolean(this.GetValue(xPath, Convert.ToString(defaultValue, this.defaultNumberFormatInfo)), this.defaultNumberFormatInfo);
        }

        /// <summary>
        /// No format provider is passed here, but bool text is "True" or "False" either way, which
        /// the bool GetValue parses.
        /// </summary>
        public void PutValue(string xPath, bool value)
        {
            this.PutValue(xPath, Convert.ToString(value));
        }

        public string GetValue(string xPath, string defaultValue)
        {
            // The path is evaluated from the document node as root + "/" + xPath, so xPath is
            // relative to the root element, and only the first match is used.
            XmlNode node = this.xmlDocument.SelectSingleNode(this.root + "/" + xPath);
            if (node != null)
                return node.InnerText;
            else
                return defaultValue;
        }

        public void PutValue(string xPath, string value)
        {
            // On a miss, createMissingNode receives the full root-prefixed path and returns the
            // deepest element, which then gets the text.
            XmlNode node = this.xmlDocument.SelectSingleNode(this.root + "/" + xPath);
            if (node == null)
                node = this.createMissingNode(this.root + "/" + xPath);

            node.InnerText = value;
        }

        public void DeleteNode(string xPath)
        {
            // Removes only the first match; a path with no match does nothing.
            XmlNode node = this.xmlDocument.SelectSingleNode(this.root + "/" + xPath);
            if (node != null)
                node.ParentNode.RemoveChild(node);

        }

        /// <summary>
        /// Walks the path segment by segment, appending an empty element to the last node found
        /// whenever a prefix is missing. For example, with root "Settings", the path
        /// "Settings/Keyer/Hue" and only Settings present: the first pass finds Settings, the
        /// second appends &lt;Keyer&gt;&lt;/Keyer&gt; to it, the third appends
        /// &lt;Hue&gt;&lt;/Hue&gt; to Keyer, and the Hue element is returned.
        /// </summary>
        private XmlNode createMissingNode(string xPath)
        {
            String[] arr = xPath.Split('/');

            String curPath = "";
            XmlNode lastNode = null;

            XmlNode curNode = this.xmlDocument.SelectSingleNode(this.root);
            foreach (String curStr in arr)
            {
                curPath += curStr;
                lastNode = this.xmlDocument.SelectSingleNode(curPath);
                if (lastNode == null)
                    curNode.InnerXml = curNode.InnerXml + "<" + curStr + "></" + curStr + ">";
                curNode = this.xmlDocument.SelectSingleNode(curPath);
                curPath += "/";
            }

            return curNode;
        }

        /// <summary>
        /// Returns false instead of throwing on any write failure, such as a path that cannot be
        /// written.
        /// </summary>
        public bool Save()
        {
            try
            {
                this.xmlDocument.Save(this.documentPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// defaultValue must be a valid index into strings, because its entry is the lookup
        /// default. With strings {"Green","Blue"} and a default of 1: a missing node gives "Blue"
        /// and 1, stored "Green" gives 0, and stored "green" or "Pink" is not found (the match is
        /// case-sensitive), so 1 is returned.
        /// </summary>
        public int GetStringIndex(string xPath, string[] strings, int defaultValue)
        {
            int result = Array.IndexOf(strings, this.GetValue(xPath, strings[defaultValue]));

            if (result >= 0)
                return result;
            else
                return defaultValue;
        }

        public bool GetValueFromNode(XmlNode node, string xPath, bool defaultValue)
        {
            return Convert.ToBoolean(this.GetValueFromNode(node, xPath, Convert.ToString(defaultValue, this.defaultNumberFormatInfo)), this.defaultNumberFormatInfo);
        }

        public int GetValueFromNode(XmlNode node, string xPath, int defaultValue)
        {
            return Convert.ToInt32(this.GetValueFromNode(node, xPath, Convert.ToString(defaultValue, this.defaultNumberFormatInfo)), this.defaultNumberFormatInfo);
        }

        public decimal GetValueFromNode(XmlNode node, string xPath, decimal defaultValue)
        {
            return Convert.ToDecimal(this.GetValueFromNode(node, xPath, Convert.ToString(defaultValue, this.defaultNumberFormatInfo)), this.defaultNumberFormatInfo);
        }

        /// <summary>
        /// Same as the decimal GetValueFromNode, but any exception, from parsing or from a null
        /// node, returns defaultValue.
        /// </summary>
        public decimal GetValueFromNodeSupressError(XmlNode node, string xPath, decimal defaultValue)
        {
            try
            {
                return Convert.ToDecimal(this.GetValueFromNode(node, xPath, Convert.ToString(defaultValue, this.defaultNumberFormatInfo)), this.defaultNumberFormatInfo);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// xPath is evaluated relative to node rather than the root element; a null node throws.
        /// </summary>
        public string GetValueFromNode(XmlNode node, string xPath, string defaultValue)
        {
            XmlNode subNode = node.SelectSingleNode(xPath);
            if (subNode != null)
                return subNode.InnerText;
            else
                return defaultValue;
        }
    }
}
