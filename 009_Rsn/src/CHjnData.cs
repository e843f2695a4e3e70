/*
 * Loads, edits and saves one row of a table keyed by the EL column for the map figure whose link
 * code is picked. The table is M_HYOJN unless the constructor is given another name, and each
 * column is held as a string field behind a property. ResultData is the entry point for a picked
 * CAMObject: it finds the city code, reads the row through GetHjnData and GetHjnDataRread, drops
 * the mode to View for any city other than the edit city, and opens either the past-list form or
 * the attribute form. Insert and Update both run the private Update(mode), which in Add mode first
 * creates a row holding only the key with AddTable and then fills it. The Closed handlers of the
 * forms set their fields to null and can end the figure edit through m_EditFigure. UpdateByRij,
 * SetRijNull and UpdateAttr push the 状況類似番号 value, or flag and number changes, to many rows or to
 * the map group.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using ActiveMap.Map.MapObject;


using Rsn.UIForm;

namespace Rsn
{
	public class CHjnData:CCommonData
	{
		#region コントロール

		#region フィールド
		/// <summary>
		/// Supplies RsnCommon (connections, EditCityCode, MainForm) and EditFigureEnd, which the
		/// Closed handlers call. The constructor reads RsnCommon from it straight away, so it must
		/// not be null.
		/// </summary>
		private CEditFigure m_EditFigure;	//CEditFigureクラスのインスタンス
		/// <summary>
		/// Holds the modeless attribute form only while it is open; m_frmAttHjn_Closed disposes it
		/// and sets this back to null, and Visible and CloseForm test it for null.
		/// </summary>
		private frmAttHjn m_frmAttHjn;
		/// <summary>
		/// Holds the past-list form while it is open; ResultData closes the attribute form before
		/// creating this one, and closes this one before creating the attribute form.
		/// </summary>
		private frmRsnPastList m_frmPastList;

		private MapCtrl m_MapCtrl1;

		/// <summary>
		/// Mode requested by the caller. ResultData can show a form in View without changing this
		/// field.
		/// </summary>
		private FormMode m_Mode;			//オペレーションモード

		private CAMObject  m_am;
		/// <summary>
		/// Table used by every statement here except SetRijNull, which asks RsnCommon.GetTableName
		/// instead.
		/// </summary>
		private string m_TblName;
		/// <summary>
		/// The three Kikan values are filled by SetMode(Add) through the out parameters of
		/// GetJitenKikan, or after a successful read from the static CRsnAttCmn.m_JtenKikan fields.
		/// </summary>
		private string m_Kikan1 = "";
		private string m_Kikan2 = "";
		private string m_Kikan3 = "";

		/// <summary>
		/// Rows handed to frmRsnPastList. MakeHjnDataList clears and disposes the previous table
		/// before replacing it.
		/// </summary>
		private DataTable				m_ListDispTbl;
		/// <summary>
		/// Both lists are emptied by Clear and refilled by CRsnAttCmn in Add mode and after each
		/// successful read, so they never carry entries from an earlier row.
		/// </summary>
		public ArrayList				m_YoutoList = new ArrayList();
		public ArrayList				m_TakuList = new ArrayList();

		// ■標準宅地属性
		private string m_HyojnTakuNo = "";
		/// <summary>
		/// Each string field below holds one column as text. A NULL column reads as "", and for the
		/// four price fields "" is written back as DBNull.
		/// </summary>
		private string m_KijnTakuFlg = "";
		private string m_Jyuusyo = "";
		private string m_Tikukubun = "";
		/// <summary>
		/// Stored as text but saved through Convert.ToInt32, so text that is not an integer makes
		/// Update throw.
		/// </summary>
		private string m_Price = "";
		/// <summary>
		/// In Add mode this is the return value of GetJitenKikan; after a read it is the column
		/// value, passed to GetDefJtenKikanEx.
		/// </summary>
		private string m_JitenFlg = "";
		private string m_Jiten1 = "";
		private string m_Jiten2 = "";
		private string m_Jiten3 = "";
		private string m_RuijiNo = "";
		private string m_JitenPrice1 = "";
		private string m_JitenPrice2 = "";
		private string m_JitenPrice3 = "";

		private CRsnCommon m_RsnCommon;
		JitenTable m_dtJiten;

		/// <summary>
		/// Filled only by GetHjnDataRread, and only while CRsnCommon.CombinRsnFlg is set, so
		/// IsOldCombin reflects the last read made with that flag on.
		/// </summary>
		CHjnDataCombin m_CombinData;
		#endregion
		#region プロパティ
		public CEditFigure EditFigure
		{
			get { return m_EditFigure; }
		}

		public CHjnDataCombin CombinData
		{
			get { return m_CombinData; }
		}

		public bool IsOldCombin
		{
			get { return m_CombinData.IsOldData; }
		}

		public string HyojnTakuNo
		{
			get { return m_HyojnTakuNo; }
			set { m_HyojnTakuNo = value; }
		}
		public string KijnTakuFlg
		{
			get { return m_KijnTakuFlg; }
			set { m_KijnTakuFlg = value; }
		}
		public string Jyuusyo
		{
			get { return m_Jyuusyo; }
			set { m_Jyuusyo = value; }
		}
		public string Tikukubun
		{
			get { return m_Tikukubun; }
			set { m_Tikukubun = value; }
		}
		public string Price
		{
			get { return m_Price; }
			set { m_Price = value; }
		}
		public string JitenFlg
		{
			get { return m_JitenFlg; }
			set { m_JitenFlg = value; }
		}
		public string Jiten1
		{
			get { return m_Jiten1; }
			set { m_Jiten1 = value; }
		}
		public string Jiten2
		{
			get { return m_Jiten2; }
			set { m_Jiten2 = value; }
		}
		public string Jiten3
		{
			get { return m_Jiten3; }
			set { m_Jiten3 = value; }
		}
		public string RuijiNo
		{
			get { return m_RuijiNo; }
			set { m_RuijiNo = value; }
		}
		public string JitenPrice1
		{
			get { return m_JitenPrice1; }
			set { m_JitenPrice1 = value; }
		}
		public string JitenPrice2
		{
			get { return m_JitenPrice2; }
			set { m_JitenPrice2 = value; }
		}
		public string JitenPrice3
		{
			get { return m_JitenPrice3; }
			set { m_JitenPrice3 = value; }
		}

		/// <summary>
		/// The Kikan values are read-only from outside; only SetMode(Add) and a successful read
		/// change them.
		/// </summary>
		public string Kikan1
		{
			get { return m_Kikan1; }
		}
		public string Kikan2
		{
			get { return m_Kikan2; }
		}
		public string Kikan3
		{
			get { return m_Kikan3; }
		}

		/// <summary>
		/// The setter only stores the mode; unlike SetMode it does not clear the data or load the
		/// lists.
		/// </summary>
		public FormMode Mode
		{
			get { return m_Mode; }
			set { m_Mode = value; }
		}
		#endregion
		#endregion
		#region メソッド
		/// <summary>
		/// Starts in View mode on the default table. The Jiten table helper is built from the same
		/// RsnCommon.
		/// </summary>
		public CHjnData(CEditFigure EditFigure)
		{
			this.m_EditFigure = EditFigure;
			m_MapCtrl1 = EditFigure.RsnCommon.MapCtrl1;
			m_Mode = FormMode.View;
			m_TblName = "M_HYOJN";
			m_RsnCommon = EditFigure.RsnCommon;
			m_CombinData = new CHjnDataCombin();
			m_dtJiten =new JitenTable(m_RsnCommon);
		}
		/// <summary>
		/// 対象テーブルの指定がある場合のコンストラクタ
		/// </summary>
		public CHjnData(CEditFigure EditFigure, string tblname)
			:this(EditFigure)
		{
			// The chained constructor runs first, so this replaces the default table name it set.
			m_TblName = tblname;
		
		}
		public override DataKind Type
		{
			get
			{
				return DataKind.Hjn;
			}

		}
		/// <summary>
		/// The record number seen through the base type is the 標準宅地番号 value.
		/// </summary>
		public override string Num
		{
			get { return m_HyojnTakuNo; }
			set { m_HyojnTakuNo = value; }
		}

		/// <summary>
		/// Only the exact text "1" counts as set; "", a NULL read as "", or any other value gives
		/// false.
		/// </summary>
		public override bool IsFlag
		{
			get
			{
				if (m_KijnTakuFlg == "1")
				{
					return true;
				}
				return false;
			}
		}

		public override DialogResult drRsn
		{
			get
			{
				return base.drRsn;
			}
		}

		/// <summary>
		/// Reflects only the attribute form; with no form open the getter returns false and the
		/// setter does nothing.
		/// </summary>
		public override bool Visible
		{
			get
			{
				if (m_frmAttHjn == null)
				{
					return false;
				}
				else
				{
					return m_frmAttHjn.Visible;
				}
			}
			set
			{
				if (m_frmAttHjn != null)
				{
					m_frmAttHjn.Visible = value;
				}
			}                                 
		}

		/// <summary>
		/// Rebuilds the list for the past-list form. A null result leaves m_ListDispTbl null and
		/// returns false, which makes ResultData show the attribute form instead.
		/// </summary>
		private bool MakeHjnDataList(int CityCode, string LinkCode)
		{
			if (m_ListDispTbl != null)
			{
				m_ListDispTbl.Clear();
				m_ListDispTbl.Dispose();
			}

			m_ListDispTbl = m_RsnCommon.GetAttViewSelectList(DataKind.Hjn, LinkCode, CityCode);
			if (m_ListDispTbl == null)
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// Resets the link code and all row fields, but not m_CityCode, m_Mode or m_CombinData.
		/// </summary>
		public override void Clear()
		{
			m_YoutoList.Clear();
			m_TakuList.Clear();

			m_Kikan1 = "";
			m_Kikan2 = "";
			m_Kikan3 = "";
			m_LinkCode = "";
			m_HyojnTakuNo = "";
			m_KijnTakuFlg = "";
			m_Jyuusyo = "";
			m_Tikukubun = "";
			m_Price = "";
			m_JitenFlg = "";
			m_Jiten1 = "";
			m_Jiten2 = "";
			m_Jiten3 = "";
			m_RuijiNo = "";
			m_JitenPrice1 = "";
			m_JitenPrice2 = "";
			m_JitenPrice3 = "";
		}

		/// <summary>
		/// Only Add prepares data: it clears the row and loads the default Kikan values and both
		/// lists. View and Edit keep whatever the last read left.
		/// </summary>
		public override void SetMode(FormMode mode)
		{
			m_Mode = mode;
			switch(m_Mode)
			{
				case FormMode.Add:
					Clear();
					m_JitenFlg = m_RsnCommon.GetJitenKikan(m_RsnCommon.EditCityCode, out m_Kikan1, out m_Kikan2, out m_Kikan3);
					CRsnAttCmn.GetYoutoList(m_YoutoList);		// 用途名称取得
					CRsnAttCmn.GetKijnTakuList(m_TakuList);	// 基準宅地番号情報取得
					break;
				case FormMode.View:
					break;
				case FormMode.Edit:
					break;
			}
		}

		/// <summary>
		/// Goes through Update(Add), which first inserts the key row with AddTable.
		/// </summary>
		public override bool Insert()
		{
			return Update(FormMode.Add);
		}

		public override bool Update()
		{
			return Update(FormMode.Edit);
		}

		/// <summary>
		/// Deletes every row whose EL equals m_LinkCode, in the database of m_CityCode as last set
		/// by a read or an Update, not necessarily the edit city. A null link code is sent as "".
		/// </summary>
		public override void Delete()
		{
			string strCmd;
			string strConn = CRsnCommon.GetConStr(m_CityCode, true);

			OleDbConnection con = new OleDbConnection(strConn);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}
			
			OleDbCommand cmd = con.CreateCommand();
			strCmd = "DELETE FROM "+m_TblName;
			strCmd += " WHERE "+"EL"+"=?";
			cmd.CommandText = strCmd;
			cmd.Parameters.AddWithValue("EL", (object)m_LinkCode ?? "");
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Dispose();
				con.Close();
				con.Dispose();
			}
			
		}

		/// <summary>
		/// Called with the picked map object; returns quietly on null, on an unknown city (-1) or
		/// on a read failure outside Edit app mode.
		/// </summary>
		public override void ResultData(CAMObject am)
		{
			int CityCode = 0;
			bool selectFlg = false;
			FormMode mode = this.m_Mode;

			if (am==null) return;

			CityCode  = m_EditFigure.RsnCommon.GetAmObjectToCityCode(am);
			if (CityCode == -1) return;
			// Stored before the city check, so the link code changes even when the method returns
			// early.
			this.m_LinkCode = am.LinkCode;
			
			if(!m_EditFigure.RsnCommon.Check_AttributeCityCode(CityCode, DataKind.Hjn))
			{
				CRsnCommon.ShowErrMessage(new Exception("図形が見つかりません。"));
				return;
			}
			try
			{
				// The bool result is ignored. A missing row leaves every field cleared and still
				// opens a form; only an exception stops here.
				GetHjnData(CityCode, m_LinkCode);
			}
			catch
			{
				if(m_RsnCommon.AppMode == AppMode.Edit)
				{
					CRsnCommon.ShowErrMessage(new Exception("標準宅地属性の取得に失敗しました。"));
				}
				return;
			}			

			// Figures of a city other than the edit city are shown read-only, and no past list is
			// built for them.
			if(CityCode != m_EditFigure.RsnCommon.EditCityCode)
			{
				mode = FormMode.View;
			}
			else
			{
				if(m_Mode == FormMode.Edit)
				{
					if(CityCode == m_EditFigure.RsnCommon.EditCityCode)
					{
						selectFlg = MakeHjnDataList(m_EditFigure.RsnCommon.EditCityCode, m_LinkCode);
					}
				}
			}
			
			// The past list is used only when a list table was built (Edit mode, edit city) and
			// the app runs in Edit mode; otherwise control falls through to the attribute form.
			if(m_frmPastList == null)
			{
				if(selectFlg && m_RsnCommon.AppMode == AppMode.Edit)
				{
					if(m_frmAttHjn != null)
					{
						// The handler is detached before Close so closing here neither calls
						// EditFigureEnd nor runs OnAttrFormClosed.
						m_frmAttHjn.Closed -= new System.EventHandler(this.m_frmAttHjn_Closed);
						m_frmAttHjn.Close();
						m_frmAttHjn.Dispose();
						m_frmAttHjn = null;
					}

					m_frmPastList = new frmRsnPastList(DataKind.Hjn, m_EditFigure, this.m_ListDispTbl, mode);
					m_frmPastList.Owner = m_EditFigure.RsnCommon.MainForm;
					m_frmPastList.Show();
					m_frmPastList.Closed += new System.EventHandler(this.m_frmPastList_Closed);
					return;
				}
			}
			else
			{
				if(selectFlg && m_RsnCommon.AppMode == AppMode.Edit)
				{
					// An open past list is refilled in place instead of being recreated.
					m_frmPastList.SetData(m_ListDispTbl);

					return;
				}
			}

			if(m_frmAttHjn == null)
			{
				if(m_frmPastList!=null)
				{
					// Detached first for the same reason: m_frmPastList_Closed would call
					// EditFigureEnd.
					m_frmPastList.Closed -= new System.EventHandler(this.m_frmPastList_Closed);
					m_frmPastList.Close();
					m_frmPastList.Dispose();
					m_frmPastList = null;
				}

				// In ViewOnly app mode a modal frmAttHjnPub is shown and discarded; it is not
				// stored and has no Closed handler.
				if(m_RsnCommon.AppMode == AppMode.ViewOnly)
				{
					frmAttHjnPub frm = new frmAttHjnPub(mode,this);
					frm.SetData();
					frm.ShowDialog();
					return;
				}

				// Modeless form owned by the main form. Closing it runs m_frmAttHjn_Closed.
				m_frmAttHjn = new frmAttHjn(mode,this);
				m_frmAttHjn.Owner = m_EditFigure.RsnCommon.MainForm;
				m_frmAttHjn.Closed += new System.EventHandler(this.m_frmAttHjn_Closed);
				m_frmAttHjn.Show();
			}
			else
			{
				// An open attribute form is reloaded with the (possibly downgraded) mode.
				m_frmAttHjn.SetData(mode);
			}
		}

		/// <summary>
		/// Rereads the current link code from the edit city. Unlike ResultData, it reports a
		/// failure in every app mode.
		/// </summary>
		public override void GetData()
		{
			try
			{
				GetHjnData(m_EditFigure.RsnCommon.EditCityCode, m_LinkCode);
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("標準宅地属性の取得に失敗しました。"));
				return;
			}
	
		}

		/// <summary>
		/// Closing runs each Closed handler: the past list ends the figure edit, and the attribute
		/// form ends it only on Cancel.
		/// </summary>
		public override void GetDataEnd()
		{
			if(m_frmAttHjn != null)
			{
				m_frmAttHjn.Close();
			}
			if(m_frmPastList != null)
			{
				m_frmPastList.Close();
			}

		}


		/// <summary>
		/// Modal version of the attribute form. The Closed handler still runs when the dialog
		/// closes, disposing the form and setting the field to null before the result is returned.
		/// </summary>
		public override DialogResult AddData()
		{
			if (m_frmAttHjn == null)
			{
				m_frmAttHjn = new frmAttHjn(m_Mode,this);
				m_frmAttHjn.Owner = m_EditFigure.RsnCommon.MainForm;
				m_frmAttHjn.Closed += new System.EventHandler(this.m_frmAttHjn_Closed);
			}
			return m_frmAttHjn.ShowDialog(m_EditFigure.RsnCommon.MainForm);
		}

		public override FigureType GetFigureType()
		{
			return FigureType.ULMap_Hyojyun;
		}


		/// <summary>
		/// For each map object, fills 状況類似番号, 地区区分 and 時点修正率1-3 from JkoData, but only on rows
		/// whose 状況類似番号 is NULL or "". Rows that already have a number are left alone.
		/// </summary>
		public override void UpdateByRij(int CityCode, CAMObjects ams, CJkoData JkoData)
		{
			if (ams == null || JkoData == null)
			{
				return;
			}
			OleDbConnection cn = m_EditFigure.RsnCommon.GetConnection(CityCode, true);
			OleDbDataAdapter da = new OleDbDataAdapter();
			DataTable dt = new DataTable(m_TblName);
			DataRow dr = null;
			OleDbCommand com = cn.CreateCommand();
			OleDbCommand ucom = cn.CreateCommand();
			SetUpdateParamByRij(ucom);
			da.UpdateCommand = ucom;
			da.SelectCommand = com;
			try
			{
				foreach (CAMObject am in ams)
				{
					// The table is cleared each pass, so Rows[0] belongs to the current object and
					// not to an earlier one.
					dt.Clear();
					// EL must be selected because the update command binds its EL parameter to
					// that source column.
					com.CommandText = "SELECT "
					+    "状況類似番号" + ", "
					+    "地区区分" + ","
					+    "時点修正率1" + ", "
					+    "時点修正率2" + ","
					+    "時点修正率3" + ","
					+    "EL" 
					+ " FROM " + m_TblName
					+ " WHERE " + "EL" + "=?"
					+ " AND (" + "状況類似番号" + " IS NULL OR "+ "状況類似番号" + "='')";
					// The same command is reused for each object, so the previous EL parameter is
					// removed first.
					com.Parameters.Clear();
					com.Parameters.AddWithValue("EL", (object)am.LinkCode ?? "");

					da.Fill(dt);
					// Only the first matching row is changed; editing it marks it Modified, so
					// da.Update sends exactly one UPDATE.
					if (dt.Rows.Count >= 1)
					{
						dr = dt.Rows[0];
						dr["状況類似番号"] = JkoData.JkoNo;
						dr["地区区分"] = JkoData.Yuto;
						dr["時点修正率1"] = JkoData.Jiten1;
						dr["時点修正率2"] = JkoData.Jiten2;
						dr["時点修正率3"] = JkoData.Jiten3;
						da.Update(dt);
					}

				}
			}
			finally
			{
				dt.Dispose();
				ucom.Dispose();
				com.Dispose();
				da.Dispose();
			}
		}
		/// <summary>
		/// Sets 状況類似番号 to NULL on every row of that city carrying RijNum. CODE is matched as five
		/// zero-padded digits, e.g. 1234 gives "01234".
		/// </summary>
		public override void SetRijNull(int CityCode, string RijNum)
		{
			OleDbConnection cn = m_EditFigure.RsnCommon.GetConnection(CityCode, true);
			using (OleDbCommand com = cn.CreateCommand())
			{
				string tblname = m_EditFigure.RsnCommon.GetTableName(DataKind.Hjn);
				com.CommandText = "UPDATE " + tblname
								+ " SET " +"状況類似番号" + "=NULL"
								+ " WHERE "+ "状況類似番号" + "=?"
								+ " AND " + "CODE" + "=?";
				com.Parameters.AddWithValue("状況類似番号", (object)RijNum ?? "");
				com.Parameters.AddWithValue("CODE", CityCode.ToString("00000"));
				com.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Closes only the attribute form; an open past list is not touched.
		/// </summary>
		public override void CloseForm()
		{
			if (m_frmAttHjn != null)
			{
				m_frmAttHjn.Close();
			}
		}

		/// <summary>
		/// Writes the fields into the row whose EL is m_LinkCode and returns false if no such row
		/// exists. m_CityCode is set to the edit city first, so saves go to its database and
		/// AddTable uses it too.
		/// </summary>
		private bool Update(FormMode mode)
		{
			string strCmd;
			OleDbDataAdapter ada;
			DataSet ds = new DataSet(m_TblName);
			m_CityCode = m_EditFigure.RsnCommon.EditCityCode;

			try
			{
				//DB Insert
				if(mode == FormMode.Add)
					AddTable();

				// In Add mode this finds the row AddTable has just inserted.
				strCmd = "SELECT * FROM "+ m_TblName;
				strCmd += " WHERE "+"EL"+"=?";
				ada = CRsnCommon.GetDataAdapter(strCmd,m_CityCode, true);
				ada.SelectCommand.Parameters.AddWithValue("EL", (object)m_LinkCode ?? "");
				ada.Fill(ds,m_TblName);

				if(ds.Tables[m_TblName].Rows.Count < 1)
				{
					return false;
				}

				DataRow	Row = ds.Tables[m_TblName].Rows[0];
				Row["標準宅地番号"] = m_HyojnTakuNo;
				Row["基準宅地FLG"] = m_KijnTakuFlg;
				Row["住所"] = m_Jyuusyo;
				Row["地区区分"] = m_Tikukubun;
				Row["時点修正率FLG"] = m_JitenFlg;
				Row["時点修正率1"] = m_Jiten1;
				Row["時点修正率2"] = m_Jiten2;
				Row["時点修正率3"] = m_Jiten3;
				Row["状況類似番号"] = m_RuijiNo;

					// Each price column is DBNull unless its text is non-empty, e.g. "12000" is
					// stored as 12000 and "" as NULL; "1.5" makes Convert.ToInt32 throw and
					// nothing is saved.
					Row["時点修正1価格"] = DBNull.Value;
					if(0 < m_JitenPrice1.Length)
					{
						Row["時点修正1価格"] = System.Convert.ToInt32(m_JitenPrice1);
					}

					Row["時点修正2価格"] = DBNull.Value;
					if(0 < m_JitenPrice2.Length)
					{
						Row["時点修正2価格"] = System.Convert.ToInt32(m_JitenPrice2);
					}

					Row["時点修正3価格"] = DBNull.Value;
					if(0 < m_JitenPrice3.Length)
					{
						Row["時点修正3価格"]= System.Convert.ToInt32(m_JitenPrice3);
					}
					
					Row["価格"] = DBNull.Value;
					if(0 < m_Price.Length)
					{
						Row["価格"] = System.Convert.ToInt32(m_Price);
					}

				// LINKCODE receives the third value that CULayCommon.SepLinkCode extracts from the
				// LinkCode property.
				int saku=0, mode_esp = 0;
				UFigureType sabu = default(UFigureType);
				CULayCommon.SepLinkCode(LinkCode, ref saku, ref sabu, ref mode_esp);
				Row["LINKCODE"] = mode_esp;
				// Example: city code 1234 is stored as "01234".
				Row["CODE"] = m_CityCode.ToString("00000");   // 市区郡町村コード５桁
				ada.Update(ds,m_TblName);
				ada.Dispose();
				m_RsnCommon.CloseConnction();
			}
			catch
			{
				throw;
			}

			// Reached only after a successful save.
			m_EditFigure.RsnCommon.ClearDispText(this.m_CityCode,Type,m_HyojnTakuNo);
			return true;
		}

		/// <summary>
		/// テーブルへのKEY追加
		/// </summary>
		public void AddTable()
		{
			// Inserts a row holding only EL = m_LinkCode into m_CityCode's database. Update sets
			// m_CityCode before calling this and then fills the first row matching EL.
			string strCmd;
			
			//市区町村情報取得
			string strConn = CRsnCommon.GetConStr(m_CityCode, true);

			OleDbConnection con = new OleDbConnection(strConn);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}
			
			OleDbCommand cmd = con.CreateCommand();
			strCmd = "INSERT INTO "+m_TblName;
			strCmd += "(" + "EL" + ") VALUES ";
			strCmd += "(?)";
			cmd.CommandText = strCmd;
			cmd.Parameters.AddWithValue("EL", (object)m_LinkCode ?? "");
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Dispose();
				con.Close();
				con.Dispose();
			}
			

		}

		/// <summary>
		/// Mode 1 runs the add flow and inserts whatever the dialog leaves, whatever its result;
		/// any other value opens the edit form on a fixed link code. Neither form has the Closed
		/// handler attached.
		/// </summary>
		public void DebugShow(int mode)
		{
			if(mode == 1)
			{
				m_Mode = FormMode.Add;
				SetMode(m_Mode);
					
				m_frmAttHjn = new frmAttHjn(m_Mode,this);
				m_frmAttHjn.ShowDialog();
				m_frmAttHjn.Dispose();
				Insert();
			}
			else
			{
				m_Mode = FormMode.Edit;
				GetHjnData(m_EditFigure.RsnCommon.EditCityCode,"あああ");
				m_frmAttHjn = new frmAttHjn(m_Mode,this);
				m_frmAttHjn.ShowDialog();
				m_frmAttHjn.Dispose();
			}
		}
		//標準宅地属性取得
		private bool GetHjnDataRread(string ConStr, int CityCode, string LinkCode)
		{
			// Shared reader for the three GetHjn* entry points. It clears all fields first, so
			// when no row matches it returns false with every field "" and both lists empty.
			bool bret = true;

			Clear();

			m_LinkCode = LinkCode;
			m_CityCode = CityCode;

			// Sets the base properties as well as the fields they back.
			this.CityCode = CityCode;
			this.LinkCode = LinkCode;
            string strCmd;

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

			// The combined data is read on the same open connection before the main query.
			if(CRsnCommon.CombinRsnFlg)
			{
				m_CombinData.GetData(LinkCode,con);
			}

			OleDbDataReader rd = null;
			OleDbCommand cmd = con.CreateCommand();
			strCmd = "SELECT * FROM " + m_TblName;
			strCmd += " WHERE " + "EL" + "=?";
			cmd.CommandText = strCmd;
			cmd.Parameters.AddWithValue("EL", (object)LinkCode ?? "");
			try
			{
				rd = cmd.ExecuteReader();
			}
			catch
			{
				cmd.Dispose();
				con.Close();
				con.Dispose();
				throw;
			}

			try
			{
				// Only the first row with this EL is read. A NULL column is skipped and stays ""
				// from Clear.
				if(rd.Read())
				{
					if(!rd.IsDBNull(rd.GetOrdinal("標準宅地番号")) )
					{
						m_HyojnTakuNo = rd["標準宅地番号"].ToString();
					}
					if(!rd.IsDBNull(rd.GetOrdinal("基準宅地FLG")))
					{
						m_KijnTakuFlg = rd["基準宅地FLG"].ToString();
					}
					if(!rd.IsDBNull(rd.GetOrdinal("住所")))
					{
						m_Jyuusyo = rd["住所"].ToString();
					}
					if(!rd.IsDBNull(rd.GetOrdinal("地区区分")))
					{
						m_Tikukubun = rd["地区区分"].ToString();
					}
					if(!rd.IsDBNull(rd.GetOrdinal("価格")))
					{
						// Prices are numeric columns converted to text; Update converts them back
						// with Convert.ToInt32.
						m_Price = System.Convert.ToString(rd["価格"]);
					}

					if(!rd.IsDBNull(rd.GetOrdinal("時点修正率FLG")))
					{
						m_JitenFlg = rd["時点修正率FLG"].ToString();
					}
					if(!rd.IsDBNull(rd.GetOrdinal("時点修正率1")))
					{
						m_Jiten1 = rd["時点修正率1"].ToString();
					}
					if(!rd.IsDBNull(rd.GetOrdinal("時点修正率2")))
					{
						m_Jiten2 = rd["時点修正率2"].ToString();
					}
					if(!rd.IsDBNull(rd.GetOrdinal("時点修正率3")))
					{
						m_Jiten3 = rd["時点修正率3"].ToString();
					}
					if(!rd.IsDBNull(rd.GetOrdinal("状況類似番号")))
					{
						m_RuijiNo = rd["状況類似番号"].ToString();
					}

					if(!rd.IsDBNull(rd.GetOrdinal("時点修正1価格")))
					{
						m_JitenPrice1 = System.Convert.ToString(rd["時点修正1価格"]);
					}
					if(!rd.IsDBNull(rd.GetOrdinal("時点修正2価格")))
					{
						m_JitenPrice2 = System.Convert.ToString(rd["時点修正2価格"]);
					}
					if(!rd.IsDBNull(rd.GetOrdinal("時点修正3価格")))
					{
						m_JitenPrice3 = System.Convert.ToString(rd["時点修正3価格"]);
					}

					rd.Close();
					cmd.Dispose();
					con.Close();
					con.Dispose();

					// This call fills static fields of CRsnAttCmn, so it must run before they are
					// copied into the Kikan fields below.
					CRsnAttCmn.GetDefJtenKikanEx(m_EditFigure.RsnCommon,CityCode,m_JitenFlg);
					m_Kikan1 = CRsnAttCmn.m_JtenKikan1;
					m_Kikan2 = CRsnAttCmn.m_JtenKikan2;
					m_Kikan3 = CRsnAttCmn.m_JtenKikan3;

					// The lists were emptied by Clear above, so they hold only these fresh
					// entries.
					CRsnAttCmn.GetYoutoList(m_YoutoList);		// 用途名称取得
					CRsnAttCmn.GetKijnTakuList(m_TakuList);	// 基準宅地番号情報取得
				}
				else
				{
					bret = false;
				}

			}
			catch
			{
				rd.Close();
				cmd.Dispose();
				con.Close();
				con.Dispose();
				throw;
			}

			rd.Close();
			cmd.Dispose();
			con.Close();
			con.Dispose();

			return bret;
		}

		/// <summary>
		/// Reads from the given mdb file, but tags the data with the edit city code, not a code
		/// taken from that file.
		/// </summary>
		public bool GetHjnDataMdb(string LinkCode, string mdb)
		{
            //データベース接続文字列取得
            string strConn = CRsnCommon.GetCatFileMdbConStr(mdb);
            
			return GetHjnDataRread(strConn,m_RsnCommon.EditCityCode, LinkCode);
		}

		public bool GetHjnReferDataMdb(string LinkCode, string mdb)
		{
			bool bret;
            //データベース接続文字列取得
            string strConn = CRsnCommon.GetCatFileMdbConStr(mdb);
			
			bret = GetHjnDataRread(strConn, m_RsnCommon.EditCityCode, LinkCode);



			return bret;
		}


		/// <summary>
		/// Reads from the database of the given city through the shared reader.
		/// </summary>
		public bool GetHjnData(int CityCode,string LinkCode)
		{
            //市区町村情報取得
            string strConn = CRsnCommon.GetConStr(CityCode, true);

			return GetHjnDataRread(strConn,CityCode, LinkCode);
		}

		/// <summary>
		/// Returns true when any row of that city has this number; e.g. number "12" in city 1234
		/// matches CODE "01234". An exception from opening the connection is passed to the caller.
		/// </summary>
		public bool IsExistNum(int CityCode, string strNum)
		{
			bool bret = false;
			int nCount;
            //市区町村情報取得
            string strConn = CRsnCommon.GetConStr(CityCode, true);

			OleDbConnection con = new OleDbConnection(strConn);
			con.Open();
			OleDbCommand cmd = con.CreateCommand();
			try
			{
				cmd.CommandText="SELECT COUNT(*) FROM " + m_TblName;
				cmd.CommandText += " WHERE "+"標準宅地番号"+"=?";
				cmd.CommandText += " AND " + "CODE" + "=?";
				cmd.Parameters.AddWithValue("標準宅地番号", (object)strNum ?? "");
				cmd.Parameters.AddWithValue("CODE", CityCode.ToString("00000"));

				nCount = (int)cmd.ExecuteScalar();
				if (nCount > 0)
				{
					bret = true;
				}
			}
			finally
			{
				if (cmd != null) cmd.Dispose();
			}
			con.Close();
			con.Dispose();

			return bret;
		}

		/// <summary>
		/// SetUpdateParamByRijのパラメータをセットする
		/// </summary>
		private void SetUpdateParamByRij(OleDbCommand cmd)
		{
			// OleDb binds "?" markers by position, so parameters must be added in the same order
			// as the placeholders: the five SET columns, then EL. Each parameter names its source
			// column, so the adapter takes the values from the modified row, and the sizes (25, 3,
			// 5, 5, 5, 31) cap the text sent.
			if (cmd == null) return;
			string strCmd = null;
	
			strCmd = "UPDATE " + m_TblName + " SET ";
			strCmd += "状況類似番号" + "=?,";
			strCmd += "地区区分" + "=?,";
			strCmd += "時点修正率1" + "=?,";
			strCmd += "時点修正率2" + "=?,";
			strCmd += "時点修正率3" + "=?";
			strCmd += " WHERE " + "EL" + "=?";
			cmd.CommandText = strCmd;
			
			cmd.Parameters.Clear();
			cmd.Parameters.Add("状況類似番号", OleDbType.VarWChar, 25, "状況類似番号");
			cmd.Parameters.Add("地区区分", OleDbType.VarWChar, 3, "地区区分");
			cmd.Parameters.Add("時点修正率1", OleDbType.VarWChar, 5, "時点修正率1");
			cmd.Parameters.Add("時点修正率2", OleDbType.VarWChar, 5, "時点修正率2");
			cmd.Parameters.Add("時点修正率3", OleDbType.VarWChar, 5, "時点修正率3");
			cmd.Parameters.Add("EL", OleDbType.VarWChar, 31, "EL");
			return;
		}
		
		/// <summary>
		/// Updates the map group that has m_LinkCode. The group Flag follows 基準宅地FLG, and the
		/// UpdateField bits, which can be combined, choose whether the background code list and the
		/// text figure change. It returns false when the group is not found.
		/// </summary>
		public bool UpdateAttr(UpdateField mode)
		{
			MapCtrl mapctrl = m_EditFigure.RsnCommon.MapCtrl1;

			// 対象図形を持つＵＳ取得
			CAMObject amSr = new CAMObject();
			amSr.Type = FigureType.ULMap_UnionStyle;
			amSr.LinkCode = m_LinkCode;
			CAMObjects amsret = mapctrl.GetItem(amSr);
			if (amsret.Count < 1)
			{
				// 現状表示なら、この時点でサブ文字図形(標準宅地文字CAMObject)は見つからないので中止
				return false;
			}
			amSr = amsret[1];
			CUGroup ugUnion = amSr.ULayerObject as CUGroup;
			if (ugUnion == null)
			{
				return false;
			}
			// "1" gives group Flag 1; any other value, including "", gives 2.
			if (m_KijnTakuFlg == "1")
			{
				ugUnion.Flag = 1;
			}
			else
			{
				ugUnion.Flag = 2;
			}
			foreach (CAMObject am in ugUnion.ULayerObjects)
			{
				if (am.Type == FigureType.ULMap_Hyojyun)
				{
					// With the Flag bit set, the figure is added to the code list when 基準宅地FLG is
					// "1" and removed otherwise.
					if ((mode & UpdateField.Flag) != 0)
					{
						// 基準宅地FLGが'1'の時は、背景表示する
						if (m_KijnTakuFlg == "1")
						{
							m_EditFigure.RsnCommon.AddCodeList(m_CityCode, am.LinkCode, this.Type);
						}
						else
						{
							m_EditFigure.RsnCommon.DelCodeList(m_CityCode, am.LinkCode, this.Type);
						}
					}
				}
				else if (am.Type == FigureType.ULMap_FuriganaMoji)
				{
					if ((mode & UpdateField.Num) != 0)
					{
						// With the Num bit set, the text figure shows the new 標準宅地番号 and its
						// cached display text is cleared by the text's own Flag value.
						CUText ut = am.ULayerObject as CUText; 
						if (ut != null)
						{
							ut.Text = m_HyojnTakuNo;
							m_EditFigure.RsnCommon.ClearDispText(ut.Flag, this.Type, m_HyojnTakuNo);
						}
					}
				}
			}
			// The changed group is written back to the map only after all its children have been
			// handled.
			mapctrl.UpdateItem(amSr, true);
			return true;
		}

		/// <summary>
		/// Keeps the DialogResult in m_drRsn before the form is disposed, and lets listeners see
		/// the form through OnAttrFormClosed first.
		/// </summary>
		private void m_frmAttHjn_Closed(object sender, System.EventArgs e)
		{
			bool toukaku = false;
			m_drRsn = this.m_frmAttHjn.DialogResult;	
			
			if (m_drRsn == DialogResult.Cancel)
			{
				toukaku = true;
			}
			
			OnAttrFormClosed(this.m_frmAttHjn, e);
			
			this.m_frmAttHjn.Dispose();
			this.m_frmAttHjn.Closed -= new System.EventHandler(this.m_frmAttHjn_Closed);
			this.m_frmAttHjn = null;

			// Cancel ends the figure edit except while the op mode is SearchDataSuccession, so a
			// cancel does not stop that mode.
			if (this.m_EditFigure.EditOpMode != EditOpMode.SearchDataSuccession)
			{
				if (toukaku)
				{
					m_EditFigure.EditFigureEnd();
				}
			}
		}

		/// <summary>
		/// Closing the past list always ends the figure edit, whatever was chosen in it.
		/// </summary>
		private void m_frmPastList_Closed(object sender, System.EventArgs e)
		{
			this.m_frmPastList.Closed -= new System.EventHandler(this.m_frmPastList_Closed);
			this.m_frmPastList.Dispose();
			this.m_frmPastList = null;

			m_EditFigure.EditFigureEnd();
		}
		#endregion
	}
}
