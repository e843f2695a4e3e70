/*
 * Sets up parameterized INSERT commands for the LINE14_PT, TEXT14, M_ROSEN, GROUP14 and GROUP14_EL
 * tables, and checks that the route shape files exist in ToFolder. Each SetInsert method builds
 * "INSERT INTO table VALUES (?,...)" with one positional placeholder per column and clears the
 * command's parameters. It then adds exactly as many parameters, in table column order. Each
 * parameter's source column has the same name as the parameter, so a data adapter running the
 * command takes each value from the DataRow column of that name. CheckFile tests all nine files
 * and reports every missing one through the Messaging event before returning.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Data_In_Out
{
	/// <summary>
	/// ビューワ用路線データ取込みクラス
	/// </summary>
	public partial class CRosen
	{
		/// <summary>
		/// 線形要素のパラメータを取得
		/// </summary>
		/// <param name="cmd">線形要素テーブル追加用OleDBコマンド</param>
		void SetInsertLinePtParam(OleDbCommand cmd)
		{
			// The statement names no columns, so the values land in the table's own column order
			// and the parameters below must follow that order.
			string strInsert = null;
			OleDbParameter prm = null;

			int i;

			//コマンド文を作る
			strInsert = "INSERT INTO LINE14_PT VALUES (";

			// Appends one ? per column and a comma after all but the last: i runs 0 to 21, commas
			// follow i = 0..20, giving 22 placeholders with 21 commas, matching the 22 parameters
			// added below.
			for (i = 0; i < 22; i++)
			{

				strInsert += "?";
				//最後は"(コンマ)をつけない
				if (i < 21)
				{
					strInsert += ",";
				}
			}
			strInsert += ")";

			//クエリーを設定する
			cmd.CommandText = strInsert;

			// OleDb binds ? by position, so any parameter left from an earlier setup of this
			// command would shift every value by one slot.
			cmd.Parameters.Clear();

			//-------------------パラメータ追加-----------------
			prm = cmd.Parameters.Add("CODE", OleDbType.Integer, 4, "CODE");
			// Every Add is followed by marking the parameter nullable and dropping the local
			// reference; all 22 here are 4-byte integers.
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("SUBCODE", OleDbType.Integer, 4, "SUBCODE");
			prm.IsNullable = true; prm = null;
			// After CODE and SUBCODE come ten PTXn/PTYn pairs, n = 0 to 9, filling placeholders 3
			// through 22.
			prm = cmd.Parameters.Add("PTX0", OleDbType.Integer, 4, "PTX0");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY0", OleDbType.Integer, 4, "PTY0");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX1", OleDbType.Integer, 4, "PTX1");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY1", OleDbType.Integer, 4, "PTY1");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX2", OleDbType.Integer, 4, "PTX2");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY2", OleDbType.Integer, 4, "PTY2");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX3", OleDbType.Integer, 4, "PTX3");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY3", OleDbType.Integer, 4, "PTY3");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX4", OleDbType.Integer, 4, "PTX4");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY4", OleDbType.Integer, 4, "PTY4");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX5", OleDbType.Integer, 4, "PTX5");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY5", OleDbType.Integer, 4, "PTY5");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX6", OleDbType.Integer, 4, "PTX6");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY6", OleDbType.Integer, 4, "PTY6");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX7", OleDbType.Integer, 4, "PTX7");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY7", OleDbType.Integer, 4, "PTY7");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX8", OleDbType.Integer, 4, "PTX8");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY8", OleDbType.Integer, 4, "PTY8");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX9", OleDbType.Integer, 4, "PTX9");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY9", OleDbType.Integer, 4, "PTY9");
			prm.IsNullable = true; prm = null;
		}
		/// <summary>
		/// 文字要素のパラメータを取得
		/// </summary>
		/// <param name="cmd">文字要素テーブル追加用OleDBコマンド</param>
		void SetInsertTextParam(OleDbCommand cmd)
		{
			// Same pattern as the line-point command, for TEXT14, with a mix of Integer, SmallInt
			// and Char parameters.
			string strInsert = null;
			OleDbParameter prm = null;

			//コマンド文を作る
			strInsert = "INSERT INTO TEXT14 " +
						" VALUES (";

			// i runs 0 to 26 and a comma follows i = 0..25, so 27 placeholders are separated by 26
			// commas.
			for (int i = 0; i < 27; i++)
			{
				strInsert += "?";
				//最後は"(コンマ)をつけない
				if (i < 26)
				{
					strInsert += ",";
				}
			}
			strInsert += ")";
			//クエリーを設定する
			cmd.CommandText = strInsert;

			// Cleared for the same positional-binding reason as in the line-point command.
			cmd.Parameters.Clear();

			//-------------------パラメータ追加-----------------
			prm = cmd.Parameters.Add("RCLEFT", OleDbType.Integer, 4, "RCLEFT");
			// The first seven values are the four bounding-box integers, LINKCODE and the two
			// colours; only four point pairs, PTX0/PTY0 to PTX3/PTY3, follow, unlike the ten in
			// LINE14_PT.
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("RCTOP", OleDbType.Integer, 4, "RCTOP");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("RCRIGHT", OleDbType.Integer, 4, "RCRIGHT");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("RCBOTTOM", OleDbType.Integer, 4, "RCBOTTOM");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("LINKCODE", OleDbType.Integer, 4, "LINKCODE");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("FORECOLOR", OleDbType.Integer, 4, "FORECOLOR");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("BACKCOLOR", OleDbType.Integer, 4, "BACKCOLOR");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX0", OleDbType.Integer, 4, "PTX0");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY0", OleDbType.Integer, 4, "PTY0");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX1", OleDbType.Integer, 4, "PTX1");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY1", OleDbType.Integer, 4, "PTY1");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX2", OleDbType.Integer, 4, "PTX2");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY2", OleDbType.Integer, 4, "PTY2");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTX3", OleDbType.Integer, 4, "PTX3");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PTY3", OleDbType.Integer, 4, "PTY3");
			prm.IsNullable = true; prm = null;
			// NSIZE, the four font flags and NORIENTATION are 2-byte SmallInt, unlike the 4-byte
			// Integer parameters around them.
			prm = cmd.Parameters.Add("NSIZE", OleDbType.SmallInt, 2, "NSIZE");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("BFONTBOLD", OleDbType.SmallInt, 2, "BFONTBOLD");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("BFONTITALIC", OleDbType.SmallInt, 2, "BFONTITALIC");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("BFONTSTRIKETHRU", OleDbType.SmallInt, 2, "BFONTSTRIKETHRU");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("BFONTUNDERLINE", OleDbType.SmallInt, 2, "BFONTUNDERLINE");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("NORIENTATION", OleDbType.SmallInt, 2, "NORIENTATION");
			prm.IsNullable = true; prm = null;
			// STRFONTNAME and STRTEXT are the only Char parameters in this command, sized 32 and
			// 255.
			prm = cmd.Parameters.Add("STRFONTNAME", OleDbType.Char, 32, "STRFONTNAME");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("STRTEXT", OleDbType.Char, 255, "STRTEXT");
			prm.IsNullable = true; prm = null;
			// FLGDRAW and SELLSECOND to SELLFOUR close the list; counting them, the total is 27,
			// matching the placeholder loop.
			prm = cmd.Parameters.Add("FLGDRAW", OleDbType.Integer, 4, "FLGDRAW");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("SELLSECOND", OleDbType.Integer, 4, "SELLSECOND");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("SELLTHIRD", OleDbType.Integer, 4, "SELLTHIRD");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("SELLFOUR", OleDbType.Integer, 4, "SELLFOUR");
			prm.IsNullable = true; prm = null;
		}
		/// <summary>
		/// 路線情報のパラメータを取得
		/// </summary>
		/// <param name="cmd">路線情報テーブル追加用OleDBコマンド</param>
		void SetInsertParamROSEN(OleDbCommand cmd)
		{
			// M_ROSEN takes 23 values mixing Char, Double and Integer types; as no column list is
			// given, their order below must match the table's column order.
			string strInsert = null;
			OleDbParameter prm = null;

			//コマンド文を作る
			strInsert = "INSERT INTO M_ROSEN " +
						"VALUES (";

			// i runs 0 to 22 with commas after i = 0..21, giving 23 placeholders.
			for (int i = 0; i < 23; i++)
			{

				strInsert += "?";
				//最後は"(コンマ)をつけない
				if (i < 22)
				{
					strInsert += ",";
				}
			}
			strInsert += ")";
			//クエリーを設定する
			cmd.CommandText = strInsert;

			// Cleared so only the 23 parameters below are bound.
			cmd.Parameters.Clear();

			//-------------------パラメータ追加-----------------
			prm = cmd.Parameters.Add("EL", OleDbType.Char, 31, "EL");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("ZNAME", OleDbType.Char, 31, "ZNAME");
			prm.IsNullable = true; prm = null;
			// The extent values XMAX, YMAX, XMIN and YMIN are 8-byte doubles, listed max before
			// min, while the other tables here bind coordinates as integers.
			prm = cmd.Parameters.Add("XMAX", OleDbType.Double, 8, "XMAX");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("YMAX", OleDbType.Double, 8, "YMAX");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("XMIN", OleDbType.Double, 8, "XMIN");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("YMIN", OleDbType.Double, 8, "YMIN");
			prm.IsNullable = true; prm = null;
			// The Japanese-named parameters use the same text as parameter name and source column,
			// so a DataRow feeding this command needs columns with identical names.
			prm = cmd.Parameters.Add("路線番号", OleDbType.Char, 25, "路線番号");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("主要街路FLG", OleDbType.Char, 1, "主要街路FLG");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("路線価格", OleDbType.Integer, 4, "路線価格");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("用途区分", OleDbType.Char, 3, "用途区分");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("時点修正率FLG", OleDbType.Char, 1, "時点修正率FLG");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("時点修正率1", OleDbType.Char, 5, "時点修正率1");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("時点修正率2", OleDbType.Char, 5, "時点修正率2");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("時点修正率3", OleDbType.Char, 5, "時点修正率3");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("状況類似番号", OleDbType.Char, 25, "状況類似番号");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("総括格差率", OleDbType.Double, 8, "総括格差率");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("新路線価", OleDbType.Double, 8, "新路線価");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("総合調整格差率", OleDbType.Double, 8, "総合調整格差率");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("時点修正1価格", OleDbType.Integer, 4, "時点修正1価格");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("時点修正2価格", OleDbType.Integer, 4, "時点修正2価格");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("時点修正3価格", OleDbType.Integer, 4, "時点修正3価格");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("LINKCODE", OleDbType.Integer, 4, "LINKCODE");
			prm.IsNullable = true; prm = null;
			// CODE is bound here as a 5-character Char, whereas LINE14_PT and GROUP14_EL bind CODE
			// as a 4-byte Integer.
			prm = cmd.Parameters.Add("CODE", OleDbType.Char, 5, "CODE");
			prm.IsNullable = true; prm = null;

		}

		/// <summary>
		/// グループ情報のパラメータを取得
		/// </summary>
		/// <param name="cmd">グループ情報テーブル追加用OleDBコマンド</param>
		void SetInsertParamGROUP(OleDbCommand cmd)
		{
			// GROUP14 takes seven 4-byte integers: LINKCODE, PARENTCODE, the four bounding-box
			// values and FLGDRAW.
			string strInsert = null;
			OleDbParameter prm = null;

			//コマンド文を作る
			strInsert = "INSERT INTO GROUP14 " +
						"VALUES (";

			// Seven passes with commas only while i < 6 give "?,?,?,?,?,?,?".
			for (int i = 0; i < 7; i++)
			{

				strInsert += "?";
				//最後は"(コンマ)をつけない
				if (i < 6)
				{
					strInsert += ",";
				}
			}
			strInsert += ")";
			//クエリーを設定する
			cmd.CommandText = strInsert;

			// Cleared so the seven parameters below line up with the seven placeholders.
			cmd.Parameters.Clear();

			//-------------------パラメータ追加-----------------
			prm = cmd.Parameters.Add("LINKCODE", OleDbType.Integer, 4, "LINKCODE");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("PARENTCODE", OleDbType.Integer, 4, "PARENTCODE");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("RCLEFT", OleDbType.Integer, 4, "RCLEFT");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("RCTOP", OleDbType.Integer, 4, "RCTOP");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("RCRIGHT", OleDbType.Integer, 4, "RCRIGHT");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("RCBOTTOM", OleDbType.Integer, 4, "RCBOTTOM");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("FLGDRAW", OleDbType.Integer, 4, "FLGDRAW");
			prm.IsNullable = true; prm = null;
		}
		/// <summary>
		/// グループ図形のパラメータを取得
		/// </summary>
		/// <param name="cmd">グループ図形テーブル追加用OleDBコマンド</param>
		void SetInsertParamGROUP_EL(OleDbCommand cmd)
		{
			// GROUP14_EL is the only table here with TinyInt parameters, TYPE and CELLSIZE, each 1
			// byte.
			OleDbParameter prm = null;
			string strInsert = null;

			//コマンド文を作る
			strInsert = "INSERT INTO GROUP14_EL " +
						"VALUES (";

			// i runs 0 to 5 and a comma follows i = 0..4, so six placeholders with five commas,
			// matching the six parameters.
			for (int i = 0; i < 6; i++)
			{

				strInsert += "?";
				//最後は"(コンマ)をつけない
				if (i < 5)
				{
					strInsert += ",";
				}
			}
			strInsert += ")";
			//クエリーを設定する
			cmd.CommandText = strInsert;

			// Cleared for the same positional-binding reason as the other commands.
			cmd.Parameters.Clear();
			//-------------------パラメータ追加-----------------
			prm = cmd.Parameters.Add("LINKCODE", OleDbType.Integer, 4, "LINKCODE");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("TYPE", OleDbType.TinyInt, 1, "TYPE");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("CODE", OleDbType.Integer, 4, "CODE");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("CELLSIZE", OleDbType.TinyInt, 1, "CELLSIZE");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("CELLNO", OleDbType.Integer, 4, "CELLNO");
			prm.IsNullable = true; prm = null;
			prm = cmd.Parameters.Add("FLGDRAW", OleDbType.Integer, 4, "FLGDRAW");
			prm.IsNullable = true; prm = null;
		}
		/// <summary>
		/// Returns true only when all nine files exist in ToFolder, that is .SHP, .SHX and .DBF for
		/// each of ROSN_LIN, ROSN_SYM and ROSN_ANN. It checks every file instead of stopping at the
		/// first miss, so one call can report several absent files.
		/// </summary>
		private bool CheckFile()
		{
			// Created lazily on the first miss and reused for later ones, so a handler that keeps
			// the object sees only the last message once the call ends.
			MessageEventArgs ex = null;
			string strFile = null;
			// Starts true and is only ever set to false, so a single missing file makes the whole
			// result false.
			bool valReturn = true;

			//線形要素
			strFile = System.IO.Path.Combine(ToFolder, "ROSN_LIN.SHP");
			if (!File.Exists(strFile))
			{
				// With no handler attached nothing is reported, but the result still turns false
				// below.
				if (Messaging != null)
				{
					if (ex == null)
					{
						ex = new MessageEventArgs();
					}
					// Every report uses level 99 and step 1; only the file path in the message
					// differs between files.
					ex.Lebel = 99;
					ex.Step = 1;
					ex.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
					Messaging(this, ex);
				}
				valReturn = false;
			}
			// The .SHX file is checked even when the .SHP file was missing, so both can be
			// reported.
			strFile = System.IO.Path.Combine(ToFolder, "ROSN_LIN.SHX");
			if (!File.Exists(strFile))
			{
				if (Messaging != null)
				{
					if (ex == null)
					{
						ex = new MessageEventArgs();
					}
					ex.Lebel = 99;
					ex.Step = 1;
					ex.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
					Messaging(this, ex);
				}
				valReturn = false;
			}

			strFile = System.IO.Path.Combine(ToFolder, "ROSN_LIN.DBF");
			if (!File.Exists(strFile))
			{
				if (Messaging != null)
				{
					if (ex == null)
					{
						ex = new MessageEventArgs();
					}
					ex.Lebel = 99;
					ex.Step = 1;
					ex.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
					Messaging(this, ex);
				}
				valReturn = false;
			}
			//記号要素
			strFile = System.IO.Path.Combine(ToFolder, "ROSN_SYM.SHP");
			// The symbol set's three files are checked the same way as the line set's.
			if (!File.Exists(strFile))
			{
				if (Messaging != null)
				{
					if (ex == null)
					{
						ex = new MessageEventArgs();
					}
					ex.Lebel = 99;
					ex.Step = 1;
					ex.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
					Messaging(this, ex);
				}
				valReturn = false;
			}
			strFile = System.IO.Path.Combine(ToFolder, "ROSN_SYM.SHX");
			if (!File.Exists(strFile))
			{
				if (Messaging != null)
				{
					if (ex == null)
					{
						ex = new MessageEventArgs();
					}
					ex.Lebel = 99;
					ex.Step = 1;
					ex.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
					Messaging(this, ex);
				}
				valReturn = false;
			}

			strFile = System.IO.Path.Combine(ToFolder, "ROSN_SYM.DBF");
			if (!File.Exists(strFile))
			{
				if (Messaging != null)
				{
					if (ex == null)
					{
						ex = new MessageEventArgs();
					}
					ex.Lebel = 99;
					ex.Step = 1;
					ex.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
					Messaging(this, ex);
				}
				valReturn = false;
			}
			//注記要素
			strFile = System.IO.Path.Combine(ToFolder, "ROSN_ANN.SHP");
			// The annotation set's three files are checked the same way.
			if (!File.Exists(strFile))
			{
				if (Messaging != null)
				{
					if (ex == null)
					{
						ex = new MessageEventArgs();
					}
					ex.Lebel = 99;
					ex.Step = 1;
					ex.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
					Messaging(this, ex);
				}
				valReturn = false;
			}
			strFile = System.IO.Path.Combine(ToFolder, "ROSN_ANN.SHX");
			if (!File.Exists(strFile))
			{
				if (Messaging != null)
				{
					if (ex == null)
					{
						ex = new MessageEventArgs();
					}
					ex.Lebel = 99;
					ex.Step = 1;
					ex.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
					Messaging(this, ex);
				}
				valReturn = false;
			}

			strFile = System.IO.Path.Combine(ToFolder, "ROSN_ANN.DBF");
			if (!File.Exists(strFile))
			{
				if (Messaging != null)
				{
					if (ex == null)
					{
						ex = new MessageEventArgs();
					}
					ex.Lebel = 99;
					ex.Step = 1;
					ex.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
					Messaging(this, ex);
				}
				valReturn = false;
			}
			// False if any of the nine checks failed, true otherwise.
			return valReturn;
		}
	}
}
