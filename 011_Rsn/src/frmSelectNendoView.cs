/*
 * Shows, for the city code being edited, the data reference dates available in four categories:
 * fixed asset tax route prices, land price public notice, land price survey and inheritance tax
 * route prices. It preselects the date currently applied in each list. On Load it runs one query
 * per category through a single command on the connection from the shared CRsnCommon, fills each
 * ListBox, and then has SetListSelect choose the stored date or fall back to the last entry. The
 * set button writes the four selections into m_RsnCommon.EnvInfo and saves them with WriteDataDay.
 * The back button closes with Abort, and any other close first asks m_ViewMain.Exit, which can
 * veto it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

using Rsn.UIForm;

namespace Rsn
{
	//------------------------------------------------------
	/// <summary>
	/// frmSelectNendoView の概要の説明です。
	/// </summary>
	//------------------------------------------------------
	public class frmSelectNendoView : System.Windows.Forms.Form
	{
        #region メンバ変数
        /// <summary>
        /// Shared object that supplies the connection, EditCityCode and EnvInfo; btnSet_Click
        /// writes the chosen dates into its EnvInfo.
        /// </summary>
        CRsnCommon	m_RsnCommon; // 路線価等情報クラス
        /// <summary>
        /// Applied date for each category, used only as the target of the preselection on Load;
        /// btnSet_Click does not update these fields.
        /// </summary>
        string      m_KoteiDay;
        string      m_KoujiDay;
        string      m_ChosaDay;
        string      m_SouzokuDay;
        //--CORE055 2008/09/11 土地評価路線価鑑価対応---------->>>>>
        private frmViewMain m_ViewMain;
        //--CORE055 2008/09/11 土地評価路線価鑑価対応----------<<<<<
        #endregion

        #region Windows フォーム デザイナで使用される変数
        public System.Windows.Forms.ListBox lstRsn;
        public System.Windows.Forms.ListBox lstSozok;
        public System.Windows.Forms.ListBox lstChousa;
        public System.Windows.Forms.ListBox lstKouji;
        public System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Button btnSet;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.Label Label3;
        public System.Windows.Forms.Label lblSozok;
        public System.Windows.Forms.Label lblChousa;
        public System.Windows.Forms.Label lblKouji;
        public System.Windows.Forms.Label lblKotei;
        private System.Windows.Forms.Panel pnlMain;
        private System.ComponentModel.IContainer components;
        #endregion

        #region コンストラクタ

        //--------------------------------------------------------
        /// <summary>
        /// 初期化(コンストラクタ)
        /// </summary>
        /// <param name="cmn">路線価等情報クラス</param>
        //--------------------------------------------------------
        public frmSelectNendoView(CRsnCommon cmn,frmViewMain frm)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

            //ラベルにテキスト設定
            lblKotei.Text  = "固定資産税\n路線価等データ";
            lblKouji.Text  = "地価公示\n価格データ";
            lblChousa.Text = "地価調査\n価格データ";
            lblSozok.Text  = "相続税\n路線価等データ";

            //路線価等情報クラスのセット
            m_RsnCommon = cmn;
            // Read once at construction, so the properties below can replace them before Load runs
            // and so change which entry is preselected.
            m_KoteiDay  = m_RsnCommon.EnvInfo.KoteiDay;
            m_KoujiDay  = m_RsnCommon.EnvInfo.KoujiDay;
            m_ChosaDay  = m_RsnCommon.EnvInfo.ChosaDay;
            m_SouzokuDay  = m_RsnCommon.EnvInfo.SouzokuDay;
            //--CORE055 2008/09/11 土地評価路線価鑑価対応---------->>>>>
            m_ViewMain = frm;
            //--CORE055 2008/09/11 土地評価路線価鑑価対応----------<<<<<
        }
        #endregion

        #region リソースのクリーンアップ

        //-----------------------------------------------------------
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        //-----------------------------------------------------------
        protected override void Dispose( bool disposing )
		{
            // 自動生成コードの変更の際入力を間違えないように
            // 手動変更ポイント
			if( disposing )
			{
				// The container owns the ToolTip created in InitializeComponent, so disposing it
				// releases the tooltip as well.
				if (components != null) 
				{
					components.Dispose();
				}
			}
            // 手動変更ポイント
			base.Dispose( disposing );
		}
		#endregion

        #region Windows フォーム デザイナで生成されたコード 

        //-----------------------------------------------------------
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコードエディタで変更しないでください。
        /// </summary>
        //-----------------------------------------------------------
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSelectNendoView));
            this.lstSozok = new System.Windows.Forms.ListBox();
            this.lstChousa = new System.Windows.Forms.ListBox();
            this.lstKouji = new System.Windows.Forms.ListBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSet = new System.Windows.Forms.Button();
            this.lstRsn = new System.Windows.Forms.ListBox();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Label3 = new System.Windows.Forms.Label();
            this.lblSozok = new System.Windows.Forms.Label();
            this.lblChousa = new System.Windows.Forms.Label();
            this.lblKouji = new System.Windows.Forms.Label();
            this.lblKotei = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstSozok
            // 
            this.lstSozok.BackColor = System.Drawing.SystemColors.Window;
            this.lstSozok.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstSozok.Font = new System.Drawing.Font("MS UI Gothic", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstSozok.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstSozok.ItemHeight = 36;
            this.lstSozok.Location = new System.Drawing.Point(515, 190);
            this.lstSozok.Name = "lstSozok";
            this.lstSozok.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstSozok.Size = new System.Drawing.Size(394, 148);
            this.lstSozok.TabIndex = 16;
            // 
            // lstChousa
            // 
            this.lstChousa.BackColor = System.Drawing.SystemColors.Window;
            this.lstChousa.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstChousa.Font = new System.Drawing.Font("MS UI Gothic", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstChousa.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstChousa.ItemHeight = 36;
            this.lstChousa.Location = new System.Drawing.Point(515, 450);
            this.lstChousa.Name = "lstChousa";
            this.lstChousa.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstChousa.Size = new System.Drawing.Size(394, 148);
            this.lstChousa.TabIndex = 15;
            // 
            // lstKouji
            // 
            this.lstKouji.BackColor = System.Drawing.SystemColors.Window;
            this.lstKouji.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstKouji.Font = new System.Drawing.Font("MS UI Gothic", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstKouji.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstKouji.ItemHeight = 36;
            this.lstKouji.Location = new System.Drawing.Point(56, 450);
            this.lstKouji.Name = "lstKouji";
            this.lstKouji.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstKouji.Size = new System.Drawing.Size(393, 148);
            this.lstKouji.TabIndex = 14;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(347, 650);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(305, 95);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "＜戻る";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSet
            // 
            this.btnSet.BackColor = System.Drawing.SystemColors.Control;
            this.btnSet.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSet.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSet.Location = new System.Drawing.Point(661, 650);
            this.btnSet.Name = "btnSet";
            this.btnSet.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSet.Size = new System.Drawing.Size(305, 95);
            this.btnSet.TabIndex = 12;
            this.btnSet.Text = "設定＞";
            this.btnSet.Visible = false;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // lstRsn
            // 
            this.lstRsn.BackColor = System.Drawing.SystemColors.Window;
            this.lstRsn.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstRsn.Font = new System.Drawing.Font("MS UI Gothic", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstRsn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstRsn.ItemHeight = 36;
            this.lstRsn.Location = new System.Drawing.Point(56, 190);
            this.lstRsn.Name = "lstRsn";
            this.lstRsn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstRsn.Size = new System.Drawing.Size(393, 148);
            this.lstRsn.TabIndex = 11;
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.Color.Transparent;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label3.Location = new System.Drawing.Point(22, 30);
            this.Label3.Name = "Label3";
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(908, 40);
            this.Label3.TabIndex = 21;
            this.Label3.Text = "データ基準日確認";
            this.Label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSozok
            // 
            this.lblSozok.BackColor = System.Drawing.Color.Transparent;
            this.lblSozok.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSozok.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblSozok.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSozok.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSozok.Location = new System.Drawing.Point(515, 120);
            this.lblSozok.Name = "lblSozok";
            this.lblSozok.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSozok.Size = new System.Drawing.Size(394, 63);
            this.lblSozok.TabIndex = 20;
            this.lblSozok.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblChousa
            // 
            this.lblChousa.BackColor = System.Drawing.Color.Transparent;
            this.lblChousa.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblChousa.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblChousa.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblChousa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblChousa.Location = new System.Drawing.Point(515, 380);
            this.lblChousa.Name = "lblChousa";
            this.lblChousa.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblChousa.Size = new System.Drawing.Size(394, 63);
            this.lblChousa.TabIndex = 19;
            this.lblChousa.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblKouji
            // 
            this.lblKouji.BackColor = System.Drawing.Color.Transparent;
            this.lblKouji.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblKouji.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblKouji.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblKouji.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblKouji.Location = new System.Drawing.Point(56, 380);
            this.lblKouji.Name = "lblKouji";
            this.lblKouji.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblKouji.Size = new System.Drawing.Size(393, 63);
            this.lblKouji.TabIndex = 18;
            this.lblKouji.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblKotei
            // 
            this.lblKotei.BackColor = System.Drawing.Color.Transparent;
            this.lblKotei.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblKotei.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblKotei.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblKotei.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblKotei.Location = new System.Drawing.Point(56, 120);
            this.lblKotei.Name = "lblKotei";
            this.lblKotei.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblKotei.Size = new System.Drawing.Size(393, 63);
            this.lblKotei.TabIndex = 17;
            this.lblKotei.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.Label3);
            this.pnlMain.Controls.Add(this.lblSozok);
            this.pnlMain.Controls.Add(this.lblChousa);
            this.pnlMain.Controls.Add(this.lblKouji);
            this.pnlMain.Controls.Add(this.lstChousa);
            this.pnlMain.Controls.Add(this.lstKouji);
            this.pnlMain.Controls.Add(this.btnClose);
            this.pnlMain.Controls.Add(this.lstSozok);
            this.pnlMain.Controls.Add(this.btnSet);
            this.pnlMain.Controls.Add(this.lstRsn);
            this.pnlMain.Controls.Add(this.lblKotei);
            this.pnlMain.Location = new System.Drawing.Point(11, 40);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(986, 770);
            this.pnlMain.TabIndex = 22;
            // 
            // frmSelectNendoView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
            this.BackColor = System.Drawing.Color.PaleTurquoise;
            this.ClientSize = new System.Drawing.Size(1041, 866);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectNendoView";
            this.Text = "路線価等情報公開システム";
            this.Resize += new System.EventHandler(this.frmSelectNendoView_Resize);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSelectNendoView_Closing);
            this.Load += new System.EventHandler(this.frmSelectNendo_Load);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region イベント処理

        //------------------------------------------------------------
        /// <summary>
        /// 初期処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //------------------------------------------------------------
        private void frmSelectNendo_Load(object sender, System.EventArgs e)
	    {
            #region フォーム初期処理
            // The form is positioned and then maximized; frmSelectNendoView_Resize maximizes it
            // again after every resize.
            Location = CRsnCommon.GetLocation();
            this.Text = "路線価等情報公開システムVer4.00";
            WindowState = FormWindowState.Maximized;
            #endregion
            #region リスト設定
            // The connection is chosen by EditCityCode, and the same code also filters every query
            // below.
            OleDbConnection cn = this.m_RsnCommon.GetConnection(m_RsnCommon.EditCityCode);
            OleDbDataReader dr = null;
            // One command is reused for all four queries; each reader is closed in its finally
            // block before the next ExecuteReader runs.
            using (OleDbCommand cm = cn.CreateCommand())
            {
                #region 固定資産税
                // The city code is zero padded to five digits, so 1234 becomes '01234'; null and
                // empty dates are already excluded in SQL, and the IsDBNull check guards the add
                // as well.
                cm.CommandText = "SELECT InvDay FROM S_InvDay WHERE " +
                                    "InvDay IS NOT NULL AND InvDay <> '' AND CODE='" +
                                    m_RsnCommon.EditCityCode.ToString("00000") + "'";
                dr = cm.ExecuteReader();
                try
                {
                    while (dr.Read())
                    {
                        if (!dr.IsDBNull(0))
                        {
                            lstRsn.Items.Add((string)dr[0]);
                        }
                    }
                }
                finally
                {
                    dr.Close();
                }
                // Selection runs only after the list is filled, because SetListSelect searches the
                // items that are present.
                SetListSelect(lstRsn, m_KoteiDay);
                #endregion

                #region 地価公示
                cm.CommandText = "SELECT ChikaPubDay FROM S_InvDay WHERE " +
                                 "ChikaPubDay IS NOT NULL AND ChikaPubDay <> '' AND CODE='" +
                                 m_RsnCommon.EditCityCode.ToString("00000") + "'";
                dr = cm.ExecuteReader();
                // Values are buffered in an ArrayList first and then copied into lstKouji in
                // reader order, which gives the same list as adding them directly.
                ArrayList arrayKouji = new ArrayList();
                try
                {
                    while (dr.Read())
                    {
                        if (!dr.IsDBNull(0))
                        {
                            // GetString, like the (string) casts in the other blocks, expects a
                            // text column in the DB.
                            arrayKouji.Add(dr.GetString(0));
                        }
                    }
                }
                finally
                {
                    dr.Close();
                }

                for (int cnt = 0; cnt < arrayKouji.Count; cnt++)
                {
                    lstKouji.Items.Add(arrayKouji[cnt]);
                }
                SetListSelect(lstKouji, m_KoujiDay);
                #endregion

                #region 地価調査
                cm.CommandText = "SELECT ChikaInvDay FROM S_InvDay WHERE " +
                                    "ChikaInvDay IS NOT NULL AND ChikaInvDay <> '' AND CODE='" +
                                    m_RsnCommon.EditCityCode.ToString("00000") + "'";
                dr = cm.ExecuteReader();
                try
                {
                    while (dr.Read())
                    {
                        if (!dr.IsDBNull(0))
                        {
                            lstChousa.Items.Add((string)dr[0]);
                        }
                    }
                }
                finally
                {
                    dr.Close();
                }
                SetListSelect(lstChousa, m_ChosaDay);
                #endregion

                #region 相続税路線価等
                // The schema lookup tests whether the S_SozokDay table exists; if it doesn't,
                // lstSozok stays empty with no selection, and btnSet_Click then reads a null
                // SelectedItem for it.
                DataTable tbl = cn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new Object[] { null, null, "S_SozokDay" });
                if (tbl.Rows.Count > 0)
                {
                    cm.CommandText = "SELECT SozokDay FROM S_SozokDay WHERE " +
                                        "SozokDay IS NOT NULL AND SozokDay <> '' AND CODE='" +
                                        m_RsnCommon.EditCityCode.ToString("00000") + "'";
                    dr = cm.ExecuteReader();
                    try
                    {
                        while (dr.Read())
                        {
                            if (!dr.IsDBNull(0))
                            {
                                lstSozok.Items.Add((string)dr[0]);
                            }
                        }
                    }
                    finally
                    {
                        dr.Close();
                    }
                    SetListSelect(lstSozok, m_SouzokuDay);
                }
                #endregion
            }
            #endregion
        }

        //------------------------------------------------------------
        // プロパティ
        //------------------------------------------------------------
        public string KoteiDay
        {
            // The properties only read and write the fields; Load uses the fields when it runs, so
            // values set beforehand decide the preselection.
            get
            {
                return m_KoteiDay;
            }
            set
            {
                m_KoteiDay = value;
            }
        }
        public string KoujiDay
        {
            get
            {
                return m_KoujiDay;
            }
            set
            {
                m_KoujiDay = value;
            }
        }
        public string ChosaDay
        {
            get
            {
                return m_ChosaDay;
            }
            set
            {
                m_ChosaDay = value;
            }
        }
        public string SouzokuDay
        {
            get
            {
                return m_SouzokuDay;
            }
            set
            {
                m_SouzokuDay = value;
            }
        }

        //------------------------------------------------------------
        /// <summary>
        /// データ基準日リストの適用データ基準日選択
        /// </summary>
        /// <param name="lst">リスト</param>
        /// <param name="Day">適用データ基準日</param>
        //------------------------------------------------------------
        private void SetListSelect(ListBox lst,string Day)
        {
            // The index stays 0 only in the sense that nothing is assigned for an empty list,
            // which keeps the list without a selection.
            int index = 0;

            if (lst.Items.Count > 0)
            {
                // Default is the last item. For items "A", "B", "C", Day "B" selects index 1,
                // while a Day that isn't present (or null) selects index 2.
                index = lst.Items.Count - 1;
                for (int Loop = 0; Loop < lst.Items.Count; Loop++)
                {
                    // The string comparison is exact and ordinal, so a date in a different format
                    // or with padding won't match and the fallback applies.
                    if ((string)lst.Items[Loop] == Day)
                    {
                        index = Loop;
                        break;
                    }
                }
                // If duplicates exist, the first matching one is selected because the loop breaks
                // on the first hit.
                lst.SelectedIndex = index;
            }
        }

        //------------------------------------------------------------
        // リサイズ処理
        //------------------------------------------------------------
        private void frmSelectNendoView_Resize(object sender, System.EventArgs e)
        {
            // Centers the panel in the form. For a Width of 1280 and a panel width of 986, x = 640
            // - 493 = 147; if the form is narrower than the panel, x becomes negative.
            int x = (this.Width / 2) - (pnlMain.Width / 2);
            int y = (this.Height / 2) - (pnlMain.Height / 2); ;
            pnlMain.Location = new Point(x,y);

            // Forces the maximized state back whenever the user restores or resizes the window.
            WindowState = FormWindowState.Maximized;
        }

        //------------------------------------------------------------
        // 戻るボタンクリック処理
        //------------------------------------------------------------
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Abort marks this close as the back action, so frmSelectNendoView_Closing skips the
            // m_ViewMain.Exit check.
            DialogResult = DialogResult.Abort;
            Close();
        }

        //------------------------------------------------------------
        // 設定ボタンクリック処理
        //------------------------------------------------------------
        private void btnSet_Click(object sender, System.EventArgs e)
        {
            try
            {
                // All four values are assigned before WriteDataDay, so the save covers the whole
                // selection; a list without a selection contributes null.
                CEnvInfo EnvInfo = m_RsnCommon.EnvInfo;
                EnvInfo.KoteiDay = (string)lstRsn.SelectedItem;     // 固定資産標準宅地
                EnvInfo.KoujiDay = (string)lstKouji.SelectedItem;   // 地価公示
                EnvInfo.ChosaDay = (string)lstChousa.SelectedItem;  // 地価調査
                EnvInfo.SouzokuDay = (string)lstSozok.SelectedItem; // 相続税路線価等
                //選択したデータを市区町村別環境情報ファイルに保存する
                EnvInfo.WriteDataDay(m_RsnCommon.EditCityCode);
            }
            catch (Exception ex)
            {
                // After an error is shown, execution still falls through to set OK and close, so a
                // failed save is not retried here.
                CRsnCommon.ShowErrMessage(ex);
            }
            //OK
            DialogResult = DialogResult.OK;
            Close();
        }

        //--CORE055 2008/09/11 土地評価路線価鑑価対応---------->>>>>
        //------------------------------------------------------------
        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //------------------------------------------------------------
        private void frmSelectNendoView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closes with any result other than Abort, such as OK from the set button or closing
            // the window itself, ask m_ViewMain.Exit; a false result cancels the close and the
            // form stays open. Because && short-circuits, Exit is not called for Abort.
            if ((DialogResult != DialogResult.Abort) && (!m_ViewMain.Exit())) 
            {
                e.Cancel = true;
            }
        }
        //--CORE055 2008/09/11 土地評価路線価鑑価対応----------<<<<<
        #endregion
    }
}
