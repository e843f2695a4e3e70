/*
 * Loads, edits and saves one M_RUIJI record for a map figure, using the figure link code (column
 * EL) as the key, and keeps the map drawing and the related M_ROSEN and M_HYOJN rows in line with
 * it. A figure picked on the map goes through ResultData, GetJkoDataShow and GetJkoData, which
 * fill the string fields. The frmAttJko dialog opened by AddData edits those fields through the
 * properties, and Insert or Update writes them back to the row. Each database method opens its own
 * OleDb connection for a city code and closes it before it returns. Static GetFillColor and
 * GetFillStyle turn a use-area code into the fill used when the area polygon is redrawn.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;
using Rsn.UIForm;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// CJkoData の概略の説明です。
	/// </summary>
	public class CJkoData : CCommonData
	{
		// データアクセス用
		string m_Kikan1 = "", m_Kikan2 = "", m_Kikan3 = "";
		string m_JkoNo = "";		// 状況類似番号
		string m_Yuto = "";		// 用途地域
		string m_Jiten1 = "";	// 時点修正率１
		string m_Jiten2 = "";	// 時点修正率２
		string m_Jiten3 = "";	// 時点修正率３
		string m_GairoNo = "";	// 主要街路路線番号
		/// <summary>
		/// Holds the 時点修正率FLG column value. When it is non-empty after a load, GetJkoData uses it
		/// to fill the three Kikan strings.
		/// </summary>
		string m_JitenFlg = "";	// 基準時点
	
		/// <summary>
		/// Public list that Clear empties and that SetDef and GetJkoData refill through
		/// CRsnAttCmn.GetYoutoList.
		/// </summary>
		public ArrayList m_YoutoList = new ArrayList();

		public CEditFigure m_EditFigure;		// 編集中図形クラス
		/// <summary>
		/// Null while no dialog exists. AddData creates it, and the Closed handler disposes it and
		/// sets it back to null.
		/// </summary>
		UIForm.frmAttJko m_frmAttJko;
		ActiveMap.Map.MapObject.MapCtrl m_MapCtrl1;
		CRsnCommon m_RsnCommon;
		FormMode m_Mode;

		CYinData m_YinData;	// 陰地条件付依存補正クラス
		CJkoDataCombin m_CombinData;	// 路線価属性結合用クラス
		
		/// <summary>
		/// Set to false by Clear. It is otherwise only read and written through the SameAdd
		/// property.
		/// </summary>
		bool m_SameAdd=false;
		public CYinData YinData{get{return m_YinData;}}
		public bool HasYin{get{return m_YinData.HasYin;}}

		public FormMode Mode
		{
			get 
			{
				return m_Mode;
			}
		}
		public CEditFigure EditFigure
		{
			get 
			{
				return m_EditFigure;
			}
		}
		public CJkoDataCombin CombinData
		{
			get 
			{
				return m_CombinData;
			}
		}
		public bool IsOldCombin
		{
			get 
			{
				return m_CombinData.IsOldData;
			}
		}
		public string JkoNo
		{
			get 
			{
				return m_JkoNo;
			}
			set 
			{
				m_JkoNo = value;
			}
		}
		public string Yuto
		{
			get 
			{
				return m_Yuto;
			}
			set 
			{
				m_Yuto = value;
			}
		}
		public string Jiten1
		{
			get 
			{
				return m_Jiten1;
			}
			set 
			{
				m_Jiten1 = value;
			}
		}
		public string Jiten2
		{
			get 
			{
				return m_Jiten2;
			}
			set 
			{
				m_Jiten2 = value;
			}
		}
		public string Jiten3
		{
			get 
			{
				return m_Jiten3;
			}
			set 
			{
				m_Jiten3 = value;
			}
		}
		public string GairoNo
		{
			get 
			{
				return m_GairoNo;
			}
			set 
			{
				m_GairoNo = value;
			}
		}
		public string JitenFlg
		{
			get 
			{
				return m_JitenFlg;
			}
			set 
			{
				m_JitenFlg = value;
			}
		}
		/// <summary>
		/// The three Kikan values are read-only from outside. They are set only by SetDef (through
		/// out parameters) or by GetJkoData (from CRsnAttCmn after a load).
		/// </summary>
		public string Kikan1
		{
			get 
			{
				return m_Kikan1;
			}
		}
		public string Kikan2
		{
			get 
			{
				return m_Kikan2;
			}
		}
		public string Kikan3
		{
			get 
			{
				return m_Kikan3;
			}
		}
		public bool SameAdd
		{
			get 
			{
				return m_SameAdd;
			}
			set 
			{
				m_SameAdd = value;
			}
		}
		/// <summary>
		/// Starts in View mode and takes the map control and common helper from the edit figure.
		/// The field values stay empty until a load or SetMode(Add).
		/// </summary>
		public CJkoData(CEditFigure EditFigure)
		{
			m_EditFigure = EditFigure;
			m_MapCtrl1 = EditFigure.RsnCommon.MapCtrl1;
			m_Mode = FormMode.View;
			m_RsnCommon = EditFigure.RsnCommon;
			m_CombinData = new CJkoDataCombin();
		}
		/// <summary>
		/// Only stores the mode. Unlike SetMode, passing Add here does not run Clear or SetDef.
		/// </summary>
		public CJkoData(CEditFigure EditFigure,FormMode mode):this(EditFigure)
		{
			m_Mode = mode;
		}
		/// <summary>
		/// クラスが管理しているデータの種類
		/// </summary>
		public override DataKind Type
		{
			get
			{
				return DataKind.Rij;
			}
		}
		/// <summary>
		/// クラスが管理しているデータの番号
		/// </summary>
		public override string Num
		{
			// Another name for JkoNo: both read and write m_JkoNo.
			get
			{
				return m_JkoNo;
			}
			set 
			{
				m_JkoNo = value;
			}
		}
		/// <summary>
		/// ダイアログの終了状態
		/// </summary>
		public override System.Windows.Forms.DialogResult drRsn
		{
			get
			{
				return base.drRsn;
			}
		}
		/// <summary>
		/// 制御データの宣言
		/// </summary>
		public override void Clear()
		{
			// Resets every attribute string to empty, including the inherited link code, and
			// empties the use-area list. It does not touch the mode, city code, dialog or combine
			// data.
			m_SameAdd = false;
			m_LinkCode = "";
			m_JkoNo = "";
			m_Yuto = "";
			m_Jiten1 = "";
			m_Jiten2 = "";
			m_Jiten3 = "";
			m_GairoNo = "";
			m_JitenFlg = "";
			m_YoutoList.Clear();
			m_Kikan1 = "";
			m_Kikan2 = "";
			m_Kikan3 = "";
		}
		/// <summary>
		/// フォームモードの設定
		/// </summary>
		/// <param name="mode"></param>
		public override void SetMode(FormMode mode)
		{
			m_Mode = mode;
			// Only Add changes data: it clears the fields, then loads defaults through SetDef. Any
			// other mode is just stored.
			switch(m_Mode)
			{
				case FormMode.Add:
					Clear();
					SetDef();
					break;
			}
		}
		/// <summary>
		/// 追加処理
		/// </summary>
		public override bool Insert()
		{
			// Add mode first inserts a row holding only EL, then fills it in through the same path
			// as an edit.
			return Update(FormMode.Add);
		}
		/// <summary>
		/// 更新処理
		/// </summary>
		public override bool Update()
		{
			return Update(FormMode.Edit);
		}
		/// <summary>
		/// 削除処理
		/// </summary>
		public override void Delete()
		{
			// DBコネクション生成
			string ConStr = CRsnCommon.GetConStr(m_CityCode,true);
			// Opens a connection for the inherited m_CityCode. If Open fails, the connection is
			// disposed and the exception is passed on to the caller.
			OleDbConnection con = new OleDbConnection(ConStr);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}

			// DBコマンド生成
			OleDbCommand command = con.CreateCommand();
			// Removes every M_RUIJI row whose EL equals the current link code. The command and
			// connection are released whether or not the delete succeeds.
			command.CommandText = "DELETE FROM " + "M_RUIJI" +
				" WHERE " + "EL" + "=?";
			AddParam(command,m_LinkCode);

			try
			{
				command.ExecuteNonQuery();
			}
			finally
			{
				// 後始末開始
				command.Dispose();
				con.Close();
				con.Dispose();
			}
		}
		/// <summary>
		/// 図形からデータ表示処理
		/// </summary>
		/// <param name="am"></param>
		public override void ResultData(CAMObject am)
		{
			// A null figure is ignored without a message. Otherwise loading and any error message
			// are left to GetJkoDataShow.
			if( am == null)
			{
				return;
			}
			CUGroup gr = (CUGroup)am.ULayerObject;

			// 図形情報から状況類似地域属性情報を表示する
			GetJkoDataShow(am);
		}
		/// <summary>
		/// 属性画面終了処理
		/// </summary>
		public override void GetDataEnd()
		{
			if(m_frmAttJko != null)
			{
				// Closing the form raises its Closed event, so m_frmAttJko_Closed runs and clears
				// the reference.
				m_frmAttJko.Close();
			}			
		}
		/// <summary>
		/// 属性フォームオブジェクトを準備、FormMode、このクラスを渡し、表示
		/// </summary>
		/// <returns></returns>
		public override DialogResult AddData()
		{
			// An existing dialog is reused. A new one gets this object and the current mode, and
			// its Closed event is hooked so that cleanup happens once per dialog.
			if(m_frmAttJko == null)
			{
				m_frmAttJko = new UIForm.frmAttJko(m_Mode,this);
				m_frmAttJko.Owner = m_EditFigure.RsnCommon.MainForm;
				m_frmAttJko.Closed += new EventHandler(m_frmAttJko_Closed);
			}
			// Modal: the call returns only after the dialog closes, and by then the Closed handler
			// has already stored the result in m_drRsn.
			return m_frmAttJko.ShowDialog(m_EditFigure.RsnCommon.MainForm);
		}
		/// <summary>
		/// 図形型定義
		/// </summary>
		/// <returns></returns>
		public override ActiveMap.Map.MapObject.FigureType GetFigureType()
		{
			return FigureType.RIJIKIKP;
		}

		/// <summary>
		/// データ取得
		/// </summary>
		public override void GetData()
		{
			try
			{
				// Loads by the current link code within the edit city. Exceptions become an error
				// message. A false result (no matching row) is not reported.
				GetJkoData(m_EditFigure.RsnCommon.EditCityCode,m_LinkCode);
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("状況類似属性の取得に失敗しました。"));
			}
		}

		/// <summary>
		/// デフォルト時点修正率を取得
		/// </summary>
		public override void SetDef()
		{
			// GetJitenKikan returns the flag value and fills the three Kikan strings through out
			// parameters.
			CRsnAttCmn.GetYoutoList(m_YoutoList);
			m_JitenFlg = m_RsnCommon.GetJitenKikan(m_RsnCommon.EditCityCode,out m_Kikan1,out m_Kikan2,out m_Kikan3);
		}
		#region ウインドウイベント
		/// <summary>
		/// 状況類似地域入力ウインドウの終了イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_frmAttJko_Closed(object sender, EventArgs e)
		{
			bool FigEnd = false;

			// The dialog result is copied into the inherited m_drRsn, so drRsn still returns it
			// after the form has been disposed.
			m_drRsn = m_frmAttJko.DialogResult;
			if(m_drRsn == DialogResult.Cancel)
			{
				FigEnd=true;
			}
			m_frmAttJko.Closed -= new EventHandler(m_frmAttJko_Closed);
			m_frmAttJko.Dispose();
			// Clearing the reference makes the next AddData build a fresh dialog instead of
			// reusing the disposed one.
			m_frmAttJko=null;
			if(FigEnd)
			{
				// Only a Cancel result ends figure editing. This happens after cleanup, so
				// EditFigureEnd never sees a live dialog.
				m_EditFigure.EditFigureEnd();
			}
		}
		#endregion

		#region 図形付属データ取得
		/// <summary>
		/// 図形リンクコードから状況類似地域属性データを取得し、表示
		/// </summary>
		/// <param name="am">図形</param>
		private void GetJkoDataShow(CAMObject am)
		{
			// 図形の都市を取得
			int CityCode = 0;
			// The city comes from the figure itself, not from the edit city. The link code is
			// stored before any check, so it is set even when loading fails.
			CityCode = m_EditFigure.RsnCommon.GetAmObjectToCityCode(am);
			m_LinkCode = am.LinkCode;
			// 図形データのDB存在確認
			try
			{
				// Each failure path shows its own message and returns. Exceptions from the check
				// or the load are turned into the same load-failure message.
				if(!m_EditFigure.RsnCommon.Check_AttributeCityCode(CityCode,DataKind.Rij))
				{
					CRsnCommon.ShowErrMessage(new Exception("図形が見つかりません。"));
					return;
				}
				if(!GetJkoData(CityCode,m_LinkCode))
				{
					CRsnCommon.ShowErrMessage(new Exception("状況類似地域属性の取得に失敗しました。"));
					return;
				}
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("状況類似地域属性の取得に失敗しました。"));
				return;
			}
		}

		/// <summary>
		/// 図形リンクコードから属性データを取得
		/// </summary>
		/// <param name="str"></param>
		public bool GetJkoData(int CityCode,string str)
		{
			// Mode 1 looks the row up by EL.
			return GetJkoData(CityCode,str,1);
		}
		/// <summary>
		/// Mode 1 matches str against EL, and any other value matches it against JkoNo. Only the
		/// first row read is used. Returns false with all fields cleared when no row matches.
		/// Connection and query errors are rethrown after the command and connection are released.
		/// </summary>
		public bool GetJkoData(int CityCode,string str,int mode)
		{
			// DBコネクション生成
			string ConStr = CRsnCommon.GetConStr(CityCode,true);
			this.CityCode = CityCode;
			LinkCode = str;
			Clear();
			OleDbConnection con = new OleDbConnection(ConStr);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}
			// The combine data reads through the same open connection, and only when the global
			// flag is set.
			if(CRsnCommon.CombinRsnFlg)
			{
				m_CombinData.GetData(str,con);
			}
			// DAT取得（DataReader)
			OleDbDataReader dr = null;

			OleDbCommand command = con.CreateCommand();
			if(mode==1)
			{
				command.CommandText = "SELECT *" +
					" FROM " + "M_RUIJI" +
					" WHERE " + "EL" + "=?";
			}
			else
			{
				command.CommandText = "SELECT *" +
					" FROM " + "M_RUIJI" +
					" WHERE " + "JkoNo" + "=?";
			}
			AddParam(command,str);
			try
			{
				dr = command.ExecuteReader();
			}
			catch
			{
				command.Dispose();
				con.Close();
				con.Dispose();
				throw;
			}

			try
			{
				// A column that is DBNull leaves its field at the empty value set by Clear. The
				// other columns are read with ToString.
				if(dr.Read())
				{
					if(!dr.IsDBNull(dr.GetOrdinal("EL")))
					{
						// The link code is set again from the row, so after a JkoNo lookup (mode
						// other than 1) it holds that row's EL.
						LinkCode = ((string)dr["EL"]);
					}
					if(!dr.IsDBNull(dr.GetOrdinal("JkoNo")))
					{
						m_JkoNo = dr["JkoNo"].ToString();
					}
					if(!dr.IsDBNull(dr.GetOrdinal("用途地域")))
					{
						m_Yuto = dr["用途地域"].ToString();
					}
					if(!dr.IsDBNull(dr.GetOrdinal("時点修正率1")))
					{
						m_Jiten1 = dr["時点修正率1"].ToString();
					}
					if(!dr.IsDBNull(dr.GetOrdinal("時点修正率2")))
					{
						m_Jiten2 = dr["時点修正率2"].ToString();
					}
					if(!dr.IsDBNull(dr.GetOrdinal("時点修正率3")))
					{
						m_Jiten3 = dr["時点修正率3"].ToString();
					}
					if(!dr.IsDBNull(dr.GetOrdinal("主要街路路線番号")))
					{
						m_GairoNo = dr["主要街路路線番号"].ToString();
					}
					if(!dr.IsDBNull(dr.GetOrdinal("時点修正率FLG")))
					{
						m_JitenFlg = dr["時点修正率FLG"].ToString();
					}
				}
				else
				{
					// The finally block still closes the reader and connection. The Kikan strings
					// and use-area list are left as Clear set them.
					return false;
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				// 後始末開始
				dr.Close();
				command.Dispose();
				con.Close();
				con.Dispose();
			}

			// The Kikan strings are refreshed only when the stored flag is non-empty.
			// GetDefJtenKikanEx leaves its results in static CRsnAttCmn fields, which are copied
			// here.
			if(!CMapFunc.FunIsNull(m_JitenFlg))
			{
				CRsnAttCmn.GetDefJtenKikanEx(m_EditFigure.RsnCommon,CityCode,m_JitenFlg);
				m_Kikan1 = CRsnAttCmn.m_JtenKikan1;
				m_Kikan2 = CRsnAttCmn.m_JtenKikan2;
				m_Kikan3 = CRsnAttCmn.m_JtenKikan3;
			}
			CRsnAttCmn.GetYoutoList(m_YoutoList);
			return true;
		}
		#endregion
		#region ＤＢ操作
		/// <summary>
		/// Moves every M_ROSEN and M_HYOJN row from OldJkoNo to NewJkoNo. It uses the inherited
		/// CityCode to choose the database.
		/// </summary>
		public void UpDateChangeJkoNo(string OldJkoNo,string NewJkoNo)
		{
			// DBコネクション生成
			string ConStr = CRsnCommon.GetConStr(CityCode,true);
			OleDbConnection con = new OleDbConnection(ConStr);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}

			// DBコマンド生成
			OleDbCommand command = con.CreateCommand();

			try
			{
				// The parameters are positional and are added before the text. The same two (new,
				// then old) serve both statements because each statement has SET first and WHERE
				// second. The two updates run as separate statements, so if the second fails, the
				// first stays applied.
				AddParam(command,NewJkoNo);
				AddParam(command,OldJkoNo);

				// 路線価図形の状況類似番号を変更する
				command.CommandText = "UPDATE M_ROSEN SET 状況類似番号 = ? WHERE 状況類似番号 = ?";
				command.ExecuteNonQuery();

				// 標準地図形の状況類似番号を変更する
				command.CommandText = "UPDATE M_HYOJN SET 状況類似番号 = ? WHERE 状況類似番号 = ?";
				command.ExecuteNonQuery();
			}
			finally
			{
				// 後始末開始
				command.Dispose();
				con.Close();
				con.Dispose();
			}
		}

		/// <summary>
		/// Writes one code into 用途区分 of M_ROSEN and into 地区区分 of M_HYOJN for all rows with the
		/// given JkoNo.
		/// </summary>
		public void UpDateChangeYouto(string JkoNo,string Youto)
		{
			// DBコネクション生成
			string ConStr = CRsnCommon.GetConStr(CityCode,true);
			OleDbConnection con = new OleDbConnection(ConStr);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}

			// DBコマンド生成
			OleDbCommand command = con.CreateCommand();

			try
			{
				// The order matters for the positional placeholders: Youto fills the SET value and
				// JkoNo fills the WHERE value in both statements.
				AddParam(command,Youto);
				AddParam(command,JkoNo);

				// 路線価図形の用途区分を変更する
				command.CommandText = "UPDATE M_ROSEN SET 用途区分=?"
					+ " WHERE 状況類似番号=?";
				command.ExecuteNonQuery();

				// 標準地図形の用途区分を変更する
				command.CommandText = "UPDATE M_HYOJN SET " + "地区区分" + "=?"
					+ " WHERE 状況類似番号=?";
				command.ExecuteNonQuery();
			}
			finally
			{
				// 後始末開始
				command.Dispose();
				con.Close();
				con.Dispose();
			}
		}
		#endregion

		/// <summary>
		/// Shared by Insert and Update. It returns false when no M_RUIJI row has the current link
		/// code, and passes database exceptions on. The city is always taken from the edit city,
		/// not from the figure's city.
		/// </summary>
		private bool Update(FormMode mode)
		{
			UFigureType type = 0;
			int lcd1,lcd2;

			m_CityCode = m_EditFigure.RsnCommon.EditCityCode; 
			try
			{
				if(mode == FormMode.Add)
				{
					// The row must exist before the select below, because the adapter only edits
					// rows it has fetched.
					AddTable();
				}
				// 書き込み用のSQL文作成
				string sqlSP = "SELECT * FROM " + "M_RUIJI" +
					" WHERE " + "EL" + "=?";

				// データアダプタ作成
				OleDbDataAdapter DA = CRsnCommon.GetDataAdapter(sqlSP,m_CityCode,true);
				AddParam(DA.SelectCommand,m_LinkCode);

				// データセット作成
				DataSet DS = new DataSet("M_RUIJI");

				// データ取得・書き込み
				DA.Fill(DS,"M_RUIJI");
				// With no row there is nothing to edit. In Add mode this can only happen if the
				// INSERT above did not produce a matching row.
				if(DS.Tables["M_RUIJI"].Rows.Count<1)
				{
					return false;
				}

				DataRow DR = DS.Tables["M_RUIJI"].Rows[0];
				DR["JkoNo"] = m_JkoNo;
				DR["用途地域"] = m_Yuto;
				DR["時点修正率1"] = m_Jiten1;
				DR["時点修正率2"] = m_Jiten2;
				DR["時点修正率3"] = m_Jiten3;
				DR["主要街路路線番号"] = m_GairoNo;
				DR["時点修正率FLG"] = m_JitenFlg;
				lcd1 = 0;
				lcd2 = 0;
				// SepLinkCode splits the link code into three parts. Only the third part is kept,
				// in the LINKCODE column.
				CULayCommon.SepLinkCode(LinkCode,ref lcd1,ref type,ref lcd2);
				DR["LINKCODE"] = lcd2;
				// The city code is padded to five digits, so 1234 is stored as "01234".
				// SetGairoNull and IsExistNum match CODE in the same format.
				DR["CODE"] = m_CityCode.ToString("00000");

				// 更新決定
				DA.Update(DS,"M_RUIJI");

				// 後始末開始
				DA.Dispose();
			}
			catch
			{
				throw;
			}
			
			return true;
		}
		/// <summary>
		/// 状況類似地域データを追加
		/// </summary>
		public void AddTable()
		{
			// Inserts a row with only EL set, so the remaining columns start at their database
			// defaults until Update writes them.
			string ConStr = CRsnCommon.GetConStr(m_CityCode,true);
			OleDbConnection con = new OleDbConnection(ConStr);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}

			OleDbCommand command = con.CreateCommand();
			command.CommandText = "INSERT INTO " + "M_RUIJI" + "(" + "EL" + ") VALUES (?)";
			AddParam(command,m_LinkCode);
			try
			{
				command.ExecuteNonQuery();
			}
			finally
			{
				// 後始末開始
				command.Dispose();
				con.Close();
				con.Dispose();
			}

		}
		/// <summary>
		/// 時点修正値登録
		/// </summary>
		/// <param name="JitenArray"></param>
		public void ReflectJitenRitu(string[] JitenArray)
		{
			// DBコネクション生成
			string ConStr = CRsnCommon.GetConStr(CityCode,true);
			// Copies three rates onto every M_ROSEN and then every M_HYOJN row that has the
			// current JkoNo. JitenArray needs at least three elements; fewer raises an index error
			// before any update runs.
			OleDbConnection con = new OleDbConnection(ConStr);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}
			OleDbCommand command = con.CreateCommand();
			// 書き込み用のSQL文作成
			command.CommandText = "UPDATE " + "M_ROSEN" + " SET " + "時点修正率1" + " = ?," +
				"時点修正率2" + " = ?," + "時点修正率3" + " = ?" +
				" WHERE " + "状況類似番号" + "=?";
			// Elements 0, 1 and 2 go to rates 1, 2 and 3, and m_JkoNo fills the WHERE value. The
			// second statement has the same placeholder order, so it reuses these four parameters.
			AddParam(command,JitenArray[0]);
			AddParam(command,JitenArray[1]);
			AddParam(command,JitenArray[2]);
			AddParam(command,m_JkoNo);
			try
			{
				command.ExecuteNonQuery();
				// 書き込み用のSQL文作成
				command.CommandText = "UPDATE " + "M_HYOJN" + " SET " + "時点修正率1" + " = ?," +
					"時点修正率2" + " = ?," + "時点修正率3" + " = ?" +
					" WHERE " + "状況類似番号" + "=?";
				command.ExecuteNonQuery();
			}
			finally
			{
				// 後始末開始
				command.Dispose();
				con.Close();
				con.Dispose();
			}
		}


		/// <summary>
		/// 主要街路の路線番号を全件nullに設定する
		/// </summary>
		/// <param name="Num"></param>
		/// <param name="CityCode"></param>
		public static void SetGairoNull(string Num,int CityCode)
		{
			// DBコネクション生成
			string ConStr = CRsnCommon.GetConStr(CityCode,true);
			// Static, so it depends only on its arguments. It clears the main-street number
			// wherever it equals Num within one city.
			OleDbConnection con = new OleDbConnection(ConStr);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}
			OleDbCommand command = con.CreateCommand();
			// NULL is written as a literal, so only two parameters are needed: Num, then the
			// padded city code.
			command.CommandText = "UPDATE " + "M_RUIJI" + " SET " + "主要街路路線番号" + "=NULL WHERE " + "主要街路路線番号" +
				"=? AND " + "CODE" + "=?";
			AddParam(command,Num);
			AddParam(command,CityCode.ToString("00000"));
			try
			{
				command.ExecuteNonQuery();
			}
			finally
			{
				// 後始末開始
				command.Dispose();
				con.Close();
				con.Dispose();
			}
		}

		/// <summary>
		/// True when at least one M_RUIJI row in the given city already has strNum as its JkoNo.
		/// </summary>
		public bool IsExistNum(int CityCode,string strNum)
		{
			// DBコネクション生成
			string ConStr = CRsnCommon.GetConStr(CityCode,true);
			OleDbConnection con = new OleDbConnection(ConStr);
			con.Open();

			// DBコマンド生成
			OleDbCommand command = con.CreateCommand();

			bool rtn=false;
			try
			{
				command.CommandText = 
					"SELECT COUNT(*) FROM " + "M_RUIJI" +
					" WHERE " + "JkoNo" + "=? AND " + "CODE" + "=?";
				AddParam(command,strNum);
				AddParam(command,CityCode.ToString("00000"));
				int intCount;
				intCount = (int)command.ExecuteScalar();
				if(intCount > 0)
				{
					rtn = true;
				}
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}

			// 後始末開始
			con.Close();
			con.Dispose();
			return rtn;
		}
		/// <summary>
		/// 主要街路選択済み判定
		/// </summary>
		/// <param name="vCityCode">該当都市番号</param>
		/// <param name="rsnNo">判定する路線番号</param>
		/// <returns>true:存在する、false:しない</returns>
		public bool IsExistMainGairoRsnNum(int vCityCode,string rsnNo)
		{
			// True when M_ROSEN has a row with route number rsnNo that also has this object's
			// current JkoNo. vCityCode only chooses the database.
			bool rtn = false;
			// DBコネクション生成
			string ConStr = CRsnCommon.GetConStr(vCityCode,true);
			OleDbConnection con = new OleDbConnection(ConStr);
			con.Open();

			using(OleDbCommand command = con.CreateCommand())
			{
				// DBコマンド生成
				command.CommandText = 
					"SELECT COUNT(EL) FROM M_ROSEN " +
					"WHERE 路線番号 = ? AND " +
					"状況類似番号 = ?";
				AddParam(command,rsnNo);
				AddParam(command,JkoNo);

				int intCount = 0;
				
				intCount = (int)command.ExecuteScalar();
				if(intCount > 0)
				{
					rtn = true;
				}
			}
			// 後始末開始
			con.Close();
			con.Dispose();
			return rtn;
		}
		/// <summary>
		/// Finds the area group on the map by link code, sets its Flag, and adds or removes each
		/// child route's link code in the code list for DataKind.Rsn. It returns false when the
		/// group is missing or is not a CUGroup.
		/// </summary>
		private bool ChangeGairoFlgDispMap(string LinkCode, int flg)
		{
			CAMObject amRij = new CAMObject();
			amRij.Type = FigureType.RIJIKIKK;
			amRij.LinkCode = LinkCode;
			// 分析シミュレータかどうかでIDを変更する

			if(m_RsnCommon.CheckSimMode(CityCode))
			{
				// The map client ID depends on whether the city is in simulator mode, so the
				// lookup searches the matching map.
				amRij.MapClientID = m_RsnCommon.SimMapClientID;
			}
			else
			{
				amRij.MapClientID = m_RsnCommon.GetMapClientID(CityCode);
			}

			CAMObjects amsRij = m_MapCtrl1.GetItem(amRij);
			if(amsRij.Count < 1)
			{
				return false;
			}
			// Takes the item at index 1 once Count shows at least one match.
			amRij = amsRij[1];
			CUGroup loop = amRij.ULayerObject as CUGroup;
			if( loop == null)
			{
				return false;
			}
			loop.Flag = flg;
			foreach(CAMObject amPolyRij in loop.ULayerObjects)
			{
				if( amPolyRij.Type == FigureType.ROSEN)
				{
					// Selected adds route codes to the list. Every other flag value removes them.
					if(flg==(int)MainGairoFlg.Selected)
					{
						m_RsnCommon.AddCodeList(CityCode,amPolyRij.LinkCode,DataKind.Rsn);
					}
					else
					{
						m_RsnCommon.DelCodeList(CityCode,amPolyRij.LinkCode,DataKind.Rsn);
					}
				}
			}
			m_MapCtrl1.UpdateItem(amRij,true);
			return true;
		}
		/// <summary>
		/// 主要街路変更
		/// </summary>
		/// <param name="NewRsnNo">新しく主要街路にする路線価番号</param>
		/// <returns></returns>
		public bool ChagneMainGairo(string NewRsnNo)
		{
			// DBコネクション生成
			string ConStr = CRsnCommon.GetConStr(CityCode,true);
			// Moves the main-street mark for the current JkoNo to the route numbered NewRsnNo,
			// updating both the map and M_ROSEN. Map redraw is switched off during the change and
			// restored in finally, even when an exception escapes. The method returns true or
			// throws.
			OleDbConnection con = new OleDbConnection(ConStr);
			
			// 一画面再描画防止
			m_RsnCommon.MapCtrl1.NotInvalidate = true;
			try
			{
			con.Open();
			using(OleDbCommand command = con.CreateCommand())
			{
				// 既存の主要街路を探す
				OleDbDataAdapter da = new OleDbDataAdapter();
				da.SelectCommand = new OleDbCommand();
				da.SelectCommand.Connection = con;
				da.SelectCommand.CommandText = "SELECT EL FROM M_ROSEN WHERE 主要街路FLG = '1' AND 状況類似番号 = ?";
				AddParam(da.SelectCommand,JkoNo);
				DataTable dt = new DataTable("M_ROSEN");
				da.Fill(dt);
				// 該当する主要街路を消す
				foreach(DataRow dr in dt.Rows)
				{
					// Each EL found here is passed to ChangeGairoFlgDispMap with UnSelected before
					// the database flags change.
					ChangeGairoFlgDispMap(dr["EL"].ToString(),(int)MainGairoFlg.UnSelected);
				}
				// 状況類似を更新
				command.CommandText = "UPDATE M_ROSEN SET 主要街路FLG = '2' WHERE 状況類似番号 = ?";
				// Every row of this JkoNo is set to '2', including the old main streets found
				// above.
				AddParam(command,JkoNo);
				command.ExecuteNonQuery();
				// 新しく主要街路になる路線価のリンクコードを取ってくる
				da.SelectCommand.CommandText = "SELECT EL FROM M_ROSEN WHERE 路線番号 = ?";
				// The adapter's select command is reused, so its old parameter must go before
				// NewRsnNo is added.
				da.SelectCommand.Parameters.Clear();
				AddParam(da.SelectCommand,NewRsnNo);
				// Without clearing, the refill would keep rows from the previous query, and
				// Rows[0] could be an old main street.
				dt.Clear();
				da.Fill(dt);
				// 新しい主要街路路線価を表示する
				ChangeGairoFlgDispMap(dt.Rows[0]["EL"].ToString(),(int)MainGairoFlg.Selected);
				// 新しい主要街路路線価を更新
				command.CommandText = "UPDATE M_ROSEN SET 主要街路FLG = '1' WHERE EL = ?";
				// The command still holds the JkoNo parameter from the update above. It is removed
				// so that the single placeholder gets the new EL. Only the first row matching the
				// route number is used.
				command.Parameters.Clear();
				AddParam(command,dt.Rows[0]["EL"].ToString());
				command.ExecuteNonQuery();
			}
			}
			finally
			{
				// 後始末開始
				con.Close();
				con.Dispose();
				// The control is redrawn once here, after all the map changes are made.
				m_RsnCommon.MapCtrl1.NotInvalidate = false;
				m_RsnCommon.MapCtrl1.InvalidateCtrl();
			}
			return true;
		}
		

		/// <summary>
		/// Turns a use-area code into the fill color for the area polygon. Any code outside the
		/// listed cases, including null, falls to the default, which is opaque black.
		/// </summary>
		public static System.Drawing.Color GetFillColor(string strYouto)
		{
			System.Drawing.Color FillColor= System.Drawing.Color.Black;

			switch (strYouto)
			{
				// 以下都道府県分の用途区分コード
				case "400":
					FillColor = System.Drawing.Color.FromArgb(255, 255, 0, 0);
					break;
				case "401":
					FillColor = System.Drawing.Color.FromArgb(255, 64, 128, 255);
					break;
				case "402":
					FillColor = System.Drawing.Color.FromArgb(255, 255, 128, 192);
					break;
				case "403":
					FillColor = System.Drawing.Color.FromArgb(255, 255, 128, 255);
					break;
				case "404":
					// FromArgb takes alpha first, so this case gives a fill of (255, 128, 0) at
					// alpha 64 of 255. The other alpha-64 cases follow the same pattern.
					FillColor = System.Drawing.Color.FromArgb(64, 255, 128, 0);
					break;
				case "405":
					FillColor = System.Drawing.Color.FromArgb(64, 127, 127, 0);
					break;
				case "406":
					FillColor = System.Drawing.Color.FromArgb(64, 247, 247, 0);
					break;
				case "407":
					FillColor = System.Drawing.Color.FromArgb(64, 0, 255, 255);
					break;
				case "408":
					FillColor = System.Drawing.Color.FromArgb(255, 0, 255, 255);
					break;
				case "409":
					FillColor = System.Drawing.Color.FromArgb(64, 0, 128, 255);
					break;
				case "410":
					FillColor = System.Drawing.Color.FromArgb(64, 188, 41, 214);
					break;
				case "411":
					FillColor = System.Drawing.Color.FromArgb(64, 0, 128, 64);
					break;
				case "412":
					FillColor = System.Drawing.Color.FromArgb(255, 0, 128, 64);
					break;
				case "413":
					FillColor = System.Drawing.Color.FromArgb(255, 0, 128, 64);
					break;
				case "414":
					FillColor = System.Drawing.Color.FromArgb(255, 255, 0, 255);
					break;
				case "415":
					FillColor = System.Drawing.Color.FromArgb(255, 0, 128, 0);
					break;
				case "416":
					FillColor = System.Drawing.Color.FromArgb(255, 255, 128, 0);
					break;
				case "417":
					FillColor = System.Drawing.Color.FromArgb(255, 255, 128, 0);
					break;
				case "418":
					FillColor = System.Drawing.Color.FromArgb(255, 255, 0, 0);
					break;
				case "419":
					FillColor = System.Drawing.Color.FromArgb(255, 255, 0, 255);
					break;
				default:
					FillColor = System.Drawing.Color.FromArgb(255, 0, 0, 0);
					break;
			}
			return FillColor;
		}

		/// <summary>
		/// Turns a use-area code into the hatch pattern used next to GetFillColor. Both are called
		/// with m_Yuto in UpdateAttr.
		/// </summary>
		public static ActiveMap.Map.MapObject.FillStyleEnum GetFillStyle(string strYouto)  
		{
			// This starting value is always replaced, because every case, and the default, assigns
			// a style.
			ActiveMap.Map.MapObject.FillStyleEnum myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsTransparent;


		// 以下都道府県分の用途区分コード
		switch(strYouto)
		{
			case "400":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsFDiagonal;
				break;
			case "401":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsBDiagonal;
				break;
			case "402":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsBDiagonal;
				break;
			case "403":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsCross;
				break;
			case "404":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsTransparent;
				break;
			case "405":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsTransparent;
				break;
			case "406":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsTransparent;
				break;
			case "407":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsTransparent;
				break;
			case "408":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsDiagCross;
				break;
			case "409":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsTransparent;
				break;
			case "410":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsTransparent;
				break;
			case "411":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsTransparent;
				break;
			case "412":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsFDiagonal;
				break;
			case "413":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsDiagCross;
				break;
			case "414":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsDiagCross;
				break;
			case "415":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsBDiagonal;
				break;
			case "416":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsFDiagonal;
				break;
			case "417":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsBDiagonal;
				break;
			case "418":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsBDiagonal;
				break;
			case "419":
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsBDiagonal;
				break;
			default:
				// Unlisted codes get a solid fill, so with GetFillColor's default they draw as
				// solid opaque black.
				myFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.ufsSolid;
				break;
		}            
			return myFillStyle;
		}
		/// <summary>
		/// 図形情報更新
		/// </summary>
		/// <returns></returns>
		public bool UpdateAttr(UpdateField mode)
		{
			// 路線価図形表示/非表示
			MapCtrl amc = (MapCtrl)m_EditFigure.RsnCommon.MapCtrl1;
			// Finds the area group on the map by the current link code, then changes only the
			// children chosen by the mode flags. It returns false when the group is missing or is
			// not a CUGroup.
			CAMObject am = new CAMObject();
			am.Type = FigureType.RIJIKIKK;
			am.LinkCode = m_LinkCode;
			CAMObjects ams = amc.GetItem(am);
			if(ams.Count < 1)
			{
				return false;
			}
			// Takes the item at index 1 once Count shows at least one match, the same way
			// ChangeGairoFlgDispMap does.
			am = ams[1];
			CUGroup gr = am.ULayerObject as CUGroup;
			if(gr == null)
			{
				return false;
			}
			foreach( CAMObject tmpam in gr.ULayerObjects)
			{
				// The mode is a bit mask. With Flag set, the polygon child is recolored from
				// m_Yuto. With Flag | Num, the label below is rewritten too.
				if( tmpam.Type == FigureType.RIJIKIKP && (mode & UpdateField.Flag) != 0)
				{
					// 図形の色を変更する
					CUPoly uply = tmpam.ULayerObject as CUPoly;
					if(uply != null)
					{
						uply.FillColor = GetFillColor(m_Yuto);
						uply.FillStyle = GetFillStyle(m_Yuto);
					}
				}
				// With Num set, the text child shows the current JkoNo.
				if(tmpam.Type == FigureType.RIJIKIKNO && (mode & UpdateField.Num) != 0)
				{
					CUText ut = tmpam.ULayerObject as CUText;
					if(ut != null)
					{
						ut.Text = m_JkoNo;
					}
				}
			}
			// Pushes the changed children back to the map control once, after the loop.
			amc.UpdateItem(am,true);
			return true;
		}

		/// <summary>
		/// SQLパラメータを追加（nullは空文字として扱う）
		/// </summary>
		/// <param name="command"></param>
		/// <param name="value"></param>
		private static void AddParam(OleDbCommand command,string value)
		{
			// OleDb ignores the "?" name and binds by position, so each AddParam call must match
			// the order of the ? marks in the command text. A null value is sent as an empty
			// string, not as DBNull.
			command.Parameters.AddWithValue("?",value == null ? "" : value);
		}

	}
}
