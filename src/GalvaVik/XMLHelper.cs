/*
 * Streams a new XML file through an XmlTextWriter instead of editing a loaded document. CreateFile
 * must run first: it opens the file, writes the declaration and opens the root element. Element
 * writes follow in matched start and end pairs, and CloseFile closes the root and the file. Before
 * CreateFile, every write method hits a null writer.
 */
namespace GalvaVik
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Xml;

    public class XMLHelper
    {
        private string fileName;
        private string root;
        private NumberFormatInfo defaultNumberFormatInfo = CultureInfo.InvariantCulture.NumberFormat;

        private XmlTextWriter xmlWriter;


        public XMLHelper(string fileName, string root)
        {
            this.fileName = fileName;
            this.root = root;
        }

        public NumberFormatInfo NumberFormat
        {
            set
            {
                this.defaultNumberFormatInfo = value;
            }
        }

        public void CreateFile()
        {
            this.xmlWriter = new XmlTextWriter(this.fileName, Encoding.UTF8);
            xmlWriter.Formatting = Formatting.Indented;

            this.xmlWriter.WriteStartDocument();
            this.xmlWriter.WriteStartElement(this.root);
        }

        public void CloseFile()
        {
            // Does nothing if CreateFile never ran.
            if (this.xmlWriter != null)
            {
                this.xmlWriter.WriteEndElement();
                this.xmlWriter.Close();
            }
        }

        public void WriteStartElement(String node)
        {
            this.xmlWriter.WriteStartElement(node);
        }

        public void WriteEndElement()
        {
            this.xmlWriter.WriteEndElement();
        }
        
        public void WriteElement<T>(String eName, T value) { 
            this.xmlWriter.WriteStartElement(eName);
            // Converting with defaultNumberFormatInfo keeps numbers independent of the current
            // culture by default: 0.5 is written as 0.5 rather than 0,5.
            this.xmlWriter.WriteValue(Convert.ToString(value, this.defaultNumberFormatInfo));
            this.xmlWriter.WriteEndElement();
        }
    }
}
