using System.Collections;   		// ArrayList
using System.Data;					// for DataTableクラス

namespace Data_In_Out
{
	/// <summary>
	/// 出力に使用するクラス
	/// </summary>
	public class CExport
	{
		// 初期化
		public CExport()
		{
			// Holds the export settings: the target folder, per-layer modes, the record lists and
			// error counts. The lists start as null and must be assigned before use.
			m_strFolderName = null;
			// Every layer starts as ioNot, so IsExport returns false until at least one layer is
			// switched on.
			m_ioRosen = InOutEnum.ioNot;
			m_ioHyojun = InOutEnum.ioNot;
			m_ioRuiji = InOutEnum.ioNot;
			m_ioEtc = InOutEnum.ioNot;
			m_alRosen = null;
			m_alHyojun = null;
			m_alRuiji = null;
		}
		/// <summary>
		/// フォルダ名
		/// </summary>
		public string FolderName
		{
			get{ return m_strFolderName; }
			set{ m_strFolderName = value; }
		}
		/// <summary>
		/// 出力モード
		/// </summary>
		public InOutEnum ExportMode
		{
			get{ return m_ioExport; }
			set{ m_ioExport = value; }
		}
		/// <summary>
		/// 路線価区画データの出力(mif,mid,dbf)
		/// </summary>
		public InOutEnum ExportRosen
		{
			get{ return m_ioRosen; }
			set{ m_ioRosen = value; }
		}
		/// <summary>
		/// 標準宅地の出力(mif,mid,dbf)
		/// </summary>
		public InOutEnum ExportHyojun
		{
			get{ return m_ioHyojun; }
			set{ m_ioHyojun = value; }
		}
		/// <summary>
		/// 類地域の出力(mif,mid,dbf)
		/// </summary>
		public InOutEnum ExportRuiji
		{
			get{ return m_ioRuiji; }
			set{ m_ioRuiji = value; }
		}
		/// <summary>
		/// その他レイヤの出力(mif,mid,dbf)
		/// </summary>
		public InOutEnum ExportEtc
		{
			get{ return m_ioEtc; }
			set{ m_ioEtc = value; }
		}
		/// <summary>
		/// 全てNotだったらfalse
		/// </summary>
		public bool IsExport()
		{
			// Only the four layer modes are checked here. ExportMode and FolderName play no part
			// in the result.
			if( ExportRosen == InOutEnum.ioNot && ExportHyojun == InOutEnum.ioNot 
				&& ExportRuiji == InOutEnum.ioNot && ExportEtc == InOutEnum.ioNot )
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// 路線価区画データのリスト
		/// </summary>
		public ArrayList RosenList
		{
			get{ return m_alRosen; }
			set{ m_alRosen = value; }
		}
		/// <summary>
		/// 標準宅地位置情報のリスト
		/// </summary>
		public ArrayList HyojunList
		{
			get{ return m_alHyojun; }
			set{ m_alHyojun = value; }
		}
		/// <summary>
		/// 類地域データのリスト
		/// </summary>
		public ArrayList RuijiList
		{
			get{ return m_alRuiji; }
			set{ m_alRuiji = value; }
		}
		// ERROR - 路線価区画データ線フィーチャ
		public int ErrorRosenLineCount
		{
			// The error counters start at 0 and are only changed through these setters. Callers do
			// their own incrementing.
			get{ return m_nErrRosenLineCount; }
			set{ m_nErrRosenLineCount = value; }
		}
		// ERROR - 路線価区画データ記号フィーチャ
		public int ErrorRosenSymCount
		{
			get{ return m_nErrRosenSymCount; }
			set{ m_nErrRosenSymCount = value; }
		}
		// ERROR - 路線価区画データ注記フィーチャ
		public int ErrorRosenTextCount
		{
			get{ return m_nErrRosenTextCount; }
			set{ m_nErrRosenTextCount = value; }
		}
		// ERROR - 標準宅地フィーチャ
		public int ErrorHyojunSymCount
		{
			get{ return m_nErrHyojunSymCount; }
			set{ m_nErrHyojunSymCount = value; }
		}
		// ERROR - 標準宅地文字フィーチャ
		public int ErrorHyojunTextCount
		{
			get{ return m_nErrHyojunTextCount; }
			set{ m_nErrHyojunTextCount = value; }
		}
		// ERROR - 類地域フィーチャ
		public int ErrorRuijiPolyCount
		{
			get{ return m_nErrRuijiPolyCount; }
			set{ m_nErrRuijiPolyCount = value; }
		}
		// ERROR - 類地域文字フィーチャ
		public int ErrorRuijiTextCount
		{
			get{ return m_nErrRuijiTextCount; }
			set{ m_nErrRuijiTextCount = value; }
		}
		// Private変数
		private string m_strFolderName;		// フォルダ名
		/// <summary>
		/// m_ioExport is not set in the constructor, so it holds the enum's default value until it
		/// is assigned.
		/// </summary>
		private InOutEnum m_ioExport;		// 出力モード
		private InOutEnum m_ioRosen;		// 路線価区画データの出力(0 - しない 1 - ドキュメント 2 - モデル)
		private InOutEnum m_ioHyojun;		// 標準宅地の出力(0 - しない 1 - ドキュメント 2 - モデル)
		private InOutEnum m_ioRuiji;		// 類地域の出力(0 - しない 1 - ドキュメント 2 - モデル)
		private InOutEnum m_ioEtc;			// その他のレイヤ(0 - しない 1 - ドキュメント 2 - モデル)
		private ArrayList m_alRosen;		// 路線価区画データのリスト
		private ArrayList m_alHyojun;		// 標準宅地位置情報のリスト
		private ArrayList m_alRuiji;		// 類地域データのリスト
		private int m_nErrRosenLineCount;	// ERROR - 路線価区画データ線属性
		private int m_nErrRosenSymCount;	// ERROR - 路線価区画データ記号属性
		private int m_nErrRosenTextCount;	// ERROR - 路線価区画データ注記属性
		private int m_nErrHyojunSymCount;	// ERROR - 標準宅地番号属性
		private int m_nErrHyojunTextCount;	// ERROR - 標準宅地文字属性
		private int m_nErrRuijiPolyCount;	// ERROR - 類地域属性
		private int m_nErrRuijiTextCount;	// ERROR - 類地域文字属性
	}
}
