// Stand-in for XmlSettings.Settings, the per-user settings file MainForm reads and writes for its
// window layout, options and recent projects; no package registry serves the original, so this
// file provides only the members MainForm calls, as a thin layer over GalvaVik.SimpleXml.
namespace XmlSettings
{
    using System;
    using System.IO;
    using GalvaVik;

    /// <summary>
    /// The user's settings file, "DordaNex/DordaNex Keyer/Settings.xml" in the application-data
    /// folder. Every PutSetting is written to the file at once; paths are relative to the root.
    /// </summary>
    public class Settings
    {
        private readonly SimpleXml xml;

        /// <param name="createNew">true to start the file afresh, dropping what it held; false to
        /// read the existing file (a missing one reads as empty).</param>
        public Settings(bool createNew)
        {
            string folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DordaNex", "DordaNex Keyer");
            Directory.CreateDirectory(folder);
            string fileName = Path.Combine(folder, "Settings.xml");

            // SimpleXml starts an empty document when the file is missing.
            if (createNew)
                File.Delete(fileName);

            this.xml = new SimpleXml(fileName, "Settings");
        }

        public void PutSetting(string path, int value)
        {
            this.xml.PutValue(path, value);
            this.xml.Save();
        }

        public void PutSetting(string path, bool value)
        {
            this.xml.PutValue(path, value);
            this.xml.Save();
        }

        public void PutSetting(string path, string value)
        {
            this.xml.PutValue(path, value);
            this.xml.Save();
        }

        public int GetSetting(string path, int defaultValue)
        {
            return this.xml.GetValue(path, defaultValue);
        }

        public bool GetSetting(string path, bool defaultValue)
        {
            return this.xml.GetValue(path, defaultValue);
        }

        public string GetSetting(string path, string defaultValue)
        {
            return this.xml.GetValue(path, defaultValue);
        }

        public int GetStringIndex(string path, string[] strings, int defaultValue)
        {
            return this.xml.GetStringIndex(path, strings, defaultValue);
        }
    }
}
