/*
 * Full-screen address picker. On load it resolves the current city code, shows the city name, and
 * fills the left list with 大字 rows merged from every map code that belongs to the city. If no
 * normal address rows exist, it falls back to Area2 data and records this in m_bUseArea2, so later
 * lookups for the second list use the same mode. Choosing a 大字 row fills the right list with its
 * 字丁目 rows. Show Map jumps the map control to the chosen block, shows the main view and closes
 * with OK. Back closes with Abort, and a failed load sets m_ErraAdr and closes the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using System.Data.OleDb;

using ActiveMap.Map.MapObject;

namespace Rsn.UIForm
{

	/// <summary>
	/// frmSearchAdrDetails の概要の説明です。
	/// </summary>
	public class frmSearchAdrDetails : frmSearchFormCommon
	{
		//// 親viewMainフォーム
		private frmViewMain m_ViewMain;

		public Label	lblCityNm;
		public Label	Label3;
		public ListBox	lstOoaza;
		public ListBox	lstChoCho;
		public Button	btnSelCity;
		public Button	btnDispMap;
		public Button	btnBack;
	
		///<summary>
		/// 住所で検索することを表わす変数
		///</summary>
		private CMapFindCom m_MapFindCom;
		private System.Windows.Forms.Panel pnlMain;

		/// <summary>
		/// Five-digit code whose first two characters are read as the prefecture and the next three
		/// as the city, for example "13101" gives "13" and "101".
		/// </summary>
		private string m_strCityCode;
		/// <summary>
		/// Set by InitFormEx and read by lstOoaza_SelectedIndexChanged to choose the query mode for
		/// the second list.
		/// </summary>
		private bool m_bUseArea2 = false;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmSearchAdrDetails(CRsnCommon RsnCommon, CMapFindCom com, frmViewMain main)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.Text = "路線価等情報公開システムVer4.00";
			//
			m_RsnCommon = RsnCommon;
			m_ViewMain = main;
			m_MapFindCom = com;
			// D5 left-pads with zeros, so an EditCityCode of 1101 becomes "01101".
			m_strCityCode = String.Format("{0:D5}", RsnCommon.EditCityCode);
			this.DialogResult = DialogResult.None;
			this.m_ErraAdr = false;
		}
		/// <summary>
		/// When true, Load skips the message box on a failed initialisation and only closes the
		/// form.
		/// </summary>
		public bool m_ErraMsgFlg = false;
		public bool m_ErraAdr;

		/// <summary>
		///  使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			m_ViewMain = null;
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSearchAdrDetails));
            this.lblCityNm = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.lstOoaza = new System.Windows.Forms.ListBox();
            this.lstChoCho = new System.Windows.Forms.ListBox();
            this.btnSelCity = new System.Windows.Forms.Button();
            this.btnDispMap = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCityNm
            // 
            this.lblCityNm.BackColor = System.Drawing.Color.Transparent;
            this.lblCityNm.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCityNm.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCityNm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCityNm.Location = new System.Drawing.Point(56, 63);
            this.lblCityNm.Name = "lblCityNm";
            this.lblCityNm.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCityNm.Size = new System.Drawing.Size(712, 32);
            this.lblCityNm.TabIndex = 6;
            this.lblCityNm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.Color.Transparent;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label3.Location = new System.Drawing.Point(56, 16);
            this.Label3.Name = "Label3";
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(712, 38);
            this.Label3.TabIndex = 5;
            this.Label3.Text = "住所を選択してください";
            this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lstOoaza
            // 
            this.lstOoaza.BackColor = System.Drawing.SystemColors.Window;
            this.lstOoaza.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstOoaza.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstOoaza.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstOoaza.ItemHeight = 27;
            this.lstOoaza.Location = new System.Drawing.Point(32, 104);
            this.lstOoaza.Name = "lstOoaza";
            this.lstOoaza.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstOoaza.Size = new System.Drawing.Size(478, 382);
            this.lstOoaza.TabIndex = 7;
            this.lstOoaza.SelectedIndexChanged += new System.EventHandler(this.lstOoaza_SelectedIndexChanged);
            // 
            // lstChoCho
            // 
            this.lstChoCho.BackColor = System.Drawing.SystemColors.Window;
            this.lstChoCho.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstChoCho.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstChoCho.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstChoCho.ItemHeight = 27;
            this.lstChoCho.Location = new System.Drawing.Point(568, 104);
            this.lstChoCho.Name = "lstChoCho";
            this.lstChoCho.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstChoCho.Size = new System.Drawing.Size(215, 382);
            this.lstChoCho.TabIndex = 8;
            // 
            // btnSelCity
            // 
            this.btnSelCity.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelCity.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSelCity.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSelCity.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSelCity.Location = new System.Drawing.Point(264, 516);
            this.btnSelCity.Name = "btnSelCity";
            this.btnSelCity.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSelCity.Size = new System.Drawing.Size(266, 76);
            this.btnSelCity.TabIndex = 11;
            this.btnSelCity.Text = "他の市区町村を選ぶ";
            this.btnSelCity.Click += new System.EventHandler(this.btnSelCity_Click);
            // 
            // btnDispMap
            // 
            this.btnDispMap.BackColor = System.Drawing.SystemColors.Control;
            this.btnDispMap.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDispMap.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDispMap.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDispMap.Location = new System.Drawing.Point(600, 516);
            this.btnDispMap.Name = "btnDispMap";
            this.btnDispMap.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDispMap.Size = new System.Drawing.Size(184, 76);
            this.btnDispMap.TabIndex = 1;
            this.btnDispMap.Text = "地図を表示＞";
            this.btnDispMap.Click += new System.EventHandler(this.btnDispMap_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.SystemColors.Control;
            this.btnBack.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnBack.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnBack.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBack.Location = new System.Drawing.Point(16, 516);
            this.btnBack.Name = "btnBack";
            this.btnBack.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnBack.Size = new System.Drawing.Size(176, 76);
            this.btnBack.TabIndex = 9;
            this.btnBack.Text = "＜戻る";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnBack);
            this.pnlMain.Controls.Add(this.btnSelCity);
            this.pnlMain.Controls.Add(this.btnDispMap);
            this.pnlMain.Controls.Add(this.lstOoaza);
            this.pnlMain.Controls.Add(this.lstChoCho);
            this.pnlMain.Controls.Add(this.lblCityNm);
            this.pnlMain.Controls.Add(this.Label3);
            this.pnlMain.Location = new System.Drawing.Point(16, 16);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(800, 672);
            this.pnlMain.TabIndex = 12;
            // 
            // frmSearchAdrDetails
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.BackColor = System.Drawing.Color.PaleTurquoise;
            this.ClientSize = new System.Drawing.Size(832, 703);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSearchAdrDetails";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Resize += new System.EventHandler(this.frmSearchAdrDetails_Resize);
            this.Load += new System.EventHandler(this.frmSearchAdrDetails_Load);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Looks up the city name and stores the code and name on the main view. It then counts
		/// merged-city rows and builds the list of codes to query: the comma-separated old codes
		/// from the first row if any exist, otherwise only the current code. Results are merged
		/// into dsALL, and a message is shown when nothing is found.
		/// </summary>
		private void  GetDataSet(DataSet dsALL , string cho)
		{
			OleDbConnection conColony = new OleDbConnection(CRsnCommon.GetRsnConStr());
				
			OleDbDataReader dr = null;
			string strWhere = "" ;
			ArrayList ArrList = new ArrayList();
			using(OleDbCommand cmdColony = conColony.CreateCommand())
			{
				try
				{
					conColony.Open();
					//2005.11.24 市区町村と都道府県がバッチリ紐ついているか確認
					cmdColony.CommandText ="SELECT 市区町村名 FROM S_都道府県市区町村Org " +
						" WHERE CODE = ?";
					cmdColony.Parameters.AddWithValue("CODE", m_strCityCode);
					m_ViewMain.ViewCityCode = m_strCityCode ;
					m_ViewMain.ViewCityName = (string)cmdColony.ExecuteScalar() ;
					SetCityNm(m_ViewMain.ViewCityName);
					cmdColony.CommandText = "Select Count(*) FROM S_合併市区町村 WHERE 新市区町村コード " +
						"= ?" ;
					int cnt = (int)cmdColony.ExecuteScalar();
						
					if(cnt>0)
					{
						strWhere += " Where 拡張市区町村コード In ( " ;
						cmdColony.CommandText = "Select 旧市区町村コード FROM S_合併市区町村 WHERE 新市区町村コード " +
							"= ?" ;
						dr = cmdColony.ExecuteReader();
						if(dr.Read()==true)
						{
							string s = dr.GetString(0);
							strWhere+= s;
							// A value such as "13101,13102" becomes two codes, each later split
							// into prefecture and city.
							string[] newStr = s.Split(new char[]{','});
							foreach(string ss in newStr)
								ArrList.Add(ss);
						}
						strWhere += ") " ;
					}
					else
					{
						strWhere += " Where 拡張市区町村コード= " +
							m_strCityCode.ToString();
						ArrList.Clear();
					}
				}
				finally
				{
					if(dr != null)
						dr.Close();
				}
			}
		
            DataSet ds = null;
            if (ArrList.Count > 0)
			{
				foreach( string key in ArrList)
				{					
					// int.Parse drops leading zeros, so "01101" is queried with prefecture "1" and
					// city "101".
					int pref = int.Parse(key.Substring(0,2));
					string city = key.Substring(2, 3);
					//2007.03.09
					//通常の住民データ
					ds =  m_MapFindCom.GetAddressData(MapNoMode.WithIko,pref.ToString(),city,cho,"","") ;
					
					dsALL.Merge(ds);
				}
			}
			else
			{
				int pref = int.Parse(m_strCityCode.Substring(0,2));
				string city = m_strCityCode.Substring(2, 3);
				dsALL = m_MapFindCom.GetAddressData(MapNoMode.WithIko,pref.ToString(),city,"","","") ;
			}
			if(dsALL.Tables.Count==0)
			{
                //住居表示未整備の可能性あり
                string sdumpPref = this.m_strCityCode.Substring(0, 2);
                string sdumpCity = this.m_strCityCode.Substring(2, 3);
                DataSet area2ds = this.SearchArea2(sdumpPref, sdumpCity);

				frmMessageForm frmM = new frmMessageForm(this, "住所情報がありません。");
				frmM.ShowDialog();
				return;	
			}
			if (dsALL.Tables[0].Rows.Count == 0)
			{
				frmMessageForm frmM = new frmMessageForm(this, "住所情報がありません。");
				frmM.ShowDialog();
				return;	
			}
		}
        /// <summary>
        /// Queries Area2 mode for a whole city, with no further filter.
        /// </summary>
        private DataSet SearchArea2(string sPref, string sCityCode)
        {
            return this.m_MapFindCom.GetAddressData(MapNoMode.Area2, sPref, sCityCode, "", "", "");
        }


		/// <summary>
		///  検索市区町村が住居マップか、住居表示未整備マップかどちらか(初期市区町村コードでのInit)
		/// </summary>
		private bool InitForm()
		{
			return this.InitForm(m_RsnCommon.EditCityCode.ToString("00000"));

		}
		/// <summary>
		/// 検索市区町村が住居マップか、住居表示未整備マップかどちらか
		/// </summary>
		private bool InitFormEx(string sCityCode)
		{
			//住居表示未整備モードを初期化する
			this.m_bUseArea2 = false;

			this.WindowState = FormWindowState.Maximized;
			// The new code becomes the form's current city, so later lookups use it.
			this.m_strCityCode = sCityCode;
			DataSet ds = new DataSet();
			//方書の住所データの読み込み
			OleDbConnection conChou = new OleDbConnection(
				CRsnCommon.GetRsnConStr());
			ArrayList alPrefMuni = null;
			using(conChou)
			using(OleDbCommand cmdChou = conChou.CreateCommand())
			{
				conChou.Open();
				cmdChou.CommandText = "SELECT 市区町村名 FROM " + CRsnCommon.MapViewTblName + " " +
					" WHERE CODE = ?";
				cmdChou.Parameters.AddWithValue("CODE", sCityCode);
				string joho = "";
				joho = (string)cmdChou.ExecuteScalar();
                this.SetCityNm(joho);

			} 
			//合併などで該当市区町村に対して複数のマップがある場合,その市区町村(の指定した年度に該当する)

			alPrefMuni = m_RsnCommon.CheckGetCityPositonEx(int.Parse(sCityCode));

			// Each entry is a five-digit code; address data for every entry is merged into ds, and
			// null results are skipped.
			DataSet dTmp = null;
			foreach(string sprefsum in alPrefMuni)
			{
				int pref = int.Parse(sprefsum.Substring(0,2));
				string city = sprefsum.Substring(2, 3);
				//2007.03.09
				//通常の住民データ
				dTmp =  m_MapFindCom.GetAddressData(MapNoMode.WithIko,pref.ToString(),city,"","","") ;
				if(dTmp!=null)
					ds.Merge(dTmp);
			}

			// No tables at all means no map data, and Load then reports the failure.
			if(ds.Tables.Count == 0)
			{
				return false;
			}
			
			//住居表示の検索
			if (ds.Tables[0].Rows.Count == 0)
			{			
                // The first table has no rows, so Area2 data is requested for every code. Here the
                // prefecture stays a string, giving "01" rather than the "1" used in WithIko mode.
                DataSet posWithoutIko = null;
                foreach (string sprefsum in alPrefMuni)
                {
                    string pref = sprefsum.Substring(0, 2);
                    string city = sprefsum.Substring(2, 3);
                    posWithoutIko = this.SearchArea2(pref, city);
                    if (posWithoutIko != null)
                        ds.Merge(posWithoutIko);
                }
				// Set before the result is checked, so the second list queries Area2 from now on.
				this.m_bUseArea2=true;
                if (ds.Tables.Count == 0)
                {
                    return false;
                }
                // The last table is checked because Area2 results merged after the empty WithIko
                // table may sit in a later table.
                if (ds.Tables[ds.Tables.Count - 1].Rows.Count == 0)
                {
                    return false;
                }
			}
			
			//大字が未整備地区だったら大字無しとして表示

			if(ds != null)
			{
				// 2007.03.16
				int tabIndex=ds.Tables.Count-1;
				if(ds.Tables.Count  > 0)
				{
					foreach(DataRow dr in ds.Tables[tabIndex].Rows)
					{
						// Null 大字 names get a visible label so the list has no blank rows.
						if(dr["大字名称"] == DBNull.Value)
							dr["大字名称"] = "大字なし";
					}
					// DisplayMember and ValueMember are set before DataSource, so the binding
					// picks them up.
					this.lstOoaza.DisplayMember = "大字名称";
					this.lstOoaza.ValueMember = "大字コード";
					this.lstOoaza.DataSource = ds.Tables[tabIndex];					
				}
			}
			
			return true;
		}
		private bool InitForm(string sCityCode)
		{
			return this.InitFormEx(sCityCode);
		}
		private void btnBack_Click(object sender, System.EventArgs e)
		{
			// m_bExit is cleared on every path that leaves the form on purpose, here with Abort.
			m_bExit = false;
			this.DialogResult = DialogResult.Abort;
			this.Close();			
		}

		private void btnSelCity_Click(object sender, System.EventArgs e)
		{
			string cityCode="";			
			try
			{
				frmSelectSearchCity frmSelCity = new frmSelectSearchCity(m_RsnCommon);
                // The picker can reload this form through SelCity_CitySelected while it is open;
                // on OK the form is initialised again from the list's selected value.
                frmSelCity.CitySelected += new frmSelectSearchCity.BoolHanlder(SelCity_CitySelected);
				if(frmSelCity.ShowDialog() == DialogResult.OK)
				{
					ListBox lst = frmSelCity.lstMuni;
					cityCode =  lst.SelectedValue as string;
					this.InitForm(cityCode);
				}
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}
		private void btnDispMap_Click(object sender, System.EventArgs e)
		{
			m_bExit = false;
			string strBlc = "";
			string strChou="";
			// The right list wins only when its columns at index 10 and 11 are both non-null.
			// Otherwise the left list's columns at index 9 and 10 are used, and a message is shown
			// if nothing is selected.
			DataRowView objBlc = lstChoCho.SelectedItem as DataRowView;
			bool dataProvided=false;
			if(objBlc!=null)
			{
				strBlc = objBlc.Row[10].ToString() ; 
				strChou = objBlc.Row[11].ToString() ; 
				dataProvided = true;
				if(objBlc.Row.IsNull(10) || objBlc.Row.IsNull(11)  )
				{
					dataProvided = false;
				}	
			}
			if(dataProvided == false)
			{
				objBlc = lstOoaza.SelectedItem as DataRowView;
				if(objBlc!=null)
				{
					strBlc = objBlc.Row[9].ToString() ; 
					strChou = objBlc.Row[10].ToString() ; 
				}
				else
				{
					frmMessageForm frmM = new frmMessageForm(this, "住所情報がありません。");
					frmM.ShowDialog();
					return;
				}
			}
			string joho="";
			// The map jumps only when a block value exists, sent as "block,cho".
			if(strBlc != null && strBlc != "")
			{
				joho = strBlc + "," + strChou  ; 
				this.m_RsnCommon.MapCtrl1.JumpMap(joho);
			}
			// Order: name the main view, show it, raise OnMapShowing, then close with OK.
			m_ViewMain.ViewCityName = this.lblCityNm.Text ;
			m_ViewMain.ShowViewMain();
			OnMapShowing();
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void lstOoaza_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//
			//	SetUpList(string cityCode)の分割
			//
			
			try
			{
				DataRowView dr = lstOoaza.SelectedItem as DataRowView;
				if(dr == null)
				{
					return;
				}
				// Column 3 is passed as the filter. Prefecture and city come from columns 0 and 2
				// through Convert.ToInt32, which drops leading zeros.
				string sGohyou = dr.Row[3].ToString() ;// 2007.03.16
				int iPrefCode;
				string cCityCode;
				iPrefCode = Convert.ToInt32(dr.Row[0]);
				cCityCode = Convert.ToInt32(dr.Row[2]).ToString();
				DataSet ds = null;
				if(this.m_bUseArea2)
				{
					ds = this.m_MapFindCom.GetAddressData(MapNoMode.Area2,iPrefCode.ToString(),cCityCode,sGohyou,"","");
				}
				else
				{
					ds = this.m_MapFindCom.GetAddressData(MapNoMode.WithIko ,iPrefCode.ToString(),cCityCode,sGohyou,"","");

				}
				if(ds == null)
				{
					return;
				}
				if(this.m_bUseArea2)
				{
					// An empty Area2 table gets a placeholder row so the list shows "字丁目なし"
					// instead of nothing.
					if(ds.Tables.Count>0 && ds.Tables[0].Rows.Count == 0)
					{
						//NO_5385　2007.08.21  Nothing->nothing 修正（表示ケアが存在しない対応ケア）
						DataRow drNew = ds.Tables[0].NewRow();
						drNew["字丁目名称"] = "字丁目なし";
						ds.Tables[0].Rows.Add(drNew);
					}
				}
				else
				{
					//NO_5385　2007.08.21  Nothing->nothing 修正（表示ケアが存在しない対応ケア）
					if(ds.Tables.Count>0)
					{
						foreach(DataRow drr in ds.Tables[0].Rows)
						{
							// Rows with code 0 are relabelled so they display a name.
							if(Convert.ToUInt32(drr["字丁目コード"]) == 0)
								drr["字丁目名称"] = "字丁目なし";
						}
						if(ds.Tables[0].Rows.Count <1)
							Console.WriteLine("ds.Tables[0].Rows.Count == 0 !!");
					}
					else
						Console.WriteLine("ds.Tables.Count == 0 !!");

				}
				this.lstChoCho.ValueMember = "字丁目コード" ;
				this.lstChoCho.DisplayMember = "字丁目名称" ;
				// If ds has no tables, this throws, and the catch below reports it through
				// ShowErrMessage.
				this.lstChoCho.DataSource = ds.Tables[0];
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void frmSearchAdrDetails_Resize(object sender, System.EventArgs e)
		{
			// Any resize forces the window back to maximized, keeping it full-screen.
			this.WindowState = FormWindowState.Maximized;
		}

		private void frmSearchAdrDetails_Load(object sender, System.EventArgs e)
		{
			this.WindowState = FormWindowState.Maximized;
			this.m_bExit = true;
			//　2007.03.29
			int x = this.Width/2 - this.pnlMain.Width/2 ;
			int y = this.Height/2 - this.pnlMain.Height/2 ;
			this.pnlMain.Location = new Point(x,y);
			if(InitForm() == true)
			{
				return;
			}
			// Initialisation failed: flag the error, optionally show a message, then close.
			m_ErraAdr = true;
			//solveErrorから带聞かされていたものは、抑止フラグを立てて報告のみ出力する
			if(m_ErraMsgFlg!=true)
				MessageBox.Show("対象地区の地図がインストールされていないため検索はできません。", "路線価等情報公開システムVer4.00");

			
			//（対象市町村地図のFrontが不在）
			m_bExit = false;
			this.Close();
		}
		private void SetCityNm(String Name)
		{
			this.lblCityNm.Text = Name ;
		}


		/// <summary>
		/// Mode is always set to 1. Returns false when the sender isn't a frmSelectSearchCity,
		/// otherwise the result of reinitialising with the picker's selected code.
		/// </summary>
		private bool SelCity_CitySelected(object sender, out int Mode)
		{
			Mode = 1;
			frmSelectSearchCity frmSelCity = sender as frmSelectSearchCity;
			if(frmSelCity == null)
			{
				return false;
			}
			ListBox lst = frmSelCity.lstMuni;
			string cityCode =  lst.SelectedValue as string;
            return this.InitForm(cityCode);

		}

		private void SelCity_FirstCityOnly(object sender, System.EventArgs e)
		{
            // Tells the user that no other city can be chosen.
            frmMessageForm frmM = new frmMessageForm(this, "他の市区町村は選択できません。");
            frmM.ShowDialog();
		}





	} // class frmSearchAdrDetails
}//namespace
