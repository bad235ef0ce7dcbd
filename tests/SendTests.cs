/*
 * Checks that the export window's queue button writes each listed image URL and its referer, taken
 * from the third and fourth columns, to the queue file in list order.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WebImageGet;
using Xunit;

public class SendTests
{
	[Fact]
	public void SendQueuesEachUrlWithItsRefererInOrder()
	{
		string queue = Path.GetTempFileName();
		// The export takes its queue path from this variable, so pointing it at a temp file lets
		// the test read the lines back.
		Environment.SetEnvironmentVariable("OBVEMEX_QUEUE", queue);
		ListView list = new ListView();
		list.Items.Add(new ListViewItem(new[] { "a", "", "http://www.example.org/a.png", "http://www.example.org/" }));
		list.Items.Add(new ListViewItem(new[] { "b", "", "http://img.example.com/b.png", "http://img.example.com/page" }));
		using (FrmExport export = new FrmExport())
		{
			export.opt = new Option();
			export.listMain = list;
			export.Show();
			Ui.Answer(() => Ui.Click(export, "btnObvemex"));
		}

		Assert.Equal(new[] { "http://www.example.org/a.png\thttp://www.example.org/", "http://img.example.com/b.png\thttp://img.example.com/page" },
			File.ReadAllLines(queue));
		File.Delete(queue);
	}
}
