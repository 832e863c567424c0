/*
 * Builds SolutionItemList lists and SolutionItem tiles on STA threads the way the main form does.
 * It checks layout, selection, removal and the download events, plus the alpha fading of EButton.
 * Protected event methods are raised by reflection through Raise, and nested controls are found by
 * type through Find. Each list test adds tiles to a shown form, drives them through their progress
 * bar or picture, then asserts on ItemCollections, Controls, SelectedItem and positions.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Utilities.UI;
using Utilities.UI.EPanels;
using Xunit;

namespace Tests
{
    public class UtilitiesTests
    {
        // Forms are driven on an STA thread started here; an exception there fails the test.
        static void RunSta(Action body) { Sta.Run(body); }

        /// <summary>
        /// Calls the protected method named by method on Control, so the event's handlers run as if
        /// it had happened. A misspelt name makes GetMethod return null, and the call then throws.
        /// </summary>
        static void Raise(Control c, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        /// <summary>
        /// Depth-first: each child is checked, then its descendants, before the next sibling, so
        /// the first match in control order wins. Gives null when there is none.
        /// </summary>
        static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void MatchingList_BarClickStartsDownload_AndHundredFinishesOnce()
        {
            RunSta(() =>
            {
                using (Bitmap image = new Bitmap(144, 90))
                using (Form form = new Form { ShowInTaskbar = false, Size = new Size(700, 480) })
                {
                    // built as Pu_Main.InitSportUI builds solutionItemList2
                    SolutionItemList list = new SolutionItemList();
                    list.BackColor = Color.Transparent;
                    list.ItemHeight = 133;
                    list.ItemWidth = 166;
                    // ItemStyle is set to Picture here and to Matching further down, so the tiles
                    // added later follow Matching.
                    list.ItemStyle = ItemStyles.Picture;
                    list.Location = new Point(60, 60);
                    list.Padding = new Padding(120);
                    list.Size = new Size(618, 391);
                    list.ItemHorInterval = 30;
                    list.ItemVerInterval = 30;
                    list.MatrixStyle = MatrixStyles.Ellipse;
                    list.InsertStyle = InsertStyles.VerFirst;
                    list.LineCounts = 3;
                    list.ItemStyle = ItemStyles.Matching;
                    int clicks = 0, finished = 0;
                    SolutionItem clicked = null, done = null;
                    // The handler sets the bar to 1 to mark the download as running, and the
                    // second click below relies on it being ignored.
                    list.ClickDownload += (s, e) => { clicks++; clicked = e.Item; e.Item.ProgressBarValue = 1; };
                    list.DownloadFinished += (s, e) => { finished++; done = e.Item; };
                    form.Controls.Add(list);
                    form.Show();
                    // AutoScroll is turned on only after the form is shown.
                    list.AutoScroll = true;

                    // as checkLocalSportCase adds them: a local routine at 100, a new one at 0
                    SolutionItem[] items = new SolutionItem[3];
                    string[] codes = { "AD003", "AD002", "AD005" };
                    for (int i = 0; i < 3; i++)
                    {
                        items[i] = new SolutionItem(codes[i], image, "运动操" + i, "http://localhost:8080/sport/" + codes[i] + ".zip",
                            new[] { "01分26秒", "2", "全身" }, "CN");
                        list.Add(items[i]);
                        // DisableDownloadEvent is on while the first value is set, so the local
                        // routine's 100 does not raise DownloadFinished, and finished stays 0
                        // below.
                        items[i].DisableDownloadEvent = true;
                        items[i].ProgressBarValue = i == 0 ? 100 : 0;
                        items[i].DisableDownloadEvent = false;
                    }
                    Application.DoEvents();
                    Assert.Equal(0, finished);
                    foreach (SolutionItem item in items)
                    {
                        Assert.Equal(new Size(166, 133), item.Size);
                        // Every tile keeps its 166x133 size and lies wholly inside the list's
                        // client area with the Ellipse layout and a Padding of 120.
                        Assert.True(list.ClientRectangle.Contains(item.Bounds), item.Bounds.ToString());
                    }

                    // items[1] is AD002, the tile at 0, so its bar starts a download.
                    EProgressBar bar = Find<EProgressBar>(items[1]);
                    Assert.NotNull(bar);
                    Raise(bar, "OnClick", EventArgs.Empty);
                    Assert.Equal(1, clicks);
                    Assert.Same(items[1], clicked);
                    Raise(bar, "OnClick", EventArgs.Empty); // downloading: no second start
                    Raise(Find<EProgressBar>(items[0]), "OnClick", EventArgs.Empty); // already local
                    Assert.Equal(1, clicks);

                    list.SetDownloadValue("AD002", 60);
                    // A code not in the list changes nothing, and AD005 stays at 0.
                    list.SetDownloadValue("AD004", 100);
                    Assert.Equal(60, items[1].ProgressBarValue);
                    Assert.Equal(0, items[2].ProgressBarValue);
                    Assert.Equal(0, finished);
                    list.SetDownloadValue("AD002", 100);
                    // Repeating 100 must not raise DownloadFinished a second time, so finished
                    // counts one.
                    list.SetDownloadValue("AD002", 100); // the timer reports 100 again
                    Assert.Equal(1, finished);
                    Assert.Same(items[1], done);
                }
            });
        }

        [Fact]
        public void Tile_StyleSetAgainOrSwitched_KeepsOneBottomRowAndOneSetOfHandlers()
        {
            RunSta(() =>
            {
                using (Bitmap image = new Bitmap(144, 90))
                using (Form form = new Form { ShowInTaskbar = false })
                {
                    // a Matching list sets the tile's own style once more
                    SolutionItemList list = new SolutionItemList();
                    // Counts how often the list raises ClickDownload for the tile's bar.
                    int clicks = 0;
                    list.ClickDownload += (s, e) => clicks++;
                    form.Controls.Add(list);
                    form.Show();
                    SolutionItem tile = new SolutionItem("AD002", image, "运动操", new[] { "01分26秒", "2", "全身" }, ItemStyles.Button);
                    list.Add(tile);
                    Raise(Find<EProgressBar>(tile), "OnClick", EventArgs.Empty);
                    // Exactly one click is counted, so setting the tile's style again has not
                    // attached its click handling twice.
                    Assert.Equal(1, clicks);

                    // switched to the label style, the bar and the cancel button leave the tile
                    tile.ItemStyle = ItemStyles.ImageAndText;
                    Assert.Null(Find<EProgressBar>(tile));
                    Assert.Null(Find<EButton>(tile));

                    // the label style given to the constructor shows the duration
                    SolutionItem label = new SolutionItem("AD003", image, "运动操", new[] { "03:20", "", "" }, ItemStyles.ImageAndText);
                    // The label holds a fixed prefix, the first info string, three spaces and then
                    // the last constructor argument where one is given, as A for AD001 below. This
                    // constructor has none, so the text ends in the spaces.
                    Assert.Equal("时长:03:20   ", Find<Label>(label).Text);
                }
            });
        }

        [Fact]
        public void EButton_FadesEachImageAtTheChosenAlpha()
        {
            using (Bitmap red = new Bitmap(4, 4))
            using (Bitmap blue = new Bitmap(4, 4))
            using (EButton button = new EButton())
            {
                using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
                using (Graphics g = Graphics.FromImage(blue)) g.Clear(Color.Blue);
                button.Image = red;
                // An Alpha of 0.2 gives 0.2 x 255 = 51 as the alpha of every pixel of the faded
                // background.
                button.Alpha = 0.2f;
                // OnMouseLeave builds BackgroundImage from Image. After Image changes, raising it
                // again must fade the new picture and not reuse the red one.
                Raise(button, "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(Color.FromArgb(51, Color.Red), ((Bitmap)button.BackgroundImage).GetPixel(0, 0));
                button.Image = blue;
                Raise(button, "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(Color.FromArgb(51, Color.Blue), ((Bitmap)button.BackgroundImage).GetPixel(0, 0));
            }
        }

        [Fact]
        public void LocalList_SelectsOneTile_AndRemoveAndClearKeepTheScreenInStep()
        {
            RunSta(() =>
            {
                using (Bitmap image = new Bitmap(144, 90))
                using (Form form = new Form { ShowInTaskbar = false, Size = new Size(300, 480) })
                {
                    // built as Pu_Main.Designer builds solutionItemList1
                    SolutionItemList list = new SolutionItemList();
                    list.AutoScroll = true;
                    list.BackColor = Color.Transparent;
                    // Also copied onto each tile, as the check on a below shows.
                    list.HidedStrings = true;
                    list.InsertStyle = InsertStyles.Append;
                    list.ItemHeight = 121;
                    list.ItemHorInterval = 20;
                    list.ItemStyle = ItemStyles.ImageAndText;
                    list.ItemVerInterval = 10;
                    list.ItemWidth = 150;
                    list.LineCounts = 1;
                    list.Location = new Point(23, 35);
                    list.MatrixStyle = MatrixStyles.Horizontal;
                    list.Size = new Size(169, 384);
                    SolutionItem doubleClicked = null;
                    list.DoubleClickItem += (s, e) => doubleClicked = list.SelectedItem;
                    form.Controls.Add(list);
                    form.Show();

                    Func<string, SolutionItem> add = code =>
                    {
                        // as LoadSportCase adds them
                        SolutionItem item = new SolutionItem(code, image, "运动操" + code, "", new[] { "03:20", "", "" }, "A");
                        item.Tag = "sport";
                        list.Add(item);
                        return item;
                    };
                    SolutionItem a = add("AD001"), b = add("AD004");
                    Application.DoEvents();
                    Assert.Equal("时长:03:20   A", Find<Label>(a).Text);
                    Assert.True(a.HidedStrings);
                    Assert.Equal(new Point(0, 0), a.Location);
                    // 131 is ItemHeight 121 plus ItemVerInterval 10, for one tile per row.
                    Assert.Equal(new Point(0, 131), b.Location);

                    // A left button down on a tile's picture selects it, and selecting b must
                    // clear a, so only one tile is selected at a time.
                    MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0);
                    Raise(a.ePicture, "OnMouseDown", left);
                    Assert.Same(a, list.SelectedItem);
                    Raise(b.ePicture, "OnMouseDown", left);
                    // DoubleClickItem is read through SelectedItem, so the mouse down on b has to
                    // come first.
                    Raise(b.ePicture, "OnDoubleClick", EventArgs.Empty);
                    Assert.Same(b, list.SelectedItem);
                    Assert.Same(b, doubleClicked);
                    Assert.True(b.IsSelected);
                    Assert.False(a.IsSelected);

                    // Removing b takes it out of both ItemCollections and Controls and clears
                    // SelectedItem; the next tile added goes into b's row at y 131.
                    list.RemoveSelected();
                    Assert.Null(list.SelectedItem);
                    Assert.Equal(1, list.ItemCollections.Count);
                    Assert.Same(a, list.ItemCollections[0]);
                    Assert.False(list.Controls.Contains(b));
                    SolutionItem c = add("AD002");
                    Assert.Same(c, list.ItemCollections[1]);
                    Assert.Equal(new Point(0, 131), c.Location);
                    Assert.Equal(2, list.Controls.Count);

                    // scrolled to the bottom, a removal lays the rest out from the scrolled top
                    add("AD003"); add("AD005");
                    // Five tiles of 131 px are 655 px, more than the 384 px list, so bringing the
                    // last into view scrolls it above zero.
                    list.ScrollControlIntoView(add("AD006"));
                    Assert.True(list.VerticalScroll.Value > 0);
                    Raise(a.ePicture, "OnMouseDown", left);
                    list.RemoveSelected();
                    // With an offset of, say, 200, tile 0 sits at -200 and tile 1 at -69.
                    for (int i = 0; i < 4; i++)
                        Assert.Equal(i * 131 - list.VerticalScroll.Value, list.ItemCollections[i].Top);

                    Raise(c.ePicture, "OnMouseDown", left);
                    // Clearing the collection also removes the tiles from Controls and clears the
                    // selection; indexing the empty collection then throws.
                    list.ItemCollections.Clear();
                    Assert.Equal(0, list.ItemCollections.Count);
                    Assert.Equal(0, list.Controls.Count);
                    Assert.Null(list.SelectedItem);
                    Assert.Throws<ArgumentOutOfRangeException>(() => list.ItemCollections[0]);
                    list.RemoveSelected(); // nothing selected: nothing happens
                }
            });
        }
    }
}
