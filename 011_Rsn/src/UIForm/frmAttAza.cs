/*
 * Shows a read-only summary of the city in cmn.EditCityCode, and the constructor fills every
 * field. It first reads the prefecture and municipality names from a shared map-view table. It
 * then opens that city's own database to count rows in three tables and to read date fields from
 * two settings tables. Nothing is reloaded after construction; the close button and the Load
 * handler only close and position the form.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	public class frmAttAza : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ComboBox Combo1;
		public System.Windows.Forms.TextBox txtSozokDay;
		public System.Windows.Forms.TextBox txtSozokCnt;
		public System.Windows.Forms.TextBox txtChikaInvDay;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.TextBox txtChikaPubDay;
		public System.Windows.Forms.TextBox txtInvDay;
		public System.Windows.Forms.TextBox txtHjnCnt;
		public System.Windows.Forms.TextBox txtRsnCnt;
		public System.Windows.Forms.TextBox txtAzaname;
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.Label lblSozokDay;
		public System.Windows.Forms.Label lblSozokCnt;
		public System.Windows.Forms.Label lblChikaInvDay;
		public System.Windows.Forms.Label lblChikaPubDay;
		public System.Windows.Forms.Label lblInvDay;
		public System.Windows.Forms.Label lblHjnCnt;
		public System.Windows.Forms.Label lblRsnCnt;
		public System.Windows.Forms.Label lblAzaname;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Both databases are queried here with no catch, so EditCityCode must be set before
		/// construction and any query failure propagates out of the constructor.
		/// </summary>
		public frmAttAza(CRsnCommon cmn)
		{
			//この呼び出しは、Windows フォーム デザイナで必要です
			InitializeComponent();
			
			OleDbConnection myConnection;
			OleDbCommand myCommand;
			DataTable myTable;
			OleDbDataReader myDataReader;
			
			using (var withBlock = new OleDbConnection(CRsnCommon.GetRsnConStr()))
			{
				using (var withBlock1 = withBlock.CreateCommand())
				{
					withBlock.Open();
					
					withBlock1.CommandText = "SELECT 都道府県名, 市区町村名 FROM " + CRsnCommon.MapViewTblName + " WHERE CODE = ?";
					// The code is zero-padded to five digits, so 1101 is sent as "01101".
					withBlock1.Parameters.AddWithValue("@CODE", cmn.EditCityCode.ToString("00000"));
					var withBlock2 = withBlock1.ExecuteReader();
					withBlock2.Read();
					
					// Only the first returned row is read, and the two names are joined with a
					// single space.
					txtAzaname.Text = withBlock2.GetString(0) + " " + withBlock2.GetString(1);
					
					withBlock2.Close();
					
				}
				withBlock.Close();
			}
			
			
			// This second connection opens the per-city database chosen by the same code, separate
			// from the map-view database above.
			myConnection = new OleDbConnection(CRsnCommon.GetConStr(cmn.EditCityCode));
			try
			{
				myCommand = myConnection.CreateCommand();
				try
				{
					myConnection.Open();
					
					myCommand.CommandText = "SELECT COUNT(*) FROM M_ROSEN";
					txtRsnCnt.Text = myCommand.ExecuteScalar().ToString();
					
					myCommand.CommandText = "SELECT COUNT(*) FROM M_HYOJN";
					txtHjnCnt.Text = myCommand.ExecuteScalar().ToString();
					
					myCommand.CommandText = "SELECT COUNT(*) FROM M_SOUZOKU";
					txtSozokCnt.Text = myCommand.ExecuteScalar().ToString();
					
					// The schema check means a database without an S_SozokDay table leaves
					// txtSozokDay blank instead of failing the query.
					myTable = myConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] {null, null, "S_SozokDay"});
					if (myTable.Rows.Count != 0)
					{
						myCommand.CommandText = "SELECT SozokDay FROM  S_SozokDay Where SozokDay IS NOT NULL";
						// Convert.ToString turns a null or DBNull result into an empty string.
						txtSozokDay.Text = Convert.ToString(myCommand.ExecuteScalar());
					}
					
					myCommand.CommandText = "S_InvDay";
					// TableDirect opens S_InvDay by table name with no SQL, so the columns below
					// are read by position.
					myCommand.CommandType = CommandType.TableDirect;
					myDataReader = myCommand.ExecuteReader();
					var d = new string[3];
					d[0] = "";
					d[1] = "";
					d[2] = "";
					string[] w = d;
					string[] x = {"", "", ""};
					string[] tmpstr = {"", "", ""};
					try
					{
						int count = 0;
						// Stops after three rows or at the end of the table; a NULL column keeps
						// its empty-string default.
						while (count < w.Length && myDataReader.Read())
						{
							if (! myDataReader.IsDBNull(1))
							{
								w[count] = myDataReader.GetString(1);
							}
							if (! myDataReader.IsDBNull(2))
							{
								x[count] = myDataReader.GetString(2);
							}
							if (! myDataReader.IsDBNull(3))
							{
								tmpstr[count] = myDataReader.GetString(3);
							}
							count += 1;
						}
					}
					finally
					{
						myDataReader.Close();
					}
					
					// Only the first row reaches the text boxes, so an empty table leaves all
					// three fields blank.
					txtInvDay.Text = w[0];
					txtChikaInvDay.Text = x[0];
					txtChikaPubDay.Text = tmpstr[0];
				}
				finally
				{
					if (myCommand != null) myCommand.Dispose();
				}
			}
			finally
			{
                if (myConnection != null) myConnection.Dispose();
			}
		}
		
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (!(components == null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.txtSozokDay = new System.Windows.Forms.TextBox();
            this.txtSozokCnt = new System.Windows.Forms.TextBox();
            this.txtChikaInvDay = new System.Windows.Forms.TextBox();
            this.txtChikaPubDay = new System.Windows.Forms.TextBox();
            this.txtInvDay = new System.Windows.Forms.TextBox();
            this.txtHjnCnt = new System.Windows.Forms.TextBox();
            this.txtRsnCnt = new System.Windows.Forms.TextBox();
            this.txtAzaname = new System.Windows.Forms.TextBox();
            this.lblSozokDay = new System.Windows.Forms.Label();
            this.lblSozokCnt = new System.Windows.Forms.Label();
            this.lblChikaInvDay = new System.Windows.Forms.Label();
            this.lblChikaPubDay = new System.Windows.Forms.Label();
            this.lblInvDay = new System.Windows.Forms.Label();
            this.lblHjnCnt = new System.Windows.Forms.Label();
            this.lblRsnCnt = new System.Windows.Forms.Label();
            this.lblAzaname = new System.Windows.Forms.Label();
            this.Combo1 = new System.Windows.Forms.ComboBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
			// 
			// Combo1
			// 
            this.Combo1.BackColor = System.Drawing.SystemColors.Window;
            this.Combo1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Combo1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Combo1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo1.Items.AddRange(new object[] { "平成13年1月1日", "平成14年1月1日" });
            this.Combo1.Location = new System.Drawing.Point(16, 352);
            this.Combo1.Name = "Combo1";
            this.Combo1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Combo1.Size = new System.Drawing.Size(205, 23);
            this.Combo1.TabIndex = 35;
            this.Combo1.Visible = false;
			// 
			// txtSozokDay
			// 
            this.txtSozokDay.AcceptsReturn = true;
            this.txtSozokDay.BackColor = System.Drawing.SystemColors.Window;
            this.txtSozokDay.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSozokDay.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtSozokDay.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSozokDay.Location = new System.Drawing.Point(224, 154);
            this.txtSozokDay.MaxLength = 0;
            this.txtSozokDay.Name = "txtSozokDay";
            this.txtSozokDay.ReadOnly = true;
            this.txtSozokDay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSozokDay.Size = new System.Drawing.Size(204, 21);
            this.txtSozokDay.TabIndex = 33;
			// 
			// txtSozokCnt
			// 
            this.txtSozokCnt.AcceptsReturn = true;
            this.txtSozokCnt.BackColor = System.Drawing.SystemColors.Window;
            this.txtSozokCnt.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSozokCnt.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtSozokCnt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSozokCnt.Location = new System.Drawing.Point(224, 124);
            this.txtSozokCnt.MaxLength = 0;
            this.txtSozokCnt.Name = "txtSozokCnt";
            this.txtSozokCnt.ReadOnly = true;
            this.txtSozokCnt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSozokCnt.Size = new System.Drawing.Size(204, 21);
            this.txtSozokCnt.TabIndex = 31;
			// 
			// txtChikaInvDay
			// 
            this.txtChikaInvDay.AcceptsReturn = true;
            this.txtChikaInvDay.BackColor = System.Drawing.SystemColors.Window;
            this.txtChikaInvDay.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtChikaInvDay.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtChikaInvDay.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtChikaInvDay.Location = new System.Drawing.Point(224, 214);
            this.txtChikaInvDay.MaxLength = 0;
            this.txtChikaInvDay.Name = "txtChikaInvDay";
            this.txtChikaInvDay.ReadOnly = true;
            this.txtChikaInvDay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtChikaInvDay.Size = new System.Drawing.Size(204, 21);
            this.txtChikaInvDay.TabIndex = 30;
			// 
			// txtChikaPubDay
			// 
            this.txtChikaPubDay.AcceptsReturn = true;
            this.txtChikaPubDay.BackColor = System.Drawing.SystemColors.Window;
            this.txtChikaPubDay.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtChikaPubDay.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtChikaPubDay.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtChikaPubDay.Location = new System.Drawing.Point(224, 184);
            this.txtChikaPubDay.MaxLength = 0;
            this.txtChikaPubDay.Name = "txtChikaPubDay";
            this.txtChikaPubDay.ReadOnly = true;
            this.txtChikaPubDay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtChikaPubDay.Size = new System.Drawing.Size(204, 21);
            this.txtChikaPubDay.TabIndex = 28;
			// 
			// txtInvDay
			// 
            this.txtInvDay.AcceptsReturn = true;
            this.txtInvDay.BackColor = System.Drawing.SystemColors.Window;
            this.txtInvDay.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtInvDay.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtInvDay.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtInvDay.Location = new System.Drawing.Point(224, 94);
            this.txtInvDay.MaxLength = 0;
            this.txtInvDay.Name = "txtInvDay";
            this.txtInvDay.ReadOnly = true;
            this.txtInvDay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtInvDay.Size = new System.Drawing.Size(204, 21);
            this.txtInvDay.TabIndex = 26;
			// 
			// txtHjnCnt
			// 
            this.txtHjnCnt.AcceptsReturn = true;
            this.txtHjnCnt.BackColor = System.Drawing.SystemColors.Window;
            this.txtHjnCnt.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtHjnCnt.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtHjnCnt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtHjnCnt.Location = new System.Drawing.Point(224, 64);
            this.txtHjnCnt.MaxLength = 0;
            this.txtHjnCnt.Name = "txtHjnCnt";
            this.txtHjnCnt.ReadOnly = true;
            this.txtHjnCnt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtHjnCnt.Size = new System.Drawing.Size(204, 21);
            this.txtHjnCnt.TabIndex = 24;
			// 
			// txtRsnCnt
			// 
            this.txtRsnCnt.AcceptsReturn = true;
            this.txtRsnCnt.BackColor = System.Drawing.SystemColors.Window;
            this.txtRsnCnt.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtRsnCnt.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtRsnCnt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtRsnCnt.Location = new System.Drawing.Point(224, 34);
            this.txtRsnCnt.MaxLength = 0;
            this.txtRsnCnt.Name = "txtRsnCnt";
            this.txtRsnCnt.ReadOnly = true;
            this.txtRsnCnt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtRsnCnt.Size = new System.Drawing.Size(204, 21);
            this.txtRsnCnt.TabIndex = 22;
			// 
			// txtAzaname
			// 
            this.txtAzaname.AcceptsReturn = true;
            this.txtAzaname.BackColor = System.Drawing.SystemColors.Window;
            this.txtAzaname.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtAzaname.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtAzaname.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtAzaname.Location = new System.Drawing.Point(224, 4);
            this.txtAzaname.MaxLength = 0;
            this.txtAzaname.Name = "txtAzaname";
            this.txtAzaname.ReadOnly = true;
            this.txtAzaname.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtAzaname.Size = new System.Drawing.Size(204, 21);
            this.txtAzaname.TabIndex = 20;
			// 
			// btnClose
			// 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(328, 240);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(97, 27);
            this.btnClose.TabIndex = 18;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// lblSozokDay
			// 
            this.lblSozokDay.BackColor = System.Drawing.SystemColors.Control;
            this.lblSozokDay.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblSozokDay.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSozokDay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSozokDay.Location = new System.Drawing.Point(16, 155);
            this.lblSozokDay.Name = "lblSozokDay";
            this.lblSozokDay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSozokDay.Size = new System.Drawing.Size(152, 16);
            this.lblSozokDay.TabIndex = 34;
            this.lblSozokDay.Text = "相続税路線価評価時点";
            this.lblSozokDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSozokCnt
			// 
            this.lblSozokCnt.BackColor = System.Drawing.SystemColors.Control;
            this.lblSozokCnt.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblSozokCnt.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSozokCnt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSozokCnt.Location = new System.Drawing.Point(16, 125);
            this.lblSozokCnt.Name = "lblSozokCnt";
            this.lblSozokCnt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSozokCnt.Size = new System.Drawing.Size(152, 16);
            this.lblSozokCnt.TabIndex = 32;
            this.lblSozokCnt.Text = "相続税路線価線(本)";
            this.lblSozokCnt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblChikaInvDay
			// 
            this.lblChikaInvDay.BackColor = System.Drawing.SystemColors.Control;
            this.lblChikaInvDay.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblChikaInvDay.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblChikaInvDay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblChikaInvDay.Location = new System.Drawing.Point(16, 215);
            this.lblChikaInvDay.Name = "lblChikaInvDay";
            this.lblChikaInvDay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblChikaInvDay.Size = new System.Drawing.Size(192, 16);
            this.lblChikaInvDay.TabIndex = 29;
            this.lblChikaInvDay.Text = "地価調査基準地価格調査基準日";
            this.lblChikaInvDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblChikaPubDay
			// 
            this.lblChikaPubDay.BackColor = System.Drawing.SystemColors.Control;
            this.lblChikaPubDay.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblChikaPubDay.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblChikaPubDay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblChikaPubDay.Location = new System.Drawing.Point(16, 185);
            this.lblChikaPubDay.Name = "lblChikaPubDay";
            this.lblChikaPubDay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblChikaPubDay.Size = new System.Drawing.Size(192, 16);
            this.lblChikaPubDay.TabIndex = 27;
            this.lblChikaPubDay.Text = "地価公示標準地価格調査基準日";
            this.lblChikaPubDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblInvDay
			// 
            this.lblInvDay.BackColor = System.Drawing.SystemColors.Control;
            this.lblInvDay.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblInvDay.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblInvDay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblInvDay.Location = new System.Drawing.Point(16, 95);
            this.lblInvDay.Name = "lblInvDay";
            this.lblInvDay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblInvDay.Size = new System.Drawing.Size(152, 16);
            this.lblInvDay.TabIndex = 25;
            this.lblInvDay.Text = "価格調査基準日";
            this.lblInvDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblHjnCnt
			// 
            this.lblHjnCnt.BackColor = System.Drawing.SystemColors.Control;
            this.lblHjnCnt.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblHjnCnt.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblHjnCnt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblHjnCnt.Location = new System.Drawing.Point(16, 65);
            this.lblHjnCnt.Name = "lblHjnCnt";
            this.lblHjnCnt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblHjnCnt.Size = new System.Drawing.Size(152, 16);
            this.lblHjnCnt.TabIndex = 23;
            this.lblHjnCnt.Text = "標準宅地数（地点）";
            this.lblHjnCnt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRsnCnt
			// 
            this.lblRsnCnt.BackColor = System.Drawing.SystemColors.Control;
            this.lblRsnCnt.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblRsnCnt.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblRsnCnt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRsnCnt.Location = new System.Drawing.Point(16, 34);
            this.lblRsnCnt.Name = "lblRsnCnt";
            this.lblRsnCnt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblRsnCnt.Size = new System.Drawing.Size(152, 16);
            this.lblRsnCnt.TabIndex = 21;
            this.lblRsnCnt.Text = "路線価線(本)";
            this.lblRsnCnt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAzaname
			// 
            this.lblAzaname.BackColor = System.Drawing.SystemColors.Control;
            this.lblAzaname.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblAzaname.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblAzaname.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAzaname.Location = new System.Drawing.Point(16, 8);
            this.lblAzaname.Name = "lblAzaname";
            this.lblAzaname.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblAzaname.Size = new System.Drawing.Size(152, 16);
            this.lblAzaname.TabIndex = 19;
            this.lblAzaname.Text = "都道府県市区町村名";
            this.lblAzaname.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frmAttAza
			// 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(438, 275);
            this.ControlBox = false;
            this.Controls.Add(this.txtSozokDay);
            this.Controls.Add(this.txtSozokCnt);
            this.Controls.Add(this.txtChikaInvDay);
            this.Controls.Add(this.txtChikaPubDay);
            this.Controls.Add(this.txtInvDay);
            this.Controls.Add(this.txtHjnCnt);
            this.Controls.Add(this.txtRsnCnt);
            this.Controls.Add(this.txtAzaname);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblSozokDay);
            this.Controls.Add(this.lblSozokCnt);
            this.Controls.Add(this.lblChikaInvDay);
            this.Controls.Add(this.lblChikaPubDay);
            this.Controls.Add(this.lblInvDay);
            this.Controls.Add(this.lblHjnCnt);
            this.Controls.Add(this.lblRsnCnt);
            this.Controls.Add(this.lblAzaname);
            this.Controls.Add(this.Combo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAttAza";
            this.ShowInTaskbar = false;
            this.Text = "市区町村情報";
            this.Load += new System.EventHandler(this.frmAttAza_Load);
            this.ResumeLayout(false);

        }
		
		#endregion
		
		private void btnClose_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.Close();
		}
		
		private void frmAttAza_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.Location = CRsnCommon.GetLocation();
		}
	}
}
