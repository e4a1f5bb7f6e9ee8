using NnmMessaging.Util;
using System.Linq;
using System.Windows.Forms;
using XRC_9000_Launcher.FormUtil;
using XRC_9000_Launcher.Masks;
using Xunit;

namespace Tests
{
    public class ControlTests
    {
        private static T Child<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void TransferIndicatorShowsProgressAndRaisesCancel()
        {
            using (var indicator = new TransferIndicator())
            {
                indicator.Max = 200;
                indicator.UnitsText = "KB";
                indicator.Value = 37;

                Assert.Equal("18%", Child<Label>(indicator, "lblPercentage").Text);
                Assert.Equal("37", Child<Label>(indicator, "lblUnitsCompleted").Text);
                Assert.Equal("200 KB", Child<Label>(indicator, "lblTotalToComplete").Text);
                Assert.Equal(37, Child<ProgressBar>(indicator, "progressBar").Value);

                indicator.Clear();
                Assert.Equal("0%", Child<Label>(indicator, "lblPercentage").Text);

                indicator.Max = 3000000000;
                Assert.Equal("3000000000 KB", Child<Label>(indicator, "lblTotalToComplete").Text);

                var cancelled = false;
                indicator.UserClickedCancel += (s, e) => cancelled = true;
                Child<Button>(indicator, "btnCancel").PerformClick();
                Assert.True(cancelled);
            }
        }

        private class TimedIndicator : TransferIndicator
        {
            public System.Timers.Timer Timer => estTimer;
        }

        [Fact]
        public void TransferIndicatorStopsItsTimerOnRestartAndDispose()
        {
            var indicator = new TimedIndicator();
            indicator.Start();
            var first = indicator.Timer;
            indicator.Start();
            Assert.False(first.Enabled);

            indicator.Dispose();
            Assert.False(indicator.Timer.Enabled);
        }

        private static KeyEventArgs Type(TextBox box, Keys key)
        {
            var e = new KeyEventArgs(key);
            TextboxMasks.IpMask(box, e);
            return e;
        }

        [Fact]
        public void IpMaskSuppressesOtherKeysResetsAWholeSelectionAndStepsBackOverDots()
        {
            using (var box = new TextBox { Text = "10.1.2.3" })
            {
                box.SelectionStart = 1;
                Assert.True(Type(box, Keys.A).SuppressKeyPress);
                Assert.True(Type(box, Keys.Space).SuppressKeyPress);
                Assert.Equal("10.1.2.3", box.Text);

                box.SelectAll();
                Assert.False(Type(box, Keys.D5).SuppressKeyPress);
                Assert.Equal("...", box.Text);

                box.Text = "10.1.2.3";
                box.SelectionStart = 3;
                Assert.True(Type(box, Keys.Back).SuppressKeyPress);
                Assert.Equal(2, box.SelectionStart);
                Assert.Equal("10.1.2.3", box.Text);

                box.SelectionStart = 1;
                Assert.True(Type(box, Keys.OemPeriod | Keys.Shift).SuppressKeyPress);
                Assert.Equal(1, box.SelectionStart);
            }
        }

        [Fact]
        public void IpMaskTakesDigitsInTextWithFewerThanThreeDots()
        {
            using (var box = new TextBox { Text = "1.2" })
            {
                box.SelectionStart = 2;
                Assert.False(Type(box, Keys.D5).SuppressKeyPress);

                box.Text = "123.";
                box.SelectionStart = 3;
                Assert.False(Type(box, Keys.D5).SuppressKeyPress);
                Assert.Equal(4, box.SelectionStart);
            }
        }

        [Fact]
        public void ColumnSorterSortsTextIgnoringCaseAndNumbersByValue()
        {
            using (var list = new ListView())
            {
                list.Columns.Add("Name");
                list.Columns.Add("Port").Tag = CommonConfig.SORT_TYPE.NUMBERICAL;
                list.Items.Add(new ListViewItem(new[] { "beta", "10" }));
                list.Items.Add(new ListViewItem(new[] { "Alpha", "2" }));
                list.Items.Add(new ListViewItem(new[] { "gamma", "9" }));
                var sorter = new ListViewColumnSorter { Order = SortOrder.Ascending };
                list.CreateControl();  // Mono sorts a ListView only once it has a handle.
                list.ListViewItemSorter = sorter;

                list.Sort();
                Assert.Equal(new[] { "Alpha", "beta", "gamma" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

                sorter.Order = SortOrder.Descending;
                list.Sort();
                Assert.Equal(new[] { "gamma", "beta", "Alpha" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

                sorter.SortColumn = 1;
                sorter.Order = SortOrder.Ascending;
                list.Sort();
                Assert.Equal(new[] { "2", "9", "10" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            }
        }
    }
}
