/*
 * Reuses the public attribute form's layout for the editing program, passing null as the base
 * constructor's second argument, placing the form at the shared CRsnCommon location, hiding it
 * from the taskbar, and wiring its close button to close it.
 */
using System;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 地価公示・地価調査属性表示フォーム（表示のみ）
	/// 項目の一覧は公開用の画面（frmAttChikaPub）と同じ。編集用のプログラムではメイン画面の上に開いたままにし、
	/// 別の地点を選ぶと SetData で表示し直す。
	/// </summary>
	public class frmAttChika : frmAttChikaPub
	{
		public frmAttChika(CChikaData data) : base(data, null)
		{
			this.Name = "frmAttChika";
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Location = CRsnCommon.GetLocation();
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
