/*
 * Hosts a CUCheckAttr control in a floating window that shows attribute-check results for map
 * figures. It relays jump, edit and close requests from that control to the map and to edit
 * screens. It also switches the map cursor on mouse down and up. When an edit screen closes after
 * an edit, the remembered figure is checked again and refilled on the map. A static field holds
 * the last loaded instance, so the static close methods work only after some instance has loaded.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Rsn;
using ActiveMap.Map.MapObject;


namespace Rsn.UIForm
{
	public class frmCheckAttr : System.Windows.Forms.Form
	{
		#region プライベートフィールド

		/// <summary>
		/// Set in cuCheckAttr1_Load. CloseSingle and CloseEditForm dereference it without a null
		/// check.
		/// </summary>
		private static frmCheckAttr CheckAttrSingle;

		/// <summary>
		/// 我が住む世界で最後にクリックされた図形
		/// </summary>
		private static CAMObject m_RememberAMObject;

		CRsnCommon m_RsnCommon;
		CEditFigure m_EditFigure;
		MapCtrl MapCtrl1;

		/// <summary>
		/// True while an edit screen opened from here counts as showing. FoundCheckAttr follows
		/// list selections only while it is true, and SetCloseFlg and AttrFormClosed reset it.
		/// </summary>
		bool m_bShowEditForm;

		/// <summary>
		/// 編集画面を見失わないようにするための変数
		/// </summary>
		public CCommonData	m_ShowintEditData; 


		private CUCheckAttr cuCheckAttr1;

		#endregion

		#region 初期化・終了メソッド


		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public static bool IsShowing=false;

		public frmCheckAttr(CEditFigure EditFigure)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			
			m_RsnCommon = EditFigure.RsnCommon;
			m_EditFigure = EditFigure;
            MapCtrl1 = EditFigure.RsnCommon.MapCtrl1;
			// These handlers are detached again in Dispose.
			MapCtrl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseDown);
			MapCtrl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseUp);

			cuCheckAttr1.CheckAttrCtrl.FoundCheckAttr += new CListViewCheckAttr.FoundCheckAttrHandler(this.CheckAttrCtrl_FoundCheckAttr);
			
			cuCheckAttr1.Init(EditFigure);
			cuCheckAttr1.CheckAttrCtrl.Init(EditFigure);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Removing a new delegate works because delegates compare equal by target and method.
			// Without this, the map control would keep calling into a disposed form.
			MapCtrl1.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseDown);
			MapCtrl1.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseUp);
			if(cuCheckAttr1!=null)
				cuCheckAttr1.Dispose();
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
            this.cuCheckAttr1 = new Rsn.CUCheckAttr();
            this.SuspendLayout();
            // 
            // cuCheckAttr1
            // 
            this.cuCheckAttr1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cuCheckAttr1.Location = new System.Drawing.Point(0, 0);
            this.cuCheckAttr1.Name = "cuCheckAttr1";
            this.cuCheckAttr1.Size = new System.Drawing.Size(680, 248);
            this.cuCheckAttr1.TabIndex = 0;
            this.cuCheckAttr1.CheckAttrJump += new Rsn.CUCheckAttr.CheckAttrJumpHandler(this.cuCheckAttr1_CheckAttrJump);
            this.cuCheckAttr1.Load += new System.EventHandler(this.cuCheckAttr1_Load);
            this.cuCheckAttr1.CheckAttrEdit += new Rsn.CUCheckAttr.CheckAttrEditHandler(this.cuCheckAttr1_CheckAttrEdit);
            this.cuCheckAttr1.CheckAttrClose += new System.EventHandler(this.cuCheckAttr1_CheckAttrClose);
            // 
            // frmCheckAttr
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(680, 256);
            this.ControlBox = false;
            this.Controls.Add(this.cuCheckAttr1);
            this.MaximumSize = new System.Drawing.Size(688, 1600);
            this.MinimumSize = new System.Drawing.Size(244, 264);
            this.Name = "frmCheckAttr";
            this.ShowInTaskbar = false;
            this.Text = "属性チェック";
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

		//閉じるボタンが押されたらこれ
		private void cuCheckAttr1_CheckAttrClose(object sender, System.EventArgs e)
		{
			// Map fills are cleared and the layer colours restored before Close, so no check
			// highlighting stays on the map.
			this.m_EditFigure.RsnCommon.MapCtrl1.ClearFillItemAll();
			m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditCityCode,DataKind.Rij,16,true);
			m_EditFigure.RsnCommon.CheckConsiArea();
			Close();
		}

		#region MapCtrlをドラッグ時のイベント

		private void cuCheckAttr1_Load(object sender, System.EventArgs e)
		{
			//シングルトン
			CheckAttrSingle= this;

			IsShowing=true;

			// The window sits 50 pixels above the map's bottom edge. For example, with Left 10,
			// Bottom 600 and form Height 264, t = 600 - 264 - 50 = 286, so (10, 286) is converted
			// through the map to screen coordinates.
			int l,t;
			l = MapCtrl1.Left;
			t = MapCtrl1.Bottom-this.Height-50;

			Location = MapCtrl1.PointToScreen(new Point(l,t));


		}

		//マウスのダウンで今見ている対象のフォームをどうとでもする。
		private void MapCtrl1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The cursor is cleared while a button is held and set back to Help on release.
			MapCtrl1.MousePointer = null;
		}
		//マウスのアップで対象のフォームをもとに戻す
		private void MapCtrl1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			MapCtrl1.MousePointer = Cursors.Help;
		}
		#endregion


		#region 公開メソッド

		/// <summary>
		/// リスト作成
		/// </summary>
		/// <param name="List"></param>
		public void CreateList(DataSet List,CAMObject amPoly)
		{
			cuCheckAttr1.CheckAttrCtrl.CreateList(List,amPoly);
		}
		
		/// <summary>
		/// 論理チェックの結果作成
		/// </summary>
		/// <param name="ds"></param>
		public void CheckLogical(DataSet ds)
		{
			cuCheckAttr1.CheckLogical(ds);
		}

		/// <summary>
		/// フォームを閉じます。
		/// </summary>
		/// <remarks>
		/// フォームを閉じてインスタンスを削除します。
		/// 編集画面も閉じます。
		/// </remarks>
		public static void CloseSingle()
		{
			// The edit screen is closed first, but only if it is flagged as showing. Then the form
			// is closed and disposed.
			if(CheckAttrSingle.m_bShowEditForm)
			{
				CheckAttrSingle.m_ShowintEditData.CloseForm();
			}
			CheckAttrSingle.Close();
			CheckAttrSingle.Dispose();
		}

		/// <summary>
		/// 編集画面を閉じます。
		/// </summary>
		public static void CloseEditForm()
		{
			if(CheckAttrSingle.m_bShowEditForm)
			{
				CheckAttrSingle.m_ShowintEditData.CloseForm();
			}
		}

		/// <summary>
		/// 我が住む世界で最後にクリックされた図形
		/// </summary>
		public static ActiveMap.Map.MapObject.CAMObject RememberAMObject
		{
			get
			{
				return m_RememberAMObject;
			}

			set
			{
				m_RememberAMObject=value;
			}
		}

		/// <summary>
		/// フォームのサイズが変更された時、このフォーム上にあるコントロールのサイズを再設定します。
		/// </summary>
		public void ResizeControl()
		{
			cuCheckAttr1.Size = ClientSize;
		}

		/// <summary>
		/// 次の「住居番号」**～をセットします。
		/// </summary>
		public string JkoNo
		{
			set
			{
				cuCheckAttr1.CheckAttrCtrl.JkoNo = value;
			}
		}

		#endregion

		#region 対象属性表示フォーム

		private void cuCheckAttr1_CheckAttrEdit(CAMObject am,CCommonData EditData)
		{
			if(am!=null && EditData!=null)
			{
				// VisibleCheck runs first so that m_ShowintEditData refers to EditData before
				// ResultData fills it with the figure.
				VisibleCheck(EditData);
				EditData.ResultData(am);
				m_bShowEditForm = true;
			}
		}

		private void cuCheckAttr1_CheckAttrJump(CAMObject am)
		{
			if(am!=null)
			{
				MapCtrl1.JumpItem(am);
			}
		}

		private void CheckAttrCtrl_FoundCheckAttr(object sender,CheckAttr chkAttr)
		{
			// List selections update the edit screen only while one is already open. Otherwise
			// nothing is shown.
			if(!m_bShowEditForm) return;

			CListViewCheckAttr cv = sender as CListViewCheckAttr;
			if(cv==null) return;

			if(chkAttr.AMObject!=null)
			{
				VisibleCheck(cv.EditData);
				cv.EditData.ResultData(chkAttr.AMObject);
				m_bShowEditForm = true;
			}
		}

		private void VisibleCheck(CCommonData EditData)
		{
			
			// The new screen is always shown. A previous screen of a different type is hidden,
			// while one of the same type is set visible.
			EditData.Visible = true;
			if(m_ShowintEditData != null)
			{
				if(EditData.GetType() != m_ShowintEditData.GetType())
					m_ShowintEditData.Visible =false;
				else
					m_ShowintEditData.Visible = true;
			}
		
			m_ShowintEditData = EditData;
			// Removing before adding leaves exactly one subscription, even when the same screen
			// passes through here repeatedly.
			m_ShowintEditData.AttrFormClosed -= new System.EventHandler(this.m_ShowintEditData_AttrFormClosed);
			m_ShowintEditData.AttrFormClosed += new System.EventHandler(this.m_ShowintEditData_AttrFormClosed);
		}
		
		/// <summary>
		/// 属性表示フォームが閉じられたことを知らせます。
		/// </summary>
		public void SetCloseFlg()
		{
			// The flag is cleared before CloseForm, so a closed event raised in between sees no
			// open screen.
			m_bShowEditForm = false;
			//対象属性フォームを閉じる
			if(m_ShowintEditData != null)
				m_ShowintEditData.CloseForm();
		}

		/// <summary>
		/// Only frmAttRsn or frmAttHjn senders go on to the recheck. Any other sender returns with
		/// the flag already cleared.
		/// </summary>
		private void m_ShowintEditData_AttrFormClosed(object sender, System.EventArgs e)
		{
			//対象属性フォームで終了が押された時の動作を
			//定義してください。
			m_bShowEditForm = false;
			bool bIsEdit = false;
			frmAttRsn frm = sender as frmAttRsn;
			if(frm==null)
			{
				frmAttHjn frmh = sender as frmAttHjn;
				if(frmh==null)
				{
					return;	//発生元が判明しないからdefault処理
				}
				else
				{
					if(frmh.IsEdit) bIsEdit = true;
				}
			}
			else
			{
				if(frm.IsEdit) bIsEdit = true;
			}

			//今このフォームが表現しているCAMObjectを確認する。
			CAMObject am = RememberAMObject;
			if(bIsEdit)
			{
				m_RsnCommon.SetMainText("再度チェックしています・・・");
				// In SearchDataSuccession mode, the remembered figure is checked again, the menus
				// are disabled and the user is prompted for the next figure.
				if(m_EditFigure.EditOpMode==EditOpMode.SearchDataSuccession)
				{
					//アイテムを全てチェックしなおす
					if(am!=null)
					{
						int Flag = Convert.ToInt32(am.ULayerObject.Flag);
						m_RsnCommon.CheckStart.CheckAttr(am,m_RsnCommon.EditCityCode);
					}
					m_RsnCommon.MainForm.SetMenuEnabled(false);
					m_EditFigure.RsnCommon.SetMainText("図形を指示して下さい。右クリック：キャンセル");
					MapCtrl1.MousePointer = Cursors.Default;
				}
				// The remembered figure is refilled and the map redrawn whenever an edit happened,
				// whatever the mode.
				m_EditFigure.SetFillItem(am, new CJkoData(m_EditFigure));
				m_EditFigure.RsnCommon.MapCtrl1.FillItem(am);
				this.MapCtrl1.InvalidateCtrl();
			}
			
		}

		#endregion
	}
}
