/*
 * Floating edit menu: toggle-style radio buttons pick a data kind, and SetStyle shows only that
 * kind's group of operation buttons under the selector and resizes the form to fit. Each operation
 * button passes an EditOpMode or MapEditMode to the shared CEditFigure, and any exception it
 * throws is shown through CRsnCommon.ShowErrMessage. The form hides when the editor raises
 * EditStart and reappears on EditEnd. The undo buttons in four groups share one handler and are
 * enabled only while the editor holds an UndoItem, which is rechecked on activation and after each
 * undo.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn.UIForm
{
	/// <summary>
	/// frmMenuEdit の概要の説明です。
	/// </summary>
	public class frmMenuEdit : System.Windows.Forms.Form
  {
    /// <summary>
    /// Editor that every button delegates to; the form subscribes to its EditStart/EditEnd in the
    /// constructor and unsubscribes in Dispose.
    /// </summary>
    private CEditFigure m_EditFigure;
    public System.Windows.Forms.GroupBox grpMain;
		public System.Windows.Forms.RadioButton rdoRsn;
		public System.Windows.Forms.GroupBox grpRsn;
		public System.Windows.Forms.Button btnRsnMoveAll;
		public System.Windows.Forms.Button btnRsnDelete;
		public System.Windows.Forms.Button btnRsnInput;
		public System.Windows.Forms.Button btnRsnDeletePoint;
		public System.Windows.Forms.Button btnRsnMovePoint;
		public System.Windows.Forms.Button btnRsnAddPoint;
		public System.Windows.Forms.Button btnRsnMoveText;
		public System.Windows.Forms.Button btnRsnAddLine;
    public System.Windows.Forms.Button btnRsnUndo;
		public System.Windows.Forms.GroupBox grpHjn;
		public System.Windows.Forms.Button Command2;
		public System.Windows.Forms.Button btnHjnMoveAll;
		public System.Windows.Forms.Button btnHjnDelete;
		public System.Windows.Forms.Button btnHjnInput;
		public System.Windows.Forms.Button btnHjnMoveSym;
		public System.Windows.Forms.Button btnHjnMoveText;
    public System.Windows.Forms.Button btnHjnUndo;
		public System.Windows.Forms.GroupBox grpRij;
		public System.Windows.Forms.Button btnRijDelete;
		public System.Windows.Forms.Button btnRijInput;
		public System.Windows.Forms.Button btnRijDeletePoint;
		public System.Windows.Forms.Button btnRijMovePoint;
		public System.Windows.Forms.Button btnRijAddPoint;
		public System.Windows.Forms.Button btnRijMoveText;
		public System.Windows.Forms.Button btnRijComb;
		public System.Windows.Forms.Button btnRijSep;
		public System.Windows.Forms.Button btnRijMerge;
    public System.Windows.Forms.Button btnRijUndo;
		public System.Windows.Forms.GroupBox grpTika;
		public System.Windows.Forms.Button btnTikaMoveAll;
		public System.Windows.Forms.Button btnTikaMoveSym;
		public System.Windows.Forms.Button btnTikaMoveText;
		public System.Windows.Forms.RadioButton rdoMenu;
		public System.Windows.Forms.RadioButton rdoBld;
		public System.Windows.Forms.RadioButton rdoTika;
		public System.Windows.Forms.RadioButton rdoRij;
		public System.Windows.Forms.RadioButton rdoHjn;
    public System.Windows.Forms.GroupBox grpMap;
    public System.Windows.Forms.Button btnMapUndo;
    public System.Windows.Forms.Button btnMapDelete;
    public System.Windows.Forms.Button btnMapAddRoad;
    public System.Windows.Forms.Button btnMapAdd;
    public System.Windows.Forms.Button btnMapAddWhite;
    public System.Windows.Forms.Button btnMapAddText;
    /// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmMenuEdit(CEditFigure EditFigure)
      {
        //
        // Windows フォーム デザイナ サポートに必要です。
        //
        InitializeComponent();
        m_EditFigure = EditFigure;
        m_EditFigure.EditStart += new EventHandler(m_EditFigure_EditStart);
        m_EditFigure.EditEnd += new EventHandler(m_EditFigure_EditEnd);
        // Each selector radio button carries its DataKind in Tag, which rdo_CheckedChanged
        // unboxes; a button wired to that handler without a Tag would throw there.
        rdoRsn.Tag = DataKind.Rsn;
        rdoHjn.Tag = DataKind.Hjn;
        rdoRij.Tag = DataKind.Rij;
        rdoTika.Tag = DataKind.Tika;
        rdoBld.Tag = DataKind.Map;
        rdoMenu.Tag = DataKind.None;

        // Checks rdoMenu and enables or disables the land-price and road/building selectors
        // according to simulation mode, before the groups are laid out.
        SetStyle(m_EditFigure.RsnCommon.SimMode);
        SetStyle(DataKind.None);
        // The designer client area is 714 wide, with the hidden groups placed to the right; 228
        // keeps only the left column visible, and SetStyle moves the chosen group under grpMain.
        this.Width = 228;
      }

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
      // Removing a fresh delegate works because delegate equality compares target and method;
      // without this, the editor would keep calling Hide/Show on a disposed form.
      m_EditFigure.EditStart -= new EventHandler(m_EditFigure_EditStart);
      m_EditFigure.EditEnd -= new EventHandler(m_EditFigure_EditEnd);
			if( disposing )
			{
				if (components != null) 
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
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMenuEdit));
			this.grpMain = new System.Windows.Forms.GroupBox();
			this.rdoMenu = new System.Windows.Forms.RadioButton();
			this.rdoBld = new System.Windows.Forms.RadioButton();
			this.rdoTika = new System.Windows.Forms.RadioButton();
			this.rdoRsn = new System.Windows.Forms.RadioButton();
			this.rdoRij = new System.Windows.Forms.RadioButton();
			this.rdoHjn = new System.Windows.Forms.RadioButton();
			this.grpRsn = new System.Windows.Forms.GroupBox();
			this.btnRsnMoveAll = new System.Windows.Forms.Button();
			this.btnRsnDelete = new System.Windows.Forms.Button();
			this.btnRsnInput = new System.Windows.Forms.Button();
			this.btnRsnDeletePoint = new System.Windows.Forms.Button();
			this.btnRsnMovePoint = new System.Windows.Forms.Button();
			this.btnRsnAddPoint = new System.Windows.Forms.Button();
			this.btnRsnMoveText = new System.Windows.Forms.Button();
			this.btnRsnAddLine = new System.Windows.Forms.Button();
			this.btnRsnUndo = new System.Windows.Forms.Button();
			this.grpHjn = new System.Windows.Forms.GroupBox();
			this.btnHjnUndo = new System.Windows.Forms.Button();
			this.Command2 = new System.Windows.Forms.Button();
			this.btnHjnMoveAll = new System.Windows.Forms.Button();
			this.btnHjnDelete = new System.Windows.Forms.Button();
			this.btnHjnInput = new System.Windows.Forms.Button();
			this.btnHjnMoveSym = new System.Windows.Forms.Button();
			this.btnHjnMoveText = new System.Windows.Forms.Button();
			this.grpRij = new System.Windows.Forms.GroupBox();
			this.btnRijUndo = new System.Windows.Forms.Button();
			this.btnRijDelete = new System.Windows.Forms.Button();
			this.btnRijInput = new System.Windows.Forms.Button();
			this.btnRijDeletePoint = new System.Windows.Forms.Button();
			this.btnRijMovePoint = new System.Windows.Forms.Button();
			this.btnRijAddPoint = new System.Windows.Forms.Button();
			this.btnRijMoveText = new System.Windows.Forms.Button();
			this.btnRijComb = new System.Windows.Forms.Button();
			this.btnRijSep = new System.Windows.Forms.Button();
			this.btnRijMerge = new System.Windows.Forms.Button();
			this.grpTika = new System.Windows.Forms.GroupBox();
			this.btnTikaMoveAll = new System.Windows.Forms.Button();
			this.btnTikaMoveSym = new System.Windows.Forms.Button();
			this.btnTikaMoveText = new System.Windows.Forms.Button();
			this.grpMap = new System.Windows.Forms.GroupBox();
			this.btnMapUndo = new System.Windows.Forms.Button();
			this.btnMapDelete = new System.Windows.Forms.Button();
			this.btnMapAddRoad = new System.Windows.Forms.Button();
			this.btnMapAdd = new System.Windows.Forms.Button();
			this.btnMapAddWhite = new System.Windows.Forms.Button();
			this.btnMapAddText = new System.Windows.Forms.Button();
			this.grpMain.SuspendLayout();
			this.grpRsn.SuspendLayout();
			this.grpHjn.SuspendLayout();
			this.grpRij.SuspendLayout();
			this.grpTika.SuspendLayout();
			this.grpMap.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpMain
			// 
			this.grpMain.BackColor = System.Drawing.SystemColors.Control;
			this.grpMain.Controls.Add(this.rdoMenu);
			this.grpMain.Controls.Add(this.rdoBld);
			this.grpMain.Controls.Add(this.rdoTika);
			this.grpMain.Controls.Add(this.rdoRsn);
			this.grpMain.Controls.Add(this.rdoRij);
			this.grpMain.Controls.Add(this.rdoHjn);
			this.grpMain.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpMain.Location = new System.Drawing.Point(4, 0);
			this.grpMain.Name = "grpMain";
			this.grpMain.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.grpMain.Size = new System.Drawing.Size(216, 146);
			this.grpMain.TabIndex = 1;
			this.grpMain.TabStop = false;
			// 
			// rdoMenu
			// 
			this.rdoMenu.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoMenu.BackColor = System.Drawing.SystemColors.Control;
			this.rdoMenu.Checked = true;
			this.rdoMenu.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoMenu.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoMenu.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoMenu.Location = new System.Drawing.Point(144, 70);
			this.rdoMenu.Name = "rdoMenu";
			this.rdoMenu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoMenu.Size = new System.Drawing.Size(68, 70);
			this.rdoMenu.TabIndex = 1;
			this.rdoMenu.TabStop = true;
			this.rdoMenu.Text = "メニュー　選択に戻る";
			this.rdoMenu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdoMenu.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
			// 
			// rdoBld
			// 
			this.rdoBld.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoBld.BackColor = System.Drawing.SystemColors.Control;
			this.rdoBld.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoBld.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoBld.Image = ((System.Drawing.Image)(resources.GetObject("rdoBld.Image")));
			this.rdoBld.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.rdoBld.Location = new System.Drawing.Point(74, 70);
			this.rdoBld.Name = "rdoBld";
			this.rdoBld.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoBld.Size = new System.Drawing.Size(68, 70);
			this.rdoBld.TabIndex = 18;
			this.rdoBld.Text = "道路・建物・文字";
			this.rdoBld.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.rdoBld.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
			// 
			// rdoTika
			// 
			this.rdoTika.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoTika.BackColor = System.Drawing.SystemColors.Control;
			this.rdoTika.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoTika.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoTika.Image = ((System.Drawing.Image)(resources.GetObject("rdoTika.Image")));
			this.rdoTika.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.rdoTika.Location = new System.Drawing.Point(4, 70);
			this.rdoTika.Name = "rdoTika";
			this.rdoTika.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoTika.Size = new System.Drawing.Size(68, 70);
			this.rdoTika.TabIndex = 16;
			this.rdoTika.Text = "地価公示・地価調査";
			this.rdoTika.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.rdoTika.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
			// 
			// rdoRsn
			// 
			this.rdoRsn.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoRsn.BackColor = System.Drawing.SystemColors.Control;
			this.rdoRsn.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoRsn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoRsn.Image = ((System.Drawing.Image)(resources.GetObject("rdoRsn.Image")));
			this.rdoRsn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.rdoRsn.Location = new System.Drawing.Point(4, 10);
			this.rdoRsn.Name = "rdoRsn";
			this.rdoRsn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoRsn.Size = new System.Drawing.Size(68, 58);
			this.rdoRsn.TabIndex = 15;
			this.rdoRsn.Text = "路線価線";
			this.rdoRsn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.rdoRsn.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
			// 
			// rdoRij
			// 
			this.rdoRij.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoRij.BackColor = System.Drawing.SystemColors.Control;
			this.rdoRij.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoRij.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoRij.Image = ((System.Drawing.Image)(resources.GetObject("rdoRij.Image")));
			this.rdoRij.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.rdoRij.Location = new System.Drawing.Point(144, 10);
			this.rdoRij.Name = "rdoRij";
			this.rdoRij.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoRij.Size = new System.Drawing.Size(68, 58);
			this.rdoRij.TabIndex = 14;
			this.rdoRij.Text = "状況類似";
			this.rdoRij.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.rdoRij.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
			// 
			// rdoHjn
			// 
			this.rdoHjn.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoHjn.BackColor = System.Drawing.SystemColors.Control;
			this.rdoHjn.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoHjn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoHjn.Image = ((System.Drawing.Image)(resources.GetObject("rdoHjn.Image")));
			this.rdoHjn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.rdoHjn.Location = new System.Drawing.Point(74, 10);
			this.rdoHjn.Name = "rdoHjn";
			this.rdoHjn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoHjn.Size = new System.Drawing.Size(68, 58);
			this.rdoHjn.TabIndex = 64;
			this.rdoHjn.Text = "標準宅地";
			this.rdoHjn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.rdoHjn.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
			// 
			// grpRsn
			// 
			this.grpRsn.BackColor = System.Drawing.SystemColors.Control;
			this.grpRsn.Controls.Add(this.btnRsnMoveAll);
			this.grpRsn.Controls.Add(this.btnRsnDelete);
			this.grpRsn.Controls.Add(this.btnRsnInput);
			this.grpRsn.Controls.Add(this.btnRsnDeletePoint);
			this.grpRsn.Controls.Add(this.btnRsnMovePoint);
			this.grpRsn.Controls.Add(this.btnRsnAddPoint);
			this.grpRsn.Controls.Add(this.btnRsnMoveText);
			this.grpRsn.Controls.Add(this.btnRsnAddLine);
			this.grpRsn.Controls.Add(this.btnRsnUndo);
			this.grpRsn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpRsn.Location = new System.Drawing.Point(2, 150);
			this.grpRsn.Name = "grpRsn";
			this.grpRsn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.grpRsn.Size = new System.Drawing.Size(216, 232);
			this.grpRsn.TabIndex = 55;
			this.grpRsn.TabStop = false;
			this.grpRsn.Visible = false;
			// 
			// btnRsnMoveAll
			// 
			this.btnRsnMoveAll.BackColor = System.Drawing.SystemColors.Control;
			this.btnRsnMoveAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRsnMoveAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRsnMoveAll.Image = ((System.Drawing.Image)(resources.GetObject("btnRsnMoveAll.Image")));
			this.btnRsnMoveAll.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRsnMoveAll.Location = new System.Drawing.Point(144, 10);
			this.btnRsnMoveAll.Name = "btnRsnMoveAll";
			this.btnRsnMoveAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRsnMoveAll.Size = new System.Drawing.Size(68, 58);
			this.btnRsnMoveAll.TabIndex = 63;
			this.btnRsnMoveAll.Text = "全体移動";
			this.btnRsnMoveAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRsnMoveAll.Click += new System.EventHandler(this.btnRsnMoveAll_Click);
			// 
			// btnRsnDelete
			// 
			this.btnRsnDelete.BackColor = System.Drawing.SystemColors.Control;
			this.btnRsnDelete.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRsnDelete.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRsnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnRsnDelete.Image")));
			this.btnRsnDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRsnDelete.Location = new System.Drawing.Point(74, 10);
			this.btnRsnDelete.Name = "btnRsnDelete";
			this.btnRsnDelete.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRsnDelete.Size = new System.Drawing.Size(68, 58);
			this.btnRsnDelete.TabIndex = 62;
			this.btnRsnDelete.Text = "削除";
			this.btnRsnDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRsnDelete.Click += new System.EventHandler(this.btnRsnDelete_Click);
			// 
			// btnRsnInput
			// 
			this.btnRsnInput.BackColor = System.Drawing.SystemColors.Control;
			this.btnRsnInput.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRsnInput.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRsnInput.Image = ((System.Drawing.Image)(resources.GetObject("btnRsnInput.Image")));
			this.btnRsnInput.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRsnInput.Location = new System.Drawing.Point(4, 10);
			this.btnRsnInput.Name = "btnRsnInput";
			this.btnRsnInput.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRsnInput.Size = new System.Drawing.Size(68, 58);
			this.btnRsnInput.TabIndex = 61;
			this.btnRsnInput.Text = "登録";
			this.btnRsnInput.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRsnInput.Click += new System.EventHandler(this.btnRsnInput_Click);
			// 
			// btnRsnDeletePoint
			// 
			this.btnRsnDeletePoint.BackColor = System.Drawing.SystemColors.Control;
			this.btnRsnDeletePoint.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRsnDeletePoint.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRsnDeletePoint.Image = ((System.Drawing.Image)(resources.GetObject("btnRsnDeletePoint.Image")));
			this.btnRsnDeletePoint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRsnDeletePoint.Location = new System.Drawing.Point(144, 70);
			this.btnRsnDeletePoint.Name = "btnRsnDeletePoint";
			this.btnRsnDeletePoint.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRsnDeletePoint.Size = new System.Drawing.Size(68, 58);
			this.btnRsnDeletePoint.TabIndex = 60;
			this.btnRsnDeletePoint.Text = "点の削除";
			this.btnRsnDeletePoint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRsnDeletePoint.Click += new System.EventHandler(this.btnRsnDeletePoint_Click);
			// 
			// btnRsnMovePoint
			// 
			this.btnRsnMovePoint.BackColor = System.Drawing.SystemColors.Control;
			this.btnRsnMovePoint.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRsnMovePoint.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRsnMovePoint.Image = ((System.Drawing.Image)(resources.GetObject("btnRsnMovePoint.Image")));
			this.btnRsnMovePoint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRsnMovePoint.Location = new System.Drawing.Point(4, 70);
			this.btnRsnMovePoint.Name = "btnRsnMovePoint";
			this.btnRsnMovePoint.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRsnMovePoint.Size = new System.Drawing.Size(68, 58);
			this.btnRsnMovePoint.TabIndex = 59;
			this.btnRsnMovePoint.Text = "点の移動";
			this.btnRsnMovePoint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRsnMovePoint.Click += new System.EventHandler(this.btnRsnMovePoint_Click);
			// 
			// btnRsnAddPoint
			// 
			this.btnRsnAddPoint.BackColor = System.Drawing.SystemColors.Control;
			this.btnRsnAddPoint.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRsnAddPoint.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRsnAddPoint.Image = ((System.Drawing.Image)(resources.GetObject("btnRsnAddPoint.Image")));
			this.btnRsnAddPoint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRsnAddPoint.Location = new System.Drawing.Point(74, 70);
			this.btnRsnAddPoint.Name = "btnRsnAddPoint";
			this.btnRsnAddPoint.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRsnAddPoint.Size = new System.Drawing.Size(68, 58);
			this.btnRsnAddPoint.TabIndex = 58;
			this.btnRsnAddPoint.Text = "点の追加";
			this.btnRsnAddPoint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRsnAddPoint.Click += new System.EventHandler(this.btnRsnAddPoint_Click);
			// 
			// btnRsnMoveText
			// 
			this.btnRsnMoveText.BackColor = System.Drawing.SystemColors.Control;
			this.btnRsnMoveText.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRsnMoveText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRsnMoveText.Image = ((System.Drawing.Image)(resources.GetObject("btnRsnMoveText.Image")));
			this.btnRsnMoveText.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRsnMoveText.Location = new System.Drawing.Point(144, 130);
			this.btnRsnMoveText.Name = "btnRsnMoveText";
			this.btnRsnMoveText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRsnMoveText.Size = new System.Drawing.Size(68, 58);
			this.btnRsnMoveText.TabIndex = 57;
			this.btnRsnMoveText.Text = "文字移動";
			this.btnRsnMoveText.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRsnMoveText.Click += new System.EventHandler(this.btnRsnMoveText_Click);
			// 
			// btnRsnAddLine
			// 
			this.btnRsnAddLine.BackColor = System.Drawing.SystemColors.Control;
			this.btnRsnAddLine.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRsnAddLine.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRsnAddLine.Image = ((System.Drawing.Image)(resources.GetObject("btnRsnAddLine.Image")));
			this.btnRsnAddLine.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRsnAddLine.Location = new System.Drawing.Point(4, 130);
			this.btnRsnAddLine.Name = "btnRsnAddLine";
			this.btnRsnAddLine.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRsnAddLine.Size = new System.Drawing.Size(138, 58);
			this.btnRsnAddLine.TabIndex = 56;
			this.btnRsnAddLine.Text = "追加路線価線";
			this.btnRsnAddLine.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRsnAddLine.Click += new System.EventHandler(this.btnRsnAddLine_Click);
			// 
			// btnRsnUndo
			// 
			this.btnRsnUndo.BackColor = System.Drawing.SystemColors.Control;
			this.btnRsnUndo.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRsnUndo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRsnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnRsnUndo.Image")));
			this.btnRsnUndo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnRsnUndo.Location = new System.Drawing.Point(4, 192);
			this.btnRsnUndo.Name = "btnRsnUndo";
			this.btnRsnUndo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRsnUndo.Size = new System.Drawing.Size(208, 32);
			this.btnRsnUndo.TabIndex = 55;
			this.btnRsnUndo.Text = "削除やり直し";
			this.btnRsnUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// grpHjn
			// 
			this.grpHjn.BackColor = System.Drawing.SystemColors.Control;
			this.grpHjn.Controls.Add(this.btnHjnUndo);
			this.grpHjn.Controls.Add(this.Command2);
			this.grpHjn.Controls.Add(this.btnHjnMoveAll);
			this.grpHjn.Controls.Add(this.btnHjnDelete);
			this.grpHjn.Controls.Add(this.btnHjnInput);
			this.grpHjn.Controls.Add(this.btnHjnMoveSym);
			this.grpHjn.Controls.Add(this.btnHjnMoveText);
			this.grpHjn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpHjn.Location = new System.Drawing.Point(224, 0);
			this.grpHjn.Name = "grpHjn";
			this.grpHjn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.grpHjn.Size = new System.Drawing.Size(216, 170);
			this.grpHjn.TabIndex = 56;
			this.grpHjn.TabStop = false;
			this.grpHjn.Visible = false;
			// 
			// btnHjnUndo
			// 
			this.btnHjnUndo.BackColor = System.Drawing.SystemColors.Control;
			this.btnHjnUndo.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnHjnUndo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnHjnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnHjnUndo.Image")));
			this.btnHjnUndo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnHjnUndo.Location = new System.Drawing.Point(4, 130);
			this.btnHjnUndo.Name = "btnHjnUndo";
			this.btnHjnUndo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnHjnUndo.Size = new System.Drawing.Size(208, 32);
			this.btnHjnUndo.TabIndex = 56;
			this.btnHjnUndo.Text = "削除やり直し";
			this.btnHjnUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// Command2
			// 
			this.Command2.BackColor = System.Drawing.SystemColors.Control;
			this.Command2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Command2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Command2.Image = ((System.Drawing.Image)(resources.GetObject("Command2.Image")));
			this.Command2.Location = new System.Drawing.Point(4, 256);
			this.Command2.Name = "Command2";
			this.Command2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Command2.Size = new System.Drawing.Size(65, 48);
			this.Command2.TabIndex = 31;
			this.Command2.Text = "文字";
			this.Command2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// btnHjnMoveAll
			// 
			this.btnHjnMoveAll.BackColor = System.Drawing.SystemColors.Control;
			this.btnHjnMoveAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnHjnMoveAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnHjnMoveAll.Image = ((System.Drawing.Image)(resources.GetObject("btnHjnMoveAll.Image")));
			this.btnHjnMoveAll.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnHjnMoveAll.Location = new System.Drawing.Point(144, 10);
			this.btnHjnMoveAll.Name = "btnHjnMoveAll";
			this.btnHjnMoveAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnHjnMoveAll.Size = new System.Drawing.Size(68, 58);
			this.btnHjnMoveAll.TabIndex = 30;
			this.btnHjnMoveAll.Text = "全体移動";
			this.btnHjnMoveAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnHjnMoveAll.Click += new System.EventHandler(this.btnHjnMoveAll_Click);
			// 
			// btnHjnDelete
			// 
			this.btnHjnDelete.BackColor = System.Drawing.SystemColors.Control;
			this.btnHjnDelete.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnHjnDelete.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnHjnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnHjnDelete.Image")));
			this.btnHjnDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnHjnDelete.Location = new System.Drawing.Point(74, 10);
			this.btnHjnDelete.Name = "btnHjnDelete";
			this.btnHjnDelete.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnHjnDelete.Size = new System.Drawing.Size(68, 58);
			this.btnHjnDelete.TabIndex = 29;
			this.btnHjnDelete.Text = "削除";
			this.btnHjnDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnHjnDelete.Click += new System.EventHandler(this.btnHjnDelete_Click);
			// 
			// btnHjnInput
			// 
			this.btnHjnInput.BackColor = System.Drawing.SystemColors.Control;
			this.btnHjnInput.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnHjnInput.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnHjnInput.Image = ((System.Drawing.Image)(resources.GetObject("btnHjnInput.Image")));
			this.btnHjnInput.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnHjnInput.Location = new System.Drawing.Point(4, 10);
			this.btnHjnInput.Name = "btnHjnInput";
			this.btnHjnInput.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnHjnInput.Size = new System.Drawing.Size(68, 58);
			this.btnHjnInput.TabIndex = 28;
			this.btnHjnInput.Text = "登録";
			this.btnHjnInput.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnHjnInput.Click += new System.EventHandler(this.btnHjnInput_Click);
			// 
			// btnHjnMoveSym
			// 
			this.btnHjnMoveSym.BackColor = System.Drawing.SystemColors.Control;
			this.btnHjnMoveSym.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnHjnMoveSym.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnHjnMoveSym.Image = ((System.Drawing.Image)(resources.GetObject("btnHjnMoveSym.Image")));
			this.btnHjnMoveSym.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnHjnMoveSym.Location = new System.Drawing.Point(4, 70);
			this.btnHjnMoveSym.Name = "btnHjnMoveSym";
			this.btnHjnMoveSym.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnHjnMoveSym.Size = new System.Drawing.Size(68, 58);
			this.btnHjnMoveSym.TabIndex = 27;
			this.btnHjnMoveSym.Text = "マーク移動";
			this.btnHjnMoveSym.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnHjnMoveSym.Click += new System.EventHandler(this.btnHjnMoveSym_Click);
			// 
			// btnHjnMoveText
			// 
			this.btnHjnMoveText.BackColor = System.Drawing.SystemColors.Control;
			this.btnHjnMoveText.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnHjnMoveText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnHjnMoveText.Image = ((System.Drawing.Image)(resources.GetObject("btnHjnMoveText.Image")));
			this.btnHjnMoveText.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnHjnMoveText.Location = new System.Drawing.Point(74, 70);
			this.btnHjnMoveText.Name = "btnHjnMoveText";
			this.btnHjnMoveText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnHjnMoveText.Size = new System.Drawing.Size(68, 58);
			this.btnHjnMoveText.TabIndex = 26;
			this.btnHjnMoveText.Text = "文字移動";
			this.btnHjnMoveText.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnHjnMoveText.Click += new System.EventHandler(this.btnHjnMoveText_Click);
			// 
			// grpRij
			// 
			this.grpRij.BackColor = System.Drawing.SystemColors.Control;
			this.grpRij.Controls.Add(this.btnRijUndo);
			this.grpRij.Controls.Add(this.btnRijDelete);
			this.grpRij.Controls.Add(this.btnRijInput);
			this.grpRij.Controls.Add(this.btnRijDeletePoint);
			this.grpRij.Controls.Add(this.btnRijMovePoint);
			this.grpRij.Controls.Add(this.btnRijAddPoint);
			this.grpRij.Controls.Add(this.btnRijMoveText);
			this.grpRij.Controls.Add(this.btnRijComb);
			this.grpRij.Controls.Add(this.btnRijSep);
			this.grpRij.Controls.Add(this.btnRijMerge);
			this.grpRij.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpRij.Location = new System.Drawing.Point(456, 0);
			this.grpRij.Name = "grpRij";
			this.grpRij.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.grpRij.Size = new System.Drawing.Size(216, 232);
			this.grpRij.TabIndex = 57;
			this.grpRij.TabStop = false;
			this.grpRij.Visible = false;
			// 
			// btnRijUndo
			// 
			this.btnRijUndo.BackColor = System.Drawing.SystemColors.Control;
			this.btnRijUndo.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRijUndo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRijUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnRijUndo.Image")));
			this.btnRijUndo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnRijUndo.Location = new System.Drawing.Point(4, 192);
			this.btnRijUndo.Name = "btnRijUndo";
			this.btnRijUndo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRijUndo.Size = new System.Drawing.Size(208, 32);
			this.btnRijUndo.TabIndex = 56;
			this.btnRijUndo.Text = "削除やり直し";
			this.btnRijUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// btnRijDelete
			// 
			this.btnRijDelete.BackColor = System.Drawing.SystemColors.Control;
			this.btnRijDelete.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRijDelete.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRijDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnRijDelete.Image")));
			this.btnRijDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRijDelete.Location = new System.Drawing.Point(74, 10);
			this.btnRijDelete.Name = "btnRijDelete";
			this.btnRijDelete.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRijDelete.Size = new System.Drawing.Size(68, 58);
			this.btnRijDelete.TabIndex = 42;
			this.btnRijDelete.Text = "削除";
			this.btnRijDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRijDelete.Click += new System.EventHandler(this.btnRijDelete_Click);
			// 
			// btnRijInput
			// 
			this.btnRijInput.BackColor = System.Drawing.SystemColors.Control;
			this.btnRijInput.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRijInput.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRijInput.Image = ((System.Drawing.Image)(resources.GetObject("btnRijInput.Image")));
			this.btnRijInput.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRijInput.Location = new System.Drawing.Point(4, 10);
			this.btnRijInput.Name = "btnRijInput";
			this.btnRijInput.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRijInput.Size = new System.Drawing.Size(68, 58);
			this.btnRijInput.TabIndex = 41;
			this.btnRijInput.Text = "登録";
			this.btnRijInput.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRijInput.Click += new System.EventHandler(this.btnRijInput_Click);
			// 
			// btnRijDeletePoint
			// 
			this.btnRijDeletePoint.BackColor = System.Drawing.SystemColors.Control;
			this.btnRijDeletePoint.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRijDeletePoint.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRijDeletePoint.Image = ((System.Drawing.Image)(resources.GetObject("btnRijDeletePoint.Image")));
			this.btnRijDeletePoint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRijDeletePoint.Location = new System.Drawing.Point(144, 70);
			this.btnRijDeletePoint.Name = "btnRijDeletePoint";
			this.btnRijDeletePoint.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRijDeletePoint.Size = new System.Drawing.Size(68, 58);
			this.btnRijDeletePoint.TabIndex = 40;
			this.btnRijDeletePoint.Text = "点の削除";
			this.btnRijDeletePoint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRijDeletePoint.Click += new System.EventHandler(this.btnRijDeletePoint_Click);
			// 
			// btnRijMovePoint
			// 
			this.btnRijMovePoint.BackColor = System.Drawing.SystemColors.Control;
			this.btnRijMovePoint.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRijMovePoint.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRijMovePoint.Image = ((System.Drawing.Image)(resources.GetObject("btnRijMovePoint.Image")));
			this.btnRijMovePoint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRijMovePoint.Location = new System.Drawing.Point(4, 70);
			this.btnRijMovePoint.Name = "btnRijMovePoint";
			this.btnRijMovePoint.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRijMovePoint.Size = new System.Drawing.Size(68, 58);
			this.btnRijMovePoint.TabIndex = 39;
			this.btnRijMovePoint.Text = "点の移動";
			this.btnRijMovePoint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRijMovePoint.Click += new System.EventHandler(this.btnRijMovePoint_Click);
			// 
			// btnRijAddPoint
			// 
			this.btnRijAddPoint.BackColor = System.Drawing.SystemColors.Control;
			this.btnRijAddPoint.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRijAddPoint.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRijAddPoint.Image = ((System.Drawing.Image)(resources.GetObject("btnRijAddPoint.Image")));
			this.btnRijAddPoint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRijAddPoint.Location = new System.Drawing.Point(74, 70);
			this.btnRijAddPoint.Name = "btnRijAddPoint";
			this.btnRijAddPoint.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRijAddPoint.Size = new System.Drawing.Size(68, 58);
			this.btnRijAddPoint.TabIndex = 38;
			this.btnRijAddPoint.Text = "点の追加";
			this.btnRijAddPoint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRijAddPoint.Click += new System.EventHandler(this.btnRijAddPoint_Click);
			// 
			// btnRijMoveText
			// 
			this.btnRijMoveText.BackColor = System.Drawing.SystemColors.Control;
			this.btnRijMoveText.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRijMoveText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRijMoveText.Image = ((System.Drawing.Image)(resources.GetObject("btnRijMoveText.Image")));
			this.btnRijMoveText.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRijMoveText.Location = new System.Drawing.Point(4, 130);
			this.btnRijMoveText.Name = "btnRijMoveText";
			this.btnRijMoveText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRijMoveText.Size = new System.Drawing.Size(68, 58);
			this.btnRijMoveText.TabIndex = 37;
			this.btnRijMoveText.Text = "文字移動";
			this.btnRijMoveText.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRijMoveText.Click += new System.EventHandler(this.btnRijMoveText_Click);
			// 
			// btnRijComb
			// 
			this.btnRijComb.BackColor = System.Drawing.SystemColors.Control;
			this.btnRijComb.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRijComb.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRijComb.Image = ((System.Drawing.Image)(resources.GetObject("btnRijComb.Image")));
			this.btnRijComb.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRijComb.Location = new System.Drawing.Point(74, 130);
			this.btnRijComb.Name = "btnRijComb";
			this.btnRijComb.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRijComb.Size = new System.Drawing.Size(68, 58);
			this.btnRijComb.TabIndex = 36;
			this.btnRijComb.Text = "統合";
			this.btnRijComb.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRijComb.Click += new System.EventHandler(this.btnRijComb_Click);
			// 
			// btnRijSep
			// 
			this.btnRijSep.BackColor = System.Drawing.SystemColors.Control;
			this.btnRijSep.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRijSep.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRijSep.Image = ((System.Drawing.Image)(resources.GetObject("btnRijSep.Image")));
			this.btnRijSep.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRijSep.Location = new System.Drawing.Point(144, 130);
			this.btnRijSep.Name = "btnRijSep";
			this.btnRijSep.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRijSep.Size = new System.Drawing.Size(68, 58);
			this.btnRijSep.TabIndex = 35;
			this.btnRijSep.Text = "分割";
			this.btnRijSep.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRijSep.Click += new System.EventHandler(this.btnRijSep_Click);
			// 
			// btnRijMerge
			// 
			this.btnRijMerge.BackColor = System.Drawing.SystemColors.Control;
			this.btnRijMerge.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRijMerge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRijMerge.Image = ((System.Drawing.Image)(resources.GetObject("btnRijMerge.Image")));
			this.btnRijMerge.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRijMerge.Location = new System.Drawing.Point(144, 10);
			this.btnRijMerge.Name = "btnRijMerge";
			this.btnRijMerge.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRijMerge.Size = new System.Drawing.Size(68, 58);
			this.btnRijMerge.TabIndex = 34;
			this.btnRijMerge.Text = "中抜き";
			this.btnRijMerge.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRijMerge.Click += new System.EventHandler(this.btnRijMerge_Click);
			// 
			// grpTika
			// 
			this.grpTika.BackColor = System.Drawing.SystemColors.Control;
			this.grpTika.Controls.Add(this.btnTikaMoveAll);
			this.grpTika.Controls.Add(this.btnTikaMoveSym);
			this.grpTika.Controls.Add(this.btnTikaMoveText);
			this.grpTika.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpTika.Location = new System.Drawing.Point(456, 248);
			this.grpTika.Name = "grpTika";
			this.grpTika.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.grpTika.Size = new System.Drawing.Size(216, 76);
			this.grpTika.TabIndex = 58;
			this.grpTika.TabStop = false;
			this.grpTika.Visible = false;
			// 
			// btnTikaMoveAll
			// 
			this.btnTikaMoveAll.BackColor = System.Drawing.SystemColors.Control;
			this.btnTikaMoveAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnTikaMoveAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnTikaMoveAll.Image = ((System.Drawing.Image)(resources.GetObject("btnTikaMoveAll.Image")));
			this.btnTikaMoveAll.Location = new System.Drawing.Point(4, 10);
			this.btnTikaMoveAll.Name = "btnTikaMoveAll";
			this.btnTikaMoveAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnTikaMoveAll.Size = new System.Drawing.Size(68, 58);
			this.btnTikaMoveAll.TabIndex = 46;
			this.btnTikaMoveAll.Text = "全体移動";
			this.btnTikaMoveAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnTikaMoveAll.Click += new System.EventHandler(this.btnTikaMoveAll_Click);
			// 
			// btnTikaMoveSym
			// 
			this.btnTikaMoveSym.BackColor = System.Drawing.SystemColors.Control;
			this.btnTikaMoveSym.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnTikaMoveSym.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnTikaMoveSym.Image = ((System.Drawing.Image)(resources.GetObject("btnTikaMoveSym.Image")));
			this.btnTikaMoveSym.Location = new System.Drawing.Point(74, 10);
			this.btnTikaMoveSym.Name = "btnTikaMoveSym";
			this.btnTikaMoveSym.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnTikaMoveSym.Size = new System.Drawing.Size(68, 58);
			this.btnTikaMoveSym.TabIndex = 45;
			this.btnTikaMoveSym.Text = "マーク移動";
			this.btnTikaMoveSym.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnTikaMoveSym.Click += new System.EventHandler(this.btnTikaMoveSym_Click);
			// 
			// btnTikaMoveText
			// 
			this.btnTikaMoveText.BackColor = System.Drawing.SystemColors.Control;
			this.btnTikaMoveText.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnTikaMoveText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnTikaMoveText.Image = ((System.Drawing.Image)(resources.GetObject("btnTikaMoveText.Image")));
			this.btnTikaMoveText.Location = new System.Drawing.Point(144, 10);
			this.btnTikaMoveText.Name = "btnTikaMoveText";
			this.btnTikaMoveText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnTikaMoveText.Size = new System.Drawing.Size(68, 58);
			this.btnTikaMoveText.TabIndex = 44;
			this.btnTikaMoveText.Text = "文字移動";
			this.btnTikaMoveText.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnTikaMoveText.Click += new System.EventHandler(this.btnTikaMoveText_Click);
			// 
			// grpMap
			// 
			this.grpMap.BackColor = System.Drawing.SystemColors.Control;
			this.grpMap.Controls.Add(this.btnMapUndo);
			this.grpMap.Controls.Add(this.btnMapDelete);
			this.grpMap.Controls.Add(this.btnMapAddRoad);
			this.grpMap.Controls.Add(this.btnMapAdd);
			this.grpMap.Controls.Add(this.btnMapAddWhite);
			this.grpMap.Controls.Add(this.btnMapAddText);
			this.grpMap.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpMap.Location = new System.Drawing.Point(224, 184);
			this.grpMap.Name = "grpMap";
			this.grpMap.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.grpMap.Size = new System.Drawing.Size(216, 170);
			this.grpMap.TabIndex = 59;
			this.grpMap.TabStop = false;
			this.grpMap.Visible = false;
			// 
			// btnMapUndo
			// 
			this.btnMapUndo.BackColor = System.Drawing.SystemColors.Control;
			this.btnMapUndo.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnMapUndo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnMapUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnMapUndo.Image")));
			this.btnMapUndo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnMapUndo.Location = new System.Drawing.Point(4, 130);
			this.btnMapUndo.Name = "btnMapUndo";
			this.btnMapUndo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnMapUndo.Size = new System.Drawing.Size(208, 32);
			this.btnMapUndo.TabIndex = 57;
			this.btnMapUndo.Text = "削除やり直し";
			this.btnMapUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// btnMapDelete
			// 
			this.btnMapDelete.BackColor = System.Drawing.SystemColors.Control;
			this.btnMapDelete.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnMapDelete.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnMapDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnMapDelete.Image")));
			this.btnMapDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnMapDelete.Location = new System.Drawing.Point(74, 70);
			this.btnMapDelete.Name = "btnMapDelete";
			this.btnMapDelete.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnMapDelete.Size = new System.Drawing.Size(68, 58);
			this.btnMapDelete.TabIndex = 53;
			this.btnMapDelete.Text = "削除";
			this.btnMapDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnMapDelete.Click += new System.EventHandler(this.btnMapDelete_Click);
			// 
			// btnMapAddRoad
			// 
			this.btnMapAddRoad.BackColor = System.Drawing.SystemColors.Control;
			this.btnMapAddRoad.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnMapAddRoad.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnMapAddRoad.Image = ((System.Drawing.Image)(resources.GetObject("btnMapAddRoad.Image")));
			this.btnMapAddRoad.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnMapAddRoad.Location = new System.Drawing.Point(4, 10);
			this.btnMapAddRoad.Name = "btnMapAddRoad";
			this.btnMapAddRoad.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnMapAddRoad.Size = new System.Drawing.Size(68, 58);
			this.btnMapAddRoad.TabIndex = 52;
			this.btnMapAddRoad.Text = "道路";
			this.btnMapAddRoad.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnMapAddRoad.Click += new System.EventHandler(this.btnMapAddRoad_Click);
			// 
			// btnMapAdd
			// 
			this.btnMapAdd.BackColor = System.Drawing.SystemColors.Control;
			this.btnMapAdd.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnMapAdd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnMapAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnMapAdd.Image")));
			this.btnMapAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnMapAdd.Location = new System.Drawing.Point(74, 10);
			this.btnMapAdd.Name = "btnMapAdd";
			this.btnMapAdd.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnMapAdd.Size = new System.Drawing.Size(68, 58);
			this.btnMapAdd.TabIndex = 51;
			this.btnMapAdd.Text = "建物";
			this.btnMapAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnMapAdd.Click += new System.EventHandler(this.btnMapAdd_Click);
			// 
			// btnMapAddWhite
			// 
			this.btnMapAddWhite.BackColor = System.Drawing.SystemColors.Control;
			this.btnMapAddWhite.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnMapAddWhite.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnMapAddWhite.Image = ((System.Drawing.Image)(resources.GetObject("btnMapAddWhite.Image")));
			this.btnMapAddWhite.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnMapAddWhite.Location = new System.Drawing.Point(144, 10);
			this.btnMapAddWhite.Name = "btnMapAddWhite";
			this.btnMapAddWhite.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnMapAddWhite.Size = new System.Drawing.Size(68, 58);
			this.btnMapAddWhite.TabIndex = 50;
			this.btnMapAddWhite.Text = "白塗り";
			this.btnMapAddWhite.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnMapAddWhite.Click += new System.EventHandler(this.btnMapAddWhite_Click);
			// 
			// btnMapAddText
			// 
			this.btnMapAddText.BackColor = System.Drawing.SystemColors.Control;
			this.btnMapAddText.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnMapAddText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnMapAddText.Image = ((System.Drawing.Image)(resources.GetObject("btnMapAddText.Image")));
			this.btnMapAddText.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnMapAddText.Location = new System.Drawing.Point(4, 70);
			this.btnMapAddText.Name = "btnMapAddText";
			this.btnMapAddText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnMapAddText.Size = new System.Drawing.Size(68, 58);
			this.btnMapAddText.TabIndex = 49;
			this.btnMapAddText.Text = "文字";
			this.btnMapAddText.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnMapAddText.Click += new System.EventHandler(this.btnMapAddText_Click);
			// 
			// frmMenuEdit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(714, 395);
			this.Controls.Add(this.grpMap);
			this.Controls.Add(this.grpTika);
			this.Controls.Add(this.grpRij);
			this.Controls.Add(this.grpHjn);
			this.Controls.Add(this.grpRsn);
			this.Controls.Add(this.grpMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMenuEdit";
			this.ShowInTaskbar = false;
			this.Text = "図形編集メニュー";
			this.Load += new System.EventHandler(this.frmMenuEdit_Load);
			this.Activated += new System.EventHandler(this.frmMenuEdit_Activated);
			this.grpMain.ResumeLayout(false);
			this.grpRsn.ResumeLayout(false);
			this.grpHjn.ResumeLayout(false);
			this.grpRij.ResumeLayout(false);
			this.grpTika.ResumeLayout(false);
			this.grpMap.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

    #region イベント処理
    /// <summary>
    /// Places the form just inside the map control's top-right corner, converting the map's bounds
    /// through the main form's PointToScreen. For example, map Right 800 and Top 50 mapping to
    /// screen (900, 130), with a form width of 228, gives X = 900 - 244 = 656.
    /// </summary>
    private void frmMenuEdit_Load(object sender, EventArgs e)
    {
      MapCtrl map = m_EditFigure.RsnCommon.MapCtrl1;
      Point point = new Point(map.Right, map.Top);
      point = m_EditFigure.RsnCommon.MainForm.PointToScreen(point);
      point.X = point.X - (this.Bounds.Width + 16);
      this.Location = point;
    }

    private void frmMenuEdit_Activated(object sender, EventArgs e)
    {
      // Edits made while the form was hidden may have changed UndoItem, so undo availability is
      // refreshed each time the form regains focus.
      CheckUndo();
    }

    /// <summary>
    /// CheckedChanged fires for both the button losing the check and the one gaining it; only the
    /// newly checked one proceeds, so SetStyle runs once per switch.
    /// </summary>
    private void rdo_CheckedChanged(object sender, EventArgs e)
    {
      RadioButton btn = sender as RadioButton;
      if (btn == null)
        return;
      if (btn.Checked == false)
        return;
      DataKind kind = (DataKind)btn.Tag;
      SetStyle(kind);
    }

    private void m_EditFigure_EditStart(object sender, EventArgs e)
    {
      this.Hide();
    }

    private void m_EditFigure_EditEnd(object sender, EventArgs e)
    {
      this.Show();
    }
    #endregion
    #region モードによる標示制御
    /// <summary>
    /// Height is grpMain's height plus 32 for border and caption, plus the shown group's height and
    /// a 4-pixel gap. Example: grpMain 146 gives 178; for Rsn the group sits at y = 150 and adds
    /// 232 + 4, giving 414. None, or any kind not listed, leaves grp null and the form 178 high.
    /// </summary>
    private void SetStyle(DataKind mode)
    {
      int ht;
      GroupBox grp;

      Rectangle rect = grpMain.Bounds;
      ht = rect.Height + 32;
      grp = null;

      // All groups are hidden first so that at most one group is visible after the switch.
      grpRsn.Visible = false;
      grpHjn.Visible = false;
      grpRij.Visible = false;
      grpTika.Visible = false;
      grpMap.Visible = false;

      switch (mode)
      {
        case DataKind.Rsn :
          grp = grpRsn;
          break;
        case DataKind.Hjn :
          grp = grpHjn;
          break;
        case DataKind.Rij  :
          grp = grpRij;
          break;
        case DataKind.Tika  :
          grp = grpTika;
          break;
        case DataKind.Map  :
          grp = grpMap;
          break;
      }

      if (grp != null)
      {
        grp.Visible = true;
        grp.Location = new Point(4, grpMain.Bottom + 4);
        ht = ht + grp.Bounds.Height + 4;
      }
      this.Height = ht;
    }

    /// <summary>
    /// The handler is called directly because setting Checked to true on an already checked button
    /// raises no CheckedChanged, and the layout would not reset.
    /// </summary>
    public void SetStyle(bool bSim)
    {
      rdoMenu.Checked = true;
      rdo_CheckedChanged(rdoMenu, new EventArgs());
      rdoTika.Enabled = !bSim;
      rdoBld.Enabled = !bSim;
    }
    #endregion
    #region 編集処理
    #region 路線価処理
    private void btnRsnDelete_Click(object sender, EventArgs e)
    {
      RsnProc(EditOpMode.Delete);
    }

    private void btnRsnMovePoint_Click(object sender, EventArgs e)
    {
      RsnProc(EditOpMode.MovePoint);
    }

    private void btnRsnDeletePoint_Click(object sender, EventArgs e)
    {
      RsnProc(EditOpMode.DeletePoint);
    }

    private void btnRsnInput_Click(object sender, EventArgs e)
    {
      RsnProc(EditOpMode.Add);
    }

    private void btnRsnMoveAll_Click(object sender, EventArgs e)
    {
      RsnProc(EditOpMode.MoveAll);
    }
    private void btnRsnAddPoint_Click(object sender, EventArgs e)
    {
      RsnProc(EditOpMode.AddPoint);
    }

    private void btnRsnAddLine_Click(object sender, EventArgs e)
    {
      RsnProc(EditOpMode.AddLine);
    }

    private void btnRsnMoveText_Click(object sender, EventArgs e)
    {
      RsnProc(EditOpMode.MoveText);
    }

    /// <summary>
    /// Runs a route-line operation on the editor; an exception is shown in a message instead of
    /// escaping the click handler. HjnProc, RijProc, TikaProc and MapProc follow the same pattern
    /// for their kinds.
    /// </summary>
    private void RsnProc(EditOpMode mode)
    {
      try
      {
        m_EditFigure.RsnProc(mode);
      }
      catch (Exception ex)
      {
        CRsnCommon.ShowErrMessage(ex);
      }
    } 
    #endregion
    #region 標準宅地処理
    private void btnHjnInput_Click(object sender, EventArgs e)
    {
      HjnProc(EditOpMode.Add);
    }

    private void btnHjnDelete_Click(object sender, EventArgs e)
    {
      HjnProc(EditOpMode.Delete);
    }
    private void btnHjnMoveAll_Click(object sender, EventArgs e)
    {
      HjnProc(EditOpMode.MoveAll);
    }

    private void btnHjnMoveSym_Click(object sender, EventArgs e)
    {
      HjnProc(EditOpMode.Move);
    }

    private void btnHjnMoveText_Click(object sender, EventArgs e)
    {
      HjnProc(EditOpMode.MoveText);
    }

    private void HjnProc(EditOpMode mode)
    {
      try
      {
        m_EditFigure.HjnProc(mode);
      }
      catch (Exception ex)
      {
        CRsnCommon.ShowErrMessage(ex);
      }
    } 
    #endregion
    #region 状況類似処理
    private void btnRijInput_Click(object sender, EventArgs e)
    {
      RijProc(EditOpMode.Add);
    }

    private void btnRijDelete_Click(object sender, EventArgs e)
    {
      RijProc(EditOpMode.Delete);
    }

    private void btnRijMovePoint_Click(object sender, EventArgs e)
    {
      RijProc(EditOpMode.MovePoint);
    }

    private void btnRijAddPoint_Click(object sender, EventArgs e)
    {
      RijProc(EditOpMode.AddPoint);
    }

    private void btnRijDeletePoint_Click(object sender, EventArgs e)
    {
      RijProc(EditOpMode.DeletePoint);
    }

    private void btnRijMoveText_Click(object sender, EventArgs e)
    {
      RijProc(EditOpMode.MoveText);
    }

    private void btnRijComb_Click(object sender, EventArgs e)
    {
      RijProc(EditOpMode.Combine);
    }

    private void btnRijSep_Click(object sender, EventArgs e)
    {
      RijProc(EditOpMode.Separate);
    }

    private void btnRijMerge_Click(object sender, EventArgs e)
    {
      // The button named btnRijMerge sends EditOpMode.HollowPoly.
      RijProc(EditOpMode.HollowPoly);
    }

    private void RijProc(EditOpMode mode)
    {
      try
      {
        m_EditFigure.RijProc(mode);
      }
      catch (Exception ex)
      {
        CRsnCommon.ShowErrMessage(ex);
      }
    }
    
    #endregion
    #region 地価公示、地価調査処理
    private void btnTikaMoveAll_Click(object sender, EventArgs e)
    {
      TikaProc(EditOpMode.MoveAll);
    }

    private void btnTikaMoveSym_Click(object sender, EventArgs e)
    {
      TikaProc(EditOpMode.Move);
    }

    private void btnTikaMoveText_Click(object sender, EventArgs e)
    {
      TikaProc(EditOpMode.MoveText);
    }

    private void TikaProc(EditOpMode mode)
    {
      try
      {
        m_EditFigure.TikaProc(mode);
      }
      catch (Exception ex)
      {
        CRsnCommon.ShowErrMessage(ex);
      }
    }
    #endregion
    #region 道路、建物、文字処理
    private void btnMapAddRoad_Click(object sender, EventArgs e)
    {
      MapProc(MapEditMode.MapLine);
    }

    private void btnMapAdd_Click(object sender, EventArgs e)
    {
      MapProc(MapEditMode.MapPoly);
    }

    private void btnMapAddWhite_Click(object sender, EventArgs e)
    {
      MapProc(MapEditMode.MapHollow);
    }

    private void btnMapAddText_Click(object sender, EventArgs e)
    {
      MapProc(MapEditMode.MapText);
    }
    /// <summary>
    /// Delete for map figures takes no mode, so it calls MapDelete directly instead of going
    /// through MapProc.
    /// </summary>
    private void btnMapDelete_Click(object sender, EventArgs e)
    {
      try
      {
        m_EditFigure.MapDelete();
      }
      catch (Exception ex)
      {
        CRsnCommon.ShowErrMessage(ex);
      }
    }

    private void MapProc(MapEditMode mode)
    {
      try
      {
        m_EditFigure.MapAdd(mode);
      }
      catch (Exception ex)
      {
        CRsnCommon.ShowErrMessage(ex);
      }
    }
    #endregion
    #region Undo処理
    /// <summary>
    /// Shared by the Rsn, Hjn, Rij and Map undo buttons; CheckUndo runs after the try/catch, so the
    /// buttons reflect the editor's state even when Undo fails.
    /// </summary>
    private void btnUndo_Click(object sender, EventArgs e)
    {
      try
      {
        m_EditFigure.Undo();
      }
      catch (Exception ex)
      {
        CRsnCommon.ShowErrMessage(ex);
      }
      CheckUndo();
    }

    /// <summary>
    /// One UndoItem is shared by all data kinds, so all four undo buttons are enabled or disabled
    /// together; the Tika group has no undo button.
    /// </summary>
    private void CheckUndo()
    {
      bool flg = (m_EditFigure.UndoItem != null);
      btnRsnUndo.Enabled = flg;
      btnHjnUndo.Enabled = flg;
      btnMapUndo.Enabled = flg;
      btnRijUndo.Enabled = flg;
    } 
    #endregion
    #endregion
  }
}
