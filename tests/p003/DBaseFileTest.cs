using System.Data;
using System.IO;
using dBaseCtrl;
using Xunit;

namespace Tests.p003
{
	public class DBaseFileTest
	{
		[Fact]
		public void WrittenFileReadsBackWithShiftJisTextAndNumbers()
		{
			string path = Path.Combine(Path.GetTempPath(), "p003_" + Path.GetRandomFileName() + ".dbf");
			CdBase writer = new CdBase();
			writer.AddField(new CFieldInfo("ZNAME", 'C', 20, 0));
			writer.AddField(new CFieldInfo("PRICE", 'N', 8, 0));
			writer.AddField(new CFieldInfo("RATE", 'N', 6, 2));
			DataTable dt = writer.CreateDataTable();
			Assert.Equal(typeof(int), dt.Columns["PRICE"].DataType);
			dt.Rows.Add("中央通り", 120000, 1.25);
			dt.Rows.Add("駅前", 98000, 0.5);
			Assert.True(writer.WriteDatabase(path));

			DataTable back = new CdBase().OpenDatabase(path);
			File.Delete(path);
			Assert.Equal(2, back.Rows.Count);
			Assert.Equal("中央通り", back.Rows[0]["ZNAME"]);
			Assert.Equal(120000, back.Rows[0]["PRICE"]);
			Assert.Equal(1.25, back.Rows[0]["RATE"]);
			Assert.Equal("駅前", back.Rows[1]["ZNAME"]);
			Assert.Equal(0.5, back.Rows[1]["RATE"]);
		}
	}
}
