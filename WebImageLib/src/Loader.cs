/*
 * Downloads image search result pages over HTTP and turns them into arrays of WebImage. GetImages
 * fetches the page at the requested offset first. It then keeps fetching at offsets advanced by
 * the number of images collected so far, until one of these happens: it holds max images, it
 * passes the hit count, a page adds nothing, or the OnPageRead callback returns false. For each
 * page, _getpage returns the raw HTML, and _getonepage reads the hit count and the dyn.img
 * argument lists out of it through _getregexmatches.
 */
using System;
using System.Collections;
using WebImageLib;
using System.Web;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// スタンドアロン型のローダ。
/// 自分自身にてページのGETを行う。
/// </summary>
namespace WebImageLib
{
	public class Loader : IWebImageLoader
	{
		/// <summary>
		/// {0} receives the URL-encoded query and {1} the result offset, in _getpage.
		/// </summary>
		static private string GoogleURL = "http://images.google.co.jp/images?q={0}&svnum=10&hl=ja&lr=&c2coff=1&start={1}&sa=N&filter=0";
		
		private PageReadDelegate _onPageRead;

		#region "IWebImageLoader実装コード"
		public bool IsStartAtEnable
		{
			get{return true;}
		}
		
		public WebImage[] GetImages(string query,int max,int start,out int count)
		{
			ArrayList imageArray = new ArrayList();

			// 1ページは１０、960以上は行けない模様
			if(start > 960)
				start = 960;

			// count is set from this page's hit text and caps the paging loop below.
			imageArray.AddRange(_getonepage(query,start,out count));
			
			int i;

			// The callback receives the hit count and the images gathered so far; returning false
			// stops the search after the first page.
			if(OnPageRead == null || OnPageRead(count,imageArray.Count))
			{
				// 最大値を取得
				int maxcount;
				// For example, max 20, count 500 and start 0: the first page gives 10 images, so i
				// is 10 and offset 10 is fetched, then i is 20 and the loop ends. Each page is
				// added whole, so the result can exceed max.
				if(count > max)
					maxcount = max;
				else
					maxcount = count;
				// ２ページ目からループ
				i = imageArray.Count;
				while(i < maxcount && (start + i) < count)
				{
					// A page that yields no images ends paging, as the hit count is approximate.
					imageArray.AddRange(_getonepage(query,start + i,out count));
					if(i == imageArray.Count)
						break;
					i = imageArray.Count;

					if(OnPageRead != null && !OnPageRead(count,imageArray.Count))
						break;
				}
			}
			// 配列作って返却
			WebImage[] images = new WebImage[imageArray.Count];
			imageArray.CopyTo(images);

			return images;
		}

		public string SiteName
		{
			get{return "Google";}
		}


		public PageReadDelegate OnPageRead{
			set{_onPageRead = value;}
			get{return _onPageRead;}
		}
		#endregion
		#region "一時関数たっぷり"

		/// <summary>
		/// 指定したクエリの画像一覧を返す
		/// </summary>
		/// <param name="query">取得したい文字列</param>
		/// <param name="start">取得開始番号</param>
		/// <param name="count">結果数(帰り値)</param>
		/// <returns>取得した画像情報を纏めた配列</returns>	
		private WebImage[] _getonepage(string query,int start,out int count)
		{
			// ページ取得
			string html = _getpage(query,start);

			// 結果数取得(日本語環境前提だが、無いよりマシかと)
			Regex cntRegex = new Regex("検索結果[^\\d]*(?<num>[\\d,]*)");
			Match match = cntRegex.Match(html);
			// If the hit text is missing, the group is empty, int.Parse throws and count becomes
			// 0, so GetImages requests no further pages.
			string cnt = match.Groups["num"].Value;
			cnt = cnt.Replace(",","");
			try
			{
				count = int.Parse(cnt);
			}
			catch
			{
				count = 0;
			}
			// 配列取得
			ArrayList imageList = new ArrayList();
			string[] matches = _getregexmatches(html,@"dyn.img\((.*?)\)",1);
			foreach(string dynImgArgs in matches)
			{
				string[] elements = dynImgArgs.Split(new string[]{"\",\""},StringSplitOptions.None);
				// Fields are quoted, so they are split on "," and a comma inside a title stays in
				// it; entries with fewer than ten fields are skipped.
				if(elements.Length >= 10)
				{
					// URLと画像データ部
					string uriHead = elements[0].Trim('"');
					// The thumbnail link below is built from fields 2 and 3; the page URI is field
					// 0, the title is field 6 and the size text is field 9.
					string imageSrc = elements[2].Trim('"');
					// ファイル名
					string fileName = elements[3].Trim('"');
					// 題名
					string srcTitle = elements[6].Trim('"').Replace("</b>","").Replace("<b>","");
					// メタデータ
					string srcMeta = elements[9].Trim('"');
					// The first two non-empty pieces are read as width and height; a piece that
					// fails to parse leaves 0, and entries with fewer than two pieces are dropped.
					string[] parsedMeta = _getregexmatches(srcMeta,@"((\d*).*?)*",0);
					int width = 0;
					int height = 0;
					if(parsedMeta.Length >= 2)
					{
						// サイズ情報
						int.TryParse(parsedMeta[0],out width);
						int.TryParse(parsedMeta[1],out height);
						// リンク指定
						string imageLink = "http://images.google.co.jp/images?q=tbn:"+imageSrc+fileName;
						// イメージ情報保存
						WebImage wi = new WebImage(imageLink,fileName,uriHead,srcTitle,width,height);
						imageList.Add(wi);
					}
				}
			}
			// 戻り
			{
				WebImage[] wiarray = new WebImage[imageList.Count];
				imageList.CopyTo(wiarray);
				return wiarray;
			}
		}

		/// <summary>
		/// 正規表現で対象オブジェクトのリストを作る
		/// </summary>
		/// <param name="input">対象文字列</param>
		/// <param name="regexp">正規表現</param>
		/// <param name="numofgroup">グループ番号</param>
		/// <returns>マッチデータ</returns>
		private string[] _getregexmatches(string input,string regexp,int numofgroup)
		{
			// Singleline lets the pattern span line breaks in the HTML.
			Regex regex = new Regex(regexp,RegexOptions.Singleline | RegexOptions.IgnoreCase);
			MatchCollection matches = regex.Matches(input);
			ArrayList array = new ArrayList();
			foreach(Match match in matches)
			{
				string str = match.Groups[numofgroup].Value;
				// Empty captures are skipped, so result positions do not follow match positions.
				if(str != null && str.Length != 0)
				{
					array.Add(str);
				}
			}
			{
				string[] results = new string[array.Count];
				array.CopyTo(results);
				return results;
			}
		}

		/// <summary>
		/// Requests one result page with a three-second timeout and returns the whole body. The
		/// reader is closed in finally even when reading fails. A WebException is rethrown with the
		/// URL added and the original as its inner exception.
		/// </summary>
		public string _getpage(string query,int start)
		{
			StreamReader stream = null;	
			string ecquery = HttpUtility.UrlEncode(query);
			string url = string.Format(GoogleURL,ecquery,start);
			try
			{
				// 取得失敗したら、呼び出し側で対応して貰うしかない
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				req.Timeout = 3000;
				req.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322; Google-TR-1)";
				HttpWebResponse res = (HttpWebResponse)req.GetResponse();
				stream = new StreamReader(res.GetResponseStream());
				string plainpage = stream.ReadToEnd();
				return plainpage;
			}
			catch(WebException wex)
			{
				throw new WebException("読み込みに失敗しました["+url+"]\r\n"+wex.Message,wex);
			}
			finally
			{
				if(stream != null)
					stream.Close();
			}
		}
		#endregion
	}
}
