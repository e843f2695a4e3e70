/*
 * Holds the attributes of one similar-situation area record (table M_RUIJI) in memory and moves
 * them between the database, the attribute form frmAttJko and the map display. GetJkoData fills
 * the fields from one row found by link code or area number. ResultData, AddData and
 * GetDataStartEdit open or refresh the form, whose Closed handler records the dialog result and
 * releases it. Insert and Update write the fields back through a data adapter, with Insert first
 * creating a bare row through AddTable. The remaining methods carry number, land-use, rate and
 * main-route changes into M_ROSEN and M_HYOJN and repaint the matching map objects. Most database
 * methods rely on CityCode or m_CityCode and the link code having been set by an earlier load.
 */
namespace Rsn
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.OleDb;
	using System.Windows.Forms;

	using ActiveMap.Map.MapObject;
	using Rsn.UIForm;

	/// <summary>
	///		状況類似地域属性
	/// </summary>
	public class CJkoData : CCommonData
	{
		#region 施設属性フィールド
		/// <summary>
		/// Editing context; the constructor takes the map control and the common helper from its
		/// RsnCommon, so both must exist before a CJkoData is built.
		/// </summary>
		public CEditFigure						m_EditFigure;
		/// <summary>
		/// The attribute form; created on demand by AddData, GetJkoDataShow or GetDataStartEdit,
		/// and reset to null by the Closed handler so the next call builds a fresh one.
		/// </summary>
		private frmAttJko						m_frmAttJko;
		private MapCtrl							m_MapCtrl1;
		private CRsnCommon						m_RsnCommon;
		/// <summary>
		/// Mode handed to the form; View unless set by the second constructor or SetMode, and
		/// forced to View by GetDataStartEdit.
		/// </summary>
		private FormMode						m_Mode;
		private CYinData						m_YinData;
		/// <summary>
		/// Created empty in the constructor and filled by GetJkoData only when
		/// CRsnCommon.CombinRsnFlg is set, on the same connection as the main query.
		/// </summary>
		private CJkoDataCombin					m_CombinData;	// 結合状況類似
		public CYinData YinData
		{
			get { return m_YinData;}
		}
		public bool HasYin
		{
			get {return m_YinData.HasYin;}
		}
		public FormMode Mode
		{
			get {return m_Mode;}
		}
		public CEditFigure	EditFigure
		{
			get {return m_EditFigure;}
		}
		public CJkoDataCombin CombinData
		{
			get {return m_CombinData;}
		}
		public bool IsOldCombin
		{
			get {return m_CombinData.IsOldData;}
		}
		/// <summary>
		/// Land-use choices for the form; refilled by CRsnAttCmn.GetYoutoList in SetDef and at the
		/// end of a successful GetJkoData, and emptied by Clear.
		/// </summary>
		public ArrayList m_YoutoList = new ArrayList();

		/// <summary>状況類型属性テーブル</summary>
		// 用途地域以外
		#region フィールド
		private bool	m_SameAdd	= false;
		/// <summary>時点変更率適用期間1</summary>
		private string	m_Kikan1	= "";
		/// <summary>時点変更率適用期間2</summary>
		private string	m_Kikan2	= "";
		/// <summary>時点変更率適用期間3</summary>
		private string	m_Kikan3	= "";
		/// <summary>状況類似番号</summary>
		private string		m_JkoNo			= "";
		/// <summary>用途地域</summary>
		private string		m_Yuto			= "";
		/// <summary>時点修正率1</summary>
		private string		m_Jiten1		= "";
		/// <summary>時点修正率2</summary>
		private string		m_Jiten2		= "";
		/// <summary>時点修正率3</summary>
		private string		m_Jiten3		= "";
		/// <summary>主要街路路線番号</summary>
		private string		m_GairoNo		= "";
		/// <summary>時点修正率FLG</summary>
		private string		m_JitenFlg		= "";

		public string JkoNo
		{
			get {return m_JkoNo;}
			set {m_JkoNo = value;}
		}
		public string Yuto
		{
			get {return m_Yuto;}
			set {m_Yuto = value;}
		}
		public string Jiten1
		{
			get {return m_Jiten1;}
			set {m_Jiten1 = value;}
		}
		public string Jiten2
		{
			get {return m_Jiten2;}
			set {m_Jiten2 = value;}
		}
		public string Jiten3
		{
			get {return m_Jiten3;}
			set {m_Jiten3 = value;}
		}
		public string GairoNo
		{
			get {return m_GairoNo;}
			set {m_GairoNo = value;}
		}

		public string JitenFlg
		{
			get {return m_JitenFlg;}
			set {m_JitenFlg = value;}
		}
		/// <summary>
		/// The three period strings have no setters; they are filled only by SetDef through out
		/// parameters or by GetJkoData from CRsnAttCmn's static fields.
		/// </summary>
		public string Kikan1
		{
			get{ return m_Kikan1;}
		}
		public string Kikan2
		{
			get{ return m_Kikan2;}
		}
		public string Kikan3
		{
			get{ return m_Kikan3;}
		}
		/// <summary>
		/// 追加する時、同じ属性を引き継ぐ場合は true
		/// </summary>
		public bool SameAdd
		{
			get{ return m_SameAdd;}
			set{ m_SameAdd = value;}
		}
		#endregion
		#endregion

		#region 初期化等
		/// <summary>
		/// 初期化
		/// </summary>
		public CJkoData(CEditFigure EditFigure)
		{
			// The map control and RsnCommon are cached from EditFigure, so a null EditFigure fails
			// here.
			m_EditFigure		= EditFigure;
			m_MapCtrl1			= EditFigure.RsnCommon.MapCtrl1;
			m_Mode				= FormMode.View;
			m_RsnCommon			= EditFigure.RsnCommon;
			m_CombinData		= new CJkoDataCombin();
		}
		/// <summary>
		/// Chains to the first constructor, then replaces the default View mode.
		/// </summary>
		public CJkoData(CEditFigure EditFigure, FormMode mode) : this(EditFigure)
		{
			m_Mode = mode;
		}

		/// <summary>
		/// Reports DataKind.Rij, the same kind GetJkoDataShow passes to Check_AttributeCityCode.
		/// </summary>
		public override DataKind Type		{ get{ return DataKind.Rij; } }

		/// <summary>状況類似番号</summary>
		public override string Num
		{
			// Reads and writes the same field as JkoNo, so both properties always agree.
			get{ return m_JkoNo; }
			set{ m_JkoNo = value;}
		}

		/// <summary>最終の変更状態</summary>
		public override DialogResult drRsn
		{
			get{ return base.drRsn; }
		}

		/// <summary>
		/// Resets the link code and every attribute field to empty, but leaves m_CityCode, m_Mode
		/// and m_CombinData as they were.
		/// </summary>
		public override void Clear()
		{
			m_SameAdd			= false;
			m_LinkCode			= "";
			m_JkoNo				= "";
			m_Yuto				= "";
			m_Jiten1			= "";
			m_Jiten2			= "";
			m_Jiten3			= "";
			m_GairoNo			= "";
			m_JitenFlg			= "";
			m_YoutoList.Clear();
			m_Kikan1			= "";
			m_Kikan2			= "";
			m_Kikan3			= "";
		}
		#endregion

		/// <summary>
		/// 文字列パラメータを追加する(nullは空文字として扱う)
		/// </summary>
		private static void AddStrParam(OleDbCommand cmd, string name, string value)
		{
			// OleDb binds parameters by position to the ? marks, not by name, so callers must add
			// them in the order the marks appear; null is sent as an empty string.
			cmd.Parameters.AddWithValue(name, (object)(value ?? ""));
		}

		/// <summary>																					 
		/// モードに対応した表示への切替
		/// </summary>
		public override void SetMode(FormMode mode)
		{
			// Only Add mode does extra work: it empties the fields and loads defaults. Every other
			// mode is just recorded for the next form shown.
			m_Mode = mode;
			switch(m_Mode)
			{
				case FormMode.Add:
				{
					Clear();
					SetDef();
					break;
				}
			}
		}

		#region 追加・更新・削除
		/// <summary>
		/// データを追加する
		/// </summary>
		public override bool Insert()
		{
			// Insert and Update share the private Update(FormMode); only Add mode creates the row
			// first.
			return Update(FormMode.Add);
		}
		/// <summary>
		/// データを更新する
		/// </summary>
		public override bool Update()
		{
			return Update(FormMode.Edit);
		}
		/// <summary>
		/// データを削除する
		/// </summary>
		public override void Delete()
		{
			//テーブル接続文字列, オブジェクト, 変換フラグ
			string strConnection = (CRsnCommon.GetConStr(m_CityCode, true));
			// Uses m_CityCode from the last load or update; if Open throws, the connection is
			// disposed and the exception is rethrown to the caller.
			OleDbConnection Connection = new OleDbConnection(strConnection);

			try
			{
				Connection.Open();
			}
			catch
			{
				Connection.Dispose();
				throw;
			}
			OleDbCommand Command	=	Connection.CreateCommand();

			//テーブルから所定のデータを削除するコマンドの実行
			Command.CommandText		=	"DELETE FROM M_RUIJI WHERE EL=?";	//検索対象のEL
			// Removes every M_RUIJI row whose EL equals the current link code; the in-memory
			// fields are left unchanged.
			AddStrParam(Command, "@EL", m_LinkCode);
			try
			{
				Command.ExecuteNonQuery();
			}
			finally
			{
				Command.Dispose();
				Connection.Close();
				Connection.Dispose();
			}
		}
		#endregion

		#region 図形、属性
		public override void ResultData(CAMObject am)
		{
			// A null map object is ignored; otherwise the attributes are loaded and shown through
			// GetJkoDataShow.
			if (am == null)	{ return; }

			CUGroup ulay = (CUGroup)am.ULayerObject;

			GetJkoDataShow(am);
		}
		/// <summary>
		/// 取得終了
		/// </summary>
		public override void GetDataEnd()
		{
			// Closing raises Closed, whose handler disposes the form and clears the field.
			if (m_frmAttJko != null)
			{
				m_frmAttJko.Close();
			}
		}

		/// <summary>
		/// 図形を配置開始する指示をマップコントロールに与える
		/// </summary>
		public override DialogResult AddData()
		{
			// Reuses an existing form if one is open; ShowDialog is modal, so this returns only
			// after the form closes, and its DialogResult is passed back.
			if (m_frmAttJko == null)
			{
				m_frmAttJko = new frmAttJko(m_Mode,this);
				m_frmAttJko.Owner = (Form)m_EditFigure.RsnCommon.MainForm;
				m_frmAttJko.Closed += new EventHandler(m_frmAttJko_Closed);
			}
			return m_frmAttJko.ShowDialog(m_EditFigure.RsnCommon.MainForm);
		}

		/// <summary>
		/// この属性に該当するFigureTypeを返す
		/// </summary>
		public override	FigureType GetFigureType()
		{
			return FigureType.KJiko;
		}
		#endregion

		/// <summary>
		/// フォームのデータ設定
		/// </summary>
		public override void GetData()
		{
			// Loads by the edit city and the current link code; an exception becomes a message box
			// and is not rethrown. The boolean result is not checked, so a missing row leaves the
			// fields cleared.
			try
			{
				GetJkoData(m_EditFigure.RsnCommon.EditCityCode,m_LinkCode);
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("状況類似属性の取得に失敗しました。"));
			}
		}

		/// <summary>
		/// 追加する時のデフォルト値設定
		/// </summary>
		public override void SetDef()
		{
			//用途区分
			CRsnAttCmn.GetYoutoList(m_YoutoList);

			//調査日から表示日を出す。
			m_JitenFlg = m_RsnCommon.GetJitenKikan(m_RsnCommon.EditCityCode,out m_Kikan1,out m_Kikan2,out m_Kikan3); 
		}

		/// <summary>
		/// The dialog result is saved before the form is disposed, because it cannot be read
		/// afterwards. A Cancel result ends the figure edit only after the form has been released.
		/// </summary>
		private void m_frmAttJko_Closed(object sender,EventArgs e)
		{
			bool flg = false;
			m_drRsn = m_frmAttJko.DialogResult;
			// キャンセルボタンなら再編集フラグを通知する。
			if(m_drRsn == DialogResult.Cancel)
			{
				flg = true;
			}
			// Removing a new delegate for the same target and method detaches the handler that was
			// added, since delegates compare by target and method.
			m_frmAttJko.Closed -= new EventHandler(m_frmAttJko_Closed);

			m_frmAttJko.Dispose();
			m_frmAttJko = null;

			if(flg)
			{
				m_EditFigure.EditFigureEnd();
			}
		}
		/// <summary>
		/// フォームへデータのセット
		/// </summary>
		private void GetJkoDataShow(CAMObject am)
		{
			// The city is worked out from the figure's position, not from the edit city, so a
			// figure from a neighbouring city loads that city's database.
			int nCityCode = 0;
			FormMode fmode = m_Mode;
			//位置から該当市区町村を得る
			nCityCode = m_EditFigure.RsnCommon.GetAmObjectToCityCode(am);
			m_LinkCode = am.LinkCode;	//ユニークコード
			// The city must pass the attribute check and a row must be found. A failed check, a
			// missing row or any exception shows a message and returns without opening the form.
			try
			{
				//ユニークコードに該当するデータを得る
				if(!(m_EditFigure.RsnCommon.Check_AttributeCityCode(nCityCode,DataKind.Rij)))
				{
					CRsnCommon.ShowErrMessage(new Exception("図形が見つかりません。"));
					return;
				}
				if(!GetJkoData(nCityCode,m_LinkCode))
				{
					CRsnCommon.ShowErrMessage(new Exception("状況類似地域属性の取得に失敗しました。"));
					return ;
				}
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("状況類似地域属性の取得に失敗しました。"));
				return ;
			}
			// When the figure lies in a city other than the one being edited, the form opens
			// read-only; m_Mode itself is not changed.
			if(nCityCode != m_EditFigure.RsnCommon.EditCityCode)
			{
				fmode = FormMode.View;
			}
			// An already open form is refreshed through SetData rather than opening a second one;
			// Show is modeless, unlike ShowDialog in AddData.
			if(m_frmAttJko == null)
			{
				m_frmAttJko = new frmAttJko(fmode,this);
				m_frmAttJko.Owner = (Form)m_EditFigure.RsnCommon.MainForm;
				m_frmAttJko.Closed += new EventHandler(m_frmAttJko_Closed);
				m_frmAttJko.Show();
			}
			else
			{
				m_frmAttJko.SetData(fmode);
			}
			return;
		}

		/// <summary>
		/// テーブルからデータを取り込む。
		/// </summary>
		public bool GetJkoData(int CityCode,string str)
		{
			// Mode 1 searches by the EL link code.
			return GetJkoData(CityCode,str,1);
		}
		/// <summary>
		/// Mode 1 matches the EL column and any other value matches JkoNo. The city and link code
		/// are stored and the fields cleared before querying, so a failed or empty lookup leaves
		/// the object empty. Returns false only when no row matches; connection or query errors are
		/// thrown.
		/// </summary>
		public bool GetJkoData(int CityCode,string str,int mode)
		{
			OleDbConnection				oConnection;
			OleDbCommand				oCommand;
			OleDbDataReader				odr			= null;

			// テーブル接続文字列, オブジェクト, 変換フラグ
			string strConnection	= CRsnCommon.GetConStr(CityCode, true);
			// CityCode is set before Clear, which does not touch it, so later writes such as
			// UpDateChangeJkoNo and ReflectJitenRitu use the city of the last load.
			this.CityCode			= CityCode;
			LinkCode				= str;
			Clear();
			oConnection				= new OleDbConnection(strConnection);

			try
			{
				oConnection.Open();
			}
			catch
			{
				oConnection.Dispose();
				throw;
			}
			if (CRsnCommon.CombinRsnFlg)
			{
				// Combination data is read before the main query, on the same open connection.
				m_CombinData.GetData(str, oConnection);
			}

			oCommand = oConnection.CreateCommand();
			if(mode == 1)
			{
				//テーブル(リレーション付き)からユニークコードが一致するレコードを取得するコマンドの実行
				oCommand.CommandText =      "SELECT * FROM M_RUIJI WHERE EL=?";
			}
			else
			{
				//テーブル(リレーション付き)から状況類似番号が一致するレコードを取得するコマンドの実行
				oCommand.CommandText =      "SELECT * FROM M_RUIJI WHERE JkoNo=?";
			}
			AddStrParam(oCommand, "@Key", str);
			try
			{
				// If ExecuteReader throws, the command and connection are released here, because
				// the finally block below is not reached yet.
				odr			= oCommand.ExecuteReader();
			}
			catch
			{
				oCommand.Dispose();
				oConnection.Close();
				oConnection.Dispose();
				throw;
			}
			try
			{
				// Only the first matching row is used. Each column is copied only when it is not
				// DBNull, so a null column keeps the empty string left by Clear. EL is cast to
				// string, so it must be a text column.
				if(odr.Read())
				{
					//DbはNullを持つのでNullチェックをして渡すデータを変える
					if(!(odr.IsDBNull(odr.GetOrdinal("EL"))))
					{
						LinkCode				= (string)(odr["EL"]);
					}
					if(!(odr.IsDBNull(odr.GetOrdinal("JkoNo"))))
					{
						m_JkoNo				= odr["JkoNo"].ToString();
					}
					if(!(odr.IsDBNull(odr.GetOrdinal("用途地域"))))
					{
						m_Yuto				= odr["用途地域"].ToString();
					}
					if(!(odr.IsDBNull(odr.GetOrdinal("時点修正率1"))))
					{
						m_Jiten1			= odr["時点修正率1"].ToString();
					}
					if(!(odr.IsDBNull(odr.GetOrdinal("時点修正率2"))))
					{
						m_Jiten2			= odr["時点修正率2"].ToString();
					}
					if(!(odr.IsDBNull(odr.GetOrdinal("時点修正率3"))))
					{
						m_Jiten3			= odr["時点修正率3"].ToString();
					}
					if(!(odr.IsDBNull(odr.GetOrdinal("主要街路路線番号"))))
					{
						m_GairoNo			= odr["主要街路路線番号"].ToString();
					}
					if(!(odr.IsDBNull(odr.GetOrdinal("時点修正率FLG"))))
					{
						m_JitenFlg			= odr["時点修正率FLG"].ToString();
					}
				}
				else
				{
					// Returning from inside the try still runs the finally block, so the reader
					// and connection are closed on the not-found path too.
					return false;		// 該当データなし
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				oCommand.Dispose();
				oConnection.Close();
				oConnection.Dispose();
			}

			//時点修正率期間の取得
			if(!CMapFunc.FunIsNull(m_JitenFlg))
			{
				// Reached only after a row was found. The three periods are read from static
				// fields that GetDefJtenKikanEx fills for this flag; with an empty flag they stay
				// empty.
				CRsnAttCmn.GetDefJtenKikanEx(m_EditFigure.RsnCommon,CityCode,m_JitenFlg);
				m_Kikan1 = CRsnAttCmn.m_JtenKikan1;
				m_Kikan2 = CRsnAttCmn.m_JtenKikan2;
				m_Kikan3 = CRsnAttCmn.m_JtenKikan3;
			}

			//用途区分
			CRsnAttCmn.GetYoutoList(m_YoutoList);

			return true;
		}

		/// <summary>
		/// Forces View mode, loads the record with the fixed link code in the edit city without
		/// checking the result, then shows the form or refreshes the open one.
		/// </summary>
		public void GetDataStartEdit()
		{
			m_Mode = FormMode.View;
			GetJkoData(m_EditFigure.RsnCommon.EditCityCode,"16-P00000001");

			if(m_frmAttJko == null)
			{
				m_frmAttJko = new frmAttJko(m_Mode,this);
				m_frmAttJko.Owner = (Form)m_EditFigure.RsnCommon.MainForm;
				m_frmAttJko.Closed += new EventHandler(m_frmAttJko_Closed);
				m_frmAttJko.Show();
			}
			else
			{
				m_frmAttJko.SetData(m_Mode);
			}
		}

		/// <summary>
		/// 状況類似番号を、新しい状況類似番号へ置き換える
		/// M_HYOJN,M_ROSEN
		/// </summary>
		public void UpDateChangeJkoNo(string OldJkoNo,string NewJkoNo)
		{
			//tms用文字列,データベース指定 変換フラグ
			string strConnection = (CRsnCommon.GetConStr(CityCode, true));
			// Uses CityCode from the last load. The number is replaced in M_ROSEN and then in
			// M_HYOJN as two separate statements, so an exception in the second leaves the first
			// already applied.
			OleDbConnection Connection = new OleDbConnection(strConnection);

			try
			{
				Connection.Open();
			}
			catch
			{
				Connection.Dispose();
				throw;
			}
			OleDbCommand Command = Connection.CreateCommand();

			string strSql;
			strSql = "UPDATE M_ROSEN SET 状況類似番号 = ? WHERE 状況類似番号 = ?";

			try
			{
				//テーブルのDataアップデート
				Command.CommandText = strSql;
				AddStrParam(Command, "@NewJkoNo", NewJkoNo);
				AddStrParam(Command, "@OldJkoNo", OldJkoNo);
				Command.ExecuteNonQuery();

				strSql = "UPDATE M_HYOJN SET 状況類似番号 = ? WHERE 状況類似番号 = ?";

				Command.CommandText = strSql;
				// The command is reused, so the old parameters must be removed; otherwise four
				// values would bind to two placeholders.
				Command.Parameters.Clear();
				AddStrParam(Command, "@NewJkoNo", NewJkoNo);
				AddStrParam(Command, "@OldJkoNo", OldJkoNo);
				Command.ExecuteNonQuery();
			}
			finally
			{
				Command.Dispose();
				Connection.Close();
				Connection.Dispose();
			}
		}
		/// <summary>
		/// 状況類似番号に該当する地域の用途地域を変更する。
		/// M_HYOJN , M_ROSEN
		/// </summary>
		public void UpDateChangeYouto(string JkoNo,string Youto)
		{
			//tms用文字列,データベース指定 変換フラグ
			string strConnection = (CRsnCommon.GetConStr(CityCode, true));
			// The same land-use value goes into 用途区分 in M_ROSEN and into 地区区分 in M_HYOJN for every
			// row with the given area number; M_RUIJI is not changed here.
			OleDbConnection Connection = new OleDbConnection(strConnection);

			try
			{
				Connection.Open();
			}
			catch
			{
				Connection.Dispose();
				throw;
			}
			OleDbCommand Command = Connection.CreateCommand();

			try
			{
				Command.CommandText = "UPDATE M_ROSEN SET 用途区分=? WHERE 状況類似番号=?";
				AddStrParam(Command, "@Youto", Youto);
				AddStrParam(Command, "@JkoNo", JkoNo);
				Command.ExecuteNonQuery();

				Command.CommandText = "UPDATE M_HYOJN SET 地区区分=? WHERE 状況類似番号=?";
				Command.Parameters.Clear();
				AddStrParam(Command, "@Youto", Youto);
				AddStrParam(Command, "@JkoNo", JkoNo);
				Command.ExecuteNonQuery();
			}
			finally
			{
				Command.Dispose();
				Connection.Close();
				Connection.Dispose();
			}
		}
		/// <summary>
		/// データをデータベースに登録するメソッド,フォームからEdit属性変更
		/// </summary>
		private bool Update(FormMode mode)
		{
			// Writes the fields into the M_RUIJI row matching the link code, always using the edit
			// city rather than the loaded city. In Add mode a bare row is inserted first so the
			// select below finds it. Returns false when no row matches and updates only the first
			// row.
			string str;
			OleDbDataAdapter oada;
			//接続すると取り出したザな情報はDataSetオブジェクトに収容され、
			//それを格納する箱
			DataSet ds = new DataSet("M_RUIJI");
			m_CityCode = m_EditFigure.RsnCommon.EditCityCode;

			try
			{
				if(mode == FormMode.Add)
				{
					AddTable();
				}

				// This query is built as text for GetDataAdapter, so single quotes are doubled;
				// for example the link code a'b becomes 'a''b'.
				str = "SELECT * FROM M_RUIJI WHERE EL='" + (m_LinkCode ?? "").Replace("'", "''") + "'";

				// M_RUIJI のテーブルからユニークコードで指示されるデータをAddする
				// テーブルのアドレス、ファイル属性、接続先都市コード　を渡す。
				oada = CRsnCommon.GetDataAdapter(str,m_CityCode,true);
				oada.Fill(ds,"M_RUIJI");

				//指示したテーブルデータに変更内容を入れて行く
				DataRow drow;
				if(ds.Tables["M_RUIJI"].Rows.Count < 1){ return false; }

				//ユニークコードの入ってるテーブルを特定
				drow = ds.Tables["M_RUIJI"].Rows[0];

				drow["JkoNo"] = (object)m_JkoNo;	// 状況類似番号
				drow["用途地域"] = (object)m_Yuto;	// 用途地域
				drow["時点修正率1"] = (object)m_Jiten1;	// 時点修正率1
				drow["時点修正率2"] = (object)m_Jiten2;	// 時点修正率2
				drow["時点修正率3"] = (object)m_Jiten3;	// 時点修正率3
				drow["主要街路路線番号"] = (object)m_GairoNo;	// 主要街路路線番号
				drow["時点修正率FLG"] = (object)m_JitenFlg;	// 時点修正率FLG

				// LinkCode(ユニークコードからデータを抜出し)をデータとして登録
				// CODE(接続先都市コード)をデータとして登録
				int bikou = 0;
				UFigureType uniq1 = default(UFigureType);
				int linkcode = 0;
				// SepLinkCode splits the link code into three parts; only the numeric link part is
				// stored in LINKCODE.
				ActiveMap.Map.MapObject.CULayCommon.SepLinkCode(LinkCode,
					ref bikou,ref uniq1,ref linkcode);

				//linkcodeとして(ユニークコードからデータを抜出し)登録
				drow["LINKCODE"] = (object)linkcode;
				//都市コードCQ00000,NI00000の数字のみの部分
				drow["CODE"] = (object)m_CityCode.ToString("00000");

				//Adapterアップデートで行く
				//データセットの行うデータで変更された部分を取り出し、何処を更新したか認識し
				//取り出された部分を反映し、テーブルアップデート
				oada.Update(ds,"M_RUIJI");
				oada.Dispose();
			}
			catch
			{
				throw;
			}

			return true;
		}

		/// <summary>
		///	追加のときの空データセットを追加する 
		/// </summary>
		public void AddTable()
		{
			//tms用文字列,データベース指定 変換フラグ
			string strConnection = (CRsnCommon.GetConStr(m_CityCode, true));
			// Inserts a row with only EL set, using m_CityCode, which Update has already set to
			// the edit city before calling this.
			OleDbConnection Connection = new OleDbConnection(strConnection);

			try
			{
				Connection.Open();
			}
			catch
			{
				Connection.Dispose();
				throw;
			}
			OleDbCommand Command = Connection.CreateCommand();

			// テーブルの選択
			Command.CommandText = "INSERT INTO M_RUIJI(EL) VALUES (?)";
			AddStrParam(Command, "@EL", m_LinkCode);

			try
			{
				Command.ExecuteNonQuery();
			}
			finally
			{
				Command.Dispose();
				Connection.Close();
				Connection.Dispose();
			}
		}

		/// <summary>
		/// 時点修正率を各テーブルに反映させる。
		/// </summary>
		public void ReflectJitenRitu(string[] JitenArray)
		{
			//tms用文字列,データベース指定 変換フラグ
			string strConnection = (CRsnCommon.GetConStr(CityCode, true));
			// JitenArray needs at least three entries; entries 0, 1 and 2 become rates 1, 2 and 3
			// in every M_ROSEN and M_HYOJN row with the current area number. M_RUIJI is not
			// written here.
			OleDbConnection Connection = new OleDbConnection(strConnection);

			try
			{
				Connection.Open();
			}
			catch
			{
				Connection.Dispose();
				throw;
			}
			OleDbCommand Command = Connection.CreateCommand();

			Command.CommandText = "UPDATE M_ROSEN SET 時点修正率1 = ?,時点修正率2 = ?,時点修正率3 = ? WHERE 状況類似番号=?";
			AddStrParam(Command, "@Jiten1", JitenArray[0]);
			AddStrParam(Command, "@Jiten2", JitenArray[1]);
			AddStrParam(Command, "@Jiten3", JitenArray[2]);
			AddStrParam(Command, "@JkoNo", m_JkoNo);
			try
			{
				Command.ExecuteNonQuery();
				Command.CommandText = "UPDATE M_HYOJN SET 時点修正率1 = ?,時点修正率2 = ?,時点修正率3 = ? WHERE 状況類似番号=?";
				Command.Parameters.Clear();
				AddStrParam(Command, "@Jiten1", JitenArray[0]);
				AddStrParam(Command, "@Jiten2", JitenArray[1]);
				AddStrParam(Command, "@Jiten3", JitenArray[2]);
				AddStrParam(Command, "@JkoNo", m_JkoNo);
				Command.ExecuteNonQuery();
			}
			finally
			{
				Command.Dispose();
				Connection.Close();
				Connection.Dispose();
			}
		}

		/// <summary>
		/// 主要街路路線番号をDBから外す
		/// </summary>
		public static void SetGairoNull(string Num,int CityCode)
		{
			//tms用文字列,データベース指定 変換フラグ
			string strConnection = (CRsnCommon.GetConStr(CityCode, true));
			// Static so it can run without a loaded record; it sets the main route number to NULL
			// in every M_RUIJI row that has that number and the five-digit city code.
			OleDbConnection Connection = new OleDbConnection(strConnection);

			try
			{
				Connection.Open();
			}
			catch
			{
				Connection.Dispose();
				throw;
			}
			OleDbCommand Command = Connection.CreateCommand();

			Command.CommandText = "UPDATE M_RUIJI SET 主要街路路線番号=NULL WHERE 主要街路路線番号=? AND CODE=?";
			AddStrParam(Command, "@Num", Num);
			AddStrParam(Command, "@CODE", CityCode.ToString("00000"));

			try
			{
				Command.ExecuteNonQuery();
			}
			finally
			{
				Command.Dispose();
				Connection.Close();
				Connection.Dispose();
			}
		}
		/// <summary>
		/// 該当する都市で、状況類似番号が存在するかどうか
		/// </summary>
		public bool IsExistNum(int CityCode ,string strNum)
		{
			int Count;
			bool ret = false;
			string strConnection = (CRsnCommon.GetConStr(CityCode, true));
			// Counts M_RUIJI rows with both the given number and the city's five-digit code, and
			// returns true for one or more.
			OleDbConnection Connection	=	new OleDbConnection(strConnection);
			Connection.Open();
			OleDbCommand oCommand	=	Connection.CreateCommand();
			try
			{
				oCommand.CommandText = "SELECT COUNT(*) FROM M_RUIJI WHERE JkoNo=? AND CODE=?";
				AddStrParam(oCommand, "@JkoNo", strNum);
				AddStrParam(oCommand, "@CODE", CityCode.ToString("00000"));
				Count = (int)oCommand.ExecuteScalar();
				if(Count > 0)
				{
					ret = true;
				}
			}
			finally
			{
				//CommandとConnectionの終了処理
				if (oCommand != null)
				{
					oCommand.Dispose();
				}
			}
			Connection.Close();
			Connection.Dispose();
			return ret;
		}

		/// <summary>
		/// 主要街路路線番号が、該当都市に存在するかどうか
		/// 最小混合存在
		/// </summary>
		public bool IsExistMainGairoRsnNum(int vCityCode ,string rsnNo)
		{
			// The city only chooses the database; the area number matched is taken from this
			// object's JkoNo, not from a parameter.
			bool Ret = false;

			//テーブル接続文字列, オブジェクト, 変換フラグ
			string strConnection = (CRsnCommon.GetConStr(vCityCode, true));
			OleDbConnection oConnection = new OleDbConnection(strConnection);
			oConnection.Open();

			using (OleDbCommand oCommand = oConnection.CreateCommand())
			{
				oCommand.CommandText
					= "SELECT COUNT(EL) FROM M_ROSEN WHERE 路線番号 = ? AND 状況類似番号 = ?";
				AddStrParam(oCommand, "@RsnNo", rsnNo);
				AddStrParam(oCommand, "@JkoNo", JkoNo);
				int iCount = (int)oCommand.ExecuteScalar();
				if (iCount > 0)
				{ Ret = true; }
			}

			
			oConnection.Close();
			oConnection.Dispose();
			return Ret;
		}

		/// <summary>
		/// 状況類似番号に基づいた路線に 主要街路表示FLG を 1 or 2 にする
		/// </summary>
		private bool ChangeGairoFlgDispMap(string LinkCode,int flg)
		{
			// 路線のオブジェクトを取得
			CAMObject camobj = new CAMObject();
			// Builds a lookup object for the route figure. Simulation mode uses the simulation map
			// client, and otherwise the city's own client.
			camobj.Type = FigureType.Rosen;
			camobj.LinkCode = LinkCode;
			if(m_RsnCommon.CheckSimMode(CityCode))
			{
				camobj.MapClientID = m_RsnCommon.SimMapClientID;
			}
			else
			{
				camobj.MapClientID = m_RsnCommon.GetMapClientID(CityCode);
			}
			CAMObjects amobjs = m_MapCtrl1.GetItem(camobj);

			//オブジェクトが無し なら 変更される主要街路はないので、終える。
			if(amobjs.Count < 1)	{ return false; }

			camobj = amobjs[1];
			CUGroup ulay = camobj.ULayerObject as CUGroup;//図形ならCUgroup。
			if(ulay == null) { return false; }
					
			//路線の属性フラグを立てなおす
			ulay.Flag = flg;

			// 路線の集団オブジェクトの中の路線部分を抜出す。
			foreach(CAMObject camobj1 in ulay.ULayerObjects)
			{
				// Only Poly children are registered: flag 1 adds their link code to the route code
				// list and any other flag removes it. The group's flag has already been set to the
				// same value.
				if(camobj1.Type == FigureType.Poly)
				{
					// 主要街路ならデータを残す。
					if(flg == 1) 
					{
						m_RsnCommon.AddCodeList(CityCode,camobj1.LinkCode,DataKind.Rsn);
					}
					else
					{
						//主要街路でなくなった場合はデータから外す。
						m_RsnCommon.DelCodeList(CityCode,camobj1.LinkCode,DataKind.Rsn);
					}
				}
			}
				
			//表示図形を更新する
			m_MapCtrl1.UpdateItem(camobj,true);
			// Returns false only when the route is not on the map or is not a group; a group
			// without Poly children still returns true after UpdateItem.
			return true;
		}
		/// <summary>
		/// 主要街路を切り替える
		/// 状況類似番号に該当する路線のフラグを切り替える。同時に表示もする。
		/// </summary>
		/// <param name="NewRsnNo">新しく主要街路になる路線番号</param>
		public bool ChagneMainGairo(string NewRsnNo)
		{
			//tms用文字列,データベース指定 変換フラグ
			string strConnection = (CRsnCommon.GetConStr(CityCode, true));
			// NotInvalidate holds back repainting while several map items change, and it is
			// cleared at the end so InvalidateCtrl can redraw once. Every current main route of
			// this area is first hidden and its table flag set to 2, and only then is the new
			// route shown and flagged 1, so the area ends with that one main route.
			OleDbConnection Connection = new OleDbConnection(strConnection);
			m_RsnCommon.MapCtrl1.NotInvalidate = true;
			Connection.Open();
			using (OleDbCommand oCommand = Connection.CreateCommand())
			{
				OleDbDataAdapter oAdapter = new OleDbDataAdapter();
				oAdapter.SelectCommand = new OleDbCommand();
				oAdapter.SelectCommand.Connection = Connection;
				oAdapter.SelectCommand.CommandText = "SELECT EL FROM M_ROSEN WHERE 主要街路FLG = '1' AND 状況類似番号 = ?";
				AddStrParam(oAdapter.SelectCommand, "@JkoNo", JkoNo);
				DataTable oTable = new DataTable("M_ROSEN");
				oAdapter.Fill(oTable);
				// 一つだけの事になっているが、複数の場合もあるかもしれないので、ループにしておく。
				foreach(DataRow dr in oTable.Rows)
				{
					// 表示を停止
					ChangeGairoFlgDispMap(dr["EL"].ToString(),2);
				}

				//すべてのテーブルのフラグを外す
				// 路線用テーブルのフラグを更新
				oCommand.CommandText = "UPDATE M_ROSEN SET 主要街路FLG = '2' WHERE 状況類似番号 = ?";
				AddStrParam(oCommand, "@JkoNo", JkoNo);
				oCommand.ExecuteNonQuery();

				// ここまでで路線テーブルは終了

				oAdapter.SelectCommand.CommandText = "SELECT EL FROM M_ROSEN WHERE 路線番号 = ?";
				oAdapter.SelectCommand.Parameters.Clear();
				AddStrParam(oAdapter.SelectCommand, "@RsnNo", NewRsnNo);
				// Removes the rows of the first query while keeping the table schema, so Rows[0]
				// below comes from the second query.
				oTable.Clear();
				// The route number must match at least one M_ROSEN row, because the first row is
				// read directly; only that row becomes the main route.
				oAdapter.Fill(oTable);
				// 表示開始
				ChangeGairoFlgDispMap(oTable.Rows[0]["EL"].ToString(),1);

				// 新しい方を 主要街路にセットする
				oCommand.CommandText = "UPDATE M_ROSEN SET 主要街路FLG = '1' WHERE EL = ?";
				// The command still holds the area number parameter from the earlier update, so it
				// is cleared before the EL value is bound.
				oCommand.Parameters.Clear();
				AddStrParam(oCommand, "@EL", oTable.Rows[0]["EL"].ToString());

				oCommand.ExecuteNonQuery();
				// ここまでで路線テーブルは終了
			}
			Connection.Close();
			Connection.Dispose();

			// リスト、表示も 新しい主要街路にセットする
			m_RsnCommon.MapCtrl1.NotInvalidate = false;
			// 表示を一斉変更する
			m_RsnCommon.MapCtrl1.InvalidateCtrl();
			return true;
		}
		#region 塗りつぶし色、パターン取得
		/// <summary>
		/// 状況類似地域の色のセット
		/// </summary>
		public static System.Drawing.Color GetFillColor(string strYouto)
		{
			// Maps a land-use code string to an ARGB colour. For example "404" gives
			// FromArgb(64,255,128,0), a translucent orange with alpha 64 out of 255. Several codes
			// share a colour, such as "412" and "413", so the fill style is what tells them apart.
			System.Drawing.Color col = System.Drawing.Color.Black;

			switch(strYouto)
			{
				case "400":  // 工
				{
					//赤
					col = System.Drawing.Color.FromArgb(255,255,0,0);
					break;
				}
				case "401":  // 準工
				{
					//青
					col = System.Drawing.Color.FromArgb(255,64,128,255);
					break;
				}
				case "402":  // 準
				{
					//ピンク
					col = System.Drawing.Color.FromArgb(255,255,128,192);
					break;
				}
				case "403":  // 第１住居 
				{
					//紫
					col = System.Drawing.Color.FromArgb(255,255,128,255);
					break;
				}
				case "404":  // 第２住居 
				{
					//黄色
					col = System.Drawing.Color.FromArgb(64,255,128,0);
					break;
				}
				case "405":  // 第３住居 
				{
					col = System.Drawing.Color.FromArgb(64,127,127,0);
					break;
				}
				case "406":  // 第４住居 
				{
					col = System.Drawing.Color.FromArgb(64,247,247,0);
					break;
				}
				case "407":  // 第１種住居 
				{
					// 水
					col = System.Drawing.Color.FromArgb(64,0,255,255);
					break;
				}
				case "408":  // 第２種住居 
				{
					col = System.Drawing.Color.FromArgb(255,0,255,255);
					break;
				}
				case "409":  // 商 
				{
					// 水
					col = System.Drawing.Color.FromArgb(64,0,128,255);
					break;
				}
				case "410":  // 近商
				{
					//ピンク
					col = System.Drawing.Color.FromArgb(64,188,41,214);
					break;
				}
				case "411":  // 住居地域 
				{
					col = System.Drawing.Color.FromArgb(64,0,128,64);
					break;
				}
				case "412":  // 工専地域
				{
					//緑
					col = System.Drawing.Color.FromArgb(255,0,128,64);
					break;
				}
				case "413":  // 特住地域
				{
					//緑
					col = System.Drawing.Color.FromArgb(255,0,128,64);
					break;
				}
				case "414":  // 指定なし 
				{
					//紫
					col = System.Drawing.Color.FromArgb(255,255,0,255);
					break;
				}
				case "415":  // 中高専用 
				{
					//緑
					col = System.Drawing.Color.FromArgb(255,0,128,0);
					break;
				}
				case "416":  // 田園住居1 
				{
					//黄色
					col = System.Drawing.Color.FromArgb(255,255,128,0);
					break;
				}
				case "417":  // 田園住居2 
				{
					// 茶色
					col = System.Drawing.Color.FromArgb(255,255,128,0);
					break;
				}
				case "418":  // 中高層高専用 
				{
					//赤
					col = System.Drawing.Color.FromArgb(255,255,0,0);
					break;
				}			
				case "419":  //  低専用 
				{
					//紫
					col = System.Drawing.Color.FromArgb(255,255,0,255);
					break;
				}
				default: // 該当なし
				{
					// A null, empty or unknown code falls through to opaque black, the same value
					// the variable starts with.
					col = System.Drawing.Color.FromArgb(255,0,0,0);
					break;
				}
			}

			return col;
		}
			/// <summary>
		/// 状況類似地域の塗りつぶしパターンの取得
		/// </summary>
		public static ActiveMap.Map.MapObject.FillStyleEnum GetFillStyle(string strYouto)
		{
			// Groups the same codes into five fill styles; any code not listed, including null,
			// gets DownwardDiagonal hatching, which no listed code uses.
			ActiveMap.Map.MapObject.FillStyleEnum fil = ActiveMap.Map.MapObject.FillStyleEnum.None;
			switch(strYouto)
			{
				case "400":  // 工
				case "412":  // 工専地域
				case "416":  // 田園住居1 
				{
					// / / / /
					fil = ActiveMap.Map.MapObject.FillStyleEnum.Solid;
					break;
				}
				case "401":  // 準工
				case "402":  // 準
				case "415":  // 中高専用 
				case "417":  // 田園住居2 
				case "418":  // 中高層高専用 
				case "419":  //  低専用 
				{
					// 　　　　□□
					fil = ActiveMap.Map.MapObject.FillStyleEnum.Transparent;
					break;
				}
				case "403":  // 第１住居 
				{
					// ───
					fil = ActiveMap.Map.MapObject.FillStyleEnum.Hollow;
					break;
				}
				case "404":  // 第２住居 
				case "405":  // 第３住居 
				case "406":  // 第４住居 
				case "407":  // 第１種住居 
				case "409":  // 商 
				case "410":  // 近商
				case "411":  // 住居地域 
				{
					// Normal
					fil = ActiveMap.Map.MapObject.FillStyleEnum.None;
					break;
				}
				case "408":  // 第２種住居 
				case "413":  // 特住地域
				case "414":  // 指定なし 
				{
					// □
					fil = ActiveMap.Map.MapObject.FillStyleEnum.Crosshatch;
					break;
				}
				default: // 該当なし
				{
					fil = ActiveMap.Map.MapObject.FillStyleEnum.DownwardDiagonal;
					break;
				}
			}
			return fil;
		}
		#endregion

		#region 属性情報の表示図形への更新
		/// <summary>
		/// 属性を表示図形へ反映する。
		/// </summary>
		public bool UpdateAttr(UpdateField mode)
		{
			// Finds the whole area figure on the map by link code. UpdateField is a bit mask, so
			// Flag and Num can be applied in one call. Returns false when the figure is not on the
			// map or is not a group.
			MapCtrl mapctrl = m_EditFigure.RsnCommon.MapCtrl1;
			CAMObject camobj = new CAMObject();

			// 状況類似地域全体を指定するオブジェクトを作る
			camobj.Type			= FigureType.RIJIKIKK;
			camobj.LinkCode		= m_LinkCode;
			CAMObjects amobjs	= mapctrl.GetItem(camobj);
			// 図面になければ (状況類似地域が配置されていなかったら)終了
			if(amobjs.Count < 1) { return false; }
			camobj				= amobjs[1];
			//オブジェクトデータ(座標値,図面に記載されている項目等々)
			CUGroup ulay		= camobj.ULayerObject as CUGroup;
			if( ulay == null ) { return false; }

			//状況類似地域は一つの図形で構成されている。)
			foreach(CAMObject camobj1 in ulay.ULayerObjects)
			{
				//フラグ情報の更新 色、塗りつぶしパターン
				if( camobj1.Type == ActiveMap.Map.MapObject.FigureType.KJiko && (mode&UpdateField.Flag) != 0 ) 
				{
					//背景色(Poly)と線の色(ULine)と階層構造をもつ.visualをもつグループ
					ActiveMap.Map.MapObject.CUPoly ulpoly = camobj1.ULayerObject as ActiveMap.Map.MapObject.CUPoly;
					//図形が存在している場合
					if(ulpoly != null)
					{
						// Colour and style both come from m_Yuto, so the land-use code must be set
						// before calling with the Flag bit.
						ulpoly.FillColor = GetFillColor(m_Yuto);
						ulpoly.FillStyle = GetFillStyle(m_Yuto);
					}
				}
				//図形の属性テキスト部分の更新 文字
				if( camobj1.Type == ActiveMap.Map.MapObject.FigureType.KJikoText  && (mode&UpdateField.Num) != 0 )
				{
					//重なっている図形オブジェクトの文字テキスト部分を見つける
					ActiveMap.Map.MapObject.CUText ultext = camobj1.ULayerObject as ActiveMap.Map.MapObject.CUText;
					//図形が存在している場合
					if(ultext != null)
					{
						//重なっている図形の見える文字に状況類似番号を表示する
						ultext.Text = m_JkoNo;
					}			
				}
			}
			// 表示図形更新
			mapctrl.UpdateItem(camobj,true);

			return true;
		}
		#endregion
	}
}
