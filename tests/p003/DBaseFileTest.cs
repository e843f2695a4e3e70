/*
 * Round-trips a dBase file: fields are defined, a DataTable is filled and written, read back,
 * extended by one row and rewritten, then read again to check Shift JIS text, whole and decimal
 * numbers, dates, empty dates and negatives.
 */
using System;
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
			writer.AddField(new CFieldInfo("KIJUN", 'D', 8, 0));
			DataTable dt = writer.CreateDataTable();
			// An 'N' field with no decimals maps to int.
			Assert.Equal(typeof(int), dt.Columns["PRICE"].DataType);
			dt.Rows.Add("中央通り", 120000, 1.25, new DateTime(2020, 1, 31));
			// A row without a date reads back as DBNull.
			dt.Rows.Add("駅前", 98000, 0.5);
			dt.Rows.Add("旧道", -98000, -0.5);
			Assert.True(writer.WriteDatabase(path));

			// a file read is written back with a row added
			CdBase file = new CdBase();
			// The table returned by OpenDatabase can be written back by the same instance.
			file.OpenDatabase(path).Rows.Add("新道", 50000, 2.0);
			Assert.True(file.WriteDatabase(path));

			DataTable back = new CdBase().OpenDatabase(path);
			// Deleted before the asserts, so a failing assert leaves no file behind.
			File.Delete(path);
			Assert.Equal(4, back.Rows.Count);
			Assert.Equal("中央通り", back.Rows[0]["ZNAME"]);
			Assert.Equal(120000, back.Rows[0]["PRICE"]);
			Assert.Equal(1.25, back.Rows[0]["RATE"]);
			Assert.Equal(new DateTime(2020, 1, 31), back.Rows[0]["KIJUN"]);
			Assert.Equal("駅前", back.Rows[1]["ZNAME"]);
			Assert.Equal(0.5, back.Rows[1]["RATE"]);
			Assert.Equal(DBNull.Value, back.Rows[1]["KIJUN"]);
			// negative numbers keep their sign
			Assert.Equal(-98000, back.Rows[2]["PRICE"]);
			Assert.Equal(-0.5, back.Rows[2]["RATE"]);
			Assert.Equal("新道", back.Rows[3]["ZNAME"]);
		}
	}
}
