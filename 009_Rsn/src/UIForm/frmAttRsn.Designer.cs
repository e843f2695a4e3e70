namespace Rsn.UIForm
{
	partial class frmAttRsn
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlRsn1 = new System.Windows.Forms.Panel();
			this.cboYouto = new System.Windows.Forms.ComboBox();
			this.lblYouto = new System.Windows.Forms.Label();
			this.cboGairo = new System.Windows.Forms.ComboBox();
			this.lblGairo = new System.Windows.Forms.Label();
			this.txtAreaNum = new System.Windows.Forms.TextBox();
			this.lblAreaNum = new System.Windows.Forms.Label();
			this.txtRsnNum = new System.Windows.Forms.TextBox();
			this.lblRsnNum = new System.Windows.Forms.Label();
			this.pnlRsn2 = new System.Windows.Forms.Panel();
			this.txtJiten3_2 = new System.Windows.Forms.TextBox();
			this.txtJiten2_2 = new System.Windows.Forms.TextBox();
			this.txtJiten1_2 = new System.Windows.Forms.TextBox();
			this.txtRsnPrice = new System.Windows.Forms.TextBox();
			this.txtJiten3_1 = new System.Windows.Forms.TextBox();
			this.txtJiten2_1 = new System.Windows.Forms.TextBox();
			this.lblJiten3 = new System.Windows.Forms.Label();
			this.lblJiten2 = new System.Windows.Forms.Label();
			this.txtJiten1_1 = new System.Windows.Forms.TextBox();
			this.lblJiten1 = new System.Windows.Forms.Label();
			this.lblRsnPrice = new System.Windows.Forms.Label();
			this.pnlRsn3 = new System.Windows.Forms.Panel();
			this.txtTKakusa = new System.Windows.Forms.TextBox();
			this.lblTKakusa = new System.Windows.Forms.Label();
			this.txtKakusa = new System.Windows.Forms.TextBox();
			this.lblKakusa = new System.Windows.Forms.Label();
			this.txtRsnNewPrice = new System.Windows.Forms.TextBox();
			this.lblRsnNewPrice = new System.Windows.Forms.Label();
			this.txtAfterPrice3 = new System.Windows.Forms.TextBox();
			this.txtAfterPrice2 = new System.Windows.Forms.TextBox();
			this.txtAfterPrice1 = new System.Windows.Forms.TextBox();
			this.lblAfterPrice = new System.Windows.Forms.Label();
			this.chkOldAttrDisp = new System.Windows.Forms.CheckBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnYouin = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.lblRsnJkoNo = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lblRsnNo = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.lblYouto_1 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblRsnPrice_1 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lblJiten1_2 = new System.Windows.Forms.Label();
			this.lblJiten2_2 = new System.Windows.Forms.Label();
			this.lblJiten3_2 = new System.Windows.Forms.Label();
			this.lblJiten99999 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.pnlRsn1.SuspendLayout();
			this.pnlRsn2.SuspendLayout();
			this.pnlRsn3.SuspendLayout();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlRsn1
			// 
			this.pnlRsn1.Controls.Add(this.cboYouto);
			this.pnlRsn1.Controls.Add(this.lblYouto);
			this.pnlRsn1.Controls.Add(this.cboGairo);
			this.pnlRsn1.Controls.Add(this.lblGairo);
			this.pnlRsn1.Controls.Add(this.txtAreaNum);
			this.pnlRsn1.Controls.Add(this.lblAreaNum);
			this.pnlRsn1.Controls.Add(this.txtRsnNum);
			this.pnlRsn1.Controls.Add(this.lblRsnNum);
			this.pnlRsn1.Location = new System.Drawing.Point(2, 4);
			this.pnlRsn1.Name = "pnlRsn1";
			this.pnlRsn1.Size = new System.Drawing.Size(645, 56);
			this.pnlRsn1.TabIndex = 0;
			// 
			// cboYouto
			// 
			this.cboYouto.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.cboYouto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboYouto.Location = new System.Drawing.Point(484, 28);
			this.cboYouto.Name = "cboYouto";
			this.cboYouto.Size = new System.Drawing.Size(154, 24);
			this.cboYouto.TabIndex = 7;
			// 
			// lblYouto
			// 
			this.lblYouto.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblYouto.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblYouto.Location = new System.Drawing.Point(326, 28);
			this.lblYouto.Name = "lblYouto";
			this.lblYouto.Size = new System.Drawing.Size(154, 24);
			this.lblYouto.TabIndex = 6;
			this.lblYouto.Text = "用途地区";
			this.lblYouto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cboGairo
			// 
			this.cboGairo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.cboGairo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGairo.Location = new System.Drawing.Point(484, 2);
			this.cboGairo.Name = "cboGairo";
			this.cboGairo.Size = new System.Drawing.Size(154, 24);
			this.cboGairo.TabIndex = 5;
			// 
			// lblGairo
			// 
			this.lblGairo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblGairo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblGairo.Location = new System.Drawing.Point(326, 2);
			this.lblGairo.Name = "lblGairo";
			this.lblGairo.Size = new System.Drawing.Size(154, 24);
			this.lblGairo.TabIndex = 4;
			this.lblGairo.Text = "街路種別";
			this.lblGairo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtAreaNum
			// 
			this.txtAreaNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtAreaNum.Location = new System.Drawing.Point(166, 28);
			this.txtAreaNum.MaxLength = 25;
			this.txtAreaNum.Name = "txtAreaNum";
			this.txtAreaNum.Size = new System.Drawing.Size(154, 23);
			this.txtAreaNum.TabIndex = 3;
			this.txtAreaNum.Text = "";
			this.txtAreaNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBox_KeyDown);
			this.txtAreaNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBox_KeyPress);
			this.txtAreaNum.Leave += new System.EventHandler(this.txtAreaNum_Leave);
			// 
			// lblAreaNum
			// 
			this.lblAreaNum.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblAreaNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblAreaNum.Location = new System.Drawing.Point(8, 28);
			this.lblAreaNum.Name = "lblAreaNum";
			this.lblAreaNum.Size = new System.Drawing.Size(154, 24);
			this.lblAreaNum.TabIndex = 2;
			this.lblAreaNum.Text = "状況類似地域番号";
			this.lblAreaNum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtRsnNum
			// 
			this.txtRsnNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtRsnNum.Location = new System.Drawing.Point(166, 2);
			this.txtRsnNum.MaxLength = 25;
			this.txtRsnNum.Name = "txtRsnNum";
			this.txtRsnNum.Size = new System.Drawing.Size(154, 23);
			this.txtRsnNum.TabIndex = 1;
			this.txtRsnNum.Text = "";
			this.txtRsnNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBox_KeyDown);
			this.txtRsnNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBox_KeyPress);
			this.txtRsnNum.Leave += new System.EventHandler(this.txtRsnNum_Leave);
			// 
			// lblRsnNum
			// 
			this.lblRsnNum.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblRsnNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblRsnNum.Location = new System.Drawing.Point(8, 2);
			this.lblRsnNum.Name = "lblRsnNum";
			this.lblRsnNum.Size = new System.Drawing.Size(154, 24);
			this.lblRsnNum.TabIndex = 0;
			this.lblRsnNum.Text = "路線価番号";
			this.lblRsnNum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlRsn2
			// 
			this.pnlRsn2.Controls.Add(this.txtJiten3_2);
			this.pnlRsn2.Controls.Add(this.txtJiten2_2);
			this.pnlRsn2.Controls.Add(this.txtJiten1_2);
			this.pnlRsn2.Controls.Add(this.txtRsnPrice);
			this.pnlRsn2.Controls.Add(this.txtJiten3_1);
			this.pnlRsn2.Controls.Add(this.txtJiten2_1);
			this.pnlRsn2.Controls.Add(this.lblJiten3);
			this.pnlRsn2.Controls.Add(this.lblJiten2);
			this.pnlRsn2.Controls.Add(this.txtJiten1_1);
			this.pnlRsn2.Controls.Add(this.lblJiten1);
			this.pnlRsn2.Controls.Add(this.lblRsnPrice);
			this.pnlRsn2.Location = new System.Drawing.Point(2, 58);
			this.pnlRsn2.Name = "pnlRsn2";
			this.pnlRsn2.Size = new System.Drawing.Size(645, 80);
			this.pnlRsn2.TabIndex = 1;
			// 
			// txtJiten3_2
			// 
			this.txtJiten3_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtJiten3_2.Location = new System.Drawing.Point(484, 54);
			this.txtJiten3_2.MaxLength = 5;
			this.txtJiten3_2.Name = "txtJiten3_2";
			this.txtJiten3_2.Size = new System.Drawing.Size(154, 23);
			this.txtJiten3_2.TabIndex = 14;
			this.txtJiten3_2.Text = "";
			this.txtJiten3_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtJiten3_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// txtJiten2_2
			// 
			this.txtJiten2_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtJiten2_2.Location = new System.Drawing.Point(326, 54);
			this.txtJiten2_2.MaxLength = 5;
			this.txtJiten2_2.Name = "txtJiten2_2";
			this.txtJiten2_2.Size = new System.Drawing.Size(154, 23);
			this.txtJiten2_2.TabIndex = 13;
			this.txtJiten2_2.Text = "";
			this.txtJiten2_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtJiten2_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// txtJiten1_2
			// 
			this.txtJiten1_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtJiten1_2.Location = new System.Drawing.Point(166, 54);
			this.txtJiten1_2.MaxLength = 5;
			this.txtJiten1_2.Name = "txtJiten1_2";
			this.txtJiten1_2.Size = new System.Drawing.Size(154, 23);
			this.txtJiten1_2.TabIndex = 12;
			this.txtJiten1_2.Text = "";
			this.txtJiten1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtJiten1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// txtRsnPrice
			// 
			this.txtRsnPrice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtRsnPrice.Location = new System.Drawing.Point(8, 28);
			this.txtRsnPrice.MaxLength = 9;
			this.txtRsnPrice.Name = "txtRsnPrice";
			this.txtRsnPrice.Size = new System.Drawing.Size(154, 23);
			this.txtRsnPrice.TabIndex = 11;
			this.txtRsnPrice.Text = "";
			this.txtRsnPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtRsnPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// txtJiten3_1
			// 
			this.txtJiten3_1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtJiten3_1.Location = new System.Drawing.Point(484, 28);
			this.txtJiten3_1.Name = "txtJiten3_1";
			this.txtJiten3_1.Size = new System.Drawing.Size(154, 23);
			this.txtJiten3_1.TabIndex = 10;
			this.txtJiten3_1.Text = "";
			this.txtJiten3_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBox_KeyDown);
			this.txtJiten3_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBox_KeyPress);
			// 
			// txtJiten2_1
			// 
			this.txtJiten2_1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtJiten2_1.Location = new System.Drawing.Point(326, 28);
			this.txtJiten2_1.Name = "txtJiten2_1";
			this.txtJiten2_1.Size = new System.Drawing.Size(154, 23);
			this.txtJiten2_1.TabIndex = 9;
			this.txtJiten2_1.Text = "";
			this.txtJiten2_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBox_KeyDown);
			this.txtJiten2_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBox_KeyPress);
			// 
			// lblJiten3
			// 
			this.lblJiten3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblJiten3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblJiten3.Location = new System.Drawing.Point(484, 2);
			this.lblJiten3.Name = "lblJiten3";
			this.lblJiten3.Size = new System.Drawing.Size(154, 24);
			this.lblJiten3.TabIndex = 8;
			this.lblJiten3.Text = "時点修正率３";
			this.lblJiten3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblJiten2
			// 
			this.lblJiten2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblJiten2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblJiten2.Location = new System.Drawing.Point(326, 2);
			this.lblJiten2.Name = "lblJiten2";
			this.lblJiten2.Size = new System.Drawing.Size(154, 24);
			this.lblJiten2.TabIndex = 4;
			this.lblJiten2.Text = "時点修正率２";
			this.lblJiten2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtJiten1_1
			// 
			this.txtJiten1_1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtJiten1_1.Location = new System.Drawing.Point(166, 28);
			this.txtJiten1_1.Name = "txtJiten1_1";
			this.txtJiten1_1.Size = new System.Drawing.Size(154, 23);
			this.txtJiten1_1.TabIndex = 3;
			this.txtJiten1_1.Text = "";
			this.txtJiten1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBox_KeyDown);
			this.txtJiten1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBox_KeyPress);
			// 
			// lblJiten1
			// 
			this.lblJiten1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblJiten1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblJiten1.Location = new System.Drawing.Point(166, 2);
			this.lblJiten1.Name = "lblJiten1";
			this.lblJiten1.Size = new System.Drawing.Size(154, 24);
			this.lblJiten1.TabIndex = 2;
			this.lblJiten1.Text = "時点修正率１";
			this.lblJiten1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblRsnPrice
			// 
			this.lblRsnPrice.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblRsnPrice.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblRsnPrice.Location = new System.Drawing.Point(8, 2);
			this.lblRsnPrice.Name = "lblRsnPrice";
			this.lblRsnPrice.Size = new System.Drawing.Size(154, 24);
			this.lblRsnPrice.TabIndex = 0;
			this.lblRsnPrice.Text = "路線価 (円/㎡)";
			this.lblRsnPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlRsn3
			// 
			this.pnlRsn3.Controls.Add(this.txtTKakusa);
			this.pnlRsn3.Controls.Add(this.lblTKakusa);
			this.pnlRsn3.Controls.Add(this.txtKakusa);
			this.pnlRsn3.Controls.Add(this.lblKakusa);
			this.pnlRsn3.Controls.Add(this.txtRsnNewPrice);
			this.pnlRsn3.Controls.Add(this.lblRsnNewPrice);
			this.pnlRsn3.Controls.Add(this.txtAfterPrice3);
			this.pnlRsn3.Controls.Add(this.txtAfterPrice2);
			this.pnlRsn3.Controls.Add(this.txtAfterPrice1);
			this.pnlRsn3.Controls.Add(this.lblAfterPrice);
			this.pnlRsn3.Controls.Add(this.chkOldAttrDisp);
			this.pnlRsn3.Location = new System.Drawing.Point(2, 138);
			this.pnlRsn3.Name = "pnlRsn3";
			this.pnlRsn3.Size = new System.Drawing.Size(645, 108);
			this.pnlRsn3.TabIndex = 2;
			this.pnlRsn3.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlRsn3_Paint);
			// 
			// txtTKakusa
			// 
			this.txtTKakusa.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtTKakusa.Location = new System.Drawing.Point(484, 80);
			this.txtTKakusa.Name = "txtTKakusa";
			this.txtTKakusa.Size = new System.Drawing.Size(154, 23);
			this.txtTKakusa.TabIndex = 21;
			this.txtTKakusa.Text = "";
			this.txtTKakusa.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtTKakusa.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// lblTKakusa
			// 
			this.lblTKakusa.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTKakusa.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblTKakusa.Location = new System.Drawing.Point(326, 80);
			this.lblTKakusa.Name = "lblTKakusa";
			this.lblTKakusa.Size = new System.Drawing.Size(154, 24);
			this.lblTKakusa.TabIndex = 20;
			this.lblTKakusa.Text = "総合調整格差率";
			this.lblTKakusa.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtKakusa
			// 
			this.txtKakusa.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtKakusa.Location = new System.Drawing.Point(484, 54);
			this.txtKakusa.Name = "txtKakusa";
			this.txtKakusa.Size = new System.Drawing.Size(154, 23);
			this.txtKakusa.TabIndex = 19;
			this.txtKakusa.Text = "";
			this.txtKakusa.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtKakusa.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// lblKakusa
			// 
			this.lblKakusa.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblKakusa.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblKakusa.Location = new System.Drawing.Point(326, 54);
			this.lblKakusa.Name = "lblKakusa";
			this.lblKakusa.Size = new System.Drawing.Size(154, 24);
			this.lblKakusa.TabIndex = 18;
			this.lblKakusa.Text = "総括格差率";
			this.lblKakusa.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtRsnNewPrice
			// 
			this.txtRsnNewPrice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtRsnNewPrice.Location = new System.Drawing.Point(166, 54);
			this.txtRsnNewPrice.MaxLength = 9;
			this.txtRsnNewPrice.Name = "txtRsnNewPrice";
			this.txtRsnNewPrice.Size = new System.Drawing.Size(154, 23);
			this.txtRsnNewPrice.TabIndex = 17;
			this.txtRsnNewPrice.Text = "";
			this.txtRsnNewPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtRsnNewPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// lblRsnNewPrice
			// 
			this.lblRsnNewPrice.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblRsnNewPrice.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblRsnNewPrice.Location = new System.Drawing.Point(8, 54);
			this.lblRsnNewPrice.Name = "lblRsnNewPrice";
			this.lblRsnNewPrice.Size = new System.Drawing.Size(154, 24);
			this.lblRsnNewPrice.TabIndex = 16;
			this.lblRsnNewPrice.Text = "新路線価 (円/㎡)";
			this.lblRsnNewPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtAfterPrice3
			// 
			this.txtAfterPrice3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtAfterPrice3.Location = new System.Drawing.Point(484, 28);
			this.txtAfterPrice3.MaxLength = 9;
			this.txtAfterPrice3.Name = "txtAfterPrice3";
			this.txtAfterPrice3.Size = new System.Drawing.Size(154, 23);
			this.txtAfterPrice3.TabIndex = 15;
			this.txtAfterPrice3.Text = "";
			this.txtAfterPrice3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtAfterPrice3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// txtAfterPrice2
			// 
			this.txtAfterPrice2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtAfterPrice2.Location = new System.Drawing.Point(326, 28);
			this.txtAfterPrice2.MaxLength = 9;
			this.txtAfterPrice2.Name = "txtAfterPrice2";
			this.txtAfterPrice2.Size = new System.Drawing.Size(154, 23);
			this.txtAfterPrice2.TabIndex = 14;
			this.txtAfterPrice2.Text = "";
			this.txtAfterPrice2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtAfterPrice2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// txtAfterPrice1
			// 
			this.txtAfterPrice1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.txtAfterPrice1.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.txtAfterPrice1.Location = new System.Drawing.Point(166, 28);
			this.txtAfterPrice1.MaxLength = 9;
			this.txtAfterPrice1.Name = "txtAfterPrice1";
			this.txtAfterPrice1.Size = new System.Drawing.Size(154, 23);
			this.txtAfterPrice1.TabIndex = 13;
			this.txtAfterPrice1.Text = "";
			this.txtAfterPrice1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtAfterPrice1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// lblAfterPrice
			// 
			this.lblAfterPrice.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblAfterPrice.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblAfterPrice.Location = new System.Drawing.Point(166, 2);
			this.lblAfterPrice.Name = "lblAfterPrice";
			this.lblAfterPrice.Size = new System.Drawing.Size(472, 24);
			this.lblAfterPrice.TabIndex = 3;
			this.lblAfterPrice.Text = "時点修正後価格 (円/㎡)";
			this.lblAfterPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// chkOldAttrDisp
			// 
			this.chkOldAttrDisp.BackColor = System.Drawing.SystemColors.Control;
			this.chkOldAttrDisp.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chkOldAttrDisp.Location = new System.Drawing.Point(8, 89);
			this.chkOldAttrDisp.Name = "chkOldAttrDisp";
			this.chkOldAttrDisp.Size = new System.Drawing.Size(144, 24);
			this.chkOldAttrDisp.TabIndex = 7;
			this.chkOldAttrDisp.Text = "合併前の属性表示";
			this.chkOldAttrDisp.Visible = false;
			this.chkOldAttrDisp.CheckedChanged += new System.EventHandler(this.chkOldAttrDisp_CheckedChanged);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnClose.Location = new System.Drawing.Point(568, 250);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 24);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnYouin
			// 
			this.btnYouin.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnYouin.Location = new System.Drawing.Point(360, 250);
			this.btnYouin.Name = "btnYouin";
			this.btnYouin.Size = new System.Drawing.Size(128, 24);
			this.btnYouin.TabIndex = 4;
			this.btnYouin.Text = "価格形成要因属性";
			this.btnYouin.Click += new System.EventHandler(this.btnYouin_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnEdit.Location = new System.Drawing.Point(492, 250);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(72, 24);
			this.btnEdit.TabIndex = 5;
			this.btnEdit.Text = "更新";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.SystemColors.Control;
			this.pnlMain.Controls.Add(this.lblRsnJkoNo);
			this.pnlMain.Controls.Add(this.label2);
			this.pnlMain.Controls.Add(this.label10);
			this.pnlMain.Controls.Add(this.lblRsnNo);
			this.pnlMain.Controls.Add(this.label9);
			this.pnlMain.Controls.Add(this.lblYouto_1);
			this.pnlMain.Controls.Add(this.label1);
			this.pnlMain.Controls.Add(this.label5);
			this.pnlMain.Controls.Add(this.lblRsnPrice_1);
			this.pnlMain.Controls.Add(this.label6);
			this.pnlMain.Controls.Add(this.label7);
			this.pnlMain.Controls.Add(this.label8);
			this.pnlMain.Controls.Add(this.lblJiten1_2);
			this.pnlMain.Controls.Add(this.lblJiten2_2);
			this.pnlMain.Controls.Add(this.lblJiten3_2);
			this.pnlMain.Location = new System.Drawing.Point(654, 4);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(242, 272);
			this.pnlMain.TabIndex = 6;
			// 
			// lblRsnJkoNo
			// 
			this.lblRsnJkoNo.BackColor = System.Drawing.SystemColors.Control;
			this.lblRsnJkoNo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblRsnJkoNo.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblRsnJkoNo.Location = new System.Drawing.Point(122, 85);
			this.lblRsnJkoNo.Name = "lblRsnJkoNo";
			this.lblRsnJkoNo.Size = new System.Drawing.Size(106, 20);
			this.lblRsnJkoNo.TabIndex = 25;
			this.lblRsnJkoNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.SystemColors.Control;
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.Location = new System.Drawing.Point(4, 86);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 20);
			this.label2.TabIndex = 24;
			this.label2.Text = "状況類似地域番号";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.SystemColors.Control;
			this.label10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label10.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label10.ForeColor = System.Drawing.Color.Black;
			this.label10.Location = new System.Drawing.Point(4, 4);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(224, 20);
			this.label10.TabIndex = 23;
			this.label10.Text = "合併前属性";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblRsnNo
			// 
			this.lblRsnNo.BackColor = System.Drawing.SystemColors.Control;
			this.lblRsnNo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblRsnNo.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblRsnNo.Location = new System.Drawing.Point(122, 31);
			this.lblRsnNo.Name = "lblRsnNo";
			this.lblRsnNo.Size = new System.Drawing.Size(106, 20);
			this.lblRsnNo.TabIndex = 22;
			this.lblRsnNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.SystemColors.Control;
			this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label9.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label9.ForeColor = System.Drawing.Color.Black;
			this.label9.Location = new System.Drawing.Point(4, 31);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(112, 20);
			this.label9.TabIndex = 21;
			this.label9.Text = "路線価番号";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblYouto_1
			// 
			this.lblYouto_1.BackColor = System.Drawing.SystemColors.Control;
			this.lblYouto_1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblYouto_1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblYouto_1.Location = new System.Drawing.Point(122, 113);
			this.lblYouto_1.Name = "lblYouto_1";
			this.lblYouto_1.Size = new System.Drawing.Size(106, 20);
			this.lblYouto_1.TabIndex = 20;
			this.lblYouto_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(4, 113);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 20);
			this.label1.TabIndex = 19;
			this.label1.Text = "用途地区";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.SystemColors.Control;
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label5.ForeColor = System.Drawing.Color.Black;
			this.label5.Location = new System.Drawing.Point(4, 58);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 20);
			this.label5.TabIndex = 1;
			this.label5.Text = "路線価(円/㎡)";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblRsnPrice_1
			// 
			this.lblRsnPrice_1.BackColor = System.Drawing.SystemColors.Control;
			this.lblRsnPrice_1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblRsnPrice_1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblRsnPrice_1.Location = new System.Drawing.Point(122, 58);
			this.lblRsnPrice_1.Name = "lblRsnPrice_1";
			this.lblRsnPrice_1.Size = new System.Drawing.Size(106, 20);
			this.lblRsnPrice_1.TabIndex = 11;
			this.lblRsnPrice_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.SystemColors.Control;
			this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label6.ForeColor = System.Drawing.Color.Black;
			this.label6.Location = new System.Drawing.Point(4, 141);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 20);
			this.label6.TabIndex = 2;
			this.label6.Text = "時点修正率１";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.SystemColors.Control;
			this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label7.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label7.ForeColor = System.Drawing.Color.Black;
			this.label7.Location = new System.Drawing.Point(4, 169);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 20);
			this.label7.TabIndex = 4;
			this.label7.Text = "時点修正率２";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.SystemColors.Control;
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label8.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label8.ForeColor = System.Drawing.Color.Black;
			this.label8.Location = new System.Drawing.Point(4, 198);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 20);
			this.label8.TabIndex = 8;
			this.label8.Text = "時点修正率３";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblJiten1_2
			// 
			this.lblJiten1_2.BackColor = System.Drawing.SystemColors.Control;
			this.lblJiten1_2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblJiten1_2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblJiten1_2.Location = new System.Drawing.Point(122, 141);
			this.lblJiten1_2.Name = "lblJiten1_2";
			this.lblJiten1_2.Size = new System.Drawing.Size(106, 20);
			this.lblJiten1_2.TabIndex = 12;
			this.lblJiten1_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblJiten2_2
			// 
			this.lblJiten2_2.BackColor = System.Drawing.SystemColors.Control;
			this.lblJiten2_2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblJiten2_2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblJiten2_2.Location = new System.Drawing.Point(122, 169);
			this.lblJiten2_2.Name = "lblJiten2_2";
			this.lblJiten2_2.Size = new System.Drawing.Size(106, 20);
			this.lblJiten2_2.TabIndex = 13;
			this.lblJiten2_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblJiten3_2
			// 
			this.lblJiten3_2.BackColor = System.Drawing.SystemColors.Control;
			this.lblJiten3_2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblJiten3_2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblJiten3_2.Location = new System.Drawing.Point(122, 198);
			this.lblJiten3_2.Name = "lblJiten3_2";
			this.lblJiten3_2.Size = new System.Drawing.Size(106, 20);
			this.lblJiten3_2.TabIndex = 14;
			this.lblJiten3_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblJiten99999
			// 
			this.lblJiten99999.BackColor = System.Drawing.Color.Transparent;
			this.lblJiten99999.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblJiten99999.ForeColor = System.Drawing.Color.Red;
			this.lblJiten99999.Location = new System.Drawing.Point(4, 248);
			this.lblJiten99999.Name = "lblJiten99999";
			this.lblJiten99999.Size = new System.Drawing.Size(292, 28);
			this.lblJiten99999.TabIndex = 8;
			this.lblJiten99999.Text = "時点修正率欄に「99999」と表示されている市町村は、時点修正率が未入力です。";
			this.lblJiten99999.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label3.ForeColor = System.Drawing.Color.Red;
			this.label3.Location = new System.Drawing.Point(12, 248);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(292, 28);
			this.label3.TabIndex = 8;
			this.label3.Text = "時点修正率欄に「99999」と表示されている市町村は、時点修正率が未入力です。";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label4.ForeColor = System.Drawing.Color.Red;
			this.label4.Location = new System.Drawing.Point(16, 248);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(292, 28);
			this.label4.TabIndex = 8;
			this.label4.Text = "時点修正率欄に「99999」と表示されている市町村は、時点修正率が未入力です。";
			this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label11
			// 
			this.label11.BackColor = System.Drawing.Color.Transparent;
			this.label11.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label11.ForeColor = System.Drawing.Color.Red;
			this.label11.Location = new System.Drawing.Point(8, 248);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(292, 28);
			this.label11.TabIndex = 8;
			this.label11.Text = "時点修正率欄に「99999」と表示されている市町村は、時点修正率が未入力です。";
			this.label11.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.Transparent;
			this.label12.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label12.ForeColor = System.Drawing.Color.Red;
			this.label12.Location = new System.Drawing.Point(20, 248);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(292, 28);
			this.label12.TabIndex = 8;
			this.label12.Text = "時点修正率欄に「99999」と表示されている市町村は、時点修正率が未入力です。";
			this.label12.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.Transparent;
			this.label13.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label13.ForeColor = System.Drawing.Color.Red;
			this.label13.Location = new System.Drawing.Point(8, 248);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(292, 28);
			this.label13.TabIndex = 8;
			this.label13.Text = "時点修正率欄に「99999」と表示されている市町村は、時点修正率が未入力です。";
			this.label13.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label14
			// 
			this.label14.BackColor = System.Drawing.Color.Transparent;
			this.label14.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label14.ForeColor = System.Drawing.Color.Red;
			this.label14.Location = new System.Drawing.Point(12, 248);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(292, 28);
			this.label14.TabIndex = 8;
			this.label14.Text = "時点修正率欄に「99999」と表示されている市町村は、時点修正率が未入力です。";
			this.label14.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// frmAttRsn
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 16);
			this.ClientSize = new System.Drawing.Size(898, 281);
			this.ControlBox = false;
			this.Controls.Add(this.lblJiten99999);
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnYouin);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.pnlRsn3);
			this.Controls.Add(this.pnlRsn2);
			this.Controls.Add(this.pnlRsn1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label14);
			this.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAttRsn";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "路線価線属性";
			this.Load += new System.EventHandler(this.frmAttRsn_Load);
			this.Closed += new System.EventHandler(this.frmAttRsn_Closed);
			this.pnlRsn1.ResumeLayout(false);
			this.pnlRsn2.ResumeLayout(false);
			this.pnlRsn3.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Designer variables
		private System.Windows.Forms.Panel pnlRsn1;
		private System.Windows.Forms.ComboBox cboYouto;
		private System.Windows.Forms.Label lblYouto;
		private System.Windows.Forms.ComboBox cboGairo;
		private System.Windows.Forms.Label lblGairo;
		private System.Windows.Forms.TextBox txtAreaNum;
		private System.Windows.Forms.Label lblAreaNum;
		private System.Windows.Forms.TextBox txtRsnNum;
		private System.Windows.Forms.Label lblRsnNum;
		private System.Windows.Forms.Panel pnlRsn2;
		private System.Windows.Forms.TextBox txtJiten3_2;
		private System.Windows.Forms.TextBox txtJiten2_2;
		private System.Windows.Forms.TextBox txtJiten1_2;
		private System.Windows.Forms.TextBox txtRsnPrice;
		private System.Windows.Forms.TextBox txtJiten3_1;
		private System.Windows.Forms.TextBox txtJiten2_1;
		private System.Windows.Forms.Label lblJiten3;
		private System.Windows.Forms.Label lblJiten2;
		private System.Windows.Forms.TextBox txtJiten1_1;
		private System.Windows.Forms.Label lblJiten1;
		private System.Windows.Forms.Label lblRsnPrice;
		private System.Windows.Forms.Panel pnlRsn3;
		private System.Windows.Forms.TextBox txtTKakusa;
		private System.Windows.Forms.Label lblTKakusa;
		private System.Windows.Forms.TextBox txtKakusa;
		private System.Windows.Forms.Label lblKakusa;
		private System.Windows.Forms.TextBox txtRsnNewPrice;
		private System.Windows.Forms.Label lblRsnNewPrice;
		private System.Windows.Forms.TextBox txtAfterPrice3;
		private System.Windows.Forms.TextBox txtAfterPrice2;
		private System.Windows.Forms.TextBox txtAfterPrice1;
		private System.Windows.Forms.Label lblAfterPrice;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnYouin;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Label lblYouto_1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblRsnPrice_1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lblJiten1_2;
		private System.Windows.Forms.Label lblJiten2_2;
		private System.Windows.Forms.Label lblJiten3_2;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblRsnNo;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.CheckBox chkOldAttrDisp;
		private System.Windows.Forms.Label lblJiten99999;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblRsnJkoNo;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		#endregion
	}
}
