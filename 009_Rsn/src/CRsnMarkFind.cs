namespace Rsn
{
    using Microsoft.Win32;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Timers;
    using System.Windows.Forms;
    
    public class CRsnMarkFind : CMarkFind
    {
        /// <summary>
        /// 選択中の市区町村コード
        /// </summary>
        private int m_SelectCityCode;
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private System.Windows.Forms.Button btnClose;
        /// <summary>
        /// 市区町村名ラベル
        /// </summary>
        private System.Windows.Forms.Label lblCity;
        /// <summary>
        /// 市区町村選択コンボボックス
        /// </summary>
        private System.Windows.Forms.ComboBox cboCity;
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CRsnMarkFind()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="cmn">共通情報</param>
        /// <returns>基底クラスの初期化結果</returns>
        public override bool Init(CRsnCommon cmn)
        {
            bool ret = base.Init(cmn);

            // 市区町村リストの設定
            CRsnAttCmn.SetCmbBoxSelectCityList(this.cboCity, CRsnAttCmn.GetSelectCityList(m_Cmn));
            m_SelectCityCode = m_Cmn.EditCityCode;
            this.cboCity.SelectedValue = m_SelectCityCode.ToString();
            // Attached only after SelectedValue is set, so the initial selection does not trigger
            // the reload in cboCity_SelectedIndexChanged.
            this.cboCity.SelectedIndexChanged += new System.EventHandler(this.cboCity_SelectedIndexChanged);

            //画面上ラジオボタンの初期化
            this.rdoSchool.Checked = true;  //学校
            Control frmRdo = new Control("学校");
            frmRdo.Name = "rdoSchool";
            // Setting Checked raises no CheckedChanged when it was already true. The handler is
            // therefore called directly, with a Control named rdoSchool as sender, so the school
            // choice is applied every time.
            this.rdoCtry_CheckedChanged(frmRdo, null);

            return ret;
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.lblCity = new System.Windows.Forms.Label();
            this.cboCity = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnDispMap
            // 
            this.btnDispMap.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDispMap.Location = new System.Drawing.Point(286, 355);
            this.btnDispMap.Name = "btnDispMap";
            this.btnDispMap.Size = new System.Drawing.Size(77, 29);
            this.btnDispMap.TabIndex = 18;
            this.btnDispMap.Click += new System.EventHandler(this.btnDispMap_Click);
            // 
            // lstObj
            // 
            this.lstObj.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstObj.ItemHeight = 16;
            this.lstObj.Location = new System.Drawing.Point(8, 160);
            this.lstObj.Name = "lstObj";
            this.lstObj.Size = new System.Drawing.Size(448, 180);
            this.lstObj.TabIndex = 17;
            // 
            // btnSelCity
            // 
            this.btnSelCity.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSelCity.Location = new System.Drawing.Point(146, 354);
            this.btnSelCity.Name = "btnSelCity";
            this.btnSelCity.Visible = false;
            // 
            // rdoPostoffice
            // 
            this.rdoPostoffice.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoPostoffice.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoPostoffice.Location = new System.Drawing.Point(305, 55);
            this.rdoPostoffice.Name = "rdoPostoffice";
            this.rdoPostoffice.Size = new System.Drawing.Size(136, 22);
            this.rdoPostoffice.TabIndex = 8;
            this.rdoPostoffice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoAll
            // 
            this.rdoAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoAll.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoAll.Location = new System.Drawing.Point(305, 75);
            this.rdoAll.Name = "rdoAll";
            this.rdoAll.Size = new System.Drawing.Size(136, 23);
            this.rdoAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoStation
            // 
            this.rdoStation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoStation.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoStation.Location = new System.Drawing.Point(161, 75);
            this.rdoStation.Name = "rdoStation";
            this.rdoStation.Size = new System.Drawing.Size(136, 23);
            this.rdoStation.TabIndex = 10;
            this.rdoStation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoFiredepartment
            // 
            this.rdoFiredepartment.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoFiredepartment.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoFiredepartment.Location = new System.Drawing.Point(161, 55);
            this.rdoFiredepartment.Name = "rdoFiredepartment";
            this.rdoFiredepartment.Size = new System.Drawing.Size(136, 22);
            this.rdoFiredepartment.TabIndex = 7;
            this.rdoFiredepartment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoSchool
            // 
            this.rdoSchool.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoSchool.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoSchool.Location = new System.Drawing.Point(12, 9);
            this.rdoSchool.Name = "rdoSchool";
            this.rdoSchool.Size = new System.Drawing.Size(136, 22);
            this.rdoSchool.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoPublichall
            // 
            this.rdoPublichall.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoPublichall.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoPublichall.Location = new System.Drawing.Point(12, 55);
            this.rdoPublichall.Name = "rdoPublichall";
            this.rdoPublichall.Size = new System.Drawing.Size(136, 22);
            this.rdoPublichall.TabIndex = 6;
            this.rdoPublichall.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoKindergarten
            // 
            this.rdoKindergarten.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoKindergarten.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoKindergarten.Location = new System.Drawing.Point(12, 31);
            this.rdoKindergarten.Name = "rdoKindergarten";
            this.rdoKindergarten.Size = new System.Drawing.Size(136, 22);
            this.rdoKindergarten.TabIndex = 3;
            this.rdoKindergarten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoTemple
            // 
            this.rdoTemple.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoTemple.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoTemple.Location = new System.Drawing.Point(12, 75);
            this.rdoTemple.Name = "rdoTemple";
            this.rdoTemple.Size = new System.Drawing.Size(136, 23);
            this.rdoTemple.TabIndex = 9;
            this.rdoTemple.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoPark
            // 
            this.rdoPark.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoPark.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoPark.Location = new System.Drawing.Point(305, 9);
            this.rdoPark.Name = "rdoPark";
            this.rdoPark.Size = new System.Drawing.Size(136, 22);
            this.rdoPark.TabIndex = 2;
            this.rdoPark.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoHospital
            // 
            this.rdoHospital.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoHospital.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoHospital.Location = new System.Drawing.Point(161, 9);
            this.rdoHospital.Name = "rdoHospital";
            this.rdoHospital.Size = new System.Drawing.Size(136, 22);
            this.rdoHospital.TabIndex = 4;
            this.rdoHospital.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoOthers
            // 
            this.rdoOthers.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoOthers.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoOthers.Location = new System.Drawing.Point(161, 31);
            this.rdoOthers.Name = "rdoOthers";
            this.rdoOthers.Size = new System.Drawing.Size(136, 22);
            this.rdoOthers.TabIndex = 11;
            this.rdoOthers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoPolice
            // 
            this.rdoPolice.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rdoPolice.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoPolice.Location = new System.Drawing.Point(305, 31);
            this.rdoPolice.Name = "rdoPolice";
            this.rdoPolice.Size = new System.Drawing.Size(136, 22);
            this.rdoPolice.TabIndex = 5;
            this.rdoPolice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlMenu
            // 
            this.pnlMenu.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlMenu.Location = new System.Drawing.Point(8, 40);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new System.Drawing.Size(448, 111);
            // 
            // pnlMain
            // 
            this.pnlMain.Location = new System.Drawing.Point(0, 4);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(528, 388);
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(375, 359);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(77, 29);
            this.btnClose.TabIndex = 27;
            this.btnClose.Text = "閉じる";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblCity
            // 
            this.lblCity.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCity.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblCity.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCity.Location = new System.Drawing.Point(16, 8);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(120, 23);
            this.lblCity.TabIndex = 29;
            this.lblCity.Text = "市区町村名";
            this.lblCity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboCity
            // 
            this.cboCity.Location = new System.Drawing.Point(144, 8);
            this.cboCity.Name = "cboCity";
            this.cboCity.Size = new System.Drawing.Size(168, 20);
            this.cboCity.TabIndex = 28;
            // 
            // CRsnMarkFind
            // 
            this.Controls.Add(this.lblCity);
            this.Controls.Add(this.cboCity);
            this.Controls.Add(this.btnClose);
            this.Name = "CRsnMarkFind";
            this.Size = new System.Drawing.Size(464, 392);
            this.VisibleChanged += new System.EventHandler(this.CRsnMarkFind_VisibleChanged);
            this.Controls.SetChildIndex(this.pnlMain, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.cboCity, 0);
            this.Controls.SetChildIndex(this.lblCity, 0);
            this.ResumeLayout(false);

        }
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Form frm = this.Parent as Form;
            if (frm != null)
            {
                frm.Close();
                // メインフォームの表示テキストを消す
                m_Cmn.SetMainText("");
                m_Cmn.MainForm.SetMenuEnabled(true);
                bDrawImage = false;
                // A new delegate for the same method and instance compares equal, so -= removes
                // the handler attached in btnDispMap_Click.
                this.MapCtrl1.Paint -= new PaintEventHandler(MapCtrl1_Paint);
                MapCtrl1.InvalidateCtrl();
            }
        }
        private void btnDispMap_Click(object sender, EventArgs e)
        {
            try
            {
                // 地図移動
                this.MapCtrl1.Position += new EventHandler(MapCtrl1_Position);
                base.MapCtrl1.Paint += new PaintEventHandler(MapCtrl1_Paint);
                this.JumpMap();
                Form frm = this.Parent as Form;
                if (frm != null)
                {
                    if (m_Cmn != null)
                    {
                        m_Cmn.MainForm.Select();
                    }
                    // The dialog ends hidden, as Hide ends it on Windows: Mono's Hide leaves the main window disabled.
                    frm.DialogResult = DialogResult.Cancel;
                }
                // メインフォームのメニュー使用不可
                m_Cmn.MainForm.SetMenuEnabled(false);
                // メインフォームの表示テキストを表示
                m_Cmn.SetMainText("左ｸﾘｯｸ：検索終了/右ｸﾘｯｸ：検索画面に戻る");
                // This handler stays attached until a left or right click on the map detaches it.
                // That matches the status text just set: left click ends the search, right click
                // returns to the dialog.
                base.MapCtrl1.MouseDown += new MouseEventHandler(MapCtrl1_MouseDown);
                // リードオンリを全レイヤ描画禁止へ設定
                m_Cmn.EditFigure.SetULayerDraw();
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }
        private void MapCtrl1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)  // 右クリック
            {
                Form frm = this.Parent as Form;
                if (frm != null)
                {
                    // マーカー検索のリストを再表示する
                    this.bDrawImage = false;
                    this.MapCtrl1.Paint -= new PaintEventHandler(MapCtrl1_Paint);
                    MapCtrl1.InvalidateCtrl();
                    // ShowDialog blocks here until the dialog ends. Paint was detached first, so
                    // the map repaints without this handler in the meantime.
                    frm.ShowDialog();
                }
                // マウスダウンイベントを切る
                base.MapCtrl1.MouseDown -= new MouseEventHandler(MapCtrl1_MouseDown);
                return;
            }
            // 左クリック
            if (e.Button == MouseButtons.Left)
            {
                Form frm = this.Parent as Form;
                if (frm != null)
                {
                    frm.Close();
                    base.MapCtrl1.MouseDown -= new MouseEventHandler(MapCtrl1_MouseDown);
                    // マーカー検索
                    this.bDrawImage = false;
                    this.MapCtrl1.Paint -= new PaintEventHandler(MapCtrl1_Paint);
                    MapCtrl1.InvalidateCtrl();
                    // メインフォームの表示テキストを消す
                    m_Cmn.SetMainText("");
                    m_Cmn.MainForm.SetMenuEnabled(true);
                }
            }
        }
        /// <summary>
        /// Runs on both showing and hiding. m_Cmn may still be null before Init has run.
        /// </summary>
        private void CRsnMarkFind_VisibleChanged(object sender, System.EventArgs e)
        {
            if (m_Cmn != null)
            {
                m_Cmn.SetMainText("");
            }
        }
        #endregion

        private void cboCity_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                // SelectedIndex is -1 when nothing is selected. Returning here avoids parsing a
                // null value.
                if (this.cboCity.SelectedIndex < 0)return;
                // A non-numeric value makes int.Parse throw before m_ViewCityCode is assigned. The
                // catch below reports it, and the view code keeps its old value.
                m_ViewCityCode = int.Parse((string)cboCity.SelectedValue);
                this.Init();

                //画面上ラジオボタンの初期化
                this.rdoSchool.Checked = true;  //学校
                Control frmRdo = new Control("学校");
                frmRdo.Name = "rdoSchool";
                this.rdoCtry_CheckedChanged(frmRdo, null);
            }
            catch (System.Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }

    }
}
