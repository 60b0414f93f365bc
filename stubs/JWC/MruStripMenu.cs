// Stand-in for JWC.MruStripMenu, the "most recently used files" list for a ToolStripMenuItem
// that MainForm uses for its recent projects; no package registry serves the original, so this
// file provides only the members MainForm calls.
namespace JWC
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Keeps a list of recently used files as the drop-down items of a menu item, newest first.
    /// Entries are numbered from 0 in the API and shown numbered from 1, as "1 C:\path\file.xml".
    /// </summary>
    public class MruStripMenu
    {
        /// <summary>Called when an entry is clicked, with its index (from 0) and file name.</summary>
        public delegate void ClickedHandler(int number, string filename);

        private readonly ToolStripMenuItem recentFileMenuItem;
        private readonly ClickedHandler clickedHandler;
        private readonly int maxEntries;
        private readonly List<string> files = new List<string>();

        public MruStripMenu(ToolStripMenuItem recentFileMenuItem, ClickedHandler clickedHandler, int maxEntries)
        {
            this.recentFileMenuItem = recentFileMenuItem;
            this.clickedHandler = clickedHandler;
            this.maxEntries = maxEntries;
            this.RebuildMenu();
        }

        /// <summary>Number of files in the list.</summary>
        public int NumEntries
        {
            get { return this.files.Count; }
        }

        /// <summary>Most files the list keeps; older ones drop off the end.</summary>
        public int MaxEntries
        {
            get { return this.maxEntries; }
        }

        /// <summary>File name of the entry at number (0 is the newest).</summary>
        public string GetFileAt(int number)
        {
            return this.files[number];
        }

        /// <summary>
        /// Puts filename first; a file already listed moves to the top instead of appearing twice,
        /// and the oldest entries beyond MaxEntries are dropped.
        /// </summary>
        public void AddFile(string filename)
        {
            this.files.Remove(filename);

            this.files.Insert(0, filename);
            if (this.files.Count > this.maxEntries)
                this.files.RemoveRange(this.maxEntries, this.files.Count - this.maxEntries);

            this.RebuildMenu();
        }

        /// <summary>Removes the entry at number (0 is the newest); the ones after it move up.</summary>
        public void RemoveFile(int number)
        {
            this.files.RemoveAt(number);
            this.RebuildMenu();
        }

        private void RebuildMenu()
        {
            ToolStripItemCollection items = this.recentFileMenuItem.DropDownItems;
            while (items.Count > 0)
            {
                ToolStripItem old = items[items.Count - 1];
                items.RemoveAt(items.Count - 1);
                old.Dispose();
            }

            for (int i = 0; i < this.files.Count; i++)
            {
                ToolStripMenuItem entry = new ToolStripMenuItem((i + 1) + " " + this.files[i]);
                entry.Tag = i;
                entry.Click += this.OnEntryClick;
                items.Add(entry);
            }

            this.recentFileMenuItem.Enabled = this.files.Count > 0;
        }

        private void OnEntryClick(object sender, EventArgs e)
        {
            int number = (int)((ToolStripItem)sender).Tag;
            this.clickedHandler(number, this.files[number]);
        }
    }
}
