/*
 * Checks that ListHotKeys.Add reports, through DataAdded, the index where the new hotkey sits.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Hotkeys.Tests
{
    public class ListHotKeysTests
    {
        [Fact]
        public void AddReportsTheIndexWhereTheHotKeySits()
        {
            ListHotKeys list = new ListHotKeys();
            List<int> reported = new List<int>();
            list.DataAdded += (hotKey, idx) => reported.Add(idx);
            HotKey first = Ui.HotKey("A", "/bin/true", Keys.F1);
            HotKey second = Ui.HotKey("B", "/bin/true", Keys.F2);
            list.Add(first);
            list.Add(second);
            // Each reported index is compared with IndexOf taken after both adds.
            Assert.Equal(new[] { list.IndexOf(first), list.IndexOf(second) }, reported);
        }
    }
}
