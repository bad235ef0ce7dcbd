/*
 * Drives the main search window end to end against a local loopback server whose answers come from
 * Site. Each test gets a fresh temp folder holding its own options file. A test starts a window
 * through Start, types a keyword and clicks search through Search, then checks the result list,
 * status bar, dialogs and saved options.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using WebImageGet;
using WebImageLib;
using Xunit;

public class MainWindowTests : IDisposable
{
	/// <summary>
	/// A new GUID per instance keeps each test's options file apart from every other run's.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "WebImageGetTests" + Guid.NewGuid().ToString("N"));

	public MainWindowTests()
	{
		Directory.CreateDirectory(folder);
		// Set before any FrmMain is created, so the window loads and saves its options inside the
		// temp folder.
		FrmMain.OptionFile = Path.Combine(folder, "WebImageGet.xml");
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	/// <summary>A site with three images, one of whose files is missing.</summary>
	internal static byte[] Site(string url)
	{
		// Thumbnail requests and the two present image files get a 16x16 PNG; gone.png falls
		// through to null as the missing file.
		if (url.Contains("/images?q=tbn:") || url.EndsWith("/a.png") || url.EndsWith("/b.png"))
			return LoopbackServer.Png(16, 16);
		// Any other search request gets a results page with the count "3" and three entries, each
		// giving page URL, thumbnail id, image URL, title and size line.
		if (url.Contains("/images?"))
			return LoopbackServer.Page("3",
				LoopbackServer.Entry("http://www.example.org/cats/", "t1", "http://www.example.org/cats/a.png", "黒いcat", "640 x 480 - 12k - png"),
				LoopbackServer.Entry("http://img.example.com/dogs/", "t2", "http://img.example.com/dogs/b.png", "dog", "1024 x 768 - 50k - png"),
				LoopbackServer.Entry("http://www.example.org/cats/", "t3", "http://www.example.org/cats/gone.png", "white cat", "90 x 60 - 2k - png"));
		return null;
	}

	/// <summary>Starts the program's main window with the given options file, if any.</summary>
	internal static FrmMain Start(string options)
	{
		// With null no file is written, so the window starts from what the folder already holds,
		// which in a fresh folder is nothing.
		if (options != null)
			File.WriteAllText(FrmMain.OptionFile, options);
		FrmMain main = new FrmMain();
		main.Show();
		return main;
	}

	internal static string Options(string proxy)
	{
		return "<Option><ProxyURL>" + proxy + "</ProxyURL><MaxResults>100</MaxResults><MainWindowPosition><X>10</X><Y>20</Y></MainWindowPosition><MainWindowSize><Width>700</Width><Height>500</Height></MainWindowSize><QueryOption /></Option>";
	}

	internal static void Search(FrmMain main, string keyword)
	{
		Ui.Get<TextBox>(main, "txtKeyword").Text = keyword;
		Ui.Click(main, "btnSearch");
	}

	[Fact]
	public void SearchFillsTheListWithSixColumnsAndThumbnails()
	{
		using (LoopbackServer server = new LoopbackServer(Site))
		using (FrmMain main = Start(null))
		{
			Search(main, "cat");

			ListViewItem first = main.listMain.Items[0];
			Assert.Equal(3, main.listMain.Items.Count);
			// The columns are title, thumbnail URL (prefix, id t1, then image URL), image URL,
			// page URL, and then width and height split out of "640 x 480 - 12k - png".
			Assert.Equal(new[] { "黒いcat", "http://images.google.co.jp/images?q=tbn:t1http://www.example.org/cats/a.png",
				"http://www.example.org/cats/a.png", "http://www.example.org/cats/", "640", "480" },
				first.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
			Assert.Equal("http://www.example.org/cats/a.png", ((WebImage)first.Tag).ImageURI);
			Assert.Equal(new Size(16, 16), ((WebImage)first.Tag).ThumbImg.Size);
			Assert.Equal("検索結果：3件　取得：3件", Ui.Get<StatusBar>(main, "sbMain").Text);
		}
	}

	[Fact]
	public void ColumnClickSortsWidthAsIntegersAndReversesOnTheSameColumn()
	{
		using (LoopbackServer server = new LoopbackServer(Site))
		using (FrmMain main = Start(null))
		{
			Search(main, "cat");
			// The handler is private, so reflection calls it directly with column 4, the width
			// column.
			MethodInvoker clickWidth = () => main.GetType().GetMethod("listMain_ColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(main, new object[] { main.listMain, new ColumnClickEventArgs(4) });

			clickWidth();
			// Numeric order: a text sort would give 1024, 640, 90.
			Assert.Equal(new[] { "90", "640", "1024" }, main.listMain.Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text));
			clickWidth();
			Assert.Equal(new[] { "1024", "640", "90" }, main.listMain.Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text));
		}
	}

	[Fact]
	public void AnEmptyKeywordSendsNoRequestAndAFailedRequestShowsItsMessage()
	{
		string shown = null;
		using (LoopbackServer server = new LoopbackServer(url => null))
		using (FrmMain main = Start(null))
		{
			// The dialog's title is captured before it is closed, and the empty keyword must stop
			// before any request is sent.
			Ui.Answer(() => Search(main, ""), dialog => { shown = dialog.Text; dialog.Close(); });
			Assert.Empty(server.Requests);
			Assert.Equal("エラー", shown);

			// The server answers null, so the one results request fails, its message dialog is
			// closed and nothing is listed.
			Ui.Answer(() => Search(main, "cat"), dialog => dialog.Close());
			Assert.Single(server.Requests);
			Assert.Empty(main.listMain.Items);
		}
	}

	[Fact]
	public void OptionsSavedAtCloseComeBackAtTheNextStart()
	{
		using (LoopbackServer server = new LoopbackServer(Site))
		{
			string proxy = server.ProxyURL;
			using (FrmMain main = Start(Options(proxy)))
			{
				Assert.Equal(new Point(10, 20), main.Location);
				// Switches to the details view and moves the window, so both are written out when
				// Close runs.
				Ui.Get<MenuItem>(main, "mnuViewDesc").PerformClick();
				main.Location = new Point(30, 40);
				main.Close();
			}

			// Clearing the process-wide default proxy makes the search below depend on the proxy
			// read back from the saved options file.
			WebRequest.DefaultWebProxy = null;
			using (FrmMain main = Start(null))
			{
				Assert.Equal(new Point(30, 40), main.Location);
				Assert.Equal(View.Details, main.listMain.View);
				Assert.Equal(ViewState.Desc, main.opt.ViewState);
				Search(main, "cat");
				Assert.Equal(3, main.listMain.Items.Count);
			}
		}
	}
}
