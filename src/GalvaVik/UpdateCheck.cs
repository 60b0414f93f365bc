/*
 * Compares the running assembly version with one read from an XML file fetched over HTTP, and
 * reports the outcome in message boxes. The reader walks the response, remembers the most recent
 * element name and takes the text that follows a version or url element. Any failure while
 * fetching or parsing, including a version string that Version cannot parse, ends the check with a
 * connection error. When the server version is newer and the user agrees, the download address is
 * opened only if it is an absolute http or https URI.
 */
namespace GalvaVik
{
    using System;
    using System.Diagnostics;
    using System.Reflection;

    using System.Windows.Forms;
    using System.Xml;


    public static class UpdateCheck
    {
        public static void Check()
        {
            Version thisVer = Assembly.GetExecutingAssembly().GetName().Version;
            // Because serverVer starts equal to thisVer, a response with no version element counts
            // as up to date.
            Version serverVer = thisVer;
            string downloadUrl = "";
            XmlTextReader tr = null;

            try
            {
                string url = "http://www.videokeying.example/GalvaVikVersion.xml";
                tr = new XmlTextReader(url);
                // With Prohibit, a DOCTYPE in the response throws, which lands in the catch below.
                tr.DtdProcessing = DtdProcessing.Prohibit;
                tr.MoveToContent();
                string elementName = "";

                // Only text directly after a "version" or "url" start tag is used; anything
                // outside a top-level "GalvaVik" element is skipped and the current version stays
                // in place.
                if ((tr.NodeType == XmlNodeType.Element) && (tr.Name == "GalvaVik"))
                {
                    while (tr.Read())
                    {
                        if (tr.NodeType == XmlNodeType.Element)
                        {
                            elementName = tr.Name;
                        }
                        else
                        {
                            if ((tr.NodeType == XmlNodeType.Text) && (tr.HasValue))
                            {
                                switch (elementName)
                                {
                                    case "version":
                                        serverVer = new Version(tr.Value);
                                        break;

                                    case "url":
                                        downloadUrl = tr.Value;

                                        break;
                                }
                            }
                        }
                    }
                }

                tr.Close();
            }
            catch (Exception)
            {
                if (tr != null)
                    tr.Close();
                MessageBox.Show("Could not connect to server.", "Error");
                return;
            }

            // Only a strictly newer server version prompts; an equal or older one shows the
            // up-to-date message.
            if (thisVer.CompareTo(serverVer) < 0)
            {
                string caption = "New version released.";
                string message = "Your version: " + thisVer.ToString() + "\nNew version: " + serverVer.ToString() + "\n\nDownload the new version?";
                if (DialogResult.Yes == MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    Uri downloadUri;
                    // A missing or malformed url, or a scheme other than http or https, leaves the
                    // Yes choice with no effect.
                    if (Uri.TryCreate(downloadUrl, UriKind.Absolute, out downloadUri)
                        && (downloadUri.Scheme == Uri.UriSchemeHttp || downloadUri.Scheme == Uri.UriSchemeHttps))
                    {
                        Process.Start(downloadUri.AbsoluteUri);
                    }
                }
            }
            else
            {
                MessageBox.Show("You already have the latest version.", "No updates!");
            }
        }
    }
}
