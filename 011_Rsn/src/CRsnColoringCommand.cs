/*
 * A base class for map colouring commands, plus a comparison-legend subclass. Create picks the
 * subclass from the colouring style and returns null for other styles. SetCommon must run before
 * Init, ShowNote, CheckPricesVals or SetColorLight, which all use m_RsnCommon. Init loads the
 * price thresholds and the transparency setting; GetNoteString turns the thresholds into legend
 * text, and ShowNote opens frmColorNote with those labels and colours. CColoringCommandMeta
 * replaces Init: it reads rate bands, builds seven labels and asks the user to choose one
 * comparison table.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using ActiveMap.Map.MapObject;
using Rsn.UIForm;

namespace Rsn
{
	public class CColoringCommand
	{
		#region 共通情報
		protected CRsnCommon m_RsnCommon;
		protected CEditFigure m_EditFigure;
		#endregion

		#region 地価色付けの為の共通情報
		protected Color[] m_UseColors;
		/// <summary>
		/// After Init, index 0 holds -1, followed by one price per table row; 12 entries are
		/// expected.
		/// </summary>
		protected int[] m_Kakakus;
		#endregion

		#region 地価凡例の為の共通情報
		#endregion

		#region 地価変動率の為の共通情報
		#endregion

		protected int m_ConnectLayerNo;
		protected NoteKind m_NoteKind;
		protected CColoringNoteInfo m_NoteInfo;
		/// <summary>刻曲線保持用複合変数</summary>
		protected CColoringData m_Data = null;

		protected EColoringObj m_ColoringObj;
		protected EColoringStyle m_ColoringStyle;
		protected EColoringArea m_ColoringArea;

		/// <summary>
		/// Called by ColoringExec; while it is null, ColoringExec does nothing.
		/// </summary>
		protected EnColorProc m_EnColor;
		protected bool m_bCancel;
		protected EnColorProcessProc procCreateRsnPrices;
		/// <summary>
		/// 255 is opaque and 128 is half transparent, as set by SetAlpha.
		/// </summary>
		public int m_Alpha = 255;
		#region アプリケーション間通信用の為の共通情報
		#endregion
		#region コンストラクト
		protected CColoringCommand(EColoringStyle style, EColoringObj Obj)
		{
			m_ColoringStyle = style;
			m_ColoringObj = Obj;
			m_bCancel = false;
			m_NoteInfo = new CColoringNoteInfo();
		}
		#endregion
		#region メソッド
		/// <summary>
		/// 色付けの方法からインスタンスを作成する
		/// </summary>
		/// <param name="Style"></param>
		/// <returns></returns>
		public static CColoringCommand Create(EColoringStyle Style,
			EColoringObj Obj)
		{
			CColoringCommand Command = null;
			// Both full-fill styles share one class, and both difference styles share another.
			switch(Style)
			{
				case EColoringStyle.FillDefault:
				case EColoringStyle.FillDefaultSzk:
					Command = new CColoringCommandFull(Style, Obj);
					break;
				case EColoringStyle.AddStick:
					Command = new CColoringCommandStick(Style, Obj);
					break;
				case EColoringStyle.CompDiff:
				case EColoringStyle.FillDefaultSzkCompDiff:
					Command = new CColoringCommandDiff(Style, Obj);
					break;
				case EColoringStyle.AddMeta:
					Command = new CColoringCommandMeta(Style, Obj);
					break;
				case EColoringStyle.FillMaxMin:
					Command = new CColoringCommandMaxMin(Style, Obj);
					break;
			}
			return Command;
		}
		//共通情報を持たせる
		public virtual NoteKind NoteKind
		{
			get{return NoteKind.Default;}
			set{}
		}
		//キャンセルされたか
		public bool IsCancel
		{
			get{return m_bCancel;}
		}

		/// <summary>
		/// 共通情報のセット
		/// </summary>
		/// <param name="Common"></param>
		public void SetCommon(CRsnCommon Common)
		{
			m_RsnCommon = Common;
			m_EditFigure = Common.EditFigure;
		}
		/// <summary>
		/// 再度対象地価の色付けを行う
		/// </summary>
		/// <param name="Data"></param>
		public void ReColoring(CColoringData Data)
		{

		}
		/// <summary>
		/// 色付けの開始
		/// </summary>
		public void ColoringStart()
		{
		}
		//アルファをセットする
		public void SetAlpha(bool bAlpha)
		{
			if(bAlpha)
			{
				m_Alpha = 255;
			}
			else
			{
				m_Alpha = 128;
			}
		}
		protected void SetMainMenu(bool flg)
		{
		}
		protected bool CheckPricesVals(CAMObjects ams, params object[] custom)
		{
			// An empty set shows a message, clears the status text and mode, restores layer
			// colours, and returns false so the caller stops.
			if(ams.Count == 0)
			{
				MessageBox.Show("色塗り対象の属性データがありません。","業務管理アプリケーション",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				m_RsnCommon.SetMainText("");
				m_RsnCommon.SetMode(OpMode.None);

				m_RsnCommon.EditFigure.SetULayerColorDefault();

				return false;
			}
			return true;
		}
		protected void SetColorLight()
		{
			m_RsnCommon.SetMapColorLight();
			m_EditFigure.SetULayerColorLight();
			m_EditFigure.SetULayerToFront(m_Data.LayerNo);
			m_EditFigure.bColorLight = true;
		}
		public frmColorNote ShowNote()
		{
			frmColorNote fReport = null;
			Color[] colors = GetColorArray();
			string[] notes = GetNoteString();

			fReport = new frmColorNote(colors, notes, m_NoteKind, m_RsnCommon);
			
			// Other colouring objects keep the form's default title.
			switch(m_ColoringObj)
			{
				case EColoringObj.ChkSymb:
					fReport.Text = "地価凡例";
					break;
				case EColoringObj.HjnSymb:
					fReport.Text = "標準宅地価格凡例";
					break;
				case EColoringObj.SzkLine:
				case EColoringObj.ReadSzkLine:
					fReport.Text = "相続税路線価凡例";
					break;
			}
			fReport.Owner = m_RsnCommon.MainForm;

			fReport.Show();
			fReport.Activate();
			m_RsnCommon.ColoringConf.Visible = true;

			return fReport;
		}
		public void NoteClose()
		{
		}

		/// <summary>
		/// 色付け最初の最初の初期化
		/// 場所移動 m_Kakakus 初期化処理
		/// 場所、種類によって最大値/最小値が違うのでその関係
		/// </summary>
		public virtual void Init()
		{
			// The source table depends on whether this is SzkLine.
			string sql = "SELECT 価格,差額,FillColor, FillDiffColor FROM ";
			string constr = CRsnCommon.GetRsnConStr();

			System.Data.DataTable table = null;
			switch(m_ColoringObj)
			{
				case EColoringObj.SzkLine:
					sql += "S_相続価格色塗り";
					break;
				default:
					sql += "S_価格色塗り";
					break;
			}
			table = CRsnCommon.GetDataTable(sql,constr);
			// FillDiffColor in the first row gives 1 for opaque, 0 for translucent, and any other
			// value also for opaque. SzkLine skips this and keeps the current m_Alpha, which
			// starts at 255. The table must contain at least one row.
			if(m_ColoringObj != EColoringObj.SzkLine)
			{
				if(Convert.ToInt32(table.Rows[0][3]) == 1)
				{
					SetAlpha(true);
				}
				else if(Convert.ToInt32(table.Rows[0][3]) == 0)
				{
					SetAlpha(false);
				}
				else
				{
					SetAlpha(true);
				}
			}

			System.Collections.ArrayList ary1 = new System.Collections.ArrayList();
			// The leading -1 makes m_Kakakus[i] the lower bound and m_Kakakus[i+1] the upper bound
			// of band i.
			ary1.Add(-1);
			foreach(System.Data.DataRow dr in table.Rows)
			{
				ary1.Add(Convert.ToInt32(dr[0]));
			}
			m_Kakakus = (int[])ary1.ToArray(typeof(int));
			// A wrong count only shows a message, and m_Kakakus is kept.
			if(m_Kakakus.Length != 12)
			{
				MessageBox.Show("価格範囲の取得に失敗しました。","路線価等情報公開システムVer4.00",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// 色付けの開始
		/// </summary>
		public virtual void Start()
		{
		}

		/// <summary>
		/// コマンド関数
		/// </summary>
		/// <returns></returns>
		public virtual void ColoringExec(CAMObjects ams, UFigureType type, object [] custum)
		{
			if(m_EnColor != null)
			{
				m_EnColor(ams, type, custum);
			}
		}
		public virtual void SetColor()
		{
		}
		protected virtual Color[] GetColorArray()
		{
			m_NoteInfo.SetRsnPriceColors(255);

			return m_NoteInfo.DefaultColorArray;
		}
		protected virtual string[] GetNoteString()
		{
			// With m_Kakakus = [-1, 100, 200, …], band 0 reads ":100 以下". Band 10 uses
			// m_Kakakus[10]+1 with 以上, so the last row's price does not appear. This needs at
			// least 11 entries.
			string[] notes = new string[11];
			for(int i=0; i<11; i++)
			{
				string note = ":" +
					m_Kakakus[i+1].ToString() + " 以下";
				if(i==10)
				{
					note = ":" +
						(m_Kakakus[i]+1).ToString() + " 以上";
				}
				notes[i] = note;
			}
			return notes;
		}
		#endregion

		#region public プロパティ
		#endregion
	}

	//--------------------------------------//
	//比較凡例情報クラス　※追加編集で使用
	//--------------------------------------//
	public class CColoringCommandMeta : CColoringCommand
	{
		#region 地価比較の為の共通情報
		private string[] m_MetaNote;
		private double[] m_Miman;
		private double[] m_Ijou;
		/// <summary>
		/// Only slot 0 is filled, with the table name chosen in Init.
		/// </summary>
		private string[] m_SelectKoujis = new string[3];
		#endregion

		public CColoringCommandMeta(EColoringStyle style, EColoringObj Obj):base(style,Obj)
		{
			m_NoteKind = NoteKind.Meta;
		}
		public override void Init()
		{
			string constr = CRsnCommon.GetRsnConStr();
			//地価変動率テーブルから選択されたパターンに対してのデータを取得
			string sql = "SELECT 以上, 未満 FROM S_地価変動率";
			OleDbConnection odcon = new OleDbConnection(constr);
			try
			{
				System.Collections.ArrayList aryGreater = new System.Collections.ArrayList();
				System.Collections.ArrayList aryLess = new System.Collections.ArrayList();
				OleDbCommand odcommand = new OleDbCommand(sql,odcon);

				odcon.Open();
				OleDbDataReader odreader = null;
				try
				{
					odreader = odcommand.ExecuteReader();
					while(odreader.Read())
					{
						aryGreater.Add(odreader.GetDouble(0));
						aryLess.Add(odreader.GetDouble(1));
					}
				}
				finally
				{
					odreader.Close();
				}

				// Reading needs at least seven rows. Row 0 becomes a lower bound only, row 6 an
				// upper bound only, row 3 a single value, and the rest ranges.
				m_MetaNote = new string[7];
				for(int i = 0;i < 7;i++)
				{
					switch(i)
					{
						case 0:
							m_MetaNote[i] = aryGreater[i].ToString() + "％以上";
							break;
						case 6:
							m_MetaNote[i] = aryLess[i].ToString() + "％未満";
							break;
						case 3:
							m_MetaNote[i] = aryGreater[i].ToString() + "％";
							break;
						default:
							m_MetaNote[i] = aryGreater[i].ToString() + "％以上" + aryLess[i].ToString() + "％未満";
							break;
					}
				}
				// The stored bound arrays run in reverse row order, unlike the labels.
				aryGreater.Reverse();
				aryLess.Reverse();

				m_Ijou = (double[])aryGreater.ToArray(typeof(double));
				m_Miman = (double[])aryLess.ToArray(typeof(double));

				System.Collections.IDictionary hash = new System.Collections.Hashtable();
				System.Collections.Specialized.StringCollection strcoll = new System.Collections.Specialized.StringCollection();

				OleDbConnection adocon = new OleDbConnection(CRsnCommon.GetConStr(m_RsnCommon.EditCityCode));

				try
				{
					adocon.Open();

					System.Data.DataTable tablemaster = adocon.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,
						new object[] { null, null, null, "TABLE" });
					foreach(System.Data.DataRow drow in tablemaster.Rows)
					{
						if(drow[2].ToString().Length >= 8)
						{
							if(drow[2].ToString().Substring(0, 8) == "M_CHIKA_")
							{
								strcoll.Add(drow[2].ToString());
							}
							if(drow[2].ToString().Substring(0, 7) == "M_KOUJI")
							{
								strcoll.Add(drow[2].ToString());
							}
						}
					}

					OleDbCommand command = adocon.CreateCommand();
					try
					{
						// Each table's first non-null survey year becomes the key for that table's
						// name. If the two years are equal or missing, Add throws, the catch shows
						// the error, and the map is left partly filled.
						foreach(string mtable in new string[]{"M_KOUJI2", "M_KOUJI3"})
						{
							command.CommandText = "SELECT " + "調査年" + " FROM " + mtable + " WHERE " + "調査年" + " IS NOT NULL";
							string keyname = (string)command.ExecuteScalar();
							hash.Add(keyname, mtable);
						}
					}
					finally
					{
						if(command != null)
						{
							((IDisposable)command).Dispose();
						}
					}
				}
				catch(System.Exception ex)
				{
					CRsnCommon.ShowErrMessage(ex);
				}
				finally
				{
					adocon.Close();
					adocon.Dispose();
				}

				m_NoteKind = NoteKind.Meta;

				frmChikaComparison frm = new frmChikaComparison(hash);
				try
				{
					bool judge = true;
					// The dialog repeats until OK is pressed with exactly one year checked; any
					// other result returns and leaves m_SelectKoujis unchanged.
					while(judge)
					{
						if(frm.ShowDialog() != DialogResult.OK)
						{
							return;
						}
						if(frm.lstNendo.CheckedIndices.Count != 1)
						{
							MessageBox.Show("比較を行う1項目を選んでください。","路線価等情報公開システムVer4.00",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						}
						else
						{
							judge = false;
						}
					}
					foreach(string key in frm.lstNendo.CheckedItems)
					{
						m_SelectKoujis[0] = hash[key].ToString();
					}
				}
				finally
				{
					if(frm != null)
					{
						((IDisposable)frm).Dispose();
					}
				}
			}
			finally
			{
				if(odcon != null)
				{
					((IDisposable)odcon).Dispose();
				}
			}
		}
		protected override string[] GetNoteString()
		{
			// Returns the seven labels that Init built.
			return m_MetaNote;
		}
	}
}
