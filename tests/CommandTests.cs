/*
 * Drives the main window's Tools menu commands end to end, against a loopback proxy serving
 * MainWindowTests.Site, with a window that has already searched for cat. Each test gets its own
 * temp folder for the options file and the downloads, removed in Dispose. Modal dialogs are
 * answered through Ui.Answer in the order they open.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WebImageGet;
using Xunit;

public class CommandTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "WebImageGetTests" + Guid.NewGuid().ToString("N"));
	readonly LoopbackServer server = new LoopbackServer(MainWindowTests.Site);
	readonly FrmMain main;

	public CommandTests()
	{
		Directory.CreateDirectory(folder);
		// OptionFile is redirected before the window starts, so Load finds no options file and
		// uses the defaults.
		FrmMain.OptionFile = Path.Combine(folder, "WebImageGet.xml");
		main = MainWindowTests.Start(null);
		MainWindowTests.Search(main, "cat");
	}

	public void Dispose()
	{
		main.Dispose();
		server.Dispose();
		Directory.Delete(folder, true);
	}

	string[] Checked()
	{
		return main.listMain.CheckedItems.Cast<ListViewItem>().Select(i => i.Text).ToArray();
	}

	[Fact]
	public void QueryChecksItemsMeetingAllConditionsAndKeepsCheckedOnes()
	{
		QueryOption query = main.opt.QueryOption;
		query.IsDescriptionKeyword = true;
		query.DescriptionKeyword = "cat";
		query.IsWidth = true;
		query.MinWidth = 100;
		// Row 1 (dog) fails the keyword but must stay checked, since the query only adds checks.
		main.listMain.Items[1].Checked = true;
		MenuItem menu = Ui.Get<MenuItem>(main, "mnuQuery");

		Ui.Answer(menu.PerformClick, dialog => Ui.Click(dialog, "btnOK"));
		// Only 黒いcat meets both conditions; white cat is 90 pixels wide.
		Assert.Equal(new[] { "黒いcat", "dog" }, Checked());

		query.IsWidth = false;
		// Cancel applies nothing, so dropping the width condition does not check white cat.
		Ui.Answer(menu.PerformClick, dialog => Ui.Click(dialog, "btnCancel"));
		Assert.Equal(new[] { "黒いcat", "dog" }, Checked());
	}

	/// <summary>
	/// 100000 times 100000 is 10,000,000,000, above the int maximum of 2,147,483,647, so the
	/// expected text shows the product is not wrapped to 32 bits.
	/// </summary>
	[Fact]
	public void CalculatorMultipliesPixelCountsWithoutWrapping()
	{
		string result = null;
		Ui.Answer(Ui.Get<MenuItem>(main, "mnuQuery").PerformClick, dialog =>
		{
			dialog.Controls.Find("txtCalcA", true)[0].Text = "100000";
			dialog.Controls.Find("txtCalcB", true)[0].Text = "100000";
			result = dialog.Controls.Find("txtCalcResult", true)[0].Text;
			Ui.Click(dialog, "btnCancel");
		});
		Assert.Equal("10000000000", result);
	}

	/// <summary>
	/// Both rules run in the same folder. In each run the batch dialog is started, then the status
	/// text is read at the completion message; one of the three images fails each time.
	/// </summary>
	[Fact]
	public void BatchDownloadSavesByTheFileRuleAndCountsFailures()
	{
		string result = null;
		main.opt.BaseDir = folder;
		foreach (string rule in new[] { "%file%", "%host%\\%path%\\%file%" })
		{
			main.opt.FileRule = rule;
			Ui.Answer(Ui.Get<MenuItem>(main, "mnuBatch").PerformClick,
				dialog => Ui.Click(dialog, "btnStart"), dialog => { result = Ui.Get<StatusBar>(main, "sbMain").Text; dialog.Close(); });
			Assert.Equal("保存：2件　失敗：1件", result);
		}

		Assert.True(File.Exists(Path.Combine(folder, "a.png")));
		Assert.True(File.Exists(Path.Combine(folder, "b.png")));
		Assert.True(File.Exists(Path.Combine(folder, "www.example.org", "cats", "a.png")));
		Assert.True(File.Exists(Path.Combine(folder, "img.example.com", "dogs", "b.png")));
	}

	/// <summary>
	/// Rows 0 and 2 are exported twice, first as a URL list and then as CSV. Each export opens a
	/// save dialog answered with a path, then a dialog that is closed.
	/// </summary>
	[Fact]
	public void ExportWritesTheCheckedItemsAsAUrlListAndAsCsv()
	{
		string list = Path.Combine(folder, "list.txt");
		string csv = Path.Combine(folder, "list.csv");
		main.listMain.Items[0].Checked = true;
		main.listMain.Items[2].Checked = true;
		main.opt.ExportSelect = SelectType.Checked;
		main.opt.ExportType = ExportType.URLList;

		Ui.Answer(Ui.Get<MenuItem>(main, "mnuExport").PerformClick,
			dialog => { Ui.Click(dialog, "btnExport"); Ui.Click(dialog, "rdoCSVAll"); Ui.Click(dialog, "btnExport"); Ui.Click(dialog, "btnClose"); },
			dialog => Ui.SaveAs(dialog, list), dialog => dialog.Close(),
			dialog => Ui.SaveAs(dialog, csv), dialog => dialog.Close());

		Encoding shiftJis = Encoding.GetEncoding("Shift-JIS");
		Assert.Equal(new[] { "http://www.example.org/cats/a.png", "http://www.example.org/cats/gone.png" }, File.ReadAllLines(list, shiftJis));
		Assert.Equal(new[] {
			"黒いcat,http://images.google.co.jp/images?q=tbn:t1http://www.example.org/cats/a.png,http://www.example.org/cats/a.png,http://www.example.org/cats/,640,480",
			"white cat,http://images.google.co.jp/images?q=tbn:t3http://www.example.org/cats/gone.png,http://www.example.org/cats/gone.png,http://www.example.org/cats/,90,60" },
			File.ReadAllLines(csv, shiftJis));
		Assert.Equal(ExportType.CSVAll, main.opt.ExportType);
	}
}
