/*
 * Shows a color legend window for map coloring, where each row pairs a swatch box with a text
 * label, stacked vertically at a fixed pitch. Either constructor builds the rows for one NoteKind,
 * taking colors and texts from a CRsnColoring or from caller-supplied arrays. Line swatches paint
 * a 3-pixel horizontal stroke in their color, while Meta swatches draw a metafile loaded from the
 * WMF folder on every paint. On load the form places itself relative to the map control and
 * registers itself in static m_Single, which HideSingle, ShowSingle and the closing handler use to
 * hide and reshow one shared window.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
namespace Rsn.UIForm {
	/// <summary>
	/// frmColorNote の概要の説明です。
	/// </summary>
	public class frmColorNote : System.Windows.Forms.Form {
		/// <summary>
		/// True while the shared legend is visible; set on load and by ShowSingle, cleared by
		/// HideSingle and by a user close of the shared instance.
		/// </summary>
		public static bool IsShowNote;
		/// <summary>
		/// The most recently loaded legend; null until some instance's Load has run, so HideSingle
		/// and ShowSingle depend on that having happened first.
		/// </summary>
		public static frmColorNote m_Single;
		private System.ComponentModel.Container components;
		/// <summary>
		/// One swatch per row, index-aligned with lbls; the element type is RsnNotePicturebox or
		/// RsnMetaNotePicturebox depending on the mode.
		/// </summary>
		private PictureBox[] pbxs;
		private Label[] lbls;
		private RichTextBox[] txts;
		private int[] Cnts;
		private CRsnCommon m_RsnCommon;



		/// <summary>
		/// Builds rows from the coloring object: row i takes its color from RsnColor[i] (or
		/// MaxMinColor(i)) and its text from that object's note arrays. If mode matches none of the
		/// branches, only the designer layout is applied and the row arrays stay null.
		/// </summary>
		public frmColorNote( CRsnColoring RsnColor, NoteKind mode, CRsnCommon cmn ) {
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();
			m_RsnCommon=cmn;
			// ctnt is the row count for the mode; sy is the top of the current row, starting at 5
			// pixels and advancing by the row pitch after each row.
			int ctnt,sy;
			if( mode==NoteKind.Kakaku ) {
				ctnt=11;
				this.pbxs=new RsnNotePicturebox[ctnt];
				this.lbls=new Label[ctnt];
				this.Cnts=new int[ctnt];
				// Height is pitch times rows plus 23: for 11 rows of 50 pixels this gives 573.
				this.Size=new Size( 200,50*ctnt+23 );
				sy=5;
				for( int i=0; i<this.pbxs.Length; i++ ) {	//ColorBox生成
					this.pbxs[i] = new RsnNotePicturebox( RsnColor[i] );
					this.pbxs[i].Paint+=new System.Windows.Forms.PaintEventHandler( this.frmColorNote_Paint );
					this.pbxs[i].Parent = this;
					this.pbxs[i].BackColor=Color.White;
					this.pbxs[i].Size = new System.Drawing.Size( 65, 40 );
					this.pbxs[i].Location = new System.Drawing.Point( 10, sy );
					this.pbxs[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.pbxs[i]);
					this.lbls[i]=new Label();		//Label配置
					this.lbls[i].TextAlign=ContentAlignment.MiddleLeft;
					this.lbls[i].Font=new System.Drawing.Font("ＭＳ ゴシック",10f);
					this.lbls[i].Parent=this;
					this.lbls[i].Size=new Size(140,40);
					this.lbls[i].Location=new Point(81,sy);
					string s="";
					// Without KakakuNote every label stays empty. Otherwise row i shows the bound
					// KakakuNote[i+1] followed by 以下, e.g. row 0 uses KakakuNote[1]; the last row
					// (i=10) instead shows KakakuNote[10]+1 followed by 以上, so KakakuNote needs at
					// least 11 entries.
					if( RsnColor.KakakuNote!=null ) {
						s=":"+CRsnCommon.KakakuSenTaniEx(RsnColor.KakakuNote[i+1].ToString())+" 以下";
						if( i==ctnt-1 ) {
							s=":"+CRsnCommon.KakakuSenTaniEx((RsnColor.KakakuNote[i]+1).ToString())+" 以上";
						}
					}
					this.lbls[i].Text=s;
					this.lbls[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.lbls[i]);
					sy+=50;
				}
			} else if( mode==NoteKind.Meta ) {
				ctnt=7;
				this.pbxs=new RsnMetaNotePicturebox[ctnt];
				this.lbls=new Label[ctnt];
				this.Cnts=new int[ctnt];
				// Meta rows use a 40-pixel pitch, so 7 rows give a height of 303.
				this.Size=new Size( 220,40*ctnt+23 );
				sy=5;
				for( int i=0; i<this.pbxs.Length; i++ ) {	//ColorBox生成
					// Index 6-i reverses the order: row 0 shows the last file in
					// RsnMetaNotePicturebox's list and row 6 the first, while labels take
					// m_MetaNote in row order.
					this.pbxs[i] = new RsnMetaNotePicturebox( 6-i );
					this.pbxs[i].Parent = this;
					this.pbxs[i].BackColor=Color.White;
					this.pbxs[i].Size = new System.Drawing.Size( 35, 30 );
					this.pbxs[i].Location = new System.Drawing.Point( 10, sy );
					this.pbxs[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.pbxs[i]);
					this.lbls[i]=new Label();		//Label配置
					this.lbls[i].TextAlign=ContentAlignment.MiddleLeft;
					this.lbls[i].Font=new System.Drawing.Font("ＭＳ ゴシック",10f);
					this.lbls[i].Parent=this;
					this.lbls[i].Size=new Size(140,30);
					this.lbls[i].Location=new Point(60,sy);
					string s=RsnColor.m_MetaNote[i];
					this.lbls[i].Text=s;
					this.lbls[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.lbls[i]);
					sy+=40;
				}
			} else if( mode==NoteKind.Diff ) {
				ctnt=11;
				this.pbxs=new RsnNotePicturebox[ctnt];
				this.lbls=new Label[ctnt];
				this.txts=new RichTextBox[ctnt];
				this.Cnts=new int[ctnt];
				// Width scales with the character count of the first m_SagakuNote string at 19
				// pixels per character, so a 10-character note gives a 190-pixel form, while each
				// label gets 32 per character (320).
				this.Size=new Size( RsnColor.m_SagakuNote[0].Length*19,50*ctnt+23 );
				sy=5;
				for( int i=0; i<this.pbxs.Length; i++ ) {	//ColorBox生成
					this.pbxs[i] = new RsnNotePicturebox( RsnColor[i] );
					this.pbxs[i].Paint+=new System.Windows.Forms.PaintEventHandler( this.frmColorNote_Paint );
					this.pbxs[i].Parent = this;
					this.pbxs[i].BackColor=Color.White;
					this.pbxs[i].Size = new System.Drawing.Size( 65, 40 );
					this.pbxs[i].Location = new System.Drawing.Point( 10, sy );
					this.pbxs[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.pbxs[i]);
					this.lbls[i]=new Label();		//Label配置
					this.lbls[i].TextAlign=ContentAlignment.MiddleLeft;
					this.lbls[i].Font=new System.Drawing.Font("ＭＳ ゴシック",10f);
					this.lbls[i].Parent=this;
					this.lbls[i].Size=new Size(RsnColor.m_SagakuNote[0].Length*32,40);
					this.lbls[i].Location=new Point(81,sy);
					string s=RsnColor.m_SagakuNote[i];
					// Only the last row gets 以上 appended, marking the top band as open-ended.
					if( i==ctnt-1 ) {
						s=RsnColor.m_SagakuNote[i].ToString()+"以上";
					}
					this.lbls[i].Text=s;
					this.lbls[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.lbls[i]);
					sy+=50;
				}
			} else if( mode==NoteKind.MaxMin ) {
				// Two rows, one per entry of MaxMinColor and MaxMinNote; height is 50*2+23 = 123.
				ctnt=2;
				this.pbxs=new RsnNotePicturebox[ctnt];
				this.lbls=new Label[ctnt];
				this.Cnts=new int[ctnt];
				this.Size=new Size( 220, 50*ctnt+23 );
				sy=5;
				for( int i=0; i<this.pbxs.Length; i++ ) {	//ColorBox生成
					this.pbxs[i] = new RsnNotePicturebox( RsnColor.MaxMinColor(i) );
					this.pbxs[i].Paint+=new System.Windows.Forms.PaintEventHandler( this.frmColorNote_Paint );
					this.pbxs[i].Parent = this;
					this.pbxs[i].BackColor=Color.White;
					this.pbxs[i].Size = new System.Drawing.Size( 65, 40 );
					this.pbxs[i].Location = new System.Drawing.Point( 10, sy );
					this.pbxs[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.pbxs[i]);
					this.lbls[i]=new Label();		//Label配置
					this.lbls[i].TextAlign=ContentAlignment.MiddleLeft;
					this.lbls[i].Font=new System.Drawing.Font("ＭＳ ゴシック",10f);
					this.lbls[i].Parent=this;
					this.lbls[i].Size=new Size(160,40);
					this.lbls[i].Location=new Point(81,sy);
					string s=RsnColor.MaxMinNote[i];
					this.lbls[i].Text=s;
					this.lbls[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.lbls[i]);
					sy+=50;
				}
			}
		}
		/// <summary>
		/// Same layout as the other constructor, but row colors and texts come straight from aColor
		/// and aText, which must hold at least as many entries as the mode's row count (11, 7 or 2;
		/// Meta ignores aColor).
		/// </summary>
		public frmColorNote( Color[] aColor, string[] aText, NoteKind mode, CRsnCommon cmn ) {
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();
			m_RsnCommon=cmn;
			int ctnt,sy;
			if( mode==NoteKind.Kakaku ) {
				ctnt=11;
				this.pbxs=new RsnNotePicturebox[ctnt];
				this.lbls=new Label[ctnt];
				this.Cnts=new int[ctnt];
				this.Size=new Size( 200,50*ctnt+23 );
				sy=5;
				for( int i=0; i<this.pbxs.Length; i++ ) {	//ColorBox生成
					this.pbxs[i] = new RsnNotePicturebox( aColor[i] );
					this.pbxs[i].Paint+=new System.Windows.Forms.PaintEventHandler( this.frmColorNote_Paint );
					this.pbxs[i].Parent = this;
					this.pbxs[i].BackColor=Color.White;
					this.pbxs[i].Size = new System.Drawing.Size( 65, 40 );
					this.pbxs[i].Location = new System.Drawing.Point( 10, sy );
					this.pbxs[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.pbxs[i]);
					this.lbls[i]=new Label();		//Label配置
					this.lbls[i].TextAlign=ContentAlignment.MiddleLeft;
					this.lbls[i].Font=new System.Drawing.Font("ＭＳ ゴシック",10f);
					this.lbls[i].Parent=this;
					this.lbls[i].Size=new Size(140,40);
					this.lbls[i].Location=new Point(81,sy);
					this.lbls[i].Text=aText[i];
					this.lbls[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.lbls[i]);
					sy+=50;
				}
			} else if( mode==NoteKind.Meta ) {
				ctnt=7;
				this.pbxs=new RsnMetaNotePicturebox[ctnt];
				this.lbls=new Label[ctnt];
				this.Cnts=new int[ctnt];
				this.Size=new Size( 220,40*ctnt+23 );
				sy=5;
				for( int i=0; i<this.pbxs.Length; i++ ) {	//ColorBox生成
					this.pbxs[i] = new RsnMetaNotePicturebox( 6-i );
					this.pbxs[i].Parent = this;
					this.pbxs[i].BackColor=Color.White;
					this.pbxs[i].Size = new System.Drawing.Size( 35, 30 );
					this.pbxs[i].Location = new System.Drawing.Point( 10, sy );
					this.pbxs[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.pbxs[i]);
					this.lbls[i]=new Label();		//Label配置
					this.lbls[i].TextAlign=ContentAlignment.MiddleLeft;
					this.lbls[i].Font=new System.Drawing.Font("ＭＳ ゴシック",10f);
					this.lbls[i].Parent=this;
					this.lbls[i].Size=new Size(140,30);
					this.lbls[i].Location=new Point(60,sy);
					string s=aText[i];
					this.lbls[i].Text=s;
					this.lbls[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.lbls[i]);
					sy+=40;
				}
			} else if( mode==NoteKind.Diff ) {
				ctnt=11;
				this.pbxs=new RsnNotePicturebox[ctnt];
				this.lbls=new Label[ctnt];
				this.txts=new RichTextBox[ctnt];
				this.Cnts=new int[ctnt];
				// Here width scales with the number of strings in aText, not their length: 11
				// strings give 209 pixels, while label width still uses the first string's length
				// times 32.
				this.Size=new Size( aText.Length*19,50*ctnt+23 );
				sy=5;
				for( int i=0; i<this.pbxs.Length; i++ ) {	//ColorBox生成
					this.pbxs[i] = new RsnNotePicturebox( aColor[i] );
					this.pbxs[i].Paint+=new System.Windows.Forms.PaintEventHandler( this.frmColorNote_Paint );
					this.pbxs[i].Parent = this;
					this.pbxs[i].BackColor=Color.White;
					this.pbxs[i].Size = new System.Drawing.Size( 65, 40 );
					this.pbxs[i].Location = new System.Drawing.Point( 10, sy );
					this.pbxs[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.pbxs[i]);
					this.lbls[i]=new Label();		//Label配置
					this.lbls[i].TextAlign=ContentAlignment.MiddleLeft;
					this.lbls[i].Font=new System.Drawing.Font("ＭＳ ゴシック",10f);
					this.lbls[i].Parent=this;
					this.lbls[i].Size=new Size(aText[0].Length*32,40);
					this.lbls[i].Location=new Point(81,sy);
					string s=aText[i];
					// The last row is wrapped as ':' + text + 以上; the other rows show aText
					// unchanged.
					if( i==ctnt-1 ) {
						s=":"+aText[i].ToString()+"以上";
					}
					this.lbls[i].Text=s;
					this.lbls[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.lbls[i]);
					sy+=50;
				}
			} else if( mode==NoteKind.MaxMin ) {
				ctnt=2;
				this.pbxs=new RsnNotePicturebox[ctnt];
				this.lbls=new Label[ctnt];
				this.Cnts=new int[ctnt];
				this.Size=new Size( 220,50*ctnt+23 );
				sy=5;
				for( int i=0; i<this.pbxs.Length; i++ ) {	//ColorBox生成
					this.pbxs[i] = new RsnNotePicturebox( aColor[i] );
					this.pbxs[i].Paint+=new System.Windows.Forms.PaintEventHandler( this.frmColorNote_Paint );
					this.pbxs[i].Parent = this;
					this.pbxs[i].BackColor=Color.White;
					this.pbxs[i].Size = new System.Drawing.Size( 65, 40 );
					this.pbxs[i].Location = new System.Drawing.Point( 10, sy );
					this.pbxs[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.pbxs[i]);
					this.lbls[i]=new Label();		//Label配置
					this.lbls[i].TextAlign=ContentAlignment.MiddleLeft;
					this.lbls[i].Font=new System.Drawing.Font("ＭＳ ゴシック",10f);
					this.lbls[i].Parent=this;
					this.lbls[i].Size=new Size(160,40);
					this.lbls[i].Location=new Point(81,sy);
					string s=aText[i];
					this.lbls[i].Text=s;
					this.lbls[i].Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					this.Controls.Add(this.lbls[i]);
					sy+=50;
				}
			}

		}
		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 12 );
			this.ClientSize = new System.Drawing.Size( 178, 413 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmColorNote";
			this.ShowInTaskbar=false;
			this.Text = "路線価凡例";
			this.Load += new System.EventHandler( this.frmColorNote_Load );
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.frmColorNote_FormClosing );
			this.Paint+=new System.Windows.Forms.PaintEventHandler( this.frmColorNote_Paint );
		}
		#endregion
		/// <summary>
		/// Requires m_Single to have been set by a completed Load; hides without disposing so
		/// ShowSingle can bring the same window back.
		/// </summary>
		public static void HideSingle () {
			m_Single.Hide();
			frmColorNote.IsShowNote=false;
		}
		public static void ShowSingle () {
			m_Single.Show();
			frmColorNote.IsShowNote=true;
		}
		private void frmColorNote_Paint( object sender, PaintEventArgs e ) {

		}
		private void frmColorNote_FormClosing( object sender, FormClosingEventArgs e ) {
			// A user close of the shared instance is cancelled and turned into a hide, keeping the
			// form alive for ShowSingle; other close reasons, or closing a non-shared instance,
			// proceed normally.
			if( e.CloseReason==CloseReason.UserClosing && m_Single==this ) {
				e.Cancel=true;
				this.Hide();
				IsShowNote=false;
			}
		}
		private void frmColorNote_Load( object sender, System.EventArgs e ) {
			//メインコントロール位置に置く
			MapCtrl ctrl=(MapCtrl)m_RsnCommon.MapCtrl1;
			// The point (Left, Bottom) of the map control is converted with its PointToScreen, and
			// the form's top is set its own height plus 50 pixels above the result, e.g. a
			// converted Y of 800 and height 573 give 177.
			Point pos=new Point( ctrl.Left, ctrl.Bottom );
			pos=ctrl.PointToScreen(pos);
			this.Location=new Point( pos.X, pos.Y-this.Height-50);

			// Registering here means whichever legend loaded last becomes the shared instance used
			// by HideSingle, ShowSingle and the closing handler.
			m_Single=this;
			IsShowNote=true;

		}
	}

	public class RsnNotePicturebox : PictureBox {
		private Color m_RsnColor;
		public RsnNotePicturebox( Color NoteColor ) : base() {
			this.m_RsnColor=NoteColor;
		}
		protected override void OnPaint( PaintEventArgs e ) {
			Pen pen=new Pen(this.m_RsnColor);
			pen.Width=3;
			// Draws the 3-pixel line across the full width at half the height, e.g. y=20 in a
			// 40-pixel box.
			e.Graphics.DrawLine( pen, 0, this.Height/2, this.Width, this.Height/2 );
		}
	}

	/// <summary>
	/// Picture_META.cs の概要の説明です
	/// </summary>
	public class RsnMetaNotePicturebox:PictureBox {
		//表示するメタファイルのリスト(より高いレベルから順番に並べておく)
		private string[] m_WmfFilename={ "UD007.wmf","UD006.wmf","UD005.wmf","UD004.wmf","UD003.wmf","UD002.wmf","UD001.wmf" };
		/// <summary>
		/// Index into m_WmfFilename chosen by the caller; values outside 0 to 6 make loading fail
		/// and leave the box blank.
		/// </summary>
		private int m_idx;
		public RsnMetaNotePicturebox( int index ) : base() {
			this.m_idx=index;
		}
		protected override void OnPaint ( PaintEventArgs e ) {
			//持たせたWMFファイルを表示
			using( Metafile image=OpneWmf( m_idx ) ) {
				// The metafile is reloaded on every paint and disposed at the end of the using
				// block; a null from a failed load draws nothing.
				if( image!=null ) {
					e.Graphics.DrawImage( image, this.ClientRectangle );
				}
			}
		}
		/// Windowsの通常のメタファイルをロードする
		private Metafile OpneWmf( int index ) {
			Metafile wmf=null;
			// Any failure, whether a bad index, a missing file or an unreadable metafile, is
			// swallowed and reported as null.
			try{
				// The path is the WMF folder from CRsnCommon joined to the file name with the
				// platform separator.
				string filename=CRsnCommon.GetWMFPath() + System.IO.Path.DirectorySeparatorChar
					+ m_WmfFilename[index];
				wmf = new Metafile(filename);
			} catch { return null; }
			return wmf;
		}
	}
}
