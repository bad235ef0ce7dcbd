/*
 * Holds the criteria for checking list items and edits them in a modal dialog. QueryOption is a
 * plain field bag in which each filter has a flag enabling it plus a keyword or a min/max range.
 * The caller assigns qoption before showing FrmQuery. Load copies every field into the controls,
 * and Closed copies them back into the same instance only when the dialog ended with OK. A small
 * multiplier beside the range fields recomputes A times B whenever either operand changes, to help
 * choose a pixel count.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WebImageGet
{
	/// <summary>
	/// Query option
	/// </summary>
	public class QueryOption
	{
		/// <summary>
		/// Each Is* flag switches on the keyword or range declared right after it.
		/// </summary>
		public bool IsDescriptionKeyword;
		/// <summary>
		/// May be null; assigning null to a TextBox shows it as empty, and Closed then stores the
		/// empty string back.
		/// </summary>
		public string DescriptionKeyword;
		public bool IsImageURLKeyword;
		public string ImageURLKeyword;
		public bool IsPageURLKeyword;
		public string PageURLKeyword;
		public bool IsWidth;
		public int MinWidth;
		public int MaxWidth;
		public bool IsHeight;
		public int MinHeight;
		public int MaxHeight;
		public bool IsPixel;
		public int MinPixel;
		public int MaxPixel;
	}

	/// <summary>
	/// UI: Query Form
	/// </summary>
	public class FrmQuery : System.Windows.Forms.Form
	{
		/// <summary>
		/// Edited in place, so the caller sees the new values through its own reference after an OK
		/// close.
		/// </summary>
		public QueryOption qoption;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox chkKeywordDesc;
		private System.Windows.Forms.TextBox txtKeywordPageURL;
		private System.Windows.Forms.CheckBox chkKeywordImageURL;
		private System.Windows.Forms.CheckBox chkKeywordPageURL;
		private System.Windows.Forms.CheckBox chkWidth;
		private System.Windows.Forms.CheckBox chkHeight;
		private System.Windows.Forms.CheckBox chkPixel;
		private System.Windows.Forms.TextBox txtKeywordImageURL;
		private System.Windows.Forms.TextBox txtKeywordDesc;
		private System.Windows.Forms.NumericUpDown numPixelMIN;
		private System.Windows.Forms.NumericUpDown numPixelMAX;
		private System.Windows.Forms.NumericUpDown numWidthMAX;
		private System.Windows.Forms.NumericUpDown numWidthMIN;
		private System.Windows.Forms.NumericUpDown numHeightMAX;
		private System.Windows.Forms.NumericUpDown numHeightMIN;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtCalcResult;
		private System.Windows.Forms.TextBox txtCalcA;
		private System.Windows.Forms.TextBox txtCalcB;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmQuery()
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
			this.chkKeywordDesc = new System.Windows.Forms.CheckBox();
			this.txtKeywordPageURL = new System.Windows.Forms.TextBox();
			this.chkKeywordImageURL = new System.Windows.Forms.CheckBox();
			this.chkKeywordPageURL = new System.Windows.Forms.CheckBox();
			this.chkWidth = new System.Windows.Forms.CheckBox();
			this.chkHeight = new System.Windows.Forms.CheckBox();
			this.chkPixel = new System.Windows.Forms.CheckBox();
			this.txtKeywordImageURL = new System.Windows.Forms.TextBox();
			this.txtKeywordDesc = new System.Windows.Forms.TextBox();
			this.numPixelMIN = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.numPixelMAX = new System.Windows.Forms.NumericUpDown();
			this.numWidthMAX = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.numWidthMIN = new System.Windows.Forms.NumericUpDown();
			this.numHeightMAX = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.numHeightMIN = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtCalcResult = new System.Windows.Forms.TextBox();
			this.txtCalcA = new System.Windows.Forms.TextBox();
			this.txtCalcB = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numPixelMIN)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPixelMAX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidthMAX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidthMIN)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeightMAX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeightMIN)).BeginInit();
			this.SuspendLayout();
			// 
			// chkKeywordDesc
			// 
			this.chkKeywordDesc.Location = new System.Drawing.Point(8, 8);
			this.chkKeywordDesc.Name = "chkKeywordDesc";
			this.chkKeywordDesc.Size = new System.Drawing.Size(176, 24);
			this.chkKeywordDesc.TabIndex = 1;
			this.chkKeywordDesc.Text = "説明に次のキーワードを含む";
			// 
			// txtKeywordPageURL
			// 
			this.txtKeywordPageURL.AutoSize = false;
			this.txtKeywordPageURL.Location = new System.Drawing.Point(208, 56);
			this.txtKeywordPageURL.Name = "txtKeywordPageURL";
			this.txtKeywordPageURL.Size = new System.Drawing.Size(256, 24);
			this.txtKeywordPageURL.TabIndex = 6;
			this.txtKeywordPageURL.Text = "";
			// 
			// chkKeywordImageURL
			// 
			this.chkKeywordImageURL.Location = new System.Drawing.Point(8, 32);
			this.chkKeywordImageURL.Name = "chkKeywordImageURL";
			this.chkKeywordImageURL.Size = new System.Drawing.Size(208, 24);
			this.chkKeywordImageURL.TabIndex = 3;
			this.chkKeywordImageURL.Text = "画像のURLに次のキーワードを含む";
			// 
			// chkKeywordPageURL
			// 
			this.chkKeywordPageURL.Location = new System.Drawing.Point(8, 56);
			this.chkKeywordPageURL.Name = "chkKeywordPageURL";
			this.chkKeywordPageURL.Size = new System.Drawing.Size(208, 24);
			this.chkKeywordPageURL.TabIndex = 5;
			this.chkKeywordPageURL.Text = "ページのURLに次のキーワードを含む";
			// 
			// chkWidth
			// 
			this.chkWidth.Location = new System.Drawing.Point(8, 96);
			this.chkWidth.Name = "chkWidth";
			this.chkWidth.Size = new System.Drawing.Size(72, 24);
			this.chkWidth.TabIndex = 7;
			this.chkWidth.Text = "幅\u3000最低";
			// 
			// chkHeight
			// 
			this.chkHeight.Location = new System.Drawing.Point(8, 120);
			this.chkHeight.Name = "chkHeight";
			this.chkHeight.Size = new System.Drawing.Size(208, 24);
			this.chkHeight.TabIndex = 10;
			this.chkHeight.Text = "高さ";
			// 
			// chkPixel
			// 
			this.chkPixel.Location = new System.Drawing.Point(8, 144);
			this.chkPixel.Name = "chkPixel";
			this.chkPixel.Size = new System.Drawing.Size(208, 24);
			this.chkPixel.TabIndex = 13;
			this.chkPixel.Text = "ピクセル数";
			// 
			// txtKeywordImageURL
			// 
			this.txtKeywordImageURL.AutoSize = false;
			this.txtKeywordImageURL.Location = new System.Drawing.Point(208, 32);
			this.txtKeywordImageURL.Name = "txtKeywordImageURL";
			this.txtKeywordImageURL.Size = new System.Drawing.Size(256, 24);
			this.txtKeywordImageURL.TabIndex = 4;
			this.txtKeywordImageURL.Text = "";
			// 
			// txtKeywordDesc
			// 
			this.txtKeywordDesc.AutoSize = false;
			this.txtKeywordDesc.Location = new System.Drawing.Point(208, 8);
			this.txtKeywordDesc.Name = "txtKeywordDesc";
			this.txtKeywordDesc.Size = new System.Drawing.Size(256, 24);
			this.txtKeywordDesc.TabIndex = 2;
			this.txtKeywordDesc.Text = "";
			// 
			// numPixelMIN
			// 
			this.numPixelMIN.Location = new System.Drawing.Point(88, 144);
			this.numPixelMIN.Maximum = new System.Decimal(new int[] {
																		100000000,
																		0,
																		0,
																		0});
			this.numPixelMIN.Name = "numPixelMIN";
			this.numPixelMIN.Size = new System.Drawing.Size(64, 19);
			this.numPixelMIN.TabIndex = 14;
			this.numPixelMIN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numPixelMIN.ThousandsSeparator = true;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(152, 144);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(24, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "～";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// numPixelMAX
			// 
			this.numPixelMAX.Location = new System.Drawing.Point(176, 144);
			this.numPixelMAX.Maximum = new System.Decimal(new int[] {
																		100000000,
																		0,
																		0,
																		0});
			this.numPixelMAX.Name = "numPixelMAX";
			this.numPixelMAX.Size = new System.Drawing.Size(64, 19);
			this.numPixelMAX.TabIndex = 15;
			this.numPixelMAX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numPixelMAX.ThousandsSeparator = true;
			// 
			// numWidthMAX
			// 
			this.numWidthMAX.Location = new System.Drawing.Point(176, 96);
			this.numWidthMAX.Maximum = new System.Decimal(new int[] {
																		100000000,
																		0,
																		0,
																		0});
			this.numWidthMAX.Name = "numWidthMAX";
			this.numWidthMAX.Size = new System.Drawing.Size(64, 19);
			this.numWidthMAX.TabIndex = 9;
			this.numWidthMAX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numWidthMAX.ThousandsSeparator = true;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(152, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "～";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// numWidthMIN
			// 
			this.numWidthMIN.Location = new System.Drawing.Point(88, 96);
			this.numWidthMIN.Maximum = new System.Decimal(new int[] {
																		100000000,
																		0,
																		0,
																		0});
			this.numWidthMIN.Name = "numWidthMIN";
			this.numWidthMIN.Size = new System.Drawing.Size(64, 19);
			this.numWidthMIN.TabIndex = 8;
			this.numWidthMIN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numWidthMIN.ThousandsSeparator = true;
			// 
			// numHeightMAX
			// 
			this.numHeightMAX.Location = new System.Drawing.Point(176, 120);
			this.numHeightMAX.Maximum = new System.Decimal(new int[] {
																		 100000000,
																		 0,
																		 0,
																		 0});
			this.numHeightMAX.Name = "numHeightMAX";
			this.numHeightMAX.Size = new System.Drawing.Size(64, 19);
			this.numHeightMAX.TabIndex = 12;
			this.numHeightMAX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numHeightMAX.ThousandsSeparator = true;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(152, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "～";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// numHeightMIN
			// 
			this.numHeightMIN.Location = new System.Drawing.Point(88, 120);
			this.numHeightMIN.Maximum = new System.Decimal(new int[] {
																		 100000000,
																		 0,
																		 0,
																		 0});
			this.numHeightMIN.Name = "numHeightMIN";
			this.numHeightMIN.Size = new System.Drawing.Size(64, 19);
			this.numHeightMIN.TabIndex = 11;
			this.numHeightMIN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numHeightMIN.ThousandsSeparator = true;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(296, 184);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 19;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(384, 184);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 20;
			this.btnCancel.Text = "Cancel";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(248, 128);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.TabIndex = 18;
			this.label4.Text = "簡易計算機";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(304, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(16, 24);
			this.label5.TabIndex = 20;
			this.label5.Text = "×";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(376, 144);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(16, 24);
			this.label6.TabIndex = 20;
			this.label6.Text = "＝";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtCalcResult
			// 
			this.txtCalcResult.Location = new System.Drawing.Point(392, 144);
			this.txtCalcResult.Name = "txtCalcResult";
			this.txtCalcResult.ReadOnly = true;
			this.txtCalcResult.Size = new System.Drawing.Size(72, 19);
			this.txtCalcResult.TabIndex = 18;
			this.txtCalcResult.Text = "";
			// 
			// txtCalcA
			// 
			this.txtCalcA.Location = new System.Drawing.Point(248, 144);
			this.txtCalcA.Name = "txtCalcA";
			this.txtCalcA.Size = new System.Drawing.Size(56, 19);
			this.txtCalcA.TabIndex = 16;
			this.txtCalcA.Text = "";
			this.txtCalcA.TextChanged += new System.EventHandler(this.txtCalc_TextChanged);
			// 
			// txtCalcB
			// 
			this.txtCalcB.Location = new System.Drawing.Point(320, 144);
			this.txtCalcB.Name = "txtCalcB";
			this.txtCalcB.Size = new System.Drawing.Size(56, 19);
			this.txtCalcB.TabIndex = 17;
			this.txtCalcB.Text = "";
			this.txtCalcB.TextChanged += new System.EventHandler(this.txtCalc_TextChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(248, 96);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(208, 32);
			this.label7.TabIndex = 23;
			this.label7.Text = "幅、高さ、ピクセルに0を入れた部分は無視されます。";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 192);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(264, 16);
			this.label8.TabIndex = 23;
			this.label8.Text = "※現在チェックされているものは解除されません。";
			// 
			// FrmQuery
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(474, 218);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.txtCalcResult);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.numHeightMAX);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.numHeightMIN);
			this.Controls.Add(this.numWidthMAX);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numWidthMIN);
			this.Controls.Add(this.numPixelMAX);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numPixelMIN);
			this.Controls.Add(this.txtKeywordDesc);
			this.Controls.Add(this.txtKeywordImageURL);
			this.Controls.Add(this.txtKeywordPageURL);
			this.Controls.Add(this.chkKeywordDesc);
			this.Controls.Add(this.chkKeywordImageURL);
			this.Controls.Add(this.chkKeywordPageURL);
			this.Controls.Add(this.chkWidth);
			this.Controls.Add(this.chkHeight);
			this.Controls.Add(this.chkPixel);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtCalcA);
			this.Controls.Add(this.txtCalcB);
			this.Controls.Add(this.label8);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FrmQuery";
			this.Text = "条件を指定してチェック";
			this.Load += new System.EventHandler(this.FrmQuery_Load);
			this.Closed += new System.EventHandler(this.FrmQuery_Closed);
			((System.ComponentModel.ISupportInitialize)(this.numPixelMIN)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPixelMAX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidthMAX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidthMIN)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeightMAX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeightMIN)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Load 処理
		/// </summary>
		private void FrmQuery_Load(object sender, System.EventArgs e)
		{
			chkKeywordDesc.Checked = qoption.IsDescriptionKeyword;
			chkKeywordImageURL.Checked = qoption.IsImageURLKeyword;
			chkKeywordPageURL.Checked = qoption.IsPageURLKeyword;
			chkWidth.Checked = qoption.IsWidth;
			chkHeight.Checked = qoption.IsHeight;
			chkPixel.Checked = qoption.IsPixel;

			txtKeywordDesc.Text = qoption.DescriptionKeyword;
			txtKeywordImageURL.Text = qoption.ImageURLKeyword;
			txtKeywordPageURL.Text = qoption.PageURLKeyword;

			// Each spin box has a minimum of 0 and a maximum of 100000000. A stored value outside
			// that range makes this assignment throw ArgumentOutOfRangeException.
			numWidthMIN.Value = qoption.MinWidth;
			numWidthMAX.Value = qoption.MaxWidth;
			numHeightMIN.Value = qoption.MinHeight;
			numHeightMAX.Value = qoption.MaxHeight;
			numPixelMIN.Value = qoption.MinPixel;
			numPixelMAX.Value = qoption.MaxPixel;
		}

		/// <summary>
		/// Closed 処理
		/// </summary>
		private void FrmQuery_Closed(object sender, System.EventArgs e)
		{
			// Runs on every close, but only OK keeps the edits; Cancel or Escape discards them.
			if(DialogResult != DialogResult.OK)
				return;
			qoption.IsDescriptionKeyword = chkKeywordDesc.Checked;
			qoption.IsImageURLKeyword = chkKeywordImageURL.Checked;
			qoption.IsPageURLKeyword = chkKeywordPageURL.Checked;
			qoption.IsWidth = chkWidth.Checked;
			qoption.IsHeight = chkHeight.Checked;
			qoption.IsPixel = chkPixel.Checked;

			qoption.DescriptionKeyword = txtKeywordDesc.Text;
			qoption.ImageURLKeyword = txtKeywordImageURL.Text;
			qoption.PageURLKeyword = txtKeywordPageURL.Text;
		
			// The spin boxes show no decimal places and are capped at 100000000, so the cast to
			// int loses nothing and cannot overflow.
			qoption.MinWidth = (int)numWidthMIN.Value;
			qoption.MaxWidth = (int)numWidthMAX.Value;
			qoption.MinHeight = (int)numHeightMIN.Value;
			qoption.MaxHeight = (int)numHeightMAX.Value;
			qoption.MinPixel = (int)numPixelMIN.Value;
			qoption.MaxPixel = (int)numPixelMAX.Value;
		}

		/// <summary>
		/// 計算機TextChanged
		/// </summary>
		private void txtCalc_TextChanged(object sender, System.EventArgs e)
		{
			int a=0;
			int b=0;
			// Empty, non-numeric or out-of-range text leaves the operand at 0, so the result reads
			// 0 until both boxes hold valid integers. For example, "640" and "" give 0, while
			// "640" and "480" give 307200.
			try{a=int.Parse(txtCalcA.Text);}catch{};
			try{b=int.Parse(txtCalcB.Text);}catch{};
			// The product is a long, so a pixel count such as 100000 times 100000 does not wrap.
			long rslt = (long)a * b;
			txtCalcResult.Text = rslt.ToString();
		}
	}
}
