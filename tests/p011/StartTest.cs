extern alias RsnView;
using System.IO;
using System.Windows.Forms;
using Tests.p009;
using Tests.p010;
using Xunit;

namespace Tests.p011
{
	[Collection("StartupPath")]
	public class StartTest
	{
		/// <summary>
		/// Start: RsnK.MDB gets MAP_PATH from ROSENMAP.INI, the data group's city opens on frmTop (city, counts, survey
		/// date), 用語の説明 opens frmManual, and leaving with the password saves the group in RsnViewCfg.xml.
		/// </summary>
		[Fact]
		public void StartShowsHomeScreenAndManual()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string city = null, rosen = null, day = null;
				env.Run(s => ViewEnv.Password(s
					.On("frmTop", f =>
					{
						city = Steps.Field<Label>(f, "lblCityNm").Text;
						rosen = Steps.Field<Label>(f, "lblRosenCnt").Text;
						day = Steps.Field<Label>(f, "lblInvDay").Text;
						Steps.Click(f, "btnSetumei");
					})
					.On("frmManual", f => Steps.Click(f, "btnBack"))
					.On("frmTop", f => f.Close())));
				Assert.Equal("千代田区", city);
				Assert.Contains("1本", rosen);
				Assert.Contains("平成20年1月1日", day);
				Assert.Equal(env.Map, Dialogs.Sql(env.Rsnk, "SELECT Path FROM MAP_PATH"));
				Assert.Contains("<Identity>2008</Identity>", File.ReadAllText(Path.Combine(ViewEnv.App, "RsnViewCfg.xml")));
			}
		}
	}
}
