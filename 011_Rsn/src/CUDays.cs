/*
 * Loads four reference-date lists for the city in m_EditFigure.RsnCommon.EditCityCode into four
 * single-column grids, checks every cell edit against two date formats, and writes changed values
 * back. Init must run first: it fills one DataTable per query, binds each through a DataView to
 * its grid and wires the table and grid events. Edits pass through EditTable_ColumnChanging, which
 * calls CheckInputDays and stores the result in m_bErrDays. box_LostFocusEx records the grid and
 * row being edited, so grdInvDay_Enter can send the cursor back there after a rejected value.
 * WriteDays reads each grid's DataView and pushes the modified rows with one shared adapter.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace Rsn
{
	/// <summary>
	/// UDays の概要の説明です。
	/// </summary>
	public class CUDays : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set by Init and read by WriteDays and ShowMessage for the city code and application
		/// mode.
		/// </summary>
		private Rsn.CEditFigure m_EditFigure = null;
		Rsn.UIForm.frmSetDisp m_frmSetDisp = null;
		/// <summary>
		/// True after CheckInputDays rejects a value; grdInvDay_Enter reads it and resets it.
		/// </summary>
		bool m_bErrDays = false;
		/// <summary>
		/// Row index of the cell whose editor last lost focus; -1 until box_LostFocusEx first runs.
		/// </summary>
		private int m_EditingRow = -1;
		/// <summary>
		/// Grid that owns that editor, used by grdInvDay_Enter to put the cursor back.
		/// </summary>
		private System.Windows.Forms.DataGrid m_EditingGrid = null;
		/// <summary>
		/// Flipped on each GotFocusEx from a grid column editor.
		/// </summary>
		bool m_GotFocused = false;
		bool m_Tmp = false;
		int m_i = 0;
		#region

		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
        private DataGrid grdSozokDay;
        private DataGrid grdChikaPubDay;
        private DataGrid grdChikaInvDay;
        private DataGrid grdInvDay;
		#endregion

		/// <summary>
		/// Only builds the designer layout; the grids stay unbound until Init is called.
		/// </summary>
		public CUDays()
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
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

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.grdSozokDay = new System.Windows.Forms.DataGrid();
            this.grdChikaPubDay = new System.Windows.Forms.DataGrid();
            this.grdChikaInvDay = new System.Windows.Forms.DataGrid();
            this.grdInvDay = new System.Windows.Forms.DataGrid();
            ((System.ComponentModel.ISupportInitialize)(this.grdSozokDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChikaPubDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChikaInvDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdInvDay)).BeginInit();
            this.SuspendLayout();
            // 
            // grdSozokDay
            // 
            this.grdSozokDay.CaptionVisible = false;
            this.grdSozokDay.DataMember = "";
            this.grdSozokDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.grdSozokDay.Location = new System.Drawing.Point(228, 79);
            this.grdSozokDay.Name = "grdSozokDay";
            this.grdSozokDay.RowHeaderWidth = 5;
            this.grdSozokDay.Size = new System.Drawing.Size(200, 32);
            this.grdSozokDay.TabIndex = 7;
            // 
            // grdChikaPubDay
            // 
            this.grdChikaPubDay.CaptionVisible = false;
            this.grdChikaPubDay.DataMember = "";
            this.grdChikaPubDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.grdChikaPubDay.Location = new System.Drawing.Point(228, 21);
            this.grdChikaPubDay.Name = "grdChikaPubDay";
            this.grdChikaPubDay.RowHeaderWidth = 5;
            this.grdChikaPubDay.Size = new System.Drawing.Size(200, 32);
            this.grdChikaPubDay.TabIndex = 6;
            // 
            // grdChikaInvDay
            // 
            this.grdChikaInvDay.CaptionVisible = false;
            this.grdChikaInvDay.DataMember = "";
            this.grdChikaInvDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.grdChikaInvDay.Location = new System.Drawing.Point(20, 79);
            this.grdChikaInvDay.Name = "grdChikaInvDay";
            this.grdChikaInvDay.RowHeaderWidth = 5;
            this.grdChikaInvDay.Size = new System.Drawing.Size(200, 32);
            this.grdChikaInvDay.TabIndex = 5;
            // 
            // grdInvDay
            // 
            this.grdInvDay.CaptionVisible = false;
            this.grdInvDay.DataMember = "";
            this.grdInvDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.grdInvDay.Location = new System.Drawing.Point(20, 21);
            this.grdInvDay.Name = "grdInvDay";
            this.grdInvDay.RowHeaderWidth = 5;
            this.grdInvDay.Size = new System.Drawing.Size(200, 32);
            this.grdInvDay.TabIndex = 4;
            // 
            // CUDays
            // 
            this.Controls.Add(this.grdSozokDay);
            this.Controls.Add(this.grdChikaPubDay);
            this.Controls.Add(this.grdChikaInvDay);
            this.Controls.Add(this.grdInvDay);
            this.Name = "UDays";
            this.Size = new System.Drawing.Size(448, 135);
            ((System.ComponentModel.ISupportInitialize)(this.grdSozokDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChikaPubDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChikaInvDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdInvDay)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Returns false without loading anything when the city code is 0; otherwise loads all
		/// lists and returns true. m_EditFigure is stored before the check, but disp only after it.
		/// </summary>
		public bool Init(Rsn.CEditFigure EditFigure, Rsn.UIForm.frmSetDisp disp)
		{
			m_EditFigure = EditFigure;
			if (EditFigure.RsnCommon.EditCityCode == 0)
				return false;

			m_frmSetDisp = disp;

			// Each table is named after the column it holds, because GetStyle uses that same name
			// as the style's MappingName, and a grid applies a style only when it matches the
			// bound table's name.
			DataTable EditTable_0 = new DataTable("InvDay");
			DataTable EditTable_1 = new DataTable("ChikaInvDay");
			DataTable EditTable_2 = new DataTable("ChikaPubDay");
			DataTable EditTable_3 = new DataTable("SozokDay");
			string constr =CRsnCommon .GetConStr(m_EditFigure .RsnCommon .EditCityCode );
			OleDbConnection Conn = new OleDbConnection(constr);
			OleDbDataAdapter da = new OleDbDataAdapter("", Conn);
			DataView DispView = null;

			//基準日をロード
			da.SelectCommand.CommandText = "SELECT InvDay FROM S_InvDay" 
				+ " Where InvDay IS NOT NULL AND InvDay <> ''"
				+ " AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode .ToString("00000")
				+ "'";

			// The connection is still closed here, so Fill opens and closes it itself.
			da.Fill(EditTable_0);
			DispView = new DataView(EditTable_0);
			// With adding and deleting turned off, a grid can only edit rows that were loaded, so
			// WriteDays has only updates to send.
			DispView.AllowNew = false;
			DispView.AllowDelete = false;

			grdInvDay.DataSource = DispView;
			Controls.Add(grdInvDay);
			// These positions and sizes replace the ones set in InitializeComponent, laying the
			// grids out in two columns of two.
			grdInvDay.Location = new System.Drawing.Point(0, 0);
			grdInvDay.Size = new System.Drawing.Size(220, 60);
			grdInvDay.TableStyles.Add(GetStyle("InvDay","路線価調査基準日"));

			//地価公示価格調査基準日をロード
			da.SelectCommand.CommandText = "SELECT ChikaPubDay FROM S_InvDay"
				+ " Where ChikaPubDay IS NOT NULL AND ChikaPubDay <> ''"
				+ " AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000")
				+ "'";
			da.Fill(EditTable_2);
			DispView = new DataView(EditTable_2);
			DispView.AllowNew = false;
			DispView.AllowDelete = false;

			grdChikaPubDay.DataSource = DispView;
			Controls.Add(grdChikaPubDay);
			grdChikaPubDay.Location = new System.Drawing.Point(0, 60);
			grdChikaPubDay.Size = new System.Drawing.Size(220, 60);
			grdChikaPubDay.TableStyles.Add(GetStyle("ChikaPubDay","地価公示価格調査基準日"));

			#region 相続税路線価評価時点をテーブル
			try
			{
				// The schema lookup needs an open connection, unlike Fill.
				Conn.Open();
			}
			catch(Exception exp)
			{
                throw exp;
			}
            // Gets the list of tables named S_SozokDay; an empty result means the database has no
            // such table.
            DataTable SchemaTable = Conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, "S_SozokDay" }); ;
			// Closing again lets the later Fill calls open and close the connection on their own,
			// as before.
			Conn.Close();
			// When the table is missing, grdSozokDay never gets a DataSource, and WriteDays relies
			// on that null to skip it.
			if(SchemaTable.Rows.Count != 0)
			{
				//相続税路線価評価時点ロード
				da.SelectCommand.CommandText = "SELECT SozokDay FROM  S_SozokDay"           
					+ " Where SozokDay IS NOT NULL AND CODE <> ''"
					+ " AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000")
					+ "'";
				da.SelectCommand.Parameters.Add(new OleDbParameter());
				da.SelectCommand.Parameters[0].Value ="SozokDay";
				da.Fill(EditTable_3);
				Controls.Add(grdSozokDay);
				grdSozokDay.Location = new System.Drawing.Point(225, 0);
				grdSozokDay.Size = new System.Drawing.Size(220, 60);
				DispView = new DataView(EditTable_3);
				DispView.AllowNew = false;
				DispView.AllowDelete = false;
				grdSozokDay.Visible = true;
				grdSozokDay.DataSource = DispView;
				Controls.Add(grdSozokDay);
				grdSozokDay.TableStyles.Add(GetStyle("SozokDay","相続税路線価評価時点"));
			}
			#endregion		
			
			//地価調査価格調査基準日をロード
			da.SelectCommand.CommandText = "SELECT ChikaInvDay FROM S_InvDay"
				+ " Where ChikaInvDay IS NOT NULL AND ChikaInvDay <> ''"
				+ " AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000")
				+ "'";

			da.Fill(EditTable_1);
			DispView = new DataView(EditTable_1);
			DispView.AllowNew = false;
			DispView.AllowDelete = false;

			grdChikaInvDay.DataSource = DispView;
			Controls.Add(grdChikaInvDay);
			grdChikaInvDay.Location = new System.Drawing.Point(225, 60);
			grdChikaInvDay.Size = new System.Drawing.Size(220, 60);
			grdChikaInvDay.TableStyles.Add(GetStyle("ChikaInvDay","地価調査価格調査基準日"));

			// Every table gets the same ColumnChanging handler, so all four lists are checked by
			// CheckInputDays.
			if (null !=EditTable_0)
			{
				EditTable_0.ColumnChanging += new DataColumnChangeEventHandler(EditTable_ColumnChanging);
				EditTable_0.ColumnChanged += new DataColumnChangeEventHandler(EditTable_ColumnChanged);	
				EditTable_0.RowChanging +=new DataRowChangeEventHandler(EditTable_RowChanging);
			}
			if (null!=EditTable_1)
			{
                EditTable_1.ColumnChanging += new DataColumnChangeEventHandler(EditTable_ColumnChanging);
                EditTable_1.ColumnChanged += new DataColumnChangeEventHandler(EditTable_ColumnChanged);
       
				EditTable_1.RowChanging +=new DataRowChangeEventHandler(EditTable_RowChanging);
			}
			if(null != EditTable_2)
			{
                EditTable_2.ColumnChanging += new DataColumnChangeEventHandler(EditTable_ColumnChanging);
                EditTable_2.ColumnChanged += new DataColumnChangeEventHandler(EditTable_ColumnChanged);
       
				EditTable_1.RowChanging +=new DataRowChangeEventHandler(EditTable_RowChanging);
			}
			if(null != EditTable_3)
			{
                EditTable_3.ColumnChanging += new DataColumnChangeEventHandler(EditTable_ColumnChanging);
                EditTable_3.ColumnChanged += new DataColumnChangeEventHandler(EditTable_ColumnChanged);
       
				EditTable_3.RowChanging +=new DataRowChangeEventHandler(EditTable_RowChanging);
			}
			// Of the grid handlers, only grdInvDay_Enter does work; the CurrentCellChanged,
			// GotFocus and LostFocus handlers have empty bodies.
			grdInvDay.CurrentCellChanged += new EventHandler(grdDay_CurrentCellChanged);
			grdInvDay.GotFocus += new EventHandler(grdDay_LostFocus);
			grdInvDay.Enter +=new EventHandler(grdInvDay_Enter);
			grdInvDay.LostFocus += new EventHandler(grdDay_LostFocus);
			grdChikaInvDay.CurrentCellChanged += new EventHandler(grdDay_CurrentCellChanged);
			grdChikaInvDay.GotFocus += new EventHandler(grdDay_LostFocus);
			grdChikaInvDay.Enter +=new EventHandler(grdInvDay_Enter);
			grdChikaInvDay.LostFocus += new EventHandler(grdDay_LostFocus);
			grdChikaPubDay.CurrentCellChanged += new EventHandler(grdDay_CurrentCellChanged);
			grdChikaPubDay.Enter +=new EventHandler(grdInvDay_Enter);
			grdChikaPubDay.GotFocus += new EventHandler(grdDay_LostFocus);
			grdChikaPubDay.LostFocus += new EventHandler(grdDay_LostFocus);
			grdSozokDay.CurrentCellChanged += new EventHandler(grdDay_CurrentCellChanged);
			grdSozokDay.Enter +=new EventHandler(grdInvDay_Enter);
			grdSozokDay.GotFocus += new EventHandler(grdDay_LostFocus);
			grdSozokDay.LostFocus += new EventHandler(grdDay_LostFocus);
			return true;
		}
		/// <summary>
		/// Does nothing when the city code is 0. Each block points the shared UPDATE command at one
		/// grid's table and lets the adapter send only the changed rows.
		/// </summary>
		public void WriteDays()
		{
			if (m_EditFigure.RsnCommon.EditCityCode == 0)
				return;
			string constr  =CRsnCommon .GetConStr(m_EditFigure .RsnCommon .EditCityCode );

            OleDbConnection Conn = new OleDbConnection(constr);
            OleDbDataAdapter da = new OleDbDataAdapter("", Conn);
            // The adapter has no SELECT text; it needs only this UpdateCommand, whose two
            // parameters are reused for every table.
            da.UpdateCommand = Conn.CreateCommand();

            da.UpdateCommand.Parameters.Add(new OleDbParameter());
			da.UpdateCommand.Parameters[0].OleDbType = System.Data.OleDb.OleDbType.WChar;
			da.UpdateCommand.Parameters[0].Size =50;
			da.UpdateCommand.Parameters.Add(new OleDbParameter());
			da.UpdateCommand.Parameters[0].OleDbType = System.Data.OleDb.OleDbType.WChar;
			da.UpdateCommand.Parameters[0].Size =50;
			DataView DispView = null;
			try
			{
				DispView = (DataView)grdInvDay.DataSource;
				// The first ? takes the edited value and the second takes the value as it was
				// loaded, so the row whose stored date equals the old value receives the new one.
				da.UpdateCommand.CommandText = "UPDATE S_InvDay SET InvDay = ? Where InvDay = ?" ;
				da.UpdateCommand.Parameters[0].SourceColumn = "InvDay";
				da.UpdateCommand.Parameters[1].SourceColumn = "InvDay";
				// Original means the value read by Init, before any edit accepted in the grid.
				da.UpdateCommand.Parameters[1].SourceVersion = System.Data.DataRowVersion.Original;
				da.Update(DispView.Table);
            }
            catch (Exception exp)
            {
                // Each list has its own try block, so a failed update is reported and the next
                // list is still written.
                CRsnCommon.ShowErrMessage(exp);
            }
            try
            {
                DispView = (DataView)grdChikaInvDay.DataSource;
                da.UpdateCommand.CommandText = "UPDATE S_InvDay SET ChikaInvDay = ? Where ChikaInvDay = ?";
                da.UpdateCommand.Parameters[0].SourceColumn = "ChikaInvDay";
                da.UpdateCommand.Parameters[1].SourceColumn = "ChikaInvDay";
                da.UpdateCommand.Parameters[1].SourceVersion = System.Data.DataRowVersion.Original;
                da.Update(DispView.Table);
            }
            catch (Exception exp)
            {
                CRsnCommon.ShowErrMessage(exp);
            }

           try
			{
				DispView = (DataView)grdChikaPubDay.DataSource;
				da.UpdateCommand.CommandText = "UPDATE S_InvDay SET ChikaPubDay=? Where ChikaPubDay = ?" ;
				da.UpdateCommand.Parameters[0].SourceColumn = "ChikaPubDay";
				da.UpdateCommand.Parameters[1].SourceColumn = "ChikaPubDay";
				da.UpdateCommand.Parameters[1].SourceVersion = System.Data.DataRowVersion.Original;
				da.Update(DispView.Table);
				// The S_SozokDay update shares this try block, so an error in the ChikaPubDay
				// update also skips it.
				da.UpdateCommand.CommandText = "UPDATE S_SozokDay SET SozokDay = ? Where SozokDay = ?" ;
				DispView = (DataView)grdSozokDay.DataSource;
				// Null when Init found no S_SozokDay table.
				if (null == DispView)
					return;
				da.UpdateCommand.Parameters[0].SourceColumn = "SozokDay";
				da.UpdateCommand.Parameters[1].SourceColumn = "SozokDay";
				da.UpdateCommand.Parameters[1].SourceVersion = System.Data.DataRowVersion.Original;
				da.Update(DispView.Table);
			}
			catch(Exception exp)
			{
				CRsnCommon.ShowErrMessage(exp);
			}
		}
		
		/// <summary>
		/// <UIFORM>gTableStyleテーブルの値を使用して、DataGridTableStyleを取得する。
		/// </UIFORM>
		/// </summary>
		/// <param name="mapping"></param>
		/// <param name="head"></param>
		/// <returns></returns>
		private DataGridTableStyle GetStyle(string mapping,string head)
		{
			DataGridTableStyle gridTableStyle = new DataGridTableStyle();
			gridTableStyle.MappingName = mapping;
			UIForm.DataGridTextBoxColumnEx gridControl = new UIForm.DataGridTextBoxColumnEx();
			gridControl.LostFocusEx +=new EventHandler(box_LostFocusEx);
			gridControl.GotFocusEx +=new EventHandler(box_GotFocusEx);
			gridTableStyle.GridColumnStyles.Add(gridControl);
			gridTableStyle.GridColumnStyles[0].Width = 184;
			gridTableStyle.GridColumnStyles[0].MappingName = mapping;
			gridTableStyle.GridColumnStyles[0].HeaderText = head;
			gridTableStyle.GridColumnStyles[0].NullText = "";
			gridTableStyle.RowHeaderWidth =0;

			return gridTableStyle;
		}

		/// <summary>
		/// <UIFORM>DataGridTextBoxColumnExのLostFocusExイベント</UIFORM>		
		/// </summary>
		private void box_LostFocusEx(object sender, EventArgs e)
		{
			UIForm.DataGridTextBoxColumnEx boxEx = sender as UIForm.DataGridTextBoxColumnEx;
			m_EditingGrid = boxEx.ParentCtrl as DataGrid;
			if (null == m_EditingGrid)
				return;
			m_EditingRow = m_EditingGrid.CurrentRowIndex;

		}
		/// <summary>
		/// <UIFORM>テーブル内の値が変更したかチェックする</UIFORM>
		/// </summary>		
		private void EditTable_ColumnChanging(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			m_bErrDays = false;
			try
			{
				m_bErrDays = !CheckInputDays(sender,e);
				
				DataTable EditTable = sender as DataTable;
				if (null == EditTable)
					return;
				switch(EditTable.TableName)
				{
				case "InvDay":
					break;
				case "ChikaInvDay":
					break;
				case "ChikaPubDay":
					break;
				case "SozokDay":
					break;
				}
			}
			catch(Exception exp)
			{
				CRsnCommon.ShowErrMessage(exp);
			}
		}
		/// <summary>
		/// <UIFORM>入力チェック</UIFORM>
		/// </summary>		
		private bool CheckInputDays(object sender, DataColumnChangeEventArgs e)
		{
			bool bReturn = false;
			DataTable EditTable = sender as DataTable;
			if (null == EditTable)
				return bReturn;
			bool bHeisei =false;

			bool bSeireki = false;
			bool bChanged=false;
 			Regex HisYearEx = new Regex(" ");						
			Regex HeiseiEx = new Regex("平成(\\d\\d)年(\\d{1,2})月(\\d{1,2})日");
			Regex BefYearEx = new Regex(@"(\d\d\d\d)/(\d{1,2})/(\d{1,2})");
			Regex Ex = null;
			// The row still holds the value from before this edit, because ColumnChanging fires
			// before the new value is stored.
			string OrgValue = e.Row[0] as string;
			// A null proposed value is treated as an empty string, which matches neither pattern.
			string NewValue = (e.ProposedValue as string) ?? "";

			if (HeiseiEx.IsMatch(OrgValue))
				bHeisei =true;
			else if (BefYearEx.IsMatch(OrgValue))
				bSeireki =true;

			if (bHeisei)
				Ex = HeiseiEx;
			else if (bSeireki)
				Ex = BefYearEx;

			Match OrgMatch = (null == Ex) ? null : Ex.Match(OrgValue);
			// Ex is not cleared here, so if the new value matches neither pattern it still holds
			// the pattern chosen for the old value.
			bHeisei = bSeireki = false;
			
			if (HeiseiEx.IsMatch(NewValue))
				bHeisei =true;
			else if (BefYearEx.IsMatch(NewValue))
				bSeireki =true;

			if (bHeisei)
				Ex = HeiseiEx;
			else if (bSeireki)
				Ex = BefYearEx;

			Match NewMatch = (null == Ex) ? null : Ex.Match(NewValue);
			
			int len = NewValue.Length; 
			// Ex is null only when neither the old value nor the new one matched a pattern; the
			// cell is reverted.
			if (null == Ex)
			{
				e.ProposedValue = OrgValue;
				MessageBox.Show("の指定が不正です。","路線価等情報公開システムVer4.00",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return bReturn;
			}
			if (HisYearEx.IsMatch(NewValue))
			{
				ShowMessage("空欄は指定できません。");
				e.ProposedValue = OrgValue;
				return bReturn;
			}
			// A new value that matches neither pattern is reverted and flagged, and the message is
			// built below.
			if (!BefYearEx.IsMatch(NewValue) && !HeiseiEx.IsMatch(NewValue))
			{
				bChanged = true;
				e.ProposedValue = OrgValue;
			}
	

			// Compares years only when both values parsed. Era years become western years by
			// adding 1988; for example 平成14 gives 14 + 1988 = 2002, the same as 2002/1/1, so
			// changing one form to the other leaves the year equal.
			if (!bChanged && null != OrgMatch)
			{
				int OrgYear = 0;
				int NewYear = 0;
				try
				{
					OrgYear = Convert.ToInt32(OrgMatch.Groups[1].Value);
					NewYear = Convert.ToInt32(NewMatch.Groups[1].Value);;
				}
				catch(Exception exp)
				{
					CRsnCommon.ShowErrMessage(exp);
					return bReturn;
				}

				bool IsEqual = false;
				int OrgEffectiveYear = OrgYear;
				int NewEffectiveYear = NewYear;

				if (HeiseiEx.IsMatch(OrgMatch.Groups[0].Value))
				{
					OrgEffectiveYear = OrgYear + 1988;
				}
				if (HeiseiEx.IsMatch(NewMatch.Groups[0].Value))
				{
					NewEffectiveYear = NewYear + 1988;
				}
				if(OrgEffectiveYear == NewEffectiveYear)
					IsEqual = true;
				// Only InvDay may move to another year; in the other three tables a different year
				// is reverted.
				if(!(IsEqual)  && (EditTable.TableName !="InvDay"))
				{
					ShowMessage("調査年は変更できません。");
					e.ProposedValue = OrgValue;
					return bReturn;
				}
			}
			else if (bChanged)
			{
				string strErrMsg = "";
				switch(EditTable.TableName)
				{
				case "InvDay":
					strErrMsg = "路線価調査基準日の指定が不正です。"+System.Environment.NewLine+NewValue
						+System.Environment.NewLine+System.Environment.NewLine+"例）2002/1/1 平成14年1月1日";
					break;
				case "ChikaInvDay":
					strErrMsg = "地価調査価格調査基準日の指定が不正です。"+System.Environment.NewLine+NewValue
						+System.Environment.NewLine+System.Environment.NewLine+"例）2002/1/1 平成14年1月1日";
					break;
				case "ChikaPubDay":
					strErrMsg = "地価公示価格調査基準日の指定が不正です。"+System.Environment.NewLine+NewValue
						+System.Environment.NewLine+System.Environment.NewLine+"例）2002/1/1 平成14年1月1日";
					break;
				case "SozokDay":
					strErrMsg = "相続税路線価評価時点の指定が不正です。"+System.Environment.NewLine+NewValue
						+System.Environment.NewLine+System.Environment.NewLine+"例）2002/1/1 平成14年1月1日";
					break;
				default:
					ShowMessage("テーブル名がおかしい");
					break;
						}

				ShowMessage(strErrMsg);
				return bReturn;
			}
			// Reached when the new value parsed and its year rule passed.
			bReturn = true;
			return bReturn;
		}

		/// <summary>
		/// ビューモードによってメッセージを表示する
		/// </summary>
		/// <param name="sMsg"></param>
		private void ShowMessage(string sMsg)
		{
			if (m_EditFigure.RsnCommon.AppMode == AppMode.View)
				MessageBox.Show(sMsg,"路線価等情報公開システムVer4.00",MessageBoxButtons.OK,MessageBoxIcon.Information);
			else
			{
				Rsn.frmMessageForm disp =new frmMessageForm(m_frmSetDisp,sMsg);
				disp.ShowDialog();
			}
		}
		/// <summary>
		/// <UIFORM>テーブルの行が変わった時、発生するイベント</UIFORM>
		/// </summary>		
		private void EditTable_RowChanging(object sender, System.Data.DataRowChangeEventArgs e)
		{
		}

		private void grdDay_CurrentCellChanged(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// <UIFORM>DataGridのロストフォーカスイベント</UIFORM>
		/// </summary>
		private void grdDay_LostFocus(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// <UIFORM>グリッドボックスゲットフォーカスイベント</UIFORM>
		/// </summary>
		private void box_GotFocusEx(object sender, EventArgs e)
		{
			if (this.m_GotFocused)
			{
				this.m_GotFocused = false;
				return;
			}
			this.m_GotFocused = true;

		}
		/// <summary>
		/// <UIFORM>テーブル内の値が変更した時のイベント</UIFORM>
		/// </summary>		
		private void EditTable_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{
		}
		/// <summary>
		/// <UIFORM>日付処理で入力チェックが不正な時にグリッドにカーソルを戻す処理</UIFORM>
		/// </summary>
		private void grdInvDay_Enter(object sender, EventArgs e)
		{
			if (m_bErrDays)
			{
				this.m_bErrDays = false;
				this.m_EditingGrid.Select();
				this.m_EditingGrid.CurrentCell=new DataGridCell(this.m_EditingRow,0);
				this.m_Tmp = true;		
			}
		}


	}
}
