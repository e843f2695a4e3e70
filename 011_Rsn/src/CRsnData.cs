/*
 * Keeps the attribute values of one map line figure, keyed by its link code in the EL column, and
 * moves them between string fields, an OLE DB table (M_ROSEN unless another name is given) and the
 * attribute forms. GetRsnDataShow drives the display path: it checks the figure, loads the row
 * through GetRsnDataRread, then opens either a history list form or an attribute form. The forms
 * edit the fields through the properties and save through Insert or Update. Both go through the
 * private Update, which in Add mode first inserts an empty row keyed by EL. Other members keep
 * linked tables in step: Delete, UpdateByRij, SetRijNull, SetChangeRujiSyuyoGairo and UpdateAttr.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Collections;
using System.Xml.Serialization;
using ActiveMap.Map.MapObject;
using Rsn.UIForm;


/// <summary>
/// CRsnData の概要の説明です。
/// </summary>
namespace Rsn
{
	/// <summary>
	/// All attribute values are held as strings. Blank means "no value" and is written to the table
	/// as DBNull when saving.
	/// </summary>
	public class CRsnData:CCommonData
	{
		/* 共通情報クラス */
		private CRsnCommon m_RsnCommon;
        
        /* 編集図形クラスへのポインタ */
        private CEditFigure m_EditFigure;	
		/// <summary>
		/// Non-modal attribute form. It is created lazily and set back to null by its Closed
		/// handler, so null means no form is open.
		/// </summary>
		private UIForm.frmAttRsn m_frmAttRsn = null;


		/// <summary>
		/// Form mode passed to new forms. SetMode and the mode constructor set it; GetRsnDataShow
		/// may downgrade it per call to View.
		/// </summary>
		private FormMode m_Mode;
		/// <summary>
		/// Figure last passed to GetRsnDataShow.
		/// </summary>
		private CAMObject m_am = null;

		/// <summary>
		/// Table name used by the SQL here, except SetRijNull, which asks RsnCommon for the table
		/// name.
		/// </summary>
		private string m_RsnTblName;
		/// <summary>
		/// Table built by MakeRsnDataList and handed to the history list form. It is disposed and
		/// replaced on each rebuild.
		/// </summary>
		private System.Data.DataTable m_ListDispTbl = null;
		/// <summary>
		/// History list form. Like m_frmAttRsn, it is null when no such form is open.
		/// </summary>
		private UIForm.frmRsnPastList m_frmPastList = null;

		/// <summary>
		/// Created in the constructor. GetRsnDataRread takes a JitenRow from it and copies the
		/// price and the three rates into that row.
		/// </summary>
		JitenTable m_dtJiten = null;	//情報更新用　時点修正率格納用

		/// <summary>
		/// Filled by GetRsnDataRread only when CRsnCommon.CombinRsnFlg is set.
		/// </summary>
		CRsnDataCombin m_CombinData = null;	//重複路線用クラス

		/* 路線情報 */
        private string m_ConStr = "";
		private string m_RsnNum = "";
		private string m_RuijiNum = "";
		private string m_RsnPrice = "";
		/// <summary>
		/// Passed to GetDefJtenKikanEx when loading and written to 時点修正率FLG when saving.
		/// </summary>
		private string m_JitenFlg = "";
		/// <summary>
		/// Exactly "1" marks the line as 主要街路. IsFlag, Delete and UpdateAttr all test for that one
		/// value.
		/// </summary>
		private string m_GairoFlg = "";
		private string m_Youto = "";

		/// <summary>
		/// Indexes 0 to 2 back Kikan1 to Kikan3. Values come from GetJitenKikan in Add mode, or
		/// from the CRsnAttCmn static fields after loading.
		/// </summary>
		private string[] m_Kikan;
		/// <summary>
		/// Indexes 0 to 2 back Jiten1 to Jiten3 and map to columns 時点修正率1 to 3.
		/// </summary>
		private string[] m_Jiten;
		
		private string m_SouKakusa;
		private string m_TyoseiKakusa;
		private string m_NewRsnPrice;
		/// <summary>
		/// Indexes 0 to 2 back JitenPrice1 to 3. They are saved with Convert.ToInt32, so they must
		/// hold integer text or be blank.
		/// </summary>
		private string[] m_JitenPrice;

		/// <summary>
		/// Choice lists for the form, filled by CRsnAttCmn.GetGairoList and GetYoutoList.
		/// </summary>
		public System.Collections.ArrayList m_GairoList = new System.Collections.ArrayList();
		public System.Collections.ArrayList m_YoutoList = new System.Collections.ArrayList();


        #region "コンストラクタ"

        /// <summary>
        /// Every other constructor chains here, so the three arrays, the default table name, the
        /// JitenTable and the combin object always exist.
        /// </summary>
        public CRsnData(CEditFigure EditFigure)
		{
			/* 編集レイヤのポインタを取得 */
			m_EditFigure = EditFigure;
			MapCtrl Mapx = m_EditFigure.RsnCommon.MapCtrl1;
			m_RsnCommon = m_EditFigure.RsnCommon;

			m_Jiten = new string[3];
			m_JitenPrice = new string[3];
			m_Kikan = new string[3];

			m_RsnTblName = "M_ROSEN";

			/* 時点修正率格納テーブルを用意する */
			m_dtJiten = new JitenTable(m_RsnCommon);

			m_CombinData = new CRsnDataCombin();
		}

		/// <summary>
		/// Sets the mode that AddData and GetRsnDataShow pass to new forms.
		/// </summary>
		public CRsnData(CEditFigure EditFigure,FormMode mode):this(EditFigure)
		{
			m_Mode = mode;
		}

		/// <summary>
		/// Swaps the target table for every SQL statement built from m_RsnTblName.
		/// </summary>
		public CRsnData(CEditFigure EditFigure,string tblname):this(EditFigure)
		{
			m_RsnTblName = tblname;
		}

		#endregion

        #region "プロパティ"

		public CRsnCommon RsnCommon
		{
			get 
			{
				return m_RsnCommon;
			}
		}

		public FormMode Mode
		{
			get
			{
				return m_Mode;
			}
			set
			{
				m_Mode = value;
			}
		}

		public CRsnDataCombin CombinData
		{
			get
			{
				return m_CombinData;
			}
		}

		/// <summary>
		/// Asks the combin object, so it reflects the last GetRsnDataRread with CombinRsnFlg on.
		/// </summary>
		public bool IsOldCombin
		{
			get
			{
				return m_CombinData.IsOldData;
			}
		}

		public string RsnNum
		{
			get
			{
				return m_RsnNum;
			}
			set
			{
				m_RsnNum = value;
			}
		}

		public string RsnPrice
		{
			get
			{
				return m_RsnPrice;
			}
			set
			{
				m_RsnPrice = value;
			}
		}

		public string RuijiNum
		{
			get
			{
				return m_RuijiNum;
			}
			set
			{
				m_RuijiNum = value;
			}
		}

		public string Jiten1
		{
			get
			{
				return m_Jiten[0];
			}
			set
			{
				m_Jiten[0] = value;
			}
		}

		public string Jiten2
		{
			get
			{
				return m_Jiten[1];
			}
			set
			{
				m_Jiten[1] = value;
			}
		}

		public string Jiten3
		{
			get
			{
				return m_Jiten[2];
			}
			set
			{
				m_Jiten[2] = value;
			}
		}

		public string Kikan1
		{
			get
			{
				return m_Kikan[0];
			}
			set
			{
				m_Kikan[0] = value;
			}
		}

		public string Kikan2
		{
			get
			{
				return m_Kikan[1];
			}
			set
			{
				m_Kikan[1] = value;
			}
		}

		public string Kikan3
		{
			get
			{
				return m_Kikan[2];
			}
			set
			{
				m_Kikan[2] = value;
			}
		}

		public string GairoFlg
		{
			get
			{
				return m_GairoFlg;
			}
			set
			{
				m_GairoFlg = value;
			}
		}

		public string Youto
		{
			get
			{
				return m_Youto;
			}
			set
			{
				m_Youto = value;
			}
		}



		public string SouKakusa
		{
			get
			{
				return m_SouKakusa;
			}
			set
			{
				m_SouKakusa = value;
			}
		}

		public string NewRsnPrice
		{
			get
			{
				return m_NewRsnPrice;
			}
			set
			{
				m_NewRsnPrice = value;
			}
		}

		public string TyoseiKakusa
		{
			get
			{
				return m_TyoseiKakusa;
			}
			set
			{
				m_TyoseiKakusa = value;
			}
		}

		public string JitenPrice1
		{
			get
			{
				return m_JitenPrice[0];
			}
			set
			{
				m_JitenPrice[0] = value;
			}
		}

		public string JitenPrice2
		{
			get
			{
				return m_JitenPrice[1];
			}
			set
			{
				m_JitenPrice[1] = value;
			}
		}
		public string JitenPrice3
		{
			get
			{
				return m_JitenPrice[2];
			}
			set
			{
				m_JitenPrice[2] = value;
			}
		}

		#endregion

		//オーバーライド
		public override DataKind Type
		{
			get
			{
				return DataKind.Rsn;
			}
		}

		/// <summary>
		/// Shares the m_RsnNum field with RsnNum.
		/// </summary>
		public override string Num
		{
			get
			{
				return m_RsnNum;
			}
			set
			{
				m_RsnNum = value;
			}
		}

		/// <summary>
		/// True only for the exact string "1". Blank, null or any other text gives false.
		/// </summary>
		public override bool IsFlag
		{
			get
			{
				if(m_GairoFlg == "1")
				{
					return true;
				}
				else
				{
					return false;
				}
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
		/// フォーム表示フラグ
		/// </summary>
		public override bool Visible
		{
			// Reports false while no attribute form exists. The setter is silently ignored in that
			// case.
			get
			{
				if(m_frmAttRsn == null) return false;
				return m_frmAttRsn.Visible;
			}
			set
			{
				if(m_frmAttRsn != null)
				{
					m_frmAttRsn.Visible = value;
				}
			}

		}

		/// <summary>
		/// Blanks every value field and all three slots of each array. The array lists and the
		/// link/city codes are left untouched.
		/// </summary>
		public override void Clear()
		{
			m_RsnNum = "";
			m_RuijiNum = "";
			m_RsnPrice = "";
			m_JitenFlg = "";
			m_GairoFlg = "";
			m_Youto = "";

			m_SouKakusa = "";
			m_TyoseiKakusa = "";
			m_NewRsnPrice = "";

			for(int i = 0; i < m_Jiten.Length; i++)
				m_Jiten[i] = "";

			// m_Jiten and m_JitenPrice both have length 3, so this loop covers every price slot.
			for(int i = 0; i < m_Jiten.Length; i++)
				m_JitenPrice[i] = "";

			for(int i = 0; i < m_Kikan.Length; i++)
				m_Kikan[i] = "";
		}

		public override void SetMode(FormMode mode)
		{
			m_Mode = mode;

			switch(m_Mode)
			{
				// A new figure starts from blank values. The flag and the three Kikan values come
				// from the edit city's settings through the out parameters.
				case FormMode.Add:
                    Clear();
					m_JitenFlg = m_RsnCommon.GetJitenKikan(
												m_RsnCommon.EditCityCode,
												out m_Kikan[0],
												out m_Kikan[1],
												out m_Kikan[2]);
					CRsnAttCmn.GetYoutoList(m_YoutoList);
					CRsnAttCmn.GetGairoList(m_GairoList);
					break;
				case FormMode.Edit:
					break;
				case FormMode.View:
					break;
				default:
					break;
			}

		}

		/// <summary>
		/// Both Insert and Update share the private Update. Add mode additionally inserts the row
		/// first.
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
        /// Removes the row for m_LinkCode from m_RsnTblName and from M_要因. If this line was flagged
        /// 主要街路, CJkoData.SetGairoNull then clears the relation for m_RsnNum. The city code used is
        /// m_CityCode from the base class.
        /// </summary>
        public override void Delete()
        {
            string strCon = CRsnCommon.GetConStr(this.m_CityCode,true);
            OleDbConnection con = new OleDbConnection(strCon);
            //データベースを開く
            try
            {
                con.Open();
            }
            catch
            {
                con.Dispose();
                throw;
            }

            //SQLを作成
            OleDbCommand cmd = con.CreateCommand();
            try
            {
                cmd.CommandText = "DELETE FROM " + m_RsnTblName + " WHERE "
                    + "EL" + "=?";
                // A null link code is sent as an empty string, which matches no real EL.
                cmd.Parameters.AddWithValue("EL", m_LinkCode ?? "");
                //SQLを実行
                cmd.ExecuteNonQuery();

                // The EL parameter added above stays on the command, so this second DELETE reuses
                // it for its single placeholder.
                cmd.CommandText = "DELETE FROM M_要因 " + " WHERE "
                    + "EL" + "=?";
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Dispose();
                con.Close();
                con.Dispose();
            }

            //路線価主要街路フラグ取得
            if (m_GairoFlg == "1")
            {
                CJkoData.SetGairoNull(m_RsnNum, this.m_CityCode);
            }
        }

        public override void ResultData(CAMObject am)
        {
            // A null figure is ignored without any message.
            if (am == null) return;
            GetRsnDataShow(am);
        }

        /// <summary>
        /// Reloads the current link in the edit city. A failure is shown as a message box, not
        /// rethrown.
        /// </summary>
        public override void GetData()
        {
            try
            {
                GetRsnData(m_EditFigure.RsnCommon.EditCityCode, this.LinkCode);
            }
            catch
            {
                Rsn.CRsnCommon.ShowErrMessage(new Exception("路線価線属性の取得に失敗しました。"));
            }
        }

        public override void GetDataEnd()
        {
            if (m_frmAttRsn != null) m_frmAttRsn.Close();
            if (m_frmPastList != null) m_frmPastList.Close();
        }

        /// <summary>
        /// Creates the form once and reuses it on later calls. ShowDialog blocks until it closes,
        /// and the Closed handler then stores the result and clears the field.
        /// </summary>
        public override System.Windows.Forms.DialogResult AddData()
		{
			if(m_frmAttRsn == null)
			{
				/* 初期化 */
				m_frmAttRsn = new UIForm.frmAttRsn(m_Mode,this);

				System.Windows.Forms.Form MainForm = (System.Windows.Forms.Form)m_EditFigure.RsnCommon.MainForm;
				m_frmAttRsn.Owner = MainForm;
					
				/* 閉じたイベントを登録 */
				m_frmAttRsn.Closed += new EventHandler(m_frmAttRsn_Closed);
			}

			return m_frmAttRsn.ShowDialog((System.Windows.Forms.IWin32Window)m_EditFigure.RsnCommon.MainForm);
		}

		/// <summary>
		/// 図形種別を取得
		/// </summary>
		/// <returns></returns>
		public override FigureType GetFigureType()
		{
			return FigureType.Rsn;
		}

		/// <summary>
		/// For each figure in ams, copies the CJkoData number, use class and three rates into its
		/// row. Only rows whose 状況類似番号 is NULL or empty are changed, so links already tied to a
		/// number are left as they are.
		/// </summary>
		public override void UpdateByRij( int CityCode, ActiveMap.Map.MapObject.CAMObjects ams,
			CJkoData JkoData )
		{
			if( ams == null || JkoData == null ) return;

			//データベースを開く
			OleDbConnection con = m_EditFigure.RsnCommon.GetConnection(
				CityCode, true );

			//アダプタを作成
			OleDbDataAdapter ada = new OleDbDataAdapter();
			// One DataTable is reused for every figure. The Clear at the top of the loop keeps
			// Rows[0] on the current figure's row, because Fill adds to what is already there.
			System.Data.DataTable tbl = new DataTable( m_RsnTblName );
			System.Data.DataRow row = null;

			//SQLを作成
			OleDbCommand cmd = con.CreateCommand();
			OleDbCommand uCmd = con.CreateCommand();

			// The update command's parameters take their values from DataRow columns by name. That
			// is why the SELECT below also returns EL: it feeds the WHERE parameter.
			SetUpdateParamByRij( uCmd );
			ada.UpdateCommand = uCmd;

			//SQLを作成
			ada.SelectCommand = cmd;

			try
			{
				foreach( ActiveMap.Map.MapObject.CAMObject am in ams )
				{
					//路線ー状況類似の関係があるかチェック
					tbl.Clear();
					cmd.CommandText = "SELECT "
						+ "状況類似番号" + ", "
						+ "用途区分" + ","
						+ "時点修正率1" + ", "
						+ "時点修正率2" + ","
						+ "時点修正率3" + ","
						+ "EL"
						+ " FROM "
						+ m_RsnTblName + " WHERE "
						+ "EL" + "=? AND ("
						+ "状況類似番号" + " IS NULL OR "
						+ "状況類似番号" + "='')";
					// Parameters are cleared each pass so that only one EL value is bound to the
					// single placeholder.
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue( "EL", am.LinkCode ?? "" );
					ada.Fill( tbl );

					//情報更新
					if( tbl.Rows.Count >= 1 )
					{
						// Only the first matching row is updated. Any further rows with the same
						// EL and a blank number stay unchanged.
						row = tbl.Rows[0];
						row["状況類似番号"] = JkoData.JkoNo ;
						row["用途区分"] = JkoData.Yuto;
						row["時点修正率1"] = JkoData.Jiten1;
						row["時点修正率2"] = JkoData.Jiten2;
						row["時点修正率3"] = JkoData.Jiten3;
						ada.Update( tbl );
					}
				}
			}
			finally
			{
				tbl.Dispose();
				uCmd.Dispose();
				cmd.Dispose();
				ada.Dispose();
			}

		}

		/// <summary>
		/// Detaches every row of this city whose 状況類似番号 equals RijNum. The city code is matched as
		/// five digits, e.g. 123 becomes "00123".
		/// </summary>
		public override void SetRijNull(int CityCode, string RijNum)
		{
			//データベースを開く
			OleDbConnection con = m_EditFigure.RsnCommon.GetConnection(
				CityCode, true);

			using(OleDbCommand cmd = con.CreateCommand())
			{
				string tblName = m_EditFigure.RsnCommon.GetTableName(DataKind.Rsn);
				cmd.CommandText = "UPDATE " + tblName + " SET "
					+ "状況類似番号"
					+ "=NULL WHERE "
					+ "状況類似番号" + "=? AND "
					+ "CODE" + "=?";
				cmd.Parameters.AddWithValue( "状況類似番号", RijNum ?? "" );
				cmd.Parameters.AddWithValue( "CODE", CityCode.ToString( "00000" ) );
				cmd.ExecuteNonQuery();
			}
		}


		public override void CloseForm()
		{
			if(m_frmAttRsn != null)
				m_frmAttRsn.Close();
		}

		/// <summary>
		/// Writes all fields into the existing row for m_LinkCode. It returns false when no row
		/// exists, which in Edit mode means the link has no record yet. Conversion or database
		/// errors propagate to the caller.
		/// </summary>
		private bool Update(FormMode mode)
		{
			ActiveMap.Map.MapObject.UFigureType dummy = default(ActiveMap.Map.MapObject.UFigureType);

			m_CityCode = m_EditFigure.RsnCommon.EditCityCode;
			OleDbDataAdapter adp;
			DataSet dataSet = new DataSet(m_RsnTblName);

			try
			{
				string sql;
				DataRow row;
				int RowCount;

				// Add mode inserts a row holding only EL, so the SELECT below always finds a row
				// to fill.
				if( mode == FormMode.Add )
				{
					AddTable();
				}

				sql = "SELECT * FROM " + m_RsnTblName
					+ " WHERE " + "EL" + "=?";

				adp = CRsnCommon.GetDataAdapter( sql, m_CityCode, true );
				adp.SelectCommand.Parameters.AddWithValue( "EL", m_LinkCode ?? "" );
				adp.Fill( dataSet, m_RsnTblName );

				RowCount = dataSet.Tables[m_RsnTblName].Rows.Count;

				if( RowCount < 1 ) return false;

				row = dataSet.Tables[m_RsnTblName].Rows[0];

				row["路線番号"] 	=	m_RsnNum;
				row["時点修正率FLG"] 	=	m_JitenFlg;
				row["状況類似番号"] =	m_RuijiNum;
				row["主要街路FLG"]=	m_GairoFlg;
				row["時点修正率1"]=	m_Jiten[0];
				row["時点修正率2"]=	m_Jiten[1];
				row["時点修正率3"]=	m_Jiten[2];
				row["用途区分"] 	  =	m_Youto;
				// Each numeric column is first set to DBNull and then overwritten only when its
				// string is non-empty. Non-numeric text makes Convert throw, and then nothing is
				// saved.
				row["路線価格"]     =	DBNull.Value;
				if( m_RsnPrice != null  && m_RsnPrice.Length > 0 )
				{
					row["路線価格"]     =	Convert.ToInt32(m_RsnPrice);
				}
				row["総合調整格差率"]=	DBNull.Value;
				if( m_TyoseiKakusa != null && m_TyoseiKakusa.Length > 0 )
				{
					row["総合調整格差率"]=	Convert.ToDouble(m_TyoseiKakusa);
				}
				row["新路線価"]  =	DBNull.Value;
				if( m_NewRsnPrice != null && m_NewRsnPrice.Length > 0 )
				{
					row["新路線価"]  =	Convert.ToDouble(m_NewRsnPrice);
				}
				row["総括格差率"] =	DBNull.Value;
				if( m_SouKakusa != null  && m_SouKakusa.Length > 0 )
				{
					row["総括格差率"] =	Convert.ToDouble(m_SouKakusa);
				}
				row["時点修正1価格"]  = DBNull.Value;
				if( m_JitenPrice != null )
				{
					if( m_JitenPrice[0] != null && m_JitenPrice[0].Length > 0 )
						row["時点修正1価格"]	  =	Convert.ToInt32(m_JitenPrice[0]);
					row["時点修正2価格"]  = DBNull.Value;
					if( m_JitenPrice[1] != null && m_JitenPrice[1].Length > 0 )
						row["時点修正2価格"]	  =	Convert.ToInt32(m_JitenPrice[1]);
					row["時点修正3価格"]  = DBNull.Value;
					if( m_JitenPrice[2] != null && m_JitenPrice[2].Length > 0 )
						row["時点修正3価格"]	  =	Convert.ToInt32(m_JitenPrice[2]);
				}

				// SepLinkCode splits the link code. Only the numeric link part goes into LINKCODE,
				// while CODE comes from the edit city, not from the split.
				int sepCde = 0;
				int sepLink = 0;
				ActiveMap.Map.MapObject.CULayCommon.SepLinkCode( LinkCode, ref sepCde, ref dummy,
																 ref sepLink );
				row["LINKCODE"]= sepLink;
				row["CODE"]= m_CityCode.ToString( "00000" );

				adp.Update(dataSet,m_RsnTblName );
				adp.Dispose();

				m_RsnCommon.CloseConnction();
			}
			catch
			{
				throw;
			}


			//注記の更新
			m_RsnCommon.ClearDispText(m_CityCode,Type,m_RsnNum);

			return true;
		}



		/// <summary>
		/// Inserts a bare row with only EL set. It is called by Update in Add mode before the row
		/// is filled in.
		/// </summary>
		public void AddTable()
		{
            //[Bug9489]路線価の図形属性登録に失敗するため修正
            string strCon = CRsnCommon.GetConStr(this.m_CityCode, true);
            OleDbConnection con = new OleDbConnection(strCon);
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
            cmd.CommandText = "INSERT INTO " + m_RsnTblName + "("
                + "EL"
                + ") VALUES (?)";
            cmd.Parameters.AddWithValue("EL", m_LinkCode ?? "");
            try
            {
                cmd.ExecuteNonQuery();		//SQLを実行
            }
            finally
            {
                cmd.Dispose();
                con.Close();
                con.Dispose();
            }

		}

		/// <summary>
		/// Accepts only city-edge figures that have a layer object. Anything else returns silently.
		/// The city whose database is read is derived from the figure itself, not from the edit
		/// city.
		/// </summary>
		private void	GetRsnDataShow(ActiveMap.Map.MapObject.CAMObject am)
		{
      
			int CityCode;
			bool flgRead = false;
			if(am == null)
				return;
			if(am.ULayerObject == null)
				return;
			if(am.Type != ActiveMap.Map.MapObject.FigureTypeConstants.FIGURE_TYPE_CITY_EDGE)
				return;

			m_am = am;
			m_LinkCode = am.LinkCode;

			FormMode mode = m_Mode;
			
			//コードの妥当性チェック
			CityCode = m_RsnCommon.GetAmObjectToCityCode( am );

			// A figure outside a valid attribute city gets a message, and no form is opened.
			if(m_RsnCommon.Check_AttributeCityCode(CityCode,DataKind.Rsn) == false)
			{
				Rsn.CRsnCommon.ShowErrMessage(new Exception("図形が見つかりません。"));
				return;
			}

			try
			{
				this.GetRsnData(CityCode, m_LinkCode);
			}
			catch(Exception e)
			{
				string a= e.Message;
				Rsn.CRsnCommon.ShowErrMessage(new Exception("路線価線属性の取得に失敗しました。"));
				return;
			}

			// Figures from another city can only be viewed. The history list is built only when
			// adding in the edit city itself.
			if(CityCode != m_EditFigure.RsnCommon.EditCityCode)
			{
				//編集座標系以降の図形
				//表示のみでもＯＫ
				mode = FormMode.View;
			}
			else if(m_Mode == FormMode.Add && CityCode == m_EditFigure.RsnCommon.EditCityCode)
			{
				//編集座標系の図形
				flgRead = MakeRsnDataList(CityCode, m_LinkCode);
			}


			// In EditAll mode with a history list available, the list form is shown instead of the
			// attribute form. An open attribute form is detached from its handler and closed
			// first, so closing it does not end editing.
			if(m_frmPastList == null)
			{
				if(flgRead == true &&
					m_RsnCommon.AppMode == AppMode.EditAll)
				{
					if(m_frmAttRsn != null)
					{
						m_frmAttRsn.Closed -= new EventHandler(m_frmAttRsn_Closed);
						m_frmAttRsn.Close();
						m_frmAttRsn.Dispose();
						m_frmAttRsn = null;
					}

					/* 初期化 */
					m_frmPastList = new UIForm.frmRsnPastList(DataKind.Rsn, m_EditFigure, m_ListDispTbl, mode);
					m_frmPastList.Owner = (System.Windows.Forms.Form)m_EditFigure.RsnCommon.MainForm;
					m_frmPastList.Show();
					m_frmPastList.Closed += new EventHandler(m_frmPastList_Closed);
					return;
				}
			}
			else
			{
				// An already open list form is refreshed in place rather than reopened.
				if(flgRead == true && m_RsnCommon.AppMode == AppMode.EditAll)
				{
					m_frmPastList.SetData(m_ListDispTbl);
					return;
				}
			}

			// The list form is closed before an attribute form opens, so at most one of the two
			// stays open. Outside EditAll, a separate form is shown modally on each call instead.
			if(m_frmAttRsn == null)
			{
				if(m_frmPastList != null)
				{
					m_frmPastList.Closed -= new System.EventHandler(m_frmPastList_Closed);
					m_frmPastList.Close();
					m_frmPastList.Dispose();
					m_frmPastList = null;
				}

				if(m_EditFigure.RsnCommon.AppMode == AppMode.EditAll)
				{
					/* 初期化 */
					m_frmAttRsn = new UIForm.frmAttRsn(mode,this);
					System.Windows.Forms.Form MainForm = (System.Windows.Forms.Form)m_EditFigure.RsnCommon.MainForm;
					m_frmAttRsn.Owner = MainForm;

					m_frmAttRsn.Closed += new EventHandler(m_frmAttRsn_Closed);
					m_frmAttRsn.Show();			
				}
				else
				{
					frmAttRsnPub frmPub = new frmAttRsnPub(mode, this );
					frmPub.SetData();
					frmPub.ShowDialog();
				}
			}
			else
			{
				// An open form is refreshed with the newly loaded values and the current mode.
				m_frmAttRsn.SetData(mode);
			}
		}

		/// <summary>
		/// 編集ウィンドウを閉じたイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_frmAttRsn_Closed(object sender, EventArgs e)
		{
			//キャンセル？
			bool flgCancel = false;

			//リターン値取得
			m_drRsn = m_frmAttRsn.DialogResult;

			// The result must be read before Dispose below releases the form.
			if(m_drRsn == System.Windows.Forms.DialogResult.Cancel)
			{
				flgCancel = true;
			}

			this.OnAttrFormClosed(m_frmAttRsn,e);

			m_frmAttRsn.Closed -= new System.EventHandler(this.m_frmAttRsn_Closed);
			m_frmAttRsn.Dispose();
			m_frmAttRsn = null;
			// Cancelling ends the figure edit, except while EditOpMode is SearchDataSuccession.
			if(m_EditFigure.EditOpMode != EditOpMode.SearchDataSuccession)
			{
				if(flgCancel == true)			
					m_EditFigure.EditFigureEnd();
			}
		}

		/// <summary>
		/// Closing the history list always ends the figure edit, whatever the user chose.
		/// </summary>
		private void m_frmPastList_Closed(object sender, System.EventArgs e)
		{
			m_frmPastList.Closed -= new System.EventHandler(this.m_frmPastList_Closed);
			m_frmPastList.Dispose();
			m_frmPastList = null;
			m_EditFigure.EditFigureEnd();
		}


		/// <summary>
		/// 編集レイヤ以前からの属性一覧を作成
		/// </summary>
		/// <param name="CityCode"></param>
		/// <param name="LinkCode"></param>
		/// <returns></returns>
		public bool MakeRsnDataList(int CityCode, string LinkCode)
		{
			// The previous list table is disposed before it is replaced. A false result means
			// GetAttViewSelectList returned null.
			if(m_ListDispTbl != null)
			{
				m_ListDispTbl.Clear();
				m_ListDispTbl.Dispose();
			}

			/* 取得列名セット　＋　前座標系からの図形一覧表取得*/
			m_ListDispTbl = m_RsnCommon.GetAttViewSelectList(
					DataKind.Rsn,
					LinkCode,
					CityCode );

			if( m_ListDispTbl == null ) return false;

			return true;
		}

		/// <summary>
		/// Reads the given mdb file but always uses the edit city code. GetRsnReferDataMdb takes
		/// exactly the same path.
		/// </summary>
		public bool GetRsnDataMdb(string LinkCode, string mdb)
		{
			bool bret;

			//コードからＤＢへのパスを文字列として取得
			string ConStr = CRsnCommon.GetCatFileMdbConStr(mdb);

			//ＤＢへ接続して必要なデータを取得
			bret = GetRsnDataRread(ConStr, m_RsnCommon.EditCityCode , LinkCode);

			return bret;
		}

		public bool GetRsnReferDataMdb(string LinkCode, string mdb)
		{
			bool bret;

			//コードからＤＢへのパスを文字列として取得
			string ConStr = CRsnCommon.GetCatFileMdbConStr(mdb);

			//ＤＢへ接続して必要なデータを取得
			bret = GetRsnDataRread(ConStr, m_RsnCommon.EditCityCode , LinkCode);

			return bret;
		}

		/// <summary>
		/// propertyへデータ取得
		/// </summary>
		/// <param name="ConStr"></param>
		/// <param name="CityCode"></param>
		/// <param name="LinkCode"></param>
		/// <returns></returns>
		private	bool GetRsnDataRread(string ConStr, int CityCode, string LinkCode)
		{
			// Clear runs first, so a missing row or any NULL column leaves that field blank
			// instead of keeping values from the last link. The method returns true even when no
			// row matched.
			Clear();

			this.CityCode = CityCode;
            this.LinkCode = LinkCode;

			m_ConStr = ConStr;

			//データベースを開く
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

			//重複する路線情報を取得
			if(CRsnCommon.CombinRsnFlg)
			{
				// Uses the same open connection before the main SELECT.
				m_CombinData.GetData(LinkCode, con);
			}

			//リーダーを作成
			OleDbDataReader dr = null;

			//コマンドオブジェクトを作成
			OleDbCommand cmd = con.CreateCommand();

			//SQLを作成
			cmd.CommandText = "SELECT * FROM " + m_RsnTblName + " WHERE "
				+ "EL" + "=?";
			cmd.Parameters.AddWithValue("EL", LinkCode ?? "");

			//SQLを実行
			try
			{
				dr = cmd.ExecuteReader();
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
				JitenRow row;

				row = m_dtJiten.NewRow() as JitenRow;

				// Only the first row for the link is read.
				if( dr.Read() == true )
				{
							
					//各項目を取得して変数に格納
					if(dr.IsDBNull(dr.GetOrdinal("路線番号"))==false) 
					{
						m_RsnNum = (string)(dr["路線番号"]);
					}

					if(dr.IsDBNull(dr.GetOrdinal("状況類似番号"))==false) 
					{
						m_RuijiNum = (string)(dr["状況類似番号"]);
					}
				
					// Numeric columns are turned into text with ToString. Text columns are cast to
					// string and would throw for any other column type.
					if(dr.IsDBNull(dr.GetOrdinal("路線価格"))==false) 
					{
						m_RsnPrice = dr["路線価格"].ToString();
						row["路線価格"] = m_RsnPrice;
					}

					if(dr.IsDBNull(dr.GetOrdinal("時点修正率FLG"))==false)
					{
						m_JitenFlg = (string)(dr["時点修正率FLG"]);
					}

					if(dr.IsDBNull(dr.GetOrdinal("時点修正率1"))==false)
					{
						m_Jiten[0] = (string)(dr["時点修正率1"]);
						row["時点修正率1"] = m_Jiten[0];
					}
					else
					{
						row["時点修正率1"] = "";
					}

					if(dr.IsDBNull(dr.GetOrdinal("時点修正率2"))==false)
					{
						m_Jiten[1] = (string)(dr["時点修正率2"]);
						row["時点修正率2"] = m_Jiten[1];
					}
					else
					{
						row["時点修正率2"] = "";
					}

					if( dr.IsDBNull( dr.GetOrdinal( "時点修正率3" ) ) == false)
					{
						m_Jiten[2] = (string)(dr["時点修正率3"]);
						row["時点修正率3"] = m_Jiten[2];
					}
					else
					{
						row["時点修正率3"] = "";
					}

					if(dr.IsDBNull(dr.GetOrdinal("時点修正1価格"))==false)
					{
						m_JitenPrice[0] = dr["時点修正1価格"].ToString();
					}

					if(dr.IsDBNull(dr.GetOrdinal("時点修正2価格"))==false)
					{
						m_JitenPrice[1] = dr["時点修正2価格"].ToString();
					}

					if(dr.IsDBNull(dr.GetOrdinal("時点修正3価格"))==false)
					{
						m_JitenPrice[2] = dr["時点修正3価格"].ToString();
					}

					if(dr.IsDBNull(dr.GetOrdinal("主要街路FLG"))==false)
					{
						m_GairoFlg = (string)(dr["主要街路FLG"]);
					}

					if(dr.IsDBNull(dr.GetOrdinal("用途区分"))==false)
					{
						m_Youto = (string)(dr["用途区分"]);
					}

	
					if(dr.IsDBNull(dr.GetOrdinal("総括格差率"))==false)
					{
						m_SouKakusa = dr["総括格差率"].ToString();
					}

					if(dr.IsDBNull(dr.GetOrdinal("総合調整格差率"))==false)
					{
						m_TyoseiKakusa = dr["総合調整格差率"].ToString();
					}

					if(dr.IsDBNull(dr.GetOrdinal("新路線価"))==false)
					{
						m_NewRsnPrice = (string)(dr["新路線価"].ToString());
					}
				}
			}
			catch(Exception ex)
			{
				//リソースを解放
				dr.Close();
				cmd.Dispose();
				con.Close();
				con.Dispose();
				
				throw ex;
			}

			//リソースを解放
			dr.Close();
			cmd.Dispose();
			con.Close();
			con.Dispose();

			//決定時点修正率を取得
			CRsnAttCmn.GetDefJtenKikanEx( m_RsnCommon, CityCode, m_JitenFlg );
			m_Kikan[0] = CRsnAttCmn.m_JtenKikan1;
			m_Kikan[1] = CRsnAttCmn.m_JtenKikan2;
			m_Kikan[2] = CRsnAttCmn.m_JtenKikan3;

			// Both lists are cleared before refilling, so repeated loads do not duplicate entries.
			m_GairoList.Clear();
			CRsnAttCmn.GetGairoList(m_GairoList);

			m_YoutoList.Clear();
			CRsnAttCmn.GetYoutoList(m_YoutoList);

			return true;
		}

		/// <summary>
		/// propertyへデータ取得
		/// </summary>
		/// <param name="CityCode"></param>
		/// <param name="LinkCode"></param>
		/// <returns></returns>
		public bool GetRsnData(int CityCode, string LinkCode)
		{
			//コードからＤＢへのパスを文字列として取得
			string ConStr = CRsnCommon.GetConStr(CityCode,true);

			//ＤＢへ接続して必要なデータを取得
			return GetRsnDataRread(ConStr, CityCode, LinkCode);
		}


		/// <summary>
		/// Counts rows in this city with the given 路線番号. Any count above zero returns true, so a
		/// duplicate number can be detected before saving.
		/// </summary>
		public bool IsExistNum( int CityCode, string strNum )
		{
			bool bret = false;

            string strCon = CRsnCommon.GetConStr(CityCode, true);

			OleDbConnection con = new OleDbConnection( strCon );
			con.Open();

			OleDbCommand cmd = con.CreateCommand();
			try
			{
				cmd.CommandText = "SELECT COUNT(*) FROM " + m_RsnTblName + " WHERE "
					+ "路線番号" + "=? AND "
					+ "CODE" + "=?";
				cmd.Parameters.AddWithValue( "路線番号", strNum ?? "" );
				cmd.Parameters.AddWithValue( "CODE", CityCode.ToString("00000") );
				// COUNT(*) comes back as an Int32 here, so the unboxing cast succeeds.
				int i = (int)cmd.ExecuteScalar();

				if( i > 0 ) bret = true;
			}
			finally
			{
				cmd.Dispose();
			}

			con.Close();
			con.Dispose();
			
			return bret;
		}

		/// <summary>
		/// 主要街路として使用されているかチェック
		/// </summary>
		/// <param name="CityCode"></param>
		/// <param name="strNum"></param>
		/// <returns></returns>
		public bool IsExistGairoFlg( int CityCode, string strNum )
		{
			bool bret = false;

			OleDbConnection con = m_EditFigure.RsnCommon.GetConnection(
				CityCode, true);

			using(OleDbCommand cmd = con.CreateCommand())
			{
				cmd.CommandText = "SELECT COUNT(*) FROM "
					+ m_RsnTblName + " WHERE "
					+ "状況類似番号" + "=? AND "
					+ "CODE" + "=?"
					+ " AND "
					+ "主要街路FLG" + "='1'";
				cmd.Parameters.AddWithValue( "状況類似番号", strNum ?? "" );
				cmd.Parameters.AddWithValue( "CODE", CityCode.ToString( "00000" ) );

				int i = (int)cmd.ExecuteScalar();

				if( i > 0 ) bret = true;
			}
			return bret;
		}

		/// <summary>
		/// 路線ー状況類似リレーション修正（路線から状況類似への修正）
		/// </summary>
		/// <param name="CityCode"></param>
		/// <param name="OldJkoNo"></param>
		/// <param name="NewJkoNo"></param>
		/// <returns></returns>
		public bool SetChangeRujiSyuyoGairo( int CityCode, string OldJkoNo, string NewJkoNo, string rsnNo)
		{
            string strCon;
            strCon = CRsnCommon.GetConStr(CityCode, true);
			OleDbConnection con = new OleDbConnection( strCon );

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

			try
			{
				if( OldJkoNo != NewJkoNo)
				{
					cmd.CommandText = "UPDATE M_RUIJI SET 主要街路路線番号 = NULL WHERE JkoNo = ?";
					cmd.Parameters.AddWithValue( "JkoNo", OldJkoNo ?? "" );
					cmd.ExecuteNonQuery();
				}


				//状類の主要街路路線視野座
				cmd.CommandText = "UPDATE M_RUIJI SET 主要街路路線番号 = ? WHERE JkoNo = ?"; 
				// The first statement may have left a JkoNo parameter. Clearing it keeps the two
				// positional ? marks bound in the right order.
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue( "主要街路路線番号", rsnNo ?? "" );
				cmd.Parameters.AddWithValue( "JkoNo", NewJkoNo ?? "" );


				cmd.ExecuteNonQuery();
			}
			finally
			{
			
				cmd.Dispose();
				con.Close();
				con.Dispose();
			}

			return true;
		}
		
		/// <summary>
		/// Updateパラメータ設定（線図形から状況類似テーブルへの更新用）
		/// </summary>
		/// <param name="cmd"></param>
		private void SetUpdateParamByRij( OleDbCommand cmd )
		{
			if( cmd == null ) return;

			string sql = null;
			sql = "UPDATE " + m_RsnTblName + " SET ";
			sql += "状況類似番号"  + "=?,";
			sql += "用途区分" + "=?,";
			sql += "時点修正率1" + "=?,";
			sql += "時点修正率2" + "=?,";
			sql += "時点修正率3" + "=?";
			sql += " WHERE " + "EL" + "=?";
			cmd.CommandText = sql;

			cmd.Parameters.Clear();
			cmd.Parameters.Add( "状況類似番号", OleDbType.VarWChar, 25,
				"状況類似番号" );
			cmd.Parameters.Add( "用途区分", OleDbType.VarWChar, 3,
				"用途区分" );
			cmd.Parameters.Add( "時点修正率1", OleDbType.VarWChar, 5,
				"時点修正率1" );
			cmd.Parameters.Add( "時点修正率2", OleDbType.VarWChar, 5,
				"時点修正率2" );
			cmd.Parameters.Add( "時点修正率3", OleDbType.VarWChar, 5,
				"時点修正率3" );
			cmd.Parameters.Add( "EL", OleDbType.VarWChar, 31, "EL" );

		}

		/// <summary>
		/// 图形属性を更新する
		/// </summary>
		/// <param name="mode">图形属性の更新</param>
		/// <returns>戻り值：更新が成功する場合に、trueを返す。</returns>
		public bool UpdateAttr( UpdateField mode )
		{
			ActiveMap.Map.MapObject.MapCtrl mapCtrl = m_EditFigure.RsnCommon.MapCtrl1;

			CAMObject camForFind = new CAMObject();
			camForFind.Type = ActiveMap.Map.MapObject.FigureTypeConstants.FIGURE_TYPE_CITY_EDGE;
			camForFind.LinkCode = m_LinkCode;

			CAMObjects cams = mapCtrl.GetItem( camForFind );
			if( cams.Count < 1 ) return false;
			camForFind = cams[1];

			//路線属性構成オブジェクト探す
			CUGroup camRoad = camForFind.ULayerObject as CUGroup;
			if( camRoad == null ) return false;

			// The group flag is 1 for a 主要街路 line and 2 for any other value of m_GairoFlg.
			if(m_GairoFlg == "1")
				camRoad.Flag = 1;
			else
				camRoad.Flag = 2;


			foreach( CAMObject am in camRoad.ULayerObjects )
			{
				//線
				if( am.Type == FigureType.Rsn )
				{
					if( ( mode & UpdateField.Flag ) != 0 )
					{
						//主要街路or非常通
						if( m_GairoFlg == "1")
						{
							m_EditFigure.RsnCommon.AddCodeList(
								m_CityCode, am.LinkCode, Type );
						}
						else
						{
							// Removing the flag also clears the relation through
							// CJkoData.SetGairoNull for the current number.
							m_EditFigure.RsnCommon.DelCodeList(
								m_CityCode, am.LinkCode, Type );
							//非常通→該当があれば、路線ー状類リレーションを修正
							CJkoData.SetGairoNull( m_RsnNum, m_CityCode );
						}
					}
				}
				else if( am.Type == FigureType.ReferTxt )
				{
					if( ( mode & UpdateField.Num ) != 0 )
					{
						CUText uText = am.ULayerObject as CUText;
						if( uText != null )
						{
							// The label text becomes the current number, and its display text is
							// refreshed using the city held in the text's Flag.
							uText.Text = m_RsnNum;
							m_RsnCommon.ClearDispText(
								uText.Flag, Type, m_RsnNum);
						}
					}
				}
			}

			//MapCtrlに格納されている図形を更新する。
			//MapCtrlで内部で格納されている図形の参照値が変わったので、MapCtrlに再格納します。
			mapCtrl.UpdateItem( camForFind, true );

			return true;
		}
	}
}
