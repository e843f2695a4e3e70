/*
 * Tests of DataInOut's import and export, called on frmMain after a login, on a RsnK.MDB made from
 * scratch for one city 13101 of data group 2005 under a temporary root. Shape and Row write small
 * shapefiles and DBFs into in/; Import and Export set the options of CImport and CExport and pass
 * them to frmMain.DoImport or DoExport. Figures reads an exported shapefile back, checks that its
 * header length and box fit, and returns its figures. Point checks allow 0.5 either way. Some
 * tests change the databases between import and export, or drive the export dialogs through
 * Dialogs.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Data_In_Out;
using dBaseCtrl;
using MapShape;
using Tests.p010;
using Xunit;

namespace Tests.p002
{
	/// <summary>
	/// The jobs of DataInOut.exe, run from its main window (frmMain) after the password as Main runs it, on a
	/// RsnK.MDB beside the tests and a data group (prefecture layer and city attribute databases) the test makes.
	/// Each import reads small shapefiles the test writes; the export of the imported data must give back the
	/// same figures and attributes.
	/// </summary>
	[Collection("StartupPath")]
	public class DataInOutTest : IDisposable
	{
		const int City = 13101;
		readonly string rsnk = Path.Combine(Application.StartupPath, "RsnK.MDB");
		readonly string root = Path.Combine(Path.GetTempPath(), "p002_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Input and output shapefile folders, the prefecture's user layer, and city 13101's
		/// attribute database.
		/// </summary>
		readonly string inDir, outDir, layerDb, attDb;
		readonly frmMain host;

		// DBF fields of the route, lot and zone files (all type C)
		static readonly string[] Rosen = { "EL", "ZNAME", "XMAX", "YMAX", "XMIN", "YMIN", "LTP", "LAY", "ANG", "POINT", "ROSEN_N", "GAIRO_F", "ROSEN_K", "YOUTO", "JITEN_K", "JITEN_1", "ROSEN_K_J1", "JITEN_2", "ROSEN_K_J2", "JITEN_3", "ROSEN_K_J3", "JYOU", "KAKUSA_A", "ROSEN_NK", "KAKUSA_T" };

		/// <summary>
		/// Fields of the standard lot files HYOJ_SYM and HYOJ_ANN.
		/// </summary>
		static readonly string[] Hyojun = { "EL", "ZNAME", "XMAX", "YMAX", "XMIN", "YMIN", "LTP", "LAY", "ANG", "POINT", "HYOTK_N", "HYOTK_F", "SYOZAI", "YOUTO", "HYOTA_K", "JITEN_K", "JITEN_1", "HYOTA_K_J1", "JITEN_2", "HYOTA_K_J2", "JITEN_3", "HYOTA_K_J3", "JYOU" };
		/// <summary>
		/// Fields of the zone files JYOU_LIN and JYOU_ANN.
		/// </summary>
		static readonly string[] Ruiji = { "EL", "ZNAME", "XMAX", "YMAX", "XMIN", "YMIN", "LTP", "LAY", "ANG", "POINT", "JKONO", "YOUTO", "JITEN_K", "JITEN_1", "JITEN_2", "JITEN_3", "GAIRO_N" };
		/// <summary>
		/// Fields of the added road, building and text files DOUR_LIN, TATE_POL and ASTR_ANN.
		/// </summary>
		static readonly string[] Etc = { "EL", "ZNAME", "XMAX", "YMAX", "XMIN", "YMIN", "LTP", "LAY", "ANG", "POINT", "ASTR" };

		public DataInOutTest()
		{
			inDir = Path.Combine(root, "in");
			outDir = Path.Combine(root, "out");
			string pref = Path.Combine(root, "AttMdb2005", "13");
			Directory.CreateDirectory(inDir);
			Directory.CreateDirectory(outDir);
			Directory.CreateDirectory(pref);
			layerDb = Path.Combine(pref, "13ULayer.mdb");
			attDb = Path.Combine(pref, "13101.mdb");
			// The file is deleted first, so the CREATE TABLE statements below do not run into
			// tables left by another test.
			File.Delete(rsnk);
			// One year row points at the root with identity 2005, and MAP_VIEW2005 gives 13101 the
			// extent 5030000..5032000 by 1284000..1285000 with coordinate system 9.
			Dialogs.Sql(rsnk, @"CREATE TABLE S_PassWord(PassWord VARCHAR(50)); INSERT INTO S_PassWord VALUES('pw');
CREATE TABLE AttMdb(Title VARCHAR(50), RootPath VARCHAR(254), Identity VARCHAR(4), Date VARCHAR(8), BaseIdentity CHAR(255), DBVer CHAR(255), Map CHAR(4));
INSERT INTO AttMdb VALUES('テスト', '" + root + @"', '2005', '20050101', '2005', '', '');
CREATE TABLE MAP_VIEW2005(CODE VARCHAR(5), 都道府県コード VARCHAR(2), 都道府県名 VARCHAR(8), 市区町村コード VARCHAR(3), 市区町村名 VARCHAR(24),
 登録範囲LEFT INTEGER, 登録範囲TOP INTEGER, 登録範囲RIGHT INTEGER, 登録範囲BOTTOM INTEGER, 座標系 SMALLINT);
INSERT INTO MAP_VIEW2005 VALUES('13101', '13', '東京都', '101', '千代田区', 5030000, 1284000, 5032000, 1285000, 9);");
			// The user layer starts as an empty ULayer.DAT, and the city database has only the
			// city schema.
			File.Copy(Path.Combine(Tests.p009.RsnEnv.Bin, "ULayer.DAT"), layerDb);
			Dialogs.Sql(attDb, Tests.p009.RsnEnv.CitySchema);

			// The form must be shown and logged in before the tests call DoImport or DoExport on
			// it.
			host = new frmMain();
			host.Show();
			Get<TextBox>("txtPassWord").Text = "pw";
			Get<Button>("btnLogin").PerformClick();
		}

		public void Dispose()
		{
			host.Dispose();
			File.Delete(rsnk);
			Directory.Delete(root, true);
		}

		T Get<T>(string name) where T : Control
		{
			// Finds the control anywhere under the form; a missing name throws on [0].
			return (T)host.Controls.Find(name, true)[0];
		}

		/// <summary>Writes name.SHP/.SHX (type 1 points, 3 lines, 5 polygons; each figure a list of parts of
		/// (x, y) pairs) and name.DBF with the given C fields and rows.</summary>
		static void Shape(string dir, string name, int type, double[][][] figs, string[] fields, params string[][] rows)
		{
			// All three figure lists are set, but only the one that matches type is filled.
			AmShape sh = new AmShape(new MainHeader(type, 0, 0, 0, 0));
			ShapePoints sps = new ShapePoints();
			ShapePolyLines sls = new ShapePolyLines();
			ShapePolygons sgs = new ShapePolygons();
			// The box starts at the first point and grows with each later one; a file with no
			// figures gets no box.
			DRect box = null;
			foreach (double[][] fig in figs)
			{
				ArrayList parts = new ArrayList();
				foreach (double[] part in fig)
				{
					PartsPoints pp = new PartsPoints();
					for (int i = 0; i < part.Length; i += 2)
					{
						pp.PartsData.Add(new DPoint(part[i], part[i + 1]));
						if (box == null) box = new DRect(part[i], part[i + 1], part[i], part[i + 1]);
						box.MergeClient(part[i], part[i + 1]);
					}
					parts.Add(pp);
				}
				// A point figure takes only the first pair of its first part.
				if (type == 1) sps.ShapePointsData.Add(new ShapePoint(1, fig[0][0], fig[0][1]));
				else if (type == 3) sls.ShapePolyLinesData.Add(new ShapePolyLine(3, 0, 0, 0, 0, parts));
				else sgs.PolygonsData.Add(new ShapePolygon(5, 0, 0, 0, 0, parts));
			}
			sh.SetShapePoints(sps);
			sh.SetShapePolyLines(sls);
			sh.SetShapePolygons(sgs);
			if (box != null) sh.SetBoundingBox(box);
			sh.WriteShapeFile(Path.Combine(dir, name));
			CdBase db = new CdBase();
			// All fields are character fields of width 31.
			foreach (string f in fields) db.AddField(new CFieldInfo(f, 'C', 31, 0));
			DataTable dt = db.CreateDataTable();
			// Each row must give one value for each field, in field order.
			foreach (string[] r in rows) dt.Rows.Add(r);
			db.WriteDatabase(Path.Combine(dir, name + ".DBF"));
		}

		/// <summary>Row of the given fields: field=value pairs, the rest empty.</summary>
		static string[] Row(string[] fields, params string[] pairs)
		{
			// Row(Etc, "LTP", "001") gives eleven empty strings, then sets index 6 to "001"; an
			// unknown field name gives index -1 and throws.
			string[] r = fields.Select(f => "").ToArray();
			for (int i = 0; i < pairs.Length; i += 2) r[Array.IndexOf(fields, pairs[i])] = pairs[i + 1];
			return r;
		}

		static DataTable Dbf(string dir, string name)
		{
			return new CdBase().OpenDatabase(Path.Combine(dir, name + ".DBF"));
		}

		static ArrayList Figures(string dir, string name)
		{
			// the header's file length (big-endian, in 16-bit words) is the file's
			byte[] shp = File.ReadAllBytes(Path.Combine(dir, name + ".SHP"));
			// A 100-byte file must give 50 here.
			Assert.Equal(shp.Length / 2, shp[24] << 24 | shp[25] << 16 | shp[26] << 8 | shp[27]);
			AmShape sh = new AmShape();
			sh.OpenShapeFile(Path.Combine(dir, name + ".SHP"));
			// Type 1 reads points, 3 reads polylines, and any other type reads polygons.
			ArrayList figs = sh.ShapeType == 1 ? sh.ShapePoints.ShapePointsData : sh.ShapeType == 3 ? sh.ShapePolyLines.ShapePolyLinesData : sh.ShapePolygones.PolygonsData;
			// the header's box (xmin, ymin, xmax, ymax) holds the figures
			double[] box = Enumerable.Range(0, 4).Select(i => BitConverter.ToDouble(shp, 36 + 8 * i)).ToArray();
			// Every point of every figure must lie inside the header box, so a box that is too
			// small fails here.
			foreach (object f in figs)
				foreach (DPoint p in f is ShapePoint ? new[] { ((ShapePoint)f).Point } : ((ShapeParts)f).Parts.Cast<PartsPoints>().SelectMany(pp => pp.PartsData.Cast<DPoint>()))
					Assert.True(box[0] <= p.X && p.X <= box[2] && box[1] <= p.Y && p.Y <= box[3], name + ": " + p.X + "," + p.Y + " outside " + string.Join(",", box));
			return figs;
		}

		static void SamePoint(double x, double y, DPoint p)
		{
			// Exported coordinates may differ from the input by up to 0.5 on each axis.
			Assert.InRange(p.X, x - 0.5, x + 0.5);
			Assert.InRange(p.Y, y - 0.5, y + 0.5);
		}

		static double[][] Line(double x, double y)
		{
			// Line(-35500, -9000) gives (-35500, -9000), (-35500, -8900) and (-35450, -8850).
			return new[] { new[] { x, y, x, y + 100.0, x + 50.0, y + 150.0 } };
		}

		/// <summary>Route files: one line and one price text per route; each route is (number, zone).</summary>
		void Routes(params string[] routes)
		{
			// Routes come as (number, zone) pairs; route i starts 100 units further right, and its
			// price text lies 10 right and 50 up from the start. The symbol file is written with
			// no figures.
			double[][][] lines = new double[routes.Length / 2][][];
			double[][][] texts = new double[routes.Length / 2][][];
			string[][] rows = new string[routes.Length / 2][];
			string[][] textRows = new string[routes.Length / 2][];
			for (int i = 0; i < routes.Length / 2; i++)
			{
				lines[i] = Line(-35500.0 + 100.0 * i, -9000.0);
				texts[i] = new[] { new[] { -35490.0 + 100.0 * i, -8950.0 } };
				rows[i] = Row(Rosen, "ROSEN_N", routes[2 * i], "ROSEN_K", "250", "JYOU", routes[2 * i + 1]);
				textRows[i] = Row(Rosen, "ROSEN_N", routes[2 * i], "ANG", "0", "POINT", "5");
			}
			Shape(inDir, "ROSN_LIN", 3, lines, Rosen, rows);
			Shape(inDir, "ROSN_SYM", 1, new double[0][][], Rosen);
			Shape(inDir, "ROSN_ANN", 1, texts, Rosen, textRows);
		}

		static string[] Names(string dir, string name, string field)
		{
			// The values of one field, one per DBF row, in file order.
			return Dbf(dir, name).Rows.Cast<DataRow>().Select(r => (string)r[field]).ToArray();
		}

		void Import(InOutEnum rosen, InOutEnum hyojun, InOutEnum ruiji, InOutEnum etc)
		{
			// InOutEnum options choose all, by selection, or none for each kind.
			CImport im = new CImport { FolderName = inDir, ImportRosen = rosen, ImportHyojun = hyojun, ImportRuiji = ruiji, ImportEtc = etc };
			host.DoImport(im);
		}

		void Export(InOutEnum rosen, InOutEnum hyojun, InOutEnum ruiji, InOutEnum etc)
		{
			CExport ex = new CExport { FolderName = outDir, ExportRosen = rosen, ExportHyojun = hyojun, ExportRuiji = ruiji, ExportEtc = etc };
			host.DoExport(ex);
		}

		[Fact]
		public void RoutePricesImportThenExportGiveBackLinesAndAttributes()
		{
			Shape(inDir, "ROSN_LIN", 3, new[] { new[] { new[] { -35500.0, -9000.0, -35500.0, -8900.0, -35450.0, -8850.0 } } }, Rosen,
				Row(Rosen, "ROSEN_N", "R001", "ROSEN_K", "250", "JYOU", "J01", "YOUTO", "405", "GAIRO_F", "1"));
			Shape(inDir, "ROSN_SYM", 1, new double[0][][], Rosen);
			Shape(inDir, "ROSN_ANN", 1, new[] { new[] { new[] { -35490.0, -8950.0 } } }, Rosen,
				Row(Rosen, "ROSEN_N", "R001", "ZNAME", "250C", "ANG", "0", "POINT", "5"));

			// Imports routes only and checks the number, price and zone stored in M_ROSEN.
			Import(InOutEnum.ioAll, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot);
			Assert.Equal("R001|250|J01", Dialogs.Sql(attDb, "SELECT 路線番号, 路線価格, 状況類似番号 FROM M_ROSEN;"));
			Export(InOutEnum.ioAll, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot);

			// One line with its three points in order; the first and last are checked.
			ShapePolyLine line = (ShapePolyLine)Assert.Single(Figures(outDir, "ROSN_LIN"));
			ArrayList pts = ((PartsPoints)Assert.Single(line.Parts)).PartsData;
			Assert.Equal(3, pts.Count);
			SamePoint(-35500.0, -9000.0, (DPoint)pts[0]);
			SamePoint(-35450.0, -8850.0, (DPoint)pts[2]);
			DataRow r = Assert.Single(Dbf(outDir, "ROSN_LIN").Rows.Cast<DataRow>());
			Assert.Equal("R001 250 J01 405", string.Join(" ", r["ROSEN_N"], r["ROSEN_K"], r["JYOU"], r["YOUTO"]));
		}

		[Fact]
		public void StandardLotsImportThenExportGiveBackSymbolsAndAttributes()
		{
			// The point and attributes of a standard lot must come back the same.
			Shape(inDir, "HYOJ_SYM", 1, new[] { new[] { new[] { -35480.0, -8920.0 } } }, Hyojun,
				Row(Hyojun, "HYOTK_N", "H01", "HYOTK_F", "0", "HYOTA_K", "300", "JYOU", "J01", "SYOZAI", "千代田1-1", "YOUTO", "405"));
			Shape(inDir, "HYOJ_ANN", 1, new[] { new[] { new[] { -35470.0, -8910.0 } } }, Hyojun,
				Row(Hyojun, "HYOTK_N", "H01", "ZNAME", "H01", "ANG", "0", "POINT", "5"));

			Import(InOutEnum.ioNot, InOutEnum.ioAll, InOutEnum.ioNot, InOutEnum.ioNot);
			Assert.Equal("H01|300|J01", Dialogs.Sql(attDb, "SELECT 標準宅地番号, 価格, 状況類似番号 FROM M_HYOJN;"));
			Export(InOutEnum.ioNot, InOutEnum.ioAll, InOutEnum.ioNot, InOutEnum.ioNot);

			SamePoint(-35480.0, -8920.0, ((ShapePoint)Assert.Single(Figures(outDir, "HYOJ_SYM"))).Point);
			DataRow r = Assert.Single(Dbf(outDir, "HYOJ_SYM").Rows.Cast<DataRow>());
			Assert.Equal("H01 0 300 J01 千代田1-1", string.Join(" ", r["HYOTK_N"], r["HYOTK_F"], r["HYOTA_K"], r["JYOU"], r["SYOZAI"]));
		}

		[Fact]
		public void ZonesImportThenExportGiveBackPolygonsAndAttributes()
		{
			// A closed ring: the fifth point repeats the first.
			double[] ring = { -35520.0, -9020.0, -35520.0, -8820.0, -35420.0, -8820.0, -35420.0, -9020.0, -35520.0, -9020.0 };
			Shape(inDir, "JYOU_LIN", 5, new[] { new[] { ring } }, Ruiji, Row(Ruiji, "JKONO", "J01", "YOUTO", "405", "GAIRO_N", "R001"));
			Shape(inDir, "JYOU_ANN", 1, new[] { new[] { new[] { -35470.0, -8920.0 } } }, Ruiji, Row(Ruiji, "JKONO", "J01", "ZNAME", "J01", "ANG", "0", "POINT", "5"));

			Import(InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioAll, InOutEnum.ioNot);
			Assert.Equal("J01|405|R001", Dialogs.Sql(attDb, "SELECT JKONO, 用途地域, 主要街路路線番号 FROM M_RUIJI;"));
			Export(InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioAll, InOutEnum.ioNot);

			ShapePolygon poly = (ShapePolygon)Assert.Single(Figures(outDir, "JYOU_LIN"));
			ArrayList pts = ((PartsPoints)Assert.Single(poly.Parts)).PartsData;
			Assert.Equal(5, pts.Count);
			// The four corners are looked up in any order, so the exported ring may start at
			// another corner.
			for (int i = 0; i < 4; i++)
				Assert.Contains(pts.Cast<DPoint>(), p => Math.Abs(p.X - ring[2 * i]) < 0.5 && Math.Abs(p.Y - ring[2 * i + 1]) < 0.5);
			DataRow r = Assert.Single(Dbf(outDir, "JYOU_LIN").Rows.Cast<DataRow>());
			Assert.Equal("J01 405 R001", string.Join(" ", r["JKONO"], r["YOUTO"], r["GAIRO_N"]));
		}

		[Fact]
		public void AddedRoadsBuildingsTextsImportThenExportGiveBackFigures()
		{
			// One added road, one building and one text; the LTP values tell the rows apart.
			double[] ring = { -35520.0, -9020.0, -35520.0, -8980.0, -35480.0, -8980.0, -35480.0, -9020.0, -35520.0, -9020.0 };
			Shape(inDir, "DOUR_LIN", 3, new[] { new[] { new[] { -35500.0, -9000.0, -35400.0, -9000.0 } } }, Etc, Row(Etc, "LTP", "001"));
			Shape(inDir, "TATE_POL", 5, new[] { new[] { ring } }, Etc, Row(Etc, "LTP", "002"));
			Shape(inDir, "ASTR_ANN", 1, new[] { new[] { new[] { -35450.0, -8950.0 } } }, Etc, Row(Etc, "ASTR", "駅前", "ANG", "0", "POINT", "7", "LTP", "003"));

			Import(InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioAll);
			Export(InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioAll);

			// A two-point road line and a five-point building ring come back.
			ArrayList line = ((PartsPoints)Assert.Single(((ShapePolyLine)Assert.Single(Figures(outDir, "DOUR_LIN"))).Parts)).PartsData;
			SamePoint(-35500.0, -9000.0, (DPoint)line[0]);
			SamePoint(-35400.0, -9000.0, (DPoint)line[1]);
			ArrayList poly = ((PartsPoints)Assert.Single(((ShapePolygon)Assert.Single(Figures(outDir, "TATE_POL"))).Parts)).PartsData;
			Assert.Equal(5, poly.Count);
			Assert.Equal("001", Assert.Single(Dbf(outDir, "DOUR_LIN").Rows.Cast<DataRow>())["LTP"]);
			Assert.Equal("002", Assert.Single(Dbf(outDir, "TATE_POL").Rows.Cast<DataRow>())["LTP"]);
			Assert.Single(Figures(outDir, "ASTR_ANN"));
			Assert.Equal("駅前", Assert.Single(Dbf(outDir, "ASTR_ANN").Rows.Cast<DataRow>())["ASTR"]);
		}

		[Fact]
		public void AddedRoadAndBuildingWithoutANameAreExportedWithTheirRows()
		{
			double[] ring = { -35520.0, -9020.0, -35520.0, -8980.0, -35480.0, -8980.0, -35480.0, -9020.0, -35520.0, -9020.0 };
			Shape(inDir, "DOUR_LIN", 3, new[] { new[] { new[] { -35500.0, -9000.0, -35400.0, -9000.0 } } }, Etc, Row(Etc, "LTP", "001"));
			Shape(inDir, "TATE_POL", 5, new[] { new[] { ring } }, Etc, Row(Etc, "LTP", "002"));
			Import(InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioAll);
			// With the stored names cleared, the figures are still exported and LTP is left empty.
			Dialogs.Sql(layerDb, "UPDATE LINE10 SET NAME = NULL; UPDATE POLY10 SET NAME = NULL;");
			Export(InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioAll);

			Assert.Single(Figures(outDir, "DOUR_LIN"));
			Assert.Equal("", Assert.Single(Dbf(outDir, "DOUR_LIN").Rows.Cast<DataRow>())["LTP"]);
			Assert.Single(Figures(outDir, "TATE_POL"));
			Assert.Equal("", Assert.Single(Dbf(outDir, "TATE_POL").Rows.Cast<DataRow>())["LTP"]);
		}

		[Fact]
		public void StandardLotWithAnApostropheInItsNameIsImported()
		{
			// An apostrophe in a lot's name must be stored as it was given.
			Shape(inDir, "HYOJ_SYM", 1, new[] { new[] { new[] { -35480.0, -8920.0 } } }, Hyojun,
				Row(Hyojun, "HYOTK_N", "H01", "ZNAME", "O'Hara", "HYOTA_K", "300", "JYOU", "J01"));
			Shape(inDir, "HYOJ_ANN", 1, new[] { new[] { new[] { -35470.0, -8910.0 } } }, Hyojun,
				Row(Hyojun, "HYOTK_N", "H01", "ZNAME", "H01", "ANG", "0", "POINT", "5"));

			Import(InOutEnum.ioNot, InOutEnum.ioAll, InOutEnum.ioNot, InOutEnum.ioNot);
			Assert.Equal("H01|O'Hara|300", Dialogs.Sql(attDb, "SELECT 標準宅地番号, ZNAME, 価格 FROM M_HYOJN;"));
		}

		[Fact]
		public void ByZoneImportReplacesTheZonesRoutesAndLotsAndExportByZoneGivesThemBack()
		{
			// The zone ring covers both route lines and the lot, so all of them lie inside J01.
			double[] ring = { -35620.0, -9020.0, -35620.0, -8820.0, -35320.0, -8820.0, -35320.0, -9020.0, -35620.0, -9020.0 };
			Shape(inDir, "JYOU_LIN", 5, new[] { new[] { ring } }, Ruiji, Row(Ruiji, "JKONO", "J01", "YOUTO", "2"));
			Shape(inDir, "JYOU_ANN", 1, new[] { new[] { new[] { -35470.0, -8920.0 } } }, Ruiji, Row(Ruiji, "JKONO", "J01", "ANG", "0", "POINT", "5"));
			Shape(inDir, "HYOJ_SYM", 1, new[] { new[] { new[] { -35480.0, -8920.0 } } }, Hyojun, Row(Hyojun, "HYOTK_N", "H01", "HYOTA_K", "300", "JYOU", "J01"));
			Shape(inDir, "HYOJ_ANN", 1, new[] { new[] { new[] { -35470.0, -8910.0 } } }, Hyojun, Row(Hyojun, "HYOTK_N", "H01", "ANG", "0", "POINT", "5"));
			Routes("R001", "J01", "R002", "J01");
			// The first import stores routes R001 and R002 in zone J01; then the route files are
			// rewritten with R001 only.
			Import(InOutEnum.ioAll, InOutEnum.ioAll, InOutEnum.ioAll, InOutEnum.ioNot);
			Routes("R001", "J01");

			// An import by zone with BeforeDelete replaces what J01 held, so R002 is gone while
			// lot H01 remains.
			host.DoImport(new CImport { FolderName = inDir, ImportRuiji = InOutEnum.ioSelect, BeforeDelete = true });
			Assert.Equal("R001", Dialogs.Sql(attDb, "SELECT 路線番号 FROM M_ROSEN;"));
			Assert.Equal("H01", Dialogs.Sql(attDb, "SELECT 標準宅地番号 FROM M_HYOJN;"));
			// Export by zone J01 writes its routes, lots and zone.
			host.DoExport(new CExport { FolderName = outDir, ExportRuiji = InOutEnum.ioSelect, RuijiList = new ArrayList { "J01" } });

			Assert.Equal(new[] { "R001" }, Names(outDir, "ROSN_LIN", "ROSEN_N"));
			Assert.Single(Figures(outDir, "ROSN_LIN"));
			Assert.Equal(new[] { "H01" }, Names(outDir, "HYOJ_SYM", "HYOTK_N"));
			Assert.Equal(new[] { "J01" }, Names(outDir, "JYOU_LIN", "JKONO"));
		}

		[Fact]
		public void RoutesImportedByNumberStayAndTheRouteChosenInTheExportDialogIsWrittenAfterTheOverwriteQuestion()
		{
			// Three imports by number: R001 and R002, then R002 alone, then R001 alone. Both
			// routes remain afterwards, which is why the route dialog lists 2.
			foreach (string[] routes in new[] { new[] { "R001", "J01", "R002", "J01" }, new[] { "R002", "J01" }, new[] { "R001", "J01" } })
			{
				Routes(routes);
				Import(InOutEnum.ioSelect, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot);
			}
			// An existing ROSN_LIN.SHP in root/13101 brings the overwrite question, which is
			// answered Yes; the message starts with that folder's path.
			string folder = Path.Combine(root, "13101");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "ROSN_LIN.SHP"), "");
			int listed = 0;

			using (Dialogs d = new Dialogs()
				.On("frmDataOut", f =>
				{
					// the dialog, wider than the main window, opens whole on the screen
					Assert.True(Screen.FromControl(f).WorkingArea.Contains(f.Bounds), f.Bounds.ToString());
					Dialogs.Get<CheckBox>(f, "chkRosenkaButton").Checked = true;
					Dialogs.Click(f, "cmdOK");
				})
				.On("frmRosen", f =>
				{
					ListView lv = Dialogs.Get<ListView>(f, "listView1");
					listed = lv.Items.Count;
					// Only R002 is chosen, so only it is written.
					lv.Items.Cast<ListViewItem>().Single(i => i.Text == "R002").Selected = true;
					Dialogs.Click(f, "cmdOK");
				})
				.Folder(root)
				.Answer(DialogResult.Yes))
			{
				Get<Button>("btnExport").PerformClick();
				Assert.True(d.Done, string.Join("\n", d.Failures));
				Assert.StartsWith(Path.Combine(folder, " ﾌｫﾙﾀﾞに"), Assert.Single(d.Messages));
			}

			Assert.Equal(2, listed);
			Assert.Equal(new[] { "R002" }, Names(folder, "ROSN_LIN", "ROSEN_N"));
			Assert.Single(Figures(folder, "ROSN_LIN"));
		}

		[Fact]
		public void AllDataOfTheInstallCdsCityIsExportedInsideItsExtent()
		{
			// the CD's user layer and city database, and the city's extent as the installer copies it from CITYRECT
			string cd = Path.Combine(Tests.p009.RsnEnv.Cd(Path.Combine(root, "cd")), "ATTMDB", "13");
			// Uses the install CD's user layer and city database in place of the empty ones.
			File.Copy(Path.Combine(cd, "13ULayer.MDB"), layerDb, true);
			File.Copy(Path.Combine(cd, "13101.mdb"), attDb, true);
			string[] rect = Dialogs.Sql(Path.Combine(root, "cd", "CITYRECT.MDB"), "SELECT * FROM 市区町村範囲 WHERE 都道府県市区町村コード = 13101;").Split('|');
			// rect is a string array, so it goes to string.Format as its arguments; {1}..{4} are
			// its columns 2 to 5, and {0}, the code, is not used.
			Dialogs.Sql(rsnk, string.Format("UPDATE MAP_VIEW2005 SET 登録範囲LEFT = {1}, 登録範囲TOP = {2}, 登録範囲RIGHT = {3}, 登録範囲BOTTOM = {4};", rect));
			Export(InOutEnum.ioAll, InOutEnum.ioAll, InOutEnum.ioAll, InOutEnum.ioAll);

			// Each of these files must hold at least one figure, and Figures checks that the
			// figures lie inside the file's box.
			foreach (string name in new[] { "ROSN_LIN", "ROSN_ANN", "HYOJ_SYM", "HYOJ_ANN", "JYOU_LIN" })
				Assert.NotEmpty(Figures(outDir, name));
		}

		[Fact]
		public void ExportLeavesOutARouteWithoutAttributesAndLogsIt()
		{
			Routes("R001", "J01");
			Import(InOutEnum.ioAll, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot);
			// With M_ROSEN emptied, the imported line has no attributes left.
			Dialogs.Sql(attDb, "DELETE FROM M_ROSEN;");
			Export(InOutEnum.ioAll, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot);

			Assert.Empty(Figures(outDir, "ROSN_LIN"));
			// The export log is written in shift-jis under log/出力 in the startup folder, one file
			// per city code, and it names the line by its EL.
			string log = File.ReadAllText(Path.Combine(Application.StartupPath, "log", "出力", "13101.Log"), System.Text.Encoding.GetEncoding("sjis"));
			Assert.Contains("[14-G00000001]の属性が存在しません", log);
		}

		[Fact]
		public void ExportLeavesOutARouteLineWithoutPointsWithItsAttributes()
		{
			Routes("R001", "J01", "R002", "J01");
			Import(InOutEnum.ioAll, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot);
			// Removes the points of the lowest-linked line, which is R001, the first one imported.
			Dialogs.Sql(layerDb, "DELETE FROM LINE14_PT WHERE CODE = (SELECT MIN(LINKCODE) FROM LINE14);");
			Export(InOutEnum.ioAll, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot);
			Assert.Single(Figures(outDir, "ROSN_LIN"));
			Assert.Equal(new[] { "R002" }, Names(outDir, "ROSN_LIN", "ROSEN_N"));

			// Choosing both routes by number still gives only R002.
			host.DoExport(new CExport { FolderName = outDir, ExportRosen = InOutEnum.ioSelect, RosenList = new ArrayList { "R001", "R002" } });
			Assert.Single(Figures(outDir, "ROSN_LIN"));
			Assert.Equal(new[] { "R002" }, Names(outDir, "ROSN_LIN", "ROSEN_N"));
		}

		[Fact]
		public void ByNumberImportSkipsARouteRowWithoutANumberWhenTheFilesXmaxIsANumber()
		{
			// The second route has no number; the route DBF is then rewritten with XMAX as a
			// numeric field.
			Routes("R001", "J01", "", "J01");
			// the route file's XMAX as a number, as other programs write it, left blank in the row without a number
			CdBase db = new CdBase();
			foreach (string f in Rosen) db.AddField(new CFieldInfo(f, f == "XMAX" ? 'N' : 'C', 31, 0));
			DataTable dt = db.CreateDataTable();
			dt.Rows.Add(Row(Rosen, "ROSEN_N", "R001", "ROSEN_K", "250", "JYOU", "J01", "XMAX", "1"));
			// Rows.Add returns the new row, so its XMAX is set to null right away.
			dt.Rows.Add(Row(Rosen, "XMAX", "2"))["XMAX"] = DBNull.Value;
			db.WriteDatabase(Path.Combine(inDir, "ROSN_LIN.DBF"));

			// An import by number stores only R001 and skips the row that has no number.
			Import(InOutEnum.ioSelect, InOutEnum.ioNot, InOutEnum.ioNot, InOutEnum.ioNot);
			Assert.Equal("R001", Dialogs.Sql(attDb, "SELECT 路線番号 FROM M_ROSEN;"));
		}
	}
}
