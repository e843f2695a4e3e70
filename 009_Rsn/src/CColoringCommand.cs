/*
 * Base for the map coloring commands. Create picks a subclass from the requested style, and
 * callers then pass the shared CRsnCommon in through SetCommon before any method that touches the
 * main form, the map editor or m_Data. Init reads price bands from a settings table into m_Kakakus
 * and sets the fill alpha. ShowNote builds the legend form from GetColorArray and GetNoteString,
 * and ColoringExec hands work to whatever m_EnColor a subclass has assigned. Subclasses override
 * Init, the legend text and the colors.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// 色塗りコマンドの基底クラス
	/// </summary>
	public class CColoringCommand
	{
		protected CRsnCommon m_RsnCommon = null;				//処理クラス概要
		protected CEditFigure m_EditFigure = null;				//地図の編集クラス　m_RsnCommonから取っている

		protected System.Drawing.Color[] m_UseColors;			//コントロールで使用される色の配列
		public int m_Alpha = 255;								//塗りつぶし色のアルファ値

		/// <summary>
		/// Band limits filled by Init: a leading -1, then the 価格 column of every row in the order
		/// the query returns them.
		/// </summary>
		protected int[] m_Kakakus;

		protected int  m_ConnectLayerNo;							//色塗りレイヤ番号
		/// <summary>
		/// Legend kind passed to frmColorNote by ShowNote; subclass constructors set it, and it is
		/// separate from the NoteKind property.
		/// </summary>
		protected NoteKind m_NoteKind = NoteKind.Default;			//凡例フォームの種類
		protected CColoringNoteInfo m_NoteInfo;
		protected CColoringData m_Data;							//色塗りデータクラス

		protected EColoringObj m_ColoringObj;					//色塗り対象
		protected EColoringStyle m_ColoringStyle;				//色塗りstyle
		protected EColoringArea m_ColoringArea;					//図面の中の、色塗り範囲		

		/// <summary>
		/// Stays null unless a subclass assigns it, in which case ColoringExec does nothing.
		/// </summary>
		protected EnColorProc m_EnColor;						//色塗りを実際に行うメソッド
        protected bool m_bCancel;		//色塗り中止のフラグ

		protected EnColorProcessProc procCreateRsnPrices;
		
		/// <summary>
		///  Style：画面から要求される色塗りの種類
		///  Obj：色塗り対象物の種類
		/// </summary>
		/// <param name="style"></param>
		/// <param name="Obj"></param>
		protected CColoringCommand(EColoringStyle style, EColoringObj Obj)
		{
			m_ColoringStyle = style;
			m_ColoringObj = Obj;
			m_bCancel = false;
			m_NoteInfo = new CColoringNoteInfo();
		}


		///<summary>
		///  色塗りObject生成ルーチン
		///  Style：画面から要求される色塗りの種類
		///  Obj：色塗り対象物の種類
		///</summary>		
		public static CColoringCommand Create(EColoringStyle Style, EColoringObj Obj)
		{
			// Styles not listed below leave cClass null, so the caller gets null back.
			CColoringCommand cClass = null;
			switch (Style)
			{
				case EColoringStyle.FillDefaultSzk:
				case EColoringStyle.FillDefault:
					cClass = new CColoringCommandFull(Style, Obj);
					break;
				case EColoringStyle.AddStick:
					cClass = new CColoringCommandStick(Style, Obj);
					break;
				case EColoringStyle.CompDiff:
				case EColoringStyle.FillDefaultSzkCompDiff:
					cClass = new CColoringCommandDiff(Style, Obj);
					break;
				case EColoringStyle.AddMeta:
					cClass = new CColoringCommandMeta(Style, Obj);;
					break;
				case EColoringStyle.FillMaxMin:
					cClass = new CColoringCommandMaxMin(Style, Obj);
					break;
			}

			return cClass;
		}
		
		//NoteKind属性
		public virtual NoteKind NoteKind
		{
			// Always reports Default at this level and the setter discards its value; ShowNote
			// reads the m_NoteKind field instead.
			get
			{
				return NoteKind.Default;
			}
			set
			{
			}
		}
		//中止フラグ
		public bool IsCancel
		{
			get
			{
				return this.m_bCancel;
			}
		}
		
		///<summary>
		///  CRsnCommonのプロパティを設定する
		///</summary>
		public void SetCommon(CRsnCommon Common)
		{
			// Must run before SetMainMenu, CheckPricesVals, SetColorLight or ShowNote, which all
			// dereference m_RsnCommon or m_EditFigure.
			m_RsnCommon = Common;
			m_EditFigure = Common.EditFigure;
		}


		//再色塗り
		public void ReColoring(CColoringData Data)
		{
		}

		public void ColoringStart()
		{

		}

		//アルファ値
		public void SetAlpha(bool bAlpha)
		{
			// true gives an opaque fill (255), false a half-transparent one (128).
			if (bAlpha) m_Alpha = 255;
			else m_Alpha = 128;
		}

		///<summary>
		///  メニューのサブメニューのEnabledを設定する
		///</summary>
		protected void SetMainMenu(bool flg)
		{
			m_RsnCommon.MainForm.SetMenuColorMode(flg);
		}

		protected bool CheckPricesVals(CAMObjects ams, params object[] custom)
		{
			// An empty object set shows a notice, clears the status text and mode, and restores
			// the default layer colors; the caller gets false and should stop coloring.
			if (ams.Count == 0)
			{
				MessageBox.Show( "色塗り対象の属性データがありません。",
					"業務管理アプリケーション",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information );

				m_RsnCommon.SetMainText( "" );
				m_RsnCommon.SetMode( OpMode.None );

				m_RsnCommon.EditFigure.SetULayerColorDefault();
				return false;
			}

			return true;
		}

		/// <summary>
		/// 選択していない色を薄く表示する
		/// </summary>
		protected void SetColorLight()
		{
			m_RsnCommon.SetMapColorLight();
			m_EditFigure.SetULayerColorLight();
			// Needs m_Data assigned first; its layer is brought in front of the faded layers.
			m_EditFigure.SetULayerToFront( m_Data.LayerNo );
			m_EditFigure.bColorLight = true;
		}

		public UIForm.frmColorNote ShowNote()
		{
			UIForm.frmColorNote frmNote = null;

			// Both arrays come from virtual methods, so a subclass changes the legend by
			// overriding them.
			System.Drawing.Color[] UseColors = this.GetColorArray();
			string[] arrNoteString = this.GetNoteString();

			frmNote = new UIForm.frmColorNote( UseColors, arrNoteString, m_NoteKind, m_RsnCommon );
			// Object kinds not listed keep the form's own title.
			switch( m_ColoringObj )
			{
				case EColoringObj.ChkSymb:
					frmNote.Text = "地価凡例";
					break;
				case EColoringObj.HjnSymb:
					frmNote.Text = "標準宅地価格凡例";
					break;
				case EColoringObj.SzkLine:
				case EColoringObj.ReadSzkLine:
					frmNote.Text = "相続税路線価凡例";
					break;
			}

			frmNote.Owner = (Form)m_RsnCommon.MainForm;
			frmNote.Show();
			frmNote.Activate();

			m_RsnCommon.ColoringConf.Visible = true;

			return frmNote;
		}

		public void NoteClose()
		{

		}

		public virtual void Init()
		{
			string sql = "SELECT 価格,差額,FillColor, FillDiffColor FROM ";
			string strConStr = CRsnCommon.GetRsnConStr();
			DataTable dt = null;
			
			// SzkLine reads the inheritance-tax price table; every other object reads the general
			// price table.
			if( m_ColoringObj == EColoringObj.SzkLine) sql += "S_相続価格色塗り";
			else sql += "S_価格色塗り";
			
			dt = CRsnCommon.GetDataTable( sql, strConStr );

			if( m_ColoringObj != EColoringObj.SzkLine )
			{
				// Column 3 is FillDiffColor of the first row: 1 gives an opaque fill, 0 a
				// half-transparent one, and any other value opaque. With no rows, Rows[0] throws.
				if( Convert.ToInt32( dt.Rows[0][3] ) == 1 ) SetAlpha( true );
				else if( Convert.ToInt32( dt.Rows[0][3] ) == 0 ) SetAlpha( false );
				else SetAlpha( true );
			}

			ArrayList al = new ArrayList();
			// The -1 sentinel sits at index 0, so band i's upper limit is m_Kakakus[i+1]; eleven
			// rows give the expected length of 12.
			al.Add( -1 );
			foreach( DataRow reader in dt.Rows )
			{
				al.Add( System.Convert.ToInt32( reader[0] ) );
			}	

			m_Kakakus = (int[])al.ToArray( typeof( int ) );

			// The message box does not stop the method; GetNoteString indexes up to m_Kakakus[11]
			// and leaves the labels of missing bands empty if fewer than 11 rows were read.
			if( m_Kakakus.Length != 12 )
			{
				MessageBox.Show( "価格範囲の取得に失敗しました。", 
					"シミュレーションプログラム",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information );
			}
		}
		
		public virtual void Start()
		{
		}



		public virtual void ColoringExec(CAMObjects ams, UFigureType type, object[] custum)
		{
			if( m_EnColor != null )
			{
				m_EnColor( ams, type, custum );
			}
		}

		//色だけ再指定
		public virtual void SetColor()
		{
		}

		protected virtual Color[] GetColorArray()
		{
			// Always fills with alpha 255, whatever m_Alpha holds.
			m_NoteInfo.SetRsnPriceColors( 255 );

			return m_NoteInfo.DefaultColorArray;
		}

		protected virtual string[] GetNoteString()
		{
			//色の説明文
			string[] Item = new string[11];

			for( int i = 0 ; i < 11 ; i ++ )
			{
				if( i + 1 >= m_Kakakus.Length ) { Item[i] = ""; continue; }
				// With prices 100, 200 … 1100 the array is [-1, 100, …, 1100], and labels 0 to 9
				// read ":100 以下" through ":1000 以下".
				string strNo = ":" + m_Kakakus[i+1].ToString()  + " 以下";
				// The last label is one above the tenth limit, so 1000 gives ":1001 以上"; the
				// eleventh row's value never appears in a label.
				if( i == 10 ) strNo = ":" + ( m_Kakakus[i] + 1 ).ToString() + " 以上";

				Item[i] = strNo;
			}

			return Item;
		}
	}
}
