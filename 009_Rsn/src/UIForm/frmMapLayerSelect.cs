/*
 * Shows a dialog where the user picks a map layer or a land-use zone from a drop-down and previews
 * its line and polygon style. One constructor takes a MapEditMode and offers fixed layer numbers,
 * whose attributes come from the map control's common template. The other takes a DataKind and,
 * for Rij, lists zone codes; each code's fill comes from CJkoData and is drawn over a fixed
 * border. Each selection change reloads the attributes into m_LineAttr or m_PolyAttr and repaints
 * both preview boxes. The caller reads LineAttr, PolyAttr and Youto after the select button closes
 * the dialog with OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using ActiveMap.Map.MapObject;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// レイヤタイプ選択フォームです。
	/// </summary>
	public class frmMapLayerSelect : System.Windows.Forms.Form
	{
		private CRsnCommon		m_RsnCommon;
		private MapEditMode		m_Mode;
		private CLineAttrInfo	m_LineAttr;
		private CPolyAttrInfo	m_PolyAttr;
		/// <summary>
		/// Layer numbers kept in the same order as the combo entries, so a combo index maps
		/// straight to a layer number; only the map-mode constructor creates this list.
		/// </summary>
		private ArrayList		m_LayerNos;
		/// <summary>
		/// Zone list items in combo order, read by GetRijAttr at the same index; only the DataKind
		/// constructor creates this list.
		/// </summary>
		private ArrayList		m_YoutoList;
		private DataKind		m_Kind;
		private string			m_strYouto;
		private System.Windows.Forms.Label lblLineSelect;
		private System.Windows.Forms.ComboBox cboLine;
		private System.Windows.Forms.Label lblLine;
		private System.Windows.Forms.PictureBox picLine;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Button btnCancel;
		private Label lblPoly;
		private PictureBox picPoly;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmMapLayerSelect(CRsnCommon RsnCommon, MapEditMode mode)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_RsnCommon = RsnCommon;
			m_Mode		= mode;
			m_Kind		= DataKind.Map;

			m_LayerNos = new ArrayList();
			SetStyle(mode);
		}
		public frmMapLayerSelect(CRsnCommon RsnCommon, DataKind Kind)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_RsnCommon	= RsnCommon;
			m_YoutoList	= new ArrayList();
			m_Kind		= Kind;
			m_strYouto	= "";

			// The border is fixed here; GetRijAttr later changes only the fill colour and style of
			// this same object on each selection.
			m_PolyAttr = new CPolyAttrInfo(-1, MapNoMode.Rij, 1, "", "");
			m_PolyAttr.BorderColor	= CEnvInfo.RIJ_BORDER_COLOR;
			m_PolyAttr.BorderWidth	= 3;
			SetStyle(Kind);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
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
		private void InitializeComponent()
		{
			this.lblLineSelect = new System.Windows.Forms.Label();
			this.cboLine = new System.Windows.Forms.ComboBox();
			this.lblLine = new System.Windows.Forms.Label();
			this.picLine = new System.Windows.Forms.PictureBox();
			this.btnSelect = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblPoly = new System.Windows.Forms.Label();
			this.picPoly = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// lblLineSelect
			// 
			this.lblLineSelect.Location = new System.Drawing.Point(8, 10);
			this.lblLineSelect.Name = "lblLineSelect";
			this.lblLineSelect.Size = new System.Drawing.Size(96, 16);
			this.lblLineSelect.TabIndex = 0;
			this.lblLineSelect.Text = "ラインタイプ選択";
			this.lblLineSelect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboLine
			// 
			this.cboLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLine.Location = new System.Drawing.Point(116, 8);
			this.cboLine.Name = "cboLine";
			this.cboLine.Size = new System.Drawing.Size(248, 20);
			this.cboLine.TabIndex = 1;
			this.cboLine.SelectedIndexChanged += new System.EventHandler(this.cboLine_SelectedIndexChanged);
			// 
			// lblLine
			// 
			this.lblLine.Location = new System.Drawing.Point(8, 36);
			this.lblLine.Name = "lblLine";
			this.lblLine.Size = new System.Drawing.Size(96, 16);
			this.lblLine.TabIndex = 2;
			this.lblLine.Text = "ラインサンプル";
			this.lblLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// picLine
			// 
			this.picLine.BackColor = System.Drawing.Color.White;
			this.picLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picLine.Location = new System.Drawing.Point(116, 32);
			this.picLine.Name = "picLine";
			this.picLine.Size = new System.Drawing.Size(248, 24);
			this.picLine.TabIndex = 3;
			this.picLine.TabStop = false;
			this.picLine.Paint += new System.Windows.Forms.PaintEventHandler(this.picLine_Paint);
			// 
			// btnSelect
			// 
			this.btnSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSelect.Location = new System.Drawing.Point(284, 64);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(80, 20);
			this.btnSelect.TabIndex = 4;
			this.btnSelect.Text = "選択";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(284, 88);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 20);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "キャンセル";
			// 
			// lblPoly
			// 
			this.lblPoly.Location = new System.Drawing.Point(8, 68);
			this.lblPoly.Name = "lblPoly";
			this.lblPoly.Size = new System.Drawing.Size(96, 16);
			this.lblPoly.TabIndex = 6;
			this.lblPoly.Text = "ポリゴンサンプル";
			this.lblPoly.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// picPoly
			// 
			this.picPoly.BackColor = System.Drawing.Color.White;
			this.picPoly.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picPoly.Location = new System.Drawing.Point(116, 64);
			this.picPoly.Name = "picPoly";
			this.picPoly.Size = new System.Drawing.Size(152, 48);
			this.picPoly.TabIndex = 7;
			this.picPoly.TabStop = false;
			this.picPoly.Paint += new System.Windows.Forms.PaintEventHandler(this.picPoly_Paint);
			// 
			// frmMapLayerSelect
			// 
			this.AcceptButton = this.btnSelect;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(376, 117);
			this.ControlBox = false;
			this.Controls.Add(this.picPoly);
			this.Controls.Add(this.lblPoly);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.picLine);
			this.Controls.Add(this.lblLine);
			this.Controls.Add(this.cboLine);
			this.Controls.Add(this.lblLineSelect);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMapLayerSelect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ラインタイプ選択";
			this.ResumeLayout(false);

		}
		#endregion

		#region プロパティ
		public CLineAttrInfo  LineAttr
		{
			set{m_LineAttr = value;}
			get{return m_LineAttr;}
		}
		public CPolyAttrInfo PolyAttr
		{
			set{m_PolyAttr = value;}
			get{return m_PolyAttr;}
		}
		/// <summary>
		/// Zone code of the current selection; empty until a Rij entry is chosen, and never
		/// assigned by the map-mode constructor.
		/// </summary>
		public string Youto
		{
			get{return m_strYouto;}
		}
		#endregion

		#region スタイル設定
		private void SetStyle(MapEditMode mode)
		{
			cboLine.Items.Clear();
			m_LayerNos.Clear();

			bool poly = true;
			if(mode == MapEditMode.MapLine)
			{
				m_LayerNos.Add(58);
				m_LayerNos.Add(65);
				m_LayerNos.Add(66);
				cboLine.Items.Add("　５８　：　一般道（道路縁）（ライン）");
				cboLine.Items.Add("　６５　：　歩道（ライン）");
				cboLine.Items.Add("　６６　：　徒歩道（ライン）");
				// Line layers have no fill, so the polygon preview is hidden.
				poly = false;

				lblLineSelect.Text = "ラインタイプ選択";
				this.Text = "ラインタイプ選択";
			}
			else
			{
				m_LayerNos.Add(82);
				m_LayerNos.Add(83);
				cboLine.Items.Add("　８２　：　一般建物（ポリゴン）");
				cboLine.Items.Add("　８３　：　目標物（ポリゴン）");
				lblLineSelect.Text = "ポリゴンタイプ選択";
				this.Text = "ポリゴンタイプ選択";
			}
			lblPoly.Visible = poly;
			picPoly.Visible = poly;

			// Selecting the first entry and running the handler loads its attributes and paints
			// the previews before the dialog is shown.
			cboLine.SelectedIndex = 0;
			cboLine_SelectedIndexChanged(cboLine, new EventArgs());
		}

		private void picLine_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			CLineAttrInfo attr = null;
			if(m_Kind == DataKind.Map)
			{
				// In polygon mode and for Rij, the polygon attributes are drawn as a line sample,
				// which uses only their border colour and width.
				if(m_Mode == MapEditMode.MapLine)	attr = m_LineAttr;
				else								attr = m_PolyAttr;
			}
			else
			{
				attr = m_PolyAttr;
			}
			if(attr == null) return;

			// A horizontal line through the vertical middle, spanning the full width of the box.
			Point pos0 = new Point(0, picLine.ClientRectangle.Height / 2);
			Point pos1 = new Point(picLine.ClientRectangle.Width, pos0.Y);
			Pen pen = new Pen(attr.BorderColor, attr.BorderWidth);

			try
			{
				e.Graphics.DrawLine(pen, pos0, pos1);
			}
			finally
			{
				if(pen != null) pen.Dispose();
			}
		}

		private void cboLine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_Kind == DataKind.Map)	GetMapAttr();
			else						GetRijAttr();

			// Invalidate followed by Update repaints at once rather than waiting for the next
			// paint message.
			picLine.Invalidate();
			picLine.Update();

			picPoly.Invalidate();
			picPoly.Update();
		}

		private void picPoly_Paint(object sender, PaintEventArgs e)
		{
			// In map line mode there is no polygon to show; for Rij the preview is always drawn.
			if(m_Kind == DataKind.Map && m_Mode != MapEditMode.MapPoly) return;
			if(m_PolyAttr == null) return;

			Point pos0 = new Point(0, picPoly.ClientRectangle.Height / 2);
			Pen pen = new Pen(m_PolyAttr.BorderColor, m_PolyAttr.BorderWidth);

			Brush brush;
			Rectangle rect;
			brush = CMapFunc.GetBrush(m_PolyAttr.FillColor, m_PolyAttr.FillStyle);
			// Inset 8 pixels on every side, e.g. a client area of 150x46 gives a 134x30 rectangle
			// at (8,8).
			rect = new Rectangle(8, 8, picPoly.ClientRectangle.Width - 16, picPoly.ClientRectangle.Height - 16);
			try
			{
				// A null brush leaves the rectangle unfilled, so only the border is drawn.
				if(brush != null)
					e.Graphics.FillRectangle(brush, rect);
				e.Graphics.DrawRectangle(pen, rect);
			}
			finally
			{
				pen.Dispose();
				if(brush != null) brush.Dispose();
			}
		}
		private void SetStyle(DataKind Kind)
		{
			cboLine.Items.Clear();
			m_YoutoList.Clear();

			// Only Rij fills the list; any other kind leaves the combo empty and loads no
			// attributes.
			if(Kind != DataKind.Rij)
			{
				return;
			}

			//用途地域リスト取得
			CRsnAttCmn.GetYoutoList(m_YoutoList);

			CAttDataListItem		item = null;
			for(int i = 0; i < m_YoutoList.Count; i++)
			{
				item = m_YoutoList[i] as CAttDataListItem;
				cboLine.Items.Add("　" + item.ValueMember + "　：　" +  item.DisplayMember + "（用途地区）");
			}

			lblLineSelect.Text = "ポリゴンタイプ選択";
			this.Text = "ポリゴンタイプ選択";

			lblPoly.Visible = true;
			picPoly.Visible = true;

			cboLine.SelectedIndex = 0;
			cboLine_SelectedIndexChanged(cboLine, new EventArgs());
		}

		private void GetMapAttr()
		{
			// Guards against an index past the end of the layer list.
			if(cboLine.SelectedIndex >= m_LayerNos.Count) return;
			
			MapCtrl	mapCtrl = m_RsnCommon.MapCtrl1;
			CMapAttrInfo attr = mapCtrl.GetMapAttrInfo(mapCtrl.TemplateID, MapNoMode.Common);
			// The layer number itself indexes the attribute arrays, e.g. choosing the 65 entry in
			// line mode reads LineAttrInfos[65].
			int layer = (int)m_LayerNos[cboLine.SelectedIndex];

			if(attr == null) return;
			if(m_Mode == MapEditMode.MapLine)	m_LineAttr = attr.LineAttrInfos[layer];
			else								m_PolyAttr = attr.PolyAttrInfos[layer];
		}

		private void GetRijAttr()
		{
			if(cboLine.SelectedIndex >= m_YoutoList.Count) return;

			CAttDataListItem item = m_YoutoList[cboLine.SelectedIndex] as CAttDataListItem;

			if(item == null) return;
			
			// The fill is looked up by the zone code (ValueMember), the same code that is stored
			// for Youto.
			m_PolyAttr.FillColor	= CJkoData.GetFillColor(item.ValueMember);
			m_PolyAttr.FillStyle	= CJkoData.GetFillStyle(item.ValueMember);
			m_strYouto				= item.ValueMember;
		}
		#endregion

		
	}
}
