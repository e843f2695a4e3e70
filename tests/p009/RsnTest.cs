extern alias Rsn009;
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests.p009
{
	/// <summary>
	/// The jobs of Rsn.exe (issue 9: start, 設定, data in/out, map view), each run from Main on the data RsnEnv makes.
	/// </summary>
	[Collection("StartupPath")]
	public class RsnTest : IDisposable
	{
		readonly RsnEnv env = new RsnEnv();

		public void Dispose()
		{
			env.Dispose();
		}

		string Rsnk(string sql) { return RsnEnv.Sql(env.Rsnk, sql); }
		string City(string sql) { return RsnEnv.Sql(env.City, sql); }

		/// <summary>
		/// Start: RsnK.MDB upgraded (MAP_PATH), password, no edit city yet so the city is chosen (frmSelectMap), the
		/// cache built and the main window opened on that city's data group; 終了 ends the program.
		/// </summary>
		[Fact]
		public void StartChoosesTheEditCityAndOpensTheMainWindow()
		{
			Rsnk("UPDATE MAP_VIEW2601 SET 編集地区 = 0;");
			string title = null;
			env.Run(s => s
				.On("frmSelectMap", f => { Steps.Get<ComboBox>(f, "cboCity").SelectedValue = "13101"; Steps.Click(f, "btnOK"); })
				.On("frmMain", f => title = f.Text));
			Assert.Equal("シミュレーションプログラム テストデータ", title);
			Assert.Equal("13101", Rsnk("SELECT CODE FROM MAP_VIEW2601 WHERE 編集地区;"));
			Assert.Equal("2003", Rsnk("SELECT Identity FROM MAP_PATH;"));
		}

		[Fact]
		public void WrongPasswordEndsWithoutTheMainWindow()
		{
			using (Steps s = new Steps())
			{
				s.On("frmPassWord", f => { Steps.Get<TextBox>(f, "txtPassWord").Text = "PW"; Steps.Click(f, "btnOK"); })
					.Answer(DialogResult.OK)
					.On("frmPassWord", f => Steps.Click(f, "btnCancel"));
				typeof(Rsn009::Rsn.UIForm.frmStart).GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
				Assert.True(s.Done);
				Assert.Equal(new[] { "パスワードが違います。" }, s.Messages);
				Assert.DoesNotContain("frmMain", s.Windows);
			}
		}

		/// <summary>
		/// 表示内容の設定: a new password, 路線価 not shown, 中央区 shown as another city; OK writes S_PassWord,
		/// S_環境設定 and MAP_VIEW2601.
		/// </summary>
		[Fact]
		public void SetDispWritesPasswordDisplayAndCities()
		{
			env.RunMenu("mnuSetDisp", s => s.On("frmSetDisp", f =>
			{
				Steps.Get<TextBox>(f, "txtPassword1").Text = "new";
				Steps.Get<TextBox>(f, "txtPassword2").Text = "new";
				Steps.Get<RadioButton>(f, "rdoRsnDispOff").Checked = true;
				ListBox off = Steps.Get<ListBox>(f, "lstCityEtcOff");
				off.SelectedIndex = off.Items.Count - 1;
				Steps.Click(f, "btnCityEtcOff");
				Steps.Click(f, "btnOK");
			}));
			Assert.Equal("new", Rsnk("SELECT PassWord FROM S_PassWord;"));
			Assert.Equal("0", Rsnk("SELECT DispRsn FROM S_環境設定;"));
			Assert.Equal("13102", Rsnk("SELECT CODE FROM MAP_VIEW2601 WHERE 表示地区;"));
		}
	}
}
