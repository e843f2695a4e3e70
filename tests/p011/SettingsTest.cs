extern alias RsnView;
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
		/// new password and route labels (項目 時点修正率1 and 時点修正1価格, picked in frmDispSetAnn) are saved; the start
		/// then goes on to the map, which labels the road line with its rate and corrected price (千円), and leaving takes
		/// the new password.
		/// </summary>
		[Fact]
		public void SettingsBehindThePasswordChangeIt()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string label = null;
				Steps steps = env.Run(s => ViewEnv.Password(ViewEnv.ToMain(ViewEnv.Password(ViewEnv.Password(s, "xx")
					.Answer(DialogResult.OK))
					.On("frmSetDisp", f =>
					{
						Steps.Get<TextBox>(f, "txtPassword1").Text = "pw2";
						Steps.Get<TextBox>(f, "txtPassword2").Text = "pw2";
						Steps.Get<RadioButton>(f, "rdoRsnKoumoku").Checked = true;
						// the button is on the tab 表示 / 路線価
						for (Control c = Steps.Get<Button>(f, "btnRsnKoumoku"); c != null; c = c.Parent)
							if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
						Steps.Click(f, "btnRsnKoumoku");
					})
					.On("frmDispSetAnn", f =>
					{
						foreach (string item in new[] { "時点修正率1", "時点修正1価格" })
						{
							Steps.Get<ListBox>(f, "lstDispOff").SelectedItem = item;
							Steps.Click(f, "btnToOn");
						}
						Steps.Click(f, "btnOK");
					})
					.On("frmSetDisp", f => Steps.Click(f, "btnOK"))
					.On("frmStartButton", f => Steps.Click(f, "btnStart")), f =>
					{
						var map = ((RsnView::Rsn.UIForm.frmViewMain)f).RsnCommon.MapCtrl1;
						map.MapScale = 1000;
						label = RsnEnv.Drawn(map, "14-G00000001");
						f.Close();
					}), "pw2"), "btnSetEnv");
				Assert.Contains("パスワードが違います。", steps.Messages);
				Assert.Equal("pw2", Dialogs.Sql(env.Rsnk, "SELECT PassWord FROM S_PassWord"));
				Assert.Equal("CULine|-1.5/344.75", label);
			}
		}
	}
}
