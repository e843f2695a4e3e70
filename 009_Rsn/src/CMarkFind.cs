/*
 * Loads the landmarks of one city from a database, lets the user filter them by category with
 * radio buttons, and shows the matching names in a list box. Init(CRsnCommon) must run first: it
 * stores the shared common object and map control, then Init(int) reads a connection string,
 * queries the landmarks and the category keyword table, and runs the category handler once to fill
 * the list. Each radio button change rebuilds the list from the cached landmark table. The 地図表示
 * button raises JumpClicked when an item is selected. JumpMap moves the map to the selected
 * landmark and stores its position so the Paint handler can draw a marker bitmap there once
 * bDrawImage is set.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;

using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	///目標物検索後のUserコントロールクラス
	/// </summary>
	public class CMarkFind : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Filled by Init(int) with 目標物名称, 経度 and 緯度, ordered by name; the category handler reads
        /// its rows with a filter instead of querying again.
        /// </summary>
        private DataTable		m_MarkTBL;			//目標物検索結果テーブル

        /// <summary>
        /// To Show Image
        /// </summary>
        protected       bool                        bDrawImage;
        /// <summary>
        /// この地図コントロール内で地図移動した目標物位置
        /// </summary>
        protected       IVertex                     m_vt;

        /// <summary>
        /// 参照している市区町村コード 
        /// </summary>
        protected       int                         m_ViewCityCode;

		#region   メンバー変数

        /// <summary>
        /// Replaced by a new adapter on every Init(int) call.
        /// </summary>
        private OleDbDataAdapter daMark;			//目標物検索使用Data Adapter
        /// <summary>
        /// Rows are keyed by the 項目 column, and column 1 holds a comma-separated keyword list that
        /// the category handler turns into a name filter.
        /// </summary>
        private DataTable		m_MarkCtgy;         //目標物カテゴリ
        /// <summary>
        /// コモンクラス
        /// </summary>
        protected          CRsnCommon               m_Cmn;          //共通クラス
        /// <summary>
        /// MapCtrl
        /// </summary>
        protected          MapCtrl                  MapCtrl1;

		#endregion

        /// <summary>
        /// 呼び出し先からのジャンプリクエスト
        /// </summary>
	    public event EventHandler 					JumpClicked;

        /// <summary>
        /// 目標物検索後のUserコントロールクラスを初期化する
        /// </summary>
		public CMarkFind()
		{
			//この呼び出しは、Windows.Forms フォーム デザイナで必要です。
            InitializeComponent();
		}

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容を、コード エディタで変更してください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btnDispMap = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lstObj = new System.Windows.Forms.ListBox();
            this.btnSelCity = new System.Windows.Forms.Button();
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.rdoPostoffice = new System.Windows.Forms.RadioButton();
            this.rdoAll = new System.Windows.Forms.RadioButton();
            this.rdoStation = new System.Windows.Forms.RadioButton();
            this.rdoFiredepartment = new System.Windows.Forms.RadioButton();
            this.rdoSchool = new System.Windows.Forms.RadioButton();
            this.rdoPublichall = new System.Windows.Forms.RadioButton();
            this.rdoKindergarten = new System.Windows.Forms.RadioButton();
            this.rdoTemple = new System.Windows.Forms.RadioButton();
            this.rdoPark = new System.Windows.Forms.RadioButton();
            this.rdoHospital = new System.Windows.Forms.RadioButton();
            this.rdoOthers = new System.Windows.Forms.RadioButton();
            this.rdoPolice = new System.Windows.Forms.RadioButton();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlMenu.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDispMap
            // 
            this.btnDispMap.BackColor = System.Drawing.SystemColors.Control;
            this.btnDispMap.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDispMap.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.btnDispMap.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDispMap.Location = new System.Drawing.Point(152, 184);
            this.btnDispMap.Name = "btnDispMap";
            this.btnDispMap.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDispMap.Size = new System.Drawing.Size(128, 30);
            this.btnDispMap.TabIndex = 23;
            this.btnDispMap.Text = "地図表示";
            this.btnDispMap.Click += new System.EventHandler(this.btnDispMap_Click);
            // 
            // lstObj
            // 
            this.lstObj.BackColor = System.Drawing.SystemColors.Window;
            this.lstObj.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstObj.Font = new System.Drawing.Font("MS UI Gothic", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.lstObj.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstObj.ItemHeight = 29;
            this.lstObj.Location = new System.Drawing.Point(256, 16);
            this.lstObj.Name = "lstObj";
            this.lstObj.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstObj.Size = new System.Drawing.Size(264, 120);
            this.lstObj.TabIndex = 25;
            this.lstObj.TabStop = false;
            this.lstObj.SelectedIndexChanged += new System.EventHandler(this.lstObj_SelectedIndexChanged);
            // 
            // btnSelCity
            // 
            this.btnSelCity.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelCity.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSelCity.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.btnSelCity.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSelCity.Location = new System.Drawing.Point(8, 184);
            this.btnSelCity.Name = "btnSelCity";
            this.btnSelCity.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSelCity.Size = new System.Drawing.Size(128, 30);
            this.btnSelCity.TabIndex = 22;
            this.btnSelCity.Text = "市区町村選択";
            // 
            // pnlMenu
            // 
            this.pnlMenu.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMenu.Controls.Add(this.rdoPostoffice);
            this.pnlMenu.Controls.Add(this.rdoAll);
            this.pnlMenu.Controls.Add(this.rdoStation);
            this.pnlMenu.Controls.Add(this.rdoFiredepartment);
            this.pnlMenu.Controls.Add(this.rdoSchool);
            this.pnlMenu.Controls.Add(this.rdoPublichall);
            this.pnlMenu.Controls.Add(this.rdoKindergarten);
            this.pnlMenu.Controls.Add(this.rdoTemple);
            this.pnlMenu.Controls.Add(this.rdoPark);
            this.pnlMenu.Controls.Add(this.rdoHospital);
            this.pnlMenu.Controls.Add(this.rdoOthers);
            this.pnlMenu.Controls.Add(this.rdoPolice);
            this.pnlMenu.Cursor = System.Windows.Forms.Cursors.Default;
            this.pnlMenu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlMenu.Location = new System.Drawing.Point(8, 16);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.pnlMenu.Size = new System.Drawing.Size(232, 135);
            this.pnlMenu.TabIndex = 26;
            // 
            // rdoPostoffice
            // 
            this.rdoPostoffice.BackColor = System.Drawing.SystemColors.Control;
            this.rdoPostoffice.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoPostoffice.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoPostoffice.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoPostoffice.Location = new System.Drawing.Point(120, 88);
            this.rdoPostoffice.Name = "rdoPostoffice";
            this.rdoPostoffice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoPostoffice.Size = new System.Drawing.Size(100, 20);
            this.rdoPostoffice.TabIndex = 11;
            this.rdoPostoffice.TabStop = true;
            this.rdoPostoffice.Text = "郵便局";
            this.rdoPostoffice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoPostoffice.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // rdoAll
            // 
            this.rdoAll.BackColor = System.Drawing.SystemColors.Control;
            this.rdoAll.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoAll.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoAll.Location = new System.Drawing.Point(120, 108);
            this.rdoAll.Name = "rdoAll";
            this.rdoAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoAll.Size = new System.Drawing.Size(100, 20);
            this.rdoAll.TabIndex = 12;
            this.rdoAll.TabStop = true;
            this.rdoAll.Text = "全て";
            this.rdoAll.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoAll.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // rdoStation
            // 
            this.rdoStation.BackColor = System.Drawing.SystemColors.Control;
            this.rdoStation.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoStation.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoStation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoStation.Location = new System.Drawing.Point(120, 48);
            this.rdoStation.Name = "rdoStation";
            this.rdoStation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoStation.Size = new System.Drawing.Size(100, 20);
            this.rdoStation.TabIndex = 9;
            this.rdoStation.TabStop = true;
            this.rdoStation.Text = "駅";
            this.rdoStation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoStation.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // rdoFiredepartment
            // 
            this.rdoFiredepartment.BackColor = System.Drawing.SystemColors.Control;
            this.rdoFiredepartment.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoFiredepartment.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoFiredepartment.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoFiredepartment.Location = new System.Drawing.Point(120, 68);
            this.rdoFiredepartment.Name = "rdoFiredepartment";
            this.rdoFiredepartment.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoFiredepartment.Size = new System.Drawing.Size(100, 20);
            this.rdoFiredepartment.TabIndex = 10;
            this.rdoFiredepartment.TabStop = true;
            this.rdoFiredepartment.Text = "消防署";
            this.rdoFiredepartment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoFiredepartment.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // rdoSchool
            // 
            this.rdoSchool.BackColor = System.Drawing.SystemColors.Control;
            this.rdoSchool.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoSchool.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoSchool.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoSchool.Location = new System.Drawing.Point(9, 8);
            this.rdoSchool.Name = "rdoSchool";
            this.rdoSchool.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoSchool.Size = new System.Drawing.Size(100, 20);
            this.rdoSchool.TabIndex = 1;
            this.rdoSchool.TabStop = true;
            this.rdoSchool.Text = "学校";
            this.rdoSchool.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoSchool.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // rdoPublichall
            // 
            this.rdoPublichall.BackColor = System.Drawing.SystemColors.Control;
            this.rdoPublichall.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoPublichall.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoPublichall.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoPublichall.Location = new System.Drawing.Point(9, 88);
            this.rdoPublichall.Name = "rdoPublichall";
            this.rdoPublichall.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoPublichall.Size = new System.Drawing.Size(100, 20);
            this.rdoPublichall.TabIndex = 5;
            this.rdoPublichall.TabStop = true;
            this.rdoPublichall.Text = "公会堂・公民館";
            this.rdoPublichall.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoPublichall.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // rdoKindergarten
            // 
            this.rdoKindergarten.BackColor = System.Drawing.SystemColors.Control;
            this.rdoKindergarten.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoKindergarten.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoKindergarten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoKindergarten.Location = new System.Drawing.Point(9, 28);
            this.rdoKindergarten.Name = "rdoKindergarten";
            this.rdoKindergarten.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoKindergarten.Size = new System.Drawing.Size(100, 20);
            this.rdoKindergarten.TabIndex = 2;
            this.rdoKindergarten.TabStop = true;
            this.rdoKindergarten.Text = "幼稚園・保育園";
            this.rdoKindergarten.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoKindergarten.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // rdoTemple
            // 
            this.rdoTemple.BackColor = System.Drawing.SystemColors.Control;
            this.rdoTemple.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoTemple.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoTemple.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoTemple.Location = new System.Drawing.Point(9, 108);
            this.rdoTemple.Name = "rdoTemple";
            this.rdoTemple.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoTemple.Size = new System.Drawing.Size(100, 20);
            this.rdoTemple.TabIndex = 6;
            this.rdoTemple.TabStop = true;
            this.rdoTemple.Text = "神社・寺院";
            this.rdoTemple.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoTemple.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // rdoPark
            // 
            this.rdoPark.BackColor = System.Drawing.SystemColors.Control;
            this.rdoPark.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoPark.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoPark.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoPark.Location = new System.Drawing.Point(9, 48);
            this.rdoPark.Name = "rdoPark";
            this.rdoPark.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoPark.Size = new System.Drawing.Size(100, 20);
            this.rdoPark.TabIndex = 3;
            this.rdoPark.TabStop = true;
            this.rdoPark.Text = "公園";
            this.rdoPark.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoPark.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // rdoHospital
            // 
            this.rdoHospital.BackColor = System.Drawing.SystemColors.Control;
            this.rdoHospital.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoHospital.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoHospital.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoHospital.Location = new System.Drawing.Point(120, 8);
            this.rdoHospital.Name = "rdoHospital";
            this.rdoHospital.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoHospital.Size = new System.Drawing.Size(100, 20);
            this.rdoHospital.TabIndex = 7;
            this.rdoHospital.TabStop = true;
            this.rdoHospital.Text = "病院";
            this.rdoHospital.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoHospital.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // rdoOthers
            // 
            this.rdoOthers.BackColor = System.Drawing.SystemColors.Control;
            this.rdoOthers.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoOthers.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoOthers.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoOthers.Location = new System.Drawing.Point(120, 28);
            this.rdoOthers.Name = "rdoOthers";
            this.rdoOthers.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoOthers.Size = new System.Drawing.Size(100, 20);
            this.rdoOthers.TabIndex = 8;
            this.rdoOthers.TabStop = true;
            this.rdoOthers.Text = "その他公共施設";
            this.rdoOthers.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoOthers.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // rdoPolice
            // 
            this.rdoPolice.BackColor = System.Drawing.SystemColors.Control;
            this.rdoPolice.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoPolice.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.rdoPolice.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoPolice.Location = new System.Drawing.Point(9, 68);
            this.rdoPolice.Name = "rdoPolice";
            this.rdoPolice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoPolice.Size = new System.Drawing.Size(100, 20);
            this.rdoPolice.TabIndex = 4;
            this.rdoPolice.TabStop = true;
            this.rdoPolice.Text = "警察署";
            this.rdoPolice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoPolice.CheckedChanged += new System.EventHandler(this.rdoCtry_CheckedChanged);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lstObj);
            this.pnlMain.Controls.Add(this.btnSelCity);
            this.pnlMain.Controls.Add(this.pnlMenu);
            this.pnlMain.Controls.Add(this.btnDispMap);
            this.pnlMain.Location = new System.Drawing.Point(16, 8);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(528, 224);
            this.pnlMain.TabIndex = 27;
            // 
            // CMarkFind
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.pnlMain);
            this.Name = "CMarkFind";
            this.Size = new System.Drawing.Size(552, 240);
            this.Load += new System.EventHandler(this.frmMapSearchMark_Load);
            this.pnlMenu.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// 共通クラスプロパティ
        /// </summary>
	    public CRsnCommon RsnCommon
	    {
	        get{ return m_Cmn;}
	    }

        /// <summary>
        /// 共通クラスを初期化する
        /// </summary>
        /// <param name="cmn">共通クラス</param>
        /// <returns>成功ならTrue,失敗ならFalse</returns>
        public virtual bool Init(CRsnCommon cmn)
	    {
	        // Stored first because Init() takes the city code from this field.
	        m_ViewCityCode  = cmn.EditCityCode;

            MapCtrl1        = cmn.MapCtrl1;
            m_Cmn           = cmn;
	        // On the first call m_MarkCtgy is still null, so the CheckedChanged raised here
	        // returns early; Init(int) then sets the button again and calls the handler itself.
	        if(cmn.AppMode == AppMode.SchoolDefiner)
	        {
	            //学校定義バージョンでOpenしたときは学校のみ抽出 2005.07.25
	            rdoSchool.Checked           = true;

	        }
	        else
	        {
                rdoAll.Checked              = true;
	        }

	        return Init();

	    }

        /// <summary>
        /// 目標物検索後のUserコントロールの初期化
        /// </summary>
        /// <returns>成功ならTrue,失敗ならFalse</returns>
		protected bool Init()
		{
            return Init(m_ViewCityCode);

		}

        /// <summary>
        /// 目標物検索後のUserコントロールの初期化
        /// </summary>
        /// <returns>成功ならTrue,失敗ならFalse</returns>
        protected bool Init(int CityCode)
        {
            // Clears the list first, so it stays empty if loading fails further down.
            lstObj.DataSource   = null;

            CMapCommonInfoSV stMapInfo    = new CMapCommonInfoSV();

            // Returns false if MapConfig.xml in the startup folder cannot be read.
            if(!CMapConfig.GetMapConfigSA(Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "MapConfig.xml" ,stMapInfo))
            {
                return false;
            }

            //市区町村情報の取得
            string strConRsn    =m_Cmn.StrConMap;
            //以下は呪文の様に変更しない方がいい
            OleDbConnection CnnMrk = new OleDbConnection(strConRsn);

            try
            {
                CnnMrk.Open();
            }
            catch (Exception err)
            {
                // A failed open is reported to the user and ends initialisation with false.
                CRsnCommon.ShowErrMessage(err);
                return false;
            }


            OleDbCommand cmd = CnnMrk.CreateCommand();

            // Only the first row with 種類 = 1 is read; its 接続文字 column is the connection string for
            // the landmark database.
            cmd.CommandText = "Select * FROM 接続情報 Where 種類 = 1";

            // 指定したカラム名の列挙子を取得する
            OleDbDataReader dr = null;
            string          sConn;
            int             iKey;

            try
            {
                dr = cmd.ExecuteReader();
                iKey = dr.GetOrdinal("接続文字");

                // 列挙子を使い、次の行に進める
                dr.Read();

                // データの取得
                sConn = dr.GetString(iKey);
            }
            finally 
            {
                // 列挙子を閉じる
                dr.Close();
                CnnMrk.Close();
            }

            //検索条件の作成
            ArrayList colCtry = null;
            string strCmp     = "";

            // If the common class returns extended city codes, they become an IN list; for codes
            // 13101 and 13102 the clause is " Where 拡張市区町村コード In ( 13101,13102) ". Otherwise the
            // single code is padded to five digits, so 1101 becomes "01101".
            colCtry = m_Cmn.CheckGetCityPositonEx(CityCode);
            if (0 < colCtry.Count)
            {
                strCmp		+= " Where 拡張市区町村コード In ( ";
                for (int i = 0; i < colCtry.Count; i++)
                {
                    strCmp += colCtry[i];
                    if (i != colCtry.Count - 1) {strCmp += ",";}
                }
                strCmp += ") ";
            }
            else
            {
                strCmp		+= " Where 拡張市区町村コード= " + CityCode.ToString("00000");
            }

            OleDbConnection Cnn  = new OleDbConnection(sConn);
            OleDbConnection CnnRsn = new OleDbConnection(CRsnCommon.GetRsnConStr());

            Cnn.Open();
            CnnRsn.Open();

            //目標物テーブルの設定と接続
            cmd = Cnn.CreateCommand();
            // strCmp already holds the WHERE, so the length check follows with AND; only rows
            // whose 経度 is 10 characters and whose 緯度 is 9 characters are kept.
            cmd.CommandText = "Select " + "目標物名称" + "," + "経度" + "," + "緯度" + " FROM " + "目標物" + strCmp +
                " AND (LEN(経度) = 10 AND LEN(緯度) = 9) ORDER BY 目標物名称"
                ;
            daMark = new OleDbDataAdapter(cmd);
            m_MarkTBL = new DataTable();
            daMark.Fill(m_MarkTBL);

            //目標物テーブル数のチェック
            if (m_MarkTBL.Rows.Count < 1)
            {
                // With no landmarks, both connections are closed and false is returned, so the
                // category table is not reloaded and the list stays empty.
                if(Cnn.State != System.Data.ConnectionState.Closed)
                {
                    Cnn.Close();
                    Cnn.Dispose();
                }

                if(CnnRsn.State != System.Data.ConnectionState.Closed)
                {
                    CnnRsn.Close();
                    CnnRsn.Dispose();
                }

                return false;

            }

            //目標物カテゴリテーブル
            cmd = CnnRsn.CreateCommand();
            cmd.CommandText = "S_目標物検索";
            // TableDirect reads the whole S_目標物検索 table by name rather than running a query.
            cmd.CommandType = CommandType.TableDirect;
            OleDbDataAdapter da = new OleDbDataAdapter(cmd);
            m_MarkCtgy = new DataTable();
            da.Fill(m_MarkCtgy);

	        // The handler is called directly because setting Checked on a button that is already
	        // checked does not raise CheckedChanged, and the list must be rebuilt from the new
	        // data.
	        if(m_Cmn.AppMode == AppMode.SchoolDefiner)
	        {
	            //学校定義バージョンでOpenしたときは学校のみ抽出 2005.07.25
			    rdoSchool.Checked = true;
			    rdoCtry_CheckedChanged(rdoSchool,null);
	        }
	        else
            {
	            //コントロールのテーブル表示を全てで始める時
                rdoAll.Checked		= true;
		        rdoCtry_CheckedChanged(rdoAll,null);
            }

            // Both connections are closed only after the handler has filled the list, since the
            // handler needs only the in-memory tables.
            if(Cnn.State != System.Data.ConnectionState.Closed)
            {
                Cnn.Close();
                Cnn.Dispose();
            }

            if(CnnRsn.State != System.Data.ConnectionState.Closed)
            {
                CnnRsn.Close();
                CnnRsn.Dispose();
            }

            return true;
        }


        /// <summary>
        /// 目標物へジャンプする
        /// </summary>
        public void JumpMap()
	    {
	        // The list's data rows have 目標物名称 at index 0 and 経緯度 ("経度,緯度") at index 1, which is
	        // the string passed to the map.
	        DataRowView dr	= lstObj.SelectedItem as DataRowView;
	        // With no selection nothing moves and m_vt keeps its previous position.
	        if(dr == null){return;}
            string strPos   = dr.Row[1].ToString();

            MapCtrl1.JumpMap(strPos);

            // The converted position is what MapCtrl1_Paint uses to place the marker.
            m_vt            = CMapCalc.ENtoXY(strPos);

        }
#region メソッド
		private void frmMapSearchMark_Load(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// The button does not move the map; it raises JumpClicked with this control as sender and
        /// null arguments, and only when an item is selected.
        /// </summary>
        private void btnDispMap_Click(object sender, System.EventArgs e)
        {
            try
            {
                DataRowView dr = lstObj.SelectedItem as DataRowView;

                if (dr == null) return;

                if ( this.JumpClicked != null)
                {
                    this.JumpClicked(this, null);
                }

            }
            catch (Exception err)
            {
                // Any exception from an event subscriber is shown here instead of propagating to
                // the button.
                CRsnCommon.ShowErrMessage(err);
            }
        }

        /// <summary>
        /// 目標物カテゴリラジオボタンのプロパティが変更された時のイベントハンドラ
        /// </summary>
        protected void rdoCtry_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                System.Collections.IDictionary hashMark = new System.Collections.Hashtable();

                // Before Init(int) has loaded the category table there is nothing to filter, so
                // changes made during Init(CRsnCommon) are ignored.
                if (m_MarkCtgy == null) return;

                bool bSelAll        = false;
	            Control         ctl = sender as Control;
	            string          strSelect = "項目 = '";
	            string          strCtgy	="";
		        // Each button name maps to a 項目 value in the category table; rdoAll only sets
		        // bSelAll and leaves strSelect unfinished, which is discarded later.
		        switch(ctl.Name)
		        {
		            case "rdoPostoffice":
				        strSelect += "郵便局";
				        break;
		            case "rdoAll":
				        bSelAll = true;
				        break;
		            case "rdoStation":
				        strSelect += "駅";
				        break;
		            case "rdoFiredepartment":
				        strSelect += "消防署";
				        break;
		            case "rdoSchool":
				        strSelect += "学校";
				        break;
		            case "rdoPublichall":
				        strSelect += "公会堂・公民館";
				        break;
		            case "rdoKindergarten":
				        strSelect += "幼稚園・保育園";
				        break;
		            case "rdoTemple":
				        strSelect += "神社・寺院";
				        break;
		            case "rdoPark":
				        strSelect += "公園";
				        break;
		            case "rdoHospital":
				        strSelect += "病院";
				        break;
		            case "rdoOthers":
				        strSelect += "その他公共施設";
				        break;
		            case "rdoPolice":
				        strSelect += "警察署";
				        break;
		        }
	            if(!bSelAll)
	            {
	                strSelect		+= "'";
	                // Takes column 1 of the first matching category row; if no row matches, the
	                // indexing throws and the catch below shows the error.
	                strCtgy			=m_MarkCtgy.Select(strSelect)[0][1].ToString();
	            }

	            // For 全て strCtgy is empty, so the split yields one empty element and the loop
	            // below does not run.
	            string[] arrCtgy	= strCtgy.Split(",".ToCharArray());
	            strSelect			= "";

                int j = 0;
                string strmk;
	            // Keywords "A,B" give "目標物名称 LIKE '%A%'  OR 目標物名称 LIKE '%B%'": every keyword but
	            // the last is followed by OR, and the last is appended after the loop.
	            for(; j < arrCtgy.Length-1 ; j++)
	            {
	                strmk       = arrCtgy[j];
	                strSelect   += "目標物名称" + " LIKE ";
	                strSelect   += "'%";
	                strSelect   += strmk;
	                strSelect   += "%' ";
	                strSelect   += " OR ";
	            }

                strSelect = strSelect + "目標物名称" + " LIKE ";
                strSelect += "'%" + arrCtgy[j] + "%'";
	            DataTable tblMark   = new DataTable();
		        tblMark.Columns.Add(new DataColumn("目標物名称",typeof(string)));

		        tblMark.Columns.Add(new DataColumn("経緯度",typeof(string)));

		        // An empty filter makes Select return every row of m_MarkTBL.
		        if(bSelAll) strSelect = "";
                tblMark.BeginLoadData();

                // hashMark keys on the name, so only the first row per name is added to the list.
                foreach(System.Data.DataRow n1 in m_MarkTBL.Select(strSelect))
                {
                    if (hashMark[n1["目標物名称"]] == null)
                    {
                        // The second column joins longitude and latitude as "経度,緯度", the format
                        // JumpMap passes on.
                        tblMark.LoadDataRow(new object[] { n1["目標物名称"], n1["経度"].ToString() + "," + n1["緯度"].ToString() }, false);

                        hashMark.Add(n1["目標物名称"], n1["目標物名称"]);
                    }
                }

                tblMark.EndLoadData();

                // The list shows names while its value member is the coordinate string.
                lstObj.DataSource       = tblMark;
		        lstObj.DisplayMember    = "目標物名称";
		        lstObj.ValueMember      = "経緯度";
            }
            catch (Exception err)
            {
                CRsnCommon.ShowErrMessage(err);
            }
        }

        protected void lstObj_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

	    /// <summary>
	    /// Sets bDrawImage and detaches itself, so only the first position change after it is
	    /// attached turns the marker on; the invalidate forces a repaint that draws it.
	    /// </summary>
	    protected void MapCtrl1_Position(object sender, System.EventArgs e)
	    {
            //この地図コントロールのスクロールバー、ボタンなどによる地図の動きかどうか、
            //ウィンドウズのアクティブが変わる時も、地図が動く様に見える
            //完全な対応策がないので、地図の動きをトラッキング
	        bDrawImage  = true;

            //Shapeの上に描けない様です
	        MapCtrl1.Position -= new System.EventHandler(MapCtrl1_Position);
	        MapCtrl1.InvalidateCtrl();
	    }

	    /// <summary>
	    /// Imageを描く時処理
	    /// </summary>
	    protected void MapCtrl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
	    {
	        // Nothing is drawn until bDrawImage has been set and JumpMap has stored a position.
	        if(!bDrawImage) return;
            if (MapCtrl1 != null && m_vt != null)
            {
                //スクリーン上の中心位置を求める
                int     iPx;
                int     iPy;
                // Converts the stored map coordinates to pixel coordinates in the map control.
                MapCtrl1.MapXYToPixel(m_vt.X, m_vt.Y, out iPx, out iPy);
                //目標物ポジションポイント
                Point   pt  = new Point( iPx - 50,  iPy - 75);

                // The 100×100 box is offset by −50 and −75, so for pixel (300, 200) it spans (250,
                // 125) to (350, 225), centring the image horizontally with the point three
                // quarters of the way down.
                Rectangle rt=new Rectangle(pt,new Size(100,100));

                string strMarkPoint = CRsnCommon.GetWMFPath() + System.IO.Path.DirectorySeparatorChar + "MarkPoint.bmp";

                // If the bitmap file is missing no marker is drawn; otherwise it is loaded on each
                // paint and white is made transparent before drawing.
                if(File.Exists(strMarkPoint))
                {
                    using (Bitmap imgWmf = new Bitmap(strMarkPoint))
                    {
                    imgWmf.MakeTransparent(Color.White);

                    e.Graphics.DrawImage(imgWmf,rt);
                    }
                }
            }
	    }
#endregion
#region フィールド
        /// <summary>
        /// Designer-created controls are public, so host code can reach them directly.
        /// </summary>
        public System.Windows.Forms.ToolTip ToolTip1;
    	public System.Windows.Forms.Button btnDispMap;
        public System.Windows.Forms.ListBox lstObj;
		public System.Windows.Forms.Button btnSelCity;
        public System.Windows.Forms.RadioButton rdoPostoffice;
        public System.Windows.Forms.RadioButton rdoAll;
        public System.Windows.Forms.RadioButton rdoStation;
        public System.Windows.Forms.RadioButton rdoFiredepartment;
        public System.Windows.Forms.RadioButton rdoSchool;
        public System.Windows.Forms.RadioButton rdoPublichall;
        public System.Windows.Forms.RadioButton rdoKindergarten;
        public System.Windows.Forms.RadioButton rdoTemple;
        public System.Windows.Forms.RadioButton rdoPark;
        public System.Windows.Forms.RadioButton rdoHospital;
        public System.Windows.Forms.RadioButton rdoOthers;
        public System.Windows.Forms.RadioButton rdoPolice;
        public System.Windows.Forms.Panel pnlMenu;
        public System.Windows.Forms.Panel pnlMain;
        /// <summary>
        /// Holds the tooltip component and is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

#endregion
	}
}
