/*
 * Shows a checklist dialog for turning map layers on or off, and saves the choices to the shared
 * environment settings. The constructor builds a list of layer entries, copies each entry's on/off
 * flag from EnvInfo with GetDisp, and binds the list to lstLayer. On Load, each row's check box is
 * set from its entry's flag. Checking or unchecking a row only changes that entry's flag. When Set
 * is pressed, SetDisp copies the flags back to EnvInfo, which is then written, reapplied and
 * redrawn.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace Rsn.UIForm
{
	public class frmSelectLayer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds one CSelectLayer per row of lstLayer, in display order; its flags are the working
		/// copy edited by the dialog and reach EnvInfo only when Set is pressed.
		/// </summary>
		private System.Collections.ArrayList		m_LayerList;
		private CRsnCommon							m_RsnCommon;
		/// <summary>
		/// Source of m_RsnCommon, whose EnvInfo holds the stored flags; btnSet_Click also calls it
		/// to refresh layer drawing.
		/// </summary>
		private CEditFigure							m_EditFigure;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckedListBox lstLayer;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSet;

		/// <summary>
		/// Tells which EnvInfo flag a list entry stands for; GetDisp and SetDisp switch on it to
		/// pick that flag.
		/// </summary>
		private enum LayerMode : int
		{
			Map25000,
			Town,
			Rsn,
			Rij,
			Map200000,
			Hjn,
			Tika,
			Szk,
			Bai,
			Kobetu,
			ShapeMap,
			OtherRsn,
			OtherHjn,
			OtherRij,
			OtherTika,
			OtherSzk,
			OtherBai,
			OtherKobetu,
			Jiten,
			EditMap,
		}

		/// <summary>
		/// One checklist row: a fixed mode and label plus a flag that starts false until GetDisp
		/// loads it.
		/// </summary>
		private class CSelectLayer
		{
			private frmSelectLayer.LayerMode m_Mode;
			private string m_Text;
			private bool m_bDisp;

			public CSelectLayer(frmSelectLayer.LayerMode Mode, string Text)
			{
				m_Mode = Mode;
				m_Text = Text;
				m_bDisp = false;
			}

			public LayerMode Mode
			{
				get { return m_Mode; }
			}

			public string Text
			{
				get { return m_Text; }
			}

			/// <summary>
			/// Returns the entry itself so lstLayer can use it as ValueMember.
			/// </summary>
			public CSelectLayer SelectLayer
			{
				get { return this; }
			}

			public bool bDisp
			{
				get { return m_bDisp; }
				set { m_bDisp = value; }
			}
		}

		/// <summary>
		/// Only the modes added below appear in the dialog and are read or written by GetDisp and
		/// SetDisp; the order of the Add calls is the row order.
		/// </summary>
		public frmSelectLayer(CEditFigure EditFigure)
		{
			CSelectLayer						Layer;

			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_EditFigure = EditFigure;
			m_RsnCommon = m_EditFigure.RsnCommon;

			m_LayerList = new ArrayList();

			Layer = new CSelectLayer(LayerMode.Map25000, "1/25000背景地図"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.Town, "住宅地図"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.Rsn, "路線価線"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.Rij, "状況類似地域、用途地区"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.Hjn, "標準宅地"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.Tika, "地価公示標準地、地価調査基準地"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.Szk, "相続税路線価線"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.Bai, "倍率地域"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.OtherRsn, "周りの市区町村路線価線"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.OtherHjn, "周りの市区町村標準宅地"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.OtherRij, "周りの市区町村状況類似地域、用途地区"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.OtherTika, "周りの地価公示標準地、地価調査基準地"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.OtherSzk, "周りの市区町村相続税路線価線"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.OtherBai, "周りの市区町倍率地域"); m_LayerList.Add(Layer);
			Layer = new CSelectLayer(LayerMode.EditMap, "追加道路、建物等"); m_LayerList.Add(Layer);

			// Flags must be loaded before binding, because frmSelectLayer_Load sets the check
			// boxes from them.
			GetDisp();

			// The bound items stay CSelectLayer objects, so Load and ItemCheck can cast
			// lstLayer.Items back to them; the Text property supplies the row label.
			this.lstLayer.DataSource = m_LayerList;
			this.lstLayer.DisplayMember = "Text";
			this.lstLayer.ValueMember = "SelectLayer";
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
			this.lstLayer = new System.Windows.Forms.CheckedListBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSet = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstLayer
			// 
			this.lstLayer.CheckOnClick = true;
			this.lstLayer.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lstLayer.Location = new System.Drawing.Point(8, 8);
			this.lstLayer.Name = "lstLayer";
			this.lstLayer.Size = new System.Drawing.Size(408, 298);
			this.lstLayer.TabIndex = 0;
			this.lstLayer.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstLayer_ItemCheck);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(336, 320);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル";
			// 
			// btnSet
			// 
			this.btnSet.Location = new System.Drawing.Point(248, 320);
			this.btnSet.Name = "btnSet";
			this.btnSet.Size = new System.Drawing.Size(80, 24);
			this.btnSet.TabIndex = 3;
			this.btnSet.Text = "設定";
			this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
			// 
			// frmSelectLayer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(426, 351);
			this.ControlBox = false;
			this.Controls.Add(this.btnSet);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lstLayer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectLayer";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "表示切替";
			this.Load += new System.EventHandler(this.frmSelectLayer_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Order matters: the flags are copied into EnvInfo, written out, reapplied, then layer
		/// drawing is refreshed and the map repainted. An exception shows a message; the finally
		/// block still restores the cursor and sets DialogResult to OK, which closes the dialog
		/// either way.
		/// </summary>
		private void btnSet_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				SetDisp();

				m_RsnCommon.EnvInfo.WriteEnvironment();

				m_RsnCommon.SetEnvironment();

				m_EditFigure.SetULayerDraw();

				m_RsnCommon.MapCtrl1.InvalidateCtrl();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			finally
			{
				this.Cursor = Cursors.Default;
				DialogResult = DialogResult.OK;
			}
		}

		private void frmSelectLayer_Load(object sender, System.EventArgs e)
		{
			Point	p;

			// Replaces the designer's CenterParent start position with the location returned by
			// CRsnCommon.GetLocation.
			p = CRsnCommon.GetLocation();
			this.Location = p;


			CSelectLayer				sl;
			
			// SetItemChecked raises ItemCheck, which writes the same value back into bDisp, so
			// this loop leaves the flags unchanged.
			for (int i = 0; i < lstLayer.Items.Count; i++)
			{
				sl = lstLayer.Items[i] as CSelectLayer;
				lstLayer.SetItemChecked(i, sl.bDisp);
			}
		}

		/// <summary>
		/// ItemCheck fires before the check state changes, so the new flag is taken from
		/// e.NewValue. For example, unchecking "住宅地図" sets that entry's bDisp to false, and
		/// EnvInfo.bDispTown only changes if Set is pressed later.
		/// </summary>
		private void lstLayer_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			CSelectLayer				sl;

			sl = lstLayer.Items[e.Index] as CSelectLayer;
			sl.bDisp = (e.NewValue == CheckState.Checked);
		}

		/// <summary>
		/// Copies each entry's flag from the matching EnvInfo field; the switch has a case for
		/// every LayerMode value.
		/// </summary>
		private void GetDisp()
		{
			CEnvInfo		ei;

			ei = m_RsnCommon.EnvInfo;

			foreach (CSelectLayer sl in m_LayerList)
			{
				switch (sl.Mode)
				{
					case LayerMode.Map25000:
						sl.bDisp = ei.bDisp25000;
						break;

					case LayerMode.Town:
						sl.bDisp = ei.bDispTown;
						break;

					case LayerMode.Rsn:
						sl.bDisp = ei.bDispRsn;
						break;

					case LayerMode.Rij:
						sl.bDisp = ei.bDispRij;
						break;

					case LayerMode.Map200000:
						sl.bDisp = ei.bDisp200000;
						break;

					case LayerMode.Hjn:
						sl.bDisp = ei.bDispHjn;
						break;

					case LayerMode.Tika:
						sl.bDisp = ei.bDispTika;
						break;

					case LayerMode.Szk:
						sl.bDisp = ei.bDispSzk;
						break;

					case LayerMode.Bai:
						sl.bDisp = ei.bDispBai;
						break;

					case LayerMode.Kobetu:
						sl.bDisp = ei.bDispKobetu;
						break;

					case LayerMode.ShapeMap:
						sl.bDisp = ei.bDispShapeMap;
						break;

					case LayerMode.OtherRsn:
						sl.bDisp = ei.bDispOtherRsn;
						break;

					case LayerMode.OtherHjn:
						sl.bDisp = ei.bDispOtherHjn;
						break;

					case LayerMode.OtherRij:
						sl.bDisp = ei.bDispOtherRij;
						break;

					case LayerMode.OtherTika:
						sl.bDisp = ei.bDispOtherTika;
						break;

					case LayerMode.OtherSzk:
						sl.bDisp = ei.bDispOtherSzk;
						break;

					case LayerMode.OtherBai:
						sl.bDisp = ei.bDispOtherBai;
						break;

					case LayerMode.OtherKobetu:
						sl.bDisp = ei.bDispOtherKobetu;
						break;

					case LayerMode.Jiten:
						sl.bDisp = ei.bDispJiten;
						break;

					case LayerMode.EditMap:
						sl.bDisp = ei.bDispEditMap;
						break;
				}
			}
		}

		/// <summary>
		/// Does the reverse of GetDisp: it writes the flags only for entries in m_LayerList, so
		/// EnvInfo fields with no row keep their current values.
		/// </summary>
		private void SetDisp()
		{
			CEnvInfo		ei;

			ei = m_RsnCommon.EnvInfo;

			foreach (CSelectLayer sl in m_LayerList)
			{
				switch (sl.Mode)
				{
					case LayerMode.Map25000:
						ei.bDisp25000 = sl.bDisp;
						break;

					case LayerMode.Town:
						ei.bDispTown = sl.bDisp;
						break;

					case LayerMode.Rsn:
						ei.bDispRsn = sl.bDisp;
						break;

					case LayerMode.Rij:
						ei.bDispRij = sl.bDisp;
						break;

					case LayerMode.Hjn:
						ei.bDispHjn = sl.bDisp;
						break;

					case LayerMode.Tika:
						ei.bDispTika = sl.bDisp;
						break;

					case LayerMode.Szk:
						ei.bDispSzk = sl.bDisp;
						break;

					case LayerMode.Bai:
						ei.bDispBai = sl.bDisp;
						break;

					case LayerMode.Kobetu:
						ei.bDispKobetu = sl.bDisp;
						break;

					case LayerMode.ShapeMap:
						ei.bDispShapeMap = sl.bDisp;
						break;

					case LayerMode.OtherRsn:
						ei.bDispOtherRsn = sl.bDisp;
						break;

					case LayerMode.OtherHjn:
						ei.bDispOtherHjn = sl.bDisp;
						sl.bDisp = ei.bDispOtherHjn;
						break;

					case LayerMode.OtherRij:
						ei.bDispOtherRij = sl.bDisp;
						break;

					case LayerMode.OtherTika:
						ei.bDispOtherTika = sl.bDisp;
						break;

					case LayerMode.OtherSzk:
						ei.bDispOtherSzk = sl.bDisp;
						break;

					case LayerMode.OtherBai:
						ei.bDispOtherBai = sl.bDisp;
						break;

					case LayerMode.OtherKobetu:
						ei.bDispOtherKobetu = sl.bDisp;
						break;

					case LayerMode.Jiten:
						ei.bDispJiten = sl.bDisp;
						break;

					case LayerMode.EditMap:
						ei.bDispEditMap = sl.bDisp;
						break;
				}
			}
		}
	}
}
