/*
 * Export dialog that writes the rows of a list view owned by another form to a Shift-JIS text
 * file, either one image URL per line or six columns as CSV, or hands URL and referer lists to the
 * Obvemex API. Both opt and listMain are supplied from outside and must be set before the form
 * loads. Load replays the saved choices by clicking the radio buttons, whose handlers write each
 * new choice straight into opt and refresh the count label. The export and send buttons then read
 * the scope and format back from opt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Obvemex;

namespace WebImageGet
{
	/// <summary>
	/// リストのエクスポート画面
	/// </summary>
	public class FrmExport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared option object: the form reads its saved export scope and format and writes
		/// changes back into this same instance, so the caller sees them after the dialog closes.
		/// </summary>
		public Option opt;
		/// <summary>
		/// List whose items are exported: subitem 2 is read as the URL and subitem 3 as the
		/// referer, and CSV export reads subitems 0 through 5.
		/// </summary>
		public System.Windows.Forms.ListView listMain;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rdoSelected;
		private System.Windows.Forms.Label lblFileCount;
		private System.Windows.Forms.RadioButton rdoAll;
		private System.Windows.Forms.RadioButton rdoChecked;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rdoURLList;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.RadioButton rdoCSVAll;
		private System.Windows.Forms.SaveFileDialog sFDSave;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnObvemex;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmExport()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rdoSelected = new System.Windows.Forms.RadioButton();
			this.lblFileCount = new System.Windows.Forms.Label();
			this.rdoAll = new System.Windows.Forms.RadioButton();
			this.rdoChecked = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rdoURLList = new System.Windows.Forms.RadioButton();
			this.rdoCSVAll = new System.Windows.Forms.RadioButton();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.sFDSave = new System.Windows.Forms.SaveFileDialog();
			this.btnObvemex = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rdoSelected);
			this.groupBox1.Controls.Add(this.lblFileCount);
			this.groupBox1.Controls.Add(this.rdoAll);
			this.groupBox1.Controls.Add(this.rdoChecked);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(456, 80);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "対象ファイル";
			// 
			// rdoSelected
			// 
			this.rdoSelected.Location = new System.Drawing.Point(184, 16);
			this.rdoSelected.Name = "rdoSelected";
			this.rdoSelected.Size = new System.Drawing.Size(144, 24);
			this.rdoSelected.TabIndex = 2;
			this.rdoSelected.Text = "選択されたもの";
			this.rdoSelected.Click += new System.EventHandler(this.rdoSelected_Click);
			// 
			// lblFileCount
			// 
			this.lblFileCount.Location = new System.Drawing.Point(8, 48);
			this.lblFileCount.Name = "lblFileCount";
			this.lblFileCount.Size = new System.Drawing.Size(280, 23);
			this.lblFileCount.TabIndex = 3;
			this.lblFileCount.Text = "対象ファイル数：";
			this.lblFileCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdoAll
			// 
			this.rdoAll.Checked = true;
			this.rdoAll.Location = new System.Drawing.Point(8, 16);
			this.rdoAll.Name = "rdoAll";
			this.rdoAll.Size = new System.Drawing.Size(64, 24);
			this.rdoAll.TabIndex = 0;
			this.rdoAll.TabStop = true;
			this.rdoAll.Text = "全て";
			this.rdoAll.Click += new System.EventHandler(this.rdoAll_Click);
			// 
			// rdoChecked
			// 
			this.rdoChecked.Location = new System.Drawing.Point(72, 16);
			this.rdoChecked.Name = "rdoChecked";
			this.rdoChecked.Size = new System.Drawing.Size(144, 24);
			this.rdoChecked.TabIndex = 1;
			this.rdoChecked.Text = "チェックされたもの";
			this.rdoChecked.Click += new System.EventHandler(this.rdoChecked_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rdoURLList);
			this.groupBox2.Controls.Add(this.rdoCSVAll);
			this.groupBox2.Location = new System.Drawing.Point(8, 96);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(456, 72);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "エクスポート形式";
			// 
			// rdoURLList
			// 
			this.rdoURLList.Location = new System.Drawing.Point(8, 16);
			this.rdoURLList.Name = "rdoURLList";
			this.rdoURLList.Size = new System.Drawing.Size(432, 24);
			this.rdoURLList.TabIndex = 0;
			this.rdoURLList.Text = "URLリスト(画像のURLのみ、1行1個）";
			this.rdoURLList.Click += new System.EventHandler(this.rdoURLList_Click);
			// 
			// rdoCSVAll
			// 
			this.rdoCSVAll.Location = new System.Drawing.Point(8, 40);
			this.rdoCSVAll.Name = "rdoCSVAll";
			this.rdoCSVAll.Size = new System.Drawing.Size(432, 24);
			this.rdoCSVAll.TabIndex = 1;
			this.rdoCSVAll.Text = "CSVリスト（全ての項目、CSV形式）";
			this.rdoCSVAll.Click += new System.EventHandler(this.rdoCSVAll_Click);
			// 
			// btnExport
			// 
			this.btnExport.Location = new System.Drawing.Point(8, 176);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(456, 23);
			this.btnExport.TabIndex = 3;
			this.btnExport.Text = "名前をつけて保存";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(376, 248);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(88, 23);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "閉じる";
			// 
			// sFDSave
			// 
			this.sFDSave.RestoreDirectory = true;
			this.sFDSave.Title = "エクスポートファイルを保存";
			// 
			// btnObvemex
			// 
			this.btnObvemex.Location = new System.Drawing.Point(8, 208);
			this.btnObvemex.Name = "btnObvemex";
			this.btnObvemex.Size = new System.Drawing.Size(456, 23);
			this.btnObvemex.TabIndex = 4;
			this.btnObvemex.Text = "IrvineにURLリストを送る";
			this.btnObvemex.Click += new System.EventHandler(this.btnObvemex_Click);
			// 
			// FrmExport
			// 
			this.AcceptButton = this.btnExport;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(474, 282);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnObvemex);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FrmExport";
			this.Text = "リストのエクスポート";
			this.Load += new System.EventHandler(this.FrmExport_Load);
			this.Closed += new System.EventHandler(this.FrmExport_Closed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// PerformClick runs each button's Click handler, so restoring also stores the value in opt
		/// again and fills the count label; a value outside the enum falls back to All or URL list
		/// through the default labels.
		/// </summary>
		private void FrmExport_Load(object sender, System.EventArgs e)
		{
			// 状態復旧
			switch( opt.ExportSelect ){
				case SelectType.All:
				default:					rdoAll.PerformClick();		break;
				case SelectType.Checked:	rdoChecked.PerformClick();	break;
				case SelectType.Selected:	rdoSelected.PerformClick();	break;
			}
			switch( opt.ExportType ){
				case ExportType.URLList:
				default:					rdoURLList.PerformClick();	break;
				case ExportType.CSVAll:		rdoCSVAll.PerformClick();	break;
			}
		}

		/// <summary>
		/// Only the format is written here, because the scope is already stored by the scope
		/// buttons' Click handlers.
		/// </summary>
		private void FrmExport_Closed(object sender, System.EventArgs e)
		{
			// 終了時に状態保存
			if( rdoURLList.Checked ){
				opt.ExportType = ExportType.URLList;
			}
			else if( rdoCSVAll.Checked ){
				opt.ExportType = ExportType.CSVAll;
			}
		}

		private void rdoAll_Click(object sender, System.EventArgs e)
		{
			opt.ExportSelect = SelectType.All;
			// The count is taken from the list's contents at the moment of the click.
			lblFileCount.Text = "対象ファイル数：" + listMain.Items.Count.ToString();
		}

		private void rdoChecked_Click(object sender, System.EventArgs e)
		{
			opt.ExportSelect = SelectType.Checked;
			lblFileCount.Text = "対象ファイル数：" + listMain.CheckedIndices.Count.ToString();
		}

		private void rdoSelected_Click(object sender, System.EventArgs e)
		{
			opt.ExportSelect = SelectType.Selected;
			lblFileCount.Text = "対象ファイル数：" + listMain.SelectedIndices.Count.ToString();
		}

		/// <summary>
		/// Order matters here: the save dialog is set up from the current format first, and
		/// cancelling it returns before anything is collected or written.
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			DialogResult	ret;
			ListViewItem[]	LVIAry = null;
			FileInfo		fi;
			StreamWriter	sw;
			StringBuilder	sb;

			// 保存ファイル名取得
			switch( opt.ExportType ){
				case ExportType.URLList:
				default:
					sFDSave.DefaultExt = "txt";
					sFDSave.FileName = "list.txt";
					sFDSave.Filter = "URLリスト(*.txt)|*.txt";
					break;
				case ExportType.CSVAll:
					sFDSave.DefaultExt = "txt";
					sFDSave.FileName = "list.csv";
					sFDSave.Filter = "URLリスト(*.csv)|*.csv";
					break;
			}
			ret = sFDSave.ShowDialog( this );
			if( ret != DialogResult.OK ){
				return;
			}

			// 対象選択
			switch( opt.ExportSelect ){
				case SelectType.All:		// 全て
					LVIAry = new ListViewItem[listMain.Items.Count];
					// CopyTo fills a new array of exactly the chosen count, and the loop below
					// works from that array.
					listMain.Items.CopyTo( LVIAry, 0 );
					break;
				case SelectType.Checked:	// チェックされたもの
					LVIAry = new ListViewItem[listMain.CheckedItems.Count];
					listMain.CheckedItems.CopyTo( LVIAry, 0 );
					break;
				case SelectType.Selected:	// 選択されたもの
					LVIAry = new ListViewItem[listMain.SelectedItems.Count];
					listMain.SelectedItems.CopyTo( LVIAry, 0 );
					break;
			}

			// ファイル出力
			fi = new FileInfo(sFDSave.FileName);
			// FileMode.Create replaces an existing file's contents, and FileShare.ReadWrite lets
			// other programs open the file while it is being written.
			sw = new StreamWriter( fi.Open(FileMode.Create, FileAccess.Write, FileShare.ReadWrite), System.Text.Encoding.GetEncoding("Shift-JIS") );
			foreach( ListViewItem lvi in LVIAry ){
				switch( opt.ExportType ){
					case ExportType.URLList:
					default:
						sw.WriteLine( lvi.SubItems[2].Text );	// URL
						break;
					case ExportType.CSVAll:
						sb = new StringBuilder();
						// Subitems 0 to 5 are joined with commas and no trailing comma, for
						// example "a,b,c,d,e,f"; a field holding a comma, quote or line break is
						// quoted, its quotes doubled. Each item needs six subitems.
						for( int i=0; i<=5; i++ ){
							string field = lvi.SubItems[i].Text;
							if( field.IndexOfAny( new char[]{ ',', '"', '\r', '\n' } ) >= 0 ){
								// For example, the field 5"x7" is written as "5""x7""".
								field = "\"" + field.Replace( "\"", "\"\"" ) + "\"";
							}
							sb.Append( field );
							if( i != 5 ){
								sb.Append(',');
							}
						}
						sw.WriteLine( sb.ToString() );
						break;
				}
			}
			// The completion message appears only after the writer is closed and its data flushed.
			sw.Close();

			MessageBox.Show( this, "エクスポートが終了しました", "完了", MessageBoxButtons.OK );
		}

		private void rdoURLList_Click(object sender, System.EventArgs e)
		{
			opt.ExportType = ExportType.URLList;
		}

		private void rdoCSVAll_Click(object sender, System.EventArgs e)
		{
			opt.ExportType = ExportType.CSVAll;
		}

		/// <summary>
		/// URLs and referers go into two parallel lists, one line each ending in CRLF, so the nth
		/// line of each belongs to the same item; two items give "u1\r\nu2\r\n" and "r1\r\nr2\r\n".
		/// </summary>
		private void btnObvemex_Click(object sender, System.EventArgs e)
		{
			try{
				Obvemex.ApiClass api = new Obvemex.ApiClass();
				StringBuilder	url = new StringBuilder();
				StringBuilder	referer = new StringBuilder();
				ListViewItem[]	LVIAry = null;

				// 対象取得
				switch( opt.ExportSelect ){
					case SelectType.All:		// 全て
						LVIAry = new ListViewItem[listMain.Items.Count];
						listMain.Items.CopyTo( LVIAry, 0 );
						break;
					case SelectType.Checked:	// チェックされたもの
						LVIAry = new ListViewItem[listMain.CheckedItems.Count];
						listMain.CheckedItems.CopyTo( LVIAry, 0 );
						break;
					case SelectType.Selected:	// 選択されたもの
						LVIAry = new ListViewItem[listMain.SelectedItems.Count];
						listMain.SelectedItems.CopyTo( LVIAry, 0 );
						break;
				}

				// リスト作成
				foreach( ListViewItem lvi in LVIAry ){
					url.Append( lvi.SubItems[2].Text );			// URL
					url.Append( "\r\n" );
					referer.Append( lvi.SubItems[3].Text );		// Referer
					referer.Append( "\r\n" );
				}

				// 送る
				api.AddUrlAndReferer( url.ToString(), referer.ToString(), 0 );
			}
			catch( System.Exception ex ){
				// Any failure, including creating the Obvemex API object, is shown to the user
				// instead of being passed up.
				MessageBox.Show( this, ex.Message, "エラー", MessageBoxButtons.OK );
			}
		}
	}
}
