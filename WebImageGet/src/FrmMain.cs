/*
 * Main window of an image search tool. A search asks an IWebImageLoader for WebImages, loads each
 * thumbnail into three image lists kept in the same order, and adds one row per image whose Tag
 * holds the WebImage. The Tools commands (check by conditions, batch download, export) later read
 * the WebImage back from that Tag. One Option object is loaded from OptionFile on Load, or
 * defaulted, and shared by reference with the dialogs that change it. It is written back, with the
 * window bounds, on Closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using WebImageLib;

namespace WebImageGet
{
	/// <summary>
	/// UI: メイン画面
	/// </summary>
	public class FrmMain : System.Windows.Forms.Form
	{
		/// <summary>オプションの保存先(実行ファイルと同じ場所)</summary>
		public static string OptionFile = Path.Combine(Application.StartupPath, "WebImageGet.xml");

		/// <summary>
		/// Null until FrmMain_Load runs. FrmBatch and FrmExport get this same instance, so
		/// FrmMain_Closed saves their changes.
		/// </summary>
		public Option opt;
		public ListView listMain;
		private IWebImageLoader loader = new Loader();
		private ListViewItemComparer comparer;
		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.MenuItem mnuViewLarge;
		private System.Windows.Forms.MenuItem mnuViewMid;
		private System.Windows.Forms.MenuItem mnuViewSmall;
		private System.Windows.Forms.MenuItem mnuViewDesc;
		private System.Windows.Forms.MenuItem mnuTool;
		private System.Windows.Forms.MenuItem mnuQuery;
		private System.Windows.Forms.MenuItem mnuBatch;
		private System.Windows.Forms.MenuItem mnuExport;
		private System.Windows.Forms.Panel pnlSearch;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblSiteName;
		private System.Windows.Forms.TextBox txtKeyword;
		private System.Windows.Forms.NumericUpDown numStart;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.StatusBar sbMain;
		/// <summary>
		/// All three lists get the same thumbnails in the same order, so one image index per row is
		/// valid whichever list the view uses.
		/// </summary>
		private System.Windows.Forms.ImageList imlLarge;
		private System.Windows.Forms.ImageList imlMid;
		private System.Windows.Forms.ImageList imlSmall;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmMain()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			comparer = new ListViewItemComparer(-1, SortOrder.Ascending, ListViewItemComparer.ComparerMode.String);
			// One mode per list column, in column order. The description and the three URLs
			// compare as text; width and height compare as integers, so 100 sorts after 9.
			comparer.ColumnModes = new ListViewItemComparer.ComparerMode[] {
				ListViewItemComparer.ComparerMode.String, ListViewItemComparer.ComparerMode.String,
				ListViewItemComparer.ComparerMode.String, ListViewItemComparer.ComparerMode.String,
				ListViewItemComparer.ComparerMode.Integer, ListViewItemComparer.ComparerMode.Integer };
			loader.OnPageRead = new PageReadDelegate(OnPageRead);
			lblSiteName.Text = loader.SiteName;
			numStart.Enabled = loader.IsStartAtEnable;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mnuMain = new System.Windows.Forms.MainMenu();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.mnuViewLarge = new System.Windows.Forms.MenuItem();
			this.mnuViewMid = new System.Windows.Forms.MenuItem();
			this.mnuViewSmall = new System.Windows.Forms.MenuItem();
			this.mnuViewDesc = new System.Windows.Forms.MenuItem();
			this.mnuTool = new System.Windows.Forms.MenuItem();
			this.mnuQuery = new System.Windows.Forms.MenuItem();
			this.mnuBatch = new System.Windows.Forms.MenuItem();
			this.mnuExport = new System.Windows.Forms.MenuItem();
			this.pnlSearch = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.txtKeyword = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.numStart = new System.Windows.Forms.NumericUpDown();
			this.btnSearch = new System.Windows.Forms.Button();
			this.lblSiteName = new System.Windows.Forms.Label();
			this.listMain = new System.Windows.Forms.ListView();
			this.sbMain = new System.Windows.Forms.StatusBar();
			this.imlLarge = new System.Windows.Forms.ImageList(this.components);
			this.imlMid = new System.Windows.Forms.ImageList(this.components);
			this.imlSmall = new System.Windows.Forms.ImageList(this.components);
			this.pnlSearch.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numStart)).BeginInit();
			this.SuspendLayout();
			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuView,
																					this.mnuTool});
			// 
			// mnuView
			// 
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuViewLarge,
																					this.mnuViewMid,
																					this.mnuViewSmall,
																					this.mnuViewDesc});
			this.mnuView.Text = "表示(&V)";
			// 
			// mnuViewLarge
			// 
			this.mnuViewLarge.RadioCheck = true;
			this.mnuViewLarge.Text = "大きいサムネイル(&L)";
			this.mnuViewLarge.Click += new System.EventHandler(this.mnuView_Click);
			// 
			// mnuViewMid
			// 
			this.mnuViewMid.RadioCheck = true;
			this.mnuViewMid.Text = "中くらいのサムネイル(&M)";
			this.mnuViewMid.Click += new System.EventHandler(this.mnuView_Click);
			// 
			// mnuViewSmall
			// 
			this.mnuViewSmall.RadioCheck = true;
			this.mnuViewSmall.Text = "小さいサムネイル(&S)";
			this.mnuViewSmall.Click += new System.EventHandler(this.mnuView_Click);
			// 
			// mnuViewDesc
			// 
			this.mnuViewDesc.RadioCheck = true;
			this.mnuViewDesc.Text = "詳細(&D)";
			this.mnuViewDesc.Click += new System.EventHandler(this.mnuView_Click);
			// 
			// mnuTool
			// 
			this.mnuTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuQuery,
																					this.mnuBatch,
																					this.mnuExport});
			this.mnuTool.Text = "ツール(&T)";
			// 
			// mnuQuery
			// 
			this.mnuQuery.Text = "条件を指定してチェック(&Q)";
			this.mnuQuery.Click += new System.EventHandler(this.mnuQuery_Click);
			// 
			// mnuBatch
			// 
			this.mnuBatch.Text = "バッチダウンロード(&B)";
			this.mnuBatch.Click += new System.EventHandler(this.mnuBatch_Click);
			// 
			// mnuExport
			// 
			this.mnuExport.Text = "エクスポート(&E)";
			this.mnuExport.Click += new System.EventHandler(this.mnuExport_Click);
			// 
			// pnlSearch
			// 
			this.pnlSearch.Controls.Add(this.label1);
			this.pnlSearch.Controls.Add(this.txtKeyword);
			this.pnlSearch.Controls.Add(this.label2);
			this.pnlSearch.Controls.Add(this.numStart);
			this.pnlSearch.Controls.Add(this.btnSearch);
			this.pnlSearch.Controls.Add(this.lblSiteName);
			this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSearch.Name = "pnlSearch";
			this.pnlSearch.Size = new System.Drawing.Size(632, 32);
			this.pnlSearch.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "キーワード";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtKeyword
			// 
			this.txtKeyword.AutoSize = false;
			this.txtKeyword.Location = new System.Drawing.Point(72, 4);
			this.txtKeyword.Name = "txtKeyword";
			this.txtKeyword.Size = new System.Drawing.Size(240, 24);
			this.txtKeyword.TabIndex = 1;
			this.txtKeyword.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(320, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 24);
			this.label2.TabIndex = 2;
			this.label2.Text = "開始番号";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numStart
			// 
			this.numStart.Increment = new System.Decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   0});
			this.numStart.Location = new System.Drawing.Point(376, 6);
			this.numStart.Maximum = new System.Decimal(new int[] {
																	 960,
																	 0,
																	 0,
																	 0});
			this.numStart.Name = "numStart";
			this.numStart.Size = new System.Drawing.Size(64, 19);
			this.numStart.TabIndex = 3;
			this.numStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(448, 4);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(72, 24);
			this.btnSearch.TabIndex = 4;
			this.btnSearch.Text = "検索";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// lblSiteName
			// 
			this.lblSiteName.Location = new System.Drawing.Point(528, 4);
			this.lblSiteName.Name = "lblSiteName";
			this.lblSiteName.Size = new System.Drawing.Size(96, 24);
			this.lblSiteName.TabIndex = 5;
			this.lblSiteName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listMain
			// 
			this.listMain.CheckBoxes = true;
			this.listMain.Columns.Add("説明", 160, System.Windows.Forms.HorizontalAlignment.Left);
			this.listMain.Columns.Add("サムネイルURL", 120, System.Windows.Forms.HorizontalAlignment.Left);
			this.listMain.Columns.Add("画像URL", 200, System.Windows.Forms.HorizontalAlignment.Left);
			this.listMain.Columns.Add("ページURL", 160, System.Windows.Forms.HorizontalAlignment.Left);
			this.listMain.Columns.Add("幅", 48, System.Windows.Forms.HorizontalAlignment.Right);
			this.listMain.Columns.Add("高さ", 48, System.Windows.Forms.HorizontalAlignment.Right);
			this.listMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listMain.FullRowSelect = true;
			this.listMain.HideSelection = false;
			this.listMain.LargeImageList = this.imlLarge;
			this.listMain.MultiSelect = true;
			this.listMain.Name = "listMain";
			this.listMain.SmallImageList = this.imlSmall;
			this.listMain.TabIndex = 1;
			this.listMain.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listMain_ColumnClick);
			// 
			// sbMain
			// 
			this.sbMain.Name = "sbMain";
			this.sbMain.TabIndex = 2;
			// 
			// imlLarge
			// 
			this.imlLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imlLarge.ImageSize = new System.Drawing.Size(128, 128);
			// 
			// imlMid
			// 
			this.imlMid.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imlMid.ImageSize = new System.Drawing.Size(64, 64);
			// 
			// imlSmall
			// 
			this.imlSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imlSmall.ImageSize = new System.Drawing.Size(32, 32);
			// 
			// FrmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(632, 453);
			this.Controls.Add(this.listMain);
			this.Controls.Add(this.pnlSearch);
			this.Controls.Add(this.sbMain);
			this.Menu = this.mnuMain;
			this.Name = "FrmMain";
			this.Text = "WebImageGet";
			this.AcceptButton = this.btnSearch;
			this.Load += new System.EventHandler(this.FrmMain_Load);
			this.Closed += new System.EventHandler(this.FrmMain_Closed);
			this.pnlSearch.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numStart)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new FrmMain());
		}

		/// <summary>
		/// Form Load 処理：オプションを読み込み、プロキシ・ウインドウ位置・表示状態を復元
		/// </summary>
		private void FrmMain_Load(object sender, System.EventArgs e)
		{
			if(File.Exists(OptionFile))
			{
				using(FileStream fs = new FileStream(OptionFile, FileMode.Open, FileAccess.Read))
					opt = (Option)new XmlSerializer(typeof(Option)).Deserialize(fs);
				StartPosition = FormStartPosition.Manual;
				Location = opt.MainWindowPosition;
				Size = opt.MainWindowSize;
			}
			else
			{
				opt = new Option();
				opt.QueryOption = new QueryOption();
				opt.MaxResults = 100;
				opt.ViewState = ViewState.Large;
			}

			// DefaultWebProxy is left unchanged when no proxy URL is saved, so a proxy set
			// elsewhere in the process stays in effect. The true argument bypasses the proxy for
			// local addresses.
			if(opt.ProxyURL != null && opt.ProxyURL != "")
				WebRequest.DefaultWebProxy = new WebProxy(opt.ProxyURL, true, null, new NetworkCredential(opt.ProxyUID, opt.ProxyPassword));

			SetView(opt.ViewState);
		}

		/// <summary>
		/// Form Closed 処理：ウインドウ位置・サイズと共にオプションを保存
		/// </summary>
		private void FrmMain_Closed(object sender, System.EventArgs e)
		{
			opt.MainWindowPosition = Location;
			opt.MainWindowSize = Size;
			using(FileStream fs = new FileStream(OptionFile, FileMode.Create, FileAccess.Write))
				new XmlSerializer(typeof(Option)).Serialize(fs, opt);
		}

		/// <summary>
		/// 表示状態の切り替え：大・中・小はサムネイルの大きさ、詳細は列の一覧
		/// </summary>
		private void SetView(ViewState view)
		{
			opt.ViewState = view;
			// Large and Mid both use LargeIcon and differ only in LargeImageList: Mid swaps in the
			// 64-pixel list, Large the 128-pixel one. Small uses SmallIcon with the 32-pixel
			// imlSmall.
			listMain.View = (view == ViewState.Desc) ? View.Details : (view == ViewState.Small) ? View.SmallIcon : View.LargeIcon;
			listMain.LargeImageList = (view == ViewState.Mid) ? imlMid : imlLarge;
			mnuViewLarge.Checked = (view == ViewState.Large);
			mnuViewMid.Checked = (view == ViewState.Mid);
			mnuViewSmall.Checked = (view == ViewState.Small);
			mnuViewDesc.Checked = (view == ViewState.Desc);
		}

		private void mnuView_Click(object sender, System.EventArgs e)
		{
			// The item's position in the View menu is cast to ViewState, so the menu order Large,
			// Mid, Small, Desc must match the enum's values.
			SetView((ViewState)((MenuItem)sender).Index);
		}

		/// <summary>
		/// [検索]クリック
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			if(txtKeyword.Text == "")
			{
				MessageBox.Show(this, "キーワードを入力してください", "エラー", MessageBoxButtons.OK);
				return;
			}

			int count;
			WebImage[] images;
			// The rows and all three image lists are cleared together, so the index Count - 1 used
			// below is the same in each list.
			listMain.Items.Clear();
			imlLarge.Images.Clear();
			imlMid.Images.Clear();
			imlSmall.Images.Clear();
			try
			{
				// 読み込み失敗は WebException で通知される
				images = loader.GetImages(txtKeyword.Text, opt.MaxResults, (int)numStart.Value, out count);
			}
			catch(WebException ex)
			{
				MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK);
				return;
			}

			listMain.BeginUpdate();
			foreach(WebImage wi in images)
			{
				// On a missing or non-image response, LoadThumbnail still sets a 32 by 32
				// placeholder (see LoaderTests), so each row gets an image.
				wi.LoadThumbnail();
				imlLarge.Images.Add(wi.ThumbImg);
				imlMid.Images.Add(wi.ThumbImg);
				imlSmall.Images.Add(wi.ThumbImg);
				ListViewItem lvi = new ListViewItem(new string[] {
					wi.Description, wi.ThumbURI, wi.ImageURI, wi.PagesURI, wi.Width.ToString(), wi.Height.ToString() },
					imlLarge.Images.Count - 1);
				lvi.Tag = wi;
				listMain.Items.Add(lvi);
			}
			listMain.EndUpdate();
			// The two numbers can differ. With 1,000 hits and MaxResults 25, the loader fetches
			// whole pages of ten, so the line shows 1000 hits and 30 fetched.
			sbMain.Text = "検索結果：" + count + "件　取得：" + images.Length + "件";
		}

		/// <summary>
		/// ページ読み込みごとの進捗表示(max は検索結果数、count は取得済み数)
		/// </summary>
		private bool OnPageRead(int max, int count)
		{
			sbMain.Text = "検索結果：" + max + "件　読み込み中：" + count + "件";
			// Refresh repaints now, because the search blocks the UI thread and a text change
			// alone would only show after GetImages returns.
			sbMain.Refresh();
			return true;
		}

		/// <summary>
		/// 列ヘッダのクリックでソート(同じ列は逆順)
		/// </summary>
		private void listMain_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			comparer.Column = e.Column;
			listMain.ListViewItemSorter = comparer;
			listMain.Sort();
		}
		/// <summary>
		/// [条件を指定してチェック]：有効な条件を全て満たす項目をチェック(チェック済みのものは解除しない)
		/// </summary>
		private void mnuQuery_Click(object sender, System.EventArgs e)
		{
			FrmQuery frm = new FrmQuery();
			frm.qoption = opt.QueryOption;
			if(frm.ShowDialog(this) != DialogResult.OK)
				return;

			QueryOption q = opt.QueryOption;
			foreach(ListViewItem lvi in listMain.Items)
			{
				WebImage wi = (WebImage)lvi.Tag;
				// A disabled condition passes and an enabled one must hold; rows that fail are
				// left as they were, never unchecked. Example: keyword cat with MinWidth 100
				// checks a 640-wide cat row but not a 90-wide one. The pixel product is taken as
				// long because 100000 by 100000 overflows int.
				if((!q.IsDescriptionKeyword || Contains(wi.Description, q.DescriptionKeyword))
					&& (!q.IsImageURLKeyword || Contains(wi.ImageURI, q.ImageURLKeyword))
					&& (!q.IsPageURLKeyword || Contains(wi.PagesURI, q.PageURLKeyword))
					&& (!q.IsWidth || InRange(wi.Width, q.MinWidth, q.MaxWidth))
					&& (!q.IsHeight || InRange(wi.Height, q.MinHeight, q.MaxHeight))
					&& (!q.IsPixel || InRange((long)wi.Width * wi.Height, q.MinPixel, q.MaxPixel)))
					lvi.Checked = true;
			}
		}

		private static bool Contains(string text, string keyword)
		{
			return text != null && text.IndexOf(keyword) >= 0;
		}

		/// <summary>
		/// 範囲内か：0 を入れた境界は無視
		/// </summary>
		private static bool InRange(long value, int min, int max)
		{
			// A bound of 0 is ignored. With min 100 and max 0, 640 is accepted and 90 rejected;
			// with both 0, everything is accepted.
			return (min == 0 || value >= min) && (max == 0 || value <= max);
		}

		/// <summary>
		/// [バッチダウンロード]：対象の画像をベースディレクトリ以下にファイル名規則で保存
		/// </summary>
		private void mnuBatch_Click(object sender, System.EventArgs e)
		{
			FrmBatch frm = new FrmBatch();
			frm.opt = opt;
			frm.listMain = listMain;
			if(frm.ShowDialog(this) != DialogResult.OK)
				return;

			System.Collections.ICollection targets = listMain.Items;
			if(opt.BatchSelect == SelectType.Checked)
				targets = listMain.CheckedItems;
			else if(opt.BatchSelect == SelectType.Selected)
				targets = listMain.SelectedItems;
			ListViewItem[] LVIAry = new ListViewItem[targets.Count];
			targets.CopyTo(LVIAry, 0);

			int saved = 0;
			int failed = 0;
			foreach(ListViewItem lvi in LVIAry)
			{
				sbMain.Text = "ダウンロード中：" + (saved + failed + 1) + "/" + LVIAry.Length + "件";
				sbMain.Refresh();
				// Any exception, including a 404 from DownloadFile, counts as one failure, and the
				// loop goes on to the next item.
				try
				{
					string url = ((WebImage)lvi.Tag).ImageURI;
					string file = Path.Combine(opt.BaseDir, FileName(url));
					Directory.CreateDirectory(Path.GetDirectoryName(file));
					new WebClient().DownloadFile(url, file);
					saved++;
				}
				catch(Exception)
				{
					// 失敗したものは数えて次へ
					failed++;
				}
			}
			sbMain.Text = "保存：" + saved + "件　失敗：" + failed + "件";
			MessageBox.Show(this, sbMain.Text, "完了", MessageBoxButtons.OK);
		}

		/// <summary>
		/// ファイル名規則から保存ファイル名(ベースディレクトリからの相対)を作る：
		/// %file% ファイル名、%host% ホスト名、%path% フォルダのパス、%date% 今日の日付、\ はフォルダの区切り
		/// </summary>
		private string FileName(string url)
		{
			Uri uri = new Uri(url);
			string path = Uri.UnescapeDataString(uri.AbsolutePath);
			int slash = path.LastIndexOf('/');
			string name = opt.FileRule.Replace("%file%", path.Substring(slash + 1))
				.Replace("%host%", uri.Host)
				.Replace("%path%", path.Substring(0, slash).Trim('/'))
				.Replace("%date%", DateTime.Today.ToString("yyyyMMdd"));
			// Both slash kinds become the platform separator. A leading separator is trimmed so
			// that Path.Combine does not treat the name as rooted and drop BaseDir.
			return name.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar);
		}

		/// <summary>
		/// [エクスポート]：書き出しとダウンロードマネージャへの送信はエクスポート画面が行う
		/// </summary>
		private void mnuExport_Click(object sender, System.EventArgs e)
		{
			FrmExport frm = new FrmExport();
			frm.opt = opt;
			frm.listMain = listMain;
			frm.ShowDialog(this);
		}
	}
}
