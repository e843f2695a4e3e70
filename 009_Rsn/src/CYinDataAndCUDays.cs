using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;

using Rsn.UIForm;


namespace Rsn
{
	using System;
	using System.Data;
	using System.Data.OleDb;

	/// <summary>
	/// 要因物件クラス
	/// </summary>
	public class CYinData
	{
		// 以下、要因情報の判定関数
		private	string m_EditJkoNo;
		private bool bHasYin;
	
		public CYinData(int EditCityCode, string JkoNo)
		{

			m_EditJkoNo = JkoNo;

			// A null or empty number is treated as having no factor records, and no database query
			// is made.
			if(JkoNo == null || JkoNo == "")
			{
				bHasYin=false;
				return;
			}
			try 
					{
						using(OleDbConnection con = new OleDbConnection(CRsnCommon.GetConStr(EditCityCode,true)))
						{
							using(OleDbCommand Com = con.CreateCommand())
							{
								con.Open();
								Com.CommandText ="Select Count(*) FROM M_要因 Where 状況類似番号 = ?";
								Com.Parameters.Add(new OleDbParameter("JkoNo", m_EditJkoNo));
								// The count is cast directly to int, so a provider that returns
								// another numeric type throws; every exception, connection
								// failures included, leaves HasYin false.
								int count = (int)Com.ExecuteScalar();
								if(count > 0)
								{
									bHasYin = true;
								}
								con.Close();	
														
							}
						}
				}
				catch
				{
					bHasYin=false;
				}
		}
		/// <summary>
		/// 要因コードのあるときTRue
		/// </summary>
		public bool HasYin 
		{ get { return bHasYin;  }
		}

		public void RemoveYinFromRsn(string LinkCode)
		{
		}
		public void RemoveYinFromJko()
		{
		}
		public void RemoveYinFromJko(string LinkCode)
		{
		}
		public void AddYinToRsn(string LinkCode)
		{
		}

	}

#if !RSNVIEW
	/// <summary>
	/// 日付入力用のユーザーコントロール
	/// </summary>
	public class CUDays : System.Windows.Forms.UserControl
	{
		private CEditFigure m_EditFigure;
		private bool m_bErrDays;
		private frmSetDisp m_frmSetDisp;

		// 日付入力規正
		private int m_EditingRow;
		private DataGrid m_EditingGrid;
		private bool m_GotFocused;
		private bool m_Tmp;
		private int m_i;

		#region Windows フォーム デザイナで生成されたコード 
		private System.Windows.Forms.DataGrid grdSozokDay;
		private System.Windows.Forms.DataGrid grdChikaPubDay;
		private System.Windows.Forms.DataGrid grdChikaInvDay;
		private System.Windows.Forms.DataGrid grdInvDay;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		public CUDays()
		{
			// この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 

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
		/// 初期化
		/// </summary>
		/// <param name="EditFigure"></param>
		/// <param name="disp"></param>
		/// <returns></returns>
		public bool Init(CEditFigure EditFigure, frmSetDisp disp)
		{
			m_EditFigure = EditFigure;

			// A city code of zero means no city is being edited; Init then returns false and
			// leaves the grids unbound.
			if(m_EditFigure.RsnCommon.EditCityCode == 0)
				return false;

			m_frmSetDisp = disp;

			// 各データテーブル／データビュー用のオブジェクト生成
			DataTable TableInv = new DataTable("InvDay");
			DataTable TableChikaInv = new DataTable("ChikaInvDay");
			DataTable TableChikaPub = new DataTable("ChikaPubDay");
			DataTable TablePubInv = new DataTable("SozokDay");

			// データベースからのデータ取得・整形
			OleDbConnection con = new OleDbConnection(CRsnCommon.GetConStr(m_EditFigure.RsnCommon.EditCityCode));
			OleDbDataAdapter Adp = new OleDbDataAdapter("",con);
			DataView View = null;
			Adp.SelectCommand.CommandText = "SELECT InvDay FROM S_InvDay" 
				+ " Where InvDay IS NOT NULL AND InvDay <> ''"
				+ " AND CODE = '"+ m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'" ;//20060919修正
			Adp.Fill(TableInv);
			View = new DataView(TableInv);
			// Views forbid adding and deleting rows, so the grids edit only the dates already
			// stored and WriteDays issues only UPDATE statements.
			View.AllowNew = false;
			View.AllowDelete = false;
			this.grdInvDay.DataSource = View;
			this.Controls.Add(grdInvDay);
			grdInvDay.Location = new Point(0,0);
			grdInvDay.Size = new Size(220,60);
			grdInvDay.TableStyles.Add(GetStyle("InvDay", "路線価調査基準日"));

			Adp.SelectCommand.CommandText = "SELECT ChikaPubDay FROM S_InvDay"
				+ " Where ChikaPubDay IS NOT NULL AND ChikaPubDay <> ''"
				+ " AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'";//20060919修正
			Adp.Fill(TableChikaPub);
			View = new DataView(TableChikaPub);
			View.AllowNew = false;
			View.AllowDelete = false;
			this.grdChikaPubDay.DataSource = View;
			this.Controls.Add(grdChikaPubDay);
			grdChikaPubDay.Location = new Point(0,60);
			grdChikaPubDay.Size = new Size(220,60);
			grdChikaPubDay.TableStyles.Add(GetStyle("ChikaPubDay", "地価公示価格調査基準日"));

			try
			{
				con.Open();
			}
			catch(Exception e)
			{
				throw e;
			}

			DataTable mDb = con.GetOleDbSchemaTable(
				System.Data.OleDb.OleDbSchemaGuid.Tables,
							  new Object[] {null,null,"S_SozokDay"});
			con.Close();

			//20070716追加 相続税基準日不要の時はデータベースが作れません
			if(mDb.Rows.Count != 0)
			{
				Adp.SelectCommand.CommandText = "SELECT SozokDay FROM  S_SozokDay"
					+ " Where SozokDay IS NOT NULL AND CODE <> ''"
					+ " AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'";//20060919修正
				Adp.SelectCommand.Parameters.Add(new OleDbParameter());
				Adp.SelectCommand.Parameters[0].Value = "SozokDay";
				Adp.Fill(TablePubInv);
				this.Controls.Add(grdSozokDay);
				grdSozokDay.Location = new Point(225,0);
				grdSozokDay.Size = new Size(220,60);
				View = new DataView(TablePubInv);
				View.AllowNew = false;
				View.AllowDelete = false;
				this.grdSozokDay.Visible = true;
				this.grdSozokDay.DataSource = View;
				this.Controls.Add(grdSozokDay);
				grdSozokDay.TableStyles.Add(GetStyle("SozokDay", "相続税路線価評価時点"));
			}

			//20070716追加ここまで

			Adp.SelectCommand.CommandText = "SELECT ChikaInvDay FROM S_InvDay"
				+ " Where ChikaInvDay IS NOT NULL AND ChikaInvDay <> ''"
				+ " AND CODE = '" + m_EditFigure.RsnCommon.EditCityCode.ToString("00000") + "'";//20060919修正
			Adp.Fill(TableChikaInv);
			View = new DataView(TableChikaInv);
			View.AllowNew = false;
			View.AllowDelete = false;
			this.grdChikaInvDay.DataSource = View;
			this.Controls.Add(grdChikaInvDay);
			grdChikaInvDay.Location = new Point(225,60);
			grdChikaInvDay.Size = new Size(220,60);
			grdChikaInvDay.TableStyles.Add(GetStyle("ChikaInvDay", "地価調査価格調査基準日"));

			if(TableInv != null)
			{
				// Validation is attached to the tables rather than to the grids, so it runs on
				// every value change that the grid commits to a row.
				TableInv.ColumnChanging += new DataColumnChangeEventHandler(EditTable_ColumnChanging);
				TableInv.ColumnChanged += new DataColumnChangeEventHandler(EditTable_ColumnChanged);
				TableInv.RowChanging += new DataRowChangeEventHandler(EditTable_RowChanging);
			}
			if(TableChikaInv != null)
			{

				TableChikaInv.ColumnChanging += new DataColumnChangeEventHandler(EditTable_ColumnChanging);
				TableChikaInv.ColumnChanged += new DataColumnChangeEventHandler(EditTable_ColumnChanged);
				TableChikaInv.RowChanging += new DataRowChangeEventHandler(EditTable_RowChanging);
			}
			if(TableChikaPub != null)
			{

				TableChikaPub.ColumnChanging += new DataColumnChangeEventHandler(EditTable_ColumnChanging);
				TableChikaPub.ColumnChanged += new DataColumnChangeEventHandler(EditTable_ColumnChanged);
				TableChikaInv.RowChanging += new DataRowChangeEventHandler(EditTable_RowChanging);
			}
			if(TablePubInv != null)
			{

				TablePubInv.ColumnChanging += new DataColumnChangeEventHandler(EditTable_ColumnChanging);
				TablePubInv.ColumnChanged += new DataColumnChangeEventHandler(EditTable_ColumnChanged);
				TablePubInv.RowChanging += new DataRowChangeEventHandler(EditTable_RowChanging);
			}

			grdInvDay.CurrentCellChanged += new EventHandler(grdDay_CurrentCellChanged);
			grdInvDay.GotFocus += new EventHandler(grdDay_LostFocus);
			grdInvDay.Enter += new EventHandler(grdInvDay_Enter);
			grdInvDay.LostFocus += new EventHandler(grdDay_LostFocus);
			grdChikaInvDay.CurrentCellChanged += new EventHandler(grdDay_CurrentCellChanged);
			grdChikaInvDay.GotFocus += new EventHandler(grdDay_LostFocus);
			grdChikaInvDay.Enter += new EventHandler(grdInvDay_Enter);
			grdChikaInvDay.LostFocus += new EventHandler(grdDay_LostFocus);
			grdChikaPubDay.CurrentCellChanged += new EventHandler(grdDay_CurrentCellChanged);
			grdChikaPubDay.Enter += new EventHandler(grdInvDay_Enter);
			grdChikaPubDay.GotFocus += new EventHandler(grdDay_LostFocus);
			grdChikaPubDay.LostFocus += new EventHandler(grdDay_LostFocus);
			grdSozokDay.CurrentCellChanged += new EventHandler(grdDay_CurrentCellChanged);
			grdSozokDay.Enter += new EventHandler(grdInvDay_Enter);
			grdSozokDay.GotFocus += new EventHandler(grdDay_LostFocus);
			grdSozokDay.LostFocus += new EventHandler(grdDay_LostFocus);
			return true;
		}

		
		/// <summary>
		/// 入力データを書き込む
		/// </summary>
		public void WriteDays()
		{

			// The zero-city guard matches Init, so nothing is written when no city is being
			// edited.
			if( m_EditFigure.RsnCommon.EditCityCode == 0)
				return ;
                        
			OleDbConnection con = new OleDbConnection(CRsnCommon.GetConStr(m_EditFigure.RsnCommon.EditCityCode));
			OleDbDataAdapter Adp = new OleDbDataAdapter("",con);
			Adp.UpdateCommand = con.CreateCommand();

			// The first parameter is configured twice, and the second parameter keeps its default
			// type and size.
			Adp.UpdateCommand.Parameters.Add(new OleDbParameter());
			Adp.UpdateCommand.Parameters[0].OleDbType = OleDbType.WChar;
			Adp.UpdateCommand.Parameters[0].Size = 50;
			Adp.UpdateCommand.Parameters.Add(new OleDbParameter());
			Adp.UpdateCommand.Parameters[0].OleDbType = OleDbType.WChar;
			Adp.UpdateCommand.Parameters[0].Size = 50;
			Adp.UpdateCommand.Parameters.AddWithValue("CODE", m_EditFigure.RsnCommon.EditCityCode.ToString("00000"));

			DataView Table = null;

			// Each column is saved in its own try block, so a failure on one grid is shown and
			// the remaining grids are still saved.
			try
			{
				Table =(DataView)grdInvDay.DataSource;
				// Each row is matched on its original value through the second parameter, so every
				// S_InvDay row of the edited city that holds the same old date is set to the new one.
				Adp.UpdateCommand.CommandText = "UPDATE S_InvDay SET InvDay = ? Where InvDay = ?"
					+ " AND CODE = ?";
				Adp.UpdateCommand.Parameters[0].SourceColumn = "InvDay";
				Adp.UpdateCommand.Parameters[1].SourceColumn = "InvDay";
				Adp.UpdateCommand.Parameters[1].SourceVersion = DataRowVersion.Original;
				Adp.Update(Table.Table);
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}

			try
			{
				Table =(DataView)grdChikaInvDay.DataSource;
				Adp.UpdateCommand.CommandText = "UPDATE S_InvDay SET ChikaInvDay = ? Where ChikaInvDay = ?"
					+ " AND CODE = ?";
				Adp.UpdateCommand.Parameters[0].SourceColumn = "ChikaInvDay";
				Adp.UpdateCommand.Parameters[1].SourceColumn = "ChikaInvDay";
				Adp.UpdateCommand.Parameters[1].SourceVersion = DataRowVersion.Original;
				Adp.Update(Table.Table);
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}


			try
			{
				Table =(DataView)grdChikaPubDay.DataSource;
				Adp.UpdateCommand.CommandText = "UPDATE S_InvDay SET ChikaPubDay=? Where ChikaPubDay = ?"
					+ " AND CODE = ?";
				Adp.UpdateCommand.Parameters[0].SourceColumn = "ChikaPubDay";
				Adp.UpdateCommand.Parameters[1].SourceColumn = "ChikaPubDay";
				Adp.UpdateCommand.Parameters[1].SourceVersion = DataRowVersion.Original;
				Adp.Update(Table.Table);

				Adp.UpdateCommand.CommandText = "UPDATE S_SozokDay SET SozokDay = ? Where SozokDay = ?"
					+ " AND CODE = ?";
				Table =(DataView)grdSozokDay.DataSource;
				// When S_SozokDay was absent in Init the grid has no data source, so the method
				// returns after the three S_InvDay columns have been saved.
				if(Table == null)
					return;
				Adp.UpdateCommand.Parameters[0].SourceColumn = "SozokDay";
				Adp.UpdateCommand.Parameters[1].SourceColumn = "SozokDay";
				Adp.UpdateCommand.Parameters[1].SourceVersion = DataRowVersion.Original;
				Adp.Update(Table.Table);

			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}


		}

		/// <summary>
		/// DataGridのスタイルを作る
		/// </summary>
		/// <param name="mapping"></param>
		/// <param name="head"></param>
		/// <returns></returns>
		private DataGridTableStyle GetStyle(string mapping, string head)
		{
			DataGridTableStyle Style = new DataGridTableStyle();
			Style.MappingName = mapping;
            
			DataGridTextBoxColumnEx box = new DataGridTextBoxColumnEx();
			box.LostFocusEx += new EventHandler(box_LostFocusEx);
			box.GotFocusEx +=new EventHandler(box_GotFocusEx);
			Style.GridColumnStyles.Add(box);
			// The one column is 184 wide inside a 220-wide grid with the row header width set to
			// 0.
			Style.GridColumnStyles[0].Width = 184;
			Style.GridColumnStyles[0].MappingName = mapping;
			Style.GridColumnStyles[0].HeaderText = head;
			Style.GridColumnStyles[0].NullText = "";
			Style.RowHeaderWidth =0;
			return Style;
		}

		// LostFocus
		private void box_LostFocusEx(object sender, EventArgs e)
		{
			DataGridTextBoxColumnEx gridEx = sender as DataGridTextBoxColumnEx;
			m_EditingGrid = gridEx.ParentCtrl as DataGrid;
    
			if(m_EditingGrid == null)
				return;

			// The grid and row are recorded when the editing box loses focus so grdInvDay_Enter
			// can put the cursor back on that cell after a failed check.
			m_EditingRow = m_EditingGrid.CurrentRowIndex;
		}
        
		private void EditTable_ColumnChanging(object sender, DataColumnChangeEventArgs e)
		{

			// 日付チェック
			// 長さチェック「平成」が50なので大丈夫のはず
			m_bErrDays = false;
			try
			{
				// The error flag is read by grdInvDay_Enter, which moves focus back to the grid
				// and row recorded in box_LostFocusEx so the user returns to the rejected cell.
				m_bErrDays = !CheckInputDays(sender,e);
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}

		}

		/// <summary>
		///日付の妥当性判定
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		private bool CheckInputDays(object sender,DataColumnChangeEventArgs e)
		{
			bool bResult = false;
			DataTable Table = sender as DataTable;

			if(Table == null)
				return bResult;

			// 入力値をチェック
			bool bMatchedWare =false;
			bool bMatchedWess =false;
			bool bEqual = false;

			Regex SpaceRegex = new Regex(" ");
			Regex WareRegex = new Regex("平成(\\d\\d)年(\\d{1,2})月(\\d{1,2})日");
			Regex WestRegex = new Regex("(\\d\\d\\d\\d)/(\\d{1,2})/(\\d{1,2})");

			Regex RegExp = null;
            
			// 元の値をチェック
			string oldValue = e.Row[0] as string;
  
			// 入力された値をチェック
			string date = Convert.ToString(e.ProposedValue);
        
			// 判定用にメンバを取得
			if(WareRegex.IsMatch(oldValue))
				bMatchedWare = true;
			else if(WestRegex.IsMatch(oldValue))
				bMatchedWess = true;

			if(bMatchedWare)
				RegExp = WareRegex;
			else if (bMatchedWess)
				RegExp = WestRegex;
			// RegExp stays null when the stored value matches neither pattern.
			Match rsltOld = (RegExp == null) ? null : RegExp.Match(oldValue);

			// 判定用にメンバを取得
			bMatchedWare = bMatchedWess = false;
			if(WareRegex.IsMatch(date))
				bMatchedWare = true;
			else if(WestRegex.IsMatch(date))
				bMatchedWess = true;

			if(bMatchedWare)
				RegExp = WareRegex;
			else if(bMatchedWess)
				RegExp = WestRegex;

			// RegExp still holds the old value's pattern if the new entry matches neither form, so
			// this match can fail, and the format check further down rejects the entry.
			Match rslt = (RegExp == null) ? null : RegExp.Match(date);
   
			// 空欄チェック
			int nLength = date.Length;
            
			// 判定用にメンバを取得
			bMatchedWare = bMatchedWess = false;

			if(RegExp == null)
			{
				MessageBox.Show("の指定が不正です。","シミュレーションプログラム",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return bResult;
			}
      
			// 空欄チェック
			if(SpaceRegex.IsMatch(date))
			{
				ShowMessage("空欄は指定できません。");
				return bResult;
			}
               
			bool bParameterErr =false;
            
			// 西暦和暦を取得できない不正な文字列が入力された場合			
			if(!WestRegex.IsMatch(date) && !WareRegex.IsMatch(date))
			{
				// メッセージ
				bParameterErr = true;
				// An entry that matches neither pattern is put back to the stored value here,
				// before the message is shown below.
				e.ProposedValue = oldValue;

			}

			// 不正な文字列がなければ、年をチェック
			if(!bParameterErr)
			{
				// 入力された日付の西暦年と旧データから取得した西暦年を比較して
				// 違っていたら（和暦年もグレゴリオ暦の年に直して）年を変更しない
				int oYear = 0;
				int iYear = 0;
				try
				{
					// The capture groups are read from the match of each value's own pattern, so
					// group 1 is the year in both: two digits for the era form, four for the
					// Western form.
					oYear = Convert.ToInt32(rsltOld.Groups[1].Value);
					iYear = Convert.ToInt32(rslt.Groups[1].Value);
				}
				catch(Exception ex)
				{
					CRsnCommon.ShowErrMessage(ex);
					return bResult;
				}
                
				// 等しいかどうか判定したいので異なる年を現しているかどうかを比較用にチェック
				bEqual = false;
				int oTempYear = oYear;
				int iTempYear = iYear;
                
				// 新和暦なら、西暦に換算
				if(WareRegex.IsMatch(rsltOld.Groups[0].Value))
					oTempYear = oYear + 1988;
                
				// 新和暦なら、西暦に換算
				if(WareRegex.IsMatch(rslt.Groups[0].Value))
					iTempYear = iYear + 1988;
                
				if(oTempYear == iTempYear)
					bEqual = true;
     
				// The year-unchanged rule applies to every table except InvDay; a survey-date
				// entry may move to a different year, but the other three tables keep their
				// original year.
				if(!bEqual && Table.TableName != "InvDay")
				//20070822修正　路調日は入力できます
				{
					ShowMessage("調査年は変更できません。");
					// Resetting ProposedValue to the old value during ColumnChanging means the
					// rejected entry is never stored in the row.
					e.ProposedValue = oldValue;
					return bResult;
				}


			}
			else
			{
				string sMsg = "";

				switch(Table.TableName)
				{

					case "InvDay":
						
						sMsg = "路線価調査基準日の指定が不正です。" + Environment.NewLine + date  + Environment.NewLine + Environment.NewLine + "例）2002/1/1 平成14年1月1日";
						break;
					case "ChikaInvDay":
						sMsg = "地価調査価格調査基準日の指定が不正です。" + Environment.NewLine + date + Environment.NewLine + Environment.NewLine + "例）2002/1/1 平成14年1月1日";
						break;
					case "ChikaPubDay":
						sMsg = "地価公示価格調査基準日の指定が不正です。" + Environment.NewLine + date + Environment.NewLine + Environment.NewLine + "例）2002/1/1 平成14年1月1日";
						break;
					case "SozokDay":
						sMsg = "相続税路線価評価時点の指定が不正です。" + Environment.NewLine + date + Environment.NewLine + Environment.NewLine + "例）2002/1/1 平成14年1月1日";
						break;

					default:
						ShowMessage("テーブル名がおかしい");
						break;
				}
				ShowMessage(sMsg);                                
				return bResult;
			}

			bResult = true;
			return bResult;
		}

		// ShowMessage
		private void ShowMessage(string sMsg)
		{
			// In GUI mode a standard message box is shown; otherwise the message opens a modal
			// frmMessageForm owned by the frmSetDisp passed to Init.
			if(m_EditFigure.RsnCommon.AppMode == AppMode.GUI)
                MessageBox.Show(sMsg,"シミュレーションプログラム",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
			{
				frmMessageForm frmMsgForm = new frmMessageForm(m_frmSetDisp,sMsg);
				frmMsgForm.ShowDialog();
			}

		}

		private void EditTable_RowChanging(object sender, DataRowChangeEventArgs e)
		{
            
		}
		
		private void grdDay_CurrentCellChanged(object sender, EventArgs e)
		{
		}
		private void grdDay_LostFocus(object sender, EventArgs e)
		{
		}

		// GotFocus イベント
		private void box_GotFocusEx(object sender, EventArgs e)
		{
			// あおり防止 
			if(m_GotFocused)
			{
				m_GotFocused = false;
				return;
			}
			m_GotFocused = true;

		}

		private void EditTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
		}


		private void grdInvDay_Enter(object sender, EventArgs e)
		{
			if(m_bErrDays)
			{
				m_bErrDays = false;
				m_EditingGrid.Select();
				m_EditingGrid.CurrentCell = new DataGridCell(m_EditingRow,0);
				m_Tmp = true;
			}
		}

		
	}
#endif
}
