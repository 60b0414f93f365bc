/*
 * Drives rotoscoping through the main form. Masks are added by menu clicks, shaped by adding
 * points to the preview control's current mask, and checked on the matte and preview bitmaps the
 * harness returns. The tests also keyframe masks across the three-frame sequence and feed mouse
 * events into the preview's private handlers after mapping image pixels to preview coordinates.
 * They edit, move and delete masks through the list view, checking that the list rows and the
 * form's private rotoMasks list stay in step.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GalvaVik.Tests
{
    /// <summary>
    /// Roto masks drawn through the preview control's current mask, edited in the mask list and
    /// keyframed through the Tools > Rotoscoping menu.
    /// </summary>
    public class RotoTests
    {
        /// <summary>
        /// Adds a mask as the menu does and closes a rectangle 8..24 x 4..20 on it.
        /// </summary>
        private static RotoMask AddRectangleMask(MainForm form)
        {
            // The menu click creates the mask and makes it the preview's current mask, which then
            // gets four corners in clockwise order.
            Harness.Click(form, "addMaskToolStripMenuItem");
            RotoMask mask = Harness.Get<PreviewUserControl>(form, "previewUserControl").CurrentRotoMask;
            mask.Add(new RotoPoint(8, 4));
            mask.Add(new RotoPoint(24, 4));
            mask.Add(new RotoPoint(24, 20));
            mask.Add(new RotoPoint(8, 20));
            // The curve is closed and the form's curve-closed handler is then called by hand, so
            // the form reacts as it would to a curve closed in the preview.
            mask.RotoFrame.CurveClosed = true;
            Harness.Call(form, "PreviewUserControlCurveClosed", form, EventArgs.Empty);
            return mask;
        }

        [Fact]
        public void AGarbageMaskCutsTheMatteOutsideItsCurveWhileRotoscopingIsOn()
        {
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
                RotoMask mask = AddRectangleMask(form);
                // With rotoscoping still off the mask has no effect: the raw matte stays white
                // (255) at (2, 2), outside the rectangle.
                Assert.Equal(255, Harness.Matte(form).GetPixel(2, 2).R);

                Harness.Click(form, "rotoscopingToolStripButton");
                // With rotoscoping on, (2, 2) outside the 8..24 x 4..20 rectangle drops to 0,
                // while (16, 12) inside stays 255.
                Assert.Equal(0, Harness.Preview(form).GetPixel(2, 2).R);
                Assert.Equal(255, Harness.Preview(form).GetPixel(16, 12).R);

                // The mode chosen in the list's cell editor reaches the keyer: a negative mask
                // cuts its inside instead.
                ListViewEx.ListViewEx list = Harness.Get<ListViewEx.ListViewEx>(form, "rotoMasksListViewEx");
                ComboBox mode = Harness.Get<ComboBox>(form, "rotoModeComboBox");
                // StartEditing opens the mode combo over column 2 of the first row. Changing its
                // selection writes the text back to the cell and the mode to the mask.
                list.StartEditing(mode, list.Items[0], 2);
                mode.SelectedIndex = mode.Items.IndexOf("Negative");
                Assert.Equal("Negative", list.Items[0].SubItems[2].Text);
                Assert.Equal(RotoMaskMode.Negative, mask.Mode);
                // Negative inverts the cut: outside is kept at 255 and inside drops to 0.
                Assert.Equal(255, Harness.Preview(form).GetPixel(2, 2).R);
                Assert.Equal(0, Harness.Preview(form).GetPixel(16, 12).R);

                Harness.Click(form, "rotoscopingToolStripButton");
                // Turning rotoscoping off again restores the unmasked matte inside the rectangle.
                Assert.Equal(255, Harness.Preview(form).GetPixel(16, 12).R);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void KeyframesAreFoundFromAnyFrame()
        {
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
                RotoMask mask = AddRectangleMask(form);
                TrackBar frames = Harness.Get<TrackBar>(form, "frameNumberTrackBar");
                Harness.Get<TabControl>(form, "mainTabControl").SelectedTab = Harness.Get<TabPage>(form, "rotoTabPage");

                // Adding a keyframe on frame 3 marks index 2, because KeyFramed takes a zero-based
                // index while the track bar counts from 1.
                Harness.Scroll(form, 3);
                Harness.Click(form, "addKeyframeToolStripMenuItem");
                Assert.True(mask.KeyFramed(2));

                Harness.Scroll(form, 1);
                // From frame 1 the next keyframe is frame 3, and the jump moves both the track bar
                // and the keyer's current frame.
                Harness.Click(form, "goToNextKeyframeToolStripMenuItem");
                Assert.Equal(3, frames.Value);
                Assert.Equal(3, Harness.Keyer(form).Frames.CurrentFrame);

                // From frame 3 the previous-keyframe jump lands back on frame 1.
                Harness.Click(form, "goToPreviousKeyframeToolStripMenuItem");
                Assert.Equal(1, frames.Value);

                Harness.Scroll(form, 3);
                // Deleting at frame 3 removes only the key at index 2.
                Harness.Click(form, "deleteKeyframeToolStripMenuItem");
                Assert.False(mask.KeyFramed(2));
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void EditModeMovesOnlyTheGrabbedPointAndSplitsTheClickedSegment()
        {
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
                RotoMask mask = AddRectangleMask(form);
                PreviewUserControl preview = Harness.Get<PreviewUserControl>(form, "previewUserControl");
                // Image pixel (x, y) on the preview as it stands.
                Action<string, int, int, int> mouse = delegate(string handler, int clicks, int x, int y)
                {
                    // Maps image pixel to preview coordinates: the image offset is added, the sum
                    // is scaled with RealToPreviewX or RealToPreviewY, then the preview offset is
                    // added, so a point lands on the same image pixel whatever the current
                    // offsets.
                    x = (int)Harness.Call(preview, "RealToPreviewX", Harness.Get<int>(preview, "imageOffsetX") + x) + Harness.Get<int>(preview, "previewOffsetX");
                    y = (int)Harness.Call(preview, "RealToPreviewY", Harness.Get<int>(preview, "imageOffsetY") + y) + Harness.Get<int>(preview, "previewOffsetY");
                    // The private handler is called directly with a left-button event carrying the
                    // click count.
                    Harness.Call(preview, handler, preview, new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0));
                };

                // A point clicked and let go, then an Alt drag: the view pans, the point stays.
                mouse("PreviewPictureBoxMouseDown", 1, 24, 20);
                // Press and release on corner (24, 20), which is mask[2], with no movement in
                // between.
                mouse("PreviewPictureBoxMouseUp", 1, 24, 20);
                FieldInfo altPressed = typeof(PreviewUserControl).GetField("altPressed", BindingFlags.Instance | BindingFlags.NonPublic);
                // altPressed is a private field, so it is set by reflection around the drag and
                // reset afterwards so that later clicks edit again.
                altPressed.SetValue(preview, true);
                mouse("PreviewPictureBoxMouseDown", 1, 2, 2);
                mouse("PreviewPictureBoxMouseMove", 1, 6, 8);
                mouse("PreviewPictureBoxMouseUp", 1, 6, 8);
                altPressed.SetValue(preview, false);
                // After the pan, the corner clicked earlier is still at (24, 20) in image
                // coordinates.
                Assert.Equal(24, mask[2].X);
                Assert.Equal(20, mask[2].Y);

                // An open curve whose last slot is only enabled in a later keyframe.
                Harness.Click(form, "addMaskToolStripMenuItem");
                RotoMask open = preview.CurrentRotoMask;
                open.Add(new RotoPoint(4, 4));
                open.Add(new RotoPoint(20, 4));
                open.Add(new RotoPoint(20, 16));
                // The fourth point (4, 16) is added on frame 3, so on frame 1 that last slot is
                // not enabled.
                Harness.Scroll(form, 3);
                open.Add(new RotoPoint(4, 16));
                Harness.Scroll(form, 1);
                // Switches the preview to edit mode through the toolbar handler, passing the edit
                // button as the clicked item.
                Harness.Call(form, "RotoscopingToolStripItemClicked", form, new ToolStripItemClickedEventArgs(Harness.Get<ToolStripItem>(form, "editRotoToolStripButton")));
                // A double click at (12, 4) on the segment from (4, 4) to (20, 4) inserts a point
                // there. The slots go from 4 to 5, and the new open[1] lies strictly between x 4
                // and 20 on y 4.
                mouse("PreviewPictureBoxMouseDown", 2, 12, 4);
                Assert.Equal(5, open.Count);
                Assert.InRange(open[1].X, 5, 19);
                Assert.Equal(4, open[1].Y);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void MovingAndDeletingMasksKeepRowsAndMasksTogether()
        {
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
                Harness.Get<TabControl>(form, "mainTabControl").SelectedTab = Harness.Get<TabPage>(form, "rotoTabPage");
                RotoMask first = AddRectangleMask(form);
                RotoMask second = AddRectangleMask(form);
                ListViewEx.ListViewEx list = Harness.Get<ListViewEx.ListViewEx>(form, "rotoMasksListViewEx");
                List<RotoMask> masks = Harness.Get<List<RotoMask>>(form, "rotoMasks");
                // Column 1 of a row holds the mask's name and column 2 its mode; both are set by
                // writing the cell text directly.
                list.Items[1].SubItems[1].Text = "second";
                // The first mask adds its rectangle and the second cuts it again, which leaves
                // nothing; moved first, the second cuts from an open matte the first fills again.
                list.Items[1].SubItems[2].Text = "Negative";
                // The matte view is chosen so the preview pixels checked at (2, 2) are matte
                // values.
                Harness.Click(form, "matteToolStripMenuItem");
                Harness.Click(form, "rotoscopingToolStripButton");
                Assert.Equal(0, Harness.Preview(form).GetPixel(2, 2).R);
                list.SelectedItems.Clear();
                // Moving acts on the selected row, so the selection is cleared and only the second
                // row is selected.
                list.Items[1].Selected = true;

                Harness.Click(form, "moveMaskUpToolStripMenuItem");
                // With the negative mask moved first, (2, 2) becomes 255. The row keeps its name
                // and is renumbered 1, and rotoMasks holds the same mask object at index 0.
                Assert.Equal(255, Harness.Preview(form).GetPixel(2, 2).R);
                Assert.Same(second, masks[0]);
                Assert.Equal("second", list.Items[0].SubItems[1].Text);
                Assert.Equal("1", list.Items[0].Text);

                list.SelectedItems.Clear();
                list.Items[0].Selected = true;
                // Delete asks for confirmation; answering Yes removes the selected first row,
                // which now holds the second mask.
                Harness.Answering(form, DialogResult.Yes, delegate { Harness.Click(form, "deleteMaskToolStripMenuItem"); });

                // The one remaining row is renumbered 1 and shows the first mask's default name,
                // and the preview's current mask is cleared.
                Assert.Single(list.Items.Cast());
                Assert.Equal("1", list.Items[0].Text);
                Assert.Equal("Unnamed", list.Items[0].SubItems[1].Text);
                Assert.Same(first, Assert.Single(Harness.Get<List<RotoMask>>(form, "rotoMasks")));
                Assert.Null(Harness.Get<PreviewUserControl>(form, "previewUserControl").CurrentRotoMask);
            }
            finally
            {
                Harness.Close(form);
            }
        }
    }

    internal static class ListViewItems
    {
        /// <summary>
        /// Yields the items one by one, so the untyped collection can be passed to typed xunit
        /// assertions such as Assert.Single.
        /// </summary>
        public static IEnumerable<ListViewItem> Cast(this ListView.ListViewItemCollection items)
        {
            foreach (ListViewItem item in items)
                yield return item;
        }
    }
}
