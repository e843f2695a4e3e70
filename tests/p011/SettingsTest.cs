using System.Windows.Forms;
using Tests.p009;
using Tests.p010;
using Xunit;

namespace Tests.p011
{
	[Collection("StartupPath")]
	public class SettingsTest
	{
		/// <summary>
		/// 環境設定 from the start: a wrong password is refused and asked again, the right one opens frmSetDisp, whose
		/// new password is saved; the start then goes on to frmTop, and leaving takes the new password.
		/// </summary>
		[Fact]
		public void SettingsBehindThePasswordChangeIt()
		{
			using (ViewEnv env = new ViewEnv())
			{
				Steps steps = env.Run(s => ViewEnv.Password(ViewEnv.Password(ViewEnv.Password(s, "xx")
					.Answer(DialogResult.OK))
					.On("frmSetDisp", f =>
					{
						Steps.Get<TextBox>(f, "txtPassword1").Text = "pw2";
						Steps.Get<TextBox>(f, "txtPassword2").Text = "pw2";
						Steps.Click(f, "btnOK");
					})
					.On("frmStartButton", f => Steps.Click(f, "btnStart"))
					.On("frmTop", f => f.Close()), "pw2"), "btnSetEnv");
				Assert.Contains("パスワードが違います。", steps.Messages);
				Assert.Equal("pw2", Dialogs.Sql(env.Rsnk, "SELECT PassWord FROM S_PassWord"));
			}
		}
	}
}
