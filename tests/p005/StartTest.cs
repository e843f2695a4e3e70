using Xunit;

namespace Tests.p005
{
	public class StartTest
	{
		[Fact]
		public void UpdateCityRectIsAWindowsProgram()
		{
			var asm = typeof(UpdateCityRect.Form1).Assembly;
			Assert.NotNull(asm.EntryPoint);
		}
	}
}
