/*
 * Shows and edits four date settings for the city being edited, each in its own single-column
 * DataGrid, and writes the edits back to the database. Init must run first: it stores the
 * CEditFigure, fills each grid from S_InvDay or, when that table exists, S_SozokDay, filtered by
 * the city code, and attaches validation to each table. Every cell edit passes through
 * EditTable_ColumnChanging, which calls CheckInputDays to accept the new date or put the current
 * value back. WriteDays later sends the changed rows as UPDATE statements keyed on each row's
 * original value and the city code.
 */
using System;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using Rsn.UIForm;

namespace Rsn {
	/// <summary>
	/// CPanelDays の概要の説明です。
	/// </summary>
	public class CPanelDays : Panel {
		/// <summary>
		/// Each grid binds to a one-column DataView; Init sets the final layout of four 220 by 60
		/// cells, which replaces the positions the designer code gives them.
		/// </summary>
		private DataGrid grdSozokDay;
		private DataGrid grdChikaPubDay;
		private DataGrid grdChikaInvDay;
		private DataGrid grdInvDay;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set by Init and read by WriteDays and ShowMessage for the city code, the application
		/// mode and the main form, so Init must be called before either of them.
		/// </summary>
		private CEditFigure m_EditFigure;
		/// <summary>
		/// True after the most recent cell edit failed CheckInputDays; it is reset at the start of
		/// each check.
		/// </summary>
		bool _bErrDays = false;

		public CPanelDays() {
			// この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();
			// Captures the call stack with file information at construction and keeps the frame
			// seven levels up, which is null when the stack is shallower.
			stack=new StackTrace(true);
			frame7=stack.GetFrame(7);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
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
		private void InitializeComponent() {
			this.grdSozokDay = new System.Windows.Forms.DataGrid();
			this.grdChikaPubDay = new System.Windows.Forms.DataGrid();
			this.grdChikaInvDay = new System.Windows.Forms.DataGrid();
			this.grdInvDay = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.grdSozokDay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdChikaPubDay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdChikaInvDay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdInvDay)).BeginInit();
			// 
			// grdSozokDay
			// 
			this.grdSozokDay.CaptionVisible = false;
			this.grdSozokDay.DataMember = "";
			this.grdSozokDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdSozokDay.Location = new System.Drawing.Point(192, 136);
			this.grdSozokDay.Name = "grdSozokDay";
			this.grdSozokDay.RowHeaderWidth = 5;
			this.grdSozokDay.Size = new System.Drawing.Size(200, 32);
			this.grdSozokDay.TabIndex = 3;
			this.grdSozokDay.Visible = false;
			// 
			// grdChikaPubDay
			// 
			this.grdChikaPubDay.CaptionVisible = false;
			this.grdChikaPubDay.DataMember = "";
			this.grdChikaPubDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdChikaPubDay.Location = new System.Drawing.Point(330, 132);
			this.grdChikaPubDay.Name = "grdChikaPubDay";
			this.grdChikaPubDay.RowHeaderWidth = 5;
			this.grdChikaPubDay.Size = new System.Drawing.Size(200, 32);
			this.grdChikaPubDay.TabIndex = 2;
			// 
			// grdChikaInvDay
			// 
			this.grdChikaInvDay.CaptionVisible = false;
			this.grdChikaInvDay.DataMember = "";
			this.grdChikaInvDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdChikaInvDay.Location = new System.Drawing.Point(17, 54);
			this.grdChikaInvDay.Name = "grdChikaInvDay";
			this.grdChikaInvDay.RowHeaderWidth = 5;
			this.grdChikaInvDay.Size = new System.Drawing.Size(200, 32);
			this.grdChikaInvDay.TabIndex = 1;
			// 
			// grdInvDay
			// 
			this.grdInvDay.CaptionVisible = false;
			this.grdInvDay.DataMember = "";
			this.grdInvDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdInvDay.Location = new System.Drawing.Point(148, 54);
			this.grdInvDay.Name = "grdInvDay";
			this.grdInvDay.RowHeaderWidth = 5;
			this.grdInvDay.Size = new System.Drawing.Size(200, 32);
			this.grdInvDay.TabIndex = 0;
			((System.ComponentModel.ISupportInitialize)(this.grdSozokDay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdChikaPubDay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdChikaInvDay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdInvDay)).EndInit();

		}
		#endregion
		/// <summary>
		/// Loads the four date lists for the city of EditFigure and binds them to the grids;
		/// WriteDays depends on this, since it reads m_EditFigure and each grid's DataSource.
		/// </summary>
		public void Init(CEditFigure EditFigure) {

			m_EditFigure = EditFigure;
			DataTable InvDayTable = new DataTable("InvDay");
			DataTable ChikaInvDayTable = new DataTable("ChikaInvDay");
			DataTable ChikaPubDayTable = new DataTable("ChikaPubDay");
			DataTable SozokDayTable = new DataTable("SozokDay");

			OleDbConnection Connection;
			Connection = new OleDbConnection(CRsnCommon.GetConStr(m_EditFigure.RsnCommon.EditCityCode));
			//
			OleDbDataAdapter OleDbDataReader;
			// One adapter serves every query and only its command text changes between fills; Fill
			// opens and closes the connection itself.
			OleDbDataReader = new OleDbDataAdapter("", Connection);

			DataView dv = null;

			// The city code is padded to five digits, so code 123 is matched as '00123'.
			OleDbDataReader.SelectCommand.CommandText = @"SELECT InvDay FROM S_InvDay" +
				@" Where InvDay IS NOT NULL AND InvDay <> ''" +
				@" AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'";
			OleDbDataReader.Fill(InvDayTable);
			dv = new DataView(InvDayTable);
			// New rows and deletes are blocked, so users can only edit existing dates and
			// WriteDays needs only an update command.
			dv.AllowNew = false;
			dv.AllowDelete = false;
			this.grdInvDay.DataSource = dv;
			this.Controls.Add(this.grdInvDay);
			this.grdInvDay.Location = new System.Drawing.Point(0, 0);
			this.grdInvDay.Size = new System.Drawing.Size(220, 60);
			// The style's mapping name equals the DataTable name, which is how the grid applies
			// this header and column layout to the bound table.
			this.grdInvDay.TableStyles.Add(GetStyle("InvDay", "路線価調査基準日"));

			OleDbDataReader.SelectCommand.CommandText = @"SELECT ChikaPubDay FROM S_InvDay" +
				@" Where ChikaPubDay IS NOT NULL AND ChikaPubDay <> ''" +
				@" AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'";
			OleDbDataReader.Fill(ChikaPubDayTable);
			dv = new DataView(ChikaPubDayTable);
			dv.AllowNew = false;
			dv.AllowDelete = false;
			this.grdChikaPubDay.DataSource = dv;
			this.Controls.Add(this.grdChikaPubDay);
			this.grdChikaPubDay.Location = new System.Drawing.Point(0, 60);
			this.grdChikaPubDay.Size = new System.Drawing.Size(220, 60);
			this.grdChikaPubDay.TableStyles.Add(GetStyle("ChikaPubDay", "地価公示価格調査基準日"));

			try {
				// The schema query needs an open connection, unlike Fill, which handles opening
				// and closing itself.
				Connection.Open();
			}
			catch(Exception e) {
				throw e;
			}
			// Looks up S_SozokDay in the schema; no rows means the table is absent from this
			// database.
			DataTable table = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables , new object[] { null , null , "S_SozokDay" });
			Connection.Close();
			// When the table is absent, grdSozokDay stays hidden and gets no DataSource, and
			// WriteDays checks for that before writing it.
			if(table.Rows.Count != 0) {
				OleDbDataReader.SelectCommand.CommandText = @"SELECT SozokDay FROM  S_SozokDay" +
					@" Where SozokDay IS NOT NULL AND CODE <> ''" +
					@" AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'";
				OleDbDataReader.SelectCommand.Parameters.Add(new OleDbParameter());
				OleDbDataReader.SelectCommand.Parameters[0].Value = "SozokDay";
				OleDbDataReader.Fill(SozokDayTable);
				this.Controls.Add(this.grdSozokDay);
				this.grdSozokDay.Location = new System.Drawing.Point(225, 0);
				this.grdSozokDay.Size = new System.Drawing.Size(220, 60);
				dv = new DataView(SozokDayTable);
				dv.AllowNew = false;
				dv.AllowDelete = false;
				this.grdSozokDay.Visible = true;
				this.grdSozokDay.DataSource = dv;
				this.Controls.Add(this.grdSozokDay);
				this.grdSozokDay.TableStyles.Add(GetStyle("SozokDay", "相続税路線価評価時点"));
			}

			OleDbDataReader.SelectCommand.CommandText = @"SELECT ChikaInvDay FROM S_InvDay" +
				@" Where ChikaInvDay IS NOT NULL AND ChikaInvDay <> ''" +
				@" AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'";
			OleDbDataReader.Fill(ChikaInvDayTable);
			dv = new DataView(ChikaInvDayTable);
			dv.AllowNew = false;
			dv.AllowDelete = false;
			this.grdChikaInvDay.DataSource = dv;
			this.Controls.Add(this.grdChikaInvDay);
			this.grdChikaInvDay.Location = new System.Drawing.Point(225, 60);
			this.grdChikaInvDay.Size = new System.Drawing.Size(220, 60);
			this.grdChikaInvDay.TableStyles.Add(GetStyle("ChikaInvDay", "地価調査価格調査基準日"));

			if(InvDayTable != null) {
				// ColumnChanging validates each edit through CheckInputDays before the value is
				// stored in the row.
				InvDayTable.ColumnChanging += new DataColumnChangeEventHandler(this.EditTable_ColumnChanging);
				InvDayTable.ColumnChanged += new DataColumnChangeEventHandler(this.EditTable_ColumnChanged);
				InvDayTable.RowChanging += new DataRowChangeEventHandler(this.EditTable_RowChanging);
			}
			if(ChikaInvDayTable != null) {
				ChikaInvDayTable.ColumnChanging += new DataColumnChangeEventHandler(this.EditTable_ColumnChanging);
				ChikaInvDayTable.ColumnChanged += new DataColumnChangeEventHandler(this.EditTable_ColumnChanged);
				ChikaInvDayTable.RowChanging += new DataRowChangeEventHandler(this.EditTable_RowChanging);
			}
			if(ChikaPubDayTable != null) {
				ChikaPubDayTable.ColumnChanging += new DataColumnChangeEventHandler(this.EditTable_ColumnChanging);
				ChikaPubDayTable.ColumnChanged += new DataColumnChangeEventHandler(this.EditTable_ColumnChanged);
				ChikaInvDayTable.RowChanging += new DataRowChangeEventHandler(this.EditTable_RowChanging);
			}
			if(SozokDayTable != null) {
				SozokDayTable.ColumnChanging += new DataColumnChangeEventHandler(this.EditTable_ColumnChanging);
				SozokDayTable.ColumnChanged += new DataColumnChangeEventHandler(this.EditTable_ColumnChanged);
				SozokDayTable.RowChanging += new DataRowChangeEventHandler(this.EditTable_RowChanging);
			}

			this.grdInvDay.CurrentCellChanged += new System.EventHandler(this.grdDay_CurrentCellChanged);
			this.grdInvDay.GotFocus += new System.EventHandler(this.grdDay_LostFocus);
			this.grdInvDay.LostFocus += new System.EventHandler(this.grdDay_LostFocus);
			this.grdChikaInvDay.CurrentCellChanged += new System.EventHandler(this.grdDay_CurrentCellChanged);
			this.grdChikaInvDay.GotFocus += new System.EventHandler(this.grdDay_LostFocus);
			this.grdChikaInvDay.LostFocus += new System.EventHandler(this.grdDay_LostFocus);
			this.grdChikaPubDay.CurrentCellChanged += new System.EventHandler(this.grdDay_CurrentCellChanged);
			this.grdChikaPubDay.GotFocus += new System.EventHandler(this.grdDay_LostFocus);
			this.grdChikaPubDay.LostFocus += new System.EventHandler(this.grdDay_LostFocus);
			this.grdSozokDay.CurrentCellChanged += new System.EventHandler(this.grdDay_CurrentCellChanged);
			this.grdSozokDay.GotFocus += new System.EventHandler(this.grdDay_LostFocus);
			this.grdSozokDay.LostFocus += new System.EventHandler(this.grdDay_LostFocus);

		}

		/// <summary>
		/// Saves the edited dates from each grid back to the database, one table at a time.
		/// </summary>
		public void WriteDays() {
			OleDbConnection Connection;
			Connection = new OleDbConnection(CRsnCommon.GetConStr(m_EditFigure.RsnCommon.EditCityCode));

			OleDbDataAdapter OleDbDataReader;
			OleDbDataReader = new OleDbDataAdapter("", Connection);

			OleDbDataReader.UpdateCommand = Connection.CreateCommand();

			// Placeholders are positional: the first gets the edited value, the second the row's
			// original value and the third the fixed city code.
			OleDbDataReader.UpdateCommand.Parameters.Add(new OleDbParameter());
			OleDbDataReader.UpdateCommand.Parameters[0].OleDbType					= OleDbType.WChar;
			OleDbDataReader.UpdateCommand.Parameters[0].Size							= 50;
			OleDbDataReader.UpdateCommand.Parameters.Add(new OleDbParameter());
			OleDbDataReader.UpdateCommand.Parameters[0].OleDbType					= OleDbType.WChar;
			OleDbDataReader.UpdateCommand.Parameters[0].Size							= 50;
			OleDbDataReader.UpdateCommand.Parameters.AddWithValue("CODE", m_EditFigure.RsnCommon.EditCityCode.ToString("00000"));
			DataView dv = null;
			try {
				dv = (DataView)this.grdInvDay.DataSource;
				OleDbDataReader.UpdateCommand.CommandText = @"UPDATE S_InvDay SET InvDay = ? Where InvDay = ?"
					+ " AND CODE = ?";
				OleDbDataReader.UpdateCommand.Parameters[0].SourceColumn = "InvDay";
				OleDbDataReader.UpdateCommand.Parameters[1].SourceColumn = "InvDay";
				// Matching on the original version lets the WHERE clause find the row as it was
				// loaded; editing 2002/1/1 to 2002/4/1 runs SET InvDay = '2002/4/1' WHERE InvDay =
				// '2002/1/1' AND CODE = '00123'.
				OleDbDataReader.UpdateCommand.Parameters[1].SourceVersion = DataRowVersion.Original;
				// Each update sits in its own try so a failure on one table still lets the next be
				// written; failures are shown to the user.
				OleDbDataReader.Update(dv.Table);
			}
			catch(Exception ex) {
				CRsnCommon.ShowErrMessage(ex);
			}
			try {
				dv = (DataView)this.grdChikaInvDay.DataSource;
				OleDbDataReader.UpdateCommand.CommandText = @"UPDATE S_InvDay SET ChikaInvDay = ? Where ChikaInvDay = ?"
					+ " AND CODE = ?";
				OleDbDataReader.UpdateCommand.Parameters[0].SourceColumn = "ChikaInvDay";
				OleDbDataReader.UpdateCommand.Parameters[1].SourceColumn = "ChikaInvDay";
				OleDbDataReader.UpdateCommand.Parameters[1].SourceVersion = DataRowVersion.Original;
				OleDbDataReader.Update(dv.Table);
			}
			catch(Exception ex) {
				CRsnCommon.ShowErrMessage(ex);
			}
			// ChikaPubDay and SozokDay share this try, so an error while writing ChikaPubDay also
			// skips SozokDay.
			try {
				dv = (DataView)this.grdChikaPubDay.DataSource;
				OleDbDataReader.UpdateCommand.CommandText = @"UPDATE S_InvDay SET ChikaPubDay=? Where ChikaPubDay = ?"
					+ " AND CODE = ?";
				OleDbDataReader.UpdateCommand.Parameters[0].SourceColumn = "ChikaPubDay";
				OleDbDataReader.UpdateCommand.Parameters[1].SourceColumn = "ChikaPubDay";
				OleDbDataReader.UpdateCommand.Parameters[1].SourceVersion = DataRowVersion.Original;
				OleDbDataReader.Update(dv.Table);
				//
				OleDbDataReader.UpdateCommand.CommandText = @"UPDATE S_SozokDay SET SozokDay = ? Where SozokDay = ?"
					+ " AND CODE = ?";
				dv = (DataView)this.grdSozokDay.DataSource;
				// A null source means Init did not find S_SozokDay, so there is nothing more to
				// write.
				if(dv == null)return;
				OleDbDataReader.UpdateCommand.Parameters[0].SourceColumn = "SozokDay";
				OleDbDataReader.UpdateCommand.Parameters[1].SourceColumn = "SozokDay";
				OleDbDataReader.UpdateCommand.Parameters[1].SourceVersion = DataRowVersion.Original;
				OleDbDataReader.Update(dv.Table);
			}
			catch(Exception ex) {
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// Builds a one-column table style in which mapping is both the table name and the column
		/// name and head is the header text; null cells show as empty and the row header is hidden.
		/// </summary>
		private DataGridTableStyle GetStyle(string mapping , string head) {
			DataGridTableStyle style = new DataGridTableStyle();
			style.MappingName = mapping;
			DataGridTextBoxColumnEx col = new DataGridTextBoxColumnEx();
			// The edit box's focus events are hooked here, so all grids report to the same
			// handlers.
			col.LostFocusEx += new System.EventHandler(this.box_LostFocusEx);
			col.GotFocusEx += new System.EventHandler(this.box_GotFocusEx);
			style.GridColumnStyles.Add(col);
			style.GridColumnStyles[0].Width= 184;
			style.GridColumnStyles[0].MappingName = mapping;
			style.GridColumnStyles[0].HeaderText = head;
			style.GridColumnStyles[0].NullText = "";
			style.RowHeaderWidth=0;
			return style;
		}
		/// <summary>
		/// Grid and current row recorded by box_LostFocusEx when a cell's edit box loses focus.
		/// </summary>
		int m_EditingRow;
		DataGrid m_EditingGrid;
		private void box_LostFocusEx(object sender, System.EventArgs e) {
			DataGridTextBoxColumnEx col = (sender as DataGridTextBoxColumnEx);

			// ParentCtrl gives the control that owns the column; if it is not a DataGrid, the row
			// index recorded earlier is kept.
			m_EditingGrid = col.ParentCtrl as DataGrid;
			if(null == m_EditingGrid) return;
			m_EditingRow = m_EditingGrid.CurrentRowIndex;
		}
		/// <summary>
		/// Flipped on every GotFocusEx, so it alternates between true and false.
		/// </summary>
		bool m_GotFocused = false;

		/// <summary>
		/// Runs before each cell value is stored; when CheckInputDays rejects the edit, it puts the
		/// current value back into ProposedValue itself.
		/// </summary>
		private void EditTable_ColumnChanging(object sender, DataColumnChangeEventArgs e) {
			_bErrDays = false;
			try {
				_bErrDays = !CheckInputDays(sender, e);
				DataTable dt = sender as DataTable;
				if(null == dt) return;
			}
			catch(Exception ex) {
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// Returns true only when the proposed value is a date in either accepted form with the
		/// same year as the current value, and only InvDay may change its year. On most rejections
		/// it shows a message and resets ProposedValue to the current value.
		/// </summary>
		private bool CheckInputDays(object sender, DataColumnChangeEventArgs e) {

			bool _Result = false;
			DataTable dt = sender as DataTable;
			if(null == dt) return false;

			bool bIsEraFormat = false;
			bool bIsAdFormat = false;
			bool bErrDay = false;
			// Matches a half-width space; any such space in the new value rejects it.
			Regex irregularSpaces = new Regex(@"[ ]");
			// Era form, for example 平成14年1月1日, with a two-digit year captured; the patterns are
			// not anchored, so a date anywhere in the text matches.
			Regex DayEraFormat	= new Regex(@"平成(\d\d)年(\d{1,2})月(\d{1,2})日");
			// Western form, for example 2002/1/1, with a four-digit year captured.
			Regex DayAdFormat		= new Regex(@"(\d\d\d\d)/(\d{1,2})/(\d{1,2})");
			Regex DayFormat			= null;

			// The current value is read from column 0, which each grid's table holds as its only
			// column; a non-date current value leaves DayFormat null and the edit keeps the
			// current value.
			string OldValue= e.Row[0] as string;
			string NewValue		= (string)e.ProposedValue;


			//存在日付の抽出
			if(DayEraFormat.IsMatch(OldValue)) {
				bIsEraFormat = true;
			}
			else if(DayAdFormat.IsMatch(OldValue)) {
				bIsAdFormat = true;
			}

			if(bIsEraFormat) {
				DayFormat = DayEraFormat;
			}
			else if(bIsAdFormat) {
				DayFormat = DayAdFormat;
			}

			if(null == DayFormat) {
				e.ProposedValue = OldValue;
				return _Result;
			}
			// Group 1 of this match supplies the current year for the comparison below.
			Match mcOldValue = DayFormat.Match(OldValue);

			//入力値の判定
			bIsEraFormat = bIsAdFormat = false;
			// The new value's format is chosen the same way; if it matches neither, DayFormat
			// keeps the current value's format and this match fails, but the check below rejects
			// that case before its groups are read.
			if(DayEraFormat.IsMatch(NewValue)) {
				bIsEraFormat = true;
			}
			else if(DayAdFormat.IsMatch(NewValue)) {
				bIsAdFormat = true;
			}
			if(bIsEraFormat) {
				DayFormat = DayEraFormat;
			}
			else if(DayAdFormat.IsMatch(NewValue)) {
				DayFormat = DayAdFormat;
			}
			Match mcNewValue = DayFormat.Match(NewValue);
			int newValueLength = NewValue.Length;

			//入力値に空文字が含まれていたらエラー
			if(irregularSpaces.IsMatch(NewValue)) {
				ShowMessage("空欄は指定できません。");
				e.ProposedValue = OldValue;
				return _Result;
			}

			// Neither form matches, so the current value is put back and the table-specific
			// message in the else branch is shown.
			if(!DayAdFormat.IsMatch(NewValue)&&!DayEraFormat.IsMatch(NewValue)) {
				bErrDay = true;
				e.ProposedValue = OldValue;
			}
			if(!bErrDay) {
				int iOldValue = 0;
				int iNewValue = 0;
				try {
					// Group 1 is the year as captured: two digits in the era form, four in the
					// Western form.
					iOldValue = Convert.ToInt32(mcOldValue.Groups[1].Value);
					iNewValue = Convert.ToInt32(mcNewValue.Groups[1].Value);
				}
				catch(Exception ex) {
					CRsnCommon.ShowErrMessage(ex);
					return _Result;
				}

				bool bErrYear = false;
				int iOldYear = iOldValue;
				int iNewYear = iNewValue;
				if(DayEraFormat.IsMatch(mcOldValue.Groups[0].Value)) {
					// Era years are shifted to Western years, so 平成14 gives 14 + 1988 = 2002, and
					// 平成14年1月1日 and 2002/4/1 count as the same year.
					iOldYear = iOldValue + 1988;
				}
				if(DayEraFormat.IsMatch(mcNewValue.Groups[0].Value)) {
					iNewYear = iNewValue + 1988;
				}
				if(iOldYear == iNewYear) bErrYear = false;
				else bErrYear = true;
				// Only InvDay may change its year; 2002/1/1 to 2003/1/1 is kept there but reverted
				// in the other three tables.
				if(bErrYear && dt.TableName != "InvDay") {
					ShowMessage("調査年は変更できません。");
					e.ProposedValue = OldValue;
					return _Result;
				}
			}
			else {
				// The table name picks the message, and each message shows the rejected text with
				// sample dates in both forms.
				switch(dt.TableName) {
					case "InvDay":
						ShowMessage("路線価調査基準日の指定が不正です。" + NewValue + " 例）　　　　2002/1/1 平成14年1月1日");
						break;
					case "ChikaInvDay":
						ShowMessage("地価調査価格調査基準日の指定が不正です。" + NewValue + " 例）　　　　2002/1/1 平成14年1月1日");
						break;
					case "ChikaPubDay":
						ShowMessage("地価公示価格調査基準日の指定が不正です。" + NewValue + " 例）　　　　2002/1/1 平成14年1月1日");
						break;
					case "SozokDay":
						ShowMessage("相続税路線価評価時点の指定が不正です。" + NewValue + " 例）　　　　2002/1/1 平成14年1月1日");
						break;
				}
				return _Result;
			}

			_Result = true;

			return _Result;
		}
		/// <summary>
		/// AppMode 0 uses a standard message box; any other mode shows frmMessageForm modally,
		/// owned by the main form.
		/// </summary>
		private void ShowMessage(string sMsg) {
			if(0 == m_EditFigure.RsnCommon.AppMode) {
				System.Windows.Forms.MessageBox.Show(sMsg , "路線価等情報公開システムVer4.00" , MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
			}
			else {
				frmMessageForm msgForm = new frmMessageForm(m_EditFigure.RsnCommon.MainForm , sMsg);
				msgForm.ShowDialog();
			}
		}
		private void EditTable_RowChanging(object sender, DataRowChangeEventArgs e) {
		}

		int m_i;
		System.Diagnostics.StackTrace stack;
		System.Diagnostics.StackFrame frame7;
		private void grdDay_CurrentCellChanged(object sender, System.EventArgs e) {
		}
		private void grdDay_LostFocus(object sender, System.EventArgs e) {
			return;
		}
		private void box_GotFocusEx(object sender, System.EventArgs e) {
			if(m_GotFocused) {
				m_GotFocused = false;
			}
			else {
				m_GotFocused = true;
			}
		}
		private void EditTable_ColumnChanged(object sender, DataColumnChangeEventArgs e) {
		}
	}
}
