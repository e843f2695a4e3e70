using System;
using System.Linq;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using System.IO;
using System.Drawing;

namespace Rsn
{
    /// <summary>
    /// Map view commands. m_MainForm is set only in EditAll mode, so code that uses it checks for
    /// null.
    /// </summary>
    public class CMainCommand
    {
		CRsnCommon m_RsnCommon;
		MapCtrl MapCtrl1;
#if !RSNVIEW	// 参照プログラム（RsnView）には frmMain がない
		Rsn.UIForm.frmMain m_MainForm;
#endif

		public CMainCommand(AppMode mode, System.Windows.Forms.Form frm, CRsnCommon cmn)
		{
			m_RsnCommon = cmn;
			MapCtrl1 = cmn.MapCtrl1;

			switch (mode)
			{
				case AppMode.View:
					break;

				case AppMode.EditAll:
#if !RSNVIEW	// 参照プログラム（RsnView）には frmMain がない
					m_MainForm = frm as Rsn.UIForm.frmMain;
#endif
					break;

				default:
					break;
			}
		}

		public void SetZoomText(System.Windows.Forms.ComboBox cbo, Rsn.UIForm.frmZoom frm)
		{
			int min;

			min = MapCtrl1.MapScale;

			cbo.Text = min.ToString();

			if (frm != null)
				frm.SetZoomText(cbo.Text);
		}
		public void SetZoomText(System.Windows.Forms.ComboBox cbo, Rsn.UIForm.frmZoom frm, int nScale)
		{
			cbo.Text = nScale.ToString();

			if (frm != null)
				frm.SetZoomText(cbo.Text);
		}

		/// <summary>
		/// 市区町村図郭全体表示
		/// </summary>
		public void SetWindowCityRect()
		{
			CIRect rcCity = m_RsnCommon.GetCityRect();
			if (rcCity == null) return;

			// The flag is raised around SetWindowRect, then SaveMapState records the new view
			// once.
			m_RsnCommon.bMapSteteUndo = true;
			MapCtrl1.SetWindowRect( rcCity );
			m_RsnCommon.bMapSteteUndo = false;
			m_RsnCommon.SaveMapState();
		}

		/// <summary>
		/// 地図上の指定するポイントを中心に表示
		/// </summary>
		public void JumpPoint()
		{
			m_RsnCommon.SetMainText("中心に表示したい場所を左クリックしてください。右クリック：キャンセル");

            if (m_RsnCommon.MainForm != null)
			    m_RsnCommon.MainForm.SetMenuEnabled(false);

			// The next map click then provides the jump point. JumpPointEnd restores the menu and
			// the cursor.
			m_RsnCommon.SetMode(OpMode.JumpPoint);
			MapCtrl1.MousePointer = System.Windows.Forms.Cursors.Cross;
		}

		private void MapFindCom_FormClosed(object sender, EventArgs e)
		{
			if(m_RsnCommon != null && m_RsnCommon.MainForm != null)
				m_RsnCommon.MainForm.Select();
		}

		public void ZoomRectEnd()
		{
			MapCtrl1.ZoomMode = ZoomMode.None;
			MapCtrl1.MousePointer = System.Windows.Forms.Cursors.Default;
			m_RsnCommon.SetMainText("");
		}

        /// <summary>
        /// ジャンプ位置設定モード終了
        /// </summary>
        public void JumpPointEnd()
        {
			m_RsnCommon.SetMainText("");
			// Mouse scroll mode is reset to 1 when jump mode ends.
			CRsnCommon.ChangeMouseScroollMode(1);
            m_RsnCommon.SetMode(OpMode.None);
            if (m_RsnCommon.MainForm != null)
            {
                m_RsnCommon.MainForm.SetMenuEnabled(true);
            }
            // A null pointer returns the cursor to the control's default.
            MapCtrl1.MousePointer = null;
		}

        /// <summary>
        /// 住所検索画面表示
        /// </summary>
        public void MapFind()
        {
            CMapFindCom com = m_RsnCommon.MapFindCom;
            if (com == null) return;

            //表示済みならリターン
            if (com != null && com.MapFindShow) return;

            //メインメニューのサイズを保持
            int nHeightMenu = 35;

            CMapFindMode param = new CMapFindMode();
            param.bAddress = true;
            param.bMark = false;
            param.bResi = false;
            param.bBuhin = false;
            param.bZip = false;
            param.nMapNo = MapNoMode.AllMap;

            param.Fill = true;
            param.FillColor = Color.FromArgb(128, Color.Pink);
            param.FillStyle = FillStyleEnum.UpwardDiagonal;

            param.Tag = "frmMapFind";

            param.FormText = "住所検索";
            string str = System.Windows.Forms.Application.StartupPath + "\\Rsn.ico";
			// Without the icon file the window shows no control box.
			if (System.IO.File.Exists(str))
			{
				param.FormIcon = new Icon(str);
			}
			else
			{
				param.ControlBox = false;
			}

#if !RSNVIEW	// 参照プログラム（RsnView）には frmMain がない
            if (m_MainForm != null)
            {
                // The search window sits below the toolbar, leaving one menu height above and one
                // below it. Example: a height of 800, a toolbar bottom of 60 and a menu of 35 give
                // a height of 670 and a top of 95.
                param.Height = m_MainForm.Height
                    - ( m_MainForm.tbrMain.Top + m_MainForm.tbrMain.Height )
                    - nHeightMenu * 2;
                param.Top = m_MainForm.tbrMain.Top + m_MainForm.tbrMain.Height + nHeightMenu;
                param.Left = m_MainForm.Left;
            }
#endif
            com.MapFind(param);
            // A handler is added on every call that opens the window, so repeated opens stack up
            // handlers.
            com.FormClosed += new EventHandler(MapFindCom_FormClosed);
        }
    }
}
