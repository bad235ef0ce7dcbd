/*
 * Orders list view items by the text of one subitem column, compared as strings, integers or
 * dates, in ascending or descending order. The caller sets Column and optionally ColumnModes.
 * Setting the column that is already sorted flips the order. When ColumnModes is given, Compare
 * takes the column's mode from it, so one comparer instance serves clicks on any column.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace WebImageGet
{
	#region ListViewItemComparerクラス

	/// <summary>
	/// ListViewItem のソート比較
	/// </summary>
	public class ListViewItemComparer : IComparer 
	{
		/// <summary>ソート対象の列(0から始まる)</summary>
		private int		_column;

		/// <summary>ソート順序</summary>
		private SortOrder _order;

		/// <summary>文字列比較か整数比較</summary>
		private ComparerMode _mode;

		/// <summary>カラムの順序(文字列比較か整数比較)を指定する</summary>
		private ComparerMode[] _columnModes;

		/// <summary>ソート対象の列(0から始まる)</summary>
		public int Column
		{
			get{ return _column; }
			// Assigning the current column toggles between Ascending and Descending; for example,
			// column 2 ascending set to 2 again becomes descending. None stays None, and a new
			// column keeps the existing order.
			set{ 
				if( _column == value ){
					// 同じソートは逆順にする
					if( _order == SortOrder.Ascending ){
						_order = SortOrder.Descending;
					}
					else if( _order == SortOrder.Descending ){
						_order = SortOrder.Ascending;
					}
				}
				_column = value; 
			}
		}

		/// <summary>ソート順番</summary>
		public SortOrder Order
		{
			get{ return _order; }
			set{ _order = value; }
		}

		/// <summary>Comparerモード</summary>
		public ComparerMode Mode
		{
			get{ return _mode; }
			set{ _mode = value; }
		}

		/// <summary>カラムの順序(文字列比較か整数比較)を指定する</summary>
		public ComparerMode[] ColumnModes
		{
			set { _columnModes = value; }
		}


		/// <summary>
		/// コンストラクタ(詳細指定)
		/// </summary>
		public ListViewItemComparer(int col, SortOrder ord, ComparerMode cmod)
		{
			_column = col;
			_order = ord;
			_mode = cmod;
		}

		/// <summary>
		/// コンストラクタ(デフォルト)
		/// </summary>
		public ListViewItemComparer()
		{
			_column = 0;
			_order = SortOrder.Ascending;
			_mode = ComparerMode.String;
		}

		/// <summary>
		/// ソート比較
		/// </summary>
		public int Compare(object x, object y) 
		{
			int		CompareResult = 0;	// 比較結果
			ListViewItem	ListItem1, ListItem2;

			// 比較対象CAST
			ListItem1 = (ListViewItem)x;
			ListItem2 = (ListViewItem)y;

			// カラムの順序指定があるなら
			if (_columnModes != null && _columnModes.Length > _column)
			{
				// This overwrites _mode, so Mode afterwards reports the mode of the last compared
				// column; a column beyond the array keeps whatever mode was last set.
				_mode = _columnModes[_column];
			}

			switch (_mode) 
			{
				case ComparerMode.String:
					CompareResult = string.Compare(ListItem1.SubItems[_column].Text, ListItem2.SubItems[_column].Text);
					break;

				case ComparerMode.Integer:
					CompareResult = (int.Parse(ListItem1.SubItems[_column].Text)) - (int.Parse(ListItem2.SubItems[_column].Text));
					break;

				case ComparerMode.DateTime:
					CompareResult = System.DateTime.Compare(System.DateTime.Parse(ListItem1.SubItems[_column].Text), System.DateTime.Parse(ListItem2.SubItems[_column].Text));
					break;
			}
			// 逆順指定なら比較結果に-1を乗ずる。
			if (_order == SortOrder.Descending)
			{
				CompareResult = -(CompareResult);
			}
			else if (_order == SortOrder.None)
			{
				// With None every pair compares equal, so the sort has no ordering to apply.
				CompareResult = 0;
			}

			return(CompareResult);
		}

		/// <summary>
		/// ソート比較方法 : 文字列、整数値比較
		/// </summary>
		public enum ComparerMode
		{
			String =0,
			Integer =1,
			DateTime =2,
		}
	}
	#endregion


}
