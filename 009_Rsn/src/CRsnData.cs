/*
 * Loads, edits, saves and deletes the attributes of one route-value line figure, which are kept as
 * strings and stored in an OLE DB table whose rows are matched on the EL column. The base-class
 * field m_LinkCode is the row key for every query. Clicking a figure goes through ResultData and
 * GetRsnDataShow, then GetRsnData and GetRsnDataRread, which fill the fields before an attribute
 * form or past-list form opens. The form writes changes back through Insert or Update, which both
 * call the private Update(mode); in Add mode that first calls AddTable to insert a row holding
 * only EL. The closed handlers release the forms and may end the edit through EditFigureEnd.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Rsn.UIForm;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/**********************************************************
	 * 路線価線属性の取得、表示、保存の処理を記述します。
	 **********************************************************/

	/// <summary>
	/// 路線価図用路線価情報クラス
	/// </summary>
	public class CRsnData : CCommonData
	{
		// 路線価
		private string m_RsnNum = "";

		/// <summary>路線価</summary>
		public string RsnNum
		{
			// m_RsnNum is read from and written to the 路線番号 column. The Num override also returns
			// it, and IsExistNum searches on it.
			get{return m_RsnNum;}
			set{m_RsnNum = value;}
		}

		// 状況類似地区番号
		private string m_RuijiNum = "";

		/// <summary>状況類似地区番号</summary>
		public string RuijiNum
		{
			get{return m_RuijiNum;}
			set{m_RuijiNum = value;}
		}

		// 路線価
		private string m_RsnPrice = "";

		/// <summary>路線価</summary>
		public string RsnPrice
		{
			get{return m_RsnPrice;}
			set{m_RsnPrice = value;}
		}
	
		// 時点修正率
		private string[] m_Jiten;

		/// <summary>時点修正率1</summary>
		public string Jiten1
		{
			// The three rate properties share one three-slot array made in the constructor. Clear
			// empties them, and GetRsnDataRread fills them from 時点修正率1 to 時点修正率3 as text.
			get{return m_Jiten[0];}
			set{m_Jiten[0] = value;}
		}
		
		/// <summary>時点修正率2</summary>
		public string Jiten2
		{
			get{return m_Jiten[1];}
			set{m_Jiten[1] = value;}
		}

		/// <summary>時点修正率3</summary>
		public string Jiten3
		{
			get{return m_Jiten[2];}
			set{m_Jiten[2] = value;}
		}

		// 時点修正率フラグ
		private string m_JitenFlg = "";

		/// <summary>主要街路フラグ</summary>
		private string m_GairoFlg = "";

		/// <summary>主要街路フラグ</summary>
		public string GairoFlg
		{
			get{return m_GairoFlg;}
			set{m_GairoFlg = value;}
		}

		/// <summary>
		/// Saved unchanged as text in 用途区分. The selectable values are loaded into m_YoutoList.
		/// </summary>
		private string m_Youto = "";


		/// <summary>用途区分</summary>
		public string Youto
		{
			get{return m_Youto;}
			set{m_Youto = value;}
		}

		// 総括格差率
		private string m_SouKakusa;

		/// <summary>総合調整格差率</summary>
		private string m_TyoseiKakusa;

		/// <summary>新路線価</summary>
		private string m_NewRsnPrice;

		/// <summary>総括格差率</summary>
		public string SouKakusa
		{
			get { return m_SouKakusa; }
			set { m_SouKakusa = value; }
		}

		/// <summary>新路線価</summary>
		public string NewRsnPrice
		{
			get { return m_NewRsnPrice; }
			set { m_NewRsnPrice = value; }
		}

		/// <summary>総合調整格差率</summary>
		public string TyoseiKakusa
		{
			get { return m_TyoseiKakusa; }
			set { m_TyoseiKakusa = value; }
		}

		/// <summary>
		/// 時点修正価格額
		/// </summary>
		private string[] m_JitenPrice;
		/// <summary>時点修正1価格額</summary>
		public string JitenPrice1
		{
			// Unlike the rate slots, the price slots are converted with Convert.ToInt32 on save.
			// "15000" becomes 15000, while "15,000" throws a FormatException.
			get { return m_JitenPrice[0]; }
			set { m_JitenPrice[0] = value; }
		}

		/// <summary>時点修正2価格額</summary>
		public string JitenPrice2
		{
			get { return m_JitenPrice[1]; }
			set { m_JitenPrice[1] = value; }
		}

		/// <summary>時点修正3価格額</summary>
		public string JitenPrice3
		{
			get { return m_JitenPrice[2]; }
			set { m_JitenPrice[2] = value; }
		}

		/// <summary>主要街路リスト</summary>
		public ArrayList m_GairoList = new ArrayList();

		/// <summary>用途区分リスト</summary>
		public ArrayList m_YoutoList = new ArrayList();

		/**
		 * 一時変数
		 **/
		private string	m_ConStr = "";

		/// <summary>
		/// Shared helper taken from the edit figure. It supplies connections, city checks,
		/// display-text clearing and the current edit city.
		/// </summary>
		private CRsnCommon	m_RsnCommon;

		/// <summary>
		/// Owning editor. It provides the map control, the main form used as dialog owner, the edit
		/// operation mode and EditFigureEnd.
		/// </summary>
		private CEditFigure	m_EditFigure;

		/// <summary>
		/// Attribute form while it is open. It is null otherwise, and its closed handler sets it
		/// back to null.
		/// </summary>
		private Rsn.UIForm.frmAttRsn m_frmAttRsn;

		/// <summary>
		/// Requested form mode. GetRsnDataShow may pass View to the forms instead, without changing
		/// this field.
		/// </summary>
		private FormMode	m_Mode;

		/// <summary>
		/// Last figure shown by GetRsnDataShow.
		/// </summary>
		private CAMObject	m_am;

		/// <summary>
		/// Table named in the SQL of Delete, UpdateByRij, Update, AddTable, GetRsnDataRread,
		/// IsExistNum and IsExistGairoFlg. It is "M_ROSEN" unless the tblname constructor replaces
		/// it.
		/// </summary>
		private string		m_RsnTblName;	// テーブル名

		/// <summary>
		/// Table built by MakeRsnDataList for the past-list form. It is disposed before each
		/// rebuild.
		/// </summary>
		private DataTable	m_ListDispTbl;

		/// <summary>
		/// Past-list form. GetRsnDataShow closes it whenever it opens an attribute form, and closes
		/// the attribute form whenever it opens this one.
		/// </summary>
		private frmRsnPastList	m_frmPastList=null;
		/// <summary>
		/// Source of the JitenRow that GetRsnDataRread fills with price and rate text.
		/// </summary>
		private JitenTable		m_dtJiten;

		/// <summary>
		/// Filled during a read only when CRsnCommon.CombinRsnFlg is set.
		/// </summary>
		private CRsnDataCombin	m_CombinData;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CRsnData(CEditFigure EditFigure)
		{
			// The other constructors chain here first, so these assignments always run before a
			// mode or table name is applied.
			m_EditFigure = EditFigure;
			MapCtrl MapControl1 = m_EditFigure.RsnCommon.MapCtrl1;
			m_RsnCommon = m_EditFigure.RsnCommon;

			// Every indexed property, Clear and the save and read methods index these arrays. Each
			// holds exactly three slots, one for each rate, price or base year.
			m_Jiten = new String[3];
			m_JitenPrice = new String[3];
			m_Kikan = new String[3];
			// Default table; the string constructor overrides it after this line runs.
			m_RsnTblName = "M_ROSEN";
			m_dtJiten = new JitenTable(m_RsnCommon);
			m_CombinData = new CRsnDataCombin();
		}
	
		/// <summary>
		/// Runs the main constructor first, then stores the mode that AddData and GetRsnDataShow
		/// pass to the forms.
		/// </summary>
		public CRsnData(CEditFigure EditFigure,FormMode	mode):this(EditFigure)
		{
			m_Mode = mode;
		}

		/// <summary>
		/// Runs the main constructor first, then points every query that uses m_RsnTblName at
		/// another table.
		/// </summary>
		public CRsnData(CEditFigure EditFigure,string tblname):this(EditFigure)
		{
			m_RsnTblName = tblname;
		}

		/// <summary>
		/// CRsnCommon
		/// </summary>
		public CRsnCommon RsnCommon
		{
			get{return m_RsnCommon;}
		}

		// 編集モード
		/// <summary>編集モード</summary>
		public FormMode Mode
		{
			get{return m_Mode;}
			set{m_Mode = value;}
		}

		public CRsnDataCombin CombinData
		{
			get{return m_CombinData;}
		}

		/// <summary>
		/// 結合されている古いデータか
		/// </summary>
		public bool IsOldCombin
		{
			// m_CombinData is refreshed only when GetRsnDataRread runs with
			// CRsnCommon.CombinRsnFlg true. Otherwise this reports the state of the object made in
			// the constructor.
			get{
				return m_CombinData.IsOldData;
			}
		}

		private string[] m_Kikan;

		/// <summary>格差年1</summary>
		public string Kikan1
		{
			// The base years come from GetJitenKikan when SetMode(Add) runs, and from the
			// CRsnAttCmn static fields after each read.
			get{return m_Kikan[0];}
			set{m_Kikan[0] = value;}
		}
		
		/// <summary>格差年2</summary>
		public string Kikan2
		{
			get{return m_Kikan[1];}
			set{m_Kikan[1] = value;}
		}

		/// <summary>格差年3</summary>
		public string Kikan3
		{
			get{return m_Kikan[2];}
			set{m_Kikan[2] = value;}
		}
	
		/// <summary>取得データ種類</summary>
		public override DataKind Type
		{
			get{return DataKind.Rsn;}
		}

		/// <summary>図形番号</summary>
		public override string Num
		{
			// Same backing field as RsnNum, so setting either one changes both.
			get{return m_RsnNum;}
			set{m_RsnNum = value;}
		}

		/// <summary>主要街路フラグ部分をBool型で表したもの</summary>
		public override bool IsFlag
		{
			get
			{
				// Only the exact text "1" counts. Null, empty or any other value gives false.
				if(GairoFlg == "1") return true;
				return false;
			}
		}

		/// <summary>
		/// true:OK(更新や追加を行った後)
		/// </summary>
		public override DialogResult drRsn
		{
			get{return base.drRsn;}
		}

		/// <summary>
		/// 表示・非表示
		/// </summary>
		public override bool Visible{
			get{
				// With no attribute form open, reads give false and writes are ignored.
				if(m_frmAttRsn == null) return false;
				return m_frmAttRsn.Visible;
			}
			set{
				if(m_frmAttRsn != null)
					m_frmAttRsn.Visible = value;
			}
		}

		/// <summary>
		/// フィールドクリア
		/// </summary>
		public override void Clear()
		{
			// Only the attribute fields are reset. m_CityCode, m_LinkCode and the two choice lists
			// are left as they are.
			m_RsnNum = "";
			m_RuijiNum = "";
			m_RsnPrice = "";
			m_JitenFlg = "";
			m_GairoFlg = "";
			m_Youto = "";
			m_SouKakusa = "";
			m_TyoseiKakusa = "";
			m_NewRsnPrice = "";

			for(int i = 0;i<m_Jiten.Length;i++)
				m_Jiten[i] = "";
			// m_JitenPrice has the same three slots as m_Jiten, so the m_Jiten bound covers it.
			for(int i = 0;i<m_Jiten.Length;i++)
				m_JitenPrice[i] = "";
			for(int i = 0;i<m_Kikan.Length;i++)
				m_Kikan[i] = "";
		}

		/// <summary>
		/// モードの設定
		/// </summary>
		/// <param name="mode"></param>
		public override void SetMode(FormMode mode)
		{
			m_Mode = mode;	// 編集モードセット

			// Only Add does any work. View and Edit rely on values already loaded by a read.
			switch(m_Mode)
			{
				case FormMode.Add:	// 新規入力
					// Clear runs first so a new entry starts empty. The rate flag and three base
					// years are then taken for the edit city through the out parameters.
					Clear();
					/** 時点修正地区設定 **/
					m_JitenFlg = m_RsnCommon.GetJitenKikan(m_RsnCommon.EditCityCode,out m_Kikan[0],out m_Kikan[1],out m_Kikan[2]);

					CRsnAttCmn.GetYoutoList(this.m_YoutoList);
					CRsnAttCmn.GetGairoList(this.m_GairoList);
					break;

				case FormMode.View:	// 参照
					break;

				case FormMode.Edit:	// 編集
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// 新規登録
		/// </summary>
		public override bool Insert()
		{
			// Goes through Update(Add), which inserts a row holding only EL before filling it.
			return Update(FormMode.Add);
		}

		/// <summary>
		/// 更新
		/// </summary>
		public override bool Update()
		{
			// Goes through Update(Edit), which returns false when no row with this EL exists.
			return Update(FormMode.Edit);
		}

		/// <summary>
		/// 削除
		/// </summary>
		public override void Delete()
		{
			string	ConStr,strSQL;
			OleDbConnection	conn;
			OleDbCommand	cmd;

			// Uses m_CityCode, which Update or a read sets, so the delete targets the city last
			// saved or read.
			ConStr = CRsnCommon.GetConStr(this.m_CityCode,true);
			conn = new OleDbConnection(ConStr);
			// If opening fails, the connection is disposed and the error is passed to the caller.
			try{
				conn.Open();
			}
			catch{
				conn.Dispose();
				throw;
			}

			cmd = conn.CreateCommand();

			// Both deletes share one command and connection. Parameters are cleared before each so
			// only one EL value is bound.
			try{
				
				//描画テーブルから削除
				strSQL = "DELETE FROM " + m_RsnTblName
					+ " WHERE "	+ "EL"	+"=?";

				cmd.CommandText = strSQL;
				cmd.Parameters.Clear();
				// A null link code is sent as an empty string, so it matches rows whose EL is
				// empty rather than binding null.
				cmd.Parameters.AddWithValue("EL", m_LinkCode ?? "");
				cmd.ExecuteNonQuery();

				//要因テーブルから削除
				strSQL = "DELETE FROM M_要因 "
					+ " WHERE "	+ "EL"	+"=?";

				cmd.CommandText = strSQL;
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("EL", m_LinkCode ?? "");
				cmd.ExecuteNonQuery();
			}
			finally{
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
			}

			//街路をNULLに
			if(GairoFlg == "1"){
				CJkoData.SetGairoNull(m_RsnNum,m_CityCode);
			}
		}

		/// <summary>
		/// クリックされた図形の属性をフォームに表示します。
		///
		/// （CEditFigureから呼ばれる）
		/// </summary>
		/// <param name="am">表示する図形</param>
		public override void ResultData(CAMObject am)
		{
			// A null figure is ignored; other filtering happens in GetRsnDataShow.
			if(am == null) return;
			GetRsnDataShow(am);
		}

		/// <summary>
		/// 現在結合されている図形の属性を取得する
		/// </summary>
		public override void GetData()
		{
			try{
				// Reads from the edit city's database using the current link code. Any failure is
				// replaced by one generic message and is not rethrown.
				GetRsnData( m_EditFigure.RsnCommon.EditCityCode,m_LinkCode);
			}
			catch{
				CRsnCommon.ShowErrMessage(new Exception("路線価線属性の取得に失敗しました。"));
			}
		}

		/// <summary>
		/// 相続税路線価更新終了時に呼ばれる
		/// 
		/// フォームを閉じます。
		/// </summary>
		public override void GetDataEnd()
		{
			// Closing each form fires its closed handler, which detaches and disposes it and sets
			// its field to null.
			if(m_frmAttRsn != null) m_frmAttRsn.Close();
			if(m_frmPastList != null) m_frmPastList.Close();
		}

		/// <summary>
		/// 図形属性入力フォームを表示する
		/// </summary>
		/// <returns></returns>
		public override DialogResult AddData()
		{
			// An existing form is reused. The closed handler is attached once, when the form is
			// created, and it records the dialog result and releases the form.
			if(m_frmAttRsn == null){
				m_frmAttRsn = new Rsn.UIForm.frmAttRsn(m_Mode,this);
				m_frmAttRsn.Owner = (Form)m_EditFigure.RsnCommon.MainForm;
				m_frmAttRsn.Closed += new EventHandler(m_frmAttRsn_Closed);
			}
			return m_frmAttRsn.ShowDialog(m_EditFigure.RsnCommon.MainForm);
		}

		/// <summary>
		/// 図形タイプを返す
		/// </summary>
		/// <returns></returns>
		public override FigureType GetFigureType()
		{
			return FigureType.Rsn;
		}

		/// <summary>
		/// 状況類似地区の属性情報が更新された場合、路線価線属性を更新する
		/// </summary>
		public override void UpdateByRij(int CityCode,CAMObjects ams,CJkoData JkoData)
		{
			// Does nothing without figures or district data.
			if(ams == null || JkoData==null) return;

			OleDbConnection Conn;
			OleDbDataAdapter Da;
				
			DataTable dt = new DataTable(m_RsnTblName);
			DataRow dr = null;

				
			// The connection comes from RsnCommon.GetConnection and is not closed here. The
			// adapter opens and closes it around Fill and Update if it is closed.
			Conn = m_EditFigure.RsnCommon.GetConnection(CityCode,true);	//区域内
			OleDbCommand cmd1 = Conn.CreateCommand();
			OleDbCommand cmd2 = Conn.CreateCommand();

			// Prepares the UPDATE command with parameters bound to source columns, so Da.Update
			// reads each value from the modified row.
			SetUpdateParamByRij(cmd2);

			Da = new OleDbDataAdapter();
			Da.UpdateCommand = cmd2;
			Da.SelectCommand = cmd1;
				
			try{
				foreach(CAMObject am in ams){
					// Fill appends rows, so the table must be cleared for each figure. Without
					// this, Rows[0] would still be the previous figure's row.
					dt.Clear();

					// Only rows with no district number are selected. A figure whose row has
					// 状況類似番号 '' is updated with JkoData.JkoNo, while one already holding 'A1'
					// returns no row and is left untouched.
					cmd1.CommandText = "SELECT "
						+"状況類似番号"+ ", "
						+"用途区分"
						+ "," + "時点修正率1"
						+ ", " + "時点修正率2"
						+ "," + "時点修正率3"+ ","
						+"EL" + " "
						+ "FROM " + m_RsnTblName + " "
						+ "WHERE "	+"EL"+"=? AND "
						+ "("+"状況類似番号" + " IS NULL OR " + "状況類似番号" + "='')";
					cmd1.Parameters.Clear();
					cmd1.Parameters.AddWithValue("EL", am.LinkCode ?? "");
					Da.Fill(dt);

					// Only the first matching row is changed.
					if(dt.Rows.Count >= 1){
						dr = dt.Rows[0];

						//カタログにある情報はすべて変わっているものとして
						dr["状況類似番号"] = JkoData.JkoNo;
						dr["用途区分"] = JkoData.Yuto;	//1:I 2:H 3:S 4:C 5:K 6:M
						dr["時点修正率1"] = JkoData.Jiten1;
						dr["時点修正率2"] = JkoData.Jiten2;
						dr["時点修正率3"] = JkoData.Jiten3;

						// Every selected row has been edited just above, so its Modified state
						// makes the adapter run cmd2 with these values and the row's EL.
						Da.Update(dt);
					}
				}
			}
			finally{
				dt.Dispose();
				cmd2.Dispose();
				cmd1.Dispose();
				Da.Dispose();
			}
		}

		/// <summary>
		/// 状況類似地区の図形が削除された場合、属性情報を変更する
		/// </summary>
		/// <param name="CityCode"></param>
		/// <param name="RijNum"></param>
		public override void SetRijNull(int CityCode,string RijNum)
		{
			OleDbConnection Conn;

			//区域内
			Conn = m_EditFigure.RsnCommon.GetConnection(CityCode,true); 
		
			// The table name comes from GetTableName rather than m_RsnTblName, and the connection
			// is shared and left open.
			using(OleDbCommand cmd = Conn.CreateCommand())
			{
				String tblname = m_EditFigure.RsnCommon.GetTableName(DataKind.Rsn);

				// Clears the district on every row of the city that holds the removed number. The
				// city code is padded to five digits, so 123 becomes '00123'.
				cmd.CommandText = "UPDATE "+ tblname +" "
					+ "SET "	+"状況類似番号"	+"=NULL "
					+ "WHERE "	+"状況類似番号"	+"=?"
					+ " AND "	+"CODE"				+"='"+	CityCode.ToString("00000")+"'";
				cmd.Parameters.AddWithValue("状況類似番号", RijNum ?? "");
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Only the attribute form is closed here; its closed handler does the cleanup.
		/// </summary>
		public override void CloseForm(){
			if(m_frmAttRsn != null){
				m_frmAttRsn.Close();
			}
		}

		#region 内部メソッド

		/// <summary>
		/// データベースへ図形の属性を保存する
		/// </summary>
		/// <param name="mode">処理モード</param>
		/// <returns></returns>
		private bool Update(FormMode mode)
		{
			// m_CityCode is set first because AddTable, the adapter, CODE and ClearDispText all
			// use it. Saving therefore always targets the edit city, whichever city the data was
			// read from.
			m_CityCode =  m_EditFigure.RsnCommon.EditCityCode;

			string			strSQL;
			OleDbDataAdapter da;
			DataSet ds = new DataSet(m_RsnTblName);
			DataRow dr;
			int	linkNo;

			int tori;

			UFigureType fugType = default(UFigureType);

			try{
				// In Add mode, a bare row keyed by EL must exist before the SELECT below can find
				// it.
				if(mode == FormMode.Add)
					AddTable();

				// The link code is placed directly inside quotes in this SELECT rather than bound
				// as a parameter.
				strSQL = "SELECT * FROM "+m_RsnTblName+" "
					+ "WHERE " + "EL" + "='" + m_LinkCode + "'";

				da = CRsnCommon.GetDataAdapter(strSQL,this.m_CityCode,true);
				da.Fill(ds,m_RsnTblName);

				//図形が見つからなかった場合
				if(ds.Tables[m_RsnTblName].Rows.Count < 1)	return false;

				dr = ds.Tables[m_RsnTblName].Rows[0];
				dr["路線番号"] = m_RsnNum;
				dr["時点修正率FLG"] = m_JitenFlg;
				dr["状況類似番号"] = m_RuijiNum;
				dr["主要街路FLG"] = m_GairoFlg;
				dr["時点修正率1"] = m_Jiten[0];
				dr["時点修正率2"] = m_Jiten[1];
				dr["時点修正率3"] = m_Jiten[2];
				//用途区分
				dr["用途区分"] = m_Youto;
				//路線価格
				dr["路線価格"] = DBNull.Value;
				// Each numeric column is set to DBNull first and replaced only when its text is
				// non-empty. For example, "" stores NULL while "25000" stores 25000.
				if(m_RsnPrice != null && 0 < m_RsnPrice.Length){
					dr["路線価格"] = Convert.ToInt32(m_RsnPrice);
				}
				dr["総合調整格差率"] = DBNull.Value;
				if (m_TyoseiKakusa != null && 0 < m_TyoseiKakusa.Length)
				{
					dr["総合調整格差率"] = Convert.ToDouble(m_TyoseiKakusa);
				}
				dr["新路線価"] = DBNull.Value;
				if (m_NewRsnPrice != null && 0 < m_NewRsnPrice.Length)
				{
					dr["新路線価"] = Convert.ToDouble(m_NewRsnPrice);
				}
				dr["総括格差率"] = DBNull.Value;
				if (m_SouKakusa != null && 0 < m_SouKakusa.Length)
				{
					dr["総括格差率"] = Convert.ToDouble(m_SouKakusa);
				}

				//時点修正価格額
				dr["時点修正1価格"] = DBNull.Value;
				if(m_JitenPrice != null){
					if(m_JitenPrice[0] != null && 0 < m_JitenPrice[0].Length){
						dr["時点修正1価格"] = Convert.ToInt32(m_JitenPrice[0]);
					}
					dr["時点修正2価格"] = DBNull.Value;
					if(m_JitenPrice[1] != null && 0 < m_JitenPrice[1].Length){
						dr["時点修正2価格"] = Convert.ToInt32(m_JitenPrice[1]);
					}
					dr["時点修正3価格"] = DBNull.Value;
					if(m_JitenPrice[2] != null && 0 < m_JitenPrice[2].Length){
						dr["時点修正3価格"] = Convert.ToInt32(m_JitenPrice[2]);
					}
				}
			
				tori = 0;
				linkNo = 0;
				// SepLinkCode splits the link code into several parts, but only the extracted link
				// number is stored in LINKCODE.
				CULayCommon.SepLinkCode(LinkCode,ref tori,ref fugType,ref linkNo);
				dr["LINKCODE"] = linkNo;
				// The city code is stored as five digits, for example 7 becomes "00007".
				dr["CODE"] = this.m_CityCode.ToString("00000");

				da.Update(ds,m_RsnTblName);

				da.Dispose();

				// The adapter is disposed before the shared connection is closed.
				m_RsnCommon.CloseConnction();
			}
			catch{
				// A failure passes straight to the caller, so ClearDispText below is skipped.
				throw;
			}

			// 路線価総括図用の画面表示用帳票データを削除
			m_RsnCommon.ClearDispText(m_CityCode, this.Type, this.m_RsnNum);

			return true;
		}

		/// <summary>
		/// 路線価テーブルにレコードを追加する
		/// </summary>
		public void AddTable()
		{
			// Public, and called by Update(Add). The inserted row holds only EL until Update fills
			// the other columns.
			string ConStr,strSQL;
			OleDbConnection	conn;
			OleDbCommand	cmd;

			ConStr = CRsnCommon.GetConStr(m_CityCode,true);
			conn = new OleDbConnection(ConStr);
			try{
				conn.Open();
			}
			catch{
				conn.Dispose();
				throw;
			}

			cmd = conn.CreateCommand();

			strSQL = "INSERT INTO " 
				+ m_RsnTblName
				+ "(" + "EL" + ") VALUES (?)";
		
			cmd.CommandText = strSQL;
			cmd.Parameters.AddWithValue("EL", m_LinkCode ?? "");
			// Command and connection are released whether or not the insert succeeds.
			try{
				cmd.ExecuteNonQuery();
			}
			finally{
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
			}
		}

		/// <summary>
		/// 属性フォームを表示する
		/// </summary>
		/// <param name="am"></param>
		private void GetRsnDataShow(CAMObject am)
		{
			int CityCode;
			bool isCreatList = false;

			// Only group figures with a layer object are handled. Clicks on any other figure type
			// return silently.
			if(am == null || am.ULayerObject == null || am.Type != FigureType.RsnGroup) return;
			m_am = am;

			// 親図形のLinkCodeを保持しておく
			m_LinkCode = am.LinkCode;				

			FormMode	mode = m_Mode;					

			CityCode = m_RsnCommon.GetAmObjectToCityCode(am);// 選択した図形の地区コードを取得

			// A figure whose city fails the attribute check is reported as not found, and no form
			// opens.
			if(!m_RsnCommon.Check_AttributeCityCode(CityCode,DataKind.Rsn)){
				CRsnCommon.ShowErrMessage(new Exception("図形が見つかりません。"));
				return;
			}

			try{
				GetRsnData(CityCode,m_LinkCode);		// 属性を取得
			}
			catch(Exception e){
				e.ToString();
				CRsnCommon.ShowErrMessage(new Exception("路線価線属性の取得に失敗しました。"));
				return;
			}

			//編集中以外の地区の図形の場合、参照のみとする
			if(CityCode != m_EditFigure.RsnCommon.EditCityCode)
				mode = FormMode.View;
			else if(m_Mode == FormMode.View && CityCode == m_EditFigure.RsnCommon.EditCityCode){	
				// The past list is built only in View mode for the edit city. isCreatList stays
				// false in every other case.
				isCreatList = MakeRsnDataList(CityCode, m_LinkCode);
			}
			
			// The past list is shown only in full-edit mode. It replaces any attribute form, or is
			// refreshed if already open. Otherwise the attribute form or the public form is used.
			if(m_frmPastList == null && isCreatList && m_RsnCommon.AppMode == AppMode.EditAll){

				if(m_frmAttRsn != null){
					// The handler is detached before Close, so closing here neither records a
					// dialog result nor ends the edit.
					m_frmAttRsn.Closed -= new System.EventHandler(this.m_frmAttRsn_Closed);
					m_frmAttRsn.Close();
					m_frmAttRsn.Dispose();
					m_frmAttRsn = null;
				}
				m_frmPastList = new frmRsnPastList(DataKind.Rsn,this.m_EditFigure,this.m_ListDispTbl,mode);
				m_frmPastList.Owner = (Form)m_EditFigure.RsnCommon.MainForm;
				m_frmPastList.Show();
				// Closing the past list by the user always ends the edit through its handler.
				m_frmPastList.Closed += new System.EventHandler(this.m_frmPastList_Closed);
			}
			else if(m_frmPastList != null && isCreatList && m_RsnCommon.AppMode == AppMode.EditAll){
				m_frmPastList.SetData(this.m_ListDispTbl);
			}
			else if(m_frmAttRsn == null)
			{
				if(m_frmPastList != null){
					// Detaching first keeps this programmatic close from calling EditFigureEnd.
					m_frmPastList.Closed -= new System.EventHandler(this.m_frmPastList_Closed);
					m_frmPastList.Close();
					m_frmPastList.Dispose();
					m_frmPastList = null;
				}
				if(m_EditFigure.RsnCommon.AppMode == AppMode.EditAll)
				{
					m_frmAttRsn	= new frmAttRsn(mode,this);
					m_frmAttRsn.Owner = (Form)m_EditFigure.RsnCommon.MainForm;
					m_frmAttRsn.Closed += new System.EventHandler(this.m_frmAttRsn_Closed);
					m_frmAttRsn.Show();
				}
				else			// 公開用は設定したData表示
				{
					// The public form is modal and is not kept in a field, so each click creates
					// and shows a new one.
					frmAttRsnPub			frmAtt;
					frmAtt = new frmAttRsnPub(mode,this);
					frmAtt.SetData();
					frmAtt.ShowDialog();
				}
			}
			else{
				// An open attribute form is reused and refreshed with the mode chosen above, which
				// may be View.
				m_frmAttRsn.SetData(mode);
			}
		}


		private void m_frmAttRsn_Closed(object sender, System.EventArgs e)
		{
			bool	bCancel = false;

			// The result must be read before disposal; the drRsn property returns it later.
			m_drRsn = m_frmAttRsn.DialogResult;
			if(m_drRsn == DialogResult.Cancel) bCancel = true;

			// 色替え確認のイベントお知らせ
			OnAttrFormClosed(m_frmAttRsn,e);

			m_frmAttRsn.Closed -= new System.EventHandler(this.m_frmAttRsn_Closed);
			m_frmAttRsn.Dispose();
			m_frmAttRsn = null;

			// During a search-succession operation the edit is never ended here. Otherwise, only a
			// Cancel ends it.
			bool	bSet = ( m_EditFigure.EditOpMode == EditOpMode.SearchDataSuccession );
			if(!bSet)
			{
			    if(bCancel)
			    {
					m_EditFigure.EditFigureEnd();
				}
			}
		}

		private void m_frmPastList_Closed(object sender, System.EventArgs e)
		{
			// The handler is detached before disposal, and the field is set to null so
			// GetRsnDataShow creates a new list next time.
			m_frmPastList.Closed -= new System.EventHandler(this.m_frmPastList_Closed);
			m_frmPastList.Dispose();
			m_frmPastList = null;

		    m_EditFigure.EditFigureEnd();
		}

		#endregion

		#region 路線価変換に関する処理

		public bool MakeRsnDataList(int CityCode,string LinkCode){
			// The previous table is cleared and disposed before it is replaced.
			if(m_ListDispTbl != null){
				m_ListDispTbl.Clear();
				m_ListDispTbl.Dispose();
			}

			m_ListDispTbl = m_RsnCommon.GetAttViewSelectList(DataKind.Rsn,LinkCode,CityCode);

			// A null result means no list, and GetRsnDataShow then falls back to the attribute
			// form.
			if(m_ListDispTbl == null){
				return false;
			}

			return true;
		}

		public bool GetRsnDataMdb(string LinkCode , string mdb){
			bool flg;
			// Reads from the given database file, but still records the edit city as the city
			// code.
			string cnstr = CRsnCommon.GetCatFileMdbConStr(mdb);
			flg = GetRsnDataRread(cnstr,m_RsnCommon.EditCityCode,LinkCode);
			
			return flg;
		}
		#endregion
		//状況類似対応
		#region 照会ファイル対応
		public bool GetRsnReferDataMdb(string LinkCode , string mdb)
		{
			bool flg;
			// Same read path as GetRsnDataMdb.
			string cnstr = CRsnCommon.GetCatFileMdbConStr(mdb);
			
			flg = this.GetRsnDataRread(cnstr,m_RsnCommon.EditCityCode, LinkCode);
			
			return flg;
		}
		#endregion

		#region データ取得系メソッド

		/// <summary>
		/// データベースから図形属性を取得するメソッド
		/// </summary>
		/// <param name="ConStr"></param>
		/// <param name="CityCode"></param>
		/// <param name="LinkCode"></param>
		/// <returns></returns>
		private bool GetRsnDataRread(string ConStr, int CityCode,string LinkCode)
		{
			// Clear runs first, so any column that is NULL, or a missing row, leaves empty
			// strings. The method still returns true when no row is found.
			Clear();

			this.CityCode = CityCode;
			this.LinkCode = LinkCode;

			// The connection string is kept after the read ends.
			m_ConStr = ConStr;

			OleDbConnection conn = new OleDbConnection(ConStr);

			try{
				conn.Open();
			}
			catch{
				conn.Dispose();
				throw;
			}

			// The combined data is loaded on the same open connection before the attribute query
			// runs.
			if(CRsnCommon.CombinRsnFlg){
				m_CombinData.GetData(LinkCode, conn);
			}

			OleDbDataReader dr = null;
			OleDbCommand cmd = conn.CreateCommand();
			cmd.CommandText = "SELECT * FROM " + m_RsnTblName + " WHERE "
				+ "EL" +"=?";
			cmd.Parameters.AddWithValue("EL", LinkCode ?? "");
			try{
				dr = cmd.ExecuteReader();
			}
			catch{
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
				throw;
			}

			try{
				JitenRow jitenRow = m_dtJiten.NewRow() as JitenRow;
				if(dr.Read()){
					// Each column is checked for DBNull before it is read. Text columns are cast
					// to string, and numeric columns are converted with ToString.
					if(!dr.IsDBNull(dr.GetOrdinal("路線番号")))
						m_RsnNum = (string)dr["路線番号"];
					if(!dr.IsDBNull(dr.GetOrdinal("状況類似番号")))
						m_RuijiNum = (string)dr["状況類似番号"];
					if(!dr.IsDBNull(dr.GetOrdinal("路線価格"))){
						m_RsnPrice = dr["路線価格"].ToString();
						jitenRow["路線価格"] = m_RsnPrice;
					}
					if(!dr.IsDBNull(dr.GetOrdinal("時点修正率FLG")))
						m_JitenFlg = (string)dr["時点修正率FLG"];
					if(!dr.IsDBNull(dr.GetOrdinal("時点修正率1"))){
						m_Jiten[0] = (string)dr["時点修正率1"];
						jitenRow["時点修正率1"] = m_Jiten[0];
					}else{
						jitenRow["時点修正率1"] = "";
					}
					if(!dr.IsDBNull(dr.GetOrdinal("時点修正率2"))){
						m_Jiten[1] = (string)dr["時点修正率2"];
						jitenRow["時点修正率2"] = m_Jiten[1];
					}else{
						jitenRow["時点修正率2"] = "";
					}
					if(!dr.IsDBNull(dr.GetOrdinal("時点修正率3"))){
						m_Jiten[2] = (string)dr["時点修正率3"];
						jitenRow["時点修正率3"] = m_Jiten[2];
					}else{
						jitenRow["時点修正率3"] = "";
					}
					if(!dr.IsDBNull(dr.GetOrdinal("時点修正1価格")))
						m_JitenPrice[0] = dr["時点修正1価格"].ToString();
					if(!dr.IsDBNull(dr.GetOrdinal("時点修正2価格")))
						m_JitenPrice[1] = dr["時点修正2価格"].ToString();
					if(!dr.IsDBNull(dr.GetOrdinal("時点修正3価格")))
						m_JitenPrice[2] = dr["時点修正3価格"].ToString();
					if(!dr.IsDBNull(dr.GetOrdinal("主要街路FLG")))
						m_GairoFlg = (string)dr["主要街路FLG"];
						
					if(!dr.IsDBNull(dr.GetOrdinal("用途区分")))
						m_Youto = (string)dr["用途区分"];

					if (!dr.IsDBNull(dr.GetOrdinal("総括格差率")))
						m_SouKakusa = dr["総括格差率"].ToString();

					if (!dr.IsDBNull(dr.GetOrdinal("総合調整格差率")))
						m_TyoseiKakusa = dr["総合調整格差率"].ToString();
					if (!dr.IsDBNull(dr.GetOrdinal("新路線価")))
						m_NewRsnPrice = dr["新路線価"].ToString();
				}
			}
			catch(Exception e){
				// Reader, command and connection are closed before the error is rethrown to the
				// caller.
				dr.Close();
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
				throw e;
			}

			dr.Close();
			cmd.Dispose();
			conn.Close();
			conn.Dispose();

			//【地区ファイルか情報設定ファイルの時点修正の情報が表示できない問題の対応】
			//地区ファイルの場合，基準年は常にnullが返ってくるので
			//もう一度初期化情報を取得しなおす．
			CRsnAttCmn.GetDefJtenKikanEx(this.m_RsnCommon,CityCode,this.m_JitenFlg);
			this.m_Kikan[0] = CRsnAttCmn.m_JtenKikan1;
			this.m_Kikan[1] = CRsnAttCmn.m_JtenKikan2;
			this.m_Kikan[2] = CRsnAttCmn.m_JtenKikan3;

			// The lists are cleared before reloading, so repeated reads do not duplicate choices.
			m_GairoList.Clear();
			CRsnAttCmn.GetGairoList(this.m_GairoList);

			m_YoutoList.Clear();
			CRsnAttCmn.GetYoutoList(this.m_YoutoList);

			return true;
		}

		public bool GetRsnData(int CityCode, string LinkCode)
		{
			// Opens the given city's own database.
			string ConStr = CRsnCommon.GetConStr(CityCode,true);
			return this.GetRsnDataRread(ConStr, CityCode, LinkCode);
		}

		#endregion
		
		/// <summary>
		/// ＤＢから図形番号を取得する（属性変換図形登録用）
		/// </summary>
		/// <param name="CityCode"></param>
		/// <param name="strNum"></param>
		/// <returns></returns>
		public bool IsExistNum(int CityCode,string strNum)
		{
			bool Result = false;

			string ConStr,strSQL;
			int ansCount;
		
			ConStr = CRsnCommon.GetConStr(CityCode,true);
			OleDbConnection conn = new OleDbConnection(ConStr);
			conn.Open();

			OleDbCommand cmd = conn.CreateCommand();

			try{
				// Counts rows of this city with the given route number. Any count above zero means
				// the number is taken.
				strSQL = "SELECT COUNT(*) "
					+ " FROM " + m_RsnTblName + " WHERE "	+"路線番号" +"=?"
					+ " AND "	+"CODE"+"='"+	CityCode.ToString("00000")+"'";

				cmd.CommandText = strSQL;
				cmd.Parameters.AddWithValue("路線番号", strNum ?? "");
				ansCount = (int)cmd.ExecuteScalar();	

				if(ansCount > 0) Result = true;
			}finally{
				if(cmd != null)
					cmd.Dispose();
			}
			conn.Close();
			conn.Dispose();
			return Result;
		}
		
		/// <summary>
		/// 該当するレコードで主要街路フラグが立っているものがあるかを調べる
		/// </summary>
		/// <param name="CityCode"></param>
		/// <param name="strNum"></param>
		/// <returns></returns>
		public bool IsExistGairoFlg(int CityCode,string strNum)
		{
			bool Result = false;

			int ansCount;

			// Uses the shared connection, which is not closed here.
			OleDbConnection	conn = m_EditFigure.RsnCommon.GetConnection(CityCode,true);

			using(OleDbCommand cmd =  conn.CreateCommand())
			{
				// The parameter named strNum is matched against 状況類似番号. For example, "12" with
				// city 123 counts rows where the district is '12', CODE is '00123' and 主要街路FLG is
				// '1'.
				cmd.CommandText = "SELECT COUNT(*) FROM " + m_RsnTblName + " WHERE " + "状況類似番号" + "=?"
					+ " AND " + "CODE" + "='" + CityCode.ToString("00000") + "' AND " + "主要街路FLG" + "='1'";
				cmd.Parameters.AddWithValue("状況類似番号", strNum ?? "");
				ansCount = (int)cmd.ExecuteScalar();

				if(ansCount > 0) Result = true;
			}
			return Result;
		}

		/// <summary>
		/// 状況類似メニューで「路線価地区主要街路変更」ボタンを押した時
		/// </summary>
		/// <param name="CityCode"></param>
		/// <param name="OldJkoNo"></param>
		/// <param name="NewJkoNo"></param>
		/// <param name="rsnNo"></param>
		/// <returns></returns>
		public bool SetChangeRujiSyuyoGairo(int CityCode,string OldJkoNo,string NewJkoNo, string rsnNo)
		{
			string ConStr,strSQL;
			OleDbConnection	conn;
			OleDbCommand	cmd;

			ConStr = CRsnCommon.GetConStr(CityCode,true);
			conn = new OleDbConnection(ConStr);
			try{
				conn.Open();
			}
			catch{
				conn.Dispose();
				throw;
			}

			cmd = conn.CreateCommand();

			try{
				// When the district changes, the old district's main street is cleared first. For
				// example, old "A", new "B" and route "101" leave A as NULL and B as "101". When
				// both are equal, only the second update runs.
				if(OldJkoNo != NewJkoNo)
				{
					strSQL = "UPDATE M_RUIJI SET 主要街路路線番号 = NULL"
						+" WHERE JkoNo = ?";
					cmd.CommandText = strSQL;
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("JkoNo", OldJkoNo ?? "");
					cmd.ExecuteNonQuery();
				}

				strSQL = "UPDATE M_RUIJI SET 主要街路路線番号 = ?"
					+" WHERE JkoNo = ?";
				cmd.CommandText = strSQL;
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("主要街路路線番号", rsnNo ?? "");
				cmd.Parameters.AddWithValue("JkoNo", NewJkoNo ?? "");
				cmd.ExecuteNonQuery();
			}finally{
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
			}
			// Always returns true; any database error reaches the caller instead.
			return true;
		}


		private void SetUpdateParamByRij(OleDbCommand cmd){
			// A null command is left unchanged.
			if(cmd == null) return;

			string strSQL =null;

			strSQL = "UPDATE "+ m_RsnTblName +" SET ";

			strSQL += "状況類似番号" + "=?,";
			strSQL += "用途区分" + "=?,";
			strSQL += "時点修正率1" + "=?,";
			strSQL += "時点修正率2" + "=?,";
			strSQL += "時点修正率3" + "=?";

			// OLE DB binds parameters by position, so the parameters below must follow the order
			// of the ? marks, with EL last for the WHERE clause.
			strSQL += " WHERE " + "EL" + "=?";

			cmd.CommandText = strSQL;
			cmd.Parameters.Clear();
			// Each parameter takes its value from the same-named DataRow column when the adapter
			// updates. The sizes are 25, 3, 5, 5, 5 and 31 characters.
			cmd.Parameters.Add("状況類似番号",OleDbType.VarWChar,25,"状況類似番号");
			cmd.Parameters.Add("用途区分",OleDbType.VarWChar,3,"用途区分");
			cmd.Parameters.Add("時点修正率1",OleDbType.VarWChar,5,"時点修正率1");
			cmd.Parameters.Add("時点修正率2",OleDbType.VarWChar,5,"時点修正率2");
			cmd.Parameters.Add("時点修正率3",OleDbType.VarWChar,5,"時点修正率3");
			cmd.Parameters.Add("EL",OleDbType.VarWChar,31,"EL");
		}


		#region 属性変換・改定
		/// <summary>
		/// 図形・属性の修正
		/// </summary>
		/// <param name="mode">更新する項目</param>
		public bool UpdateAttr(UpdateField mode)
		{
			MapCtrl MapCtrl = m_EditFigure.RsnCommon.MapCtrl1;

			CAMObject am = new CAMObject();
			am.Type = FigureType.RsnGroup;
			am.LinkCode = this.m_LinkCode;
			// The group figure is looked up on the map by its link code; no match returns false.
			CAMObjects ams = MapCtrl.GetItem(am);

			if(ams.Count < 1) return false;

			am = (CAMObject)ams[1];
			CUGroup ug = am.ULayerObject as CUGroup;

			if(ug == null) return false;

			// The group flag is set on every call, whatever the mode: 1 for a main street and 2
			// otherwise.
			if(GairoFlg == "1"){
				ug.Flag = 1;
			}
			else{
				ug.Flag = 2;
			}

			foreach(CAMObject amlr in ug.ULayerObjects){
				// With the Flag bit set, each child line is added to the code list, or removed
				// from it. Removal also clears the main-street route number.
				if(amlr.Type == FigureType.Rsn && (mode & UpdateField.Flag) != 0){
					if(GairoFlg == "1"){
						m_EditFigure.RsnCommon.AddCodeList(m_CityCode, amlr.LinkCode, this.Type);
					}
					else{
						m_EditFigure.RsnCommon.DelCodeList(m_CityCode,amlr.LinkCode,this.Type);
						CJkoData.SetGairoNull(m_RsnNum,m_CityCode);
					}
				}			
				// With the Num bit set, the label text becomes the route number, and display text
				// is cleared using the label's own Flag as the city argument.
				if(amlr.Type == FigureType.ReferTxt && (mode & UpdateField.Num) != 0){
					//属性が変換されたので号線価格等を更新する
					CUText ut = amlr.ULayerObject as CUText;
					if(ut != null){
						ut.Text = this.m_RsnNum;	//文字列変更
						m_RsnCommon.ClearDispText(ut.Flag, this.Type,this.m_RsnNum);
					}
				}
			}

			// The changed group is saved back to the map control only after all child figures are
			// processed.
			MapCtrl.UpdateItem(am,true);

			return true;
		}
		#endregion
	}
}
