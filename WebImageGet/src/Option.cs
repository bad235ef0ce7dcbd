/*
 * Plain settings holder with public fields for window placement, proxy, search, batch download and
 * export choices, plus the enums those fields use. The export dialog reads and writes ExportSelect
 * and ExportType directly.
 */
using System.Windows.Forms;
using System.Drawing;

#region 構造体定義

namespace WebImageGet
{
	/// <summary>
	/// オプション用構造体
	/// </summary>
	public class Option
	{
		/// <summary>メインウインドウ位置</summary>
		public Point	MainWindowPosition;

		/// <summary>メインウインドウサイズ</summary>
		public Size		MainWindowSize;

		/// <summary>プロキシのURL</summary>
		public string	ProxyURL;

		/// <summary>プロキシのユーザー名</summary>
		public string	ProxyUID;

		/// <summary>プロキシのパスワード</summary>
		public string	ProxyPassword;

		/// <summary>1ページのシステムの最大取得値</summary>
		public int		MaxResults;

		/// <summary>検索表示状態</summary>
		public ViewState ViewState;

		/// <summary>一括ダウンロードの対象選択：全て、選択したものだけ、チェックされるものだけ</summary>
		public SelectType BatchSelect;

		/// <summary>一括ダウンロードの保存先</summary>
		public string BaseDir;

		/// <summary>一括ダウンロードの保存ファイル名規則</summary>
		public string FileRule;

		/// <summary>エクスポートの選択</summary>
		public SelectType ExportSelect;

		/// <summary>エクスポートのタイプ</summary>
		public ExportType ExportType;

		/// <summary>クエリーオプション</summary>
		public QueryOption QueryOption;
	}

	/// <summary>
	/// エクスポートのタイプ
	/// </summary>
	public enum ExportType
	{
		/// <summary>
		/// The export dialog treats URLList, and any value it does not recognise, as one URL per
		/// line.
		/// </summary>
		URLList =0,
		CSVAll =1,
	}

	/// <summary>
	/// 対象選択：全て、選択したものだけ、チェックされるものだけ
	/// </summary>
	public enum SelectType
	{
		/// <summary>
		/// Numeric values are explicit, and Selected comes before Checked here, although the export
		/// dialog lists Checked first.
		/// </summary>
		All =0,
		Selected =1,
		Checked =2,
	}

	/// <summary>
	/// 検索表示状態
	/// </summary>
	public enum ViewState
	{
		Large =0,
		Mid =1,
		Small =2,
		Desc =3,
	}

}

#endregion
