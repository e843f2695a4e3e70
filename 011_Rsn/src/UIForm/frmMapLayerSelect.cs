/*
 * Dialog that lets the user pick a layer or a use type and previews its line and polygon styles.
 * The MapEditMode constructor offers fixed layer numbers (58, 65, 66 for lines; 82, 83 for
 * polygons) and reads their attributes from the map control's template. The DataKind constructor,
 * for Rij, lists use types from CRsnAttCmn and recolors a locally built polygon attribute for each
 * choice. A combo change loads the attributes through GetMapAttr or GetRijAttr and then repaints
 * both preview boxes from m_LineAttr or m_PolyAttr. After the dialog returns, callers read
 * LineAttr, PolyAttr and Youto.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn.UIForm
{
	/// <summary>
	/// 地図タイプの選択を行うフォームです。
	/// </summary>
	/// <remarks>
	/// 地図タイプの選択を行います。
	/// 選択後 OKで帰ると<see cref="LineAttr"/>プロパティ、<see cref="PolyAttr"/>を利用して
	/// 選択されたラインタイプ、ポリゴンタイプの属性を取得できます。
	/// </remarks>
	public class frmMapLayerSelect : System.Windows.Forms.Form
	{
		#region 定数宣言

		#endregion

		#region メンバ変数宣言
		//--- メンバ変数
		private CRsnCommon			m_RsnCommon;					//共用クラス
		/// <summary>
		/// Consulted only when m_Kind is Map, where it picks line or polygon handling.
		/// </summary>
		private MapEditMode		m_Mode;							//地図データタイプ
		private CLineAttrInfo		m_LineAttr;						//ラインタイプ属性
		private CPolyAttrInfo		m_PolyAttr;						//ポリゴンタイプ属性
		/// <summary>
		/// Kept parallel to cboLine's items: the combo index i maps to the layer number at index i.
		/// </summary>
		private ArrayList			m_LayerNos;						//レイヤー番号配列
		/// <summary>
		/// Parallel to cboLine's items in Rij mode; each entry is read as CAttDataListItem.
		/// </summary>
		private ArrayList			m_YoutoList;

		/// <summary>
		/// Chooses between the map-template branch and the use-type branch in every handler.
		/// </summary>
		private DataKind m_Kind;
		/// <summary>
		/// Value of the last selected use type; stays empty until GetRijAttr succeeds.
		/// </summary>
		private string m_strYouto;

		//--- コントロール
		private System.Windows.Forms.Label lblLineSelect;
		private System.Windows.Forms.ComboBox cboLine;
		private System.Windows.Forms.Label lblLine;
		private System.Windows.Forms.PictureBox picLine;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblPoly;
		private System.Windows.Forms.PictureBox picPoly;
		private System.ComponentModel.Container components = null;
		#endregion

		#region コンストラクタ・デストラクタ

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="RsnCommon"></param>
		/// <param name="mode"></param>
		public frmMapLayerSelect(CRsnCommon	RsnCommon, MapEditMode	mode)
		{
			//
			// デザイン サーポート コードです。
			//
			InitializeComponent();

			//
			// コンストラクタ ロジックを追加します
			//
			m_RsnCommon = RsnCommon;
			m_Mode = mode;
			// Fixes the handlers to the template path; m_YoutoList is not created in this mode.
			m_Kind = DataKind.Map;
			m_LayerNos = new ArrayList();

			//画面の整形
			SetStyle(mode);
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="RsnCommon"></param>
		/// <param name="Kind"></param>
		public frmMapLayerSelect(CRsnCommon	RsnCommon, DataKind Kind)
		{
			//
			// デザイン サーポート コードです。
			//
			InitializeComponent();

			//
			// コンストラクタ ロジックを追加します
			//
			m_RsnCommon = RsnCommon;
			m_YoutoList = new ArrayList();
			m_Kind = Kind;
			m_strYouto = "";
			// GetRijAttr later changes only its fill, so the border color and the width of 3 set
			// here apply to every use type.
			m_PolyAttr = new CPolyAttrInfo(-1, MapNoMode.Common, 1, "", "");
			m_PolyAttr.BorderColor = Rsn.CEnvInfo.RIJ_BORDER_COLOR;
			m_PolyAttr.BorderWidth = 3;
			//画面の整形
			SetStyle(Kind);
		}

		/// <summary>
		/// アンマネージ リソースの解放およびマネージ リソースの解放をします。 
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
		/// デザイナ サポートに必要なメソッドです。コードエディタでこのメソッドの内容を
		/// 変更しないでください。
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
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																this.picPoly,
																																this.lblPoly,
																																this.btnCancel,
																																this.btnSelect,
																																this.picLine,
																																this.lblLine,
																																this.cboLine,
																																this.lblLineSelect});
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
		#endregion

		#region プロパティ
		/// <summary>
		/// 選択されたラインタイプの属性を取得・設定します。
		/// </summary>
		/// <value>選択されたラインタイプの属性</value>
		public CLineAttrInfo LineAttr
		{
			// In line mode this is the entry GetMapAttr took from the template's LineAttrInfos for
			// the selected layer.
			get{return m_LineAttr;}
			set{m_LineAttr = value;}
		}

		/// <summary>
		/// 選択されたポリゴンタイプの属性を取得・設定します。
		/// </summary>
		/// <value>選択されたポリゴンタイプの属性</value>
		public CPolyAttrInfo PolyAttr
		{
			get{return m_PolyAttr;}
			set{m_PolyAttr = value;}
		}

		/// <summary>
		/// Value member of the chosen use type, or empty when none was chosen.
		/// </summary>
		public string Youto
		{
			get{return m_strYouto;}
		}

		#endregion

		#region イベントハンドラ


		#endregion

		#region 関数

		/// <summary>
		/// 属性情報をセットします。
		/// </summary>
		/// <param name="mode">地図データタイプ</param>
		private void SetStyle(MapEditMode mode)
		{
			cboLine.Items.Clear();
			m_LayerNos.Clear();

			// Line mode hides the polygon preview, because picPoly_Paint draws nothing there.
			bool blVisible = true;
			if(mode == MapEditMode.MapLine)
			{
				m_LayerNos.Add(58);
				m_LayerNos.Add(65);
				m_LayerNos.Add(66);
				// Item order must match m_LayerNos, since GetMapAttr maps the combo index to a
				// layer through it.
				cboLine.Items.Add("　58　：　一般道（道路縁）（ライン）");
				cboLine.Items.Add("　65　：　歩道（ライン）");
				cboLine.Items.Add("　66　：　徒歩道（ライン）");
				blVisible = false;
				lblLineSelect.Text = "ラインタイプ選択";
				this.Text = "ラインタイプ選択";

			}
			else
			{
				m_LayerNos.Add(82);
				m_LayerNos.Add(83);
				cboLine.Items.Add("　82　：　一般建物（ポリゴン）");
				cboLine.Items.Add("　83　：　目標物（ポリゴン）");
				lblLineSelect.Text = "ポリゴンタイプ選択";
				this.Text = "ポリゴンタイプ選択";
			}
			lblPoly.Visible = blVisible;
			picPoly.Visible = blVisible;

			// Selecting the first entry and running the handler loads its attributes and paints
			// both previews during construction.
			cboLine.SelectedIndex = 0;
			cboLine_SelectedIndexChanged(cboLine, new EventArgs());
		}

		private void picLine_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Map line mode previews the line attribute; every other case draws the polygon
			// attribute's border as a line.
			CLineAttrInfo attr = null;
			if(m_Kind == DataKind.Map)
			{
				if(m_Mode == MapEditMode.MapLine)
				{
					attr = m_LineAttr;
				}
				else
				{
					attr = m_PolyAttr;
				}
			}
			else
			{
				attr = m_PolyAttr;
			}

			// Null until a selection has loaded attributes or when the template lookup returned
			// nothing, so no sample is drawn.
			if(attr == null) return;

			//サンプルの描画
			Point p1 = new Point(0, picLine.ClientRectangle.Height / 2);
			Point p2 = new Point(picLine.ClientRectangle.Width, p1.Y);

			Pen pen  = new Pen(attr.BorderColor, attr.BorderWidth);
			try
			{
				e.Graphics.DrawLine(pen, p1, p2);
			}
			finally
			{
				if(pen != null) pen.Dispose();
			}
		}

		private void cboLine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_Kind == DataKind.Map)
			{
				GetMapAttr();		//属性の取得
			}
			else
			{
				GetRijAttr();
			}
			// Invalidate followed by Update repaints the boxes at once instead of waiting for the
			// next paint cycle.
			picLine.Invalidate();				//ラインクラスの再描画
			picLine.Update();
			picPoly.Invalidate();				//ポリゴンクラスの再描画
			picPoly.Update();
		}

		private void picPoly_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Map line mode has no polygon sample, matching the hidden picPoly.
			if(m_Kind == DataKind.Map && m_Mode != MapEditMode.MapPoly) return;

			if(m_PolyAttr == null) return;

			Point p1 = new Point(0, picPoly.ClientRectangle.Height / 2);
			Point p2 = new Point(picPoly.ClientRectangle.Width, p1.Y);

			Pen	 pen   = new Pen(m_PolyAttr.BorderColor, m_PolyAttr.BorderWidth);
			// When no brush is returned, only the outline is drawn.
			Brush brush = CMapFunc.GetBrush(m_PolyAttr.FillColor, m_PolyAttr.FillStyle);

			// Insets the rectangle 8 pixels on each side, e.g. a 150x46 client area gives (8, 8,
			// 134, 30).
			Rectangle rect = new Rectangle(8,8,
				picPoly.ClientRectangle.Width - 16,
				picPoly.ClientRectangle.Height - 16);

			try
			{
				//境界線矩形
				if(brush != null) e.Graphics.FillRectangle(brush, rect);
				e.Graphics.DrawRectangle(pen, rect);

			}
			finally
			{
				if(pen != null) pen.Dispose();
				if(brush != null) brush.Dispose();
			}
		}
		
		private void SetStyle(DataKind Kind)
		{
			cboLine.Items.Clear();
			m_YoutoList.Clear();
			// Only Rij fills the combo; other kinds leave the list empty and the previews without
			// a selection.
			if(Kind == DataKind.Rij)
			{
				CRsnAttCmn.GetYoutoList(m_YoutoList);
				CAttDataListItem item = null;
				for(int i = 0; i < m_YoutoList.Count; i++)
				{
					item = m_YoutoList[i] as CAttDataListItem;
					cboLine.Items.Add("　" + item.ValueMember + "　：　" + item.DisplayMember + "（用途地区）");
				}
				lblLineSelect.Text = "ポリゴンタイプ選択";
				this.Text = "ポリゴンタイプ選択";
				lblPoly.Visible = true;
				picPoly.Visible = true;

				cboLine.SelectedIndex = 0;
				cboLine_SelectedIndexChanged(cboLine, new EventArgs());
			}
		}
		/// <summary>
		/// 属性情報を取得します。
		/// </summary>
		private void GetMapAttr()
		{
			if(cboLine.SelectedIndex >= m_LayerNos.Count) return;

			MapCtrl map = m_RsnCommon.MapCtrl1;
			// Attributes come from the map control's current template in common map-number mode.
			CMapAttrInfo attr = map.GetMapAttrInfo(map.TemplateID, MapNoMode.Common);

			// The layer number indexes the attribute tables directly, e.g. the second line entry
			// gives 65 and reads LineAttrInfos[65].
			int nLayerNo = (int)m_LayerNos[cboLine.SelectedIndex];

			if(attr == null) return;
			if(m_Mode == MapEditMode.MapLine)
			{
				this.m_LineAttr = attr.LineAttrInfos[nLayerNo];
			}
			else
			{
				this.m_PolyAttr = attr.PolyAttrInfos[nLayerNo];
			}

		}

		private void GetRijAttr()
		{
			// Returns when the combo index has no matching entry in the use-type list.
			if(cboLine.SelectedIndex >= m_YoutoList.Count) return;

			CAttDataListItem item =  m_YoutoList[cboLine.SelectedIndex] as CAttDataListItem;
			if(item == null) return;
			// Fill color and style follow the use type's value member; the border set in the
			// constructor is left unchanged.
			m_PolyAttr.FillColor = CJkoData.GetFillColor(item.ValueMember);
			m_PolyAttr.FillStyle = CJkoData.GetFillStyle(item.ValueMember);
			// Saved so the caller can read the chosen use type through Youto.
			m_strYouto = item.ValueMember;
		}
		#endregion
	}
}
