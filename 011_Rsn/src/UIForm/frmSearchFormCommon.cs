/*
 * Gives the search screens a shared base: pressing Esc closes the form, and a close while m_bExit
 * is set asks MainForm.Exit whether to end the system, cancelling the close if it returns false. A
 * close with DialogResult.OK, or with no m_RsnCommon or MainForm, skips that question.
 * OnMapShowing raises MapShowing for any subscribers.
 */
using System;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 検索画面（目標物・地図・住所）の共通の基底フォーム。
	/// 地図を表示する直前に MapShowing を起こす。m_bExit が立っている間に閉じられたとき
	/// （戻る・地図表示以外、[Esc]キーなど）はシステム終了の確認をする。
	/// </summary>
	public class frmSearchFormCommon : System.Windows.Forms.Form
	{
		protected CRsnCommon m_RsnCommon;
		protected bool m_bExit;

		public event EventHandler MapShowing;

		public frmSearchFormCommon()
		{
			// KeyPreview lets the form see Esc even while a child control has focus.
			this.KeyPreview = true;
			this.KeyDown += new KeyEventHandler(this.frmSearchFormCommon_KeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSearchFormCommon_Closing);
		}

		protected virtual void OnMapShowing()
		{
			if (MapShowing != null)
				MapShowing(this, EventArgs.Empty);
		}

		private void frmSearchFormCommon_KeyDown(object sender, KeyEventArgs e)
		{
			// [Esc]キーで画面を閉じる
			if (e.KeyCode == Keys.Escape)
				this.Close();
		}

		private void frmSearchFormCommon_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// 地図を表示するとき（DialogResult が OK）は終了の確認をしない
			if (!m_bExit || this.DialogResult == DialogResult.OK || m_RsnCommon == null || m_RsnCommon.MainForm == null)
				return;
			if (!m_RsnCommon.MainForm.Exit())
				e.Cancel = true;
		}
	}
}
