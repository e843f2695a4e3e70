/*
 * Shows and edits four survey reference dates for the city being edited, and holds one record read
 * from the old standard-lot table. CPanelDays.Init loads each date column from S_InvDay, and
 * S_SozokDay when it exists, into a single-column DataTable. Each table is bound through a
 * read-only-shape DataView to its own grid, and its column events are hooked so CheckInputDays can
 * vet every typed value. WriteDays later pushes modified rows back, so Init must run first to set
 * m_EditFigure and the grids' DataSource. CHjnDataCombin.GetData fills its string fields from
 * M_HYOJN_OLD and R_SYUUSEIRITU for one key.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Rsn
{
	/// <summary>
	/// 調査基準日を表示・編集するパネル
	/// </summary>
	public class CPanelDays : System.Windows.Forms.Panel
	{
		#region 内部データ
		/// <summary>
		/// Set by Init; the connection string, city code, application mode and owner form used
		/// throughout the panel all come from its RsnCommon.
		/// </summary>
		private CEditFigure m_EditFigure;

		// danger フォーカス移動中の値入力対策

		private bool m_bErrDays;
		/// <summary>
		/// Filled by box_LostFocusEx with the grid and current row index whose text box last lost
		/// focus.
		/// </summary>
		private int m_EditingRow;
		private System.Windows.Forms.DataGrid m_EditingGrid;
		/// <summary>
		/// Flipped on every GotFocusEx from a column text box, so it alternates true, false, true
		/// across successive calls.
		/// </summary>
		private bool m_GotFocused;
		private int m_i;
		/// <summary>
		/// Captured with file information when the panel is constructed; frame7 keeps the frame
		/// seven levels up that call stack.
		/// </summary>
		private System.Diagnostics.StackTrace   stack;
		private System.Diagnostics.StackFrame   frame7;

		#endregion

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Each of the four grids shows one single-column table whose name matches both its column
		/// name and its table style MappingName.
		/// </summary>
		private System.Windows.Forms.DataGrid grdSozokDay;
		private System.Windows.Forms.DataGrid grdChikaPubDay;
		private System.Windows.Forms.DataGrid grdChikaInvDay;
		private System.Windows.Forms.DataGrid grdInvDay;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public CPanelDays()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();

			// stack 情報の初期化
			stack =   new System.Diagnostics.StackTrace(true);
			// StackTrace.GetFrame returns null when the captured stack holds fewer than eight
			// frames.
			frame7 = stack.GetFrame(7);
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a Dispose(true) call releases designer components; the base class is disposed
			// in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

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

		#region データバインド
		/// <summary>
		/// 初期設定を行う
		/// </summary>
		/// <param name="EditFigure">編集図郭</param>
		public void Init(CEditFigure EditFigure)
		{
			// Everything below depends on the edit figure's city code, so it is stored before any
			// query is built.
			m_EditFigure = EditFigure;
			DataTable dtblInvDay = new DataTable("InvDay");				// 路線価調査基準日
			DataTable dtblChikaInvDay = new DataTable("ChikaInvDay");	// 地価調査価格調査基準日
			DataTable dtblChikaPubDay = new DataTable("ChikaPubDay");	// 地価公示価格調査基準日
			DataTable dtblSozokDay = new DataTable("SozokDay");			// 相続税基準日
			// No explicit Open is needed for the Fill calls: a DataAdapter opens a closed
			// connection for the fill and closes it again.
			OleDbConnection	con = new OleDbConnection(CRsnCommon.GetConStr (m_EditFigure.RsnCommon.EditCityCode));	// 資産税連動DBへの接続
			// One adapter is reused for every query; only the SelectCommand text is swapped
			// between fills.
			OleDbDataAdapter dadp = new OleDbDataAdapter("", con);		
			DataView dview = null;
			OleDbCommand cmd = dadp.SelectCommand;
			//　路線基準日
			cmd.CommandText = "SELECT InvDay FROM S_InvDay"
							 +" Where InvDay IS NOT NULL AND InvDay <> ''";
			// The city code is padded to five digits, e.g. 1234 becomes '01234', to match the
			// stored CODE text.
			cmd.CommandText += " AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'";
			dadp.Fill (dtblInvDay);
			dview = new DataView (dtblInvDay);
			// With AllowNew and AllowDelete off, the grid can change existing rows only, so
			// WriteDays only ever meets modified rows.
			dview.AllowNew = false;
			dview.AllowDelete = false;
			grdInvDay.DataSource = dview;		// 路線価評価年データ
			this.Controls.Add (grdInvDay);
			// The four grids are laid out as a two-by-two block of 220 by 60 cells: left column at
			// x 0, right column at x 225.
			grdInvDay.Location = new System.Drawing.Point (0, 0);	
			grdInvDay.Size = new System.Drawing.Size (220, 60);
			grdInvDay.TableStyles.Add (GetStyle ("InvDay","路線価調査基準日"	));

			cmd = dadp.SelectCommand;
			//　地価公示基準日
			cmd.CommandText = "SELECT ChikaPubDay FROM S_InvDay"
							 +" Where ChikaPubDay IS NOT NULL AND ChikaPubDay <> ''" ;
			cmd.CommandText += " AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'";
			dadp.Fill (dtblChikaPubDay);
			dview = new DataView (dtblChikaPubDay);
			dview.AllowNew = false;
			dview.AllowDelete = false;
			grdChikaPubDay.DataSource = dview;	
			this.Controls.Add (grdChikaPubDay);
			grdChikaPubDay.Location = new System.Drawing.Point (0, 60);	
			grdChikaPubDay.Size = new System.Drawing.Size (220, 60);
			grdChikaPubDay.TableStyles.Add (GetStyle ("ChikaPubDay","地価公示価格調査基準日"	));

			try
			{
				// GetOleDbSchemaTable needs an open connection, unlike Fill.
				con.Open();
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			// The restriction array filters on table name only, so the result has a row exactly
			// when a table named S_SozokDay exists.
			DataTable dtbl = con.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,new object[] {null, null, "S_SozokDay", null});
			con.Close();

			//　相続税路線価評価時点
			if ( dtbl.Rows.Count != 0)
			{
				cmd = dadp.SelectCommand;
				cmd.CommandText = "SELECT SozokDay FROM  S_SozokDay"
								 +" Where SozokDay IS NOT NULL AND CODE <> ''" ;
				cmd.CommandText +=" AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'";
				dadp.SelectCommand.Parameters.Add (new OleDbParameter ());
				dadp.SelectCommand.Parameters[0].Value = "SozokDay"; 
				dadp.Fill (dtblSozokDay);
				this.Controls.Add (grdSozokDay);
				grdSozokDay.Location = new System.Drawing.Point (225, 0);	
				grdSozokDay.Size = new System.Drawing.Size (220, 60);
				dview = new DataView (dtblSozokDay);
				dview.AllowNew = false;
				dview.AllowDelete = false;
				grdSozokDay.Visible = true;
				grdSozokDay.DataSource = dview;		
				this.Controls.Add (grdSozokDay);
				grdSozokDay.TableStyles.Add (GetStyle ("SozokDay","相続税路線価評価時点"	));
			}

			cmd = dadp.SelectCommand;
			//　地価調査価格基準日
			cmd.CommandText = "SELECT ChikaInvDay FROM S_InvDay"
							 +" Where ChikaInvDay IS NOT NULL AND ChikaInvDay <> ''";
			cmd.CommandText += " AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'";
			dadp.Fill (dtblChikaInvDay);
			dview = new DataView (dtblChikaInvDay);
			dview.AllowNew = false;
			dview.AllowDelete = false;
			grdChikaInvDay.DataSource = dview;		
			this.Controls.Add (grdChikaInvDay);
			grdChikaInvDay.Location = new System.Drawing.Point (225, 60);	
			grdChikaInvDay.Size = new System.Drawing.Size (220, 60);
			grdChikaInvDay.TableStyles.Add (GetStyle ("ChikaInvDay","地価調査価格調査基準日"	));

			// Each handler set is attached after filling, so loading rows does not trigger the
			// input checks.
			if( dtblInvDay != null )
			{
				dtblInvDay.ColumnChanging +=new DataColumnChangeEventHandler(EditTable_ColumnChanging);
				dtblInvDay.ColumnChanged  +=new DataColumnChangeEventHandler(EditTable_ColumnChanged);
				dtblInvDay.RowChanging +=new DataRowChangeEventHandler(EditTable_RowChanging);
			}
			if( dtblChikaInvDay != null )
			{
				dtblChikaInvDay.ColumnChanging +=new DataColumnChangeEventHandler(EditTable_ColumnChanging);
				dtblChikaInvDay.ColumnChanged  +=new DataColumnChangeEventHandler(EditTable_ColumnChanged);
				dtblChikaInvDay.RowChanging +=new DataRowChangeEventHandler(EditTable_RowChanging);
			}
			if( dtblChikaPubDay != null )
			{
				dtblChikaPubDay.ColumnChanging +=new DataColumnChangeEventHandler(EditTable_ColumnChanging);
				dtblChikaPubDay.ColumnChanged  +=new DataColumnChangeEventHandler(EditTable_ColumnChanged);
				dtblChikaInvDay.RowChanging +=new DataRowChangeEventHandler(EditTable_RowChanging);
			}
			if( dtblSozokDay != null )
			{
				dtblSozokDay.ColumnChanging +=new DataColumnChangeEventHandler(EditTable_ColumnChanging);
				dtblSozokDay.ColumnChanged  +=new DataColumnChangeEventHandler(EditTable_ColumnChanged);
				dtblSozokDay.RowChanging +=new DataRowChangeEventHandler(EditTable_RowChanging);
			}

			// The cell-change and focus events of all four grids are routed to
			// grdDay_CurrentCellChanged and grdDay_LostFocus.
			grdInvDay.CurrentCellChanged +=new EventHandler(grdDay_CurrentCellChanged);
			grdInvDay.GotFocus +=new EventHandler(grdDay_LostFocus);
			grdInvDay.LostFocus +=new EventHandler(grdDay_LostFocus);
			grdChikaInvDay.CurrentCellChanged +=new EventHandler(grdDay_CurrentCellChanged);
			grdChikaInvDay.GotFocus +=new EventHandler(grdDay_LostFocus);
			grdChikaInvDay.LostFocus +=new EventHandler(grdDay_LostFocus);
			grdChikaPubDay.CurrentCellChanged +=new EventHandler(grdDay_CurrentCellChanged);
			grdChikaPubDay.GotFocus +=new EventHandler(grdDay_LostFocus);
			grdChikaPubDay.LostFocus +=new EventHandler(grdDay_LostFocus);
			grdSozokDay.CurrentCellChanged +=new EventHandler(grdDay_CurrentCellChanged);
			grdSozokDay.GotFocus +=new EventHandler(grdDay_LostFocus);
			grdSozokDay.LostFocus +=new EventHandler(grdDay_LostFocus);
		}
		#endregion

		#region  書き戻し
		/// <summary>
		/// 調査基準日を書き戻す
		/// </summary>
		public void WriteDays()
		{
			// A fresh connection is used, and Update opens and closes it around each batch like
			// Fill does.
			OleDbConnection	con = new OleDbConnection(CRsnCommon.GetConStr (m_EditFigure.RsnCommon.EditCityCode));	// 資産税連動DBへの接続
			OleDbDataAdapter dadp = new OleDbDataAdapter("", con);		
			dadp.UpdateCommand = con.CreateCommand();
			// Each UPDATE uses two positional ? markers: the first is bound to the row's current
			// value, the second to its original value, so the WHERE clause finds the row by what
			// was loaded.
			dadp.UpdateCommand.Parameters.Add (new OleDbParameter ());
			dadp.UpdateCommand.Parameters[0].OleDbType = System.Data.OleDb.OleDbType.WChar;
			dadp.UpdateCommand.Parameters[0].Size = 50;
			dadp.UpdateCommand.Parameters.Add (new OleDbParameter ());
			dadp.UpdateCommand.Parameters[0].OleDbType = System.Data.OleDb.OleDbType.WChar;
			dadp.UpdateCommand.Parameters[0].Size = 50;
			DataView Dv = null;
			try
			{
				// The table is recovered from the grid's DataView because Init kept no other
				// reference to it.
				Dv = (DataView)grdInvDay.DataSource;
				dadp.UpdateCommand.CommandText = "UPDATE S_InvDay SET InvDay = ? Where InvDay = ?";
				dadp.UpdateCommand.Parameters[0].SourceColumn = "InvDay" ;
				dadp.UpdateCommand.Parameters[1].SourceColumn = "InvDay" ;
				dadp.UpdateCommand.Parameters[1].SourceVersion =DataRowVersion.Original;
				// DataAdapter.Update sends only rows whose RowState is Modified here; unchanged
				// rows are skipped.
				dadp.Update (Dv.Table);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage (ex);
			}

			try
			{
				Dv = (DataView)grdChikaInvDay.DataSource;
				dadp.UpdateCommand.CommandText = "UPDATE S_InvDay SET ChikaInvDay = ? Where ChikaInvDay = ?";
				dadp.UpdateCommand.Parameters[0].SourceColumn = "ChikaInvDay" ;
				dadp.UpdateCommand.Parameters[1].SourceColumn = "ChikaInvDay" ;
				dadp.UpdateCommand.Parameters[1].SourceVersion =DataRowVersion.Original;
				dadp.Update (Dv.Table);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage (ex);
			}

			try
			{
				Dv = (DataView)grdChikaPubDay.DataSource;
				dadp.UpdateCommand.CommandText = "UPDATE S_InvDay SET ChikaPubDay=? Where ChikaPubDay = ?";
				dadp.UpdateCommand.Parameters[0].SourceColumn = "ChikaPubDay" ;
				dadp.UpdateCommand.Parameters[1].SourceColumn = "ChikaPubDay" ;
				dadp.UpdateCommand.Parameters[1].SourceVersion =DataRowVersion.Original;
				dadp.Update (Dv.Table);
				// The ChikaPubDay and SozokDay writes share one try, so an error in the first
				// skips the second.
				dadp.UpdateCommand.CommandText = "UPDATE S_SozokDay SET SozokDay = ? Where SozokDay = ?";
				Dv = (DataView)grdSozokDay.DataSource;
				// A null DataSource means Init found no S_SozokDay table, so there is nothing
				// further to write.
				if(Dv==null) return;
				dadp.UpdateCommand.Parameters[0].SourceColumn = "SozokDay" ;
				dadp.UpdateCommand.Parameters[1].SourceColumn = "SozokDay" ;
				dadp.UpdateCommand.Parameters[1].SourceVersion =DataRowVersion.Original;
				dadp.Update (Dv.Table);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage (ex);
			}
		}
		#endregion

		#region	データグリッドスタイル定義
		/// <summary>
		/// Builds a one-column style for table mapping with header head. The MappingName must equal
		/// the DataTable name or the grid ignores the style.
		/// </summary>
		private DataGridTableStyle GetStyle (string mapping, string head)
		{
			DataGridTableStyle dgstyle = new DataGridTableStyle ();
			dgstyle.MappingName = mapping;
			Rsn.UIForm.DataGridTextBoxColumnEx TextBox = new Rsn.UIForm.DataGridTextBoxColumnEx ();
			// DataGridTextBoxColumnEx raises these extra focus events, which feed m_EditingGrid,
			// m_EditingRow and m_GotFocused.
			TextBox.LostFocusEx +=new EventHandler(box_LostFocusEx);
			TextBox.GotFocusEx +=new EventHandler(box_GotFocusEx);
			dgstyle.GridColumnStyles.Add (TextBox);
			dgstyle.GridColumnStyles[0].Width = 184;
			dgstyle.GridColumnStyles[0].MappingName = mapping;
			dgstyle.GridColumnStyles[0].HeaderText=head;
			// NullText is empty so DBNull cells appear blank instead of the default null text.
			dgstyle.GridColumnStyles[0].NullText = "";
			dgstyle.RowHeaderWidth = 0;

			return dgstyle;
		}

		/// <summary>
		/// 他のセルにフォーカスを渡したときのイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void box_LostFocusEx (object sender, EventArgs e)
		{
			// ParentCtrl of the column text box gives the grid being edited; a non-DataGrid parent
			// leaves the stored row untouched.
			Rsn.UIForm.DataGridTextBoxColumnEx OrrecBox = sender as Rsn.UIForm.DataGridTextBoxColumnEx;
			m_EditingGrid = OrrecBox.ParentCtrl as DataGrid;
			if ( null == m_EditingGrid) return;
			m_EditingRow = m_EditingGrid.CurrentRowIndex;
		}
		#endregion

		#region 入力データチェック
		/// <summary>
		/// Runs before a cell value is committed. m_bErrDays ends true only when CheckInputDays
		/// rejects the value; an exception is shown and the value goes through unchanged.
		/// </summary>
		private void EditTable_ColumnChanging(object sender, DataColumnChangeEventArgs e)
		{
			m_bErrDays = false;

			try
			{
				// CheckInputDays may rewrite e.ProposedValue back to the stored text, which is how
				// a rejected entry is undone.
				m_bErrDays = !CheckInputDays(sender, e);		// 入力年月日のエラーチェック
				DataTable Dtbl = sender as DataTable;
				if(Dtbl == null) return;
				switch(Dtbl.TableName)
				{
					case "InvDay":					// 路線価調査基準日
					case "ChikaInvDay":				// 地価調査価格調査基準日
					case "ChikaPubDay":				// 地価公示価格調査基準日
					case "SozokDay":				// 相続税路線価評価時点
                        break;
                    default:
						break;
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage (ex);
			}
		}

		/// <summary>
		/// Returns true when the proposed date is accepted. Both texts are tested against two
		/// patterns: Heisei form 平成YY年M月D日 and Western form YYYY/M/D. A rejection shows a message
		/// and usually restores ProposedValue to the stored text. If neither the stored nor the
		/// proposed text matches either pattern, r stays null and the method returns false without
		/// changing ProposedValue.
		/// </summary>
		private bool CheckInputDays(object sender,DataColumnChangeEventArgs e)
		{
			bool ret = false;
			DataTable table = sender as DataTable;
			if(table == null) return ret;

			bool bWrn1 = false;			// 平成           型の指定ありあり
			bool bWrn2 = false;			// 99/9/9         型の指定ありあり

			bool bWrn = false;			// 指定形式の誤り
			// Matches any single half-width space anywhere in the proposed text.
			Regex reg = new Regex(" ");
			Regex reg1 = new Regex(@"平成(\d\d)年(\d{1,2})月(\d{1,2})日");
			Regex reg2 = new Regex(@"(\d\d\d\d)/(\d{1,2})/(\d{1,2})");
			Regex r = null;

			// Each table has one column, so index 0 is the stored value being replaced.
			string strValue = e.Row[0] as string;
			string strPro = (string)e.ProposedValue;

			if(reg1.IsMatch(strValue))			bWrn1 = true;
			else if(reg2.IsMatch(strValue))		bWrn2 = true;

			if(bWrn1)			r = reg1;
			else if(bWrn2)		r = reg2;

			// m is the stored text's match and stays null when the stored text has no date form.
			Match m = (r == null) ? null : r.Match(strValue);

			bWrn1 = bWrn2 = false;
			// If the proposed text matches neither pattern, r keeps the stored text's regex, and
			// my becomes a failed match that the bWrn flags below catch.
			if(reg1.IsMatch(strPro))			bWrn1 = true;
			else if(reg2.IsMatch(strPro))		bWrn2 = true;
			if(bWrn1)			r = reg1;
			else if(bWrn2)		r = reg2;
			Match my = (r == null) ? null : r.Match(strPro);

			int nLenPro = strPro.Length;
			if(r == null) return ret;

			if(reg.IsMatch(strPro))
			{
				ShowMessage("空欄は指定できません。");
				e.ProposedValue = strValue;
				return ret;
			}

			// The stored text had a date form but the proposed one did not, so the entry is undone
			// and reported per table below.
			if(bWrn2 == false && bWrn1 == false) 
			{
				bWrn = true;
				e.ProposedValue = strValue;
			}
			if(bWrn == false)
			{
				int num1 = 0,num2 = 0;
				try
				{
					// Group 1 is the year: two Heisei digits or four Western digits.
					if(m != null)	num1 = Convert.ToInt32(m.Groups[1].Value);
					num2 = Convert.ToInt32(my.Groups[1].Value);
				}
				catch(System.Exception ex)
				{
					CRsnCommon.ShowErrMessage (ex);
					return ret;
				}
				bool bYearChanged = false;
				int number1 = num1,number2 = num2;
				// Heisei years become Western by adding 1988, e.g. 平成14年 → 14 + 1988 = 2002. So
				// 平成14年1月1日 to 2002/4/1 gives 2002 on both sides and is accepted.
				if(m != null && reg1.IsMatch(m.Groups[0].Value))		number1 = num1 + 1988;
				if(reg1.IsMatch(my.Groups[0].Value))	number2 = num2 + 1988;

				// Despite its name, bYearChanged is true when the two years match or the stored value
				// holds no date; only the InvDay table may take a different year.
				if(m == null || number1 == number2)	bYearChanged = true;
				// For example, ChikaPubDay changed from 2002/1/1 to 2003/1/1 is reset with a
				// message, while the same change on InvDay passes.
				if(bYearChanged == false && !(table.TableName == "InvDay"))
				{
					ShowMessage("調査年は変更できません。");
					e.ProposedValue = strValue;
					return ret;
				}
			}
			else
			{
				switch(table.TableName)
				{
					case "InvDay":
						ShowMessage("路線価調査基準日の指定が不正です。"+strPro+" 例）　　　2002/1/1 平成14年1月1日");
						break;
					case "ChikaInvDay":
						ShowMessage("地価調査価格調査基準日の指定が不正です。"+strPro+" 例）　　　2002/1/1 平成14年1月1日");
						break;
					case "ChikaPubDay":
						ShowMessage("地価公示価格調査基準日の指定が不正です。"+strPro+" 例）　　　2002/1/1 平成14年1月1日");
						break;
					case "SozokDay":
						ShowMessage("相続税路線価評価時点の指定が不正です。"+strPro+" 例）　　　2002/1/1 平成14年1月1日");
						break;
					default :
						break;
				}
				return ret;
			}

			ret = true;
			return ret;
		}

		/// <summary>
		/// In EditAll mode a standard message box is used; otherwise a modal frmMessageForm is
		/// shown over the main form.
		/// </summary>
		private void ShowMessage (string sMsg)
		{
			if (	m_EditFigure.RsnCommon.AppMode == AppMode.EditAll)
			{
				MessageBox.Show (sMsg, "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
			}
			else
			{
				frmMessageForm frm = new frmMessageForm(m_EditFigure.RsnCommon.MainForm, sMsg);
				frm.ShowDialog();
			}
		}
		/// <summary>
		/// Attached to every date table, but takes no action on row changes.
		/// </summary>
		private void EditTable_RowChanging(object sender, DataRowChangeEventArgs e)
		{            
		}
		#endregion

		#region ロストフォーカスの制御
		private void grdDay_CurrentCellChanged(object sender, EventArgs e)
		{
		}

		private void grdDay_LostFocus(object sender, EventArgs e)
		{
		}

		private void box_GotFocusEx (object sender, EventArgs e )
		{
			// Toggles the flag, so two focus events in a row return it to false.
			if ( m_GotFocused )
			{
				m_GotFocused = false;
				return;
			}
			m_GotFocused = true;
		}

		private void EditTable_ColumnChanged (object sender, DataColumnChangeEventArgs e )
		{
		}
		#endregion
	}
	#region CHjnDataCombin
	/// <summary>
	/// Holds one standard-lot record as display strings, all empty until GetData fills them.
	/// </summary>
	public class CHjnDataCombin
	{
		private string	m_HyojnTakuNo = "";
		private string	m_KijnTakuFlg = "";
		private string	m_Jyuusyo = "";
		private string	m_Tikukubun = "";
		private string	m_Price = "";
		private string	m_JitenFlg = "";
		private string	m_Jiten1 = "";
		private string	m_Jiten2 = "";
		private string	m_Jiten3 = "";
		private string	m_RuijiNo = "";
		private string	m_JitenPrice1 = "";
		private string	m_JitenPrice2 = "";
		private string	m_JitenPrice3 = "";
		private string	m_Kikan1 = "";
		private string	m_Kikan2 = "";
		private string	m_Kikan3 = "";

		public bool IsOldData
		{
			get
			{
				return m_IsOldData;
			}
		}
		private bool	m_IsOldData;				// HYOJNが旧テーブル M_HYOJN_OLD から取得したデータなら true それ以外は false

		/// <summary>
		/// Name of the table that GetData probes for and reads.
		/// </summary>
		private const string OLD_ATTTABLE = "M_HYOJN_OLD";

		#region	プロパティ	1／２
		public string HyojnTakuNo
		{
			get{	return m_HyojnTakuNo;		}
			set{	m_HyojnTakuNo = value;		}
		}
		public string KijnTakuFlg
		{
			get{	return m_KijnTakuFlg;		}
			set{	m_KijnTakuFlg = value;		}
		}
		public string Jyuusyo
		{
			get{	return m_Jyuusyo;			}
			set{	m_Jyuusyo = value;			}
		}
		public string Tikukubun
		{
			get{	return m_Tikukubun;			}
			set{	m_Tikukubun = value;		}
		}
		public string Price
		{
			get{	return m_Price;				}
			set{	m_Price = value;			}
		}
		public string JitenFlg
		{
			get{	return m_JitenFlg;			}
			set{	m_JitenFlg = value;			}
		}
		public string Jiten1
		{
			get{	return m_Jiten1;			}
			set{	m_Jiten1 = value;			}
		}
		public string Jiten2
		{
			get{	return m_Jiten2;			}
			set{	m_Jiten2 = value;			}
		}
		public string Jiten3
		{
			get{	return m_Jiten3;			}
			set{	m_Jiten3 = value;			}
		}
		public string RuijiNo
		{
			get{	return m_RuijiNo;			}
			set{	m_RuijiNo = value;			}
		}
		public string JitenPrice1
		{
			get{	return m_JitenPrice1;		}
			set{	m_JitenPrice1 = value;		}
		}
		public string JitenPrice2
		{
			get{	return m_JitenPrice2;		}
			set{	m_JitenPrice2 = value;		}
		}
		public string JitenPrice3
		{
			get{	return m_JitenPrice3;		}
			set{	m_JitenPrice3 = value;		}
		}

		#endregion

		#region	プロパティ	２／２

		/// <summary>
		/// Read-only; these are set only from R_SYUUSEIRITU inside GetData.
		/// </summary>
		public string Kikan1
		{
			get{	return m_Kikan1;			}
		}
		public string Kikan2
		{
			get{	return m_Kikan2;			}
		}
		public string Kikan3
		{
			get{	return m_Kikan3;			}
		}

		#endregion

		public CHjnDataCombin()
		{
			DataClear();
		}

		/// <summary>
		/// Returns false only when an exception occurs. If M_HYOJN_OLD does not exist, or no row
		/// matches, it returns true with every field empty and IsOldData false. A null key is sent
		/// as an empty string.
		/// </summary>
		public bool GetData(string key, OleDbConnection con)
		{
			OleDbCommand cmd = null;
			OleDbDataReader dr = null;
			DataClear();
			try
			{
				//		データ呼び出し
				//  旧テーブルが存在するかどうか
				if(ActiveMap.Map.MapObject.CMapFunc.CheckTableExist(con, OLD_ATTTABLE))
				{
					// Set before the read; the final value depends on whether a row for key is
					// found.
					m_IsOldData = true;
				
					cmd	= con.CreateCommand();
					cmd.CommandText = "SELECT * FROM "+OLD_ATTTABLE+" WHERE EL = ?";
					cmd.Parameters.Add(new OleDbParameter("EL", key == null ? "" : key));
					dr = cmd.ExecuteReader();
					if(dr != null)
					{
						if(dr.Read())
						{
							m_HyojnTakuNo = dr["標準宅地番号"].ToString();
							m_KijnTakuFlg = dr["基準宅地FLG"].ToString();
							// A flag of "1" marks a base lot; any other value, including empty, is
							// shown as a standard lot.
							if(m_KijnTakuFlg == "1")
								m_KijnTakuFlg = "基準宅地";
							else
								m_KijnTakuFlg="標準宅地";
							m_Jyuusyo = dr["住所"].ToString();
							m_Price	= dr["価格"].ToString();
							m_JitenFlg = dr["時点修正率FLG"].ToString();
							m_Jiten1 = dr["時点修正率1"].ToString();
							m_Jiten2 = dr["時点修正率2"].ToString();
							m_Jiten3 = dr["時点修正率3"].ToString();
							m_RuijiNo = dr["状況類似番号"].ToString();
							m_JitenPrice1 = dr["時点修正1価格"].ToString();
							m_JitenPrice2 = dr["時点修正2価格"].ToString();
							m_JitenPrice3 = dr["時点修正3価格"].ToString();
							// Codes 400 to 419 map to district labels; any other code leaves
							// m_Tikukubun empty from DataClear.
							switch(dr["地区区分"].ToString())
							{
								case "400":
									m_Tikukubun = "繁華街";
									break;
								case "401":
									m_Tikukubun = "高度商業Ⅰ";
									break;
								case "402":
									m_Tikukubun = "高度商業Ⅱ";
									break;
								case "403":
									m_Tikukubun = "普通商業";
									break;
								case "404":
									m_Tikukubun = "高級住宅";
									break;
								case "405":
									m_Tikukubun = "普通住宅";
									break;
								case "406":
									m_Tikukubun = "併用住宅";
									break;
								case "407":
									m_Tikukubun = "大工場";
									break;
								case "408":
									m_Tikukubun = "中小工業";
									break;
								case "409":
									m_Tikukubun = "家内工業";
									break;
								case "410":
									m_Tikukubun = "観光";
									break;
								case "411":
									m_Tikukubun = "散在";
									break;
								case "412":
									m_Tikukubun = "村落";
									break;
								case "413":
									m_Tikukubun = "集落";
									break;
								case "414":
									m_Tikukubun = "商業";
									break;
								case "415":
									m_Tikukubun = "集団";
									break;
								case "416":
									m_Tikukubun = "その他";
									break;
								case "417":
									m_Tikukubun = "調整区域";
									break;
								case "418":
									m_Tikukubun = "ビル街";
									break;
								case "419":
									m_Tikukubun = "高度商業";
									break;
							}
							// The first reader is closed and the parameters cleared so the same
							// command can run the second query.
							dr.Close();
							dr = null;

							cmd.Parameters.Clear();
							// An empty time-correction flag falls back to CODE '1'; otherwise the
							// flag itself selects the row.
							if(m_JitenFlg.Length == 0)
								cmd.CommandText="SELECT * FROM R_SYUUSEIRITU WHERE CODE = '1'";
							else
							{
								cmd.CommandText = "SELECT * FROM R_SYUUSEIRITU WHERE CODE = ?";
								cmd.Parameters.Add(new OleDbParameter("CODE", m_JitenFlg));
							}
							dr = cmd.ExecuteReader();

							if(dr != null)
							{
								if(dr.Read())
								{
									// Only the first matching R_SYUUSEIRITU row is read; with
									// none, the three period fields stay empty.
									m_Kikan1 = dr["期間１"].ToString();
									m_Kikan2 = dr["期間２"].ToString();
									m_Kikan3 = dr["期間３"].ToString();
								}
							}
							m_IsOldData = true;
						}
						else
						{
							m_IsOldData = false;
						}
					}
					dr.Close();
					cmd.Dispose();
				}
			}
			catch
			{
				// The reader may be null if the failure happened before or between queries.
				if (dr != null) dr.Close();
				cmd.Dispose();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Resets every field to empty and IsOldData to false; the constructor and GetData both
		/// start from this state.
		/// </summary>
		private void DataClear()
		{
			m_HyojnTakuNo = "";
			m_KijnTakuFlg = "";
			m_Jyuusyo = "";
			m_Tikukubun = "";
			m_Price = "";
			m_JitenFlg = "";
			m_Jiten1 = "";
			m_Jiten2 = "";
			m_Jiten3 = "";
			m_RuijiNo = "";
			m_JitenPrice1 = "";
			m_JitenPrice2 = "";
			m_JitenPrice3 = "";
			m_Kikan1 = "";
			m_Kikan2 = "";
			m_Kikan3 = "";
			m_IsOldData = false;
		}
	}
	#endregion
}
