using System.Windows.Forms;

namespace RosenInstall
{
	/// <summary>
	/// インストール共通処理
	/// </summary>
	public class CInstallCommon
	{
		/// <summary>
		/// メッセージを表示する
		/// </summary>
		/// <param name="strTitle">タイトル</param>
		/// <param name="strMessage">メッセージ</param>
		public static void ShowMessage(string strTitle, string strMessage)
		{
			MessageBox.Show(strMessage, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
