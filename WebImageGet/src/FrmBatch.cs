/*
 * Shows a modal dialog where the user picks which list items a batch download covers (all, checked
 * or selected), a base directory and a file naming rule. The caller must assign opt and listMain
 * before showing it, because Load reads both. Load copies opt into the controls and fires the
 * matching radio handler. Each radio click writes BatchSelect back at once and recounts from
 * listMain. Closed writes BaseDir and FileRule back to opt whether the dialog ended with OK or
 * Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace WebImageGet
{
	/// <summary>
	/// UI: バッチダウンロード条件選択フォーム
	/// </summary>
	public class FrmBatch : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared settings object that Load, the radio handlers and Closed all read or write, so a
		/// null value throws as soon as the form loads.
		/// </summary>
		public Option opt;
		/// <summary>
		/// Source of the item, checked and selected counts shown in the label.
		/// </summary>
		public ListView listMain;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cboFileRule;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblFileCount;
		private System.Windows.Forms.TextBox txtBaseDir;
		private System.Windows.Forms.Button btnBaseDir;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.RadioButton rdoAll;
		private System.Windows.Forms.RadioButton rdoChecked;
		private System.Windows.Forms.RadioButton rdoSelected;
		private System.Windows.Forms.FolderBrowserDialog fbdBaseDir;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmBatch()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースを解放します。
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

		#region Windows Form Designer generated code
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
			this.label3 = new System.Windows.Forms.Label();
			this.cboFileRule = new System.Windows.Forms.ComboBox();
			this.btnBaseDir = new System.Windows.Forms.Button();
			this.txtBaseDir = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.fbdBaseDir = new System.Windows.Forms.FolderBrowserDialog();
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
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "対象ファイル";
			// 
			// rdoSelected
			// 
			this.rdoSelected.Location = new System.Drawing.Point(184, 16);
			this.rdoSelected.Name = "rdoSelected";
			this.rdoSelected.Size = new System.Drawing.Size(144, 24);
			this.rdoSelected.TabIndex = 3;
			this.rdoSelected.Text = "選択されたもの";
			this.rdoSelected.Click += new System.EventHandler(this.rdoSelected_Click);
			// 
			// lblFileCount
			// 
			this.lblFileCount.Location = new System.Drawing.Point(8, 48);
			this.lblFileCount.Name = "lblFileCount";
			this.lblFileCount.Size = new System.Drawing.Size(280, 23);
			this.lblFileCount.TabIndex = 0;
			this.lblFileCount.Text = "対象ファイル数：";
			this.lblFileCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdoAll
			// 
			this.rdoAll.Checked = true;
			this.rdoAll.Location = new System.Drawing.Point(8, 16);
			this.rdoAll.Name = "rdoAll";
			this.rdoAll.Size = new System.Drawing.Size(64, 24);
			this.rdoAll.TabIndex = 1;
			this.rdoAll.TabStop = true;
			this.rdoAll.Text = "全て";
			this.rdoAll.Click += new System.EventHandler(this.rdoAll_Click);
			// 
			// rdoChecked
			// 
			this.rdoChecked.Location = new System.Drawing.Point(72, 16);
			this.rdoChecked.Name = "rdoChecked";
			this.rdoChecked.Size = new System.Drawing.Size(144, 24);
			this.rdoChecked.TabIndex = 2;
			this.rdoChecked.Text = "チェックされたもの";
			this.rdoChecked.Click += new System.EventHandler(this.rdoChecked_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.cboFileRule);
			this.groupBox2.Controls.Add(this.btnBaseDir);
			this.groupBox2.Controls.Add(this.txtBaseDir);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new System.Drawing.Point(8, 96);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(456, 104);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "ファイル名規則";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(352, 23);
			this.label3.TabIndex = 3;
			this.label3.Text = "ファイル命名規則（ベースディレクトリ以下に保存されます）";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboFileRule
			// 
			this.cboFileRule.Items.AddRange(new object[] {
															 "%file%",
															 "%host%\\%path%\\%file%",
															 "%date%\\%file%"});
			this.cboFileRule.Location = new System.Drawing.Point(8, 72);
			this.cboFileRule.Name = "cboFileRule";
			this.cboFileRule.Size = new System.Drawing.Size(440, 20);
			this.cboFileRule.TabIndex = 4;
			// 
			// btnBaseDir
			// 
			this.btnBaseDir.Location = new System.Drawing.Point(400, 16);
			this.btnBaseDir.Name = "btnBaseDir";
			this.btnBaseDir.Size = new System.Drawing.Size(48, 24);
			this.btnBaseDir.TabIndex = 2;
			this.btnBaseDir.Text = "選択";
			this.btnBaseDir.Click += new System.EventHandler(this.btnBaseDir_Click);
			// 
			// txtBaseDir
			// 
			this.txtBaseDir.AutoSize = false;
			this.txtBaseDir.Location = new System.Drawing.Point(96, 16);
			this.txtBaseDir.Name = "txtBaseDir";
			this.txtBaseDir.Size = new System.Drawing.Size(304, 24);
			this.txtBaseDir.TabIndex = 1;
			this.txtBaseDir.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 24);
			this.label2.TabIndex = 0;
			this.label2.Text = "ベースディレクトリ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnStart
			// 
			this.btnStart.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnStart.Location = new System.Drawing.Point(8, 208);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(456, 24);
			this.btnStart.TabIndex = 2;
			this.btnStart.Text = "ダウンロード開始";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(368, 240);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル";
			// 
			// fbdBaseDir
			// 
			this.fbdBaseDir.Description = "ベースディレクトリを選択";
			// 
			// FrmBatch
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(474, 282);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnStart);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FrmBatch";
			this.Text = "バッチダウンロード";
			this.Load += new System.EventHandler(this.FrmBatch_Load);
			this.Closed += new System.EventHandler(this.FrmBatch_Closed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Form Load 処理
		/// </summary>
		private void FrmBatch_Load(object sender, System.EventArgs e)
		{
			// The form is not shown yet, so PerformClick would do nothing: the radio is checked and
			// its Click handler called, setting opt.BatchSelect and the file count label; any
			// unknown value falls back to All.
			switch(opt.BatchSelect)
			{
				case SelectType.Checked:
					rdoChecked.Checked=true;
					rdoChecked_Click(rdoChecked,EventArgs.Empty);
					break;
				case SelectType.Selected:
					rdoSelected.Checked=true;
					rdoSelected_Click(rdoSelected,EventArgs.Empty);
					break;
				case SelectType.All:
				default:
					rdoAll.Checked=true;
					rdoAll_Click(rdoAll,EventArgs.Empty);
					break;
			}

			// Falls back to the application's startup folder when no directory is stored or the
			// stored one no longer exists.
			if(opt.BaseDir!=null && Directory.Exists(opt.BaseDir))
				txtBaseDir.Text=opt.BaseDir;
			else
				txtBaseDir.Text=System.Windows.Forms.Application.StartupPath;

			// A null or empty rule selects the first preset, "%file%". Any other stored text goes
			// into the editable box even if it matches no preset.
			if(opt.FileRule == null || opt.FileRule=="")
				cboFileRule.SelectedIndex=0;
			else
				cboFileRule.Text=opt.FileRule;			
		}

		/// <summary>
		/// Form Closed 処理
		/// </summary>
		private void FrmBatch_Closed(object sender, System.EventArgs e)
		{
			// Copied on every close, Cancel included. The text is not checked here, and the next
			// Load checks it again with Directory.Exists.
			opt.BaseDir=txtBaseDir.Text;
			opt.FileRule=cboFileRule.Text;
		}

		#region ラジオボタンのClickイベント
		/// <summary>
		/// [全て]クリック
		/// </summary>
		private void rdoAll_Click(object sender, System.EventArgs e)
		{
			opt.BatchSelect = SelectType.All;
			// The count is taken only when the radio is clicked, so changes to the list while the
			// dialog is open are not shown.
			lblFileCount.Text="対象ファイル数：" + listMain.Items.Count;
		}
		/// <summary>
		/// [チェックされたもの]クリック
		/// </summary>
		private void rdoChecked_Click(object sender, System.EventArgs e)
		{
			opt.BatchSelect = SelectType.Checked;
			lblFileCount.Text="対象ファイル数：" + listMain.CheckedIndices.Count;
		}
		/// <summary>
		/// [選択されたもの]クリック
		/// </summary>
		private void rdoSelected_Click(object sender, System.EventArgs e)
		{
			opt.BatchSelect = SelectType.Selected;
			lblFileCount.Text="対象ファイル数：" + listMain.SelectedIndices.Count;
		}
		#endregion

		/// <summary>
		/// [選択]クリック
		/// </summary>
		private void btnBaseDir_Click(object sender, System.EventArgs e)
		{
			// Preselects the browser's folder only when the typed path exists. Otherwise the
			// browser keeps its previous path.
			if(Directory.Exists(txtBaseDir.Text))
				fbdBaseDir.SelectedPath=txtBaseDir.Text;

			DialogResult rslt = fbdBaseDir.ShowDialog(this);
			// Cancelling the browser leaves the text box as it was.
			if(rslt != DialogResult.OK)
				return;

			txtBaseDir.Text = fbdBaseDir.SelectedPath;
		}
	}
}
