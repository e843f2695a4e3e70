/*
 * Moves situation-similar area data between a folder of shapefiles and the per-city layer and
 * attribute databases, which are reached over OLE DB. Import checks the JYOU_LIN polygon files and
 * JYOU_ANN label files and deletes old rows. It then converts polygons, and after them labels,
 * into POLY16, POLY16_PT and TEXT16, collecting the elements under their JKONO in a CRuijiDefs.
 * MargeAttrData turns each JKONO into GROUP16_EL, GROUP16 and M_RUIJI rows, using link code
 * counters that the delete step seeds from table maxima. Export reads the rows whose FLGDRAW
 * equals the city code, resolves them through group elements to M_RUIJI attributes, and writes
 * both shapefiles with dBase tables.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MapShape;

namespace Data_In_Out
{
	/// <summary>
	/// 状況類似地域ﾃﾞｰﾀのｲﾝﾎﾟｰﾄ・ｴｸｽﾎﾟｰﾄ
	/// </summary>
	public class CRuiji
	{
		/// <summary>
		/// Layer number built into every table name used here (POLY16, POLY16_PT, TEXT16, GROUP16,
		/// GROUP16_EL) and into the EL key format, which is the layer, "-G" and eight digits. That
		/// key links M_RUIJI rows to groups, so changing the number retargets every query and
		/// changes the keys that SetAttibute and the JKONO-driven exports rebuild or parse.
		/// </summary>
		private const short RUIJI_LAYER = 16;

        /// <summary>
        /// Source of the base folder, database paths, connection strings, coordinate system and
        /// city extent. There is no setter, so an instance built with the parameterless constructor
        /// keeps it null and every import, delete or export method that resolves a path through it
        /// throws NullReferenceException.
        /// </summary>
        private CDataCommon m_DataCommon = null;            // データ共通情報
		private int		m_nCityCode;					// 市区町村コード
		/// <summary>
		/// Set to BasePath by the two-argument constructor, but every shapefile and DBF path that
		/// this class reads or writes is combined from ToFolder instead.
		/// </summary>
		private string	m_strFromFolder;				// インポート先のフォルダ
		private string	m_strToFolder;					// エクスポート先のフォルダ
		/// <summary>
		/// Only forwarded to the route-price and standard-site importers in ShapeImport2. Whether
		/// ImportRuiji clears the city's old data depends on FileChekc, not on this flag.
		/// </summary>
		private bool	m_bBeforeDelete;				// 削除後にｲﾝﾎﾟｰﾄ
		/// <summary>
		/// Collects one line per polygon record that ConvertRuijiPoly rejects, and ImportLog writes
		/// it out. Nothing in this class empties it, so a second import on the same instance writes
		/// the earlier lines again along with the new ones.
		/// </summary>
		private StringBuilder	m_LogBuffer;			// ログ情報

        /// <summary>
        /// Last LINKCODE used in POLY16. DeleteData loads the table maximum into it, or 0 when the
        /// table is empty. ConvertRuijiPoly adds 1 before each insert, so with a maximum of 40 the
        /// next polygons get 41, 42 and so on.
        /// </summary>
        private int m_nPolyLinkCode = 0;                    // ポリゴンのリンクコード
        /// <summary>
        /// Same counter scheme for the TEXT16 rows that ConvertRuijiText inserts.
        /// </summary>
        private int m_nTextLinkCode = 0;                    // 文字のリンクコード
        /// <summary>
        /// Same counter scheme for GROUP16. MargeAttrData advances it once per JKONO entry and also
        /// uses it as the eight-digit number in that entry's M_RUIJI EL key.
        /// </summary>
        private int m_nGroupLinkCode = 0;                   // グループのリンクコード
        /// <summary>
        /// ConvertRuijiText calls CreateGraphics on this control to measure label text, so it must
        /// be set before an import reaches the text step. ShapeImport2 also passes it on to CRosen
        /// and CHyojun.
        /// </summary>
        public Control m_wfc = null;                        // 親プロセスのコントロールハンドル
        /// <summary>
        /// Reset to zero by ShapeExport(StreamWriter) and incremented whenever an exported
        /// element's group has no single matching M_RUIJI row, so after an export it tells the
        /// caller how many elements were dropped.
        /// </summary>
        public int m_nErrorPolyCount = 0;                   // ポリゴンエラー件数
        public int m_nErrorTextCount = 0;                   // 文字エラー件数

        // --------------------------------------------
        // 各工程の進捗状況イベント
        public event ProgressEventHandler Progressing;

        // 各工程のメッセージイベント
        public event MessageEventHandler Messaging;

        // --------------------------------------------
        // 初期化子
		public CRuiji()
		{
			// Leaves m_DataCommon null, so this instance can hold properties but cannot resolve
			// any database path until the other constructor is used instead.
			m_nCityCode = 0;
			m_strFromFolder = null;
			m_strToFolder = null;

			m_LogBuffer = new StringBuilder();
		}

		/// <summary>
		/// 初期化子
		/// </summary>
		/// <param name="nCityCode"></param>
        /// <param name="dc"></param>
		public CRuiji(
			int nCityCode, 
            CDataCommon dc)
		{
			m_nCityCode = nCityCode;
            m_DataCommon = dc;
			// Dereferences dc immediately, so passing a null CDataCommon throws here, before any
			// field other than the city code is set.
			m_strFromFolder = m_DataCommon.BasePath;

			m_LogBuffer = new StringBuilder();
		}

		/// <summary>
		/// 市区町村コードプロパティ
		/// </summary>
		public int CityCode
		{
			set
			{
				m_nCityCode = value;
			}
			get
			{
				return m_nCityCode;
			}
		}

		/// <summary>
		/// インポート先フォルダプロパティ
		/// </summary>
		public string FromFolder
		{
			set
			{
				m_strFromFolder = value;
			}
			get
			{
				return m_strFromFolder;
			}
		}

		/// <summary>
		/// エクスポート先フォルダプロパティ
		/// </summary>
		public string ToFolder
		{
			set
			{
				m_strToFolder = value;
			}
			get
			{
				return m_strToFolder;
			}
		}

        /// <summary>
        /// 出力時に、指定の市区町村コードのﾃﾞｰﾀを削除するかのﾌﾗｸﾞ
        /// </summary>
		public bool BeforeDelete
		{
			set
			{
				m_bBeforeDelete = value;
			}
			get
			{
				return m_bBeforeDelete;
			}
		}

		/// <summary>
		/// 状況類似地域ﾃﾞｰﾀをｲﾝﾎﾟｰﾄする
		/// </summary>
		/// <returns></returns>
		public int ShapeImport()
		{
			// Import entry for one city. It announces the start, requires all six JYOU_LIN and
			// JYOU_ANN files through CheckFile, and then delegates to ImportRuiji. It returns
			// ImportRuiji's count, or -1 when a file is missing. A -1 from ImportRuiji is passed
			// through after the closing message has been sent.
			MessageEventArgs ev = null;

			int nRecord = 0;

			// --------------------------------------
			if(Messaging != null)
			{
				// The event-args object is created only when a handler is attached, and each later
				// use sits under the same null check, so ev is not touched when nobody listens.
				ev = new MessageEventArgs();
				ev.Lebel = 1;	
				ev.MessageString = "状況類似地域データ読み込み処理中．．．";
				Messaging(this, ev);
			}

			//-------------------------------------
			// 出力ファイルの存在チェック
			if(!CheckFile())
			{
				if(Messaging != null)
				{
					// CheckFile has already sent one level-99 message for each missing file; this
					// adds the overall failure message before returning -1.
					ev.Lebel = 88;	
					ev.Step = 2;
					ev.MessageString = "状況類似地域データ読み込み失敗！";
					Messaging(this, ev);
				}

				return -1;
			}

			// --------------------------------------
			//ｲﾝﾎﾟｰﾄ
			nRecord = ImportRuiji();
			// Sent whether ImportRuiji succeeded or returned -1, so listeners must judge the
			// outcome from the return value, not from this message.
			if(Messaging != null)
			{
				ev.Lebel = 1;	
				ev.MessageString = "状況類似地域データ読み込み処理終了";
				Messaging(this, ev);
			}
			return nRecord;
		}


		/// <summary>
		/// 状況類似地域を読み込むｻﾌﾞﾙｰﾁﾝ
		/// </summary>
		/// <returns></returns>
		private int ImportRuiji()
		{
			// Runs the single-city import in a fixed order: validate the columns of JYOU_LIN.DBF,
			// delete the city's old data, convert polygons, convert labels, then build groups and
			// attributes. Polygons must come before labels because ConvertRuijiText only attaches
			// a label to a JKONO entry that the polygon pass created.
			MessageEventArgs	ev = null;

			string strPath		= null;
			string strError		= null;		// ｴﾗｰﾒｯｾｰｼﾞ

			// The initial value is not used; the flag is overwritten with FileChekc's result
			// before it is read.
			bool bFlagDelete	= true;		// 以前の状況類似削除ﾌﾗｸﾞ

			int nRecord = 0;				// 処理件数
            // クラス宣言
            dBaseCtrl.CdBase cd = null;         // ＤＢ操作クラス
            CRuijiDefs ruijiDefs = null;        // 状況類似定義コレクションクラス

			//----------------------
			// 文字ﾌｨｰﾙﾄﾞ数ﾁｪｯｸ
			DataTable dbTable = null;

			//_jyou_linﾌｧｲﾙを検索する
			strPath = System.IO.Path.Combine(ToFolder, "JYOU_LIN.DBF");
			// Checked separately from the six-file check because CheckDB needs this table opened
			// through dBaseCtrl, and the check has to pass before anything is deleted.
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 88;	
					ev.Step = 9;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				return -1;
			}

			cd = new dBaseCtrl.CdBase();	

			try
			{
				// A read failure shows a modal message box instead of raising a Messaging event
				// and ends the import with -1. Nothing has been deleted at this point.
				dbTable = cd.OpenDatabase(strPath);
			}
			catch(Exception)
			{
				strError = string.Format("ファイル[{0}]を開くことが出来ませんでした。", strPath);
				MessageBox.Show(strError, "Data_In_Out");
				return -1;
			} 

            // Column validation comes before deletion, so a malformed DBF leaves both databases
            // untouched.
            if(!CheckDB(dbTable))
            {
                dbTable.Dispose();
                return -1;
            }

			dbTable.Dispose();
			cd = null;

			if(Messaging != null)
			{
				if(ev == null) ev = new MessageEventArgs();
				ev.Lebel = 1;	
				ev.MessageString = "以前の状況類似地域データ削除中．．．";
				Messaging(this, ev);
			}

			//ｲﾝﾎﾟｰﾄ前に削除ﾌﾗｸﾞが立っていたら削除する
			bFlagDelete = FileChekc();
			if(bFlagDelete)
			{		
				// Besides removing every situation-similar row for the city and emptying M_RUIJI,
				// this seeds the three link code counters from the table maxima. If it is skipped,
				// new link codes continue from whatever the counters already hold.
				DeleteData();
			} 

			if(Messaging != null)
			{
				ev.Lebel = 1;	
				ev.MessageString = "以前の状況類似地域データ削除終了";
				Messaging(this, ev);
				ev.Lebel = 1;	
				ev.MessageString = "状況類似地域データ処理中．．．";
				Messaging(this, ev);
			}

			//------------------
			//--ﾌﾟﾛｯﾄ処理
			//---------------
            ruijiDefs = new CRuijiDefs();
			// The polygon and text counts are added together. Either step returns -1 when its
			// shapefile cannot be used, which lowers the total.
			nRecord += ConvertRuijiPoly(ruijiDefs);

			//----------------
			//--文字列処理
			//----------------
			nRecord += ConvertRuijiText(ruijiDefs);

            // 属性とｸﾞﾙｰﾌﾟのﾏｰｼﾞ
			MargeAttrData(ruijiDefs);

			ruijiDefs = null;

			if(bFlagDelete)
			{
				// After a deletion the result is raised to at least 1, so callers treat the run as
				// a success even when nothing was converted. For example, polygon -1 plus text -1
				// gives -2, which becomes 1.
				if(nRecord <= 0) nRecord = 1;
			}

			return nRecord;
		}

		/// <summary>
		/// 全体系用状況類似ﾃﾞｰﾀをｲﾝﾎﾟｰﾄする
		/// </summary>
		/// <returns></returns>
		public int ShapeImport2()
		{
			// Whole-system import. It reads every JKONO in JYOU_LIN.DBF and imports the
			// route-price and standard-site data tied to those numbers. It then deletes only the
			// groups those numbers own and runs the same polygon, label and merge steps as
			// ImportRuiji. The return value is the number of non-blank JKONO rows, not the number
			// of converted shapes.
			MessageEventArgs	ev = new MessageEventArgs();
			dBaseCtrl.CdBase	cd = new dBaseCtrl.CdBase();

			DataTable	dbDataTable;

			string strFile;
			
			// 状況類似分割出力用
			CRuijiDefs ruijiDefs = null;
			ArrayList arRuiji = null;
			string strJKONO = null;
			CRosen rosen = null;
			CHyojun hyojun = null;

            int nRecord = 0;

            // --------------------------------------
            if(Messaging != null)
            {
                ev = new MessageEventArgs();
                ev.Lebel = 1;
                ev.MessageString = "状況類似地域データ読み込み処理中．．．";
                Messaging(this, ev);
            }

            //-------------------------------------
            // 出力ファイルの存在チェック
            if (!FileChekc())
            {
                if (Messaging != null)
                {
                    ev.Lebel = 77;
                    ev.MessageString = "状況類似地域データ読み込み失敗！";
                    Messaging(this, ev);
                }

                return -1;
            }

            // ダイアログボックスで選択された市区町村の属性を取得します。
            strFile = System.IO.Path.Combine(ToFolder, "JYOU_LIN.DBF");
            // Not wrapped in a try block, so a DBF that cannot be opened ends the import with an
            // exception rather than a return code.
            dbDataTable = cd.OpenDatabase(strFile);

            arRuiji = new ArrayList();
            foreach (DataRow dr in dbDataTable.Rows)
            {
                // Every catch rethrows, so any failure to read or cast the cell stops the whole
                // import. A DBNull cell fails the string cast and lands in the last catch.
                try //※※　※ｻｲｽﾞ違いﾁｪｯｸ
                {
                    strJKONO = (string)dr["JKONO"];
                }
                catch (System.ArgumentNullException e)
                {
                    throw e;
                }
                catch (System.ArgumentException e)
                {
                    throw e;
                }
                catch (System.Exception e)
                {
                    throw e;
                }

                // 「JKONO」が取得できなかった(Null)時は無効とする。
                CTool.NullCheck(strJKONO);
                // The trimmed value decides inclusion: blank JKONOs are neither counted nor passed
                // to the route-price and standard-site imports.
                strJKONO = CTool.NullCheck(strJKONO);
                strJKONO = strJKONO.Trim();
                if (strJKONO == null || strJKONO.Length == 0)
                {
                    continue;
                }

                // Duplicates are kept. A JKONO that appears on three rows is added three times and
                // counted three times in nRecord.
                arRuiji.Add(strJKONO);
            }

            // When no JKONO was found, the route-price and standard-site imports are skipped, but
            // the deletion and conversion below still run.
            if (arRuiji.Count > 0)
            {
                nRecord = arRuiji.Count;

                if (Messaging != null)
                {
                    if (ev == null)
                    {
                        ev = new MessageEventArgs();
                    }
                    ev.Lebel = 2;
                    ev.MessageString = string.Format("路線価データ読み込み中．．．");
                    Messaging(this, ev);
                }

                // 路線価の読み込み
                rosen = new CRosen(CityCode, m_DataCommon);
                // The route-price importer shares this instance's city, data source, output folder
                // and control handle.
                rosen.ToFolder = ToFolder;
                rosen.m_wfc = m_wfc;
                // BeforeDelete reaches the other importers only here, and the same JKONO list
                // limits their work.
                rosen.ShapeImportRuijiInRosen(arRuiji, BeforeDelete);

                if (Messaging != null)
                {
                    ev.Lebel = 2;
                    ev.MessageString = string.Format("路線価データ読み込み終了");
                    Messaging(this, ev);
                }

                if (Messaging != null)
                {
                    if (ev == null)
                    {
                        ev = new MessageEventArgs();
                    }
                    ev.Lebel = 2;
                    ev.MessageString = string.Format("標準宅地データ読み込み中．．．");
                    Messaging(this, ev);
                }

                // 標準地の読み込み
                hyojun = new CHyojun(CityCode, m_DataCommon);
                // The standard-site import runs after the route prices and uses the same JKONO
                // list and delete flag.
                hyojun.ToFolder = ToFolder;
                hyojun.m_wfc = m_wfc;
                hyojun.ShapeImportRuijiInHyojun(arRuiji, BeforeDelete);

                if (Messaging != null)
                {
                    ev.Lebel = 2;
                    ev.MessageString = string.Format("標準宅地データ読み込み終了");
                    Messaging(this, ev);
                }

            }

			// Removes only the M_RUIJI rows and layer rows that belong to the JKONOs in this DBF,
			// then reseeds the link code counters. It must run before ConvertRuijiPoly so that new
			// link codes start above whatever remains.
			DeleteData(dbDataTable);

			dbDataTable.Dispose();

			// 状況類似及び状況類似補助のデータ読み込み
			ruijiDefs = new CRuijiDefs();
			// The counts returned by the conversions are ignored, so nRecord keeps the JKONO
			// count.
			ConvertRuijiPoly(ruijiDefs);
			ConvertRuijiText(ruijiDefs);

			MargeAttrData(ruijiDefs);

			ruijiDefs = null;

            if (Messaging != null)
            {
                ev.Lebel = 1;
                ev.MessageString = "状況類似地域データ読み込み処理終了";
                Messaging(this, ev);
            }

            return nRecord;
		}

		/// <summary>
		/// 状況類似地域ﾃﾞｰﾀを削除するｻﾌﾞﾙｰﾁﾝ
		/// </summary>
		/// <returns></returns>
		private int DeleteData()
		{
			// Removes all of this city's situation-similar data. Rows are found by FLGDRAW equal
			// to the city code. The first UPDATEs copy that mark onto group elements and groups
			// through joins while the polygon and text rows still exist. Points, polygons, labels,
			// elements and groups are then deleted, the three link code counters are reseeded, and
			// M_RUIJI is emptied.
			ProgressEventArgs evProgress = null;

			int i = 0;

			//※※　ﾃﾞｰﾀﾍﾞｰｽのｺﾈｸﾄ
			string strCityCode	= null;
			string strLayerPath	= null;
			string strLayerStr	= null;
			string strAttPath	= null;
			string strAttStr	= null;
			string strSql		= null;

			OleDbConnection	Connection = null;
			OleDbCommand	Command = null;

			//ﾃﾞｰﾀﾍﾞｰｽ接続ｽﾄﾘﾝｸﾞを作成
			strCityCode = string.Format("{0:00000}", m_nCityCode);

			strLayerPath	= m_DataCommon.GetLayerPath(m_nCityCode);
			strLayerStr		= m_DataCommon.GetConnectStr(strLayerPath);

			strAttPath = m_DataCommon.GetAttPath(m_nCityCode);
			strAttStr = m_DataCommon.GetConnectStr(strAttPath);

			//ﾃﾞｰﾀﾍﾞｰｽｵﾌﾞｼﾞｪｸﾄ
			try
			{
				//ﾃﾞｰﾀﾍﾞｰｽへの接続
				Connection = new OleDbConnection(strLayerStr);
				// An open failure propagates to the caller; no connection is left open at that
				// point.
				Connection.Open();
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				evProgress = new ProgressEventArgs();
				// Twelve matches the steps reported below: eight UPDATE or DELETE statements,
				// three MAX queries and the M_RUIJI delete.
				evProgress.RecordCount = 12; // ﾃｽﾄ用
				evProgress.Record = 0;
			}

			// 状況類似ﾎﾟﾘｺﾞﾝの削除
			Command = Connection.CreateCommand();

			// Marks every type-2 group element whose polygon belongs to this city by writing the
			// city code into the element's FLGDRAW. Arguments {5} and {7} are the city code, {9}
			// is the type, and the rest repeat the layer number.
			strSql = string.Format("UPDATE " + 
				"POLY{0} INNER JOIN GROUP{1}_EL ON POLY{2}.LINKCODE = GROUP{3}_EL.CODE " + 
				"SET GROUP{4}_EL.FLGDRAW = {5} " + 
				"WHERE (((POLY{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));", 
				RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
				RUIJI_LAYER, m_nCityCode, RUIJI_LAYER, m_nCityCode, RUIJI_LAYER, 2);

			Command.CommandText = strSql;
			Command.CommandType = CommandType.Text;

			try
			{
				Command.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// 状況類似ｸﾞﾙｰﾌﾟﾃﾞｰﾀの原子表ﾌﾗｸﾞ更新
			strSql = string.Format("UPDATE " +
				"GROUP{0}_EL INNER JOIN GROUP{1} ON GROUP{2}_EL.LINKCODE = GROUP{3}.LINKCODE " + 
				"SET GROUP{4}.FLGDRAW = {5} " + 
				"WHERE (((GROUP{6}_EL.FLGDRAW)={7}));", 
				RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
				m_nCityCode, RUIJI_LAYER, m_nCityCode);
		
			// Copies the mark from elements to their groups by LINKCODE. This needs the element
			// flags from the previous statement, so the two statements must keep this order.
			Command.CommandText = strSql;
			Command.CommandType = CommandType.Text;

			try
			{
				Command.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// 状況類似ﾎﾟﾘｺﾞﾝﾎﾟｲﾝﾄﾃﾞｰﾀの削除
			strSql = string.Format("DELETE " + 
				"POLY{0}_PT.*, POLY{1}.FLGDRAW " + 
				"FROM POLY{2}_PT INNER JOIN POLY{3} ON POLY{4}_PT.CODE = POLY{5}.LINKCODE " + 
				"WHERE (((POLY{6}.FLGDRAW)={7}));", 
				RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
				RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, m_nCityCode);

			// Point rows are found through the polygon table's FLGDRAW, so they have to be deleted
			// before the polygons themselves.
			Command.CommandText = strSql;
			Command.CommandType = CommandType.Text;

			try
			{
				Command.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// 状況類似ポリゴンテーブルの原図表フラグ
			strSql = string.Format("DELETE " + 
				"POLY{0}.FLGDRAW " + 
				"FROM POLY{1} " + 
				"WHERE (((POLY{2}.FLGDRAW)={3}));", 
				RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, m_nCityCode);

			// In Access SQL the column named after DELETE only identifies the table, so the whole
			// polygon rows of this city are removed.
			Command.CommandText = strSql;
			Command.CommandType = CommandType.Text;

			try
			{
				Command.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// 状況類似文字ｸﾞﾙｰﾌﾟﾃﾞｰﾀの原子表ﾌﾗｸﾞ更新
			strSql = string.Format("UPDATE " + 
				"TEXT{0} INNER JOIN GROUP{1}_EL ON TEXT{2}.LINKCODE = GROUP{3}_EL.CODE " + 
				"SET GROUP{4}_EL.FLGDRAW = {5} " + 
				"WHERE (((TEXT{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = 5));", 
				RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
				m_nCityCode, RUIJI_LAYER, m_nCityCode, RUIJI_LAYER);

			// Marks the type-5 elements of this city's labels in the same way. This has to happen
			// before the TEXT16 rows are removed, because the join needs them.
			Command.CommandText = strSql;
			Command.CommandType = CommandType.Text;

			try
			{
				Command.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// 状況類似文字テーブルの原子表ﾌﾗｸﾞ
			strSql = string.Format("DELETE " + 
				"TEXT{0}.FLGDRAW " + 
				"FROM TEXT{1} " + 
				"WHERE (((TEXT{2}.FLGDRAW)={3}));", 
				RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, m_nCityCode);

			// Deletes the city's label rows. As above, whole rows are removed.
			Command.CommandText = strSql;
			Command.CommandType = CommandType.Text;

			try
			{
				Command.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// 状況類似ｸﾞﾙｰﾌﾟ要素の削除
			strSql = string.Format("DELETE " + 
				"GROUP{0}_EL.FLGDRAW " + 
				"FROM GROUP{1}_EL " + 
				"WHERE (((GROUP{2}_EL.FLGDRAW)={3}));", 
				RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, m_nCityCode);

			// Removes every element marked by the polygon and text UPDATEs above.
			Command.CommandText = strSql;
			Command.CommandType = CommandType.Text;

			try
			{
				Command.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// 状況類似ｸﾞﾙｰﾌﾟテーブルの原図表フラグ更新
			strSql = string.Format("DELETE " + 
				"GROUP{0}.FLGDRAW " + 
				"FROM GROUP{1} " + 
				"WHERE (((GROUP{2}.FLGDRAW)={3}));", 
				RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, m_nCityCode);

			// Removes the groups that the second UPDATE marked through their elements.
			Command.CommandText = strSql;
			Command.CommandType = CommandType.Text;

			try
			{
				Command.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// ポリゴンのリンクコードの最大値
			strSql = string.Format("SELECT Max(POLY{0}.LINKCODE)  AS CODE FROM POLY{1};", 
				RUIJI_LAYER, RUIJI_LAYER);

			try
			{
				Command.CommandText = strSql;
				Command.CommandType = CommandType.Text;
				// MAX over an empty table returns DBNull, and the int cast then throws
				// InvalidCastException. The handler below restarts numbering at 0, so the first
				// polygon inserted afterwards gets LINKCODE 1.
				m_nPolyLinkCode = (int)Command.ExecuteScalar();
			}
			catch(OleDbException e)
			{
				throw e;
			}
			catch(InvalidCastException e)
			{
				e = null;
				m_nPolyLinkCode = 0;
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// 文字のﾘﾝｸｺｰﾄﾞ最大値
			strSql = string.Format("SELECT Max(TEXT{0}.LINKCODE)  AS CODE FROM TEXT{1};", 
				RUIJI_LAYER, RUIJI_LAYER);

			try
			{
				Command.CommandText = strSql;
				Command.CommandType = CommandType.Text;
				// Same DBNull-to-0 fallback, for the TEXT16 counter.
				m_nTextLinkCode = (int)Command.ExecuteScalar();
			}
			catch(OleDbException e)
			{
				throw e;
			}
			catch(InvalidCastException e)
			{
				e = null;
				m_nTextLinkCode = 0;
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// ｸﾞﾙｰﾌﾟのﾘﾝｸｺｰﾄﾞ最大値
			strSql = string.Format("SELECT Max(GROUP{0}.LINKCODE)  AS CODE FROM GROUP{1};", 
				RUIJI_LAYER, RUIJI_LAYER);

			try
			{
				Command.CommandText = strSql;
				Command.CommandType = CommandType.Text;
				// Same fallback for GROUP16. The maxima are taken after the deletes, so they
				// reflect only the rows that survived them.
				m_nGroupLinkCode = (int)Command.ExecuteScalar();
			}
			catch(OleDbException e)
			{
				throw e;
			}
			catch(InvalidCastException e)
			{
				e = null;
				m_nGroupLinkCode = 0;
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			//ﾃﾞｰﾀﾍﾞｰｽの切断
			Command.Dispose();
			Connection.Close();
			Connection.Dispose();

			//--------------------------
			// 属性ﾃﾞｰﾀﾍﾞｰｽとのｺﾈｸﾄ
			try
			{
				//ﾃﾞｰﾀﾍﾞｰｽへの接続
				Connection = new OleDbConnection(strAttStr);
				// A second connection is needed because M_RUIJI lives in the attribute database,
				// not in the layer database.
				Connection.Open();
			}
			catch(Exception e)
			{
				throw e;
			}

			Command = Connection.CreateCommand();

			// There is no WHERE clause, so every M_RUIJI row in this city's attribute database is
			// removed.
			strSql = string.Format("DELETE " + 
				"FROM M_RUIJI;"); 

			Command.CommandText = strSql;
			Command.CommandType = CommandType.Text;

			try
			{
				Command.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			Command.Dispose();
			Connection.Close();
			Connection.Dispose();
			return 0;
		}		


		/// <summary>
		/// Selective delete for ShapeImport2, done in two passes. The first pass, on the attribute
		/// database, looks up each non-blank JKONO in M_RUIJI, takes a group link code, deletes the
		/// M_RUIJI rows whose EL is built from that code and remembers the code. The second pass,
		/// on the layer database, deletes the points, polygons, labels, elements and group for each
		/// remembered code, then reseeds the three link code counters.
		/// </summary>
		private int DeleteData(
			DataTable	dt)
		{
			//※※　ﾃﾞｰﾀﾍﾞｰｽのｺﾈｸﾄ
			string strCityCode	= null;
			string strLayerPath	= null;
			string strLayerStr	= null;
			string strAttPath	= null;
			string strAttStr	= null;
			string strSql		= null;

			string strJkoNo;
			int nRuijiCount;

			int i = 0;

			ArrayList alRuihanLinkCode = null;

			OleDbConnection	Connection = null;
			OleDbCommand	Command = null;

			ProgressEventArgs evProgress = null;

			//ﾃﾞｰﾀﾍﾞｰｽ接続ｽﾄﾘﾝｸﾞを作成
			strCityCode = string.Format("{0:00000}", m_nCityCode);

			strLayerPath	= m_DataCommon.GetLayerPath(m_nCityCode);
			strLayerStr		= m_DataCommon.GetConnectStr(strLayerPath);

			strAttPath		= m_DataCommon.GetAttPath(m_nCityCode);
			strAttStr		= m_DataCommon.GetConnectStr(strAttPath);

			//ﾃﾞｰﾀﾍﾞｰｽｵﾌﾞｼﾞｪｸﾄ
			try
			{
				//ﾃﾞｰﾀﾍﾞｰｽへの接続
				Connection = new OleDbConnection(strAttStr);
				Connection.Open();
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				evProgress = new ProgressEventArgs();
				// Five progress steps: the M_RUIJI pass, the layer pass and the three MAX queries.
				evProgress.RecordCount = 5; // ﾃｽﾄ用
				evProgress.Record = 0;
			}

			//属性からある値を削除する。
			Command = Connection.CreateCommand();

			alRuihanLinkCode = new ArrayList();

            #region "原子表状況類似データの削除"
            for (int j = 0; j < dt.Rows.Count; j++)
			{	
				// 「JKONO」が取得できなかった(Null)時は無効とする。
				try //※※　※ｻｲｽﾞ違いﾁｪｯｸ
				{
					// Rethrows in the same way as ShapeImport2, so a JKONO cell that cannot be
					// read as a string stops the deletion.
					strJkoNo = (string)dt.Rows[j]["JKONO"];
				}
				catch (System.ArgumentNullException e)
				{
					throw e;
				}
				catch (System.ArgumentException e)
				{
					throw e;
				}
				catch (System.Exception e)
				{
					throw e;
				}

		
				CTool.NullCheck(strJkoNo);
				// Blank JKONOs are skipped, so those rows delete nothing.
				strJkoNo = CTool.NullCheck(strJkoNo);
				strJkoNo = strJkoNo.Trim();
				if(strJkoNo == null || strJkoNo.Length == 0)
				{
					continue;
				}

				// 該当する原子表状況類似の件数を求める
				strSql = "SELECT COUNT(LINKCODE) " + 
					"FROM M_RUIJI " + 
					"WHERE (JkoNo=?);";
				
				try
				{
					Command.CommandText = strSql;
					Command.Parameters.Clear();
					// OLE DB binds ? placeholders by position, so the parameter name is not
					// matched against the SQL. The list is cleared first because the same command
					// object is reused for every row.
					Command.Parameters.AddWithValue("@JkoNo", strJkoNo);
					nRuijiCount = (int)Command.ExecuteScalar();
				}
				catch(Exception e)
				{
					throw e;
				}

				// No M_RUIJI row for this JKONO means there is no group to remove.
				if(nRuijiCount == 0)	// 原子表の状況類似データがない場合
				{
					continue;
				}

				// 該当する原子表状況類似のリンクコードを求める
				strSql = "SELECT LINKCODE " + 
					"FROM M_RUIJI " + 
					"WHERE (JkoNo=?);";
				
				try
				{
					Command.CommandText = strSql;
					Command.Parameters.Clear();
					Command.Parameters.AddWithValue("@JkoNo", strJkoNo);
					// The variable now holds a LINKCODE rather than a count. ExecuteScalar returns
					// the first column of the first row, so when several rows match, only one link
					// code is used.
					nRuijiCount = (int)Command.ExecuteScalar();
				}
				catch(Exception e)
				{
					throw e;
				}

				if(nRuijiCount > 0)
				{
					// EL keys are the layer, "-G" and eight digits: link code 42 gives
					// '16-G00000042', the same format that MargeAttrData writes.
					strSql = string.Format("DELETE * FROM M_RUIJI WHERE (EL='{0}-G{1:00000000}');",
						RUIJI_LAYER, nRuijiCount);
				
					try
					{
						Command.CommandText = strSql;
						Command.Parameters.Clear();
						Command.ExecuteNonQuery();
					}
					catch(Exception e)
					{
						throw e;
					}

					// Kept as a string because it is spliced directly into the layer-database SQL
					// below.
					alRuihanLinkCode.Add(nRuijiCount.ToString());
				}
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// The attribute connection is closed before the layer database is opened, so only one
			// connection is open at a time in this method.
			Command.Dispose();
			Connection.Close();
			Connection.Dispose();
			#endregion

			// ﾃﾞｰﾀﾍﾞｰｽへの接続
			try
			{
				Connection = new OleDbConnection(strLayerStr);
				Connection.Open();
			}
			catch(Exception e)
			{
				throw e;
			}

			// ﾎﾟﾘｺﾞﾝのﾌﾗｸﾞをｵﾌ
			Command = Connection.CreateCommand();

			#region "属性ﾃﾞｰﾀから状況類似のﾌﾗｸﾞを消去"
			// Each remembered group link code removes everything in that group. Points, polygons
			// and labels are found by joining through GROUP16_EL, so the element rows must be
			// deleted after them.
			foreach(string strRuihanCode in alRuihanLinkCode)
			{
				// ポリゴンポイントの削除（ﾎﾟﾘｺﾞﾝのﾌﾗｸﾞをｵﾌ）
				strSql = string.Format("DELETE POLY{0}_PT.* FROM POLY{0}_PT INNER JOIN GROUP{0}_EL " + 
					"ON POLY{0}_PT.CODE = GROUP{0}_EL.CODE " + 
					"WHERE (((GROUP{0}_EL.TYPE)=2) AND ((GROUP{0}_EL.LINKCODE)={1}));",
					RUIJI_LAYER, strRuihanCode);

				// Type-2 elements carry polygon link codes. POLY16_PT.CODE matches the element
				// CODE because each point row carries its polygon's LINKCODE.
				try
				{
					Command.CommandText = strSql;
					Command.ExecuteNonQuery();
				}
				catch(Exception e)
				{
					throw e;
				}

				// ポリゴンの削除（ﾎﾟﾘｺﾞﾝのﾌﾗｸﾞをｵﾌ）
				strSql = string.Format("DELETE POLY{0}.* FROM POLY{0} INNER JOIN GROUP{0}_EL " + 
					"ON POLY{0}.LINKCODE = GROUP{0}_EL.CODE " + 
					"WHERE (GROUP{0}_EL.TYPE=2) AND (GROUP{0}_EL.LINKCODE={1});",
					RUIJI_LAYER, strRuihanCode);

				// The group's polygon rows, found by the same join. Their point rows are already
				// gone.
				try
				{
					Command.CommandText = strSql;
					Command.ExecuteNonQuery();
				}
				catch(Exception e)
				{
					throw e;
				}

				// 状況類似文字の削除
				strSql = string.Format("DELETE TEXT{0}.* FROM TEXT{0} INNER JOIN GROUP{0}_EL " + 
					"ON TEXT{0}.LINKCODE = GROUP{0}_EL.CODE " + 
					"WHERE (GROUP{0}_EL.TYPE=5) AND (GROUP{0}_EL.LINKCODE={1});",
					RUIJI_LAYER, strRuihanCode);

				// The label rows come from the type-5 elements of the same group.
				try
				{
					Command.CommandText = strSql;
					Command.ExecuteNonQuery();
				}
				catch(Exception e)
				{
					throw e;
				}

				// ｸﾞﾙｰﾌﾟ要素
				strSql = string.Format("DELETE * FROM GROUP{0}_EL " + 
					"WHERE (GROUP{0}_EL.LINKCODE={1});",
					RUIJI_LAYER, strRuihanCode);

				// Element rows are deleted only after every join that needed them has run.
				try
				{
					Command.CommandText = strSql;
					Command.ExecuteNonQuery();
				}
				catch(Exception e)
				{
					throw e;
				}

				// ｸﾞﾙｰﾌﾟ
				strSql = string.Format("DELETE * FROM GROUP{0} " + 
					"WHERE (GROUP{0}.LINKCODE={1});",
					RUIJI_LAYER, strRuihanCode);

				// Finally the group row itself is removed.
				try
				{
					Command.CommandText = strSql;
					Command.ExecuteNonQuery();
				}
				catch(Exception e)
				{
					throw e;
				}
			}
			#endregion

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			#region "最大ﾘﾝｸｺｰﾄﾞを取得して変数にｾｯﾄ"
			// ポリゴンのリンクコードの最大値
			strSql = string.Format("SELECT Max(POLY{0}.LINKCODE)  AS CODE " + 
				"FROM POLY{0};", RUIJI_LAYER);

			// The counters are reseeded after the deletes, with the same DBNull-to-0 fallback used
			// in the other DeleteData.
			try
			{
				Command.CommandText = strSql;
				Command.CommandType = CommandType.Text;
				m_nPolyLinkCode = (int)Command.ExecuteScalar();
			}
			catch(OleDbException e)
			{
				throw e;
			}
			catch(InvalidCastException e)
			{
				e = null;
				m_nPolyLinkCode = 0;
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// 文字のﾘﾝｸｺｰﾄﾞ最大値
			strSql = string.Format("SELECT Max(TEXT{0}.LINKCODE)  AS CODE " + 
				"FROM TEXT{0};", RUIJI_LAYER);

			try
			{
				Command.CommandText = strSql;
				Command.CommandType = CommandType.Text;
				m_nTextLinkCode = (int)Command.ExecuteScalar();
			}
			catch(OleDbException e)
			{
				throw e;
			}
			catch(InvalidCastException e)
			{
				e = null;
				m_nTextLinkCode = 0;
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			// ｸﾞﾙｰﾌﾟのﾘﾝｸｺｰﾄﾞ最大値
			strSql = string.Format("SELECT Max(GROUP{0}.LINKCODE)  AS CODE " +
				"FROM GROUP{0};", RUIJI_LAYER);

			try
			{
				Command.CommandText = strSql;
				Command.CommandType = CommandType.Text;
				m_nGroupLinkCode = (int)Command.ExecuteScalar();
			}
			catch(OleDbException e)
			{
				throw e;
			}
			catch(InvalidCastException e)
			{
				e = null;
				m_nGroupLinkCode = 0;
			}
			catch(Exception e)
			{
				throw e;
			}

			if(Progressing != null)
			{
				i++;
				evProgress.Record = i;
				Progressing(this, evProgress);
			}

			//ﾃﾞｰﾀﾍﾞｰｽの切断
			Command.Dispose();
			Connection.Close();
			Connection.Dispose();
			#endregion

			return 0;
		}

        /// <summary>
        /// 読み込みﾌｧｲﾙのﾁｪｯｸ
        /// </summary>
        /// <returns></returns>
		private bool FileChekc()
		{
			// Checks all six files so that every missing one is reported, not just the first, and
			// returns false when any of them is absent. Its messages use level 2 or 3 without a
			// step, unlike CheckFile's level 99 with step 1.
			MessageEventArgs	ev = null;
			string				strPath	= null;
			bool				bResult = true;

			// 状況類似地域のﾃﾞｰﾀｲﾝﾎﾟｰﾄ
			strPath = System.IO.Path.Combine(ToFolder, "JYOU_LIN.SHP");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 2;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				bResult = false;
			}

			strPath = System.IO.Path.Combine(ToFolder, "JYOU_LIN.SHX");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 2;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				bResult = false;
			}

			strPath = System.IO.Path.Combine(ToFolder, "JYOU_LIN.DBF");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 3;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				bResult = false;
			}

			// 状況類似文字のﾃﾞｰﾀｲﾝﾎﾟｰﾄ
			strPath = System.IO.Path.Combine(ToFolder, "JYOU_ANN.SHP");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 3;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				bResult = false;
			}

			strPath = System.IO.Path.Combine(ToFolder, "JYOU_ANN.SHX");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 3;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);	
					Messaging(this, ev);
				}

				bResult = false;
			}

			strPath = System.IO.Path.Combine(ToFolder, "JYOU_ANN.DBF");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 3;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				bResult = false;
			}

			return bResult;
		}

		/// <summary>
		/// 読み込みﾌｧｲﾙのﾁｪｯｸ
		/// </summary>
		/// <returns></returns>
		private bool CheckFile()
		{
			// The same six-file check, used by ShapeImport. It reports each missing file through a
			// level-99, step-1 message.
			MessageEventArgs	ev = null;
			string				strPath	= null;
			bool				bResult = true;

			// 状況類似地域のﾃﾞｰﾀｲﾝﾎﾟｰﾄ
			strPath = System.IO.Path.Combine(ToFolder, "JYOU_LIN.SHP");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 99;	
					ev.Step = 1;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				bResult = false;
			}

			strPath = System.IO.Path.Combine(ToFolder, "JYOU_LIN.SHX");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 99;	
					ev.Step = 1;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				bResult = false;
			}

			strPath = System.IO.Path.Combine(ToFolder, "JYOU_LIN.DBF");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 99;
					ev.Step = 1;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				bResult = false;
			}

			// 状況類似文字のﾃﾞｰﾀｲﾝﾎﾟｰﾄ
			strPath = System.IO.Path.Combine(ToFolder, "JYOU_ANN.SHP");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 99;	
					ev.Step = 1;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				bResult = false;
			}

			strPath = System.IO.Path.Combine(ToFolder, "JYOU_ANN.SHX");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 99;	
					ev.Step = 1;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				bResult = false;
			}

			strPath = System.IO.Path.Combine(ToFolder, "JYOU_ANN.DBF");
			if(!File.Exists(strPath))
			{
				if(Messaging != null)
				{
					if(ev == null) ev = new MessageEventArgs();
					ev.Lebel = 99;
					ev.Step = 1;
					ev.MessageString = string.Format("{0}ファイルが存在しません。", strPath);
					Messaging(this, ev);
				}

				bResult = false;
			}

			return bResult;
		}

		/// <summary>
		/// 中間ﾌｧｲﾙ「JYOU_LIN.DBF」のﾌｨｰﾙﾄﾞ数のﾁｪｯｸ
		/// </summary>
		/// <param name="dt">ﾃﾞｰﾀﾃｰﾌﾞﾙ</param>
		/// <returns></returns>
		private bool CheckDB(DataTable dt)
		{
			// Requires all 17 columns that SetDBaseFields defines, matched case-insensitively and
			// each typed as string. A wrong type shows a message box and returns false. A missing
			// column returns false with no message. Extra columns are ignored.
			bool bstrType = false;
			string strError = null;

			bstrType = false;
			// Each block stops at the first column with the wanted name. The same pattern repeats
			// for every required column below.
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "EL")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// ZNAME
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "ZNAME")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// XMAX
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "XMAX")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// YMAX
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "YMAX")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// XMIN
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "XMIN")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// YMIN
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "YMIN")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// LTPｺｰﾄﾞ
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "LTP")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// LAY
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "LAY")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// ANG
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "ANG")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// POINT
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "POINT")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// JKONO
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "JKONO")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// YOUTO
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "YOUTO")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// JITEN_K
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "JITEN_K")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// JITEN_1
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "JITEN_1")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// JITEN_2
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "JITEN_2")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// JITEN_3
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "JITEN_3")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			// GAIRO_N
			bstrType = false;
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.ColumnName.ToUpper() == "GAIRO_N")
				{
					if(dc.DataType != System.Type.GetType("System.String"))
					{
						strError = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", dc.ColumnName);
						MessageBox.Show(strError, "Data_In_Out");
						return false;
					}
					bstrType = true;
					break;
				}
			}

			if(!bstrType)
			{
				return false;
			}

			return true;
		}

        /// <summary>
        /// 状況類似定義ｺﾚｸｼｮﾝからﾎﾟﾘｺﾞﾝﾃﾞｰﾀを求める
        /// </summary>
        /// <param name="ruijiDefs">状況類似定義ｺﾚｸｼｮﾝ(ﾘﾌｧﾚﾝｽ)</param>
        /// <returns></returns>
		private int ConvertRuijiPoly(
            CRuijiDefs ruijiDefs)
		{
			// Reads the JYOU_LIN polygons together with their DBF rows. For each usable record it
			// converts the vertices from plane coordinates to map coordinates and styles the
			// polygon by YOUTO. It then inserts a POLY16 row and its POLY16_PT rows and adds a
			// polygon element to the CRuijiData for the record's JKONO. It returns the number of
			// records counted, logged rejects included, or -1 if the file cannot be used.
			MessageEventArgs ev = null;
            if (Messaging != null)
            {
                ev = new MessageEventArgs();
            }

            //※※　ﾃﾞｰﾀﾍﾞｰｽのｺﾈｸﾄ
			string strCityCode	= null;
			string strLayerPath	= null;
			string strLayerStr	= null;
            string strAttPath = null;
            string strAttStr = null;
            string strFile      = null;

			OleDbConnection	Connection = null;
			OleDbCommand	Command = null;

            short sRsnKei = 0;

            CRuijiData rd = null;   // 状況類似ﾃﾞｰﾀ入りクラス
            CElement el = null;     // ELEMENTクラス

            // メッシュ内に表示される状況類似の適用範囲の色
            byte alpha = 64;        // 透過

            ActiveMap.Map.MapObject.CAMObject amObj = null;
            ActiveMap.Map.MapObject.CUPoly uPoly = null;
            ActiveMap.Map.MapObject.CIRect recTmp = null;

            string strJKONO;
            AmShape shp = new AmShape();
            ShapePolygon sptg = null;
            ShapePolygons spptgs = null;
            DPoint dp = null;
            PartsPoints pp = null;
            DataTable dbTable = null;
            string val;
            int nRecord = 0;
            // 座標変換ｸﾗｽ
            ActiveMap.Map.MapObject.CMapConvert cmc = new ActiveMap.Map.MapObject.CMapConvert();

            ProgressEventArgs evProgress = null;

			string strErrorMsg = null;

			//----------------
			//--Polygon
			//----------------
			//Shapeﾌｧｲﾙを検索する
            strFile = System.IO.Path.Combine(ToFolder, "JYOU_LIN.SHP");

			if(!File.Exists(strFile))
			{
                // Returns before any connection is opened, so nothing needs closing.
                return -1;
			}
			
			// ﾃｷｽﾄﾍﾞｰｽへのﾊﾟｽを求める。
			strCityCode = string.Format("{0:00000}", m_nCityCode);

            if (Messaging != null)
            {
                if (ev == null) ev = new MessageEventArgs();

                ev.Lebel = 3;
                ev.MessageString = string.Format("{0}ファイル読み込み中．．．", strFile);
                Messaging(this, ev);
            }

			// Coordinate system of this city; every vertex conversion below depends on it.
			sRsnKei = m_DataCommon.GetZahyokei(m_DataCommon.GetRsnConStr(), CityCode);
			
			// ﾌｧｲﾙのｵｰﾌﾟﾝ
			try
			{
                // Failures to open the shapefile or read its DBF return -1 without a message.
                shp.OpenShapeFile(strFile);
			}
			catch(Exception)
			{
				return -1;
			}

			try
			{
                dbTable = shp.ShapeDb;
			}
			catch(Exception)
			{
				return -1;
			}

            // The polygon DBF must pass the same column check as in ImportRuiji. The file must
            // also be shape type 5, the polygon type of the shapefile format.
            if(!CheckDB(dbTable))
            {
                return -1;
            }

            // ShapFileのﾌｧｲﾙがﾎﾟﾘｺﾞﾝ属性(5)でなければ
            // 処理を中止する。
            if (shp.ShapeType != 5)
            {
                return -1;
            }

            // ﾎﾟﾘｺﾞﾝﾃﾞｰﾀ
            spptgs = shp.ShapePolygones;

            // DBファイルを作る
            strLayerPath = m_DataCommon.GetLayerPath(m_nCityCode);
            strLayerStr = m_DataCommon.GetConnectStr(strLayerPath);

            strAttPath = m_DataCommon.GetAttPath(m_nCityCode);
            strAttStr = m_DataCommon.GetConnectStr(strAttPath);


#region "DBFファイルのオープン"

            //ﾃﾞｰﾀﾍﾞｰｽへの接続
            Connection = new OleDbConnection(strLayerStr);
            // Not inside a try block, so a connection failure propagates to the caller.
            Connection.Open();

            Command = Connection.CreateCommand();

            if (Progressing != null)
            {
                evProgress = new ProgressEventArgs();
                // Progress counts shapes, not DBF rows.
                evProgress.RecordCount = spptgs.PolygonsData.Count; // ﾃｽﾄ用
                evProgress.Record = 0;
            }
#endregion // DBFファイルのオープン

            int i = 0;
            
            while (i < spptgs.PolygonsData.Count)
            {
                // Pumps the UI message queue on every record so that progress can repaint. Other
                // event handlers may run in the middle of the import.
                Application.DoEvents();

                // Shapes beyond the last DBF row are counted for progress but not stored.
                if (i >= dbTable.Rows.Count)
                {
                    nRecord++;
                    if (Progressing != null)
                    {
                        evProgress.Record = nRecord;
                        Progressing(this, evProgress);
                    }

                    i++;
                    continue;
                }

                try //※※　※ｻｲｽﾞ違いﾁｪｯｸ
                {
                    // A JKONO that cannot be read as a string is logged with its 1-based record
                    // number and identifying fields, then skipped. The checks below use the same
                    // message format.
                    strJKONO = (string)dbTable.Rows[i]["JKONO"];
                }
                catch (Exception)
                {
                    strErrorMsg = string.Format(
                        "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[JKONO]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
                        i + 1, dbTable.Rows[i]["EL"], dbTable.Rows[i]["XMAX"], dbTable.Rows[i]["YMAX"], dbTable.Rows[i]["XMIN"], dbTable.Rows[i]["YMIN"], dbTable.Rows[i]["LTP"], dbTable.Rows[i]["LAY"]);
                    m_LogBuffer.Append(strErrorMsg);
                    nRecord++;
                    if (Progressing != null)
                    {
                        evProgress.Record = nRecord;
                        Progressing(this, evProgress);
                    }
                    i++;
                    continue;
                }

                // 「JKONO」が取得できなかった(Null)時は無効とする。
                strJKONO = CTool.NullCheck(strJKONO);
                strJKONO = strJKONO.Trim();
                // A blank JKONO gets the same log line and is skipped.
                if (strJKONO == null || strJKONO == "")
                {
                    strErrorMsg = string.Format(
                        "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[JKONO]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
                        i + 1, dbTable.Rows[i]["EL"], dbTable.Rows[i]["XMAX"], dbTable.Rows[i]["YMAX"], dbTable.Rows[i]["XMIN"], dbTable.Rows[i]["YMIN"], dbTable.Rows[i]["LTP"], dbTable.Rows[i]["LAY"]);
                    m_LogBuffer.Append(strErrorMsg);
                    nRecord++;
                    if (Progressing != null)
                    {
                        evProgress.Record = nRecord;
                        Progressing(this, evProgress);
                    }
                    i++;
                    continue;
                }

                sptg = (ShapePolygon)spptgs.PolygonsData[i];
                // Null shapes (type 0) are skipped without a log line or a progress step, so
                // nRecord can end below the shape count.
                if (sptg.ShapeType == 0)
                {
                    i++;
                    continue;
                }
                // Records that share a JKONO reuse one entry, so every polygon with that number
                // becomes an element of the same future group.
                rd = (CRuijiData)ruijiDefs[strJKONO];
                if (rd == null)
                {
                    rd = new CRuijiData();
                }

                // 用途区域
                try //※※　※ｻｲｽﾞ違いﾁｪｯｸ
                {
                    val = (string)dbTable.Rows[i]["YOUTO"];
                }
                catch (Exception)
                {
                    strErrorMsg = string.Format(
                        "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[YOUTO]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
                        i + 1, dbTable.Rows[i]["EL"], dbTable.Rows[i]["XMAX"], dbTable.Rows[i]["YMAX"], dbTable.Rows[i]["XMIN"], dbTable.Rows[i]["YMIN"], dbTable.Rows[i]["LTP"], dbTable.Rows[i]["LAY"]);
                    m_LogBuffer.Append(strErrorMsg);
                    nRecord++;
                    if (Progressing != null)
                    {
                        evProgress.Record = nRecord;
                        Progressing(this, evProgress);
                    }
                    i++;
                    continue;
                }

                val = CTool.NullCheck(val);
                val = val.Trim();
                if (val == null || val.Length == 0)
                {
                    strErrorMsg = string.Format(
                        "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[YOUTO]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
                        i + 1, dbTable.Rows[i]["EL"], dbTable.Rows[i]["XMAX"], dbTable.Rows[i]["YMAX"], dbTable.Rows[i]["XMIN"], dbTable.Rows[i]["YMIN"], dbTable.Rows[i]["LTP"], dbTable.Rows[i]["LAY"]);
                    m_LogBuffer.Append(strErrorMsg);
                    nRecord++;
                    if (Progressing != null)
                    {
                        evProgress.Record = nRecord;
                        Progressing(this, evProgress);
                    }
                    i++;
                    continue;
                }

                // A YOUTO that is not an integer throws FormatException here; only read errors and
                // blank values are logged.
                int i_youto = Convert.ToInt32(val);

                // 属性件数（部品数分の処理）
                int nParts = sptg.Parts.Count;
                // The first part is the outer boundary and creates the polygon. Every later part
                // is appended after a (-1, -1) separator vertex. An outer ring of 5 points plus
                // one hole of 4 gives 5 + 1 + 4 = 10 vertices, and that total, separators
                // included, is written into the POLY16 row that GetPoints later reads back.
                for (int nPartsCount = 0; nPartsCount < nParts; nPartsCount++)
                {
                    ArrayList alData = sptg.Parts;
                    pp = (PartsPoints)alData[nPartsCount];

                    // ｱｸﾃｨﾌﾞﾏｯﾌﾟ形の格納(外周線)
                    if (nPartsCount == 0)
                    {
                        amObj = new ActiveMap.Map.MapObject.CAMObject();// Data for AM
                        uPoly = new ActiveMap.Map.MapObject.CUPoly();

                        for (int nCount = 0; nCount < pp.PartsData.Count; nCount++)
                        {
                            dp = (DPoint)pp.PartsData[nCount];

                            // 変数初期化
                            int nRsnPointXUR = 0;
                            int nRsnPointYUR = 0;

                            int nPointX = 0;
                            int nPointY = 0;

                            // Each vertex goes from plane coordinates in system sRsnKei to
                            // intermediate XY, then through ReConvertMap into map coordinates. The
                            // export reverses this with ConvertMap and XYtoHEIMEN.
                            ActiveMap.Map.MapObject.CMapCalc.HEIMENtoXY(
                                dp.X, dp.Y, sRsnKei, ref nRsnPointXUR, ref nRsnPointYUR);

                            cmc.ReConvertMap(nRsnPointXUR, nRsnPointYUR, ref nPointX, ref nPointY);

                            uPoly.Vertices.Add(nPointX, nPointY);
                        }
                    }
                    // ｱｸﾃｨﾌﾞﾏｯﾌﾟ形の格納(外周線)以外
                    else
                    {
                        // Separator that marks the start of an inner ring; GetPoints closes the
                        // current ring when it reads (-1, -1).
                        uPoly.Vertices.Add(-1, -1);

                        for (int nCount = 0; nCount < pp.PartsData.Count; nCount++)
                        {
                            dp = (DPoint)pp.PartsData[nCount];

                            // 変数初期化
                            int nRsnPointXUR = 0;
                            int nRsnPointYUR = 0;

                            int nPointX = 0;
                            int nPointY = 0;

                            ActiveMap.Map.MapObject.CMapCalc.HEIMENtoXY(
                                dp.X, dp.Y, sRsnKei, ref nRsnPointXUR, ref nRsnPointYUR);

                            cmc.ReConvertMap(nRsnPointXUR, nRsnPointYUR, ref nPointX, ref nPointY);

                            uPoly.Vertices.Add(nPointX, nPointY);
                        }
                    }
                }

                // 用途地域に応じて色を付ける
                uPoly.LayerNo = RUIJI_LAYER;
                // The border is fixed: black, solid, width 3. Only the fill colour and style vary
                // with YOUTO.
                uPoly.BorderColor = Color.FromArgb(255, 0, 0, 0);       // 黒（枠色 指定 固定）
                uPoly.BorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.SOLID;
                uPoly.BorderWidth = 3;
                // YOUTO values without a case here keep the CUPoly default fill.
                switch (i_youto)
                {
                    case (int)YoutoType.area_lr1:        // 第一種低層住居専用地域
                        uPoly.FillColor = Color.FromArgb(255, 255, 0, 0);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Diagonal_Cross;
                        break;

                    case (int)YoutoType.area_lr2:        // 第二種低層住居専用地域
                        uPoly.FillColor = Color.FromArgb(255, 64, 128, 255);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Diagonal_Down;
                        break;

                    case (int)YoutoType.area_mr1:        // 第一種中高層住居専用地域
                        uPoly.FillColor = Color.FromArgb(255, 255, 128, 192);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Diagonal_Down;
                        break;

                    case (int)YoutoType.area_mr2:        // 第二種中高層住居専用地域
                        uPoly.FillColor = Color.FromArgb(255, 255, 128, 255);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Solid;
                        break;

                    case (int)YoutoType.area_hr1:        // 第一種住居地域
                        // These hatched fills use the translucent alpha of 64; the solid, cross
                        // and diagonal fills of the other cases are opaque.
                        uPoly.FillColor = Color.FromArgb(alpha, 255, 128, 0);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Hatch_05;
                        break;

                    case (int)YoutoType.area_hr2:        // 第二種住居地域
                        uPoly.FillColor = Color.FromArgb(alpha, 127, 127, 0);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Hatch_05;
                        break;

                    case (int)YoutoType.area_h:          // 準住居地域
                        uPoly.FillColor = Color.FromArgb(alpha, 247, 247, 0);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Hatch_05;
                        break;

                    case (int)YoutoType.area_c:          // 近隣商業地域
                        uPoly.FillColor = Color.FromArgb(alpha, 0, 255, 255);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Hatch_05;
                        break;

                    case (int)YoutoType.area_ba:         // 商業地域
                        uPoly.FillColor = Color.FromArgb(255, 0, 255, 255);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Cross;
                        break;

                    case (int)YoutoType.area_i1:
                        uPoly.FillColor = Color.FromArgb(alpha, 0, 128, 255);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Hatch_05;
                        break;

                    case (int)YoutoType.area_i2:
                        uPoly.FillColor = Color.FromArgb(alpha, 188, 41, 214);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Hatch_05;
                        break;

                    case (int)YoutoType.area_ib:         // 工業専用地域
                        uPoly.FillColor = Color.FromArgb(alpha, 0, 128, 64);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Hatch_05;
                        break;

                    case (int)YoutoType.area_ra1:
                        uPoly.FillColor = Color.FromArgb(255, 0, 128, 64);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Diagonal_Cross;
                        break;

                    case (int)YoutoType.area_rb2:
                        uPoly.FillColor = Color.FromArgb(255, 0, 128, 64);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Cross;
                        break;

                    case (int)YoutoType.area_ra0:
                        uPoly.FillColor = Color.FromArgb(255, 255, 0, 255);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Cross;
                        break;

                    case (int)YoutoType.area_rz0:
                        uPoly.FillColor = Color.FromArgb(255, 0, 128, 0);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Diagonal_Down;
                        break;

                    case (int)YoutoType.area_s121062:
                        uPoly.FillColor = Color.FromArgb(255, 255, 128, 0);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Diagonal_Cross;
                        break;
                    
                    case (int)YoutoType.area_s1210621:
                        uPoly.FillColor = Color.FromArgb(255, 255, 128, 0);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Diagonal_Down;
                        break;

                    case (int)YoutoType.area_s210662:
                        uPoly.FillColor = Color.FromArgb(255, 255, 0, 0);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Diagonal_Down;
                        break;

                    case (int)YoutoType.area_hukuro:
                        uPoly.FillColor = Color.FromArgb(255, 255, 0, 255);
                        uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Diagonal_Down;
                        break;
                }
                // Carries the city code into the stored row; the delete and export queries select
                // this city's rows by FLGDRAW equal to that code.
                uPoly.Flag = CityCode; // 別に市区町村コードを付けておく（処理に必要なため）

                // 
                recTmp = CTool.GetPointRect(uPoly.Vertices);
                // Top and Bottom are exchanged after GetPointRect. This swapped rectangle is the
                // one written to POLY16, copied into the object and stored on the element.
                int nTop = recTmp.Top;
                recTmp.Top = recTmp.Bottom;
                recTmp.Bottom = nTop;
                recTmp.CopyTo(amObj.Rect);
                //----------
                //ﾎﾟﾘｺﾞﾝﾃｰﾌﾞﾙに付加する
                m_nPolyLinkCode += 1;

                // データベースに格納する
                string strSQL;
                // The counter was advanced just before this, so the POLY16 row and all of its
                // POLY16_PT rows share the new value.
                try
                {
                    // Every value, numbers included, is written as a quoted literal in table
                    // column order.
                    strSQL = "INSERT INTO POLY" + RUIJI_LAYER + " VALUES ('" +
                        recTmp.Left + "','" +
                        recTmp.Top + "','" +
                        recTmp.Right + "','" +
                        recTmp.Bottom + "','" +
                        m_nPolyLinkCode + "','" +
                        uPoly.Vertices.Count + "','" +
                        uPoly.FillColorInt + "','" +
                        (int)uPoly.FillStyle + "','" +
                        (int)uPoly.BorderStyle + "','" +
                        uPoly.BorderWidth + "','" +
                        uPoly.BorderColorInt + "','" +
                        uPoly.Flag + "','0','0','0','');";

                    Command.CommandText = strSQL;

                    Command.ExecuteNonQuery();
                }
                catch (OleDbException e)
                {
                    throw e;
                }
                catch (Exception e)
                {
                    throw e;
                }	

                //---------------------
                //　ﾎﾟｲﾝﾄﾃｰﾌﾞﾙに書き込む
                for (int j = 0; j < uPoly.Vertices.Count / 10 + 1; j++)
                {
                    // 端数処理
                    if (j == uPoly.Vertices.Count / 10)
                    {
                        // Vertices are written ten per row, counting from 1, with the row index j.
                        // The loop runs Count/10 + 1 times and its last pass handles the
                        // remainder. 23 vertices give full rows 0 and 1 (vertices 1 to 20) and row
                        // 2 with vertices 21 to 23 plus seven (0, 0) pairs. GetPoints stops after
                        // the stored count, so the padding is not read back.
                        ActiveMap.Map.MapObject.CVertices al = new ActiveMap.Map.MapObject.CVertices();
                        for (int p = 0; p < 10; p++)
                            al.Add(0, 0);

                        if ((uPoly.Vertices.Count % 10) == 0)
                        {
                            // A vertex count that is an exact multiple of ten leaves no partial
                            // row, so the last pass writes nothing.
                            break;
                        }

                        for (int k = 0; k < (uPoly.Vertices.Count % 10); k++)
                        {
                            al[k + 1].X = uPoly.Vertices[(j * 10) + k + 1].X;
                            al[k + 1].Y = uPoly.Vertices[(j * 10) + k + 1].Y;
                        }

                        try
                        {
                            strSQL = "INSERT INTO POLY" + RUIJI_LAYER + "_PT VALUES ('" +
                                m_nPolyLinkCode + "', '" +
                                j + "', '" +
                                al[1].X + "', '" +
                                al[1].Y + "', '" +
                                al[2].X + "', '" +
                                al[2].Y + "', '" +
                                al[3].X + "', '" +
                                al[3].Y + "', '" +
                                al[4].X + "', '" +
                                al[4].Y + "', '" +
                                al[5].X + "', '" +
                                al[5].Y + "', '" +
                                al[6].X + "', '" +
                                al[6].Y + "', '" +
                                al[7].X + "', '" +
                                al[7].Y + "', '" +
                                al[8].X + "', '" +
                                al[8].Y + "', '" +
                                al[9].X + "', '" +
                                al[9].Y + "', '" +
                                al[10].X + "', '" +
                                al[10].Y + "');"
                                ;

                            Command.CommandText = strSQL;

                            Command.ExecuteNonQuery();
                        }
                        catch (OleDbException e)
                        {
                            throw e;
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                                          

                        al = null;
                        break;
                    }

                    try
                    {
                        // Full row of ten consecutive vertices. The second value is the row index
                        // j, and GetPoints restores the vertex sequence by ordering the point rows
                        // on SUBCODE.
                        strSQL = "INSERT INTO POLY" + RUIJI_LAYER + "_PT VALUES ('" +
                            m_nPolyLinkCode + "', '" +
                            j + "', '" +
                            uPoly.Vertices[(j * 10) + 1].X + "', '" +
                            uPoly.Vertices[(j * 10) + 1].Y + "', '" +
                            uPoly.Vertices[(j * 10) + 2].X + "', '" +
                            uPoly.Vertices[(j * 10) + 2].Y + "', '" +
                            uPoly.Vertices[(j * 10) + 3].X + "', '" +
                            uPoly.Vertices[(j * 10) + 3].Y + "', '" +
                            uPoly.Vertices[(j * 10) + 4].X + "', '" +
                            uPoly.Vertices[(j * 10) + 4].Y + "', '" +
                            uPoly.Vertices[(j * 10) + 5].X + "', '" +
                            uPoly.Vertices[(j * 10) + 5].Y + "', '" +
                            uPoly.Vertices[(j * 10) + 6].X + "', '" +
                            uPoly.Vertices[(j * 10) + 6].Y + "', '" +
                            uPoly.Vertices[(j * 10) + 7].X + "', '" +
                            uPoly.Vertices[(j * 10) + 7].Y + "', '" +
                            uPoly.Vertices[(j * 10) + 8].X + "', '" +
                            uPoly.Vertices[(j * 10) + 8].Y + "', '" +
                            uPoly.Vertices[(j * 10) + 9].X + "', '" +
                            uPoly.Vertices[(j * 10) + 9].Y + "', '" +
                            uPoly.Vertices[(j * 10) + 10].X + "', '" +
                            uPoly.Vertices[(j * 10) + 10].Y + "')"
                            ;

                        Command.CommandText = strSQL;

                        Command.ExecuteNonQuery();
                    }
                    catch (OleDbException e)
                    {
                        throw e;
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }
                // ｸﾞﾙｰﾌﾟ要素候補ﾃﾞｰﾀのｾｯﾄ　ポリゴンの場合
                el = new CElement();
                // The element records the new link code, the figure type and the swapped
                // rectangle. MargeAttrData later turns it into a GROUP16_EL row and merges the
                // rectangles into the group extent.
                el.LINKCODE = m_nPolyLinkCode;
                el.Type = ActiveMap.Map.MapObject.UFigureType.uf_Poly;
                recTmp.CopyTo(el.Rect);

                rd.Elements.Add(el);
                el = null;

                uPoly = null;
                amObj = null;

                // 状況類似ﾃﾞｰﾀをｾｯﾄ
                rd.SetData(dbTable, i, CityCode);
                // Storing the entry back under its key also creates it when this is the first
                // polygon for that JKONO. SetData has just handed the entry this DBF row and the
                // city code.
                ruijiDefs[strJKONO] = rd;
                rd = null;

                nRecord++;
                if (Progressing != null)
                {
                    evProgress.Record = nRecord;
                    Progressing(this, evProgress);
                }

                i++;
            }

			// ev exists here whenever Messaging is set, because it was created at the start under
			// the same check.
			if(Messaging != null)
			{
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイル読み込み終了", strFile);
				Messaging(this, ev);
			}

			// 切断
			Command.Dispose();

			Connection.Close();
			Connection.Dispose();

            // Writes the rejected-record lines to the import log; nothing is written if no record
            // was rejected.
            ImportLog();

            return nRecord;
		}

        /// <summary>
        /// 状況類似定義ｺﾚｸｼｮﾝから文字ﾃﾞｰﾀを求める
        /// </summary>
        /// <param name="ruijiDefs">状況類似定義ｺﾚｸｼｮﾝ(ﾘﾌｧﾚﾝｽ)</param>
        /// <returns></returns>
		private int ConvertRuijiText(
            CRuijiDefs ruijiDefs)
		{
			// Reads the JYOU_ANN label points. A point is used only when its JKONO already has an
			// entry from the polygon pass. It is then converted to map coordinates, its JKONO text
			// is measured to get a rotated rectangle, a TEXT16 row is inserted and a text element
			// joins that entry. The result counts stored labels plus points beyond the last DBF
			// row; other skipped points are not counted.
			MessageEventArgs ev = null;
            if (Messaging != null)
            {
                ev = new MessageEventArgs();
            }

            //※※　ﾃﾞｰﾀﾍﾞｰｽのｺﾈｸﾄ
            string strCityCode = null;
            string strLayerPath = null;
            string strLayerStr = null;
            string strAttPath = null;
            string strAttStr = null;
			string strFile		= null;

            OleDbConnection Connection = null;
            OleDbCommand Command = null;

            short sRsnKei = 0;

            CRuijiData rd = null;       // 状況類似ﾃﾞｰﾀ入りクラス
            CElement el = null;     // ELEMENTクラス
            ArrayList alElement = null;

			AmShape shp = new AmShape();
			ShapePoints shps = null;
			ShapePoint sptn;
			DataTable dbTable = null;
			string strJKONO = null;
			string val = null;
			int nRecord = 0;

            ActiveMap.Map.MapObject.CIRect recTmp = null;
            ActiveMap.Map.MapObject.CVertices arC = null;
            // 座標変換ｸﾗｽ
            ActiveMap.Map.MapObject.CMapConvert cmc = new ActiveMap.Map.MapObject.CMapConvert();

            // 文字の書式
            Font drawFont = null;
            FontStyle fontStyle = FontStyle.Regular;
            // Labels are stored with text size 160 but measured with a 136-pixel font (160 × 0.85,
            // truncated).
            string strFont = "ＭＳ 明朝";
            int nTextSize = 160;
            int nFontSize = (int)(nTextSize * 0.85);
            StringFormat sfm = new StringFormat();
            SizeF sf;
            // m_wfc must be set: a null control throws here, before the file is even checked.
            Graphics g = m_wfc.CreateGraphics();

            ProgressEventArgs evProgress = null;

			//----------------
			//--Text
			//----------------
			//Shapeﾌｧｲﾙを検索する

            strFile = System.IO.Path.Combine(ToFolder, "JYOU_ANN.SHP");

			if(!File.Exists(strFile))
			{
				return -1;
			}

			// ﾃｷｽﾄﾍﾞｰｽへのﾊﾟｽを求める。
			strCityCode = string.Format("{0:00000}", m_nCityCode);

            if (Messaging != null)
            {
                if (ev == null) ev = new MessageEventArgs();

                ev.Lebel = 3;
                ev.MessageString = string.Format("{0}ファイル読み込み中．．．", strFile);
                Messaging(this, ev);
            }

			strLayerPath	= m_DataCommon.GetLayerPath(m_nCityCode);
			strLayerStr		= m_DataCommon.GetConnectStr(strLayerPath);

            strAttPath = m_DataCommon.GetAttPath(m_nCityCode);
            strAttStr = m_DataCommon.GetConnectStr(strAttPath);

            sRsnKei = m_DataCommon.GetZahyokei(m_DataCommon.GetRsnConStr(), CityCode);

            try
			{
                shp.OpenShapeFile(strFile);
			}
			catch(Exception e)
			{
				// Unlike the polygon pass, an open failure is rethrown instead of returning -1.
				throw e;
			}

			try
			{
                dbTable = shp.ShapeDb;
			}
			catch(Exception)
			{
				return -1;
			}

			// ShapeFileの属性種類のﾁｪｯｸ(ﾎﾟｲﾝﾄ:1)
            if(shp.ShapeType != 1)
			{
				// Shape type 1 is the point type of the shapefile format; any other file is
				// rejected.
				return -1;
			}

            shps = shp.ShapePoints;

            //ﾃﾞｰﾀﾍﾞｰｽへの接続
            Connection = new OleDbConnection(strLayerStr);
            Connection.Open();
            Command = Connection.CreateCommand();

            if (Progressing != null)
			{
				evProgress = new ProgressEventArgs();
				evProgress.RecordCount = shps.ShapePointsData.Count; // ﾃｽﾄ用
				evProgress.Record = 0;
			}

			// Black text on a white background, stored as Win32 colour integers.
			int	nTextColor	= ColorTranslator.ToWin32(Color.FromArgb(255, 0, 0,   0));		// 文字色
			int nUraColor   = ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255, 255));		// 背景色
			 
			for(int i = 0; i < shps.ShapePointsData.Count; i ++)
			{
                Application.DoEvents();

				// Points beyond the last DBF row still count toward the result, as in the polygon
				// pass.
				if(i >= dbTable.Rows.Count)
				{
					nRecord ++;
					if(Progressing != null)
					{
						evProgress.Record = nRecord;
						Progressing(this, evProgress);
					}		
					continue;
				}

                try //※※　※ｻｲｽﾞ違いﾁｪｯｸ
				{
					strJKONO = (string)dbTable.Rows[i]["JKONO"];
				}
                catch (Exception)
                {
                    // Unreadable or blank JKONOs, null shapes and JKONOs without a polygon entry
                    // are all skipped silently, with no log line and no progress step.
                    continue;
                }

                strJKONO = CTool.NullCheck(strJKONO);
				strJKONO = strJKONO.Trim();
                if (strJKONO == null || strJKONO == "")
                {
                    continue;
                }

				// ｱｸﾃｨﾌﾞﾏｯﾌﾟ形の格納
				sptn = (ShapePoint)shps.ShapePointsData[i];
				if(sptn.ShapeType == 0)
				{
					continue;
				}

                rd = (CRuijiData)ruijiDefs[strJKONO];
				if(rd == null)
				{
					// Labels never create an entry of their own, so a JKONO with a label but no
					// polygon is dropped.
					continue;
				}

				// グループ要素候補データのセット
                alElement = rd.Elements;

				int nRsnPointX = 0;
				int nRsnPointY = 0;
				int nPointX = 0;
				int nPointY = 0;

				ActiveMap.Map.MapObject.CMapCalc.HEIMENtoXY(sptn.Point.X, sptn.Point.Y, sRsnKei, ref nRsnPointX, ref nRsnPointY);
                cmc.ReConvertMap(nRsnPointX, nRsnPointY, ref nPointX, ref nPointY);


                // ANG is read without a try block, so a DBNull cell throws InvalidCastException. A
                // blank angle means 0. The stored value is in tenths of a degree, so 12.5 becomes
                // 125.
                val = (string)dbTable.Rows[i]["ANG"];
                val = CTool.NullCheck(val);
                val = val.Trim();
                double sngAng;
                if (val == null || val.Length == 0)
                {
                    sngAng = 0.0;
                }
                else
                {
                    sngAng = Convert.ToDouble(val);
                }

                int nntiku = (int)(sngAng * 10);
                // POINT gives the justification that AnglePoly uses; a blank value means 5, and a
                // non-numeric one throws from Convert.ToInt16.
                val = (string)dbTable.Rows[i]["POINT"];
                val = CTool.NullCheck(val);
                val = val.Trim();
                short nJust;
                if (val == null || val.Length == 0)
                {
                    nJust = 5;
                }
                else
                {
                    nJust = Convert.ToInt16(val);
                }

                // ﾃｷｽﾄの領域から回転した矩形を求めるために矩形とﾎﾟｲﾝﾄを求める
                drawFont = new Font(strFont, (float)nFontSize, fontStyle, GraphicsUnit.Pixel);
                sf = g.MeasureString(strJKONO, drawFont, new Point(0, 0), sfm);

                // 上端サイズの補正係数
                double dbLen_X = 0;
                // MeasureString yields pixels. GetHosei returns per-axis factors at this map
                // position, and dividing by them turns the text size into map units for a
                // rectangle anchored at the label point.
                double dbLen_Y = 0;
                ActiveMap.Map.MapObject.CMapCalc.GetHosei(new ActiveMap.Map.MapObject.CIVertex(nPointX, nPointY), ref dbLen_X, ref dbLen_Y);

                ActiveMap.Map.MapObject.CIRect iRec = new ActiveMap.Map.MapObject.CIRect();
                iRec.Left   = nPointX;
                iRec.Top    = nPointY;
                iRec.Right  = nPointX + (int)(sf.Width  / dbLen_X);
                iRec.Bottom = nPointY + (int)(sf.Height / dbLen_Y);

                // AnglePoly rotates the rectangle by the angle about the justification point and
                // returns its corners. The stored rectangle is their bounding box, with Top and
                // Bottom swapped as in the polygon pass.
                arC = CTool.AnglePoly(iRec, nJust, sngAng, dbLen_X, dbLen_Y);

                recTmp = CTool.GetPointRect(arC);
				int nTop = recTmp.Top;
				recTmp.Top = recTmp.Bottom;
				recTmp.Bottom = nTop;

                //----------
                //文字列テーブルに付加する

                m_nTextLinkCode += 1;

                string strSQL;
                try
                {
                    // Corners go into the row in the order 3, 2, 1, 4. The JKONO text is the
                    // single ? parameter, so quotes in it do not break the statement; all other
                    // values are spliced in as literals.
                    strSQL = "INSERT INTO TEXT" + RUIJI_LAYER + " VALUES ('" +
                        recTmp.Left + "','" +
                        recTmp.Top + "','" +
                        recTmp.Right + "','" +
                        recTmp.Bottom + "','" +
                        m_nTextLinkCode + "','" +
                        nTextColor + "','" +
                        nUraColor + "','" +
                        arC[3].X + "','" +
                        arC[3].Y + "','" +
                        arC[2].X + "','" +
                        arC[2].Y + "','" +
                        arC[1].X + "','" +
                        arC[1].Y + "','" +
                        arC[4].X + "','" +
                        arC[4].Y + "','" +
                        nTextSize + "','0','0','0','0','" +
                        nntiku + "','" +
                        strFont + "',?,'" +
                        CityCode + "','0','0','0','');";

                    Command.CommandText = strSQL;
                    Command.Parameters.Clear();
                    Command.Parameters.AddWithValue("@JKONO", strJKONO);

                    Command.ExecuteNonQuery();
                }
                catch (OleDbException e)
                {
                    throw e;
                }
                catch (Exception e)
                {
                    throw e;
                }

				// ｸﾞﾙｰﾌﾟ要素候補ﾃﾞｰﾀのｾｯﾄ 文字列の場合
                el = new CElement();
                el.LINKCODE = m_nTextLinkCode;
                el.Type = ActiveMap.Map.MapObject.UFigureType.uf_Text;
                recTmp.CopyTo(el.Rect);

                // alElement is the entry's own Elements list, so this add updates the entry inside
                // ruijiDefs without storing it back.
                alElement.Add(el);

            
                nRecord ++;
                if (Progressing != null)
                {
                    evProgress.Record = nRecord;
                    Progressing(this, evProgress);
                }
			}
			if(Messaging != null)
			{
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイル読み込み終了", strFile);
				Messaging(this, ev);
			}

            Command.Dispose();

			Connection.Close();
			Connection.Dispose();

            // Releases the Graphics created from m_wfc.
            g.Dispose();

            return nRecord;
		}

        /// <summary>
        /// 属性とｸﾞﾙｰﾌﾟのﾏｰｼﾞ
        /// </summary>
        /// <param name="ruijiDefs">状況類似定義ｺﾚｸｼｮﾝ</param>
		private void MargeAttrData(CRuijiDefs ruijiDefs)
		{
			// Turns each JKONO entry into one group. For every element it writes a GROUP16_EL row
			// with the map cell that holds the element. It then writes a GROUP16 row with the
			// merged extent and an M_RUIJI attribute row whose EL key points at the new group. Two
			// connections stay open throughout: the attribute database for M_RUIJI and the layer
			// database for the group tables.
			MessageEventArgs	ev = null;
			if(Messaging != null)
			{
				ev = new MessageEventArgs();
			}

            //※※　ﾃﾞｰﾀﾍﾞｰｽのｺﾈｸﾄ
			string strCityCode	= null;
			string strLayerPath	= null;
			string strLayerStr	= null;
			string strAttPath	= null;
			string strAttStr	= null;
			string strSql		= null;

			// Declared once, outside the loops, and passed by ref to GetCellNo, so whatever value
			// a call leaves in it is the starting value for the next element.
			ActiveMap.Map.MapObject.CellSize cellSize = ActiveMap.Map.MapObject.CellSize.CELLSIZE_10000;
			ActiveMap.Map.MapObject.CIRect	lrt		= new ActiveMap.Map.MapObject.CIRect();
			ActiveMap.Map.MapObject.CIRect	lrtCell = new ActiveMap.Map.MapObject.CIRect();
            CElement el = null;	// ELEMENTｸﾗｽ
            ActiveMap.Map.MapObject.CMapConvert mc = new ActiveMap.Map.MapObject.CMapConvert();

			OleDbConnection	Connection = null;
			OleDbConnection	Connection2 = null;
			OleDbCommand	Command = null;
			OleDbCommand	Command2 = null;
			OleDbCommand	Command3 = null;

			ProgressEventArgs evProgress = null;

			int i=0;

			try
			{
				//コード処理
				strCityCode = string.Format("{0:00000}", m_nCityCode);

				strLayerPath	= m_DataCommon.GetLayerPath(m_nCityCode);
				strLayerStr		= m_DataCommon.GetConnectStr(strLayerPath);

				strAttPath		= m_DataCommon.GetAttPath(m_nCityCode);
				strAttStr		= m_DataCommon.GetConnectStr(strAttPath);

				//ﾃﾞｰﾀﾍﾞｰｽへの接続
				Connection = new OleDbConnection(strAttStr);
				Connection.Open();
			}
			catch(OleDbException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw e;
			}

			try
			{
	
				//ﾃﾞｰﾀﾍﾞｰｽへの接続
				Connection2 = new OleDbConnection(strLayerStr);
				Connection2.Open();
			}
			catch(OleDbException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw e;
			}

			//オブジェクト作成
			Command		= Connection.CreateCommand();
			Command2	= Connection2.CreateCommand();

			// The element and group inserts use separate commands on the same layer connection.
			Command3	= Connection2.CreateCommand();

			if(Messaging != null)
			{
				ev.Lebel = 2;
				ev.MessageString = string.Format("グループ化処理中．．．");
				Messaging(this, ev);
			}

			if(Progressing != null)
			{
				evProgress = new ProgressEventArgs();
				// Progress counts JKONO entries.
				evProgress.RecordCount = ruijiDefs.Count; // ﾃｽﾄ用
				evProgress.Record = 0;
			}

            // 状況類似ﾃﾞｰﾀ毎の処理
            foreach (CRuijiData rd in ruijiDefs.Values)
            {
				// Every entry reaching this loop holds at least one element, because
				// ConvertRuijiPoly stores an entry only after adding a polygon element to it. The
				// extent below is therefore always reset from this entry's own first element.
				Application.DoEvents();

				//##########ｸﾞﾙｰﾌﾟ設定######
				//　要素数分だけｲﾃﾚｰﾄする

				// 要素候補配列
				ArrayList al = rd.Elements;

				//ｸﾞﾙｰﾌﾟのﾘﾝｸｺｰﾄﾞ格納
				m_nGroupLinkCode += 1;

				//range_min,range_max,group情報挿入

				for(int j = 0; j < al.Count; j ++)
				{
                    el = (CElement)al[j];

					//---------------
					//最大値、最小値を決める
					if(j == 0)
					{
						// The first element resets the extent; later ones are merged into it.
						el.Rect.CopyTo(lrt);
					}
					else
					{
						lrt.MergeClient(el.Rect);
					}
                    
					//------------------
					//セルの大きさを決める
					el.Rect.CopyTo(lrtCell);
					// A copy of the element rectangle is converted for the cell lookup, so the
					// rectangle kept on the element stays in its stored form.
					mc.ConvertMap(lrtCell);   // 変換
					int	nCellNo = ActiveMap.Map.MapObject.CMapCell.GetCellNo(lrtCell, ref cellSize);
					byte byCellSize = ActiveMap.Map.MapObject.CMapCell.GetCellSizeID(cellSize);

					//------------------
					//種類を挿入する

					int nType = (int)el.Type;

					// ｸﾞﾙｰﾌﾟ要素の格納
					try
					{
						// Each row holds the group link code, the figure type (uf_Poly or
						// uf_Text), the element's own link code, the cell size ID and the cell
						// number.
						strSql = "INSERT INTO GROUP" + RUIJI_LAYER + "_EL VALUES ('" + 
							m_nGroupLinkCode + "','" +
							nType + "','" +
							el.LINKCODE + "','" + 
							byCellSize + "','" +
							nCellNo + "','0');";

						Command3.CommandText = strSql;
						Command3.ExecuteNonQuery();
					}
					catch(OleDbException exp)
					{
						throw exp;
					}
					catch(Exception exp)
					{
						throw exp;
					}
				}

                // ｸﾞﾙｰﾌﾟの格納
                if (!lrt.IsEmpty)
                {
                    // ｸﾞﾙｰﾌﾟの格納
                    try
                    {
                        // Group row with the merged extent. It is written only when the extent is
                        // not empty, and the M_RUIJI row is written only together with it.
                        strSql = "INSERT INTO GROUP" + RUIJI_LAYER + " VALUES ('" +
                            m_nGroupLinkCode + "','0','" +
                            lrt.Left + "','" +
                            lrt.Top + "','" +
                            lrt.Right + "','" +
                            lrt.Bottom + "','0','');";

                        Command2.CommandText = strSql;
                        Command2.ExecuteNonQuery();
                    }
                    catch (OleDbException exp)
                    {
                        throw exp;
                    }
                    catch (Exception exp)
                    {
                        throw exp;
                    }

                    // The EL key links M_RUIJI to the group: group 42 gives '16-G00000042'.
                    // SetAttibute, DeleteData(DataTable) and the JKONO-based exports rebuild or
                    // parse exactly this format.
                    rd.EL = string.Format("{0}-G{1:00000000}", RUIJI_LAYER, m_nGroupLinkCode);

                    // グループリンクコードのセット
                    rd.LinkCode = m_nGroupLinkCode;
                    // City code padded to five digits; 1234 becomes '01234'.
                    rd.Code = string.Format("{0:00000}", CityCode);

                    // 状況類似の格納処理
                    strSql = rd.GetInsertSQL2();

                    // The INSERT text comes from CRuijiData and combines the attributes given
                    // during the polygon pass with the EL, link code and code set here.
                    try
                    {
                        Command.CommandText = strSql;
                        Command.ExecuteNonQuery();
                    }
                    catch (OleDbException exp)
                    {
                        throw exp;
                    }
                    catch (Exception exp)
                    {
                        throw exp;
                    }
                }

                // Progress advances once per entry, whether or not a group row was written.
                i++;
				if(Progressing != null)
				{
					evProgress.Record = i;
					Progressing(this, evProgress);
				}
			}

			Command.Dispose();
			Command2.Dispose();
			Command3.Dispose();

			Connection.Close();
			Connection2.Close();

			Connection.Dispose();
			Connection2.Dispose();
		}

        /// <summary>
        /// 状況類似地域をShapeにｴｸｽﾎﾟｰﾄする
        /// </summary>
        /// <param name="swErr"></param>
        /// <returns></returns>
		public int ShapeExport(StreamWriter swErr)
		{
			// Exports every situation-similar shape of the city: polygons to JYOU_LIN first, then
			// labels to JYOU_ANN. If either step fails, the method returns -1 and skips the rest.
			// Elements without attributes are written to swErr rather than failing the export.
			// Returns 0 on success.
			MessageEventArgs	ev = null;

			if(Messaging != null)
			{
				ev = new MessageEventArgs();
				ev.Lebel = 1;	
				ev.MessageString = "状況類似データ出力処理中．．．";
				Messaging(this, ev);				
			}

			// エラー件数をｸﾘｱ
			m_nErrorPolyCount = m_nErrorTextCount = 0;

            // ポリゴンを出力
            if (ExportRuijiPolygon(swErr) < 0)
            {
                // ExportRuijiPolygon returns -1 only when writing the shapefile or its DBF fails,
                // and its message box has already been shown by then.
                if (Messaging != null)
                {
                    ev.Lebel = 88;
                    ev.Step = 2;
                    ev.MessageString = "状況類似地域データ出力失敗！";
                    Messaging(this, ev);
                }

                return -1;
            }

			// 文字列を出力
			if(ExportRuijiText(swErr) < 0)
			{
				if(Messaging != null)
				{
					ev.Lebel = 88;
					ev.Step = 2;
					ev.MessageString = "状況類似地域データ出力失敗！";
					Messaging(this, ev);
				}

				return -1;
			}

			if(Messaging != null)
			{
				ev.Lebel = 1;	
				ev.MessageString = "状況類似データ出力処理終了";
				Messaging(this, ev);
			}

			return 0;
		}

		/// <summary>
		/// 状況類似地域をShapeにｴｸｽﾎﾟｰﾄする
		/// </summary>
		/// <param name="al"></param>
		/// <returns></returns>
		public int ShapeExport(ArrayList al)
		{
			// Exports only the situation-similar areas whose JKONO is in al, using the
			// JKONO-driven overloads. The error counters are not reset here, and those overloads
			// write no log.
			MessageEventArgs	ev = null;

			if(Messaging != null)
			{
				ev = new MessageEventArgs();
				ev.Lebel = 1;	
				ev.MessageString = "状況類似データ出力処理中．．．";
				Messaging(this, ev);				
			}

			// ポリゴンを出力
			if(ExportRuijiPolygon(al) < 0)
			{
				if(Messaging != null)
				{
					ev.Lebel = 88;
					ev.Step = 2;
					ev.MessageString = "状況類似地域データ出力失敗！";
					Messaging(this, ev);
				}

				return -1;
			}

			// 文字列を出力
			if(ExportRuijiText(al) < 0)
			{
				if(Messaging != null)
				{
					ev.Lebel = 88;
					ev.Step = 2;
					ev.MessageString = "状況類似地域データ出力失敗！";
					Messaging(this, ev);
				}

				return -1;
			}

			if(Messaging != null)
			{
				ev.Lebel = 1;	
				ev.MessageString = "状況類似データ出力処理終了";
				Messaging(this, ev);
			}

			return 0;
		}

        /// <summary>
        /// 状況類似のポリゴンを出力する
        /// </summary>
        /// <param name="swErr">エラーログの出力ｺﾝﾄﾛｰﾙ</param>
        /// <returns></returns>
		private int ExportRuijiPolygon(StreamWriter swErr)
		{
            // Exports all of the city's polygons. The header extent is the city extent converted
            // to plane coordinates, and it is recomputed from the exported vertices when that
            // extent is empty. Returns 0 on success and -1 if writing fails.
            double North = 0, West = 0, East = 0, South = 0;
            int nPointX = 0, nPointY = 0;

            int i = 0;

			string strCityCode = null;

			//データーベース
			string strLayerPath	= null;
			string strLayerStr	= null;
			string strAttPath	= null;
			string strAttStr	= null;

			short sKei = 0;

			//------------------
			//-----範囲
			//-----------------
			ActiveMap.Map.MapObject.CIRect lrt = null;

			//------------
			//ﾌｧｲﾙ出力
			//----------

			int nRecord = 0;

            dBaseCtrl.CdBase cd = null;

			//Table
			DataTable dtPoly = null;
			DataTable dtPolyPt = null;
			DataTable dtGroupEL = null;
			DataTable dtRuiji = null;
			DataTable dbResult = null;

			string strOutFile = null;

            //------------------
            //--
            //--------------
            AmShape shp = null;
            ShapePolygons sps = null;
			ActiveMap.Map.MapObject.CMapConvert mc1 = new ActiveMap.Map.MapObject.CMapConvert();
			MessageEventArgs ev = null;

            //==================================
            //　都市計画区域を読み込む
            //--------------------------
			strCityCode = string.Format("{0:00000}", m_nCityCode);

			strLayerPath	= m_DataCommon.GetLayerPath(m_nCityCode);
			strLayerStr		= m_DataCommon.GetConnectStr(strLayerPath);

			strAttPath		= m_DataCommon.GetAttPath(m_nCityCode);

            if (Messaging != null)
            {
                if (ev == null)
                {
                    ev = new MessageEventArgs();
                }
                ev.Lebel = 3;
                ev.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strAttPath);
                Messaging(this, ev);
            }

			strAttStr		= m_DataCommon.GetConnectStr(strAttPath);

			// Also returns the coordinate system number sKei, which every conversion in this
			// export uses.
			lrt = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out sKei);// 市区町村図郭取得

			// The upper-left corner gives North and West and the lower-right corner gives South
			// and East, each after ConvertMap and XYtoHEIMEN.
			mc1.ConvertMap(lrt.Left, lrt.Top, ref nPointX, ref nPointY);
			ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN(nPointX, nPointY, sKei, ref North, ref West);
			mc1.ConvertMap(lrt.Right, lrt.Bottom, ref nPointX, ref nPointY);
			ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN(nPointX, nPointY, sKei, ref South, ref East);

			// ｼｪｲﾌﾟｵﾌﾞｼﾞｪｸﾄ
			shp		= new AmShape(new MainHeader(5, West, North, East, South));

			//--------------
			//属性ﾃﾞｰﾀの数が大きくなると出力ﾌｧｲﾙへに書き込むのに
			//時間がかかるので属性データを先に読み込んでおく

			//Polygonﾃﾞｰﾀの読み込み
			dtPoly		= OpenPoly(strLayerStr, CityCode);	
			dtPolyPt	= OpenPolyPt(strLayerStr, CityCode);
			//ﾌﾟﾛｯﾄのグループ情報を取得
			dtGroupEL		= OpenGroupEL(strLayerStr, CityCode, 2);
			// All tables are loaded up front, so the per-polygon lookups run against
			// DataTable.Select instead of the database. The group elements are limited to type 2.
			dtRuiji		= OpenRuiji(strAttStr, CityCode);

            if (Messaging != null)
            {
                if (ev == null)
                {
                    ev = new MessageEventArgs();
                }
                ev.Lebel = 2;
                ev.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strAttPath);
                Messaging(this, ev);
            }

			//--------------------
			//--切り出しのあるﾃﾞｰﾀ
			//--------------------

            // フィールド設定
            cd = SetDBaseFields();
            // Attribute rows are appended to dbResult in the same loop that adds polygons, and cd
            // writes them out as JYOU_LIN.DBF.
            dbResult = cd.CreateDataTable();

            //----------------
            //ShapeファイルをOpenする
            //--------------
            sps = new ShapePolygons();

            // The shapefile writer receives this base name, while the DBF path is combined with
            // its extension explicitly.
            strOutFile = System.IO.Path.Combine(ToFolder, "JYOU_LIN");

            if (Messaging != null)
            {
                if (ev == null)
                {
                    ev = new MessageEventArgs();
                }
                ev.Lebel = 2;
                ev.MessageString = string.Format("{0}ファイルに出力中．．．", strOutFile);
                Messaging(this, ev);
			}

			// The return value is not used, so this method's result stays 0.
			ExportStartPoly(sKei, dtPoly, dtPolyPt, dtGroupEL, dtRuiji, sps, dbResult, swErr);

			// 図郭が取得できない時はﾃﾞｰﾀから範囲を求める
			if(lrt.IsEmpty)
			{
                // Only the very first vertex of all polygons initialises the rectangle, since i
                // counts across every polygon and part; every later vertex extends it.
                DRect lrt1 = new DRect(0, 0, 0, 0);

                i = 0;
				for(int j = 0; j < sps.PolygonsData.Count; j ++)
				{
					ShapePolygon spo	= (ShapePolygon)sps.PolygonsData[j];
					ArrayList	al		= spo.Parts;

					for(int k = 0; k < spo.Parts.Count; k ++)
					{
						PartsPoints pp = (PartsPoints)al[k];

						for(int m = 0; m < pp.PartsData.Count; m ++)
						{
							DPoint dp = (DPoint)pp.PartsData[m];

							if(i == 0)
							{
                                lrt1.Left = lrt1.Right = dp.X;
                                lrt1.Bottom = lrt1.Top = dp.Y;
							}
							else
							{
								lrt1.MergeClient(dp.X, dp.Y);
							}
							i ++;
						}
					}
				}

				//ﾎﾞｳﾃﾞｨﾝｸﾞﾎﾞｯｸｽﾀﾞｳﾝと追加
				shp.SetBoundingBox(lrt1);
			}

			//全ての格納ﾃﾞｰﾀを追加
			shp.SetShapePolygons(sps);

			sps = null;

			try
			{
                // A failure while writing either the shapefile or the DBF shows a message box and
                // returns -1.
                shp.WriteShapeFile(strOutFile);

                // ﾃﾞｰﾀﾍﾞｰｽﾌｧｲﾙへの保存
                cd.WriteDatabase(System.IO.Path.Combine(ToFolder, "JYOU_LIN.DBF"));
            }
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Data_In_Out");
				return -1;
			}

			if(Messaging != null)
			{
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイルに出力終了", strOutFile);
				Messaging(this, ev);
			}

			return nRecord;
		}

		/// <summary>
		/// 状況類似のポリゴンを出力する
		/// </summary>
		/// <param name="al">出力する状況類似番号の一覧</param>
		/// <returns></returns>
		private int ExportRuijiPolygon(ArrayList al)
		{
			// Exports the polygons of the listed JKONOs only. The header starts at a zero extent,
			// and the bounding box is always recomputed from the exported vertices; the city
			// extent call here only supplies sKei.
			int i = 0;

			string strCityCode = null;

			//データーベース
			string strLayerPath	= null;
			string strLayerStr	= null;
			string strAttPath	= null;
			string strAttStr	= null;

			short sKei = 0;

			//------------------
			//-----範囲
			//-----------------
			ActiveMap.Map.MapObject.CIRect lrt = null;

			//------------
			//ﾌｧｲﾙ出力
			//----------

            int nRecord = 0;

			//範囲最大最小格納
			double dbNorth = 0, dbWest = 0, dbEast = 0, dbSouth = 0;

			dBaseCtrl.CdBase cd = null;

			//Table
			DataTable dtPoly = null;
			DataTable dtPolyPt = null;
			DataTable dtGroup = null;
			DataTable dtGroupEL = null;
			DataTable dtRuiji = null;
			DataTable dbResult = null;

			string strOutFile = null;

			//------------------
			//--
			//--------------
			AmShape shp = null;
			ShapePolygons sps = null;
			MessageEventArgs ev = null;

			//==================================
			//　都市計画区域を読み込む
			//--------------------------
			strCityCode = string.Format("{0:00000}", m_nCityCode);

			strLayerPath	= m_DataCommon.GetLayerPath(m_nCityCode);
			strLayerStr		= m_DataCommon.GetConnectStr(strLayerPath);

			strAttPath		= m_DataCommon.GetAttPath(m_nCityCode);

			if(Messaging != null)
			{
				if(ev == null) ev = new MessageEventArgs();
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strAttPath);
				Messaging(this, ev);
			}

			strAttStr		= m_DataCommon.GetConnectStr(strAttPath);

			lrt = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out sKei);//市区町村図郭取得

			// ｼｪｲﾌﾟｵﾌﾞｼﾞｪｸﾄ
			shp		= new AmShape(new MainHeader(5, dbWest, dbNorth, dbEast, dbSouth));

			//--------------
			//属性ﾃﾞｰﾀの数が大きくなると出力ﾌｧｲﾙへに書き込むのに
			//時間がかかるので属性データを先に読み込んでおく

			//Polygonﾃﾞｰﾀの読み込み
			dtPoly		= OpenPoly(strLayerStr, CityCode);	
			dtPolyPt	= OpenPolyPt(strLayerStr, CityCode);
			//ﾌﾟﾛｯﾄのグループ情報を取得
			dtGroupEL	= OpenGroupEL(strLayerStr, CityCode, 2);
			dtGroup		= OpenGroup(strLayerStr, CityCode, 2);
			dtRuiji		= OpenRuiji(strAttStr, CityCode);

			if(Messaging != null)
			{
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strAttPath);
				Messaging(this, ev);
			}

			//--------------------
			//--切り出しのあるﾃﾞｰﾀ
			//--------------------

			// フィールド設定
			cd = SetDBaseFields();
			dbResult = cd.CreateDataTable();

			//----------------
			//ShapeファイルをOpenする
			//--------------
			sps = new ShapePolygons();

			strOutFile = System.IO.Path.Combine(ToFolder, "JYOU_LIN");

			if(Messaging != null)
			{
				if(ev == null) ev = new MessageEventArgs();
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイルに出力中．．．", strOutFile);
				Messaging(this, ev);
			}

			ExportStartPoly(sKei, al, dtPoly, dtPolyPt, dtGroup, dtGroupEL, dtRuiji, sps, dbResult);

            DRect lrt1 = new DRect(0, 0, 0, 0);
            // As in the other overload, i counts vertices across all polygons, so only the first
            // vertex initialises the box. With no polygons the box stays at (0, 0, 0, 0).
            i = 0;
			for(int j = 0; j < sps.PolygonsData.Count; j ++)
			{
				ShapePolygon spo	= (ShapePolygon)sps.PolygonsData[j];
				ArrayList	alParts		= spo.Parts;

				for(int k = 0; k < spo.Parts.Count; k ++)
				{
					PartsPoints pp = (PartsPoints)alParts[k];

					for(int m = 0; m < pp.PartsData.Count; m ++)
					{
						DPoint dp = (DPoint)pp.PartsData[m];

						if(i == 0)
						{
                            lrt1.Left = lrt1.Right = dp.X;
                            lrt1.Bottom = lrt1.Top = dp.Y;
						}
						else
						{
							lrt1.MergeClient(dp.X, dp.Y);
						}
						i ++;
					}
				}
			}

			//ﾎﾞｳﾃﾞｨﾝｸﾞﾎﾞｯｸｽﾀﾞｳﾝと追加
			shp.SetBoundingBox(lrt1);

			//全ての格納ﾃﾞｰﾀを追加
			shp.SetShapePolygons(sps);

			sps = null;

			try
			{
				// ﾌｧｲﾙ出力
				shp.WriteShapeFile(strOutFile);

				//ﾃﾞｰﾀﾍﾞｰｽﾌｧｲﾙへの保存
				cd.WriteDatabase(System.IO.Path.Combine(ToFolder, "JYOU_LIN.DBF"));
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Data_In_Out");
				return -1;
			}

			if(Messaging != null)
			{
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイルに出力終了", strOutFile);
				Messaging(this, ev);
			}

			return nRecord;
		}

        /// <summary>
        /// 状況類似の文字列を出力する
        /// </summary>
        /// <param name="swErr">エラーログの出力ｺﾝﾄﾛｰﾙ</param>
        /// <returns></returns>
		private int ExportRuijiText(StreamWriter swErr)
		{
            // Exports every label of the city as a point at its stored second corner, into
            // JYOU_ANN with attribute rows. The header extent is the city extent in plane
            // coordinates, with no fallback computed from the data.
            double North = 0, West = 0, East = 0, South = 0;
            int nPointX = 0, nPointY = 0;

			string strCityCode = null;

			//データーベース
			string strLayerPath	= null;
			string strLayerStr	= null;

			string strAttPath	= null;
			string strAttStr	= null;

			short sKei = 0;

			//------------------
			//-----範囲
			//-----------------
			ActiveMap.Map.MapObject.CIRect lrt = null;

			//------------
			//ﾌｧｲﾙ出力
			//----------
			int nRecord = 0;

            dBaseCtrl.CdBase cd = null;

			//Table
			DataTable dtText = null;

			DataTable dtGroupEL = null;
			DataTable dtRuiji = null;
			DataTable dbResult = null;

			string strOutFile = null;

			//------------------
			//--
			//--------------
			AmShape shp = null;
			ShapePoints shps = null;
			ActiveMap.Map.MapObject.CMapConvert mc1 = new ActiveMap.Map.MapObject.CMapConvert();
			MessageEventArgs ev = null;

			//==================================
			//　都市計画区域を読み込む
			//--------------------------
			strCityCode = string.Format("{0:00000}", m_nCityCode);

			strLayerPath	= m_DataCommon.GetLayerPath(m_nCityCode);
			strLayerStr		= m_DataCommon.GetConnectStr(strLayerPath);

			strAttPath		= m_DataCommon.GetAttPath(m_nCityCode);

			if(Messaging != null)
			{
				ev = new MessageEventArgs();
				ev.Lebel = 3;
				ev.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strAttPath);
				Messaging(this, ev);
			}

			strAttStr		= m_DataCommon.GetConnectStr(strAttPath);

			lrt = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out sKei);//市区町村図郭取得

			// ｼｪｲﾌﾟｵﾌﾞｼﾞｪｸﾄ
			mc1.ConvertMap(lrt.Left, lrt.Top, ref nPointX, ref nPointY);
			ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN(nPointX, nPointY, sKei, ref North, ref West);
			mc1.ConvertMap(lrt.Right, lrt.Bottom, ref nPointX, ref nPointY);
			ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN(nPointX, nPointY, sKei, ref South, ref East);

			// Shape type 1 is the point type.
			shp		= new AmShape(new MainHeader(1, West, North, East, South));

			//--------------
			//属性ﾃﾞｰﾀの数が大きくなると出力ﾌｧｲﾙへに書き込むのに
			//時間がかかるので属性データを先に読み込んでおく

			//検索ｸｴﾘの作成　テキスト文章
			dtText		= OpenText(strLayerStr, CityCode);

			// Group elements are limited to type 5, the label type.
			dtGroupEL		= OpenGroupEL(strLayerStr, CityCode, 5);
			dtRuiji		= OpenRuiji(strAttStr, CityCode);

			if(Messaging != null)
			{
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strAttPath);
				Messaging(this, ev);
			}

			//--------------------
			//--切り出しのあるﾃﾞｰﾀ
			//--------------------

			// フィールド設定
			cd = SetDBaseFields();
			dbResult = cd.CreateDataTable();

			//-------------
			//ShapeファイルをOpenする
			//----------------
			shps = new ShapePoints();

			strOutFile = System.IO.Path.Combine(ToFolder, "JYOU_ANN");

			if(Messaging != null)
			{
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイルに出力中．．．", strOutFile);
				Messaging(this, ev);
			}

			// The return value is not used, so this method's result stays 0.
			ExportStartText(sKei, dtText, dtGroupEL, dtRuiji, shps, dbResult, swErr);

			//全ての格納ﾃﾞｰﾀを追加
			shp.SetShapePoints(shps);

			shps = null;

			try
			{
				// ﾌｧｲﾙ出力
				shp.WriteShapeFile(strOutFile);

				//ﾃﾞｰﾀﾍﾞｰｽﾌｧｲﾙへの保存
				cd.WriteDatabase(System.IO.Path.Combine(ToFolder, "JYOU_ANN.DBF"));
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Data_In_Out");
				return -1;
			}

			if(Messaging != null)
			{
				ev.Lebel = 2;	
				ev.MessageString = string.Format("{0}ファイルに出力終了", strOutFile);
				Messaging(this, ev);
			}

			return nRecord;
		}

		/// <summary>
		/// 状況類似の文字列を出力する
		/// </summary>
		/// <param name="al">出力する状況類似番号の一覧</param>
		/// <returns></returns>
		private int ExportRuijiText(ArrayList al)
		{
			// Label export for the listed JKONOs; here the extent is always computed from the
			// exported points.
			string strCityCode = null;

			//データーベース
			string strLayerPath	= null;
			string strLayerStr	= null;

			string strAttPath	= null;
			string strAttStr	= null;

			short sKei = 0;

			//------------------
			//-----範囲
			//-----------------
			ActiveMap.Map.MapObject.CIRect lrt = null;

			//------------
			//ﾌｧｲﾙ出力
			//----------
			int nRecord = 0;

			//範囲最大最小格納
			double dbNorth = 0, dbWest = 0, dbEast = 0, dbSouth = 0;

			dBaseCtrl.CdBase cd = null;

			//Table
			DataTable dtText = null;

			DataTable dtGroup = null;
			DataTable dtGroupEL = null;
			DataTable dtRuiji = null;
			DataTable dbResult = null;

			string strOutFile = null;

			//------------------
			//--
			//--------------
			AmShape shp = null;
			ShapePoints shps = null;
			MessageEventArgs ev = null;

			//==================================
			//　都市計画区域を読み込む
			//--------------------------
			strCityCode = string.Format("{0:00000}", m_nCityCode);

			strLayerPath	= m_DataCommon.GetLayerPath(m_nCityCode);
			strLayerStr		= m_DataCommon.GetConnectStr(strLayerPath);

			strAttPath		= m_DataCommon.GetAttPath(m_nCityCode);

			if(Messaging != null)
			{
				ev = new MessageEventArgs();
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strAttPath);
				Messaging(this, ev);
			}

			strAttStr		= m_DataCommon.GetConnectStr(strAttPath);

			lrt = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out sKei);//市区町村図郭取得

			// ｼｪｲﾌﾟｵﾌﾞｼﾞｪｸﾄ
			shp		= new AmShape(new MainHeader(1, dbWest, dbNorth, dbEast, dbSouth));

			//--------------
			//属性ﾃﾞｰﾀの数が大きくなると出力ﾌｧｲﾙへに書き込むのに
			//時間がかかるので属性データを先に読み込んでおく

			//検索ｸｴﾘの作成　テキスト文章
			dtText		= OpenText(strLayerStr, CityCode);
			dtGroup		= OpenGroup(strLayerStr, CityCode, 5);
			dtGroupEL	= OpenGroupEL(strLayerStr, CityCode, 5);
			dtRuiji		= OpenRuiji(strAttStr, CityCode);

			if(Messaging != null)
			{
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strAttPath);
				Messaging(this, ev);
			}

			//--------------------
			//--切り出しのあるﾃﾞｰﾀ
			//--------------------

			// フィールド設定
			cd = SetDBaseFields();
			dbResult = cd.CreateDataTable();

			//-------------
			//ShapeファイルをOpenする
			//----------------
			shps = new ShapePoints();

			strOutFile = System.IO.Path.Combine(ToFolder, "JYOU_ANN");

			if(Messaging != null)
			{
				ev.Lebel = 2;
				ev.MessageString = string.Format("{0}ファイルに出力中．．．", strOutFile);
				Messaging(this, ev);
			}

			ExportStartText(sKei, al, dtText, dtGroup, dtGroupEL, dtRuiji, shps, dbResult);

			DRect rct = new DRect(0, 0, 0, 0);
			// A single point gets a square 20 units wide around it: (100, 200) gives 90 to 110 by
			// 190 to 210. Several points get their union, and with no points the box stays zero.
			if(shps.ShapePointsData.Count == 1)
			{
				ShapePoint spt = (ShapePoint)shps.ShapePointsData[0];
                rct.Left = spt.Point.X - 10;
                rct.Top = spt.Point.Y - 10;
                rct.Right = spt.Point.X + 10;
                rct.Bottom = spt.Point.Y + 10;
			}
			else
			{
				for(int i = 0; i < shps.ShapePointsData.Count; i ++)
				{
					ShapePoint spt = (ShapePoint)shps.ShapePointsData[i];

					if(i == 0)
					{
                        rct.Left = rct.Right = spt.Point.X;
                        rct.Bottom = rct.Top = spt.Point.Y;
					}
					else
					{
						rct.MergeClient(spt.Point.X, spt.Point.Y);
					}
				}
			}

			//ﾎﾞｳﾃﾞｨﾝｸﾞﾎﾞｯｸｽﾀﾞｳﾝと追加
			shp.SetBoundingBox(rct);

			//全ての格納ﾃﾞｰﾀを追加
			shp.SetShapePoints(shps);

			shps = null;

			try
			{
				// ﾌｧｲﾙ出力
				shp.WriteShapeFile(strOutFile);

				//ﾃﾞｰﾀﾍﾞｰｽﾌｧｲﾙへの保存
				cd.WriteDatabase(System.IO.Path.Combine(ToFolder, "JYOU_ANN.DBF"));
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Data_In_Out");
				return -1;
			}

			if(Messaging != null)
			{
				ev.Lebel = 2;	
				ev.MessageString = string.Format("{0}ファイルに出力終了", strOutFile);
				Messaging(this, ev);
			}

			return nRecord;
		}

        /// <summary>
        /// DBaseのﾌｨｰﾙﾄﾞ設定クラスを求める
        /// </summary>
        /// <returns></returns>
        private dBaseCtrl.CdBase SetDBaseFields()
        {
            // Defines the 17 character fields of the exported DBF, in order, with their widths.
            // The names must match CheckDB's list and the keys written by SetAttibute and
            // SetAttibuteOne.
            dBaseCtrl.CdBase cd = new dBaseCtrl.CdBase();
            // Widths: EL and ZNAME 31, the coordinate fields 20, JKONO and GAIRO_N 25, and the
            // remaining fields 1 to 10 characters.
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("EL", new object[0]), 'C', 31, 0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("ZNAME", new object[0]), 'C', 31, 0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("XMAX", new object[0]), 'C', 20, 0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("YMAX", new object[0]), 'C', 20, 0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("XMIN", new object[0]), 'C', 20, 0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("YMIN", new object[0]), 'C', (short)20, 0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("LTP", new object[0]), 'C', (short)3, 0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("LAY", new object[0]), 'C', (short)3, 0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("ANG", new object[0]), 'C', (short)10, 0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("POINT", new object[0]), 'C', (short)1, 0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("JKONO", new object[0]), 'C', (short)25, (short)0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("YOUTO", new object[0]), 'C', (short)3, (short)0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("JITEN_K", new object[0]), 'C', (short)1, (short)0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("JITEN_1", new object[0]), 'C', (short)5, (short)0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("JITEN_2", new object[0]), 'C', (short)5, (short)0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("JITEN_3", new object[0]), 'C', (short)5, (short)0));
            cd.AddField(new dBaseCtrl.CFieldInfo(string.Format("GAIRO_N", new object[0]), 'C', (short)25, (short)0));

            return cd;
        }


		/// <summary>
		/// Polygon(JYOU_LIN)のﾃｰﾌﾞﾙを開く
		/// </summary>
		/// <param name="strLayer"></param>
		/// <param name="nCityCode"></param>
		/// <returns></returns>
		private DataTable OpenPoly(string strLayer, int nCityCode)
		{
			//レイヤをﾃﾞｰﾀﾍﾞｰｽから開く
			OleDbConnection Connection	= null;
			// Loads the city's POLY16 rows (rectangle, link code, point count) selected by
			// FLGDRAW. The connection is never opened here, because DataAdapter.Fill opens a
			// closed connection itself and closes it again afterwards.
			OleDbDataAdapter DataAdapter = null;
			DataTable Table;

			string strSql = null;
			try
			{
				//Polygonﾃｰﾌﾞﾙとの接続
				Connection	= new OleDbConnection(strLayer);
			}
			catch(Exception e)
			{
				throw e;
			}

			DataAdapter = new OleDbDataAdapter();

			// Only the columns the export uses are selected; FLGDRAW holds the city code written
			// at import.
			strSql = string.Format("SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, " + 
				"LINKCODE, PTCOUNT " + 
				"FROM POLY{0} " + 
				"WHERE FLGDRAW={1}",
				RUIJI_LAYER, nCityCode);

			Table = new DataTable();

			DataAdapter.SelectCommand				= Connection.CreateCommand();
			DataAdapter.SelectCommand.CommandText	= strSql;

			try
			{
				DataAdapter.Fill(Table);
			}
			catch(Exception e)	
			{
				DataAdapter.Dispose();
				Connection.Close();
				throw e;	
			}

			DataAdapter.Dispose();
			Connection.Close();

			return Table;
		}

		/// <summary>
		/// Polygon(JYOU_LIN)のﾃｰﾌﾞﾙを開く
		/// </summary>
		/// <param name="strLayer"></param>
		/// <param name="nCityCode"></param>
		/// <returns></returns>
		private DataTable OpenPolyPt(string strLayer, int nCityCode)
		{
			//レイヤをﾃﾞｰﾀﾍﾞｰｽから開く
			OleDbConnection Connection	= null;
			// Loads every POLY16_PT row whose polygon belongs to the city, joined on CODE =
			// LINKCODE. GetPoints later filters this table by CODE.
			OleDbDataAdapter DataAdapter = null;
			DataTable Table;

			string strSql = null;

			try
			{
				//Polygonﾃｰﾌﾞﾙとの接続
				Connection	= new OleDbConnection(strLayer);
			}
			catch(Exception e)
			{
				throw e;
			}

			DataAdapter = new OleDbDataAdapter();

			// ポリゴンを抜き出す。
			strSql = string.Format("SELECT POLY{0}_PT.* FROM " + 
				"POLY{1}_PT INNER JOIN POLY{2} ON POLY{3}_PT.CODE = POLY{4}.LINKCODE " + 
				"WHERE (((POLY{5}.FLGDRAW)={6}));",
				RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
				RUIJI_LAYER, RUIJI_LAYER, nCityCode
				);

			Table = new DataTable();

			DataAdapter.SelectCommand				= Connection.CreateCommand();
			DataAdapter.SelectCommand.CommandText	= strSql;

			try
			{
				DataAdapter.Fill(Table);
			}
			catch(Exception e)	
			{
				DataAdapter.Dispose();
				Connection.Close();
				throw e;	
			}

			DataAdapter.Dispose();
			Connection.Close();

			return Table;
		}

        /// <summary>
        /// ｸﾞﾙｰﾌﾟ要素を開く
        /// </summary>
        /// <param name="strLayer">ﾚｲﾔのﾊﾟｽ</param>
        /// <param name="nCityCode">市区町村ｺｰﾄﾞ</param>
        /// <param name="nFigureType">図形区分</param>
        /// <returns></returns>
		private DataTable OpenGroupEL(string strLayer, int nCityCode, int nFigureType)
		{
			//レイヤをﾃﾞｰﾀﾍﾞｰｽから開く
			OleDbConnection Connection	= null;
			// Loads the GROUP16_EL rows of one figure type whose geometry row belongs to the city;
			// the type picks the geometry table joined on the element CODE. The exports pass 2 for
			// polygons and 5 for labels.
			OleDbDataAdapter DataAdapter = null;
			DataTable Table;

			string strSql = null;

			try
			{
				//Polygonﾃｰﾌﾞﾙとの接続
				Connection	= new OleDbConnection(strLayer);
			}
			catch(Exception e)
			{
				throw e;
			}

			DataAdapter = new OleDbDataAdapter();

			//***************
			switch(nFigureType)
			{
				case 1 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}_EL.* " + 
						"FROM LINE{1} INNER JOIN GROUP{2}_EL ON LINE{3}.LINKCODE = GROUP{4}_EL.CODE " + 
						"WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((LINE{7}.FLGDRAW)={8}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 2 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}_EL.* " + 
						"FROM POLY{1} INNER JOIN GROUP{2}_EL ON POLY{3}.LINKCODE = GROUP{4}_EL.CODE " + 
						"WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((POLY{7}.FLGDRAW)={8}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);

					break;
				case 3 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}_EL.* " + 
						"FROM RECT{1} INNER JOIN GROUP{2}_EL ON RECT{3}.LINKCODE = GROUP{4}_EL.CODE " + 
						"WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((RECT{7}.FLGDRAW)={8}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 4 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}_EL.* " + 
						"FROM CIRC{1} INNER JOIN GROUP{2}_EL ON CIRC{3}.LINKCODE = GROUP{4}_EL.CODE " + 
						"WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((CIRC{7}.FLGDRAW)={8}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 5 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}_EL.* " + 
						"FROM TEXT{1} INNER JOIN GROUP{2}_EL ON TEXT{3}.LINKCODE = GROUP{4}_EL.CODE " + 
						"WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((TEXT{7}.FLGDRAW)={8}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 6 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}_EL.* " + 
						"FROM PLOT{1} INNER JOIN GROUP{2}_EL ON PLOT{3}.LINKCODE = GROUP{4}_EL.CODE " + 
						"WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((PLOT{7}.FLGDRAW)={8}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 7 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}_EL.* " + 
						"FROM BITMAP{1} INNER JOIN GROUP{2}_EL ON BITMAP{3}.LINKCODE = GROUP{4}_EL.CODE " + 
						"WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((BITMAP{7}.FLGDRAW)={8}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 8 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}_EL.* " + 
						"FROM SYMBOL{1} INNER JOIN GROUP{2}_EL ON SYMBOL{3}.LINKCODE = GROUP{4}_EL.CODE " + 
						"WHERE (((GROUP{5}_EL.TYPE)={6}) AND ((SYMBOL{7}.FLGDRAW)={8}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				default :
					// Unknown figure types return null before any table is created.
					return null;
			}

			Table = new DataTable();

			DataAdapter.SelectCommand				= Connection.CreateCommand();
			DataAdapter.SelectCommand.CommandText	= strSql;

			try
			{
				DataAdapter.Fill(Table);
			}
			catch(Exception e)	
			{
				DataAdapter.Dispose();
				Connection.Close();
				throw e;	
			}

			DataAdapter.Dispose();
			Connection.Close();

			return Table;

		}

        /// <summary>
        /// ｸﾞﾙｰﾌﾟを開く
        /// </summary>
        /// <param name="strLayer"></param>
        /// <param name="nCityCode"></param>
        /// <param name="nFigureType"></param>
        /// <returns></returns>
		private DataTable OpenGroup(string strLayer, int nCityCode, int nFigureType)
		{
			//レイヤをﾃﾞｰﾀﾍﾞｰｽから開く
			OleDbConnection Connection	= null;
			// Loads GROUP16 rows for one figure type by joining groups, their elements and a
			// geometry table. Types outside 1 to 8 return null.
			OleDbDataAdapter DataAdapter = null;
			DataTable Table;

			string strSql = null;

			try
			{
				//Polygonﾃｰﾌﾞﾙとの接続
				Connection	= new OleDbConnection(strLayer);
			}
			catch(Exception e)
			{
				throw e;
			}

			DataAdapter = new OleDbDataAdapter();

			//***************
			switch(nFigureType)
			{
				case 1 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}.* " + 
						"FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) " + 
						"WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((LINE{10}.FLGDRAW)={11}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 2 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}.* " + 
						"FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) " + 
						"INNER JOIN POLY{5} ON GROUP{6}.LINKCODE = POLY{7}.LINKCODE " + 
						"WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((POLY{10}.FLGDRAW)={11}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 3 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}.* " + 
						"FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) " + 
						"INNER JOIN RECT{5} ON GROUP{6}.LINKCODE = RECT{7}.LINKCODE " + 
						"WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((RECT{10}.FLGDRAW)={11}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 4 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}.* " + 
						"FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) " + 
						"INNER JOIN CIRC{5} ON GROUP{6}.LINKCODE = CIRC{7}.LINKCODE " + 
						"WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((CIRC{10}.FLGDRAW)={11}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 5 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}.* " + 
						"FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) " + 
						"INNER JOIN TEXT{5} ON GROUP{6}.LINKCODE = TEXT{7}.LINKCODE " + 
						"WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((TEXT{10}.FLGDRAW)={11}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 6 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}.* " + 
						"FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) " + 
						"INNER JOIN PLOT{5} ON GROUP{6}.LINKCODE = PLOT{7}.LINKCODE " + 
						"WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((PLOT{10}.FLGDRAW)={11}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 7 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}.* " + 
						"FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) " + 
						"INNER JOIN BITMAP{5} ON GROUP{6}.LINKCODE = BITMAP{7}.LINKCODE " + 
						"WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((BITMAP{10}.FLGDRAW)={11}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				case 8 :
					strSql = string.Format("SELECT " + 
						"GROUP{0}.* " + 
						"FROM (GROUP{1} INNER JOIN GROUP{2}_EL ON GROUP{3}.LINKCODE = GROUP{4}_EL.LINKCODE) " + 
						"INNER JOIN SYMBOL{5} ON GROUP{6}.LINKCODE = SYMBOL{7}.LINKCODE " + 
						"WHERE (((GROUP{8}_EL.TYPE)={9}) AND ((SYMBOL{10}.FLGDRAW)={11}));",
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, 
						RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, RUIJI_LAYER, nFigureType, RUIJI_LAYER, nCityCode
						);
					break;
				default :
					return null;
			}

			Table = new DataTable();

			DataAdapter.SelectCommand				= Connection.CreateCommand();
			DataAdapter.SelectCommand.CommandText	= strSql;

			try
			{
				DataAdapter.Fill(Table);
			}
			catch(Exception e)	
			{
				DataAdapter.Dispose();
				Connection.Close();
				throw e;	
			}

			DataAdapter.Dispose();
			Connection.Close();

			return Table;
		}

		/// <summary>
		/// 属性(M_RUIJI)のﾃｰﾌﾞﾙを開く
		/// </summary>
		/// <param name="strZokusei"></param>
		/// <param name="nCityCode"></param>
		/// <returns></returns>
		private DataTable OpenRuiji(string strZokusei, int nCityCode)
		{
			//属性ﾃﾞｰﾀﾍﾞｰｽから状況類似の全ﾃﾞｰﾀを求める
			OleDbConnection Connection	= null;
			// Loads the whole M_RUIJI table. The city is chosen by which attribute database
			// strZokusei points at, not by a filter.
			OleDbDataAdapter DataAdapter = null;
			DataTable Table;

			string strSql = null;

			try
			{
				//状況類似ﾃｰﾌﾞﾙとの接続
				Connection	= new OleDbConnection(strZokusei);
			}
			catch(Exception e)
			{
				throw e;
			}

			DataAdapter = new OleDbDataAdapter();

			//****************
			//状況類似全てﾃﾞｰﾀを求める
			//-------------
			strSql = string.Format("SELECT * FROM M_RUIJI");

			Table = new DataTable();

			DataAdapter.SelectCommand				= Connection.CreateCommand();
			DataAdapter.SelectCommand.CommandText	= strSql;

			try
			{
				DataAdapter.Fill(Table);
			}
			catch(Exception e)	
			{
				DataAdapter.Dispose();
				Connection.Close();
				throw e;	
			}

			DataAdapter.Dispose();
			Connection.Close();

			return Table;
		}		

        /// <summary>
        /// ポリゴン系のエクスポートを開始する
        /// </summary>
        /// <param name="sKei">系番号</param>
        /// <param name="dtPoly">状況類似ポリゴンテーブル</param>
        /// <param name="dtPolyPt">ポリゴンポイントテーブル</param>
        /// <param name="dtGroupEL">状況類似グループ要素テーブル</param>
        /// <param name="dtRuiji">状況類似属性テーブル</param>
        /// <param name="sps">ポリゴン型ｼｪｲﾌﾟﾌｧｲﾙ入力用ｸﾗｽ</param>
        /// <param name="db">データベースソース</param>
        /// <param name="swErr">エラーログの出力ｺﾝﾄﾛｰﾙ</param>
        /// <returns></returns>
		private int ExportStartPoly(
			short sKei,
			DataTable dtPoly,
			DataTable dtPolyPt,
			DataTable dtGroupEL,
			DataTable dtRuiji,
			ShapePolygons sps,
			DataTable db,
			StreamWriter swErr)
		{
			// Walks every polygon of the city. The element table gives its group, and that group's
			// EL key must match exactly one M_RUIJI row; only then is an attribute row added and
			// the polygon rebuilt from its point rows. Polygons without a group are skipped
			// silently. Those whose group has no attributes are reported through Messaging and
			// swErr and counted. Returns the number of polygon rows visited.
			int nlayer = 0;
            int i = 0;              // POLYのﾙｰﾌﾟ用

			int nMasterLinkCode	= 0;
			int nMasterComCode	= 0;

			ShapePolygon sp	= null;		// 座標格納ｸﾗｽ

			ProgressEventArgs	ev		= null;
			MessageEventArgs	evMsg	= new MessageEventArgs();

			string strLog = null;

			ev		= new ProgressEventArgs();
			ev.RecordCount = dtPoly.Rows.Count;
			ev.Record = 0;

			//######状況類似ポリゴンテーブルを検索########
			foreach (DataRow dr in dtPoly.Rows)
			{
				Application.DoEvents();

				//状況類似ﾎﾟﾘｺﾞﾝのLinkcode
				nMasterLinkCode = (int)dr["LINKCODE"];

				// 状況類似ｸﾞﾙｰﾌﾟ要素を検索してｸﾞﾙｰﾌﾟﾘﾝｸｺｰﾄﾞ(ﾏｽﾀｰﾘﾝｸｺｰﾄﾞ)を求める
				nMasterComCode = GetGroupLinkCode(nMasterLinkCode, (int)ActiveMap.Map.MapObject.UFigureType.uf_Poly, dtGroupEL);

				// A 0 from GetGroupLinkCode means that no single type-2 element references this
				// polygon.
				if (nMasterComCode == 0)
				{
					i += 1;
					ev.Record = i;
					if (Progressing != null) Progressing(this, ev);
					continue;
				}

				// 状況類似ポリゴンの属性データを取得する
				if(SetAttibute(nMasterComCode, dtRuiji, db))
				{
					//ポイント取得
					nlayer = Convert.ToInt32(dr["PTCOUNT"]);
					// PTCOUNT includes the ring separators, matching how ConvertRuijiPoly counted
					// vertices at import.
					sp	= GetPoints(nMasterLinkCode, sKei, dtPolyPt, nlayer);
					if (sp != null)
					{
						sps.PolygonsData.Add(sp);
						sp = null;
					}
				}
				else
				{
                    if(Messaging != null)
                    {
                        evMsg.Lebel = 1;
                        evMsg.MessageString = string.Format("　※状況類似地域のリンクコード[" + RUIJI_LAYER + "-G{0:00000000}]の属性が存在しません。このデータは出力されません。", 
                            nMasterComCode);
                        Messaging(this, evMsg);
                    }

                    // The log line repeats the EL key the lookup expected; group 42 gives
                    // [16-G00000042].
                    strLog = string.Format("状況類似地域ポリゴンのリンクコード[" + RUIJI_LAYER + "-G{0:00000000}]の属性が存在しません。このデータは出力されません。",
						nMasterComCode);
					swErr.WriteLine(strLog);
					swErr.Flush();

					// Counts polygons dropped for missing attributes; ShapeExport(StreamWriter)
					// resets it at the start.
					m_nErrorPolyCount ++;
				}
				i += 1;
				ev.Record = i;
				if (Progressing != null) Progressing(this, ev);
			}
			return i;
		}

		/// <summary>
		/// ポリゴン系のエクスポートを開始する
		/// </summary>
		/// <param name="sKei">系番号</param>
		/// <param name="al">出力する状況類似番号の一覧</param>
		/// <param name="dtPoly">状況類似ポリゴンテーブル</param>
		/// <param name="dtPolyPt">ポリゴンポイントテーブル</param>
		/// <param name="dtGroup">状況類似グループテーブル</param>
		/// <param name="dtGroupEL">状況類似グループ要素テーブル</param>
		/// <param name="dtRuiji">状況類似属性テーブル</param>
		/// <param name="sps">ポリゴン型ｼｪｲﾌﾟﾌｧｲﾙ入力用ｸﾗｽ</param>
		/// <param name="db">データベースソース</param>
		/// <returns></returns>
		private int ExportStartPoly(
			short sKei,
			ArrayList al,
			DataTable dtPoly,
			DataTable dtPolyPt,
			DataTable dtGroup,
			DataTable dtGroupEL,
			DataTable dtRuiji,
			ShapePolygons sps,
			DataTable db)
		{
			// For each requested JKONO, every matching M_RUIJI row yields a group link code parsed
			// from its EL, and each type-2 element of that group becomes a polygon. Each polygon
			// gets its own copy of the attribute row, so a group of two polygons writes two
			// identical attribute rows. Returns the number of JKONOs processed.
			int nEran = 0;

            string strJKONO;

			string strLink;
			string strLinkCode;
			int nLinkCode;

			int nMasterGroupLinkCode = 0;

			int nComCode = 0;

			ShapePolygon sp	= null;		// 座標格納ｸﾗｽ

			ProgressEventArgs	ev		= null;

			ev		= new ProgressEventArgs();
			ev.RecordCount = al.Count;
			ev.Record = 0;

			DataRow[]			     drList;
			ArrayList						alGroupElLinkCode;	// ｸﾞﾙｰﾌﾟ要素のﾘﾝｸｺｰﾄﾞ

			//######状況類似ポリゴンテーブルを検索########
			foreach (string strJkoNoItem in al)
			{
				Application.DoEvents();

				//状況類似ﾎﾟﾘｺﾞﾝのJKONOを取得する
                strJKONO = string.Format("JkoNo='{0}'", strJkoNoItem);
                // Every M_RUIJI row with this JKONO is used, so a JKONO that owns several groups
                // exports all of them.
                drList = dtRuiji.Select(strJKONO);

				for(int i = 0; i < drList.Length; i ++)
				{
					//Linkcodeを開く
					strLink = (string)drList[i]["EL"];

					if(strLink.Length > 0)
					{
						// Takes the eight characters after the first 'G': '16-G00000042' gives
						// '00000042', which converts to 42. An EL with fewer than eight characters
						// after the G throws here.
						strLinkCode = strLink.Substring(strLink.IndexOf('G') + 1, 8);
						nMasterGroupLinkCode = Convert.ToInt32(strLinkCode);
				
						//状況類似に属しているLinkｺｰﾄﾞを求める
						alGroupElLinkCode = m_DataCommon.GetGroupToLinkCode(nMasterGroupLinkCode, (int)ActiveMap.Map.MapObject.UFigureType.uf_Poly, dtGroupEL);
						// GetGroupToLinkCode returns the group's element link codes for the
						// polygon type; a null result skips the group.
						if(alGroupElLinkCode != null)
						{
							for(int k = 0; k < alGroupElLinkCode.Count; k ++)
							{
								nLinkCode = (int)alGroupElLinkCode[k];							

								//状況類似に属しているLinkCode分ﾙｰﾌﾟ
                                nComCode = GetPtCount(nLinkCode, dtPoly);
                                sp = GetPoints(nLinkCode, sKei, dtPolyPt, nComCode);
								// An attribute row is added only for polygons that produced
								// geometry, which keeps the DBF rows paired with the shapes.
								if (sp != null)
								{
									sps.PolygonsData.Add(sp);
									sp = null;
									//ｱｲﾃﾑ保存
									SetAttibuteOne(drList[i], db);
								}
							}
						}
					}
				}

				nEran ++;
				ev.Record = nEran;
				if (Progressing != null) Progressing(this, ev);
			}
			
			return nEran;
		}

		/// <summary>
		/// 文字列系のエクスポートを開始する
		/// </summary>
		/// <param name="sKei">系番号</param>
		/// <param name="dtText">状況類似文字列テーブル</param>
		/// <param name="dtGroupEL">状況類似グループ要素テーブル</param>
		/// <param name="dtRuiji">状況類似属性テーブル</param>
		/// <param name="sps">ﾎﾟｲﾝﾄ型ｼｪｲﾌﾟﾌｧｲﾙ入力用ｸﾗｽ</param>
		/// <param name="db">データベースソース</param>
		/// <param name="swErr">エラーログの出力ｺﾝﾄﾛｰﾙ</param>
		/// <returns></returns>
		private int ExportStartText(
			short sKei,
			DataTable dtText,
			DataTable dtGroupEL,
			DataTable dtRuiji,
			ShapePoints sps,
			DataTable db,
			StreamWriter swErr)
		{
			//---------------------
			//--文字列ﾃｰﾌﾞﾙ
			//--------------------

            int i = 0;

			// Walks every label of the city. Its group must have exactly one M_RUIJI row; then the
			// label's PTX2/PTY2 corner is converted to plane coordinates and stored as a point
			// with an attribute row. Labels without a group are skipped silently, and those
			// without attributes are logged to swErr. Returns the number of label rows visited.
			int nlinkcode;		// 状況類似文字のﾘﾝｸｺｰﾄﾞ
			int nComCode = 0;		// ﾏｽﾀｰﾘﾝｸｺｰﾄﾞ

			ShapePoint sp = null;

			ActiveMap.Map.MapObject.CMapConvert mc = new ActiveMap.Map.MapObject.CMapConvert();

			ProgressEventArgs	ev		= null;

			string strLog = null;

			ev		= new ProgressEventArgs();
			ev.RecordCount = dtText.Rows.Count;
			ev.Record = 0;

			//######状況類似文字テーブルを検索#####
			foreach (DataRow dr in dtText.Rows)
			{
				Application.DoEvents();

				//状況類似文字のLINKCODE
				nlinkcode = (int)dr["LINKCODE"];

				//状況類似ｸﾞﾙｰﾌﾟ要素テーブルを検索　ﾏｽﾀｰﾘﾝｸｺｰﾄﾞ(ｸﾞﾙｰﾌﾟID)を求める
				nComCode = GetGroupLinkCode(nlinkcode, (int)ActiveMap.Map.MapObject.UFigureType.uf_Text, dtGroupEL);

				if (nComCode == 0)
				{
					i += 1;
					ev.Record = i;
					if (Progressing != null) Progressing(this, ev);
					continue;
				}

				//状況類似データを抜き出す
				if(SetAttibute(nComCode, dtRuiji, db))
				{
					//状況類似文字の座標を求める
					int nX = (int)dr["PTX2"];
					int nY = (int)dr["PTY2"];

					//ﾎﾟｲﾝﾄ値を格納
                    int nPointX = 0, nPointY = 0;
                    double dbHeimenX = 0, dbHeimenY = 0;

                    // Map coordinates go to intermediate XY, then to plane coordinates in system
                    // sKei.
                    mc.ConvertMap(nX, nY, ref nPointX, ref nPointY);		// 変換
					ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN(nPointX, nPointY, sKei, ref dbHeimenX, ref dbHeimenY);
					sp = new ShapePoint(1, dbHeimenX, dbHeimenY);
					sps.ShapePointsData.Add(sp);
				}
				else
				{
					strLog = string.Format("状況類似地域文字のリンクコード[" + RUIJI_LAYER + "-G{0:00000000}]の属性が存在しません。このデータは出力されません。",
						nComCode);
					swErr.WriteLine(strLog);
					swErr.Flush();

					m_nErrorPolyCount ++;
				}
				i += 1;
				ev.Record = i;
                if (Progressing != null) Progressing(this, ev);
			}

			return i;
		}

		/// <summary>
		/// 文字列系のエクスポートを開始する
		/// </summary>
		/// <param name="sKei">系番号</param>
		/// <param name="al">出力する状況類似番号の一覧</param>
		/// <param name="dtText">状況類似文字列テーブル</param>
		/// <param name="dtGroup">状況類似グループテーブル</param>
		/// <param name="dtGroupEL">状況類似グループ要素テーブル</param>
		/// <param name="dtRuiji">状況類似属性テーブル</param>
		/// <param name="sps">ﾎﾟｲﾝﾄ型ｼｪｲﾌﾟﾌｧｲﾙ入力用ｸﾗｽ</param>
		/// <param name="db">データベースソース</param>
		/// <returns></returns>
		private int ExportStartText(
			short sKei,
			ArrayList al,
			DataTable dtText,
			DataTable dtGroup,
			DataTable dtGroupEL,
			DataTable dtRuiji,
			ShapePoints sps,
			DataTable db)
		{
			//---------------------
			//--文字列ﾃｰﾌﾞﾙ
			//--------------------

			int nlinkcode;		// 状況類似文字のﾘﾝｸｺｰﾄﾞ

			// For each requested JKONO and each matching M_RUIJI row, finds the group's type-5
			// elements. Each label that appears exactly once in the text table is exported, with
			// one attribute row per label. Returns the number of JKONOs processed.
			int nGorupLinkCode;
			int nEran = 0;

			string strSql;

			ShapePoint sp;
			ActiveMap.Map.MapObject.CIRect lrt = new ActiveMap.Map.MapObject.CIRect();

			ActiveMap.Map.MapObject.CMapConvert mc = new ActiveMap.Map.MapObject.CMapConvert();

			ProgressEventArgs	ev		= null;

			string strLog = null;

			ev		= new ProgressEventArgs();
			ev.RecordCount = al.Count;
			ev.Record = 0;

			DataRow[]			drList;
			DataRow[]			drText;
			ArrayList			alGroupEL;
			
			//######状況類似文字テーブルを検索#####
			foreach (string strJkoNoItem in al)
			{
				Application.DoEvents();

				strLog = string.Format("JkoNo='{0}'", strJkoNoItem);
				drList = dtRuiji.Select(strLog);

				// 属性の数分だけﾙｰﾌﾟ
				for(int i = 0; i < drList.Length; i ++)
				{
					//状況類似ｸﾞﾙｰﾌﾟﾘﾝｸｺｰﾄﾞを求める
					strLog = (string)drList[i]["EL"];

					if(strLog.Length > 0)
					{
						// Same EL parsing as the polygon overload: the eight digits after the
						// first 'G'.
						strSql = strLog.Substring(strLog.IndexOf('G') + 1, 8);
						nGorupLinkCode = Convert.ToInt32(strSql);
				
						// ｸﾞﾙｰﾌﾟﾘﾝｸｺｰﾄﾞから状況類似テーブル(ｸﾞﾙｰﾌﾟ要素の内容)から文字のﾘﾝｸｺｰﾄﾞ取得
						alGroupEL = m_DataCommon.GetGroupToLinkCode(nGorupLinkCode, (int)ActiveMap.Map.MapObject.UFigureType.uf_Text, dtGroupEL);
						if(alGroupEL != null)
						{
							for(int j = 0; j < alGroupEL.Count; j ++)
							{
                                //状況類似要素のﾘﾝｸｺｰﾄﾞﾙｰﾌﾟ　文字は１つしかない
                                nlinkcode = (int)alGroupEL[j];

								//状況類似テーブル(文字テーブル)から属性要素となる値の取得
								strSql = string.Format("LINKCODE={0}", nlinkcode);
								drText = dtText.Select(strSql);

								// A link code that matches no label row, or more than one, is
								// skipped.
								if (drText.Length == 1)
								{	
									int nTeiten1;
									double dbTeiten1;
									//回転角度取得
									nTeiten1 = (short)drText[0]["NORIENTATION"];
									if(nTeiten1 != 0)
									{
										dbTeiten1 = nTeiten1 / 10.0;
									}
									else
									{
										dbTeiten1 = 0;
									}

									//文字の座標を取得
									lrt.Left = (int)drText[0]["PTX2"];
									// The label's second corner becomes the exported point, as in
									// the full export.
									lrt.Top = (int)drText[0]["PTY2"];
									int nPointX = 0, nPointY = 0;
									double dbHeimenX = 0, dbHeimenY = 0;
									mc.ConvertMap(lrt.Left, lrt.Top, ref nPointX, ref nPointY);		// 変換
									ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN(nPointX, nPointY, sKei, ref dbHeimenX, ref dbHeimenY);
									sp = new ShapePoint(1, dbHeimenX, dbHeimenY);
                                    
									sps.ShapePointsData.Add(sp);
									sp = null;

									//状況類似ﾃｰﾌﾞﾙから登録したﾘﾝｸｺｰﾄﾞと一致したものを
									// 属性ﾃｰﾌﾞﾙに格納する
									SetAttibuteOne(drList[i], db);
								}
							}
						}
					}
				}
				nEran ++;
				ev.Record = nEran;
				if (Progressing != null) Progressing(this, ev);
			}

			return nEran;
		}

		/// <summary>
		/// リンクコードの属性ﾃｰﾌﾞﾙから座標の取得するしてﾘｽﾄを取得する。
		/// </summary>
		/// <param name="nLinkCode"></param>
		/// <param name="sKei"></param>
		/// <param name="dtPolyPt"></param>
		/// <param name="nCount"></param>
		/// <returns></returns>
		private ShapePolygon GetPoints(
			int nLinkCode, 
			short sKei,
			DataTable dtPolyPt,
			int nCount)
		{
			// Rebuilds a polygon from its point rows. Values are read in SUBCODE order, ten per
			// row; a (-1, -1) pair ends a ring, and reading stops after nCount values, separators
			// included. Each ring is closed by repeating its first vertex when needed, the rings
			// are reoriented, and every vertex is converted to plane coordinates while the
			// bounding box is tracked. Returns null when no vertex was read.
			ShapePolygon sp = null;
			ArrayList alData = new ArrayList();		// 部品ﾃﾞｰﾀ
			ArrayList alRings = new ArrayList();	// 枠線ごとの座標

			PartsPoints ps = null;				//　ﾎﾟﾘｺﾞﾝ部品団体格納ﾃﾞｰﾀ

			//状況類似ﾎﾟﾘｺﾞﾝﾃﾞｰﾀのﾘﾝｸｺｰﾄﾞから座標値を取得する
			string strSql = null;

			strSql = string.Format("CODE={0}", nLinkCode);

			string strFilter = "SUBCODE ASC";

			DataRow[] drList = dtPolyPt.Select(strSql, strFilter);

			ActiveMap.Map.MapObject.CVertices als = null;
			int nLocation = 0;
            int nX, nY;
			int nCounter = 0;

			foreach (DataRow dr in drList)
			{
				for(int i = 0; i < 10; i ++)
				{
					if(als == null) als = new ActiveMap.Map.MapObject.CVertices();

					nX = (int)dr["PTX" + i.ToString()];	// ポリゴンポイントｉのｘ座標
					nY = (int)dr["PTY" + i.ToString()];	// ポリゴンポイントｉのｙ座標

					// End of a ring: close it by appending the first vertex unless the last one
					// already equals it (CVertices indexes from 1), then start a new ring. The
					// separator counts toward nCount because the import counted it as a vertex.
					if((nX == -1) && (nY == -1))		// 値が-1のとき枠線引き終了
					{
						int nStartX = als[1].X;
						int nStartY = als[1].Y;
						if (nStartX != als[als.Count].X || nStartY != als[als.Count].Y)
						{
							als.Add(nStartX, nStartY);
						}
						nLocation += als.Count;
						alRings.Add(als);
						als = null;
						nCounter += 1;
					}
					else
					{
						als.Add(nX, nY);
						nCounter += 1;
						// Stops once the stored count is reached, so the zero padding of the last
						// row is not read. For example, 23 stored values end at the third value of
						// row 2.
						if(nCounter == nCount)	// 規定個数分読み込めば終了
							break;
					}
				}
			}				

			// The last ring has no trailing separator, so it is closed and added here.
			if(als != null)
			{
				if(als.Count > 0)
				{
					int nStartX = als[1].X;
					int nStartY = als[1].Y;
					if (nStartX != als[als.Count].X || nStartY != als[als.Count].Y)
					{
						als.Add(nStartX, nStartY);
					}
					nLocation += als.Count;
					alRings.Add(als);
				}
			}

            // クロスの向きを変更
            ArrayList alD = new ArrayList();
            // The first ring is treated as the outer boundary: it is kept if RIGHT-handed and
            // reversed if LEFT. Every later ring gets the opposite treatment. NON, or an exception
            // from GetHanded, keeps the ring's vertex order.
            int nWidth = 0;
            foreach (ActiveMap.Map.MapObject.CVertices al in alRings)
            {
                ActiveMap.Map.MapFigure.FigureHanded fh;
                if (nWidth == 0)    // 外周線
                {
                    // 向きの取得
                    try
                    {
                        fh = ActiveMap.Map.MapFigure.CCalculation.GetHanded(al, true);
                    }
                    catch (Exception)
                    {
                        fh = ActiveMap.Map.MapFigure.FigureHanded.NON;
                    }

                    switch (fh)
                    {
                        case ActiveMap.Map.MapFigure.FigureHanded.NON:
                            ActiveMap.Map.MapObject.CVertices sPoly1 = new ActiveMap.Map.MapObject.CVertices();
                            al.CopyTo(sPoly1);
                            alD.Add(sPoly1);
                            sPoly1 = null;
                            break;

                        case ActiveMap.Map.MapFigure.FigureHanded.RIGHT:
                            ActiveMap.Map.MapObject.CVertices sPoly2 = new ActiveMap.Map.MapObject.CVertices();
                            al.CopyTo(sPoly2);
                            alD.Add(sPoly2);
                            sPoly2 = null;
                            break;

                        case ActiveMap.Map.MapFigure.FigureHanded.LEFT:
                            ActiveMap.Map.MapObject.CVertices sPoly3 = ActiveMap.Map.MapFigure.CCalculation.ReverseHanded(al, al.Count);
                            alD.Add(sPoly3);
                            sPoly3 = null;
                            break;
                    }
                }
                else    // 外周線以外
                {
                    // 向きの取得
                    try
                    {
                        fh = ActiveMap.Map.MapFigure.CCalculation.GetHanded(al);
                    }
                    catch (Exception)
                    {
                        fh = ActiveMap.Map.MapFigure.FigureHanded.NON;
                    }

                    switch (fh)
                    {
                        case ActiveMap.Map.MapFigure.FigureHanded.NON:
                            ActiveMap.Map.MapObject.CVertices sPoly1 = new ActiveMap.Map.MapObject.CVertices();
                            al.CopyTo(sPoly1);
                            alD.Add(sPoly1);
                            sPoly1 = null;
                            break;

                        case ActiveMap.Map.MapFigure.FigureHanded.RIGHT:
                            ActiveMap.Map.MapObject.CVertices sPoly2 = ActiveMap.Map.MapFigure.CCalculation.ReverseHanded(al, al.Count);
                            alD.Add(sPoly2);
                            sPoly2 = null;
                            break;

                        case ActiveMap.Map.MapFigure.FigureHanded.LEFT:
                            ActiveMap.Map.MapObject.CVertices sPoly3 = new ActiveMap.Map.MapObject.CVertices();
                            al.CopyTo(sPoly3);
                            alD.Add(sPoly3);
                            sPoly3 = null;
                            break;
                    }
                }
                nWidth++;
            }

            // 座標地生成
            nCounter = 0;
            double dbX = 0, dbY = 0, minX = 0, minY = 0, maxX = 0, maxY = 0;
            // Converts each map vertex with ConvertMap and XYtoHEIMEN in system sKei while
            // updating the minimum and maximum. An else-if is enough because, once min ≤ max, one
            // value cannot fall below the minimum and above the maximum at the same time.
            ActiveMap.Map.MapObject.CMapConvert cmc = new ActiveMap.Map.MapObject.CMapConvert();
            foreach (ActiveMap.Map.MapObject.CVertices al in alD)    
            {
                foreach (ActiveMap.Map.MapObject.IVertex ap in al)
                {
                    if (ps == null)
                    {
                        ps = new PartsPoints();
                    }
                    int nPointX = 0, nPointY = 0;
                    cmc.ConvertMap(ap.X, ap.Y, ref nPointX, ref nPointY);		// 変換
                    ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN(nPointX, nPointY, sKei, ref dbX, ref dbY);
                    // RECTﾃﾞｰﾀ作成
                    if (nCounter == 0)
                    {
                        minX = maxX = dbX;
                        minY = maxY = dbY;
                    }
                    else
                    {
                        if (dbX < minX)
                        {
                            minX = dbX;
                        }
                        else if (dbX > maxX)
                        {
                            maxX = dbX;
                        }

                        if (dbY < minY)
                        {
                            minY = dbY;
                        }
                        else if (dbY > maxY)
                        {
                            maxY = dbY;
                        }
                    }

                    ps.PartsData.Add(new DPoint(dbX, dbY));
                    nCounter += 1;
                    // nLocation is the total of all closed ring sizes, so conversion stops after
                    // the last ring vertex. Each ring becomes one part.
                    if (nCounter == nLocation)
                        break;
                }
                if(ps.PartsData.Count > 0)
                {
                    alData.Add(ps);
                    ps = null;
                }
                if(nCounter == nLocation)
                    break;
            }

			if(alData.Count > 0)
			{
                // Shape type 5 (polygon) with the tracked extent.
                sp = new ShapePolygon(5, minX, minY, maxX, maxY, alData);
			}

			return sp;
		}


		/// <summary>
		/// ﾏｽﾀｰﾘﾝｸｺｰﾄﾞの取得
		/// </summary>
		/// <param name="nLinkCode"></param>
		/// <param name="nType"></param>
		/// <param name="dt"></param>
		/// <returns></returns>
		private int GetGroupLinkCode(
			int nLinkCode, 
			int nType,
			DataTable dt)
		{
			// Finds the group element with this figure type and element CODE and returns its group
			// LINKCODE. No match, or more than one, returns 0, which the callers treat as
			// ungrouped.
			int nMasterLinkCode = 0;

			string strSql = null;

			strSql = string.Format("TYPE={0} AND CODE={1}", nType, nLinkCode);
			DataRow[] dr = dt.Select(strSql);
			if (dr.Length == 1)
			{
                nMasterLinkCode = (int)dr[0]["LINKCODE"];
			}
			return nMasterLinkCode;
		}

		/// <summary>
		/// ｸﾞﾙｰﾌﾟリンクコードから状況類似から一致する属性を取得する
		/// </summary>
		/// <param name="nLinkCode"></param>
		/// <param name="dtRuiji"></param>
		/// <param name="db"></param>
		/// <returns></returns>
		private bool SetAttibute(
			int nLinkCode,
			DataTable dtRuiji,
			DataTable db)
		{
			//状況類似のリンクコードと属性ﾘﾝｸｺｰﾄﾞが合致するものを抽出する
			string strEL;

			// Builds the EL key from the group link code (42 gives '16-G00000042') and requires
			// exactly one M_RUIJI row with that key. The row is copied into a new DBF row. Zero or
			// several matches add nothing and return false.
			strEL = string.Format("{0}-G{1:00000000}", RUIJI_LAYER, nLinkCode);

			string strSql;

			strSql = string.Format("EL='{0}'", strEL);
			DataRow[] dr = dtRuiji.Select(strSql);
			if (dr.Length == 1)
			{
				DataRow space = db.NewRow();

				space["EL"]		= dr[0]["EL"];
				space["XMAX"]	= dr[0]["XMAX"];
				space["YMAX"]	= dr[0]["YMAX"];
				space["XMIN"]	= dr[0]["XMIN"];
				space["YMIN"]	= dr[0]["YMIN"];
				space["LTP"]	= dr[0]["LTP"];

				// LAY, ANG and POINT are not taken from M_RUIJI; every exported row gets these
				// fixed values.
				space["LAY"]	= 400;
				space["ANG"]	= 0;
				space["POINT"]	= 7;

				space["JKONO"]	= dr[0]["JKONO"];
				// M_RUIJI stores these attributes under Japanese column names; they map here to
				// the short DBF field names defined in SetDBaseFields.
				space["YOUTO"]	= dr[0]["用途地域"];
				space["JITEN_K"]= dr[0]["時点修正率FLG"];
				space["JITEN_1"]= dr[0]["時点修正率1"];
				space["JITEN_2"]= dr[0]["時点修正率2"];
				space["JITEN_3"]= dr[0]["時点修正率3"];
				space["GAIRO_N"]= dr[0]["主要街路路線番号"];

				// The row is appended to the DBF table, and its position pairs it with the shape
				// the caller adds next.
				db.Rows.Add(space);
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 検索したｴﾝﾄﾘｰから状況類似の１件分の属性を格納する
		/// </summary>
		/// <param name="dr">検索したｴﾝﾄﾘｰ</param>
		/// <param name="db"></param>
		/// <returns></returns>
		private bool SetAttibuteOne(
			DataRow dr, 
			DataTable db)
		{
			// Same copy as SetAttibute, for a row the caller has already found, without the
			// uniqueness check. A null row adds nothing and returns false.
			if(dr == null)
			{
				return false;
			}

			DataRow space = db.NewRow();

			space["EL"]		= dr["EL"];
			space["XMAX"]	= dr["XMAX"];
			space["YMAX"]	= dr["YMAX"];
			space["XMIN"]	= dr["XMIN"];
			space["YMIN"]	= dr["YMIN"];
			space["LTP"]	= dr["LTP"];

			space["LAY"]	= 400;
			space["ANG"]	= 0;
			space["POINT"]	= 7;

			space["JKONO"]	= dr["JKONO"];
			space["YOUTO"]	= dr["用途地域"];
			space["JITEN_K"]= dr["時点修正率FLG"];
			space["JITEN_1"]= dr["時点修正率1"];
			space["JITEN_2"]= dr["時点修正率2"];
			space["JITEN_3"]= dr["時点修正率3"];
			space["GAIRO_N"]= dr["主要街路路線番号"];

			db.Rows.Add(space);

			return true;
		}

		/// <summary>
		/// テキストを開く
		/// </summary>
		/// <param name="strLayer"></param>
		/// <param name="nCityCode"></param>
		/// <returns></returns>
		private DataTable OpenText(string strLayer, int nCityCode)
		{
			//レイヤをﾃﾞｰﾀﾍﾞｰｽから開く
			OleDbConnection Connection	= null;
			// Loads every TEXT16 column for the city. The exports read LINKCODE, PTX2, PTY2 and
			// NORIENTATION from it.
			OleDbDataAdapter DataAdapter = null;
			DataTable Table;

			string strSql = null;

			try
			{
				//Textﾃｰﾌﾞﾙとの接続
				Connection	= new OleDbConnection(strLayer);
			}
			catch(Exception e)
			{
				throw e;
			}

			DataAdapter = new OleDbDataAdapter();

			strSql = string.Format("SELECT * FROM TEXT{0} WHERE FLGDRAW={1}", 
				RUIJI_LAYER, nCityCode);

			Table = new DataTable();

			DataAdapter.SelectCommand				= Connection.CreateCommand();
			DataAdapter.SelectCommand.CommandText	= strSql;

			try
			{
				DataAdapter.Fill(Table);
			}
			catch(Exception e)	
			{
				DataAdapter.Dispose();
				Connection.Close();
				throw e;	
			}

			DataAdapter.Dispose();
			Connection.Close();

			return Table;
		}

		/// <summary>
		/// ﾎﾟｲﾝﾄ数を求める
		/// </summary>
		/// <param name="nLinkCode"></param>
		/// <param name="dtPoly"></param>
		/// <returns></returns>
		private int GetPtCount(
			int nLinkCode,
			DataTable dtPoly)
		{
			// Returns the PTCOUNT of the single POLY16 row with this link code, or 0 when there is
			// no such row or more than one.
			int nPtCount = 0;

			string strSql;
            strSql = string.Format("LINKCODE={0}", nLinkCode);

			DataRow[] dr = dtPoly.Select(strSql);
			if (dr.Length == 1)
			{
                nPtCount = Convert.ToInt32(dr[0]["PTCOUNT"]);
			}

			return nPtCount;
		}

		/// <summary>
		/// ログの吐き出し
		/// </summary>
		private void ExportLog()
		{
			String strFile = string.Format("{0}\\log\\出力\\{1}状況類似地域.Log", m_DataCommon.BasePath, CityCode);
			if(m_LogBuffer.Length > 0) OutputLog(strFile);
		}

		/// <summary>
		/// ログの吐き出し
		/// </summary>
		private void ImportLog()
		{
			// The log path is BasePath\log\読み込み\ followed by the city code without padding and a
			// fixed suffix; city 1234 gives '1234状況類似地域.Log'. Nothing is written when the buffer
			// is empty.
			String strFile = System.IO.Path.Combine(m_DataCommon.BasePath, "log", "読み込み", CityCode + "状況類似地域.Log");
			if(m_LogBuffer.Length > 0) OutputLog(strFile);
		}

        /// <summary>
		/// ログの吐き出し
        /// </summary>
        private void OutputLog(string strFileName)
        {
            string strOutFolder;
            StreamWriter swLog;

            // Creates the folder if it does not exist, then overwrites the file in Shift-JIS. Line
            // feeds are converted to CR LF inside the buffer itself, so the buffer's contents
            // change.
            strOutFolder = Path.GetDirectoryName(strFileName);
            bool bExists = Directory.Exists(strOutFolder);
            if (!bExists)
            {
                Directory.CreateDirectory(strOutFolder);
            }

            swLog = new StreamWriter(strFileName, false, Encoding.GetEncoding("sjis"));
			if(m_LogBuffer.Length > 0)
			{
				m_LogBuffer.Replace("\n", "\r\n");
				swLog.Write(m_LogBuffer.ToString());
				swLog.Close();
			}
        }

    }
}
