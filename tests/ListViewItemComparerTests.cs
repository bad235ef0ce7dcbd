/*
 * Checks ListViewItemComparer on a two-column list: text order on the string column, and numeric
 * order on the integer column (9, 20, 100, where text order would put 100 first). It also checks
 * that setting the same column again reverses the order.
 */
using System.Linq;
using System.Windows.Forms;
using WebImageGet;
using Xunit;

public class ListViewItemComparerTests
{
	static string[] Column(ListView list, int column)
	{
		return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
	}

	[Fact]
	public void SortsStringAndIntegerColumnsAndReversesOnTheSameColumn()
	{
		ListView list = new ListView();
		list.Items.Add(new ListViewItem(new string[] { "b", "9" }));
		list.Items.Add(new ListViewItem(new string[] { "c", "100" }));
		list.Items.Add(new ListViewItem(new string[] { "a", "20" }));
		ListViewItemComparer comparer = new ListViewItemComparer();
		comparer.ColumnModes = new ListViewItemComparer.ComparerMode[] {
			ListViewItemComparer.ComparerMode.String, ListViewItemComparer.ComparerMode.Integer };
		list.ListViewItemSorter = comparer;
		// Sort only takes effect once the control has a handle.
		list.CreateControl();

		list.Sort();
		Assert.Equal(new[] { "a", "b", "c" }, Column(list, 0));

		comparer.Column = 1;
		list.Sort();
		Assert.Equal(new[] { "9", "20", "100" }, Column(list, 1));

		// Setting the column already sorted on flips the order to descending.
		comparer.Column = 1;
		list.Sort();
		Assert.Equal(new[] { "100", "20", "9" }, Column(list, 1));
	}
}
