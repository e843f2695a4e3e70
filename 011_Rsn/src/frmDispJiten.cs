/*
 * Builds a small borderless popup that explains which survey base date and time-adjustment rate
 * the prices on the map refer to, separately for routes (路線) and standard sites (標準地). The
 * constructor opens an OleDb connection for the given city code, reads the route display mode and
 * then the standard-site display mode from m_RsnCommon.EnvInfo, and for each mode appends
 * sentences to strLabel or strLabelHjn. The sentences use values queried from S_InvDay and
 * R_SYUUSEIRITU. Only strLabel is put on the label; strLabelHjn and the two none flags stay in
 * public fields for the caller. On Load the form places itself just inside the top-right corner of
 * the map control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace Rsn
{
	public class frmDispJiten : System.Windows.Forms.Form
	{
		/// <summary>
		/// Kept so that frmDispJiten_Load can reach MapCtrl1 after construction.
		/// </summary>
		private CRsnCommon m_RsnCommon;							//路線情報の共通クラス
		public  string  strLabel;								//表示文字列路線
		/// <summary>
		/// Never initialised here, so it starts as null; string += treats null as empty, so the
		/// first append still gives the plain sentence.
		/// </summary>
		public  string  strLabelHjn;							//表示文字列標準地
		/// <summary>
		/// Set to true only when the route mode falls to the default case; it is never reset, so it
		/// otherwise keeps the field default of false.
		/// </summary>
		public bool	m_bRsnNone;									//表示路線に数値は無いフラグ
		public bool	m_bHjnNone;									//表示標準地に数値は無いフラグ

		private System.Windows.Forms.Label lblJiten;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/////////////////////////////////////////////////////////////////////
		//	関数名	：	frmDispJiten
		//	機能	：	フォームの作成
		/////////////////////////////////////////////////////////////////////
		public frmDispJiten(CRsnCommon cmn,int ViewCityCode, int w)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_RsnCommon = cmn;
			strLabel = "";

			StringCollection scKoumoku = new StringCollection();				//項目名
			StringCollection  scData = new StringCollection();					//地点属性名

			//DB抱合せ
			System.Data.OleDb.OleDbConnection dbZ;
			// The connection string depends on the city code, so each city is read from its own
			// database.
			dbZ = new System.Data.OleDb.OleDbConnection(CRsnCommon.GetConStr(ViewCityCode));
			try
			{
				//DB抱合せ
				dbZ.Open();
			}
			catch (System.Exception e)
			{
				// An open failure only shows a message; construction then goes on into the queries
				// below, and the outer finally still disposes the connection.
				CRsnCommon.ShowErrMessage(e);
			}
			try
			{

			bool bKoumoku = false;
			bool bNum = false;
			
			//路線価格表示モード
			RsnDispMode Mode = m_RsnCommon.EnvInfo.RsnMode;

			// NumPrice and Price both produce the single base-date sentence, Koumoku produces one
			// sentence per selected item, and any other mode appends nothing and sets m_bRsnNone.
			switch(Mode)
			{
			case RsnDispMode.NumPrice:
			case RsnDispMode.Price:
				bNum = true;
				break;
			case RsnDispMode.Koumoku:
				bKoumoku = true;
				break;
			default:
				//何も表示していない
				m_bRsnNone = true;
				break;
		}


		string  strDay = "";				//路線価格調査基準日

		if(bNum)
		{
			//数値・金額表示の場合
			//路線価格調査基準日の抽出

			System.Data.OleDb.OleDbCommand CmdDay;
			CmdDay = dbZ.CreateCommand();
			try	
			{
				CmdDay.CommandText = "SELECT  InvDay FROM " + " S_InvDay"
									+ " Where InvDay" + " IS NOT NULL";

				// A direct cast: a null result (no row) gives null, but a non-string value would
				// throw and leave the constructor through the finally.
				strDay = (string)CmdDay.ExecuteScalar();
			}
			finally
			{
				if(CmdDay != null) ((System.IDisposable)CmdDay).Dispose();
			}

			// Each sentence is followed by two NewLines, so consecutive sentences are separated by
			// a blank line.
			this.strLabel += "表示した価格は" + strDay + "価格調査基準日のものです。";
			this.strLabel += System.Environment.NewLine;
			this.strLabel += System.Environment.NewLine;

		}
		else if(bKoumoku)
		{
			//項目表示の場合				

			foreach(string Koumoku in m_RsnCommon.EnvInfo.RsnKoumoku)
			{
				string  strKibun = "";				//時点修正期分
				string  strTensyu = "";				//時点修正率
				// Item names with no matching case are skipped silently; sentences appear in the
				// order of the RsnKoumoku list.
				switch(Koumoku)
				{
				case "路線価格":
					string  strRsnDay = "";				//路線価格調査基準日
					//路線価格調査基準日の抽出

					System.Data.OleDb.OleDbCommand CmdDay2;
					CmdDay2 = dbZ.CreateCommand();
					try	
					{
						CmdDay2.CommandText = ("SELECT InvDay FROM S_InvDay Where InvDay IS NOT NULL");	

						strRsnDay = (string)CmdDay2.ExecuteScalar();
					}
					finally
					{
						if(CmdDay2 != null) ((System.IDisposable)CmdDay2).Dispose();
					}

					this.strLabel += "表示した価格は" + strRsnDay + "価格調査基準日のものです。";
					this.strLabel += System.Environment.NewLine;
					this.strLabel += System.Environment.NewLine;
					break;

				case "時点修正率1":
				case "時点修正率2":
				case "時点修正率3":
					strKibun = "";
					// The period column is chosen from the item name; for example 時点修正率2 selects
					// column 期間2.
					switch(Koumoku)
					{
					case "時点修正率1":
						strKibun = "期間１";
						break;
					case "時点修正率2":
						strKibun = "期間2";
						break;
					case "時点修正率3":
						strKibun = "期間3";
						break;
					}
					

					strTensyu = "";				//時点修正率

					//時点修正率の抽出
					System.Data.OleDb.OleDbCommand CmdTensyu;
					CmdTensyu = dbZ.CreateCommand();
					try	
					{
						// For 時点修正率3 this builds "SELECT 期間3 FROM  R_SYUUSEIRITU  Where CODE =
						// '1'", so only the row whose CODE is '1' supplies the rate.
						CmdTensyu.CommandText = "SELECT " + strKibun + " FROM " + " R_SYUUSEIRITU "
							+ " Where CODE" + " = " + "'1'";

						strTensyu = (string)CmdTensyu.ExecuteScalar();
					}
					finally
					{
						if(CmdTensyu != null) ((System.IDisposable)CmdTensyu).Dispose();
					}
					
					this.strLabel += "表示した数字は" + "" + strTensyu + "の時点修正率です。";
					this.strLabel += System.Environment.NewLine;
					this.strLabel += System.Environment.NewLine;

					break;

				case "時点修正1価格":
				case "時点修正2価格":
				case "時点修正3価格":
					strKibun = "";
					switch(Koumoku)
					{
					case "時点修正1価格":
						strKibun = "期間１";
						break;
					case "時点修正2価格":
						strKibun = "期間2";
						break;
					case "時点修正3価格":
						strKibun = "期間3";
						break;
					}
					

					strTensyu = "";				//時点修正率

					//時点修正率の抽出
					System.Data.OleDb.OleDbCommand CmdTensyu2;
					CmdTensyu2 = dbZ.CreateCommand();
					try	
					{
						CmdTensyu2.CommandText = "SELECT " + strKibun + " FROM " + " R_SYUUSEIRITU "
							+ " Where CODE" + " = " + "'1'";

						strTensyu = (string)CmdTensyu2.ExecuteScalar();
					}
					finally
					{
						if(CmdTensyu2 != null) ((System.IDisposable)CmdTensyu2).Dispose();
					}
					
					// strDay is the outer variable, which is assigned only in the bNum branch
					// above.
					this.strLabel += "表示した価格は" + strDay 
						+ "価格調査基準日の価格に"+ strTensyu + "の時点修正率を乗じたものです。";

					this.strLabel += System.Environment.NewLine;
					this.strLabel += System.Environment.NewLine;
					break;
				}
			}
		}

		// Both flags are cleared so the standard-site pass starts from the same state as the route
		// pass, independent of the route mode.
		bKoumoku = false;
		bNum = false;

		//標準地価格表示モード
		Mode = m_RsnCommon.EnvInfo.HjnMode;

		switch(Mode)
		{
		case RsnDispMode.NumPrice:
		case RsnDispMode.Price:
			bNum = true;
			break;
		case RsnDispMode.Koumoku:
			bKoumoku = true;
			break;
		default:
			//何も表示していない
			m_bHjnNone = true;
			break;
		}


		string  strDay2 = "";				//標準地価格調査基準日

		if(bNum)
		{
			//数値・金額表示の場合
			//標準地価格調査基準日の抽出

			System.Data.OleDb.OleDbCommand CmdDay3;
			CmdDay3 = dbZ.CreateCommand();
			try	
			{
				CmdDay3.CommandText = "SELECT  InvDay FROM " + " S_InvDay"
					+ " Where InvDay" + " IS NOT NULL";

				strDay2 = (string)CmdDay3.ExecuteScalar();
			}
			finally
			{
				if(CmdDay3 != null) ((System.IDisposable)CmdDay3).Dispose();
			}


			// The same text as the route date sentence, but appended to strLabelHjn.
			this.strLabelHjn += "表示した価格は" + strDay2 + "価格調査基準日のものです。";
			this.strLabelHjn += System.Environment.NewLine;
			this.strLabelHjn += System.Environment.NewLine;
		}
		else if(bKoumoku)
		{
			//項目表示の場合				

			foreach(string Koumoku in m_RsnCommon.EnvInfo.HjnKoumoku)
			{
				string  strKibun = "";				//時点修正期分
				string  strTensyu = "";				//時点修正率
				switch(Koumoku)
				{
				case "価格":
					string  strHjnDay = "";				//標準地価格調査基準日
					//標準地価格調査基準日の抽出

					System.Data.OleDb.OleDbCommand CmdDay4;
					CmdDay4 = dbZ.CreateCommand();
					try	
					{
						CmdDay4.CommandText = ("SELECT InvDay FROM S_InvDay ");	

						strHjnDay = CmdDay4.ExecuteScalar() as string;
					}
					finally
					{
						if(CmdDay4 != null) ((System.IDisposable)CmdDay4).Dispose();
					}

					this.strLabelHjn += "表示した価格は" + strHjnDay + "価格調査基準日のものです。";
					this.strLabelHjn += System.Environment.NewLine;
					this.strLabelHjn += System.Environment.NewLine;
					break;

				case "時点修正率1":
				case "時点修正率2":
				case "時点修正率3":
					strKibun = "";
					switch(Koumoku)
					{
					case "時点修正率1":
						strKibun = "期間１";
						break;
					case "時点修正率2":
						strKibun = "期間2";
						break;
					case "時点修正率3":
						strKibun = "期間3";
						break;
					}
					

					strTensyu = "";				//時点修正率

					//時点修正率の抽出
					System.Data.OleDb.OleDbCommand CmdTensyu;
					CmdTensyu = dbZ.CreateCommand();
					try	
					{
						CmdTensyu.CommandText = "SELECT " + strKibun + " FROM " + " R_SYUUSEIRITU "
							+ " Where CODE" + " = " + "'1'";

						strTensyu = (string)CmdTensyu.ExecuteScalar();
					}
					finally
					{
						if(CmdTensyu != null) ((System.IDisposable)CmdTensyu).Dispose();
					}
					
					this.strLabelHjn += "表示した数字は" + "" + strTensyu + "の時点修正率です。";
					this.strLabelHjn += System.Environment.NewLine;
					this.strLabelHjn += System.Environment.NewLine;

					break;

				case "時点修正1価格":
				case "時点修正2価格":
				case "時点修正3価格":
					strKibun = "";
					switch(Koumoku)
					{
					case "時点修正1価格":
						strKibun = "期間１";
						break;
					case "時点修正2価格":
						strKibun = "期間2";
						break;
					case "時点修正3価格":
						strKibun = "期間3";
						break;
					}
					

					strTensyu = "";				//時点修正率

					//時点修正率の抽出
					System.Data.OleDb.OleDbCommand CmdTensyu2;
					CmdTensyu2 = dbZ.CreateCommand();
					try	
					{
						CmdTensyu2.CommandText = "SELECT " + strKibun + " FROM " + " R_SYUUSEIRITU "
							+ " Where CODE" + " = " + "'1'";

						strTensyu = (string)CmdTensyu2.ExecuteScalar();
					}
					finally
					{
						if(CmdTensyu2 != null) ((System.IDisposable)CmdTensyu2).Dispose();
					}
					
					this.strLabelHjn += "表示した価格は" + strDay2 
						+ "価格調査基準日の価格に"+ strTensyu + "の時点修正率を乗じたものです。";

					this.strLabelHjn += System.Environment.NewLine;
					this.strLabelHjn += System.Environment.NewLine;
					break;
				}
			}
		}

			// Only the route text reaches the label; strLabelHjn is left for code outside this
			// constructor.
			lblJiten.Text = strLabel;		//表示文字：路線部分表示開始時
			}
			finally
			{
				// Runs whether or not a query threw, so the connection is released on every path
				// out of the constructor.
				dbZ.Dispose();
			}

		}

		/////////////////////////////////////////////////////////////////////
		//	関数名	：	Dispose
		//	機能	：	Dispose
		/////////////////////////////////////////////////////////////////////
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if(disposing && components != null)
			{
 				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.lblJiten = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblJiten
			// 
			this.lblJiten.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblJiten.Location = new System.Drawing.Point(4, 4);
			this.lblJiten.Name = "lblJiten";
			this.lblJiten.Size = new System.Drawing.Size(216, 56);
			this.lblJiten.TabIndex = 0;
			this.lblJiten.Click += new System.EventHandler(this.lblJiten_Click);
			// 
			// frmDispJiten
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(224, 64);
			this.Controls.Add(this.lblJiten);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmDispJiten";
			this.ShowInTaskbar = false;
			this.Text = "frmDispJiten";
			this.Load += new System.EventHandler(this.frmDispJiten_Load);
			this.ResumeLayout(false);

		}
	
		/////////////////////////////////////////////////////////////////////
		//	関数名	：	frmDispJiten_Load
		//	機能	：	フォームロード時
		/////////////////////////////////////////////////////////////////////
		private void frmDispJiten_Load(object sender, System.EventArgs e)
		{
			// The window is placed 15 pixels in from the map control's right edge and 15 down from
			// its top; for example, with mc.Right 800 and the designer width 224, X becomes
			// 800-224-15 = 561.
			ActiveMap.Map.MapObject.MapCtrl mc = m_RsnCommon.MapCtrl1;
			//ウインドウ位置移動
			this.Location = new Point(
				mc.Right - this.Width-15,
				mc.Top + 15);
		}

		/// <summary>
		/// Wired up in InitializeComponent but empty, so clicking the label has no effect.
		/// </summary>
		private void lblJiten_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
