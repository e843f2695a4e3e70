using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

using dBaseCtrl;
using ADODB;
using MapShape;
using ActiveMap.Map.MapObject;

namespace Data_In_Out
{
	/// <summary>
	/// CHyojun の概要の説明です。
	/// </summary>
	public class CHyojun
	{
		/// <summary>
		/// 標準宅地のレイヤ番号
		/// </summary>
		private const Int16 HYOJUN_LAYER = 15;

		#region データメンバ
		//	CityMapData 
		CDataCommon		m_DataCommon		= null;

		/// <summary>指定した市のコード</summary>
		private int		m_nCityCode;

		/// <summary>根元のフォルダー</summary>
		private string	m_strFromFolder;

		/// <summary>根元のフォルダー</summary>
		private string	m_strToFolder;

		/// <summary>ログバッファ</summary>
		private System.Text.StringBuilder	m_LogBuffer	= null;

		///	<summary>シンボルのリンクコード</summary>
		private	int	m_nSymbLinkCode	= 0;

		///	<summary>文字列のリンクコード</summary>
		private	int	m_nTextLinkCode= 0;

		///	<summary>グループのリンクコード</summary>
		private	int	m_nGroupLinkCode = 0;

		/// <summary>
		/// Only ConvertHyojunText uses this control, calling CreateGraphics on it to measure label
		/// text, so it must be assigned before any import that reaches the text pass; while it is
		/// null, that call throws NullReferenceException.
		/// </summary>
		public	Control	m_wfc	= null;

		/// <summary>標準宅地シンボルエラー件数</summary>
		public	int	    m_nErrorSymCount = 0;

		/// <summary>標準宅地文字エラー件数</summary>
		public	int	    m_nErrorTextCount = 0;
		#endregion

		#region プロパティー
		/// <summary>
		///	市町村ｺｰﾄﾞを取得または設定
		/// </summary>
		public int CityCode
		{
			// The city code is matched against FLGDRAW in every delete and export query, and it is
			// written into each inserted symbol and text row and, padded to five digits, into each
			// attribute row.
			get { return m_nCityCode; }
			set{m_nCityCode = value;}
		}

		/// <summary>
		///	元のフォルダーを取得または設定
		/// </summary>
		public string FromFolder
		{
			// Holds the folder given to this instance; the two-argument constructor fills it from
			// CDataCommon.BasePath, but none of the import or export methods read it.
			get {return m_strFromFolder;}
			set{m_strFromFolder = value;}
		}
		/// <summary>
		///	先のフォルダーを取得または設定
		/// </summary>
		public string ToFolder
		{
			// Every input and output path (HYOJ_SYM.* and HYOJ_ANN.*) is combined with this
			// folder. Neither constructor sets it, so a caller must assign it first, because
			// Path.Combine throws ArgumentNullException while it is null.
			get {return m_strToFolder;}
			set{m_strToFolder = value;}
		}
		#endregion

		#region 進行イベント
		/// <summary>
		///	進行イベント
		/// </summary>
		public event ProgressEventHandler Progressing;

		/// <summary>
		///	メッセージング・イベント
		/// </summary>
		public event MessageEventHandler Messaging;
		#endregion

		#region コンストラクタ・デストラクタ
		/// <summary>
		///	コンストラクタ
		/// </summary>
		public CHyojun()
		{
			// This constructor leaves m_DataCommon null and nothing in the class assigns it later,
			// so every method that asks it for paths, connection strings or the zone number throws
			// NullReferenceException on an instance built this way.
			m_nCityCode		= 0;
			m_strFromFolder	= null;
			m_strToFolder	= null;
            // The buffer gathers the rejected DBF rows from the unfiltered symbol pass, and
            // ImportLog writes them out. Nothing in this class empties it, so entries accumulate
            // across imports on one instance.
            m_LogBuffer     = new System.Text.StringBuilder();
		}

		/// <summary>
		///	コンストラクタ
		/// </summary>
		public CHyojun(int nCityCode, CDataCommon dc)
		{
			// dc supplies the layer and attribute database paths, the connection strings, the
			// coordinate zone and the bounding box for the city.
			m_nCityCode		= nCityCode;
            m_DataCommon    = dc;
            // BasePath is read here, so dc must not be null; FromFolder starts as that base path
            // while ToFolder stays unset.
            m_strFromFolder = m_DataCommon.BasePath; 
            m_LogBuffer     = new System.Text.StringBuilder();
		}
		#endregion

		#region パブリック メソッド
		/// <summary>
		///	標準宅地データをシェープファイルから  
		/// </summary>
		public int ShapeImport()
		{
			// One MessageEventArgs is created only when a handler is attached and then reused for
			// every later message, so each message overwrites the Lebel, Step and MessageString
			// left by the previous one.
			MessageEventArgs	arg	=	null;
			int			nCount	= 0;

			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
				arg.Lebel			= 1;
				arg.MessageString	= "標準宅地データ読み込み処理中．．．";
				Messaging( this, arg );
			}

			//
			////	標準宅地ファイルの存在をチェックする
			if ( ! CheckFile() )
			{
				if ( Messaging != null )
				{
					arg.Lebel			= 88;
					arg.Step			= 2;
					arg.MessageString	= "標準宅地データ読み込み失敗！" ;
					Messaging( this, arg );
				}
				// CheckFile has already raised one message per missing file, and no stored data
				// has been touched at this point, so -1 means nothing was changed.
				return -1;
			}

			//
			////	データ変換
			nCount	= ImportHyojun();

		
			if ( Messaging != null )
			{
				arg.Lebel			= 1;
				arg.MessageString	= "標準宅地データ読み込み処理終了";
				Messaging( this, arg );
			}
			// Passes on ImportHyojun's result: -1 for a missing, unreadable or invalid DBF or a
			// failed symbol pass after deletion, otherwise the symbols plus labels inserted,
			// raised to at least 1 when the old data was deleted.
			return nCount;
		}

		/// <summary>
		///	標準宅地データをシェープファイルから  
		/// </summary>
		public int ShapeImport2()
		{
			DataTable	    dt					= null;
			// The dBase reader is needed only to open HYOJ_SYM.DBF, so that DeleteData can find
			// which stored numbers the new file replaces.
			dBaseCtrl.CdBase	dbFile			= new dBaseCtrl.CdBase();
			string			strDBaseName;
			MessageEventArgs	arg	=	null;
			string			strAttr;
			string 			strLayer;
			CHyojunDefs		hyojunDefs	= null;
			int			nCount			= 0;
			int			nNokori			= 0;

			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
				arg.Lebel			= 1;
				arg.MessageString	= "標準宅地データ読み込み処理中．．．";
				Messaging( this, arg );
			}

			//
			////	標準宅地ファイルの存在をチェックする
			if ( ! FileChekc() )
			{
				if ( Messaging != null )
				{
					arg.Lebel			= 77;
					arg.MessageString	= "標準宅地データ読み込み失敗！" ;
					Messaging( this, arg );
				}
				// FileChekc reports the DBF parts with a different level and step than CheckFile
				// does. Returning here leaves the stored data as it was.
				return -1;
			}

			// The DBF is opened before anything is deleted because DeleteData(dt) looks up each of
			// its HYOTK_N values. No CheckDB runs first, so a missing HYOTK_N column surfaces as
			// the ArgumentException that DeleteData rethrows.
			strDBaseName	= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.DBF"); 
			dt				= dbFile.OpenDatabase( strDBaseName ); 

			if ( Messaging != null )
			{
				arg.Lebel			= 1;
				arg.MessageString	= "以前の標準宅地データ削除中．．．";
				Messaging( this, arg );
			}
	
			// Besides deleting the groups named in the DBF, this call reloads the symbol, text and
			// group link-code fields that the conversions below increment, so it has to come
			// before them.
			DeleteData( dt );

			if ( Messaging != null )
			{
				arg.Lebel			= 1;
				arg.MessageString	= "以前の標準宅地データ削除終了";
				Messaging( this, arg );
			}
	
			if ( Messaging != null )
			{
				arg.Lebel			= 1;
				arg.MessageString	= "標準宅地データ処理中．．．";
				Messaging( this, arg );
			}

			// Only the DBF table is released here; ConvertHyojunSymbol reads the same attributes
			// again through AmShape.ShapeDb.
			dt.Dispose();

			//
			////	データ変換
			hyojunDefs	= new CHyojunDefs();
			// The return values of both passes are ignored in this method, so a missing or invalid
			// shapefile just leaves hyojunDefs with fewer entries or none.
			ConvertHyojunSymbol( hyojunDefs );
			// Labels are attached only to keys the symbol pass stored, so this call must follow
			// ConvertHyojunSymbol; a label whose HYOTK_N has no symbol is dropped.
			ConvertHyojunText( hyojunDefs );

			MargeAttrHyoujunData( hyojunDefs );
			
			// The result counts distinct trimmed HYOTK_N keys rather than inserted rows: three
			// symbols sharing two numbers, plus two labels, return 2.
			nCount	= hyojunDefs.Count;

			hyojunDefs	= null;

			if ( Messaging != null )
			{
				arg.Lebel			= 1;
				arg.MessageString	= "標準宅地データ読み込み処理終了";
				Messaging( this, arg );
			}
			return nCount;
		}

		/// <summary>
		///	標準宅地データをシェープファイルから  
		/// </summary>
		public int ShapeImportRuijiInHyojun( ArrayList alRuiji, bool bBeforeDelete )
		{
			DataTable	    dt					= null;
			dBaseCtrl.CdBase	dbFile			= new dBaseCtrl.CdBase();
			string			strDBaseName;
			MessageEventArgs	arg = new MessageEventArgs();
			string			strAttr;
			string 			strLayer;
			CHyojunDefs		hyojunDefs	= null;

			//
			////	標準宅地ファイルの存在をチェックする
			if ( ! FileChekc() )
			{
				// Returns -1 when any of the six shapefile parts is missing, after FileChekc has
				// raised a message for each one; no other messages are raised in this method.
				return -1;
			}

			strDBaseName	= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.DBF"); 
			dt				= dbFile.OpenDatabase( strDBaseName ); 
	
			// bBeforeDelete chooses how the groups to delete are found: from stored M_HYOJN rows
			// whose 状況類似番号 is in alRuiji, or from DBF rows whose JYOU is in alRuiji. Either way
			// the three link-code fields are reloaded afterwards.
			DeleteData( dt, alRuiji, bBeforeDelete );

			dt.Dispose();

			//
			////	データ変換
			hyojunDefs	= new CHyojunDefs();
			// The filtered symbol pass keeps only rows whose JYOU is in alRuiji, so only those
			// keys exist for the text pass to label.
			ConvertHyojunSymbol( hyojunDefs, alRuiji );
			ConvertHyojunText( hyojunDefs );

			MargeAttrHyoujunData( hyojunDefs );
			
			hyojunDefs	= null;

			// Success returns 0 whatever the number of converted records.
			return 0;
		}

		/// <summary>
		///	標準宅地データのインポート
		/// </summary>
		private int	ImportHyojun()
		{
			MessageEventArgs	arg	=	null;
			string	strLayer			= null;
			string	strAttr				= null;
			bool	bFiles				= true;
			int		nCount				= 0;
			int		nNokori				= 0;
			CHyojunDefs	hyojunDefs		= null;

			AmShape			shape		= new AmShape();

			// The DBF is checked on its own first, so its absence is reported with the full file
			// path before any other step.
			string	strDBaseName	= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.DBF"); 
			if ( ! System.IO.File.Exists(strDBaseName) )
			{
				if ( Messaging != null )
				{
					arg = new MessageEventArgs();
					arg.Lebel			= 88;
					arg.Step			= 9;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strDBaseName ); ;
					Messaging( this, arg );
				}
				return -1;
			}

			string errMessage;
			dBaseCtrl.CdBase	dbFile			= new dBaseCtrl.CdBase();
			DataTable			dtHyojunSymbol	= null;
			try
			{
				// An unreadable DBF is shown in a message box and returns -1 before anything is
				// deleted.
				dtHyojunSymbol = dbFile.OpenDatabase( strDBaseName );
			}
			catch ( Exception )
			{
				errMessage = string.Format("ファイル[{0}]を開くことが出来ませんでした。", strDBaseName );
				MessageBox.Show( errMessage, "Data_In_Out" );
				return -1;
			}

			// CheckDB needs twenty string columns. Validating here, before DeleteData, means a bad
			// DBF leaves the stored data untouched; CheckDB has already shown a box when a column
			// has the wrong type.
			if ( ! CheckDB( dtHyojunSymbol ) )
			{
				dtHyojunSymbol.Dispose();
				return -1;
			}
			// The table is needed only for the column check; the conversions reopen the attributes
			// through AmShape.
			dtHyojunSymbol.Dispose();
			dbFile			= null;

			if ( Messaging != null )
			{
				if ( arg == null ) arg = new MessageEventArgs();
				arg.Lebel			= 1;
				arg.MessageString	= "以前の標準宅地データ削除中．．．";
				Messaging( this, arg );
			}

			// The full check decides only whether old data is deleted. With a shapefile part
			// missing the conversions still run, and the link-code fields keep the values they
			// already had, which is 0 on a new instance.
			bFiles = FileChekc();
	
			if ( bFiles )
			{
				// This overload clears every SYMBOL15, TEXT15, GROUP15_EL and GROUP15 row carrying
				// this city's code, empties M_HYOJN, and reloads the link-code fields.
				DeleteData();
			}

			if ( Messaging != null )
			{
				if ( arg == null ) arg = new MessageEventArgs();
				arg.Lebel			= 1;
				arg.MessageString	= "以前の標準宅地データ削除終了";
				Messaging( this, arg );
			}
	
			if ( Messaging != null )
			{
				arg.Lebel			= 1;
				arg.MessageString	= "標準宅地データ処理中．．．";
				Messaging( this, arg );
			}

			//
			////	データ変換
			hyojunDefs	= new CHyojunDefs();
			nNokori = 0;
			// A -1 from the symbol conversion after the old data was deleted ends the import
			// with -1. Otherwise a -1 is not added, so only positive counts contribute to nNokori.
			nCount = ConvertHyojunSymbol( hyojunDefs );
			if ( bFiles && nCount < 0 ) return -1;
			if ( nCount > 0 ) nNokori	+= nCount;
			// A missing HYOJ_ANN.SHP gives 0 here, and a -1 from the text pass is not added, so
			// neither case stops the import.
			nCount = ConvertHyojunText( hyojunDefs );
			if ( nCount > 0 ) nNokori	+= nCount;

			// Grouping runs even when both passes found nothing; with an empty hyojunDefs it opens
			// both connections and writes no rows.
			MargeAttrHyoujunData( hyojunDefs );

			hyojunDefs	= null;

			if ( bFiles )
			{
				// When the delete ran, a completed import never returns 0 or less: 0 symbols and 0
				// labels return 1, while 4 symbols and 3 labels return 7.
				if ( nNokori <= 0 ) nNokori = 1;
			}

			return nNokori;
		}

		/// <summary>
		///	標準宅地ベースの削除
		/// </summary>
		private int DeleteData()
		{
			MessageEventArgs	arg	= null;
			ProgressEventArgs	parg	=	null;
			int		nRecCount	=	0;

            string cityCode;
			string strLayer;
			string connectStr;
			string strAtt;
			string connectStrAtt;

            cityCode = string.Format("{0:00000}", m_nCityCode );
            // The layer database holds the figure and group tables, the attribute database holds
            // M_HYOJN; each is opened in turn, not together.
            strLayer = m_DataCommon.GetLayerPath( m_nCityCode );
            connectStr = m_DataCommon.GetConnectStr( strLayer );

            strAtt = m_DataCommon.GetAttPath( m_nCityCode );
            connectStrAtt = m_DataCommon.GetConnectStr(strAtt);

            OleDbConnection	objConnection	= null;
			try
			{
				objConnection	= new OleDbConnection( connectStr );
				objConnection.Open();
			}
			catch ( Exception exp)
			{
				throw exp;
			}

			//
			////進行メッセージ
			if ( Progressing != null )
			{
				parg = new ProgressEventArgs();
				// Eleven is the number of progress steps raised below: seven mark and delete
				// statements, three maximum lookups and the M_HYOJN delete.
				parg.RecordCount	= 11;
				parg.Record			= 0;
			}
			//
			////	初期化
            OleDbCommand        objCommand      = objConnection.CreateCommand();
			// Copies the city code into FLGDRAW of the symbol-type GROUP15_EL rows whose symbol
			// carries that code. Later statements find rows by these marks, so they must be set
			// while the SYMBOL15 rows still exist.
			string strSQL = "UPDATE SYMBOL{0} INNER JOIN GROUP{1}_EL ON SYMBOL{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((SYMBOL{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));";
			// The arguments fill the placeholders in order: HYOJUN_LAYER in each table name, the
			// city code for the SET and WHERE values, and the symbol figure type number for the
			// TYPE test.
			strSQL	= string.Format( strSQL, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, m_nCityCode, HYOJUN_LAYER, m_nCityCode, HYOJUN_LAYER, (int)ActiveMap.Map.MapObject.UFigureType.TypeSymbol );
			objCommand.CommandText = strSQL;
			objCommand.CommandType = CommandType.Text;

			try
			{	
				objCommand.ExecuteNonQuery();
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			if ( Progressing != null )
			{
				nRecCount++;
				parg.Record	= nRecCount;
				Progressing( this, parg );
			}

			// Passes the mark from element rows to their GROUP15 rows through LINKCODE. At this
			// point only symbol elements carry the mark, because text elements are marked in a
			// later statement.
			strSQL = "UPDATE GROUP{0}_EL INNER JOIN GROUP{1} ON GROUP{2}_EL.LINKCODE = GROUP{3}.LINKCODE SET GROUP{4}.FLGDRAW = {5} WHERE (((GROUP{6}_EL.FLGDRAW)={7}));";
			strSQL = string.Format(strSQL, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, m_nCityCode, HYOJUN_LAYER, m_nCityCode );
			objCommand.CommandText = strSQL;
			objCommand.CommandType = CommandType.Text;

			try
			{	
				objCommand.ExecuteNonQuery();
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			if ( Progressing != null )
			{
				nRecCount++;
				parg.Record	= nRecCount;
				Progressing( this, parg );
			}

			// Removes this city's symbol rows now that their element and group rows carry the
			// mark.
			strSQL = "DELETE SYMBOL{0}.FLGDRAW FROM SYMBOL{1} WHERE (((SYMBOL{2}.FLGDRAW)={3}));";
			strSQL = string.Format(strSQL, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, m_nCityCode );
			objCommand.CommandText = strSQL;
			objCommand.CommandType = CommandType.Text;

			try
			{	
				objCommand.ExecuteNonQuery();
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			if ( Progressing != null )
			{
				nRecCount++;
				parg.Record	= nRecCount;
				Progressing( this, parg );
			}

			// Marks the text-type elements the same way, reading TEXT15 before its rows are
			// deleted in the next statement.
			strSQL = "UPDATE TEXT{0} INNER JOIN GROUP{1}_EL ON TEXT{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((TEXT{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));";
			strSQL	= string.Format( strSQL, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, m_nCityCode, HYOJUN_LAYER, m_nCityCode, HYOJUN_LAYER, (int)ActiveMap.Map.MapObject.UFigureType.TypeText );
			objCommand.CommandText = strSQL;
			objCommand.CommandType = CommandType.Text;

			try
			{	
				objCommand.ExecuteNonQuery();
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			if ( Progressing != null )
			{
				nRecCount++;
				parg.Record	= nRecCount;
				Progressing( this, parg );
			}

			// Removes this city's text rows.
			strSQL = "DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));";
			strSQL = string.Format(strSQL, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, m_nCityCode );
			objCommand.CommandText = strSQL;
			objCommand.CommandType = CommandType.Text;

			try
			{	
				objCommand.ExecuteNonQuery();
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			if ( Progressing != null )
			{
				nRecCount++;
				parg.Record	= nRecCount;
				Progressing( this, parg );
			}
			
			// The marked element rows go after both figure tables have used them for marking.
			strSQL = "DELETE GROUP{0}_EL.FLGDRAW FROM GROUP{1}_EL WHERE (((GROUP{2}_EL.FLGDRAW)={3}));";
			strSQL = string.Format(strSQL, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, m_nCityCode );
			objCommand.CommandText = strSQL;
			objCommand.CommandType = CommandType.Text;

			try
			{	
				objCommand.ExecuteNonQuery();
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			if ( Progressing != null )
			{
				nRecCount++;
				parg.Record	= nRecCount;
				Progressing( this, parg );
			}

			// Group rows are deleted last. Every step rethrows its exception, so a failure
			// part-way leaves the earlier statements applied.
			strSQL = "DELETE GROUP{0}.FLGDRAW FROM GROUP{1} WHERE (((GROUP{2}.FLGDRAW)={3}));";
			strSQL = string.Format(strSQL, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, m_nCityCode );
			objCommand.CommandText = strSQL;
			objCommand.CommandType = CommandType.Text;

			try
			{	
				objCommand.ExecuteNonQuery();
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			if ( Progressing != null )
			{
				nRecCount++;
				parg.Record	= nRecCount;
				Progressing( this, parg );
			}

			//
			////	シンボルＩＤ最大値取得
			strSQL = string.Format("SELECT Max(SYMBOL{0}.LINKCODE)  AS CODE FROM SYMBOL{1};", HYOJUN_LAYER, HYOJUN_LAYER );
			
			try
			{	
				objCommand.CommandText = strSQL;
				objCommand.CommandType = CommandType.Text;
				// Max returns DBNull on an empty table, so the cast throws InvalidCastException
				// and the field falls back to 0. Otherwise 10000 is added, and since
				// ConvertHyojunSymbol increments before each insert, a maximum of 250 gives the
				// next symbol 10251.
				m_nSymbLinkCode		= (int)objCommand.ExecuteScalar();
				m_nSymbLinkCode		+= 10000;
			}
			catch ( OleDbException exp )
			{
				throw exp;
			}
			catch ( System.InvalidCastException exp )
			{
				exp		= null;
				m_nSymbLinkCode	= 0;
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			if ( Progressing != null )
			{
				nRecCount++;
				parg.Record	= nRecCount;
				Progressing( this, parg );
			}

			//
			////	文字列ＩＤ最大値取得
			strSQL = String.Format("SELECT Max(TEXT{0}.LINKCODE)  AS CODE FROM TEXT{1};", HYOJUN_LAYER, HYOJUN_LAYER );
			
			try
			{	
				objCommand.CommandText = strSQL;
				objCommand.CommandType = CommandType.Text;
				// The text maximum gets no offset: with a maximum of 40 the next label takes 41,
				// and an empty table starts the labels at 1.
				m_nTextLinkCode		= (int)objCommand.ExecuteScalar();
			}
			catch ( OleDbException exp )
			{
				throw exp;
			}
			catch ( System.InvalidCastException exp )
			{
				exp		= null;
				m_nTextLinkCode	= 0;
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			if ( Progressing != null )
			{
				nRecCount++;
				parg.Record	= nRecCount;
				Progressing( this, parg );
			}

			//
			////	グループＩＤ最大値取得
			strSQL = string.Format("SELECT Max(GROUP{0}.LINKCODE)  AS CODE FROM GROUP{1};", HYOJUN_LAYER, HYOJUN_LAYER );
			
			try
			{	
				objCommand.CommandText = strSQL;
				objCommand.CommandType = CommandType.Text;
				// Groups get the same 10000 offset as symbols; MargeAttrHyoujunData increments
				// before each use, so a maximum of 7 gives the first new group 10008.
				m_nGroupLinkCode	= (int)objCommand.ExecuteScalar();
				m_nGroupLinkCode	+= 10000;
			}
			catch ( OleDbException exp )
			{
				throw exp;
			}
			catch ( System.InvalidCastException exp )
			{
				exp		= null;
				m_nGroupLinkCode	= 0;
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			if ( Progressing != null )
			{
				nRecCount++;
				parg.Record	= nRecCount;
				Progressing( this, parg );
			}

			//
			////	終了
			objCommand.Dispose();
			// The layer connection is closed before the attribute database is opened, so the two
			// are never open together in this method.
			objConnection.Close();
			objConnection.Dispose();

			//
			////	特製DB
			try
			{
				// The attribute database path and connection string come from CDataCommon for the
				// same city code.
				objConnection	= new OleDbConnection( connectStrAtt );
				objConnection.Open();
			}
			catch ( Exception exp)
			{
				throw exp;
			}
			objCommand      = objConnection.CreateCommand();
			// The statement has no WHERE clause, so every row of M_HYOJN in the attribute database
			// is deleted.
			strSQL = string.Format( "DELETE FROM M_HYOJN;" );
			objCommand.CommandText = strSQL;
			objCommand.CommandType = CommandType.Text;
			try
			{	
				objCommand.ExecuteNonQuery();
			}
			catch ( Exception exp )
			{
				throw exp;
			}
			if ( Progressing != null )
			{
				nRecCount++;
				parg.Record	= nRecCount;
				Progressing( this, parg );
			}

			//
			////	終了
			objCommand.Dispose();
			objConnection.Close();
			objConnection.Dispose();
			// The method returns 0 whenever it returns; every database failure is rethrown to the
			// caller instead.
			return 0;
		}

		/// <summary>
		///	標準宅地ベースの削除
		/// </summary>
		private int DeleteData( DataTable dt )
		{
			MessageEventArgs		arg			= null;

			string	cityCode		= string.Format("{0:00000}", m_nCityCode );
			string			strLayer	= m_DataCommon.GetLayerPath( m_nCityCode );
			string			connectStr = m_DataCommon.GetConnectStr( strLayer );

			string strAtt		= m_DataCommon.GetAttPath( m_nCityCode );
			string			connectStrAtt = m_DataCommon.GetConnectStr(strAtt);

			OleDbConnection	objConnection	= null;
			OleDbCommand	objCommand		= null;
			OleDbDataAdapter	myAdapter		= null;

			ArrayList		alLinkCode		= null;

			try
			{
				// M_HYOJN is worked through first to collect the group link codes to remove; the
				// layer database is then opened to delete the figures those groups own.
				objConnection	= new OleDbConnection( connectStrAtt );
				objConnection.Open();
			}
			catch ( Exception exp)
			{
				throw exp;
			}
			//
			////	実行用
			objCommand		= objConnection.CreateCommand();
			alLinkCode		= new ArrayList();

			//
			////標準宅地属性テーブル削除
			int		i;
			string	strZokusei	= "";
			// Each DBF row names one 標準宅地 number in HYOTK_N. A blank number skips the row, and a
			// missing column or a non-string value makes the read throw out of the method.
			for ( i = 0 ; i < dt.Rows.Count ; i++ )
			{
				try
				{
					strZokusei	= (string)dt.Rows[i]["HYOTK_N"];
				}
				catch ( System.ArgumentNullException exp ) 
				{
					throw exp;
				}
				catch ( System.ArgumentException exp )
				{
					throw exp;
				}
				catch ( Exception exp )
				{
					throw exp;
				}
				CTool.NullCheck( strZokusei );
				strZokusei	= CTool.NullCheck( strZokusei );
				strZokusei	= strZokusei.Trim();

				if (strZokusei == null || strZokusei.Length == 0 )
				{
					continue;
				}

				//
				////	データ存在チェック
				int nLinkCode	= 0;
				// The count guards the next query: ExecuteScalar on a query that returns no rows
				// gives null, which the int cast could not unbox.
				string	strSQL	= "SELECT COUNT(LINKCODE) FROM M_HYOJN WHERE (標準宅地番号=?);";
				try
				{	
					objCommand.CommandText = strSQL;
					objCommand.Parameters.Clear();
					objCommand.Parameters.AddWithValue( "@HYOJUN", strZokusei );
					nLinkCode = (int)objCommand.ExecuteScalar();
				}
				catch ( Exception exp )
				{
					throw exp;
				}
				if ( nLinkCode == 0 ) continue;

				// The @HYOJUN parameter added above is still attached, and OleDb binds ?
				// placeholders by position, so the same number is used again. When several rows
				// share it, ExecuteScalar yields the LINKCODE of the first row returned.
				strSQL	= "SELECT LINKCODE FROM M_HYOJN WHERE (標準宅地番号=?);";
				try
				{	
					objCommand.CommandText = strSQL;
					nLinkCode = (int)objCommand.ExecuteScalar();
				}
				catch ( Exception exp )
				{
					throw exp;
				}

				// Attribute rows are removed by the EL built from the group link code, so every
				// M_HYOJN row pointing at that group goes: link 123 matches EL '15-G00000123'.
				if ( nLinkCode > 0 )
				{
					strSQL	= string.Format("DELETE * FROM M_HYOJN WHERE (EL='{0}-G{1:00000000}');", HYOJUN_LAYER, nLinkCode );
					try
					{	
						// The parameters are cleared because this statement has no placeholder.
						objCommand.Parameters.Clear();
						objCommand.CommandText = strSQL;
						objCommand.ExecuteNonQuery();
					}
					catch ( Exception exp )
					{
						throw exp;
					}
					// Codes are kept as strings and inserted into the layer statements below. A
					// number found in several DBF rows adds the same code again, and the repeated
					// deletes then match nothing.
					alLinkCode.Add(nLinkCode.ToString());
				}

			} //	for ( i = 0 ; i < dt.Rows.Count ; i++ )

			objCommand.Dispose();
			objConnection.Close();
			objConnection.Dispose();

			//
			////地図属性テーブル削除
			try
			{
				objConnection	= new OleDbConnection( connectStr );
				objConnection.Open();
			}
			catch ( Exception exp)
			{
				throw exp;
			}
			objCommand		= objConnection.CreateCommand();

			// For each group, symbol and text rows are deleted through the GROUP15_EL join before
			// the element rows that join depends on, and the group row last.
			foreach ( string strLink in alLinkCode )
			{
				string	strSQL	= string.Format("DELETE SYMBOL{0}.* FROM SYMBOL{1} INNER JOIN GROUP{2}_EL ON SYMBOL{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (GROUP{5}_EL.TYPE={6}) AND (GROUP{7}_EL.LINKCODE={8});", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, (int)UFigureType.TypeSymbol, HYOJUN_LAYER, strLink );
				try
				{	
					objCommand.CommandText = strSQL;
					objCommand.ExecuteNonQuery();
				}
				catch ( Exception exp )
				{
					throw exp;
				}
			
				strSQL	= string.Format("DELETE TEXT{0}.* FROM TEXT{1} INNER JOIN GROUP{2}_EL ON TEXT{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (GROUP{5}_EL.TYPE={6}) AND (GROUP{7}_EL.LINKCODE={8});", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, (int)UFigureType.TypeText, HYOJUN_LAYER, strLink );
				try
				{
					objCommand.CommandText = strSQL;
					objCommand.ExecuteNonQuery();
				}
				catch ( Exception exp )
				{
					throw exp;
				}
			
				strSQL	= string.Format("DELETE * FROM GROUP{0}_EL WHERE (GROUP{1}_EL.LINKCODE={2});", HYOJUN_LAYER, HYOJUN_LAYER, strLink );
				try
				{	
					objCommand.CommandText = strSQL;
					objCommand.ExecuteNonQuery();
				}
				catch ( Exception exp )
				{
					throw exp;
				}
			
				strSQL	= string.Format("DELETE * FROM GROUP{0} WHERE (GROUP{1}.LINKCODE={2});", HYOJUN_LAYER, HYOJUN_LAYER, strLink );
				try
				{	
					objCommand.CommandText = strSQL;
					objCommand.ExecuteNonQuery();
				}
				catch ( Exception exp )
				{
					throw exp;
				}
			}
			//
			////	シンボルＩＤ最大値取得
			string strSQL1 = string.Format("SELECT Max(SYMBOL{0}.LINKCODE)  AS CODE FROM SYMBOL{1};", HYOJUN_LAYER, HYOJUN_LAYER );
			
			try
			{	
				objCommand.CommandText = strSQL1;
				objCommand.CommandType = CommandType.Text;
				// The fields are reloaded after the deletions with the same rules as in
				// DeleteData(): symbols and groups get +10000, text does not, and an empty table
				// gives 0.
				m_nSymbLinkCode		= (int)objCommand.ExecuteScalar();
				m_nSymbLinkCode		+= 10000;
			}
			catch ( OleDbException exp )
			{
				throw exp;
			}
			catch ( System.InvalidCastException exp )
			{
				exp		= null;
				m_nSymbLinkCode	= 0;
			}
			catch ( Exception exp )
			{
				throw exp;
			}
			//
			////	文字列ＩＤ最大値取得
			strSQL1 = String.Format("SELECT Max(TEXT{0}.LINKCODE)  AS CODE FROM TEXT{1};", HYOJUN_LAYER, HYOJUN_LAYER );
			
			try
			{	
				objCommand.CommandText = strSQL1;
				objCommand.CommandType = CommandType.Text;
				m_nTextLinkCode		= (int)objCommand.ExecuteScalar();
			}
			catch ( OleDbException exp )
			{
				throw exp;
			}
			catch ( System.InvalidCastException exp )
			{
				exp		= null;
				m_nTextLinkCode	= 0;
			}
			catch ( Exception exp )
			{
				throw exp;
			}
			//
			////	グループＩＤ最大値取得

			strSQL1=string.Format("SELECT Max(GROUP{0}.LINKCODE)  AS CODE FROM GROUP{1};", HYOJUN_LAYER, HYOJUN_LAYER );
			
			try
			{	
				objCommand.CommandText = strSQL1;
				objCommand.CommandType = CommandType.Text;
				m_nGroupLinkCode	= (int)objCommand.ExecuteScalar();
				m_nGroupLinkCode	+= 10000;
			}
			catch ( OleDbException exp )
			{
				throw exp;
			}
			catch ( System.InvalidCastException exp )
			{
				exp		= null;
				m_nGroupLinkCode	= 0;
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			//
			////	終了
			objCommand.Dispose();
			objConnection.Close();
			objConnection.Dispose();
			// Like the other overloads, this returns 0 whenever it returns, and any database
			// failure is rethrown.
			return 0;
		}

		/// <summary>
		///	標準宅地ベースの削除
		/// </summary>
		private int DeleteData( DataTable dt, ArrayList alRuiji, bool bBeforeDelete )
		{
			MessageEventArgs	arg	=	new MessageEventArgs();

			string	cityCode		= string.Format("{0:00000}", m_nCityCode );
			string			strLayer	= m_DataCommon.GetLayerPath( m_nCityCode );
			string			connectStr = m_DataCommon.GetConnectStr( strLayer );

			string strAtt		= m_DataCommon.GetAttPath( m_nCityCode );
			string			connectStrAtt = m_DataCommon.GetConnectStr(strAtt);

			OleDbConnection	objConnection	= null;
			OleDbCommand	objCommand		= null;
			OleDbDataAdapter	myAdapter		= null;

			long		lRecordset;
			ArrayList	alLinkCode	= null;

			try
			{
				objConnection	= new OleDbConnection( connectStrAtt );
				objConnection.Open();
			}
			catch ( Exception exp)
			{
				throw exp;
			}

			//
			////	実行用
			objCommand		= objConnection.CreateCommand();
			alLinkCode		= new ArrayList();

			//
			////標準宅地属性テーブル削除
			int		i;
			string	strZokusei	= "";
			string	strJyou	= "";
			// With bBeforeDelete the stored attribute rows decide what goes, so groups are found
			// even when the DBF no longer lists them; otherwise the DBF rows are filtered by JYOU
			// first.
			if ( bBeforeDelete )
			{
				//
				////	ユーザーの指定した状況類似を取得する
				foreach ( string strRuiji in alRuiji )
				{
					// A fresh adapter and table are made for each 状況類似番号. A failed fill disposes
					// both and moves on to the next value.
					myAdapter			= new OleDbDataAdapter();
					string		strSQL	= "SELECT * FROM M_HYOJN WHERE (状況類似番号=?);";
					DataTable tblZokusei	= new DataTable();
					myAdapter.SelectCommand				= objConnection.CreateCommand();
					myAdapter.SelectCommand.CommandText	= strSQL;
					myAdapter.SelectCommand.Parameters.AddWithValue( "@RUIJI", strRuiji );
					try
					{	
						myAdapter.Fill(tblZokusei);
					}
					catch ( Exception )
					{
						myAdapter.Dispose();
						tblZokusei.Dispose();
						continue;
					}
				
					foreach( DataRow dr in tblZokusei.Rows )
					{
						// LINKCODE is unboxed as int and then widened to long; a DBNull in that
						// column throws InvalidCastException out of the method.
						lRecordset	= (int)dr["LINKCODE"];
						if ( lRecordset > 0 )
						{
							// The {1:00000000} format pads the long the same way as an int, so 42
							// gives '15-G00000042'.
							strSQL	= string.Format("DELETE * FROM M_HYOJN WHERE (EL='{0}-G{1:00000000}');", HYOJUN_LAYER, lRecordset );
							try
							{	
								objCommand.CommandText = strSQL;
								objCommand.ExecuteNonQuery();
							}
							catch ( OleDbException exp )
							{
								// A failed delete is shown in a message box and the code is not
								// collected, so that group's figures stay in the layer database.
								MessageBox.Show( exp.Message, "Data_In_Out" );
								continue;
							}
							catch ( Exception exp )
							{
								MessageBox.Show( exp.Message, "Data_In_Out" );
								continue;
							}

							alLinkCode.Add(lRecordset.ToString());
						}
					}
					myAdapter.Dispose();
					tblZokusei.Dispose();
				}
			}
			else
			{
				// DBF rows with a blank JYOU, or with a JYOU that CDataCommon.DataInArray does not
				// find in alRuiji, are skipped before HYOTK_N is read.
				for ( i = 0 ; i < dt.Rows.Count ; i++ )
				{
					try
					{
						strJyou	= (string)dt.Rows[i]["JYOU"];
					}
					catch ( System.ArgumentNullException exp ) 
					{
						throw exp;
					}
					catch ( System.ArgumentException exp )
					{
						throw exp;
					}
					catch ( Exception exp )
					{
						throw exp;
					}
					CTool.NullCheck( strJyou );
					strJyou	= CTool.NullCheck( strJyou );
					strJyou	= strJyou.Trim();

					if (strJyou == null || strJyou.Length == 0 )
					{
						continue;
					}

					bool	bInArray	= false;
					// The match is decided by DataInArray on the trimmed JYOU value.
					bInArray	= m_DataCommon.DataInArray( strJyou, alRuiji );
					if ( !bInArray )
					{
						continue;
					}

					try
					{
						strZokusei	= (string)dt.Rows[i]["HYOTK_N"];
					}
					catch ( System.ArgumentNullException exp ) 
					{
						throw exp;
					}
					catch ( System.ArgumentException exp )
					{
						throw exp;
					}
					catch ( Exception exp )
					{
						throw exp;
					}
					CTool.NullCheck( strZokusei );
					strZokusei	= CTool.NullCheck( strZokusei );
					strZokusei	= strZokusei.Trim();

					if (strZokusei == null || strZokusei.Length == 0 )
					{
						continue;
					}

					//
					////	データ存在チェック
					int nLinkCode	= 0;
					string	strSQL	= "SELECT COUNT(LINKCODE) FROM M_HYOJN WHERE (標準宅地番号=?);";
					try
					{	
						objCommand.CommandText = strSQL;
						objCommand.Parameters.Clear();
						objCommand.Parameters.AddWithValue( "@HYOJUN", strZokusei );
						nLinkCode = (int)objCommand.ExecuteScalar();
					}
					catch ( Exception exp )
					{
						throw exp;
					}
					if ( nLinkCode == 0 ) continue;

					// Relies on the @HYOJUN parameter bound above still being attached, as in
					// DeleteData(DataTable).
					strSQL	= "SELECT LINKCODE FROM M_HYOJN WHERE (標準宅地番号=?);";
					try
					{	
						objCommand.CommandText = strSQL;
						nLinkCode = (int)objCommand.ExecuteScalar();
					}
					catch ( Exception exp )
					{
						throw exp;
					}

					if ( nLinkCode > 0 )
					{
						strSQL	= string.Format("DELETE * FROM M_HYOJN WHERE (EL='{0}-G{1:00000000}');", HYOJUN_LAYER, nLinkCode );
						try
						{	
							objCommand.Parameters.Clear();
							objCommand.CommandText = strSQL;
							objCommand.ExecuteNonQuery();
						}
						catch ( Exception exp )
						{
							throw exp;
						}

						alLinkCode.Add(nLinkCode.ToString());
					}

				} //	for ( i = 0 ; i < dt.Rows.Count ; i++ )
			}

			objCommand.Dispose();
			objConnection.Close();
			objConnection.Dispose();

			//
			////地図属性テーブル削除

			try
			{
				objConnection	= new OleDbConnection( connectStr );
				objConnection.Open();
			}
			catch ( Exception exp)
			{
				throw exp;
			}
			objCommand		= objConnection.CreateCommand();

			// The deletion order per group matches DeleteData(DataTable): symbols, then texts
			// through the element join, then elements, then the group.
			foreach ( string strLink in alLinkCode )
			{
				string	strSQL	= string.Format("DELETE SYMBOL{0}.* FROM SYMBOL{1} INNER JOIN GROUP{2}_EL ON SYMBOL{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (GROUP{5}_EL.TYPE={6}) AND (GROUP{7}_EL.LINKCODE={8});", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, (int)UFigureType.TypeSymbol, HYOJUN_LAYER, strLink );
				try
				{	
					objCommand.CommandText = strSQL;
					objCommand.ExecuteNonQuery();
				}
				catch ( Exception exp )
				{
					throw exp;
				}

				strSQL	= string.Format("DELETE TEXT{0}.* FROM TEXT{1} INNER JOIN GROUP{2}_EL ON TEXT{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (GROUP{5}_EL.TYPE={6}) AND (GROUP{7}_EL.LINKCODE={8});", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, (int)UFigureType.TypeText, HYOJUN_LAYER, strLink );
				try
				{
					objCommand.CommandText = strSQL;
					objCommand.ExecuteNonQuery();
				}
				catch ( Exception exp )
				{
					throw exp;
				}

				strSQL	= string.Format("DELETE * FROM GROUP{0}_EL WHERE (GROUP{1}_EL.LINKCODE={2});", HYOJUN_LAYER, HYOJUN_LAYER, strLink );
				try
				{	
					objCommand.CommandText = strSQL;
					objCommand.ExecuteNonQuery();
				}
				catch ( Exception exp )
				{
					throw exp;
				}

				strSQL	= string.Format("DELETE * FROM GROUP{0} WHERE (GROUP{1}.LINKCODE={2});", HYOJUN_LAYER, HYOJUN_LAYER, strLink );
				try
				{	
					objCommand.CommandText = strSQL;
					objCommand.ExecuteNonQuery();
				}
				catch ( Exception exp )
				{
					throw exp;
				}
			}
	
			// The three maxima are reloaded here exactly as in the other overloads, so the
			// conversions that follow continue numbering from the remaining rows.
			string	strSQL1 = string.Format("SELECT Max(SYMBOL{0}.LINKCODE)  AS CODE FROM SYMBOL{1};", HYOJUN_LAYER, HYOJUN_LAYER );
			try
			{	
				objCommand.CommandText = strSQL1;
				objCommand.CommandType = CommandType.Text;
				m_nSymbLinkCode		= (int)objCommand.ExecuteScalar();
				m_nSymbLinkCode		+= 10000;
			}
			catch ( OleDbException exp )
			{
				throw exp;
			}
			catch ( System.InvalidCastException exp )
			{
				exp		= null;
				m_nSymbLinkCode	= 0;
			}
			catch ( Exception exp )
			{
				throw exp;
			}
			//
			////	文字列ＩＤ最大値取得
			strSQL1 = String.Format("SELECT Max(TEXT{0}.LINKCODE)  AS CODE FROM TEXT{1};", HYOJUN_LAYER, HYOJUN_LAYER );
			try
			{	
				objCommand.CommandText = strSQL1;
				objCommand.CommandType = CommandType.Text;
				m_nTextLinkCode		= (int)objCommand.ExecuteScalar();
			}
			catch ( OleDbException exp )
			{
				throw exp;
			}
			catch ( System.InvalidCastException exp )
			{
				exp		= null;
				m_nTextLinkCode	= 0;
			}
			catch ( Exception exp )
			{
				throw exp;
			}
			//
			////	グループＩＤ最大値取得

			strSQL1=string.Format("SELECT Max(GROUP{0}.LINKCODE)  AS CODE FROM GROUP{1};", HYOJUN_LAYER, HYOJUN_LAYER );
			try
			{	
				objCommand.CommandText = strSQL1;
				objCommand.CommandType = CommandType.Text;
				m_nGroupLinkCode	= (int)objCommand.ExecuteScalar();
				m_nGroupLinkCode	+= 10000;
			}
			catch ( OleDbException exp )
			{
				throw exp;
			}
			catch ( System.InvalidCastException exp )
			{
				exp		= null;
				m_nGroupLinkCode	= 0;
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			//
			////	終了
			objCommand.Dispose();
			objConnection.Close();
			objConnection.Dispose();
			// Returns 0 whenever it returns; failures in the second half rethrow.
			return 0;
		}

		/// <summary>
		///	標準宅地ファイルの存在をチェックする
		/// </summary>
		/// <returns>
		///		true:正常
		///		false:異常
		/// </returns>
		private bool FileChekc()
		{
			MessageEventArgs	arg	=	new MessageEventArgs();
			string				strAtt				= null;
			bool				bFiles				= true;

			// All six parts are checked even after one is found missing, so each missing file gets
			// its own message; the result is false if any is absent.
			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.SHP"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					arg.Lebel			= 99;
					arg.Step			= 1;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}
			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.SHX"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					arg.Lebel			= 99;
					arg.Step			= 1;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}
			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.DBF"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					// The DBF parts are reported with level 88 and step 2 and the other parts with
					// 99 and 1, whereas CheckFile reports all six with 99 and 1.
					arg.Lebel			= 88;
					arg.Step			= 2;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}
			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_ANN.SHP"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					arg.Lebel			= 99;
					arg.Step			= 1;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}
			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_ANN.SHX"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					arg.Lebel			= 99;
					arg.Step			= 1;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}
			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_ANN.DBF"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					arg.Lebel			= 88;
					arg.Step			= 2;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}

			// True only when all six files exist in ToFolder.
			return bFiles;
		}

		/// <summary>
		///	標準宅地ファイルの存在をチェックする
		/// </summary>
		/// <returns>
		///		true:正常
		///		false:異常
		/// </returns>
		private bool CheckFile()
		{
			// Checks the same six files as FileChekc but creates arg only when a message is needed
			// and gives every missing file level 99 and step 1.
			MessageEventArgs	arg					= null;
			string				strAtt				= null;
			bool				bFiles				= true;

			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.SHP"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					arg.Lebel			= 99;
					arg.Step			= 1;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}
			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.SHX"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					arg.Lebel			= 99;
					arg.Step			= 1;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}
			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.DBF"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					arg.Lebel			= 99;
					arg.Step			= 1;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}
			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_ANN.SHP"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					arg.Lebel			= 99;
					arg.Step			= 1;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}
			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_ANN.SHX"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					arg.Lebel			= 99;
					arg.Step			= 1;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}
			strAtt	= System.IO.Path.Combine(ToFolder, "HYOJ_ANN.DBF"); 
			if ( ! System.IO.File.Exists(strAtt) )
			{
				if ( Messaging != null )
				{
					if ( arg == null ) arg = new MessageEventArgs();
					arg.Lebel			= 99;
					arg.Step			= 1;
					arg.MessageString	= String.Format("{0}ファイルが存在しません。", strAtt ); ;
					Messaging( this, arg );
				}
				bFiles	=	false;
			}

			return bFiles;
		}

		/// <summary>
		///	標準宅地シンボルデータをシェープファイルから読み込んで、属性に追加する
		/// </summary>
		private int ConvertHyojunSymbol( CHyojunDefs hyojunDefs )
		{
			MessageEventArgs	arg				= null;
			string	cityCode				= null;
			string	strPath					= null;
			bool	bFiles					= true;
			int		n;

			int		nHeimenX = 0, nHeimenY = 0, nX = 0, nY = 0;
			double	dHosei = 0, dURAraMap = 0;
			CHyojunData			hqd		= null;
			CElement			element		= null;
			AmShape				shape		= new AmShape();
			ShapePoints			sps		= null;
			ShapePoint			sp		= null;
			DataTable			dt		= null;
			string				str;
			CIRect				irect;
			CMapConvert			cmConv	= new CMapConvert();
			// Each symbol is stored as a square this many units wide, centred on its converted
			// point.
			int					nHankei	= 20;
			int					nAngle;
			double				dAngle;
			Int16				sHeimenZone;
			// The pen value is written unchanged into every inserted symbol row.
			UInt16				usPen	= 3;
			int					nColor;

			string strSymbTblName	= null;
			string strGroupTblName	= null;
			string strGroupELTblName= null;
			string strHyojunTblName	= null;
			string strLayer			= null;
			string connectStr		= null;
			string strAtt			= null;
			string connectStrAtt	= null;

			OleDbConnection	objConnection	= null;
			OleDbCommand	objCommand		= null;
			int				nCount			= 0;
			ProgressEventArgs	Progress	= null;
			string			strLog			= null;

			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
			}

			//初期化
			cityCode	= string.Format("{0:00000}", m_nCityCode );
			strPath		= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.SHP"); 
			strSymbTblName		= string.Format("SYMBOL{0}", HYOJUN_LAYER );//  "SYMBOL15";
			strGroupTblName		= "GROUP" + HYOJUN_LAYER.ToString();
			strGroupELTblName	= "GROUP" + HYOJUN_LAYER.ToString() + "_EL";
			strLayer			= m_DataCommon.GetLayerPath( m_nCityCode );
			connectStr			= m_DataCommon.GetConnectStr( strLayer );
			strAtt				= m_DataCommon.GetAttPath( m_nCityCode );
			connectStrAtt		= m_DataCommon.GetConnectStr(strAtt);
			strHyojunTblName	= "M_HYOJN";

			// Returns -1 when the .SHP is missing, cannot be opened, has an attribute table that
			// fails CheckDB, or is not a point file.
			bFiles = System.IO.File.Exists(strPath);
			if ( !bFiles )
			{
				return -1;
			}

			if ( Messaging != null )
			{
				if ( arg == null ) arg = new MessageEventArgs();
				arg.Lebel				= 3;
				arg.MessageString		= string.Format("{0}ファイル読み込み中．．．", strPath );
				Messaging( this, arg );
			}

			// The zone number comes from CDataCommon for this city and is passed to every
			// HEIMENtoXY call in the loop.
			sHeimenZone	= m_DataCommon.GetZahyokei( m_DataCommon.GetRsnConStr(), CityCode );

			try
			{
				shape.OpenShapeFile( strPath );
			}
			catch ( Exception )
			{
				return -1;
			}
			
			try
			{
				dt			= shape.ShapeDb;
			}
			catch ( Exception )
			{
				return -1;
			}

			if ( ! CheckDB( dt ) )
			{
				return -1;
			}

			// Shape type 1 is the shapefile Point type; any other geometry returns -1 before a
			// connection is opened.
			if ( shape.ShapeType != 1 )
			{
				return -1;
			}
			sps	= shape.ShapePoints;

			//
			////ＤＢへの接続を確立する
			objConnection	= new OleDbConnection( connectStr );
			// The connection is opened outside any try block, so a failure here throws out of the
			// method.
			objConnection.Open();

			objCommand		= objConnection.CreateCommand();

			//
			////進行メッセージ
			if ( Progressing != null )
			{
				Progress	= new ProgressEventArgs();
				Progress.RecordCount	= sps.ShapePointsData.Count;
				Progress.Record			= 0;
			}

			//
			////２、図形ファイルとベースファイルの読み込み  
			int			nRecCount		= 0;
			string		strZokusei		= "";
			string		strSQL= null;
			
			//
			////２、図形のWHILE文 
			for ( n = 0 ; n < sps.ShapePointsData.Count ; n++ )
			{
				// DoEvents lets the UI and event handlers run between records during a long
				// import.
				Application.DoEvents();
				// Shape records and DBF rows are paired by index; shape records beyond the last
				// DBF row are ignored.
				if ( n >= dt.Rows.Count )
				{
					break;
				}
				
				//
				////	属性取得       
				try
				{
					// A HYOTK_N that cannot be read as a string, or is blank after trimming, is
					// logged with its one-based row number and the row's EL, extent, LTP and LAY
					// values, and the record is skipped.
					strZokusei	= (string)dt.Rows[n]["HYOTK_N"];
				}
				catch ( Exception )
				{
					strLog	= string.Format( "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[HYOTK_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
						n + 1, dt.Rows[n]["EL"], dt.Rows[n]["XMAX"], dt.Rows[n]["YMAX"], dt.Rows[n]["XMIN"], dt.Rows[n]["YMIN"], dt.Rows[n]["LTP"], dt.Rows[n]["LAY"] );
					m_LogBuffer.Append( strLog );
					continue;
				}
				strZokusei	= CTool.NullCheck( strZokusei );
				str			= strZokusei.Trim();

				if (str == null || str == "" )
				{
					strLog	= string.Format( "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[HYOTK_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
						n + 1, dt.Rows[n]["EL"], dt.Rows[n]["XMAX"], dt.Rows[n]["YMAX"], dt.Rows[n]["XMIN"], dt.Rows[n]["YMIN"], dt.Rows[n]["LTP"], dt.Rows[n]["LAY"] );
					m_LogBuffer.Append( strLog );
					continue;
				}
	
				sp	= (ShapePoint)sps.ShapePointsData[n];
				// Shape type 0 is the shapefile null shape; such records are skipped without a log
				// entry.
				if ( sp.ShapeType == 0 ) continue;

				//
				////	標準宅地特製ファイルのデータ挿入　	
				hqd	= hyojunDefs[str];
				// Symbols sharing one trimmed HYOTK_N collect into one CHyojunData, so they later
				// end up in a single group.
				if ( hqd == null)
				{
					hqd	= new CHyojunData();
				}

				// The shapefile coordinates go through HEIMENtoXY with the city's zone and then
				// ReConvertMap to give the integer map position nX, nY.
				CMapCalc.HEIMENtoXY ( sp.Point.X, sp.Point.Y, sHeimenZone, ref nHeimenX, ref nHeimenY );
				cmConv.ReConvertMap( nHeimenX, nHeimenY, ref nX, ref nY );

				//	文字列角度
				strZokusei	= (string)dt.Rows[n]["ANG"];
				strZokusei	= CTool.NullCheck( strZokusei );
				strZokusei	= strZokusei.Trim();
				if (strZokusei == null || strZokusei == "" )
				{
					dAngle		= 0;
				}
				else
				{
					dAngle		= Convert.ToDouble( strZokusei );
 				}
				nAngle = (int)dAngle;

				CMapCalc.GetHosei( new CIVertex( nX, nY ), ref dHosei, ref dURAraMap );
				irect = new CIRect();
				// A point converted to (1000, 2000) gives left 990, top 1990, right 1010 and
				// bottom 2010.
				irect.Left	= nX - nHankei / 2;
				irect.Top	= nY - nHankei / 2;
				irect.Right	= nX + nHankei / 2;
				irect.Bottom	= nY + nHankei / 2;

				strZokusei	= (string)dt.Rows[n]["HYOTK_F"];
				strZokusei	= CTool.NullCheck( strZokusei );
				strZokusei	= strZokusei.Trim();
				if (strZokusei == null || strZokusei == "" )
				{
					// A blank HYOTK_F stores 50 as the flag. Convert.ToByte throws on text outside
					// 0 to 255.
					hqd.HyotkFlg		= 50;
				}
				else
				{
					hqd.HyotkFlg		= Convert.ToByte( strZokusei );
 				}
				// Flag 1 colours the symbol opaque green, whose ToArgb value is -16711936; any
				// other flag, including the default 50, gives opaque red, -65536.
				if ( hqd.HyotkFlg == 1 )
				{
					nColor	= System.Drawing.Color.FromArgb(255, 0, 255, 0).ToArgb();
				}
				else
				{
					nColor	= System.Drawing.Color.FromArgb(255, 255, 0, 0).ToArgb();
				}

				// The field is incremented before the insert, so the first symbol takes the value
				// DeleteData loaded plus one.
				m_nSymbLinkCode++;
				// Every value is sent as a quoted string in table column order: the rectangle, the
				// link code, a literal 1, angle, size, pen, colour, then the corners left-top,
				// right-top, right-bottom, left-bottom, the city code and fixed trailing values.
				strSQL = "INSERT INTO " + strSymbTblName +
					" VALUES ('" +
					irect.Left.ToString() + "','" +
					irect.Top.ToString() + "','" +
					irect.Right.ToString() + "','" +
					irect.Bottom.ToString() + "','" +
					m_nSymbLinkCode.ToString() + "','1','" +
					nAngle.ToString() + "','" +
					nHankei.ToString() + "','" +
					usPen.ToString() + "','" +
					nColor.ToString() + "','" +
					irect.Left.ToString() + "','" +
					irect.Top.ToString() + "','" +
					irect.Right.ToString() + "','" +
					irect.Top.ToString() + "','" +
					irect.Right.ToString() + "','" +
					irect.Bottom.ToString() + "','" +
					irect.Left.ToString() + "','" +
					irect.Bottom.ToString() + "','" +
					m_nCityCode.ToString() + "','0','0','0','255','');";

				try
				{
					objCommand.CommandText	= strSQL;
					nCount	= objCommand.ExecuteNonQuery();
				}
				catch ( OleDbException exp )
				{
					throw exp;
				}
				catch ( Exception exp )
				{
					throw exp;
				}

				//
				////	グループ要素
				element			= new CElement();
				// The element keeps the symbol's link code and rectangle; MargeAttrHyoujunData
				// later writes it as a GROUP15_EL row and merges the rectangle into the group
				// extent.
				element.LINKCODE	= m_nSymbLinkCode;
				element.Type		= UFigureType.TypeSymbol;
				irect.CopyTo( element.Rect );
				hqd.Elements.Add( element );
				element	= null;

				// SetData receives the whole attribute table, the row index and the city code; the
				// entry is then stored back under its key.
				hqd.SetData( dt, n, CityCode );
				hyojunDefs[str]	= hqd;
				hqd		= null;

				//
				////	ＩＤ作成
				nRecCount++;

				if ( Progressing != null )
				{
					Progress.Record			= nRecCount;
					Progressing( this, Progress );
				}
			} // for ( n = 0 ; n < sps.ShapePointsData.Count ; n++ 

			//
			////	終了
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイル読み込み終了", strPath );
				Messaging( this, arg );
			}

			objCommand.Dispose();
			objConnection.Close();
			objConnection.Dispose();

			// ImportLog writes the rejected rows gathered above only when the buffer holds
			// anything.
			ImportLog();

			// Returns the number of symbols inserted, which may be 0.
			return nRecCount;
		}

		/// <summary>
		///	標準宅地シンボルデータをシェープファイルから読み込んで、属性に追加する
		/// </summary>
		private int ConvertHyojunSymbol( CHyojunDefs hyojunDefs, ArrayList alRuiji )
		{
			MessageEventArgs	arg				= null;
			string	cityCode				= null;
			string	strPath					= null;
			bool	bFiles					= true;
			int		n;

			int		nHeimenX = 0, nHeimenY = 0, nX = 0, nY = 0;
			double	dHosei = 0, dURAraMap = 0;
			CHyojunData			hqd		= null;
			CElement			element	= null;
			AmShape				shape	= new AmShape();
			ShapePoints			sps		= null;
			ShapePoint			sp		= null;
			DataTable			dt		= null;
			string				str;
			CIRect				irect;
			CMapConvert			cmConv	= new CMapConvert();
			int					nHankei	= 20;
			int					nAngle;
			double				dAngle;
			Int16				sHeimenZone;
			UInt16				usPen	= 3;
			int					nColor;

			string	strSymbTblName		= null;
			string	strGroupTblName		= null;
			string	strGroupELTblName	= null;
			string	strHyojunTblName	= null;
			string	strLayer			= null;
			string	connectStr			= null;
			string	strAtt				= null;
			string	connectStrAtt		= null;

			OleDbConnection	objConnection	= null;
			OleDbCommand	objCommand		= null;
			int				nCount			= 0;
			ProgressEventArgs	Progress	= null;

			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
			}

			//初期化
			cityCode	= string.Format("{0:00000}", m_nCityCode );
			strPath		= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.SHP"); 
			strSymbTblName		= string.Format("SYMBOL{0}", HYOJUN_LAYER );//  "SYMBOL15";
			strGroupTblName		= "GROUP" + HYOJUN_LAYER.ToString();
			strGroupELTblName	= "GROUP" + HYOJUN_LAYER.ToString() + "_EL";
			strLayer			= m_DataCommon.GetLayerPath( m_nCityCode );
			connectStr			= m_DataCommon.GetConnectStr( strLayer );
			strAtt				= m_DataCommon.GetAttPath( m_nCityCode );
			connectStrAtt		= m_DataCommon.GetConnectStr(strAtt);
			strHyojunTblName	= "M_HYOJN";

			bFiles = System.IO.File.Exists(strPath);
			if ( !bFiles )
			{
				return -1;
			}

			if ( Messaging != null )
			{
				arg.Lebel				= 2;
				arg.MessageString		= string.Format("{0}ファイル読み込み中．．．", strPath );
				Messaging( this, arg );
			}

			sHeimenZone	= m_DataCommon.GetZahyokei( m_DataCommon.GetRsnConStr(), CityCode );

			try
			{
				shape.OpenShapeFile( strPath );
			}
			catch ( Exception )
			{
				return -1;
			}
			
			try
			{
				dt			= shape.ShapeDb;
			}
			catch ( Exception )
			{
				return -1;
			}

			if ( ! CheckDB( dt ) )
			{
				return -1;
			}

			if ( shape.ShapeType != 1 )
			{
				return -1;
			}
			sps	= shape.ShapePoints;

			//
			////ＤＢへの接続を確立する
			objConnection	= new OleDbConnection( connectStr );
			objConnection.Open();

			objCommand		= objConnection.CreateCommand();

			//
			////進行メッセージ
			if ( Progressing != null )
			{
				Progress	= new ProgressEventArgs();
				Progress.RecordCount	= sps.ShapePointsData.Count;
				Progress.Record			= 0;
			}

			//
			////２、図形ファイルとベースファイルの読み込み  
			int			nRecCount		= 0;
			string		strZokusei		= "";
			string		strSQL= null;
			
			//
			////２、図形のWHILE文 
			for ( n = 0 ; n < sps.ShapePointsData.Count ; n++ )
			{
				Application.DoEvents();
				if ( n >= dt.Rows.Count )
				{
					break;
				}
				
				//
				////	属性取得       
				try
				{
					// Rows are first filtered on JYOU against alRuiji. A missing JYOU column
					// rethrows here, while the HYOTK_N read below just skips the row.
					strZokusei	= (string)dt.Rows[n]["JYOU"];
				}
				catch ( System.ArgumentNullException exp ) 
				{
					throw exp;
				}
				catch ( System.ArgumentException exp )
				{
					throw exp;
				}
				catch ( Exception exp )
				{
					throw exp;
				}
				CTool.NullCheck( strZokusei );
				strZokusei	= CTool.NullCheck( strZokusei );
				strZokusei	= strZokusei.Trim();

				if (strZokusei == null || strZokusei.Length == 0 )
				{
					continue;
				}

				bool	bInArray	= false;
				bInArray	= m_DataCommon.DataInArray( strZokusei, alRuiji );
				if ( !bInArray )
				{
					continue;
				}

				//	標準宅地番号
				try
				{
					// A bad or blank number is skipped silently in this pass, with nothing added
					// to the log buffer.
					strZokusei	= (string)dt.Rows[n]["HYOTK_N"];
				}
				catch ( Exception )
				{
					continue;
				}
				strZokusei	= CTool.NullCheck( strZokusei );
				str			= strZokusei.Trim();

				if (str == null || str == "" )
				{
					continue;
				}

				sp	= (ShapePoint)sps.ShapePointsData[n];
				if ( sp.ShapeType == 0 ) 
				{
					continue;
				}

				//
				////	標準宅地特製ファイルのデータ挿入　	
				hqd	= hyojunDefs[str];
				if ( hqd == null)
				{
					hqd	= new CHyojunData();
				}

				CMapCalc.HEIMENtoXY ( sp.Point.X, sp.Point.Y, sHeimenZone, ref nHeimenX, ref nHeimenY );
				cmConv.ReConvertMap( nHeimenX, nHeimenY, ref nX, ref nY );

				//	文字列角度
				strZokusei			= (string)dt.Rows[n]["ANG"];
				strZokusei			= CTool.NullCheck( strZokusei );
				strZokusei			= strZokusei.Trim();
				if (strZokusei == null || strZokusei.Length == 0 )
				{
					dAngle		= 0;
				}
				else
				{
					dAngle		= Convert.ToDouble( strZokusei );
 				}
				nAngle = (int)dAngle;

				CMapCalc.GetHosei( new CIVertex( nX, nY ), ref dHosei, ref dURAraMap );
				irect = new CIRect();
				irect.Left	= nX - nHankei / 2;
				irect.Top	= nY - nHankei / 2;
				irect.Right	= nX + nHankei / 2;
				irect.Bottom	= nY + nHankei / 2;

				strZokusei	= (string)dt.Rows[n]["HYOTK_F"];
				strZokusei	= CTool.NullCheck( strZokusei );
				strZokusei	= strZokusei.Trim();
				if (strZokusei == null || strZokusei == "" )
				{
					hqd.HyotkFlg		= 50;
				}
				else
				{
					hqd.HyotkFlg		= Convert.ToByte( strZokusei );
 				}
				if ( hqd.HyotkFlg == 1 )
				{
					nColor	= System.Drawing.Color.FromArgb(255, 0, 255, 0).ToArgb();
				}
				else
				{
					nColor	= System.Drawing.Color.FromArgb(255, 255, 0, 0).ToArgb();
				}

				m_nSymbLinkCode++;
				// Same row layout as the unfiltered pass, except that the last column is SQL null
				// rather than an empty string.
				strSQL = "INSERT INTO " + strSymbTblName +
					" VALUES ('" +
					irect.Left.ToString() + "','" +
					irect.Top.ToString() + "','" +
					irect.Right.ToString() + "','" +
					irect.Bottom.ToString() + "','" +
					m_nSymbLinkCode.ToString() + "','1','" +
					nAngle.ToString() + "','" +
					nHankei.ToString() + "','" +
					usPen.ToString() + "','" +
					nColor.ToString() + "','" +
					irect.Left.ToString() + "','" +
					irect.Top.ToString() + "','" +
					irect.Right.ToString() + "','" +
					irect.Top.ToString() + "','" +
					irect.Right.ToString() + "','" +
					irect.Bottom.ToString() + "','" +
					irect.Left.ToString() + "','" +
					irect.Bottom.ToString() + "','" +
					m_nCityCode.ToString() + "','0','0','0','255', null);";

				try
				{
					objCommand.CommandText	= strSQL;
					nCount	= objCommand.ExecuteNonQuery();
				}
				catch ( OleDbException exp )
				{
					throw exp;
				}
				catch ( Exception exp )
				{
					throw exp;
				}

				//
				////	グループ要素
				element			= new CElement();
				element.LINKCODE	= m_nSymbLinkCode;
				element.Type		= UFigureType.TypeSymbol;
				irect.CopyTo( element.Rect );
				hqd.Elements.Add( element );
				element	= null;

				hqd.SetData( dt, n, CityCode );
				hyojunDefs[str]	= hqd;
				hqd		= null;

				//
				////	ＩＤ作成
				nRecCount++;

				if ( Progressing != null )
				{
					Progress.Record			= nRecCount;
					Progressing( this, Progress );
				}
			} // for ( n = 0 ; n < sps.ShapePointsData.Count ; n++ 

			//
			////	終了
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイル読み込み終了", strPath );
				Messaging( this, arg );
			}

			objCommand.Dispose();
			objConnection.Close();
			objConnection.Dispose();
			
			// This pass writes nothing to the log buffer and makes no ImportLog call.
			return nRecCount;
		}

		/// <summary>
		///	標準宅地文字データをシェープファイルから読み込んで、属性に追加する
		/// </summary>
		private int ConvertHyojunText( CHyojunDefs hyojunDefs )
		{
			MessageEventArgs	arg					= null;
			string	cityCode				= null;
			string	strPath					= null;
			bool	bFiles					= true;
			int		n;
			int		nTop;

			int		nHeimenX = 0, nHeimenY = 0, nX = 0, nY = 0;
			double	dHosei = 0, dURAraMap = 0;
			CHyojunData			hqd		= null;
			CElement			element		= null;
			ArrayList			alElements;
			AmShape				shape		= new AmShape();
			ShapePoints			sps		= null;
			ShapePoint			sp		= null;
			DataTable			dt		= null;
			string				str;
			CIRect				irect;
			CVertices CVertics= null;
			CMapConvert			cmConv	= new CMapConvert();
			System.Drawing.Font			dfont	= null;
			System.Drawing.FontStyle	dStyle	= System.Drawing.FontStyle.Regular;
			// The font and sizes are used only to measure each label. nPixel is (int)(30 * 0.85) =
			// 25 pixels, while 30 is what the row stores as the label size.
			string			strFName= "ＭＳ ゴシック";
			int				nPintSize = 30;
			int				nPixel = (int)(nPintSize * 0.85);
			System.Drawing.StringFormat	dStFormat = new System.Drawing.StringFormat();
			System.Drawing.SizeF			sizeString;
			// Needs m_wfc to be set; the Graphics object is disposed after the loop.
			System.Drawing.Graphics		g			= m_wfc.CreateGraphics();
			int				nColorShu;
			int				nColorHai;
			int				nAngle;
			double			dAngle;
			Int16			sHeimenZone;
			Int16			nPosition;

			string	strSymbTblName		= null;
			string	strTextTblName		= null;
			string	strGroupTblName		= null;
			string	strGroupELTblName	= null;
			string	strHyojunTblName	= null;
			string	strLayer			= null;
			string	connectStr			= null;
			string	strAtt				= null;
			string	connectStrAtt		= null;

			OleDbConnection	objConnection	= null;
			OleDbCommand	objCommand		= null;
			int				nCount			= 0;
			ProgressEventArgs	Progress	= null;

			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
			}
			
			//初期化
			cityCode	= string.Format("{0:00000}", m_nCityCode );
			strPath		= System.IO.Path.Combine(ToFolder, "HYOJ_ANN.SHP"); 
			strSymbTblName		= string.Format("SYMBOL{0}", HYOJUN_LAYER );//  "SYMBOL15";
			strTextTblName		= string.Format("TEXT{0}", HYOJUN_LAYER );//  "TEXT15";
			strGroupTblName		= "GROUP" + HYOJUN_LAYER.ToString();
			strGroupELTblName	= "GROUP" + HYOJUN_LAYER.ToString() + "_EL";
			strLayer			= m_DataCommon.GetLayerPath( m_nCityCode );
			connectStr			= m_DataCommon.GetConnectStr( strLayer );
			strAtt				= m_DataCommon.GetAttPath( m_nCityCode );
			connectStrAtt		= m_DataCommon.GetConnectStr(strAtt);
			strHyojunTblName	= "M_HYOJN";

			// A missing annotation file returns 0 rather than -1, so an import without labels
			// still completes.
			bFiles = System.IO.File.Exists(strPath);
			if ( !bFiles )
			{
				return 0;
			}

			//
			////	Windowsにデータ読み込む図形ファイル名表示
			if ( Messaging != null )
			{
				arg.Lebel				= 3;
				arg.MessageString		= string.Format("{0}ファイル読み込み中．．．", strPath );
				Messaging( this, arg );
			}

			sHeimenZone	= m_DataCommon.GetZahyokei( m_DataCommon.GetRsnConStr(), CityCode );
			// Failure to open the shapefile is rethrown here, whereas the symbol pass returns -1
			// for the same case.
			try
			{
				shape.OpenShapeFile( strPath );
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			try
			{
				dt			= shape.ShapeDb;
			}
			catch ( Exception )
			{
				return -1;
			}

			// No CheckDB runs on this table, so a missing ANG or POINT column throws from the row
			// indexer inside the loop.
			if ( shape.ShapeType != 1 )
			{
				return -1;
			}

			sps	= shape.ShapePoints;

			//
			////ＤＢへの接続を確立する
			try
			{
				objConnection	= new OleDbConnection( connectStr );
				objConnection.Open();
			}
			catch ( Exception exp)
			{
				throw exp;
			}

			objCommand	= objConnection.CreateCommand();

			//
			////進行メッセージ
			if ( Progressing != null )
			{
				Progress	= new ProgressEventArgs();
				Progress.RecordCount	= sps.ShapePointsData.Count;
				Progress.Record			= 0;
			}

			// ColorTranslator.ToWin32 gives the 0x00BBGGRR form, so black is 0 and white is
			// 16777215; these two values go into every label row.
			nColorShu	= System.Drawing.ColorTranslator.ToWin32( System.Drawing.Color.FromArgb(255, 0, 0, 0) );
			nColorHai	= System.Drawing.ColorTranslator.ToWin32( System.Drawing.Color.FromArgb(255, 255, 255, 255) );

			//
			////２、図形ファイルとベースファイルの読み込み  
			int			nRecCount		= 0;
			string		strSQL;
			string		strZokusei		= "";

			//
			////２、図形のWHILE文 
			for ( n = 0 ; n < sps.ShapePointsData.Count ; n++ )
			{
				Application.DoEvents();
				if ( n >= dt.Rows.Count )
				{
					break;
				}
				
				//
				////	属性取得       
				try
				{
					// Rows with an unreadable or blank HYOTK_N are skipped without a log entry.
					strZokusei	= (string)dt.Rows[n]["HYOTK_N"];
				}
				catch ( Exception )
				{
					continue;
				}
				strZokusei	= CTool.NullCheck( strZokusei );
				str			= strZokusei.Trim();

				if ( str == null || str == "" )
				{
					continue;
				}
	
				sp	= (ShapePoint)sps.ShapePointsData[n];
				if ( sp.ShapeType == 0 ) continue;

				//
				////	特製属性
				hqd	= hyojunDefs[str];
				// A label is kept only when the symbol pass created an entry for the same trimmed
				// number; otherwise nothing is inserted for it.
				if ( hqd == null)
				{
					continue;
				}
				alElements	= hqd.Elements;

				//
				////	文字列表示位置
				CMapCalc.HEIMENtoXY ( sp.Point.X, sp.Point.Y, sHeimenZone, ref nHeimenX, ref nHeimenY );
				cmConv.ReConvertMap( nHeimenX, nHeimenY, ref nX, ref nY );
			
				//	文字列角度
				strZokusei	= (string)dt.Rows[n]["ANG"];
				strZokusei	= CTool.NullCheck( strZokusei );
				strZokusei	= strZokusei.Trim();
				if (strZokusei == null || strZokusei == "" )
				{
					dAngle		= 0;
				}
				else
				{
					dAngle		= Convert.ToDouble( strZokusei );
 				}
				// The angle is stored in tenths: '12.5' becomes 125, and a blank ANG gives 0.
				nAngle = (int)(dAngle * 10);

				//	文字列位置
				strZokusei	= (string)dt.Rows[n]["POINT"];
				strZokusei	= CTool.NullCheck( strZokusei );
				strZokusei	= strZokusei.Trim();
				// POINT defaults to 5 when blank and is handed to CTool.AnglePoly together with
				// the angle; text Convert.ToInt16 cannot parse throws.
				if (strZokusei == null || strZokusei == "" )
				{
					nPosition		= 5;
				}
				else
				{
					nPosition		= Convert.ToInt16( strZokusei );
 				}	
				dfont	= new System.Drawing.Font( strFName , nPixel , dStyle , System.Drawing.GraphicsUnit.Pixel );
				// The label is measured in pixels with the 25-pixel font; dividing width and
				// height by the two factors from CMapCalc.GetHosei gives the unrotated rectangle
				// in map units, anchored at the converted point.
				sizeString	= g.MeasureString( str , dfont , new System.Drawing.PointF( 0 , 0 ) , dStFormat );
				
				CMapCalc.GetHosei( new CIVertex( nX, nY ), ref dHosei, ref dURAraMap );
				irect = new CIRect();
				irect.Left	= nX;
				irect.Top	= nY;

				irect.Right	= nX + (int)( sizeString.Width / dHosei );
				irect.Bottom	= nY + (int)( sizeString.Height / dURAraMap );

				// AnglePoly turns that rectangle into corner vertices for the position and angle,
				// GetPointRect takes their bounding rectangle, and Top and Bottom are then swapped
				// before the rectangle is stored.
				CVertics = CTool.AnglePoly( irect, nPosition, dAngle, dHosei, dURAraMap );
				irect = CTool.GetPointRect( CVertics );
				nTop = irect.Top;
				irect.Top	= irect.Bottom;
				irect.Bottom = nTop;

				//
				////	SQLを実行する
				m_nTextLinkCode ++ ;
				// As with symbols, the text link code is incremented before the insert. The label
				// itself is the single ? placeholder, bound by position from the parameter added
				// below, and the vertex columns take vertices 3, 2, 1 and 4 of AnglePoly's result
				// in that order.
				strSQL = "INSERT INTO " + strTextTblName +
					" VALUES ('" +
					irect.Left.ToString() + "','" +
					irect.Top.ToString() + "','" +
					irect.Right.ToString() + "','" +
					irect.Bottom.ToString() + "','" +
					m_nTextLinkCode.ToString() + "','" + 
					nColorShu.ToString() + "','"  + 
					nColorHai.ToString() + "','"  + 
					CVertics[3].X.ToString() + "','" +
					CVertics[3].Y.ToString() + "','" +
					CVertics[2].X.ToString() + "','" +
					CVertics[2].Y.ToString() + "','" +
					CVertics[1].X.ToString() + "','" +
					CVertics[1].Y.ToString() + "','" +
					CVertics[4].X.ToString() + "','" +
					CVertics[4].Y.ToString() + "','" +
					nPintSize.ToString() +	"','0','0','0','0','" +
					nAngle.ToString() + "','"  +
					strFName + "',?,'" +
					m_nCityCode.ToString() + "','0','0','0','');";
				try
				{
					objCommand.CommandText	= strSQL;
					objCommand.Parameters.Clear();
					objCommand.Parameters.AddWithValue( "@TEXT", str );
					nCount	= objCommand.ExecuteNonQuery();
				}
				catch ( OleDbException exp )
				{
					throw exp;
				}
				catch ( Exception exp )
				{
					throw exp;
				}

				//
				////	グループ要素
				element			= new CElement();
				element.LINKCODE	= m_nTextLinkCode;
				element.Type		= UFigureType.TypeText;
				irect.CopyTo( element.Rect );
				// The label element is appended to the list read from the entry's Elements.
				alElements.Add(element);

				nRecCount ++ ;

				if ( Progressing != null )
				{
					Progress.Record			= nRecCount;
					Progressing( this, Progress );
				}
			}

			//
			////	終了
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイル読み込み終了", strPath );
				Messaging( this, arg );
			}
			
			objCommand.Dispose();
			objConnection.Close();
			objConnection.Dispose();

			g.Dispose();
			// Returns the number of labels inserted, 0 when none matched a symbol entry.
			return nRecCount;
		}

		/// <summary>
		///	標準宅地属性データをグループ化する
		/// </summary>
		private void MargeAttrHyoujunData( CHyojunDefs hyojunDefs )
		{
			string	cityCode			= null;
			string	strLayer			= null;
			string	connectStr			= null;
			string	strAtt				= null;
			string	connectStrAtt		= null;
			OleDbConnection		objConAtt	= null;
			OleDbConnection		objCon	 	= null;
			OleDbCommand		objCmdAtt	= null;
			OleDbCommand		objCmd	 	= null;
			int		nCount;

			// cSize is passed by reference to GetCellNo for each element and is not reset between
			// elements.
			CellSize	cSize		= CellSize.Size10000;
			CIRect		groupRect	= new CIRect();
			CIRect		tmpRect		= new CIRect();
			CElement	element		= null;
			CMapConvert		cmConv		= new CMapConvert();
			byte		cSizeId;
			int			iMesh;
			ArrayList	alElements	= null;

			MessageEventArgs	arg					= null;
			ProgressEventArgs	Progress			= null;
			string	strSQL				= "";
			int		nRecCount			= 0;
			int		i;
			int		nFigureType;

			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
				arg.Lebel			= 3;
				arg.MessageString	= string.Format("グループ化処理中．．．");
				Messaging( this, arg );
			}

			//
			////	データベースの接続する類
			//初期化
			cityCode		= string.Format("{0:00000}", m_nCityCode );
			strLayer		= m_DataCommon.GetLayerPath( m_nCityCode );
			connectStr		= m_DataCommon.GetConnectStr( strLayer );
			strAtt			= m_DataCommon.GetAttPath( m_nCityCode );
			connectStrAtt	= m_DataCommon.GetConnectStr(strAtt);
			// Both databases stay open for the whole loop: group and element rows go to the layer
			// database, attribute rows to the attribute database.
			try
			{
				objConAtt	= new OleDbConnection( connectStrAtt );
				objConAtt.Open();
			}
			catch ( OleDbException exp)
			{
				throw exp;
			}
			catch ( Exception exp)
			{
				throw exp;
			}
			try
			{
				objCon	= new OleDbConnection( connectStr );
				objCon.Open();
			}
			catch ( OleDbException exp)
			{
				throw exp;
			}
			catch ( Exception exp)
			{
				throw exp;
			}

			objCmdAtt		= objConAtt.CreateCommand();
			objCmd			= objCon.CreateCommand();
	
			//
			////進行メッセージ
			if ( Progressing != null )
			{
				Progress		= new ProgressEventArgs();
				Progress.RecordCount	= hyojunDefs.Count;
				Progress.Record			= 0;
			}

			// Every entry here holds at least one element, because the symbol passes store an
			// entry only after adding one, so groupRect is always restarted by element 0 before
			// use.
			foreach ( CHyojunData hyojunData in hyojunDefs.Values )
			{
				Application.DoEvents();
			
				alElements = hyojunData.Elements;
				//
				////	グループ化　
				m_nGroupLinkCode++;

				// Each entry takes the next group link code, which its element rows, its group row
				// and the EL of its attribute row all share.
				for ( i = 0 ; i < alElements.Count ; i++ )
				{
					element = (CElement)alElements[i];
					// The first element's rectangle starts the group extent, and MergeClient
					// widens it with each later element.
					if ( i == 0)
					{
						element.Rect.CopyTo( groupRect );
					}
					else
					{
						groupRect.MergeClient( element.Rect );
					}

					// A copy is passed to ConvertMap, so the cell lookup works on converted
					// coordinates while groupRect keeps the stored ones.
					element.Rect.CopyTo( tmpRect );
					cmConv.ConvertMap( tmpRect );
					// GetCellNo gives the cell number for the converted rectangle, and
					// GetCellSizeID turns the size it reports through cSize into the id stored
					// with the element.
					iMesh	= CMapCell.GetCellNo( tmpRect, ref cSize );
					cSizeId = CMapCell.GetCellSizeID( cSize );
					nFigureType = (int)element.Type;

					//
					////	要素挿入
					strSQL = "INSERT INTO GROUP" + HYOJUN_LAYER.ToString() + "_EL" +
						" VALUES ('" + 
						m_nGroupLinkCode.ToString() + "','" +
						nFigureType.ToString() + "','" +
						element.LINKCODE.ToString() + "','" +
						cSizeId.ToString() + "','" +
						iMesh.ToString() + "','" +
						hyojunData.HyotkFlg.ToString() + "');";

					// The element row holds the group code, figure type, the figure's own link
					// code, cell size id, cell number and the entry's HyotkFlg.
					try
					{
						objCmd.CommandText	= strSQL;
						nCount		= objCmd.ExecuteNonQuery();
					}
					catch ( OleDbException exp )
					{
						throw exp;
					}
					catch ( Exception exp)
					{
						throw exp;
					}
				}

				//
				////	標準宅地属性取得
				if ( ! groupRect.IsEmpty )
				{
					// An empty extent skips both the group row and the attribute row, while the
					// element rows above stay written.
					strSQL = "INSERT INTO GROUP" + HYOJUN_LAYER.ToString() +
						" VALUES ('" + m_nGroupLinkCode.ToString() + "','0','" +
						groupRect.Left.ToString() + "','" +
						groupRect.Top.ToString()+"','" +
						groupRect.Right.ToString() + "','" +
						groupRect.Bottom.ToString() + "','0','');";

					try
					{
						objCmd.CommandText	= strSQL;
						nCount		= objCmd.ExecuteNonQuery();
					}
					catch ( OleDbException exp )
					{
						throw exp;
					}
					catch ( Exception exp )
					{
						throw exp;
					}

					//
					////	EL作成
					hyojunData.EL		= String.Format("{0}-G{1:00000000}", HYOJUN_LAYER, m_nGroupLinkCode );
					hyojunData.LinkCode	= m_nGroupLinkCode;
					// Code is the city code padded to five digits, so 1234 gives '01234'.
					hyojunData.Code		= String.Format("{0:00000}", CityCode);

					//
					////	属性挿入 
					strSQL				= hyojunData.GetInsertSQL3();
					// GetInsertSQL3 builds the attribute insert from the entry's fields, including
					// the EL, LinkCode and Code just set.
					try
					{	
						objCmdAtt.CommandText	= strSQL;
						nCount				= objCmdAtt.ExecuteNonQuery();
					}
					catch ( OleDbException exp )
					{
						throw exp;
					}
					catch ( Exception exp )
					{
						throw exp;
					}
				}

				// Progress counts entries, matching the RecordCount of hyojunDefs.Count set before
				// the loop.
				nRecCount++;

				if ( Progressing != null )
				{
					Progress.Record			= nRecCount;
					Progressing( this, Progress );
				}
			}

			//
			////	終了
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("グループ化処理終了");
				Messaging( this, arg );
			}

			objCmdAtt.Dispose();
			objCmd.Dispose();
			objConAtt.Close();
			objCon.Close();
			objConAtt.Dispose();
			objCon.Dispose();
		}


		///		<summary>
		///			世界測地系座標標準宅地データチェック
		///		</summary>
		///		<param name="dt">DataTable</param>
		///		<returns>false:Error true:正常</returns>
		private	bool	CheckDB( DataTable dt )
		{
			bool		bBool;
			string		strMsg;

			//
			////	EL
			bBool	=	false;
			// Twenty named columns must exist and be typed as string. Names are compared in upper
			// case, so a column named 'hyotk_n' also matches.
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "EL" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			// A missing column returns false without a message box, while a wrong type shows one
			// naming the column.
			if ( ! bBool )
			{
				return false;
			}

			//
			////	ZNAME
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "ZNAME" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	XMAX
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "XMAX" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	YMAX
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "YMAX" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	XMIN
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "XMIN" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	YMIN
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "YMIN" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	LTP
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "LTP" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	LAY
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "LAY" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	ANG
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "ANG" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	POINT
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "POINT" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	標準宅地番号
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "HYOTK_N" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	基準宅地フラグ
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "HYOTK_F" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	住所
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "SYOZAI" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	用途区分
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "YOUTO" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	価格
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "HYOTA_K" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	時点修正率FLG
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "JITEN_K" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	時点修正率１
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "JITEN_1" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	時点修正単価１	
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "JITEN_2" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	時点修正単価２
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "JITEN_3" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}

			//
			////	状況類似番号
			bBool	=	false;
			foreach ( DataColumn col in dt.Columns )
			{
				if ( col.ColumnName.ToUpper() == "JYOU" )
				{
					if ( col.DataType != System.Type.GetType("System.String") )
					{
						strMsg	= string.Format("ﾌｨｰﾙﾄﾞ[{0}]が種類[C](文字列)ではありません。", col.ColumnName );
						MessageBox.Show( strMsg, "Data_In_Out");
						return false;
					}
					bBool	=	true;
					break;
				}
			}
			if ( ! bBool )
			{
				return false;
			}
			// Reached only when all twenty columns were found with string type.
			return true;
		}

		///		<summary>
		///			標準宅地データをシェープファイル形式で出力
		///		</summary>
		///		<returns>
		///			 -1: 標準宅地データ出力処理異常
		///		</returns>
		public	int	ShapeExport( StreamWriter swErr )
		{
			int				nCount			= 0;
			int				nRec;
			MessageEventArgs	arg				= null;

			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
				arg.Lebel			= 1;
				arg.MessageString	= "標準宅地データ出力処理中．．．";
				Messaging( this, arg );
			}

			// The error counts are reset so they cover only this run; the export steps add one for
			// each record whose attribute row is missing.
			m_nErrorSymCount	=	m_nErrorTextCount	=	0;

			//
			////	標準宅地シンボルデータ出力 
			if ( ExportHyojunSymbol( swErr ) < 0 )
			{
				if ( Messaging != null )
				{
					arg.Lebel			= 88;
					arg.Step			= 2;
					arg.MessageString	= "標準宅地データ出力失敗！" ;
					Messaging( this, arg );
				}
				// A failed symbol export stops here, before the text export runs.
				return -1;
			}

			//
			////	標準宅地文字データ出力 
			if ( ExportHyojunText( swErr ) < 0 )
			{
				if ( Messaging != null )
				{
					arg.Lebel			= 88;
					arg.Step			= 2;
					arg.MessageString	= "標準宅地データ出力失敗！" ;
					Messaging( this, arg );
				}
				return -1;
			}

			//
			////	Windowsに表示する
			if ( Messaging != null )
			{
				arg.Lebel			= 1;
				arg.MessageString	= "標準宅地データ出力処理終了";
				Messaging( this, arg );
			}
			// Returns 0 even when some records were skipped for missing attributes; the counts and
			// swErr carry those cases.
			return 0;
		}

		/// <summary>
		///	標準宅地データをシェープファイル形式で出力
		/// </summary>
		public	int	ShapeExport( ArrayList al )
		{
			int					nCount			= 0;
			int					nRec;
			MessageEventArgs	arg				= null;

			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
				arg.Lebel			= 1;
				arg.MessageString	= "標準宅地データ出力処理中．．．";
				Messaging( this, arg );
			}

			//
			////	標準宅地シンボルデータ出力 
			if ( ExportHyojunSymbol( al ) < 0 )
			{
				// A failed symbol export is reported but the text export still runs; only a text
				// failure returns -1.
				if ( Messaging != null )
				{
					arg.Lebel			= 88;
					arg.Step			= 2;
					arg.MessageString	= "標準宅地データ出力失敗！" ;
					Messaging( this, arg );
				}
			}

			//
			////	標準宅地文字データ出力 
			if ( ExportHyojunText( al ) < 0 )
			{
				if ( Messaging != null )
				{
					arg.Lebel			= 88;
					arg.Step			= 2;
					arg.MessageString	= "標準宅地データ出力失敗！" ;
					Messaging( this, arg );
				}
				// -1 only reflects the text export's result.
				return -1;
			}

			//
			////	Windowsに表示する
			if ( Messaging != null )
			{
				arg.Lebel			= 1;
				arg.MessageString	= "標準宅地データ出力処理終了";
				Messaging( this, arg );
			}
			// Returns 0 after both exports complete or only the symbol export fails.
			return 0;
		}

		/// <summary>
		///	標準宅地ベースから出力する
		/// </summary>
		/// <param name="swErr">Log出力するStreamWriter</param>
		/// <returns>処理件数</returns>
		private int ExportHyojunSymbol( StreamWriter swErr )
		{
			string			cityCode	= null;
			string			strLayer	= null;
			string			connectStr	= null;
			string			strAtt		= null;
			string			connectStrAtt	= null;

			int				nRecCount	= 0;
			short			sHeimenKei	= 0;
			dBaseCtrl.CdBase		dbFile		= null;
			System.Data.DataTable			dtSymbol	= null;
			System.Data.DataTable			dtGroupEL	= null;
			System.Data.DataTable			dtRecordset	= null;
			System.Data.DataTable			dtHyojun	= null;
			string			strSQL		= "";
			string			strDbfName	= "";

			AmShape			shape		= null;
			MainHeader		head;		//	ShapeFileのHeaderファイル
			ShapePoints		sps;		//	ShapeFileのPointセット
			double			dHLeft		= 0;
			double			dHTop		= 0;
			double			dHRight		= 0;
			double			dHBottom	= 0;

			CMapConvert		cmConv= new CMapConvert();
		   
			MessageEventArgs	arg				= null;

			//
			////	データベースの接続する類
			//初期化
			cityCode	= string.Format("{0:00000}", m_nCityCode );
			strLayer	= m_DataCommon.GetLayerPath( m_nCityCode );
			connectStr	= m_DataCommon.GetConnectStr( strLayer );
			strAtt		= m_DataCommon.GetAttPath( m_nCityCode );
			connectStrAtt	= m_DataCommon.GetConnectStr(strAtt);
			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
				arg.Lebel			= 3;
				arg.MessageString	= string.Format("{0}ファイルから出力データ読み込み中．．．", strAtt );
				Messaging( this, arg );
			}

			//
			////	標準宅地座標が世界測地系に変換
			CIRect	rectBBox		= m_DataCommon.GetBoudingBox( m_DataCommon.GetRsnConStr(), CityCode, out sHeimenKei );

			int			nX			= 0;
			int			nY			= 0;
			int			nWidth		= 0;
			int			nHeight		= 0;
			// The city's bounding box is converted corner by corner: its Left/Top corner gives the
			// header's left and bottom values and its Right/Bottom corner the right and top
			// values.
			cmConv.ConvertMap( rectBBox.Left, rectBBox.Top, ref nX, ref nY );
			CMapCalc.XYtoHEIMEN( nX, nY, sHeimenKei, ref dHLeft, ref dHBottom );
			cmConv.ConvertMap( rectBBox.Right, rectBBox.Bottom, ref nWidth, ref nHeight );
			CMapCalc.XYtoHEIMEN( nWidth, nHeight, sHeimenKei, ref dHRight, ref dHTop );
			// The header takes shape type 1 (Point) and the converted extent of the city, not the
			// extent of the points written.
			head				= new MainHeader( 1, dHBottom, dHLeft, dHTop, dHRight );
			shape				= new AmShape( head );

			//
			////	該当属性のみで生成する
			dtSymbol	= OpenSymbol( connectStr, CityCode );
			// Only symbol-type element rows whose symbol carries this city's code are loaded, plus
			// all of M_HYOJN for the attribute lookups.
			dtGroupEL	= OpenGroupEL( connectStr, CityCode, (int)UFigureType.TypeSymbol );
			dtHyojun	= OpenHyojun( connectStrAtt, CityCode );
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルから出力データ読み込み終了", strAtt );
				Messaging( this, arg );
			}

			// SetDBaseFields defines the 23 character fields that the attribute methods fill, one
			// row per exported point.
			dbFile				= SetDBaseFields();
			dtRecordset			= dbFile.CreateDataTable();

			sps			= new ShapePoints();
			// strSQL holds the output path without extension, which WriteShapeFile takes, while
			// the DBF is written under its full name below.
			strSQL		= System.IO.Path.Combine(ToFolder, "HYOJ_SYM");
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルに出力中．．．", strSQL );
				Messaging( this, arg );
			}
			// The return value is not checked; records without attributes are written to swErr and
			// counted, and the export continues.
			ExportStartSymbol( sHeimenKei, dtSymbol, dtGroupEL, dtHyojun, sps, dtRecordset, swErr );

			shape.SetShapePoints( sps );
			sps		= null;

			try
			{
				shape.WriteShapeFile( strSQL );
				strDbfName	= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.DBF");
				dbFile.WriteDatabase( strDbfName );
			}
			catch ( Exception exp )
			{
				System.Windows.Forms.MessageBox.Show( exp.Message, "Data_In_Out" );
				return -1;
			}
	
			//
			////	終了
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルに出力終了", strSQL );
				Messaging( this, arg );
			}

			// nRecCount is never changed, so success returns 0.
			return nRecCount;
		}

		/// <summary>
		///	標準宅地ベースから出力する
		/// </summary>
		/// <param name="al">標準宅地番号リスト</param>
		/// <returns>処理件数</returns>
		private int ExportHyojunSymbol( ArrayList al )
		{
			string			cityCode	= null;
			string			strLayer	= null;
			string			connectStr	= null;
			string			strAtt		= null;
			string			connectStrAtt	= null;

			int				nRecCount	= 0;
			short			sHeimenKei	= 0;
			dBaseCtrl.CdBase		dbFile		= null;
			System.Data.DataTable			dtSymbol	= null;
			System.Data.DataTable		dtGroup		= null;
			System.Data.DataTable			dtGroupEL	= null;
			System.Data.DataTable			dtRecordset	= null;
			System.Data.DataTable			dtHyojun	= null;
			string			strSQL		= "";
			string			strDbfName	= "";

			AmShape			shape		= null;
			MainHeader		head;		//	ShapeFileのHeaderファイル
			ShapePoint		sp;	
			ShapePoints		sps;		//	ShapeFileのPointセット
			DRect			dRect		= new DRect( 0, 0, 0, 0 );

			CMapConvert		cmConv= new CMapConvert();
		   
			MessageEventArgs	arg				= null;

			//
			////	データベースの接続する類
			//初期化
			cityCode	= string.Format("{0:00000}", m_nCityCode );
			strLayer	= m_DataCommon.GetLayerPath( m_nCityCode );
			connectStr	= m_DataCommon.GetConnectStr( strLayer );
			strAtt		= m_DataCommon.GetAttPath( m_nCityCode );
			connectStrAtt	= m_DataCommon.GetConnectStr(strAtt);
			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルから出力データ読み込み中．．．", strAtt );
				Messaging( this, arg );
			}

			CIRect	rectBBox		= m_DataCommon.GetBoudingBox( m_DataCommon.GetRsnConStr(), CityCode, out sHeimenKei );
			// The header starts with a zero extent; SetBoundingBox below replaces it with the
			// extent of the points actually written.
			head				= new MainHeader( 1, 0, 0, 0, 0 );
			shape				= new AmShape( head );
			
			//
			////	該当属性のみで生成する
			dtSymbol	= OpenSymbol( connectStr, CityCode );
			dtGroup		= OpenGroup( connectStr, CityCode, (int)UFigureType.TypeSymbol );
			dtGroupEL	= OpenGroupEL( connectStr, CityCode, (int)UFigureType.TypeSymbol );
			dtHyojun	= OpenHyojun( connectStrAtt, CityCode );
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルから出力データ読み込み終了", strAtt );
				Messaging( this, arg );
			}

			dbFile				= SetDBaseFields();
			dtRecordset			= dbFile.CreateDataTable();

			sps			= new ShapePoints();
			strSQL		= System.IO.Path.Combine(ToFolder, "HYOJ_SYM");
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルに出力中．．．", strSQL );
				Messaging( this, arg );

			}
			ExportStartSymbol( sHeimenKei, al, dtSymbol, dtGroup, dtGroupEL, dtHyojun, sps, dtRecordset );

			// A single point gets a box 10 units on each side, so (500, 800) gives 490 to 510 by
			// 790 to 810. With several points the first seeds the box and MergeClient widens it;
			// with none it stays at its initial zeros.
			if ( sps.ShapePointsData.Count == 1 )
			{
				sp			= (ShapePoint)sps.ShapePointsData[0];
				dRect.Left	= sp.Point.X - 10;
				dRect.Top	= sp.Point.Y - 10;
				dRect.Right	= sp.Point.X + 10;
				dRect.Bottom= sp.Point.Y + 10;
			}
			else
			{
				for ( int j = 0 ; j < sps.ShapePointsData.Count ; j ++ )
				{
					sp			= (ShapePoint)sps.ShapePointsData[j];
					if ( j == 0 )
					{
						dRect.Left = dRect.Right = sp.Point.X;
						dRect.Top = dRect.Bottom = sp.Point.Y;
					}
					else
					{
						dRect.MergeClient ( sp.Point.X , sp.Point.Y );
					}
				}
			}
			// The extent is set before the points are handed to the shape.
			shape.SetBoundingBox( dRect );

			shape.SetShapePoints( sps );
			sps		= null;

			try
			{
				shape.WriteShapeFile( strSQL );
				strDbfName	= System.IO.Path.Combine(ToFolder, "HYOJ_SYM.DBF");
				dbFile.WriteDatabase( strDbfName );
			}
			catch ( Exception exp )
			{
				System.Windows.Forms.MessageBox.Show( exp.Message, "Data_In_Out" );
				return -1;
			}
	
			//
			////	終了
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルに出力終了", strSQL );
				Messaging( this, arg );
			}

			return nRecCount;
		}

		/// <summary>
		///	標準宅地ベースから出力する
		/// </summary>
		/// <param name="swErr">Log出力するStreamWriter</param>
		/// <returns>処理件数</returns>
		private int ExportHyojunText( StreamWriter swErr )
		{
			string			cityCode	= null;
			string			strLayer	= null;
			string			connectStr	= null;
			string			strAtt		= null;
			string			connectStrAtt	= null;

			int				nRecCount	= 0;
			short			sHeimenKei	= 0;
			dBaseCtrl.CdBase		dbFile		= null;
			System.Data.DataTable			dtSymbol	= null;
			System.Data.DataTable			dtGroupEL	= null;
			System.Data.DataTable			dtRecordset	= null;
			System.Data.DataTable			dtHyojun	= null;
			string			strSQL		= "";
			string			strDbfName	= "";

			AmShape			shape		= null;
			MainHeader		head;		//	ShapeFileのHeaderファイル
			ShapePoints		sps;		//	ShapeFileのPointセット
			double			dHLeft		= 0;
			double			dHTop		= 0;
			double			dHRight		= 0;
			double			dHBottom	= 0;

			CMapConvert		cmConv= new CMapConvert();
		   
			MessageEventArgs	arg				= null;

			//
			////	データベースの接続する類
			//初期化
			cityCode	= string.Format("{0:00000}", m_nCityCode );
			strLayer	= m_DataCommon.GetLayerPath( m_nCityCode );
			connectStr	= m_DataCommon.GetConnectStr( strLayer );
			strAtt		= m_DataCommon.GetAttPath( m_nCityCode );
			connectStrAtt	= m_DataCommon.GetConnectStr(strAtt);
			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
				arg.Lebel			= 3;
				arg.MessageString	= string.Format("{0}ファイルから出力データ読み込み中．．．", strAtt );
				Messaging( this, arg );
			}

			CIRect	rectBBox		= m_DataCommon.GetBoudingBox( m_DataCommon.GetRsnConStr(), CityCode, out sHeimenKei );

			int			nX			= 0;
			int			nY			= 0;
			int			nWidth		= 0;
			int			nHeight		= 0;
			cmConv.ConvertMap( rectBBox.Left, rectBBox.Top, ref nX, ref nY );
			CMapCalc.XYtoHEIMEN( nX, nY, sHeimenKei, ref dHLeft, ref dHBottom );
			cmConv.ConvertMap( rectBBox.Right, rectBBox.Bottom, ref nWidth, ref nHeight );
			CMapCalc.XYtoHEIMEN( nWidth, nHeight, sHeimenKei, ref dHRight, ref dHTop );
			head				= new MainHeader( 1, dHBottom, dHLeft, dHTop, dHRight );
			shape				= new AmShape( head );

			//
			////	該当属性のみで生成する
			dtSymbol	= OpenText( connectStr, CityCode );
			// dtSymbol here holds text rows, paired with text-type element rows for the same city.
			dtGroupEL	= OpenGroupEL( connectStr, CityCode, (int)UFigureType.TypeText );
			dtHyojun	= OpenHyojun( connectStrAtt, CityCode );
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルから出力データ読み込み終了", strAtt );
				Messaging( this, arg );
			}

			dbFile				= SetDBaseFields();
			dtRecordset			= dbFile.CreateDataTable();

			sps			= new ShapePoints();
			// Labels are written under HYOJ_ANN, the name the import reads.
			strSQL		= System.IO.Path.Combine(ToFolder, "HYOJ_ANN");
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルに出力中．．．", strSQL );
				Messaging( this, arg );

			}
			// Records without attributes are written to swErr and counted in m_nErrorTextCount.
			ExportStartText( sHeimenKei, dtSymbol, dtGroupEL, dtHyojun, sps, dtRecordset, swErr );

			shape.SetShapePoints( sps );
			sps		= null;
			try
			{
				shape.WriteShapeFile( strSQL );
				strDbfName	= System.IO.Path.Combine(ToFolder, "HYOJ_ANN.DBF");
				dbFile.WriteDatabase( strDbfName );
			}
			catch ( Exception exp )
			{
				System.Windows.Forms.MessageBox.Show( exp.Message, "Data_In_Out" );
				return -1;
			}

			//
			////	終了
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルに出力終了", strSQL );
				Messaging( this, arg );
			}

			return nRecCount;
		}

		/// <summary>
		///	標準宅地ベースから出力する
		/// </summary>
		/// <param name="al">標準宅地番号リスト</param>
		/// <returns>処理件数</returns>
		private int ExportHyojunText( ArrayList al )
		{
			string			cityCode	= null;
			string			strLayer	= null;
			string			connectStr	= null;
			string			strAtt		= null;
			string			connectStrAtt	= null;

			int				nRecCount	= 0;
			short			sHeimenKei	= 0;
			dBaseCtrl.CdBase		dbFile		= null;
			System.Data.DataTable			dtSymbol	= null;
			System.Data.DataTable			dtGroup		= null;
			System.Data.DataTable			dtGroupEL	= null;
			System.Data.DataTable			dtRecordset	= null;
			System.Data.DataTable			dtHyojun	= null;
			string			strSQL		= "";
			string			strDbfName	= "";

			AmShape			shape		= null;
			MainHeader		head;		//	ShapeFileのHeaderファイル
			ShapePoint		sp;	
			ShapePoints		sps;		//	ShapeFileのPointセット
			DRect			dRect		= new DRect( 0, 0, 0, 0 );

			CMapConvert		cmConv= new CMapConvert();
		   
			MessageEventArgs	arg				= null;

			//
			////	データベースの接続する類
			//初期化
			cityCode	= string.Format("{0:00000}", m_nCityCode );
			strLayer	= m_DataCommon.GetLayerPath( m_nCityCode );
			connectStr	= m_DataCommon.GetConnectStr( strLayer );
			strAtt		= m_DataCommon.GetAttPath( m_nCityCode );
			connectStrAtt	= m_DataCommon.GetConnectStr(strAtt);
			if ( Messaging != null )
			{
				arg = new MessageEventArgs();
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルから出力データ読み込み中．．．", strAtt );
				Messaging( this, arg );
			}

			CIRect	rectBBox		= m_DataCommon.GetBoudingBox( m_DataCommon.GetRsnConStr(), CityCode, out sHeimenKei );
			head				= new MainHeader( 1, 0, 0, 0, 0 );
			shape				= new AmShape( head );

			//
			////	該当属性のみで生成する
			dtSymbol	= OpenText( connectStr, CityCode );
			dtGroup		= OpenGroup( connectStr, CityCode, (int)UFigureType.TypeText );
			dtGroupEL	= OpenGroupEL( connectStr, CityCode, (int)UFigureType.TypeText );
			dtHyojun	= OpenHyojun( connectStrAtt, CityCode );
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルから出力データ読み込み終了", strAtt );
				Messaging( this, arg );
			}

			dbFile				= SetDBaseFields();
			dtRecordset			= dbFile.CreateDataTable();

			sps			= new ShapePoints();
			strSQL		= System.IO.Path.Combine(ToFolder, "HYOJ_ANN");
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルに出力中．．．", strSQL );
				Messaging( this, arg );

			}
			// Writes labels only for the 標準宅地 numbers in al, filling sps and dtRecordset in step.
			ExportStartText( sHeimenKei, al, dtSymbol, dtGroup, dtGroupEL, dtHyojun, sps, dtRecordset );

			if ( sps.ShapePointsData.Count == 1 )
			{
				sp			= (ShapePoint)sps.ShapePointsData[0];
				dRect.Left	= sp.Point.X - 10;
				dRect.Top	= sp.Point.Y - 10;
				dRect.Right	= sp.Point.X + 10;
				dRect.Bottom= sp.Point.Y + 10;
			}
			else
			{
				for ( int j = 0 ; j < sps.ShapePointsData.Count ; j ++ )
				{
					sp			= (ShapePoint)sps.ShapePointsData[j];
					if ( j == 0 )
					{
						dRect.Left = dRect.Right = sp.Point.X;
						dRect.Top = dRect.Bottom = sp.Point.Y;
					}
					else
					{
						dRect.MergeClient ( sp.Point.X , sp.Point.Y );
					}
				}
			}
			// The same single-point and merged-extent rules as the symbol export decide the box.
			shape.SetBoundingBox( dRect );

			shape.SetShapePoints( sps );
			sps		= null;
			try
			{
				shape.WriteShapeFile( strSQL );
				strDbfName	= System.IO.Path.Combine(ToFolder, "HYOJ_ANN.DBF");
				dbFile.WriteDatabase( strDbfName );
			}
			catch ( Exception exp )
			{
				System.Windows.Forms.MessageBox.Show( exp.Message, "Data_In_Out" );
				return -1;
			}

			//
			////	終了
			if ( Messaging != null )
			{
				arg.Lebel			= 2;
				arg.MessageString	= string.Format("{0}ファイルに出力終了", strSQL );
				Messaging( this, arg );
			}

			return nRecCount;
		}

		/// <summary>
		///	シェープファイルに出力する属性情報
		/// </summary>
		/// <returns>属性情報を設定したCdBase</returns>
		private dBaseCtrl.CdBase SetDBaseFields()
		{
			//
			////	属性情報設定 1.2.3
			dBaseCtrl.CdBase	objBase		= new dBaseCtrl.CdBase();

			// Each field is type 'C' with the width given, from 31 for EL down to 1 for POINT,
			// HYOTK_F and JITEN_K and up to 254 for SYOZAI.
			objBase.AddField( new CFieldInfo( string.Format("EL"),		'C' , 31, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("ZNAME"),	'C' , 31, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("XMAX"),	'C' , 20, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("YMAX"),	'C' , 20, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("XMIN"),	'C' , 20, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("YMIN"),	'C' , 20, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("LTP"),		'C' ,  3, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("LAY"),		'C' ,  3, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("ANG"),		'C' , 10, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("POINT"),	'C' ,  1, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("HYOTK_N"),	'C' , 25, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("HYOTK_F"),	'C' ,  1, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("SYOZAI"),	'C' ,254, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("YOUTO"),	'C' ,  3, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("HYOTA_K"),	'C' , 10, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("JITEN_K"),	'C' ,  1, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("JITEN_1"),	'C' ,  5, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("HYOTA_K_J1"),	'C' ,  10, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("JITEN_2"),	'C' ,  5, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("HYOTA_K_J2"),	'C' ,  10, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("JITEN_3"),	'C' ,  5, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("HYOTA_K_J3"),	'C' ,  10, 0 ) );
			objBase.AddField( new CFieldInfo( string.Format("JYOU"),	'C' , 25, 0 ) );
			// The same field set serves both the symbol and the label DBF.
			return objBase;
		}

		/// <summary>
		///	シンボル図形情報抽出
		/// </summary>
		/// <returns></returns>
		private System.Data.DataTable OpenSymbol( string strLayer,int nCityCode )
		{
			OleDbConnection	objConnection	= null;
			OleDbDataAdapter	dapShare		= null;
			DataTable			tblShare;
			string			strSQL;

			try
			{
				// The connection is not opened explicitly; OleDbDataAdapter.Fill opens a closed
				// connection and closes it again itself.
				objConnection	= new OleDbConnection( strLayer );
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			dapShare					= new OleDbDataAdapter();
			// Only rows carrying this city's code in FLGDRAW are read.
			strSQL						= string.Format( "SELECT * FROM SYMBOL{0} WHERE FLGDRAW={1}", HYOJUN_LAYER, nCityCode );
			tblShare					= new DataTable();
			dapShare.SelectCommand		= objConnection.CreateCommand();
			dapShare.SelectCommand.CommandText	= strSQL;
			try
			{
				dapShare.Fill(tblShare);
			}
			catch ( Exception exp )
			{
				dapShare.Dispose();
				objConnection.Close();
				throw exp;
			}
			dapShare.Dispose();
			objConnection.Close();
			return tblShare;
		}

		/// <summary>
		///	文字列情報抽出
		/// </summary>
		/// <returns></returns>
		private System.Data.DataTable	OpenText( string strLayer, int nCityCode )
		{
			OleDbConnection	objConnection	= null;
			OleDbDataAdapter	dapShare		= null;
			DataTable			tblShare;
			string			strSQL;

			try
			{
				objConnection	= new OleDbConnection( strLayer );
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			dapShare					= new OleDbDataAdapter();
			// Reads this city's label rows, including PTX2, PTY2 and NORIENTATION used by the text
			// export.
			strSQL						= string.Format( "SELECT * FROM TEXT{0} WHERE FLGDRAW={1}", HYOJUN_LAYER, nCityCode );
			tblShare					= new DataTable();
			dapShare.SelectCommand		= objConnection.CreateCommand();
			dapShare.SelectCommand.CommandText	= strSQL;
			try
			{
				dapShare.Fill(tblShare);
			}
			catch ( Exception exp )
			{
				dapShare.Dispose();
				objConnection.Close();
				throw exp;
			}
			dapShare.Dispose();
			objConnection.Close();
			return tblShare;
		}

		/// <summary>
		///	指定図形情報抽出
		/// </summary>
		/// <returns></returns>
		private System.Data.DataTable OpenGroup( string strLayer, int nCityCode, int nFigureType )
		{
			OleDbConnection	objConnection	= null;
			OleDbDataAdapter	dapShare		= null;
			DataTable			tblShare;
			string			strSQL;

			//
			////	データベースの接続する類
			try
			{
				objConnection	= new OleDbConnection( strLayer );
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			dapShare					= new OleDbDataAdapter();
			// The figure type picks which figure table is joined, so only groups with a figure of
			// that type carrying this city's code are returned.
			if ( nFigureType == (int)UFigureType.TypeLine )//	線の場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}.* FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) INNER JOIN LINE{5} ON GROUP{6}.LINKCODE = LINE{7}.LINKCODE WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((LINE{10}.FLGDRAW)={11}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypePolygon )//	ポリゴンの場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}.* FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) INNER JOIN POLY{5} ON GROUP{6}.LINKCODE = POLY{7}.LINKCODE WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((POLY{10}.FLGDRAW)={11}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypeRect )//	矩形の場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}.* FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) INNER JOIN RECT{5} ON GROUP{6}.LINKCODE = RECT{7}.LINKCODE WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((RECT{10}.FLGDRAW)={11}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypeCircle )//	円の場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}.* FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) INNER JOIN CIRC{5} ON GROUP{6}.LINKCODE = CIRC{7}.LINKCODE WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((CIRC{10}.FLGDRAW)={11}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypeText )//	標準宅地文字の場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}.* FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) INNER JOIN TEXT{5} ON GROUP{6}.LINKCODE = TEXT{7}.LINKCODE WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((TEXT{10}.FLGDRAW)={11}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypePlot )//	プロットの場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}.* FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) INNER JOIN PLOT{5} ON GROUP{6}.LINKCODE = PLOT{7}.LINKCODE WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((PLOT{10}.FLGDRAW)={11}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypeBitmap )//	ビットマップの場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}.* FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) INNER JOIN BITMAP{5} ON GROUP{6}.LINKCODE = BITMAP{7}.LINKCODE WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((BITMAP{10}.FLGDRAW)={11}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypeSymbol )//	シンボルの場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}.* FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) INNER JOIN SYMBOL{5} ON GROUP{6}.LINKCODE = SYMBOL{7}.LINKCODE WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((SYMBOL{10}.FLGDRAW)={11}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else
			{
				// An unsupported figure type returns null without any query.
				return null;
			}

			tblShare					= new DataTable();
			dapShare.SelectCommand		= objConnection.CreateCommand();
			dapShare.SelectCommand.CommandText	= strSQL;
			try
			{
				dapShare.Fill(tblShare);
			}
			catch ( Exception exp )
			{
				dapShare.Dispose();
				objConnection.Close();
				throw exp;
			}
			dapShare.Dispose();
			objConnection.Close();
			return tblShare;
		}

		/// <summary>
		///	指定図形情報抽出
		/// </summary>
		/// <returns></returns>
		private System.Data.DataTable OpenGroupEL( string strLayer, int nCityCode, int nFigureType )
		{
			OleDbConnection	objConnection	= null;
			OleDbDataAdapter	dapShare		= null;
			DataTable			tblShare;
			string			strSQL;

			try
			{
				objConnection	= new OleDbConnection( strLayer );
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			dapShare					= new OleDbDataAdapter();
			// Element rows are joined on CODE to the figure table of the given type, keeping those
			// whose figure carries this city's code.
			if ( nFigureType == (int)UFigureType.TypeLine )//	線の場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}_EL.* FROM LINE{1} INNER JOIN GROUP{2}_EL ON LINE{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((LINE{7}.FLGDRAW)={8}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypePolygon )//	ポリゴンの場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}_EL.* FROM POLY{1} INNER JOIN GROUP{2}_EL ON POLY{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((POLY{7}.FLGDRAW)={8}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypeRect )//	矩形の場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}_EL.* FROM RECT{1} INNER JOIN GROUP{2}_EL ON RECT{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((RECT{7}.FLGDRAW)={8}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypeCircle )//	円の場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}_EL.* FROM CIRC{1} INNER JOIN GROUP{2}_EL ON CIRC{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((CIRC{7}.FLGDRAW)={8}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypeText )//	標準宅地文字の場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}_EL.* FROM TEXT{1} INNER JOIN GROUP{2}_EL ON TEXT{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((TEXT{7}.FLGDRAW)={8}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypePlot )//	プロットの場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}_EL.* FROM PLOT{1} INNER JOIN GROUP{2}_EL ON PLOT{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((PLOT{7}.FLGDRAW)={8}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypeBitmap )//	ビットマップの場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}_EL.* FROM BITMAP{1} INNER JOIN GROUP{2}_EL ON BITMAP{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((BITMAP{7}.FLGDRAW)={8}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else if ( nFigureType == (int)UFigureType.TypeSymbol )//	シンボルの場合
			{
				strSQL						= string.Format( "SELECT GROUP{0}_EL.* FROM SYMBOL{1} INNER JOIN GROUP{2}_EL ON SYMBOL{3}.LINKCODE = GROUP{4}_EL.CODE WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((SYMBOL{7}.FLGDRAW)={8}));", HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, HYOJUN_LAYER, nFigureType, HYOJUN_LAYER, nCityCode );
			}
			else
			{
				// An unsupported figure type returns null without any query.
				return null;
			}

			tblShare					= new DataTable();
			dapShare.SelectCommand		= objConnection.CreateCommand();
			dapShare.SelectCommand.CommandText	= strSQL;
			try
			{
				dapShare.Fill(tblShare);
			}
			catch ( Exception exp )
			{
				dapShare.Dispose();
				objConnection.Close();
				throw exp;
			}
			dapShare.Dispose();
			objConnection.Close();
			return tblShare;
		}

		/// <summary>
		///	属性情報抽出
		/// </summary>
		/// <returns></returns>
		private System.Data.DataTable OpenHyojun( string strZokusei, int nCityCode )
		{
			OleDbConnection	objConnection	= null;
			OleDbDataAdapter	dapShare		= null;
			DataTable			tblShare;
			string			strSQL;

			try
			{
				objConnection	= new OleDbConnection( strZokusei );
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			//
			////	Accessと接続する、ﾚｺｰﾄﾞセットを設定する
			dapShare					= new OleDbDataAdapter();
			// The whole M_HYOJN table is loaded, with no city filter, and later searched in memory
			// by EL or 標準宅地番号.
			strSQL						= string.Format( "SELECT * FROM M_HYOJN" );
			tblShare					= new DataTable();
			dapShare.SelectCommand		= objConnection.CreateCommand();
			dapShare.SelectCommand.CommandText	= strSQL;
			try
			{
				dapShare.Fill(tblShare);
			}
			catch ( Exception exp )
			{
				dapShare.Dispose();
				objConnection.Close();
				throw exp;
			}
			dapShare.Dispose();
			objConnection.Close();
			return tblShare;
		}

		/// <summary>
		///	データ作成 
		/// </summary>
		/// <param name="sKei"></param>
		/// <param name="dtSymbol"></param>
		/// <param name="dtGroupEL"></param>
		/// <param name="dtHyojun"></param>
		/// <param name="sps"></param>
		/// <param name="db"></param>
		/// <param name="swErr"></param>
		private int ExportStartSymbol( short sKei, System.Data.DataTable dtSymbol, System.Data.DataTable dtGroupEL, System.Data.DataTable dtHyojun, ShapePoints sps, System.Data.DataTable db, StreamWriter swErr )
		{
			int		nHeimenX, nHeimenY, nX = 0, nY = 0;
			double	dHeimenX = 0, dHeimenY = 0;
			
			//
			////	変数初期化
			int				nRecCount	= 0;
			int				nLinkCode	= 0;
			int				nGroupID	= 0;
			ShapePoint		sp			= null;
			CIRect			cRect		= new CIRect();
			
			CMapConvert		cmConv		= new CMapConvert();
			ProgressEventArgs	parg			= null;
			string			str			= null;
			MessageEventArgs	arg			= new MessageEventArgs();

			parg			= new ProgressEventArgs();
			// Progress is raised once per symbol row, including skipped ones, so Record ends at
			// RecordCount.
			parg.RecordCount	= dtSymbol.Rows.Count;
			parg.Record			= 0;
			foreach ( DataRow dr in dtSymbol.Rows )
			{
				Application.DoEvents();
				// A symbol without exactly one element row in dtGroupEL gets group 0 and is
				// skipped without a message or a log line.
				nLinkCode	= (int)dr["LINKCODE"];
				nGroupID	= GetGroupLinkCode( nLinkCode, (int)UFigureType.TypeSymbol, dtGroupEL );
				if ( nGroupID == 0 )
				{
					nRecCount++ ;
					parg.Record	= nRecCount;
					if ( Progressing != null ) Progressing ( this, parg );
					continue;
				}

				//
				////	属性存在チェック
				if ( SetAttibute(nGroupID, dtHyojun, db) )
				{
					//
					////	ポイント設定
					cRect.Left		= (int)dr["RCLEFT"];
					cRect.Top		= (int)dr["RCTOP"];
					cRect.Right		= (int)dr["RCRIGHT"];
					cRect.Bottom	= (int)dr["RCBOTTOM"];
					
					// The point written is the centre of the stored rectangle: left 990 and right
					// 1010 give 1000, integer division dropping any half unit. The attribute row
					// is added before the point, and neither is added on failure, so DBF row i
					// always describes shape point i.
					nHeimenX	= (cRect.Left + cRect.Right ) / 2;
					nHeimenY	= (cRect.Top  + cRect.Bottom ) / 2;
					cmConv.ConvertMap( nHeimenX, nHeimenY, ref nX, ref nY );
					CMapCalc.XYtoHEIMEN( nX, nY, sKei, ref dHeimenX, ref dHeimenY );

					// Each point record is given shape type 1.
					sp	= new ShapePoint( 1, dHeimenX, dHeimenY );
					sps.ShapePointsData.Add( sp );
				}
				else
				{
					// A symbol whose group has no single M_HYOJN row with the matching EL yields
					// no point and no DBF row; it is announced through Messaging, written to swErr
					// and counted in m_nErrorSymCount.
					if ( Messaging != null )
					{
						if ( arg == null ) arg = new MessageEventArgs();
						arg.Lebel			= 1;
						arg.MessageString	= String.Format("　※標準宅地のリンクコード[{0}-G{1:00000000}]の属性が存在しません。このデータは出力されません。", HYOJUN_LAYER, nGroupID );
						Messaging( this, arg );
					}
					//　書き出し
					str = String.Format("標準宅地シンボルのリンクコード[{0}-G{1:00000000}]の属性が存在しません。このデータは出力されません。", HYOJUN_LAYER, nGroupID );
					// swErr must be non-null whenever such a record occurs; each line is flushed
					// at once.
					swErr.WriteLine(str);
					swErr.Flush();
					m_nErrorSymCount ++;
				}
				nRecCount++ ;
				parg.Record	= nRecCount;
				if ( Progressing != null )
				{
					Progressing( this, parg );
				}
			}
			// Returns the number of symbol rows visited, not the number exported.
			return nRecCount;
		}

		/// <summary>
		///	データ作成 
		/// </summary>
		/// <param name="sKei"></param>
		/// <param name="al"></param>
		/// <param name="dtSymbol"></param>
		/// <param name="dtGroup"></param>
		/// <param name="dtGroupEL"></param>
		/// <param name="dtHyojun"></param>
		/// <param name="sps"></param>
		/// <param name="db"></param>
		private int ExportStartSymbol( short sKei, ArrayList al, System.Data.DataTable dtSymbol, System.Data.DataTable dtGroup, System.Data.DataTable dtGroupEL, System.Data.DataTable dtHyojun, ShapePoints sps, System.Data.DataTable db )
		{
			int		nHeimenX, nHeimenY, nX = 0, nY = 0;
			double	dHeimenX = 0, dHeimenY = 0;
			
			//
			////	変数初期化
			int				nRecCount	= 0;
			int				nLinkCode	= 0;
			ShapePoint		sp			= null;
			CIRect			cRect		= new CIRect();
			
			CMapConvert		cmConv		= new CMapConvert();
			ProgressEventArgs	parg			= null;
			parg			= new ProgressEventArgs();
			// Progress counts the numbers in al, not the points written.
			parg.RecordCount	= al.Count;
			parg.Record			= 0;
			string		strWhere;
			string		strWhere2;
			System.Data.DataRow[]	drs;
			System.Data.DataRow[]	drsSymbol;
			ArrayList	alGroups;
			string		strHyoujunMoji, strCode;
			int			nLinkCode2, nCode, nCount;

			foreach ( string strRuiRui in al )
			{
				Application.DoEvents();

				// al holds 標準宅地 numbers, as GetHyojunList builds them; each one selects its
				// M_HYOJN rows by 標準宅地番号.
				strWhere	= String.Format( "標準宅地番号='{0}'", strRuiRui );
				drs			= dtHyojun.Select ( strWhere );

				for ( nCount = 0 ; nCount < drs.Length ; nCount ++ )
				{
					strHyoujunMoji	= (string)drs[nCount]["EL"];
					if ( strHyoujunMoji.Length > 0 )
					{
						// The group link code is the eight characters after the first 'G':
						// '15-G00000123' yields '00000123', that is 123. An EL with fewer than
						// eight characters after the 'G' throws ArgumentOutOfRangeException.
						strCode	= strHyoujunMoji.Substring( strHyoujunMoji.IndexOf( 'G' ) + 1 , 8 );
						nLinkCode2		= System.Convert.ToInt32( strCode );
						// A null result skips this attribute row; otherwise each returned link
						// code is looked up in the symbol table.
						alGroups	= m_DataCommon.GetGroupToLinkCode( nLinkCode2, (int)UFigureType.TypeSymbol, dtGroupEL );
						if ( alGroups != null )
						{
							for ( nCode = 0 ; nCode < alGroups.Count ; nCode ++ )
							{
								nLinkCode	= (int)alGroups[nCode];
								strWhere2	= String.Format( "LINKCODE={0}", nLinkCode );
								
								//
								////	シンボルでセットする
								drsSymbol	= dtSymbol.Select ( strWhere2 );
								// Only a link code matching exactly one symbol row writes a point,
								// followed at once by a DBF row from the same M_HYOJN row, which
								// keeps the two outputs in step; a group with two such symbols
								// writes the attribute row twice.
								if ( drsSymbol.Length == 1 )
								{
									//
									////	ポイント設定
									cRect.Left		= (int)drsSymbol[0]["RCLEFT"];
									cRect.Top		= (int)drsSymbol[0]["RCTOP"];
									cRect.Right		= (int)drsSymbol[0]["RCRIGHT"];
									cRect.Bottom	= (int)drsSymbol[0]["RCBOTTOM"];
									
									nHeimenX	= ( cRect.Left + cRect.Right ) / 2;
									nHeimenY	= ( cRect.Top + cRect.Bottom ) / 2;
									cmConv.ConvertMap( nHeimenX, nHeimenY, ref nX, ref nY );
									CMapCalc.XYtoHEIMEN( nX, nY, sKei, ref dHeimenX, ref dHeimenY );

									sp	= new ShapePoint( 1, dHeimenX, dHeimenY );
									sps.ShapePointsData.Add( sp );
									sp	= null;

									SetAttibuteOne( drs[nCount], db );
								}
							}
						}
					}
				}
				// Progress advances once per number in al, whatever was written for it.
				nRecCount++ ;
				parg.Record	= nRecCount;
				if ( Progressing != null ) Progressing( this, parg );
			}
			return nRecCount;
		}

		/// <summary>
		///	データ作成 
		/// </summary>
		/// <param name="sKei"></param>
		/// <param name="dtText"></param>
		/// <param name="dtGroupEL"></param>
		/// <param name="dtHyojun"></param>
		/// <param name="sps"></param>
		/// <param name="db"></param>
		/// <param name="swErr"></param>
		private int ExportStartText( short sKei, System.Data.DataTable dtText, System.Data.DataTable dtGroupEL, System.Data.DataTable dtHyojun, ShapePoints sps, System.Data.DataTable db, StreamWriter swErr )
		{
			int		nX = 0, nY = 0;
			double	dHeimenX = 0, dHeimenY = 0;
			
			//
			////	変数初期化
			int				nRecCount	= 0;
			int				nLinkCode	= 0;
			int				nGroupID	= 0;
			ShapePoint		sp			= null;
			
			CMapConvert		cmConv		= new CMapConvert();

			int				nPointX, nPointY;
			double			dAngle;
			Int16			sAngle;
			ProgressEventArgs	parg			= null;
			string			str			= null;

			parg			= new ProgressEventArgs();
			parg.RecordCount	= dtText.Rows.Count;
			parg.Record			= 0;
			foreach ( DataRow dr in dtText.Rows )
			{
				Application.DoEvents();

				nLinkCode	= (int)dr["LINKCODE"];
				// A label without exactly one text-type element row is skipped without a log line.
				nGroupID	= GetGroupLinkCode( nLinkCode, (int)UFigureType.TypeText, dtGroupEL );
				if ( nGroupID == 0 )
				{
					nRecCount++ ;
					parg.Record	= nRecCount;
					if ( Progressing != null ) Progressing( this, parg );
					continue;
				}

				// The anchor is PTX2/PTY2 and NORIENTATION is stored in tenths: 125 gives 12.5
				// here, and 12 in the DBF after SetAttibuteText truncates it.
				nPointX		= (int)dr["PTX2"];
				nPointY		= (int)dr["PTY2"];
				sAngle		= (short)dr["NORIENTATION"];
				dAngle		= sAngle / 10.0;

				//
				////	属性存在チェック
				if ( SetAttibuteText(nGroupID, dtHyojun, db, 7, dAngle ) )
				{
					//
					////	ポイント設定
					cmConv.ConvertMap( nPointX, nPointY, ref nX, ref nY );
					// POINT is written as 7 for every exported label, whatever position the label
					// was imported with.
					CMapCalc.XYtoHEIMEN( nX, nY, sKei, ref dHeimenX, ref dHeimenY );

					sp	= new ShapePoint( 1, dHeimenX, dHeimenY );
					sps.ShapePointsData.Add( sp );
				}
				else
				{
					//　書き出し
					str = String.Format("標準宅地文字のリンクコード[{0}-G{1:00000000}]の属性が存在しません。このデータは出力されません。", HYOJUN_LAYER, nGroupID );
					// Unlike the symbol export, a missing attribute here is only written to swErr
					// and counted in m_nErrorTextCount, with no Messaging event.
					swErr.WriteLine(str);
					swErr.Flush();
					m_nErrorTextCount ++;
				}
				nRecCount++ ;
				parg.Record	= nRecCount;
				if ( Progressing != null ) Progressing( this, parg );
			}
			// Returns the number of label rows visited.
			return nRecCount;
		}

		/// <summary>
		///	データ作成 
		/// </summary>
		/// <param name="sKei"></param>
		/// <param name="al"></param>
		/// <param name="dtText"></param>
		/// <param name="dtGroup"></param>
		/// <param name="dtGroupEL"></param>
		/// <param name="dtHyojun"></param>
		/// <param name="sps"></param>
		/// <param name="db"></param>
		private int ExportStartText( short sKei, ArrayList al, System.Data.DataTable dtText, System.Data.DataTable dtGroup, System.Data.DataTable dtGroupEL, System.Data.DataTable dtHyojun, ShapePoints sps, System.Data.DataTable db )
		{
			int		nX = 0, nY = 0;
			double	dHeimenX = 0, dHeimenY = 0;
			
			//
			////	変数初期化
			int				nRecCount	= 0;
			int				nLinkCode	= 0;
			ShapePoint		sp			= null;
			
			CMapConvert		cmConv		= new CMapConvert();

			string			strWhere	= null;
			int				nPointX, nPointY;
			double			dAngle;
			Int16			sAngle;
			ProgressEventArgs	parg			= null;
			parg			= new ProgressEventArgs();
			parg.RecordCount	= al.Count;
			parg.Record			= 0;
			string		strWhere2;
			System.Data.DataRow[]	drs;
			System.Data.DataRow[]	drsSymbol;
			ArrayList	alGroups;
			string		strHyoujunMoji, strCode;
			int			nLinkCode2, nCode, nCount;
			
			foreach ( string strRuiRui in al )
			{
				Application.DoEvents();

				// Each number selects its M_HYOJN rows, whose EL is parsed as in the symbol
				// export.
				strWhere	= String.Format( "標準宅地番号='{0}'", strRuiRui );
				drs			= dtHyojun.Select ( strWhere );

				for ( nCount = 0 ; nCount < drs.Length ; nCount ++ )
				{
					strHyoujunMoji	= (string)drs[nCount]["EL"];
					if ( strHyoujunMoji.Length > 0 )
					{
						strCode	= strHyoujunMoji.Substring( strHyoujunMoji.IndexOf( 'G' ) + 1 , 8 );
						nLinkCode2	= System.Convert.ToInt32( strCode );
						alGroups	= m_DataCommon.GetGroupToLinkCode( nLinkCode2, (int)UFigureType.TypeText, dtGroupEL );
						if ( alGroups != null )
						{
							for ( nCode = 0 ; nCode < alGroups.Count ; nCode ++ )
							{
								nLinkCode	= (int)alGroups[nCode];
								strWhere2	= String.Format( "LINKCODE={0}", nLinkCode );
								
								//
								////	文字でセットする
								drsSymbol	= dtText.Select ( strWhere2 );
								if ( drsSymbol.Length == 1 )
								{
									// The angle and anchor are read the same way as in the
									// unfiltered label export.
									sAngle		= (short)drsSymbol[0]["NORIENTATION"];
									dAngle		= sAngle / 10.0;
									nPointX		= (int)drsSymbol[0]["PTX2"];
									nPointY		= (int)drsSymbol[0]["PTY2"];

									//
									////	ポイント設定
									cmConv.ConvertMap( nPointX, nPointY, ref nX, ref nY );
									CMapCalc.XYtoHEIMEN( nX, nY, sKei, ref dHeimenX, ref dHeimenY );

									sp	= new ShapePoint( 1, dHeimenX, dHeimenY );
									sps.ShapePointsData.Add( sp );
									sp	= null;
									// The point is added before its attribute row, keeping the DBF
									// rows aligned with the shape points.
									SetAttibuteTextOne( drs[nCount], db, 7, dAngle );
								}
							}
						}
					}
				}
				nRecCount++ ;
				parg.Record	= nRecCount;
				if ( Progressing != null ) Progressing( this, parg );
			} 
			return nRecCount;
		}

		/// <summary>
		///	グループＩＤ取得 
		/// </summary>
		/// <param name="nLinkCode"></param>
		/// <param name="nType"></param>
		/// <param name="dtGroupEL"></param>
		/// <returns>0:失敗</returns>
		private int GetGroupLinkCode( int nLinkCode, int nType, System.Data.DataTable dtGroupEL )
		{
			int		nGroupEL	= 0;

			string		strWhere	= null;
			// Finds the element row for a figure by TYPE and CODE; zero or several matches return
			// 0, which callers treat as having no group.
			strWhere	= String.Format( "TYPE={0} AND CODE={1}", nType, nLinkCode );
			System.Data.DataRow[]	dr	= dtGroupEL.Select( strWhere );
			if ( dr.Length == 1 )
			{
				nGroupEL	= (int)dr[0]["LINKCODE"];
			}

			return nGroupEL;
		}

		/// <summary>
		///	属性作成 
		/// </summary>
		/// <param name="nLinkCode"></param>
		/// <param name="dtHyojun"></param>
		/// <param name="db"></param>
		/// <returns></returns>
		private bool SetAttibute( int nLinkCode, System.Data.DataTable dtHyojun, System.Data.DataTable db )
		{
			string		strEL		= null;
			string		strWhere	= null;

			// The group code is formatted as EL, so 10008 gives '15-G00010008', and the row is
			// used only if exactly one M_HYOJN row has that EL.
			strEL		= String.Format("{0}-G{1:00000000}", HYOJUN_LAYER , nLinkCode );
			strWhere	= String.Format("EL='{0}'", strEL );

			System.Data.DataRow[]	dr	= dtHyojun.Select( strWhere );
			if ( dr.Length == 1 )
			{
				//
				////	基準宅地フラグ
				string	str;
				string	strLTP;
				// A DBNull flag fails the string cast and throws out of the method.
				str	= (string)dr[0]["基準宅地FLG"];
				str	=	str.Trim();
				// Flag '1' (after trimming) writes 350 into both LTP and LAY, any other value 352;
				// the label variants use 351 and 353.
				if ( str == "1" )
				{
					str	= "350";
				}
				else
				{
					str	= "352";
				}


				System.Data.DataRow	dtRow;
				dtRow	= db.NewRow();

				// ZNAME is left unset, ANG and POINT are 0 for symbols, and the remaining fields
				// copy M_HYOJN columns one for one.
				dtRow["EL"]			= dr[0]["EL"];
				dtRow["XMAX"]		= dr[0]["XMAX"];
				dtRow["YMAX"]		= dr[0]["YMAX"];
				dtRow["XMIN"]		= dr[0]["XMIN"];
				dtRow["YMIN"]		= dr[0]["YMIN"];
				dtRow["LTP"]		= str;
				dtRow["LAY"]		= str;
				dtRow["ANG"]		= 0;
				dtRow["POINT"]		= 0;
				dtRow["HYOTK_N"]	= dr[0]["標準宅地番号"];
				dtRow["HYOTK_F"]	= dr[0]["基準宅地FLG"];
				dtRow["SYOZAI"]		= dr[0]["住所"];
				dtRow["YOUTO"]		= dr[0]["地区区分"];
				dtRow["HYOTA_K"]	= dr[0]["価格"];
				dtRow["JITEN_K"]	= dr[0]["時点修正率FLG"];
				dtRow["JITEN_1"]	= dr[0]["時点修正率1"];
				dtRow["HYOTA_K_J1"]	= dr[0]["時点修正1価格"];
				dtRow["JITEN_2"]	= dr[0]["時点修正率2"];
				dtRow["HYOTA_K_J2"]	= dr[0]["時点修正2価格"];
				dtRow["JITEN_3"]	= dr[0]["時点修正率3"];
				dtRow["HYOTA_K_J3"]	= dr[0]["時点修正3価格"];
				dtRow["JYOU"]		= dr[0]["状況類似番号"];
				db.Rows.Add( dtRow );
			}
			else
			{
				// Zero or several matching attribute rows return false and add nothing to db.
				return false;
			}
			return true;
		}

		/// <summary>
		///	属性作成 
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="db"></param>
		/// <returns></returns>
		private bool SetAttibuteOne( System.Data.DataRow dr, System.Data.DataTable db )
		{
			string		strEL		= null;
			string		strWhere	= null;
			string		str;
			string		strLTP;
			System.Data.DataRow	dtRow;

			//
			////	基準宅地フラグ
			str	= (string)dr["基準宅地FLG"];
			// Same mapping as SetAttibute, for a row the caller has already found; it always
			// returns true.
			str	=	str.Trim();
			if ( str == "1" )
			{
				strLTP	= "350";
			}
			else
			{
				strLTP	= "352";
			}

			dtRow	= db.NewRow();

			dtRow["EL"]			= dr["EL"];
			dtRow["XMAX"]		= dr["XMAX"];
			dtRow["YMAX"]		= dr["YMAX"];
			dtRow["XMIN"]		= dr["XMIN"];
			dtRow["YMIN"]		= dr["YMIN"];
			dtRow["LTP"]		= strLTP;
			dtRow["LAY"]		= strLTP;
			dtRow["ANG"]		= 0;
			dtRow["POINT"]		= 0;
			dtRow["HYOTK_N"]	= dr["標準宅地番号"];
			dtRow["HYOTK_F"]	= dr["基準宅地FLG"];
			dtRow["SYOZAI"]		= dr["住所"];
			dtRow["YOUTO"]		= dr["地区区分"];
			dtRow["HYOTA_K"]	= dr["価格"];
			dtRow["JITEN_K"]	= dr["時点修正率FLG"];
			dtRow["JITEN_1"]	= dr["時点修正率1"];
			dtRow["HYOTA_K_J1"]	= dr["時点修正1価格"];
			dtRow["JITEN_2"]	= dr["時点修正率2"];
			dtRow["HYOTA_K_J2"]	= dr["時点修正2価格"];
			dtRow["JITEN_3"]	= dr["時点修正率3"];
			dtRow["HYOTA_K_J3"]	= dr["時点修正3価格"];
			dtRow["JYOU"]		= dr["状況類似番号"];
			db.Rows.Add( dtRow );
			return true;
		}

		/// <summary>
		///	属性作成 
		/// </summary>
		/// <param name="nLinkCode"></param>
		/// <param name="dtHyojun"></param>
		/// <param name="db"></param>
		/// <param name="nPoint"></param>
		/// <param name="dAngle"></param>
		/// <returns></returns>
		private bool SetAttibuteText( int nLinkCode, System.Data.DataTable dtHyojun, System.Data.DataTable db, int nPoint, double dAngle )
		{
			string		strEL		= null;
			string		strWhere	= null;
			Int32		nAngle;

			strEL		= String.Format("{0}-G{1:00000000}", HYOJUN_LAYER , nLinkCode );
			strWhere	= String.Format("EL='{0}'", strEL );
			// The angle is truncated toward zero: 12.5 becomes 12 and -12.5 becomes -12.
			nAngle		= (int)dAngle;
			
			System.Data.DataRow[]	dr	= dtHyojun.Select( strWhere );
			if ( dr.Length == 1 )
			{
				//
				////	基準宅地フラグ
				string	str;
				string	strLTP;
				str	= (string)dr[0]["基準宅地FLG"];
				str	=	str.Trim();
				// Flag '1' gives 351, anything else 353, written into both LTP and LAY.
				if ( str == "1" )
				{
					strLTP	= "351";
				}
				else
				{
					strLTP	= "353";
				}


				System.Data.DataRow	dtRow;
				dtRow	= db.NewRow();

				dtRow["EL"]			= dr[0]["EL"];
				dtRow["XMAX"]		= dr[0]["XMAX"];
				dtRow["YMAX"]		= dr[0]["YMAX"];
				dtRow["XMIN"]		= dr[0]["XMIN"];
				dtRow["YMIN"]		= dr[0]["YMIN"];
				dtRow["LTP"]		= strLTP;
				dtRow["LAY"]		= strLTP;
				// ANG and POINT are written as text here, whereas the symbol rows receive the
				// number 0.
				dtRow["ANG"]		= nAngle.ToString();
				dtRow["POINT"]		= nPoint.ToString();
				dtRow["HYOTK_N"]	= dr[0]["標準宅地番号"];
				dtRow["HYOTK_F"]	= dr[0]["基準宅地FLG"];
				dtRow["SYOZAI"]		= dr[0]["住所"];
				dtRow["YOUTO"]		= dr[0]["地区区分"];
				dtRow["HYOTA_K"]	= dr[0]["価格"];
				dtRow["JITEN_K"]	= dr[0]["時点修正率FLG"];
				dtRow["JITEN_1"]	= dr[0]["時点修正率1"];
				dtRow["HYOTA_K_J1"]	= dr[0]["時点修正1価格"];
				dtRow["JITEN_2"]	= dr[0]["時点修正率2"];
				dtRow["HYOTA_K_J2"]	= dr[0]["時点修正2価格"];
				dtRow["JITEN_3"]	= dr[0]["時点修正率3"];
				dtRow["HYOTA_K_J3"]	= dr[0]["時点修正3価格"];
				dtRow["JYOU"]		= dr[0]["状況類似番号"];
				db.Rows.Add( dtRow );
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		///	属性作成 
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="db"></param>
		/// <param name="nPoint"></param>
		/// <param name="dAngle"></param>
		/// <returns></returns>
		private bool SetAttibuteTextOne( System.Data.DataRow dr, System.Data.DataTable db, int nPoint, double dAngle )
		{
			string		strEL		= null;
			string		strWhere	= null;
			Int32		nAngle;
			// Same truncation as SetAttibuteText; the row is always added and true returned.
			nAngle		= (int)dAngle;
			string		str;
			string		strLTP;
			System.Data.DataRow		dtRow;

			//
			////	基準宅地フラグ
			str	= (string)dr["基準宅地FLG"];
			str	=	str.Trim();
			if ( str == "1" )
			{
				strLTP	= "351";
			}
			else
			{
				strLTP	= "353";
			}


			dtRow	= db.NewRow();

			dtRow["EL"]			= dr["EL"];
			dtRow["XMAX"]		= dr["XMAX"];
			dtRow["YMAX"]		= dr["YMAX"];
			dtRow["XMIN"]		= dr["XMIN"];
			dtRow["YMIN"]		= dr["YMIN"];
			dtRow["LTP"]		= strLTP;
			dtRow["LAY"]		= strLTP;
			dtRow["ANG"]		= nAngle.ToString();
			dtRow["POINT"]		= nPoint.ToString();
			dtRow["HYOTK_N"]	= dr["標準宅地番号"];
			dtRow["HYOTK_F"]	= dr["基準宅地FLG"];
			dtRow["SYOZAI"]		= dr["住所"];
			dtRow["YOUTO"]		= dr["地区区分"];
			dtRow["HYOTA_K"]	= dr["価格"];
			dtRow["JITEN_K"]	= dr["時点修正率FLG"];
			dtRow["JITEN_1"]	= dr["時点修正率1"];
			dtRow["HYOTA_K_J1"]	= dr["時点修正1価格"];
			dtRow["JITEN_2"]	= dr["時点修正率2"];
			dtRow["HYOTA_K_J2"]	= dr["時点修正2価格"];
			dtRow["JITEN_3"]	= dr["時点修正率3"];
			dtRow["HYOTA_K_J3"]	= dr["時点修正3価格"];
			dtRow["JYOU"]		= dr["状況類似番号"];
			db.Rows.Add( dtRow );
			return true;
		}

		/// <summary>
		///	標準宅地リスト作成
		/// </summary>
		/// <param name="alRuiji">状況類似番号リスト</param>
		public ArrayList GetHyojunList( ArrayList alRuiji )
		{
			string		strCityCode	= null;
			string		strAtt		= null;
			string		strConnectStrAtt= null;
			OleDbConnection		objCon		= null;
			OleDbDataAdapter	gAdapter	= null;
			DataTable			gDataTable	= null;

			//属性データベースを接続する
			strCityCode		= string.Format("{0:00000}", m_nCityCode );
			strAtt			= m_DataCommon.GetAttPath( m_nCityCode );
			strConnectStrAtt= m_DataCommon.GetConnectStr(strAtt);
			try
			{
				// Fill opens and closes this connection itself; only two columns of M_HYOJN are
				// read.
				objCon	= new OleDbConnection( strConnectStrAtt );
			}
			catch ( Exception exp )
			{
				throw exp;
			}

			//	標準宅地属性リストをソート化する
			string	strSQL		= string.Format( "SELECT 標準宅地番号, 状況類似番号 FROM M_HYOJN" );

			gAdapter						= new OleDbDataAdapter();
			gDataTable						= new DataTable();
			
			gAdapter.SelectCommand			= objCon.CreateCommand();
			gAdapter.SelectCommand.CommandText	= strSQL;
			try
			{
				gAdapter.Fill(gDataTable);
			}
			catch ( Exception exp )
			{
				gAdapter.Dispose();
				objCon.Close();
				throw exp;
			}
			gAdapter.Dispose();
			objCon.Close();

			ArrayList		alHyojun	= new ArrayList();

			string		strWhere;
			DataRow[]	rows;
	
			// Numbers are gathered in the order of alRuiji, then in the order the rows are found;
			// a 状況類似番号 repeated in alRuiji adds its numbers again.
			foreach ( string strRuiji in alRuiji )
			{
				//
				////	状況類似番号での標準宅地番号リスト作成
				strWhere	= String.Format("状況類似番号='{0}'", strRuiji );
				rows		= gDataTable.Select(strWhere);
				for ( int i = 0 ; i < rows.Length ; i++ )
				{
					// A DBNull 標準宅地番号 fails the string cast and throws.
					alHyojun.Add( (string)rows[i]["標準宅地番号"] );
				}
			}

			gDataTable.Dispose();

			// An empty result is returned as null rather than an empty list, so callers must test
			// for null.
			if ( alHyojun.Count == 0 )
			{
				alHyojun = null;
				return null;
			}

			return alHyojun;
		}

		/// <summary>
		/// log output
		/// </summary>
		private void ExportLog()
		{
			string  strFileName;

			// The path is BasePath\log\出力\ followed by the unpadded city code and 標準宅地.Log, so
			// city 1234 gives '1234標準宅地.Log'.
			strFileName = string.Format("{0}\\log\\出力\\{1}標準宅地.Log", m_DataCommon.BasePath, CityCode);

			if ( m_LogBuffer.Length > 0 ) OutputLog( strFileName );
		}

		/// <summary>
		/// log output
		/// </summary>
		private void ImportLog()
		{
			string  strFileName;

			// Path.Combine puts the file under BasePath\log\読み込み, named with the unpadded city
			// code followed by 標準宅地.Log.
			strFileName = System.IO.Path.Combine(m_DataCommon.BasePath, "log", "読み込み", CityCode + "標準宅地.Log");

			if ( m_LogBuffer.Length > 0 ) OutputLog( strFileName );
		}

		/// <summary>
		/// ログファイル出力
		/// </summary>
		/// <param name="strFileName"></param>
		private void OutputLog( string strFileName  )
		{
			string dir;

			//
			////	ディレクトリが存在しない場合は作成
			dir = System.IO.Path.GetDirectoryName( strFileName );
			// CreateDirectory builds every missing folder along the path in one call.
			bool bDir = System.IO.Directory.Exists( dir );
			if ( !bDir ) 
			{
				System.IO.Directory.CreateDirectory( dir ); // 存在しない場合は作成
			}

			System.IO.StreamWriter	file;

			// The file is overwritten rather than appended, and written in the Shift_JIS code
			// page.
			file = new System.IO.StreamWriter(strFileName, false, System.Text.Encoding.GetEncoding("sjis") );

			if ( m_LogBuffer.Length > 0 ) 
			{
				// Entries end in a bare \n; the buffer is rewritten in place to \r\n before it is
				// written out.
				m_LogBuffer.Replace("\n", "\r\n");
				file.Write(m_LogBuffer.ToString());
				file.Close();
			}
		}
		#endregion
	}
}
