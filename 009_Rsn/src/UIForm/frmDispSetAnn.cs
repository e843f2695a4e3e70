/*
 * A modal dialog that lets the user split annotation field names between a shown list and a hidden
 * list. The constructor keeps a copy of the caller's list and the data kind. On Load, SetList
 * fills the shown box from that copy and fills the hidden box with this kind's fixed field names
 * that are not in the copy. The move buttons and double-clicks pass the selected item from one box
 * to the other. Only OK rebuilds the copy from the shown box, and the caller then reads it through
 * DispList.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Rsn.UIForm
{
    /// <summary>
    /// frmDispSetAnn の概要の説明です。
    /// </summary>
    public class frmDispSetAnn : System.Windows.Forms.Form
    {
        #region コンストラクタ（デストラクタ）

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="Kind">注記対象</param>
        /// <param name="DispList">表示項目リスト</param>
        public frmDispSetAnn(DataKind Kind, ArrayList DispList)
        {
			
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            m_Kind = Kind;

            // ArrayList.Clone is a shallow copy, so clearing and refilling it in btnOK_Click never
            // changes the caller's list, and a cancelled dialog leaves it untouched. A null
            // DispList throws NullReferenceException here.
            m_DispList = DispList.Clone() as ArrayList;
        }

        #endregion

        #region プライベート メンバー変数

        private ArrayList m_DispList;   // 表示項目リスト

        /// <remarks>
        ///     データ種別
        /// </remarks>
        private DataKind m_Kind;

        #endregion

        #region Windows フォーム デザイナで作成されたコード

        // メモ : 以下のプロシージャは、Windows フォーム デザイナで必要です。
        // Windows フォーム デザイナを使用して変更してください。
        // コード エディタを使って、変更しないでください。
        // 親クラスに同じメソッドが存在します


        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.Button btnToOn;
        public System.Windows.Forms.Button btnToOff;
        public System.Windows.Forms.ListBox lstDispOff;
        public System.Windows.Forms.ListBox lstDispOn;
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.Label lblDispOff;
        public System.Windows.Forms.Label lblDispOn;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
				if(components != null)
					components.Dispose();
            }
            base.Dispose( disposing );
        }

        // メモ : 以下のプロシージャは、Windows フォーム デザイナで必要です。
		// Windows フォーム デザイナを使用して変更してください。  
		// コード エディタを使って、変更しないでください。
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnToOn = new System.Windows.Forms.Button();
			this.btnToOff = new System.Windows.Forms.Button();
			this.lstDispOff = new System.Windows.Forms.ListBox();
			this.lstDispOn = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblDispOff = new System.Windows.Forms.Label();
			this.lblDispOn = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnToOn
			// 
			this.btnToOn.BackColor = System.Drawing.SystemColors.Control;
			this.btnToOn.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnToOn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnToOn.Location = new System.Drawing.Point(224, 201);
			this.btnToOn.Name = "btnToOn";
			this.btnToOn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnToOn.Size = new System.Drawing.Size(192, 22);
			this.btnToOn.TabIndex = 15;
			this.btnToOn.Text = "≪　表示項目へ";
			this.btnToOn.Click += new System.EventHandler(this.btnToOn_Click);
			// 
			// btnToOff
			// 
			this.btnToOff.BackColor = System.Drawing.SystemColors.Control;
			this.btnToOff.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnToOff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnToOff.Location = new System.Drawing.Point(15, 201);
			this.btnToOff.Name = "btnToOff";
			this.btnToOff.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnToOff.Size = new System.Drawing.Size(193, 22);
			this.btnToOff.TabIndex = 14;
			this.btnToOff.Text = "非表示項目へ　≫";
			this.btnToOff.Click += new System.EventHandler(this.btnToOff_Click);
			// 
			// lstDispOff
			// 
			this.lstDispOff.BackColor = System.Drawing.SystemColors.Window;
			this.lstDispOff.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstDispOff.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lstDispOff.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstDispOff.ItemHeight = 15;
			this.lstDispOff.Location = new System.Drawing.Point(223, 26);
			this.lstDispOff.Name = "lstDispOff";
			this.lstDispOff.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstDispOff.Size = new System.Drawing.Size(192, 169);
			this.lstDispOff.TabIndex = 11;
			this.lstDispOff.DoubleClick += new System.EventHandler(this.lstDispOff_DoubleClick);
			// 
			// lstDispOn
			// 
			this.lstDispOn.BackColor = System.Drawing.SystemColors.Window;
			this.lstDispOn.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstDispOn.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lstDispOn.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstDispOn.ItemHeight = 15;
			this.lstDispOn.Location = new System.Drawing.Point(14, 26);
			this.lstDispOn.Name = "lstDispOn";
			this.lstDispOn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstDispOn.Size = new System.Drawing.Size(192, 169);
			this.lstDispOn.TabIndex = 10;
			this.lstDispOn.DoubleClick += new System.EventHandler(this.lstDispOn_DoubleClick);
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOK.Location = new System.Drawing.Point(224, 232);
			this.btnOK.Name = "btnOK";
			this.btnOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOK.Size = new System.Drawing.Size(93, 23);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(323, 232);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(93, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "キャンセル";
			// 
			// lblDispOff
			// 
			this.lblDispOff.BackColor = System.Drawing.SystemColors.Control;
			this.lblDispOff.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDispOff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDispOff.Location = new System.Drawing.Point(223, 8);
			this.lblDispOff.Name = "lblDispOff";
			this.lblDispOff.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDispOff.Size = new System.Drawing.Size(132, 16);
			this.lblDispOff.TabIndex = 13;
			this.lblDispOff.Text = "非表示項目";
			// 
			// lblDispOn
			// 
			this.lblDispOn.BackColor = System.Drawing.SystemColors.Control;
			this.lblDispOn.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDispOn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDispOn.Location = new System.Drawing.Point(14, 8);
			this.lblDispOn.Name = "lblDispOn";
			this.lblDispOn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDispOn.Size = new System.Drawing.Size(132, 16);
			this.lblDispOn.TabIndex = 12;
			this.lblDispOn.Text = "表示項目";
			// 
			// frmDispSetAnn
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(424, 261);
			this.ControlBox = false;
			this.Controls.Add(this.btnToOff);
			this.Controls.Add(this.lstDispOff);
			this.Controls.Add(this.lstDispOn);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblDispOff);
			this.Controls.Add(this.lblDispOn);
			this.Controls.Add(this.btnToOn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDispSetAnn";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "表示項目選択";
			this.Load += new System.EventHandler(this.frmDispSetAnn_Load);
			this.ResumeLayout(false);

		}
		#endregion
        #region プロパティ

        /// <summary>
        /// 表示項目リストプロパティ
        /// </summary>
        public ArrayList DispList
        {
            // Returns the working copy. Before OK it holds the same items as the list passed in;
            // after OK it holds the shown box's items in their on-screen order.
            get{return m_DispList;}
        }

        #endregion

        #region イベントプロシージャ

        /// <summary>
        /// フォーム　ロードイベント
        /// </summary>
        private void frmDispSetAnn_Load(object sender, System.EventArgs e)
        {
            // If SetList throws, the error is shown and the form still opens with whatever items
            // were added before the failure.
            try
            {
                // リスト表示処理
                SetList();
            }
            catch( Exception ex )
            {
                // エラーメッセージ
                CRsnCommon.ShowErrMessage( ex );
            }
        }

        /// <summary>
        /// 注記項目を非表示へ　プロシージャ
        /// </summary>
        private void btnToOff_Click(object sender, System.EventArgs e)
        {
            // With nothing selected the click does nothing, which also covers a double-click on an
            // empty area.
            if (lstDispOn.SelectedItem == null)
                return;

            try
            {
                // 非表示リストに項目追加
                lstDispOff.Items.Add(lstDispOn.SelectedItem);

                // 表示リストから選択項目を削除
                lstDispOn.Items.Remove(lstDispOn.SelectedItem);
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                CRsnCommon.ShowErrMessage(ex);
            }

            // Selecting the first remaining item lets repeated clicks keep moving items. When the
            // box is empty, no item stays selected and the next click returns at the guard.
            if (lstDispOn.Items.Count > 0) 
                lstDispOn.SelectedIndex = 0;
        }

        /// <summary>
        /// 注記項目を表示へ　プロシージャ
        /// </summary>
        private void btnToOn_Click(object sender, System.EventArgs e)
        {
            if (lstDispOff.SelectedItem == null)
                return;

            try
            {
                // 表示リストに項目追加
                lstDispOn.Items.Add(lstDispOff.SelectedItem);

                // 非表示リストから選択項目を削除
                lstDispOff.Items.Remove(lstDispOff.SelectedItem);
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                CRsnCommon.ShowErrMessage(ex);
            }

            if (lstDispOff.Items.Count > 0)
                lstDispOff.SelectedIndex = 0;
        }

        /// <summary>
        /// ＯＫボタンプロシージャ
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The copy is cleared and rebuilt so its order follows the shown box. Moving an item
            // back appends it at the end, so its position may change.
            m_DispList.Clear();

            // 表示リストの項目を自スレッドの表示リストへ格納する。
            for (int i = 0; i < lstDispOn.Items.Count; i++)
            {
                m_DispList.Add(lstDispOn.Items[i]);
            } // for

            // Setting DialogResult closes the modal dialog, so the caller can read DispList after
            // ShowDialog returns OK.
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region プライベートプロシージャ
        /// <summary>
        /// 非表示リスト ダブルクリックプロシージャ
        /// </summary>
        private void lstDispOff_DoubleClick(object sender, System.EventArgs e)
        {
            // The button handler is reused, so its null-selection guard and reselection also apply
            // here.
            btnToOn_Click(btnToOn,e);
        }

        private void lstDispOn_DoubleClick(object sender, System.EventArgs e)
        {
            btnToOff_Click(btnToOff,e);
        }

        /// <summary>
        /// 項目リスト作成プロシージャ
        /// </summary>
        private void SetList()
        {
            lstDispOn.Items.Clear();

            // 渡ってきた表示リストで表示リスト作成
            for (int i = 0; i < m_DispList.Count; i++)
            {
                lstDispOn.Items.Add(m_DispList[i]);
            } // for

            CRsnCommon.GetRsnConStr();

            ArrayList AttList = new ArrayList();

            // Example: kind Tika with a copy holding only 地価 gives a hidden box of 標準地番号, 法規制 and
            // 利用現況. Any other kind returns early, so the shown box is filled and the hidden box
            // stays empty.
            switch (m_Kind)
            {
                case DataKind.Rsn:
                    AttList.Add("路線番号");
                    AttList.Add("路線価格");
                    AttList.Add("用途区分");
                    AttList.Add("時点修正率1");
                    AttList.Add("時点修正率2");
                    AttList.Add("時点修正率3");
                    AttList.Add("時点修正1価格");
                    AttList.Add("時点修正2価格");
                    AttList.Add("時点修正3価格");
                    break;
                case DataKind.Hjn:
                    AttList.Add("標準宅地番号");
                    AttList.Add("価格");
                    AttList.Add("地区区分");
                    AttList.Add("時点修正率1");
                    AttList.Add("時点修正率2");
                    AttList.Add("時点修正率3");
                    AttList.Add("時点修正1価格");
                    AttList.Add("時点修正2価格");
                    AttList.Add("時点修正3価格");
                    break;
                case DataKind.Tika:
                    AttList.Add("標準地番号");
                    AttList.Add("地価");
                    AttList.Add("法規制");
                    AttList.Add("利用現況");
                    break;
                default:
                    return;
            }

            for (int i = 0; i < AttList.Count; i++)
            {
                string SeaFld = (string)AttList[i];

                // The check runs against m_DispList, which matches the shown box at this point
                // because both were just filled from it.
                if (!IsExist(SeaFld, m_DispList))
                {
                    lstDispOff.Items.Add(SeaFld);
                }
            }
        }

        /// <summary>
        /// 引数の文字列がリスト中に存在するかを確認する。
        /// </summary>
        /// <param name="str">文字列</param>
        /// <param name="List">文字列の存在を確認するリスト</param>
        /// <returns></returns>
        private bool IsExist(string str, ArrayList List)
        {
            bool isRet = false;

            // Each element is cast to string, so a non-string element throws InvalidCastException.
            // An empty list gives false. The == comparison is an exact, case-sensitive string
            // comparison.
            foreach (string strTmp in List)
            {
                if (str == strTmp)
                {
                    isRet = true;
                    break;
                }
            }

            return isRet;
        }

        #endregion

	}

}
