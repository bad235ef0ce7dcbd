/*
 * Runs Loader.GetImages against a LoopbackServer acting as the proxy, whose answer builds result
 * pages of dyn.img entries. The tests check hit counting, paging by whole pages, entry parsing and
 * filtering, the stop conditions, and thumbnail loading with a placeholder. server.Requests
 * records every fetched URL, so a test can assert which start offsets were requested.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WebImageLib;
using Xunit;

public class LoaderTests
{
	static byte[] TenPerPage(string url)
	{
		// Every page is full: ten entries numbered from the requested start, with the hit count
		// written as 1,000.
		int start = int.Parse(Regex.Match(url, "&start=(\\d+)").Groups[1].Value);
		return LoopbackServer.Page("1,000", Enumerable.Range(start, 10).Select(i =>
			LoopbackServer.Entry("http://www.example.org/p/", "id" + i, "http://www.example.org/p/" + i + ".png", "<b>cat</b> " + i, "640 x 480 - 12k - png")).ToArray());
	}

	[Fact]
	public void GathersWholePagesUpToMaxAndReportsEachPage()
	{
		using (LoopbackServer server = new LoopbackServer(TenPerPage))
		{
			Loader loader = new Loader();
			List<string> progress = new List<string>();
			loader.OnPageRead = (max, count) => { progress.Add(max + "/" + count); return true; };
			int hits;
			// Max 25 at ten per page takes three pages and keeps all 30 images. The callback
			// reports after each page, and the space in the keyword is sent as +.
			WebImage[] images = loader.GetImages("cat photo", 25, 0, out hits);

			Assert.Equal(1000, hits);
			Assert.Equal(30, images.Length);
			Assert.Equal(new[] { "1000/10", "1000/20", "1000/30" }, progress);
			Assert.Equal(new[] { "0", "10", "20" }, server.Requests.Select(u => Regex.Match(u, "&start=(\\d+)").Groups[1].Value));
			Assert.Contains("q=cat+photo&", server.Requests[0]);
			WebImage first = images[0];
			// The thumbnail URL is a fixed prefix, then the thumbnail id, then the image URL. The
			// title loses its bold tags, and the size text 640 x 480 gives width and height.
			Assert.Equal("http://images.google.co.jp/images?q=tbn:id0http://www.example.org/p/0.png", first.ThumbURI);
			Assert.Equal("http://www.example.org/p/0.png", first.ImageURI);
			Assert.Equal("http://www.example.org/p/", first.PagesURI);
			Assert.Equal("cat 0", first.Description);
			Assert.Equal(640, first.Width);
			Assert.Equal(480, first.Height);
		}
	}

	[Fact]
	public void AnUnreadableCountGivesZeroAndEndsAfterTheFirstPage()
	{
		using (LoopbackServer server = new LoopbackServer(url => System.Text.Encoding.UTF8.GetBytes(
			"<html>no count here dyn.img(" + LoopbackServer.Entry("http://a.example/", "t", "http://a.example/1.png", "one", "10 x 20 - 1k - png") + ")</html>")))
		{
			int hits;
			// Without readable hit text the count is 0 and only the first page is fetched, even
			// with max 100; its one entry is still returned.
			WebImage[] images = new Loader().GetImages("cat", 100, 0, out hits);

			Assert.Equal(0, hits);
			Assert.Single(images);
			Assert.Single(server.Requests);
		}
	}

	[Fact]
	public void LeavesOutEntriesWithTooFewFieldsOrSizeNumbers()
	{
		// The second entry has nine fields instead of ten, and the third has no width and height
		// in its size text; only the first entry is kept.
		using (LoopbackServer server = new LoopbackServer(url => LoopbackServer.Page("1",
			LoopbackServer.Entry("http://a.example/", "t1", "http://a.example/kept.png", "kept", "10 x 20 - 1k - png"),
			"\"http://a.example/\",\"\",\"t2\",\"http://a.example/short.png\",\"\",\"\",\"short\",\"\",\"\"",
			LoopbackServer.Entry("http://a.example/", "t3", "http://a.example/nosize.png", "nosize", "unknown - 1k"))))
		{
			int hits;
			WebImage[] images = new Loader().GetImages("cat", 100, 0, out hits);

			Assert.Equal(new[] { "http://a.example/kept.png" }, images.Select(i => i.ImageURI));
		}
	}

	[Fact]
	public void KeepsATitleWithACommaAndStopsOnAPageWithNoImage()
	{
		int pages = 0;
		// The count falls to 0 by the fifth page, so that paging which repeats an offset ends, and fails.
		using (LoopbackServer server = new LoopbackServer(url => ++pages == 1
			? LoopbackServer.Page("15", LoopbackServer.Entry("http://a.example/", "t", "http://a.example/c.png", "cat, <b>last</b>", "30 x 40 - 1k - png"))
			: LoopbackServer.Page(pages < 5 ? "15" : "0")))
		{
			int hits;
			WebImage[] images = new Loader().GetImages("cat", 100, 0, out hits);

			WebImage image = Assert.Single(images);
			Assert.Equal("http://a.example/c.png", image.ImageURI);
			Assert.Equal("cat, last", image.Description);
			Assert.Equal(30, image.Width);
			Assert.Equal(40, image.Height);
			// The second offset is 1, the number of images on the first page, and the empty page
			// it gets ends the search.
			Assert.Equal(new[] { "0", "1" }, server.Requests.Select(u => Regex.Match(u, "&start=(\\d+)").Groups[1].Value));
		}
	}

	[Fact]
	public void LoadThumbnailGivesTheServedImageOrAPlaceholder()
	{
		// cat.png gets a 40 by 30 PNG, dog.png a 404, and page.png an HTML body. Only the first
		// loads; the other two fall back to the 32 by 32 placeholder.
		using (LoopbackServer server = new LoopbackServer(url => url.EndsWith("cat.png") ? LoopbackServer.Png(40, 30) : url.EndsWith("page.png") ? Encoding.ASCII.GetBytes("<html>error</html>") : null))
		{
			WebImage served = new WebImage("http://a.example/cat.png", "", "");
			WebImage missing = new WebImage("http://a.example/dog.png", "", "");
			WebImage notImage = new WebImage("http://a.example/page.png", "", "");

			// Each response is closed, so thumbnails loaded in a row do not wait for a connection.
			for (int n = 0; n < 3; n++)
				Assert.True(served.LoadThumbnail());
			Assert.Equal(new System.Drawing.Size(40, 30), served.ThumbImg.Size);
			Assert.False(missing.LoadThumbnail());
			Assert.Equal(new System.Drawing.Size(32, 32), missing.ThumbImg.Size);
			Assert.False(notImage.LoadThumbnail());
			Assert.Equal(new System.Drawing.Size(32, 32), notImage.ThumbImg.Size);
		}
	}
}
