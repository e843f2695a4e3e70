/*
 * Builds a small legend window that stacks a color swatch beside a text label for each row, for
 * one of four NoteKind layouts. The first constructor reads colors and texts from a CRsnColoring,
 * and the second reads them from parallel arrays; both lay out the same grid. When the form loads,
 * it places itself just above the map control's bottom-left corner. It then records itself as the
 * static single instance that HideSingle and ShowSingle toggle, keeping IsShowNote in step. The
 * static methods therefore need a form to have finished Load first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using Rsn;

namespace Rsn.UIForm
{
	public class frmColorNote : System.Windows.Forms.Form
	{		
		
		// ロード時にセットされます
		public static bool IsShowNote;

		/// <summary>
		/// Holds the form whose Load ran most recently. It stays null until some form has loaded.
		/// </summary>
		public static frmColorNote m_Single;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Declared as PictureBox[], but each constructor fills it with an RsnNotePicturebox[] or
		/// RsnMetaNotePicturebox[] array of TateCount rows, depending on the mode.
		/// </summary>
		private PictureBox[] pbxs;
		private Label[] lbls;
		/// <summary>
		/// Allocated only in Diff mode, with one slot per row.
		/// </summary>
		private RichTextBox[] txts;
		/// <summary>
		/// Allocated with one slot per row in every mode.
		/// </summary>
		private int[] Cnts;

		/// <summary>
		/// Load reads MapCtrl1 from this object to position the form, so it must be non-null by the
		/// time the form is shown.
		/// </summary>
		private CRsnCommon m_RsnCommon = null;


		//路線価判定時・・・・
		public frmColorNote(CRsnColoring RsnColor, NoteKind mode, CRsnCommon cmn)
		{
			// Designer defaults are set first, and the this.Size assignment in each mode branch
			// then overrides the designer ClientSize.
			InitializeComponent();

			m_RsnCommon = cmn;


			int TateCount, Top, i;
			string txtNote;
			// A NoteKind other than these four leaves every array null and adds no rows.
			if(mode == NoteKind.Kakaku)
			{
				TateCount = 11;
				pbxs = new RsnNotePicturebox[TateCount];
				lbls = new Label[TateCount];
				Cnts = new int[TateCount];
				// Kakaku has 11 rows at a 50 px pitch, so the height is 50 * 11 + 23 = 573.
				this.Size = new Size(200, 50 * TateCount + 23);
				Top = 5;
				for(i = 0;i < pbxs.Length;i++)
				{
					// The indexer supplies the swatch color for row i, so RsnColor must hold at
					// least 11 colors.
					pbxs[i] = new RsnNotePicturebox(RsnColor[i]);
					// frmColorNote_Paint has an empty body, so this hook adds no drawing of its
					// own.
					pbxs[i].Paint += new PaintEventHandler(frmColorNote_Paint);
					pbxs[i].Parent = this;
					pbxs[i].BackColor = Color.White;
					pbxs[i].Size = new Size(65, 40);
					pbxs[i].Location = new Point(10, Top);
					// Anchoring to all four edges would stretch the control with the form, but the
					// FixedDialog border keeps the user from resizing it.
					pbxs[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(pbxs[i]);

					lbls[i] = new Label();
					lbls[i].TextAlign = ContentAlignment.MiddleLeft;
					lbls[i].Font = new System.Drawing.Font("ＭＳ ゴシック", 10);
					lbls[i].Parent = this;
					lbls[i].Size = new Size(140, 40);
					lbls[i].Location = new Point(81, Top);

					// 路線価情報表示用
					txtNote = "";
					// When KakakuNote is null, every label stays empty.
					if (RsnColor.KakakuNote != null)
					{

						// Row i shows threshold i+1 as an upper bound. This line also runs for i
						// == 10 before being replaced, so it reads KakakuNote[11] and needs at
						// least 12 entries.
						txtNote = ":" + CRsnCommon.KakakuSenTaniEx(RsnColor.KakakuNote[i+1].ToString()) + " 以下";

						// If KakakuNote[10] is 100, the last row shows the formatted 101 followed
						// by 以上.
						if(i == 10){
							// 10万用の処理
							txtNote = ":" + CRsnCommon.KakakuSenTaniEx((RsnColor.KakakuNote[i]+1).ToString()) + " 以上";
						}
					
					}
					lbls[i].Text = txtNote;

					lbls[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(lbls[i]);
					// The 40 px swatch plus a 10 px gap puts row i at y = 5 + 50i.
					Top += 50;
				}
			}
			else if(mode == NoteKind.Meta)
			{
				TateCount = 7;
				pbxs = new RsnMetaNotePicturebox[TateCount];
				lbls = new Label[TateCount];
				Cnts = new int[TateCount];
				this.Size = new Size(220, 40 * TateCount + 23);
				Top = 5;
				for(i = 0;i < pbxs.Length;i++)
				{
					// Indices are passed in reverse, so the top row gets 6 and the bottom row gets
					// 0. No Paint handler is hooked in this mode.
					pbxs[i] = new RsnMetaNotePicturebox(TateCount - 1 - i);
					pbxs[i].Parent = this;
					pbxs[i].BackColor = Color.White;
					pbxs[i].Size = new Size(35, 30);
					pbxs[i].Location = new Point(10, Top);
					pbxs[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(pbxs[i]);

					lbls[i] = new Label();
					lbls[i].TextAlign = ContentAlignment.MiddleLeft;
					lbls[i].Font = new System.Drawing.Font("ＭＳ ゴシック", 10);
					lbls[i].Parent = this;
					lbls[i].Size = new Size(140, 30);
					lbls[i].Location = new Point(60, Top);
					// The cast requires each entry to be a string or null, otherwise it throws
					// InvalidCastException.
					txtNote = (string)RsnColor.m_MetaNote[i];
					lbls[i].Text = txtNote;
					lbls[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(lbls[i]);
					Top += 40;
				}
			}
			else if (mode == NoteKind.Diff)
			{//散布図の凡例

				TateCount = 11;
				pbxs = new RsnNotePicturebox[TateCount];
				lbls = new Label[TateCount];
				txts = new RichTextBox[TateCount];
				Cnts = new int[TateCount];
				// The width scales with the first note's character count at 19 px per character,
				// so a 10-character note gives 190 px.
				this.Size = new Size(RsnColor.m_SagakuNote[0].Length * 19, 50 * TateCount + 23);
				Top = 5;
				for(i = 0;i < pbxs.Length;i++)
				{
					pbxs[i] = new RsnNotePicturebox(RsnColor[i]);//ここへ凡例の色を入れます
					pbxs[i].Paint += new PaintEventHandler(frmColorNote_Paint);
					pbxs[i].Parent = this;
					pbxs[i].BackColor = Color.White;
					pbxs[i].Size = new Size(65, 40);
					pbxs[i].Location = new Point(10, Top);
					pbxs[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(pbxs[i]);

					lbls[i] = new Label();
					lbls[i].TextAlign = ContentAlignment.MiddleLeft;
					lbls[i].Font = new System.Drawing.Font("ＭＳ ゴシック", 10);
					lbls[i].Parent = this;
					// Labels are sized at 32 px per character of the first note, so 10 characters
					// give 320 px.
					lbls[i].Size = new Size(RsnColor.m_SagakuNote[0].Length * 32, 40);
					lbls[i].Location = new Point(81, Top);
					// string.Concat turns a null entry into an empty string.
					txtNote = string.Concat(RsnColor.m_SagakuNote[i]);

					if (i == 10)//マイナスが多くて大きい数字を変更します
					{
						// The last row gets 以上 without a leading colon, and ToString here throws
						// if that entry is null.
						txtNote = "" + RsnColor.m_SagakuNote[i].ToString() + "以上";
					}

					lbls[i].Text = txtNote;
					lbls[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(lbls[i]);
					Top += 50;
				}
			}
			else if (mode == NoteKind.MaxMin)
			{//極値データー用の凡例
				
				TateCount = 2;
				pbxs = new RsnNotePicturebox[TateCount];
				lbls = new Label[TateCount];
				Cnts = new int[TateCount];
				this.Size = new Size(220, 50 * TateCount + 23);
				Top = 5;
				for(i = 0;i < pbxs.Length;i++)
				{
					// MaxMinColor is called with 0 and 1, one for each of the two rows.
					pbxs[i] = new RsnNotePicturebox(RsnColor.MaxMinColor(i));
					pbxs[i].Paint += new PaintEventHandler(frmColorNote_Paint);
					pbxs[i].Parent = this;
					pbxs[i].BackColor = Color.White;
					pbxs[i].Size = new Size(65, 40);
					pbxs[i].Location = new Point(10, Top);
					pbxs[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(pbxs[i]);

					lbls[i] = new Label();
					lbls[i].TextAlign = ContentAlignment.MiddleLeft;
					lbls[i].Font = new System.Drawing.Font("ＭＳ ゴシック", 10);
					lbls[i].Parent = this;
					lbls[i].Size = new Size(160, 40);
					lbls[i].Location = new Point(81, Top);
					txtNote = RsnColor.MaxMinNote[i];
					lbls[i].Text = txtNote;
					lbls[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(lbls[i]);
					Top += 50;
				}
			}
		}

		/// <summary>
		/// Lays out the same rows as the first constructor, but takes colors and texts directly.
		/// aText needs at least TateCount entries (11, 7, 11 or 2), and aColor needs the same in
		/// every mode except Meta, which never reads it.
		/// </summary>
		public frmColorNote(Color[] aColor, string[] aText, NoteKind mode, CRsnCommon cmn)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		
			m_RsnCommon = cmn;


			int TateCount, Top, i;

			if(mode == NoteKind.Kakaku)
			{
				TateCount = 11;
				pbxs = new RsnNotePicturebox[TateCount];
				lbls = new Label[TateCount];
				Cnts = new int[TateCount];
				this.Size = new Size(200, 50 * TateCount + 23);
				Top = 5;
				for(i = 0;i < pbxs.Length;i++)
				{

					// Each swatch takes aColor[i] in order, with no reordering.
					pbxs[i] = new RsnNotePicturebox(aColor[i]);
					pbxs[i].Paint += new PaintEventHandler(frmColorNote_Paint);
					
					pbxs[i].Parent = this;
					pbxs[i].BackColor = Color.White;
					pbxs[i].Size = new Size(65, 40);
					pbxs[i].Location = new Point(10, Top);
					pbxs[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(pbxs[i]);

					lbls[i] = new Label();
					lbls[i].TextAlign = ContentAlignment.MiddleLeft;
					lbls[i].Font = new System.Drawing.Font("ＭＳ ゴシック", 10);
					lbls[i].Parent = this;
					lbls[i].Size = new Size(140, 40);
					lbls[i].Location = new Point(81, Top);


					lbls[i].Text = aText[i];
					lbls[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(lbls[i]);
					Top += 50;
				}
			}
			else if(mode == NoteKind.Meta)
			{
				TateCount = 7;
				pbxs = new RsnMetaNotePicturebox[TateCount];
				lbls = new Label[TateCount];
				Cnts = new int[TateCount];
				this.Size = new Size(220, 40 * TateCount + 23);
				Top = 5;
				for(i = 0;i < pbxs.Length;i++)
				{
					// As in the first constructor, indices run 6 down to 0 from top to bottom.
					pbxs[i] = new RsnMetaNotePicturebox(TateCount - 1 - i);
					pbxs[i].Parent = this;
					pbxs[i].BackColor = Color.White;
					pbxs[i].Size = new Size(35, 30);
					pbxs[i].Location = new Point(10, Top);
					pbxs[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(pbxs[i]);

					lbls[i] = new Label();
					lbls[i].TextAlign = ContentAlignment.MiddleLeft;
					lbls[i].Font = new System.Drawing.Font("ＭＳ ゴシック", 10);
					lbls[i].Parent = this;
					lbls[i].Size = new Size(140, 30);
					lbls[i].Location = new Point(60, Top);
					string txtNote = (string)aText[i];
					lbls[i].Text = txtNote;
					lbls[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(lbls[i]);
					Top += 40;
				}
			}
			else if (mode == NoteKind.Diff)
			{//散布図の凡例
				TateCount = 11;
				pbxs = new RsnNotePicturebox[TateCount];
				lbls = new Label[TateCount];
				txts = new RichTextBox[TateCount];
				Cnts = new int[TateCount];
				// The width comes from the number of entries in aText rather than from character
				// length, so 11 entries give 209 px.
				this.Size = new Size(aText.Length * 19, 50 * TateCount + 23);
				Top = 5;
				for(i = 0;i < pbxs.Length;i++)
				{
					pbxs[i] = new RsnNotePicturebox(aColor[i]);//ここへ凡例の色を入れます
					pbxs[i].Paint += new PaintEventHandler(frmColorNote_Paint);
					pbxs[i].Parent = this;
					pbxs[i].BackColor = Color.White;
					pbxs[i].Size = new Size(65, 40);
					pbxs[i].Location = new Point(10, Top);
					pbxs[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(pbxs[i]);

					lbls[i] = new Label();
					lbls[i].TextAlign = ContentAlignment.MiddleLeft;
					lbls[i].Font = new System.Drawing.Font("ＭＳ ゴシック", 10);
					lbls[i].Parent = this;
					// Label width depends on the first text's length, at 32 px per character.
					lbls[i].Size = new Size(aText[0].Length * 32, 40);
					lbls[i].Location = new Point(81, Top);
					string txtNote = string.Concat(aText[i]);

					if (i == 10)//マイナスが多くて大きい数字を変更します
					{
						// Here the last Diff row gets both a ":" prefix and the 以上 suffix.
						txtNote = ":" + aText[i].ToString() + "以上";
					}

					lbls[i].Text = txtNote;
					lbls[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(lbls[i]);
					Top += 50;
				}
			}
			else if (mode == NoteKind.MaxMin)
			{//極値データー用の凡例
				// Two rows at a 50 px pitch give a height of 123.
				TateCount = 2;
				pbxs = new RsnNotePicturebox[TateCount];
				lbls = new Label[TateCount];
				Cnts = new int[TateCount];
				this.Size = new Size(220, 50 * TateCount + 23);
				Top = 5;
				for(i = 0;i < pbxs.Length;i++)
				{
					pbxs[i] = new RsnNotePicturebox(aColor[i]);
					pbxs[i].Paint += new PaintEventHandler(frmColorNote_Paint);
					pbxs[i].Parent = this;
					pbxs[i].BackColor = Color.White;
					pbxs[i].Size = new Size(65, 40);
					pbxs[i].Location = new Point(10, Top);
					pbxs[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(pbxs[i]);

					lbls[i] = new Label();
					lbls[i].TextAlign = ContentAlignment.MiddleLeft;
					lbls[i].Font = new System.Drawing.Font("ＭＳ ゴシック", 10);
					lbls[i].Parent = this;
					lbls[i].Size = new Size(160, 40);
					lbls[i].Location = new Point(81, Top);
					string txtNote = aText[i];
					lbls[i].Text = txtNote;
					lbls[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.Controls.Add(lbls[i]);
					Top += 50;
				}
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the components container is disposed here, and base.Dispose handles the child
			// controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// The Load handler wired below positions the form and registers it as m_Single.
		/// </summary>
		private void InitializeComponent() 
		{
            // 
            // frmColorNote
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(178, 413);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmColorNote";
            this.ShowInTaskbar = false;
            this.Text = "路線価凡例";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmColorNote_Paint);
            this.Load += new System.EventHandler(this.frmColorNote_Load);

        }
		#endregion

		/// <summary>
		/// Requires m_Single to be set, so calling this before any legend has loaded throws a
		/// NullReferenceException.
		/// </summary>
		public static void HideSingle()
		{
			m_Single.Hide();
			IsShowNote = false;
		}

		public static void ShowSingle()
		{
			// Like HideSingle, this acts only on the most recently loaded legend.
			m_Single.Show();
			IsShowNote = true;
		}

		private void frmColorNote_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
		
		}

		private void frmColorNote_Load(object sender, System.EventArgs e) {
			// Load reads m_RsnCommon here, so the constructor's cmn argument must not be null.
			MapCtrl mCtrl = m_RsnCommon.MapCtrl1;
			Point p = new Point(mCtrl.Left, mCtrl.Bottom);
			// Converts the map control's left and bottom values to screen coordinates through the
			// control itself.
			p = mCtrl.PointToScreen(p);

			// Places the form's bottom edge 50 px above that point. If p.Y is 800 and the height
			// is 573, the top lands at 177.
			this.Location = new Point(p.X, p.Y - this.Height - 50);

			// A later legend that loads replaces this reference, so the static methods always act
			// on the newest one.
			m_Single = this;
			IsShowNote = true;
		}
	}
}
