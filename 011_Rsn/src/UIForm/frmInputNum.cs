/*
 * Modal dialog that asks for a number and hands it back through InputText with DialogResult.OK.
 * InputText must be set before the form loads, since Load copies it into the text box. On OK the
 * text must be non-empty and free of spaces, and it is upper-cased. It is rejected if it is
 * already in StrNumsOn, or if CJkoData reports it for the edit city and it is not in StrNumsOff.
 * Key presses are filtered through CRsnAttCmn.CheckNumChar.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


namespace Rsn.UIForm
{
	public class frmInputNum : System.Windows.Forms.Form
	{
		private string			m_strText;
		/// <summary>
		/// Built from the edit figure at construction and used only for the existence check in
		/// btnOK_Click.
		/// </summary>
		private CJkoData		m_JkoData;
		private CRsnCommon		m_RsnCommon;
		private ArrayList		m_strNumsOn;
		private ArrayList		m_strNumsOff;

		#region 開発者コード
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.TextBox txtNum;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;

		private System.ComponentModel.Container components = null;
		#endregion

		public frmInputNum(CRsnCommon RsnCommon)
		{
			InitializeComponent();

			m_strText = "";
			m_RsnCommon = RsnCommon;
			m_JkoData = new CJkoData(m_RsnCommon.EditFigure);
			
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMsg = new System.Windows.Forms.Label();
			this.txtNum = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMsg
			// 
			this.lblMsg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblMsg.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblMsg.Location = new System.Drawing.Point(8, 8);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(400, 32);
			this.lblMsg.TabIndex = 0;
			this.lblMsg.Text = "状況類似地域番号を入力して下さい。";
			this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtNum
			// 
			this.txtNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtNum.Location = new System.Drawing.Point(8, 48);
			this.txtNum.MaxLength = 25;
			this.txtNum.Name = "txtNum";
			this.txtNum.Size = new System.Drawing.Size(400, 23);
			this.txtNum.TabIndex = 1;
			this.txtNum.Text = "";
			this.txtNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(328, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(240, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmInputNum
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(416, 111);
			this.ControlBox = false;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.txtNum);
			this.Controls.Add(this.lblMsg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmInputNum";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "状況類似地域番号入力";
			this.Load += new System.EventHandler(this.frmInputNum_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#region コード
		public string InputText
		{
			set{m_strText = value;}
			get{return m_strText;}
		}
		public ArrayList StrNumsOn{
			set{m_strNumsOn = value;}
			get{return m_strNumsOn;}
		}
		public ArrayList StrNumsOff{
			set{m_strNumsOff = value;}
			get{return m_strNumsOff;}
		}

		private void frmInputNum_Load(object sender, System.EventArgs e)
		{
			txtNum.Text = m_strText;
			// 1文字目まで削除モードにしたい為
			txtNum.Select();
		}
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Empty input leaves the dialog open without a message.
			if(txtNum.Text.Length<1)
			{
				return;
			}

			//番号内に空白が無いかチェック
			bool cffNoSp = CRsnAttCmn.CheckStringSpace( txtNum.Text );
			if( cffNoSp == false )
			{
				string strQues;
				strQues = "状況類似地域番号に空白は入力できません。";
				System.Windows.Forms.MessageBox.Show( strQues, "路線価等情報公開システムVer4.00",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				return;
			}

			//アルファベットは大文字で登録する
			txtNum.Text = txtNum.Text.ToUpper();

			// ｵﾝの中に既に同じで入力番号があるかﾁｪｯｸ
			if(m_strNumsOn!=null)
			{
				// The comparison is exact and case-sensitive after upper-casing, so a lower-case
				// list entry never matches.
				foreach(string str in m_strNumsOn)
				{
					if(txtNum.Text==str)
					{
						// 既に番号が登録されています
						System.Windows.Forms.MessageBox.Show(
							"入力された番号は既に登録されています。", "路線価等情報公開システムVer4.00",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question);
						return;
					}
				}
			}

			// ｵﾌの中に同じで入力番号があるかﾁｪｯｸ
			if(m_JkoData.IsExistNum(m_RsnCommon.EditCityCode, txtNum.Text))
			{
				// 自分のｵﾌじゃなかったら
				bool bEqual = false;
				// A number found in the data but also listed in StrNumsOff is accepted. With a
				// null StrNumsOff, every number the data already holds is rejected.
				if(m_strNumsOff!=null)
				{
					foreach(string str in m_strNumsOff)
					{
						if(txtNum.Text==str)
						{
							bEqual = true;
							break;
						}
					}
				}
				if(!bEqual)
				{
					// 既に番号が登録されています
					System.Windows.Forms.MessageBox.Show(
						"入力された番号は既に登録されています。", "路線価等情報公開システムVer4.00",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question);
					return;
				}
			}

			m_strText = txtNum.Text;
			// btnOK has no DialogResult of its own, so only this assignment closes the dialog, and
			// every earlier return keeps it open.
			this.DialogResult = DialogResult.OK;
		}
		//半角英数以外が入力されたら、入力させない
		private void txtNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( CRsnAttCmn.CheckNumChar( e.KeyChar ) == true )
			{
				return;
			}
			//入力されたキャラを抑止
			e.Handled = true;
		}
		#endregion
	}
}
