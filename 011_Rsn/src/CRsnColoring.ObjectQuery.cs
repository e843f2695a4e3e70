/*
 * Builds the colour-fill objects that CRsnColoring draws. It reads group and element link codes
 * from the layer database, and price rows from the per-city database, over OLE DB. GetGroupCode
 * maps each group link code to a comma-joined list of its element link codes. GetAMObjecsFromTable
 * runs the caller's SQL against the city database and turns each row into a CRsnPrice that owns a
 * CUGroup, filled directly from such a table or through GetChildObject. For text and symbol layers
 * it then queries coordinates and appends positioned CUText or CUSymb children, pairing reader
 * rows with the built list by ascending group link code. The remaining helpers flatten nested
 * groups, build SQL IN lists from link codes, and apply the other-time-point correction column
 * named by m_strJiten to prices.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// CRsnColoring の概要の説明です。
	/// </summary>
	public partial class CRsnColoring : IDisposable, IDrawToolTip
	{
		///	<summary>
		///	グループコードを取得する
		///	</summary>
		///	
		///	<remarks>
		///	<p>  引 数 ：	linktype        図形タイプ(線or文字or記号)</p>
		///	<p>  戻り値：	Hashtable型:グループ番号格納HashTable </p>
		///	<p>  機 能 ：</p>
		///	</remarks>
		private Hashtable GetGroupCode(FigureType type)
		{
			// The layer number is spliced into every table name, so with layer 14 the tables read
			// are LINE14, TEXT14 or SYMBOL14 joined to GROUP14_EL.
			string strlc = m_ConnectLayerNo.ToString();
			string strSQL = null;
			// Each branch joins a figure table to the group element table on the figure's LINKCODE
			// and keeps rows whose FLGDRAW equals the city code. Polylines accept element TYPE 1
			// or 5, texts only 5 and symbols only 8; any other figure type leaves strSQL null.
			if (type == FigureType.Polyline)
			{
				// array of objects
				object[] myArray = new object[27];
				myArray[0]="SELECT GROUP";
				myArray[1]=strlc;
				myArray[2]="_EL.LINKCODE, GROUP";
				myArray[3]=strlc;
				myArray[4]="_EL.CODE, GROUP";
				myArray[5]=strlc;
				myArray[6]="_EL.TYPE ";
				myArray[7]=" FROM LINE" ;
				myArray[8]=strlc; 
				myArray[9]=" INNER JOIN GROUP" ;
				myArray[10]=strlc;
				myArray[11]="_EL ON LINE";
				myArray[12]=strlc;
				myArray[13]=".LINKCODE = GROUP" ;
				myArray[14]=strlc;
				myArray[15]="_EL.CODE";
				myArray[16]=" WHERE LINE" ;
				myArray[17]=strlc;
				myArray[18]=".FLGDRAW  = " ;
				myArray[19]=GetCityCode();
				myArray[20]=" AND (GROUP" ;  
				myArray[21]=strlc;
				myArray[22]="_EL.TYPE = 1 OR  GROUP";
				myArray[23]=strlc;
				myArray[24]="_EL.TYPE = 5)  ORDER BY GROUP";
				myArray[25]=strlc;
				myArray[26]="_EL.LINKCODE";
				// Rows come back ordered by group LINKCODE, so all elements of one group arrive
				// together.
				strSQL = string.Concat(myArray);
				
			}
			else if (type == FigureType.Text)
			{
				// array of objects
				object[] myArray = new object[25];
				myArray[0]="SELECT GROUP";
				myArray[1]=strlc;
				myArray[2]="_EL.LINKCODE, GROUP";
				myArray[3]=strlc;
				myArray[4]="_EL.CODE, GROUP";
				myArray[5]=strlc;
				myArray[6]="_EL.TYPE ";
				myArray[7]=" FROM TEXT" ;
				myArray[8]=strlc;
				myArray[9]=" INNER JOIN GROUP" ;
				myArray[10]=strlc;
				myArray[11]="_EL ON TEXT";
				myArray[12]=strlc;
				myArray[13]=".LINKCODE = GROUP" ;
				myArray[14]=strlc;
				myArray[15]="_EL.CODE";
				myArray[16]=" WHERE TEXT" ;
				myArray[17]=strlc;
				myArray[18]=".FLGDRAW  = " ;
				myArray[19]=GetCityCode();
				myArray[20]=" AND GROUP" ;  
				myArray[21]=strlc;
				myArray[22]="_EL.TYPE = 5 ORDER BY GROUP";
				myArray[23]=strlc;
				myArray[24]="_EL.LINKCODE";
				strSQL = string.Concat(myArray);
				
			}
			else if (type == FigureType.Symbol)
			{
				// array of objects
				object[] myArray = new object[25];
				myArray[0]="SELECT GROUP";
				myArray[1]=strlc;
				myArray[2]="_EL.LINKCODE, GROUP";
				myArray[3]=strlc;
				myArray[4]="_EL.CODE, GROUP";
				myArray[5]=strlc;
				myArray[6]="_EL.TYPE ";
				myArray[7]=" FROM SYMBOL" ;
				myArray[8]=strlc;
				myArray[9]=" INNER JOIN GROUP" ;
				myArray[10]=strlc;
				myArray[11]="_EL ON SYMBOL";
				myArray[12]=strlc;
				myArray[13]=".LINKCODE = GROUP" ;
				myArray[14]=strlc;
				myArray[15]="_EL.CODE";
				myArray[16]=" WHERE SYMBOL" ;
				myArray[17]=strlc;
				myArray[18]=".FLGDRAW  = " ;
				myArray[19]=GetCityCode();
				myArray[20]=" AND GROUP" ;  
				myArray[21]=strlc;
				myArray[22]="_EL.TYPE = 8 ORDER BY GROUP";
				myArray[23]=strlc;
				myArray[24]="_EL.LINKCODE";
				strSQL = string.Concat(myArray);
			}
						
			Hashtable retTable = null;
			using (OleDbConnection connect = this.GetUlayerR4Connection())
			{
				using (OleDbCommand cmd = connect.CreateCommand())
				{
					try
					{
						connect.Open();
					}
					catch
					{
						throw;
					}
					
					//データベースから取得するデータ件数取得
					string strCount = Regex.Replace(strSQL, @"^(SELECT)(.*)(FROM.*)(ORDER BY)(.*)$", "$1 Count($5) $3");
					cmd.CommandText = strCount;
					// The count is of element rows, not distinct groups, so the table is sized for
					// the case of one group per row.
					int MAX = Convert.ToInt32(cmd.ExecuteScalar());
					//取得したデータ数+そのデータ数の半分の数の長さのHashTableを確保する初期化サイズは、Size/Load Factorで求まる。
					retTable = new Hashtable(MAX, 0.5f);
						
					//本取得
					cmd.CommandText = strSQL;
					OleDbDataReader reader = null;
					try
					{
						reader = cmd.ExecuteReader();
						
						m_RsnCommon.SetMainText("図形データを生成中・・・");
						while (reader.Read())
						{
							// Column 0 is the group code and column 1 the element code. Both are
							// made into link codes and then prefixed with the connection layer, so
							// keys and values share the same layer-qualified form.
							string Key = CULayCommon.MakeLinkCode(UFigureType.Group, (int) reader[0], false);
							Key = CULayCommon.MakeLinkCode(m_ConnectLayerNo, Key);
							string SetVal = null;
							if (type == FigureType.Polyline)
							{
								// Column 2 is the element TYPE byte: for polylines TYPE 1 becomes
								// a polyline link code and TYPE 5 a text link code, the only two
								// values the WHERE clause admits.
								if (reader.GetByte(2) == 1)  //ポリライン
								{
									SetVal = CULayCommon.MakeLinkCode(UFigureType.Polyline, (int) reader[1], false);
								}
								else if (reader.GetByte(2) == 5)  // 補助線
								{
									SetVal = CULayCommon.MakeLinkCode(UFigureType.Text, (int) reader[1], false);
								}
							}
							else if (type == FigureType.Text)
							{
								SetVal = CULayCommon.MakeLinkCode(UFigureType.Text, (int) reader[1], false);
							}
							else if (type == FigureType.Symbol)
							{
								SetVal = CULayCommon.MakeLinkCode(UFigureType.Symbol, (int) reader[1], false);
							}
							SetVal = CULayCommon.MakeLinkCode(m_ConnectLayerNo, SetVal);
							
							// A repeated group key grows a comma-joined value, so two rows for one
							// group yield 'A,B' of layer-qualified element codes;
							// GetAMObjecsFromTable later splits on that comma.
							if (retTable.Contains(Key))
							{
								// 値を追加する。
								retTable[Key] = retTable[Key] + "," + SetVal;
							}
							else
							{
								retTable.Add(Key, SetVal);
							}
						}
					}
					finally
					{
						// Closing in finally releases the reader even when MakeLinkCode or a cast
						// throws mid-loop.
						if (reader != null) reader.Close();
					}
					connect.Close();
				}
			}
			
			return retTable;
			
		}


		/// <summary>
		///	Flatten
		/// </summary>
		private CAMObjects Flatten(CAMObjects ams)
		{
			// Null in gives null out. Nested CUGroup contents are expanded recursively, so the
			// result holds only non-group objects in depth-first order.
			if (ams == null) return null;

			CAMObjects ret = new CAMObjects();
			
			foreach (CAMObject objs in ams)
			{
				if (objs.ULayerObject is CUGroup)
				{
					CUGroup grp;
					grp = objs.ULayerObject as CUGroup;
					// ArrayList.Adapter wraps CAMObjects to gain AddRange, and the adapter writes
					// through to ret.
					ArrayList.Adapter(ret).AddRange(Flatten(grp.ULayerObjects));
				}else{
					ret.Add(objs);
				}
			}
			return ret;
		}

		/// <summary>
		/// SetAlpha
		/// </summary>
		public void SetAlpha(bool bAlpha) 
		{ 
			// True gives alpha 255 (fully opaque), false gives 128 (about half transparent).
			if (bAlpha)
			{
				this.Alpha = 255; 
			}
			else
			{
				this.Alpha = 128; 
			}
		}

		/// <summary>
		/// 塗り分け図形ArrayListを検索オブジェクトCArrayListから作成する
		/// </summary>
		private CAMObjects GetAMObjecsFromGetItem(string sql, Hashtable table)
		{
			// Returns one CRsnPrice per row whose column 0 (code) and column 1 (price) are both
			// non-null. Other rows are skipped, and an empty list results when none qualify.
			CAMObjects ams = new CAMObjects();

			// 検索オブジェクトを作成
			using (OleDbConnection conCenter = GetUlayerR4Connection())
			{
				using (OleDbCommand cmdText = conCenter.CreateCommand())
				{
					try
					{
						conCenter.Open();
					}
					catch 
					{
						throw;
					}
					
					// SQL文を作成
					cmdText.CommandText = sql;

					OleDbDataReader dr = null;
					// 検索オブジェクトのデータを元に描画オブジェクトを作成
					try
					{
						dr = cmdText.ExecuteReader();
						while (dr.Read()) 
						{
							if(! dr.IsDBNull(1)) 
							{
								// Column 1 must hold an int, since it is unboxed directly.
								int iPrice1 = (int) dr[1];
								if (m_strJiten != null)
								{
									// 他時点修正率が設定されていれば
									double d = (double) iPrice1;
									// The correction column is read as a string rate and
									// multiplied in: 10000 with '1.05' gives 10500, and any
									// fraction is truncated by the cast. A null or empty rate
									// leaves the price unchanged.
									if ( dr[m_strJiten] != System.DBNull.Value && (string) dr[m_strJiten] != "")
									{
										d *= System.Convert.ToDouble(dr[m_strJiten]); 
									}
									iPrice1 = (int) d;
								}

								if(! dr.IsDBNull(0))
								{

									// ----- 塗り分けオブジェクトを作成 -----
									CRsnPrice ofs = new CRsnPrice((string) dr[0], iPrice1);
									ofs.Type = FigureType.ElementGroup;

									CUGroup ug = new CUGroup();
									// The map control returns the drawn figures matching this
									// element group, and they become the CRsnPrice's children.
									foreach (CAMObject obj in this.m_RsnCommon.MapCtrl1.GetItem(ofs))
									{
										ug.ULayerObjects.Add(obj);
									}

									ofs.ULayerObject = ug;
									
									// ofsをArrayListに登録
									ams.Add(ofs);
									
								}
							}
						}
					}
					finally
					{
						dr.Close();
					}
					conCenter.Close();
				}
			}

			return ams;
		}


		/// <summary>
		/// 塗り分け図形ArrayListを検索オブジェクトCArrayListおよび郵便番号テーブルArrayListから作成する
		/// 住居表示等の活用段階使用。
		/// </summary>
		private CAMObjects GetChildObject(OleDbDataReader dr, FigureType type, string sql, int MClientID, params object[] custom)
		{
			// Reads every remaining row of dr, which the caller has already executed. Returns one
			// CRsnPrice per row that has a price, a number and an EL link code. Column positions
			// are resolved by name once, before the loop, according to the connection layer.
			int iObjCount = 0;

			//接続レイヤ番号
			int ConnectLayer = int.Parse(m_ConnectLayerNo.ToString());


			/////////// 定数
			int i_ELcolumn = 0; // EL列のInt
			// -1 marks an optional column the reader lacks. Layers outside the switch keep the
			// zero defaults as they stand.
			int i_YomiColumn = -1; // 読み列のInt
			int i_NoColumn = 0; // 番号列のInt
			int i_JkoNo = -1;
			int i_YotoColumn = -1; // 用途区分列のInt

			/////////// 変数
			int i_priceColumn = 0; // 値段列のInt
			int i_type = m_ConnectLayerNo;
			// Layer 14 reads the difference column when the SQL mentions it; otherwise it reads
			// the route price, or the new route price when custom[0] is EColoringObj.NewRsnLine.
			// Layer 15 uses the standard lot columns, 17 and 18 the land price columns, and 30 the
			// LINKNO and ROSEN_K columns.
			switch (i_type)
			{
				case 14:
					if (Regex.IsMatch(sql, "差額")) //連続線価図の差分エリアを白抜きにする場合
					{

						i_ELcolumn = dr.GetOrdinal("EL");
						i_priceColumn = dr.GetOrdinal("差額");
						i_NoColumn = dr.GetOrdinal("路線番号");
					}
					else
					{
						i_ELcolumn = dr.GetOrdinal("EL");
						i_NoColumn = dr.GetOrdinal("路線番号");
						i_priceColumn = dr.GetOrdinal("路線価格");
					
						// 特殊項目の表示設定 
						if (custom.Length > 0 && custom[0] != null && custom[0] is EColoringObj
							&& EColoringObj.NewRsnLine == (EColoringObj)custom[0])
						{
							i_priceColumn = dr.GetOrdinal("新路線価");
						}
						if (m_strJiten != null)
						{
							i_YomiColumn = dr.GetOrdinal(m_strJiten);
						}
					}
					// GetOrdinal throws when a name is absent, so optional columns are first
					// matched by scanning field names and stay -1 when missing.
					for (int i = 0; i < dr.FieldCount; i++)
					{
						if (dr.GetName(i) == "状況類似番号")
						{
							i_JkoNo = dr.GetOrdinal("状況類似番号");
						}
						if (dr.GetName(i) == "用途区分")
						{
							i_YotoColumn = dr.GetOrdinal("用途区分");
						}
					}
					break;
				case 15:
					i_ELcolumn = dr.GetOrdinal("EL");
					i_NoColumn = dr.GetOrdinal("標準宅地番号");
					i_priceColumn = dr.GetOrdinal("価格");
					for (int i = 0; i < dr.FieldCount; i++)
					{
						if (dr.GetName(i) == "状況類似番号")
						{
							i_JkoNo = dr.GetOrdinal("状況類似番号");
						}
						if (dr.GetName(i) == "地区区分")
						{
							i_YotoColumn = dr.GetOrdinal("地区区分");
						}
					}
					break;
				case 17:
				case 18:
					i_NoColumn = dr.GetOrdinal("標準地番号"); //標準地番号
					i_ELcolumn = dr.GetOrdinal("EL");
					i_priceColumn = dr.GetOrdinal("地価");
					break;
				case 30:
					i_NoColumn = dr.GetOrdinal("LINKNO"); //画地界NO
					i_ELcolumn = dr.GetOrdinal("EL");
					i_priceColumn = dr.GetOrdinal("ROSEN_K");
					break;
			}

			CAMObjects ams = new CAMObjects();
			Regex comma = new Regex(",");
			while (dr.Read())
			{
				iObjCount++;

				int iPrice = 0;
				string No = "";
				// Rows missing either the price or the number are skipped entirely, so the inner
				// null checks always pass.
				if (!dr.IsDBNull(i_priceColumn) && !dr.IsDBNull(i_NoColumn))  //番号、路線価が取れなかったとき
				{
					if (!dr.IsDBNull(i_NoColumn))
					{
						if (dr.GetFieldType(i_NoColumn) == typeof(int))
						{
							No = dr.GetInt32(i_NoColumn).ToString();
						}
						else
						{
							No = dr.GetString(i_NoColumn);
						}
					}
					if (!dr.IsDBNull(i_priceColumn))
					{
						if (type == FigureType.Polyline || type == FigureType.Text)
						{
							// When custom[0] is any EColoringObj, the price is read as a double
							// and rounded by Convert.ToInt32 to the nearest even value, so 1234.5
							// gives 1234. Otherwise a double column is truncated and any other
							// column is read as Int32.
							if (custom.Length > 0 && custom[0] != null && custom[0] is EColoringObj)
							{
								//ここに路線価取得
								iPrice = System.Convert.ToInt32(dr.GetDouble(i_priceColumn));
								//Double型で返ってくるのでとりあえず変換してみる
							}
							else if (dr.GetFieldType(i_priceColumn) == typeof(double))
							{
								iPrice = (int)dr.GetDouble(i_priceColumn);
							}
							else
							{
								iPrice = dr.GetInt32(i_priceColumn);
							}
							
							//他時点
							if (m_strJiten != null && i_YomiColumn != -1 && !dr.IsDBNull(i_YomiColumn))
							{
								iPrice = dr.GetInt32(i_YomiColumn);
							}

						}else if (type == FigureType.Symbol)
						{
							// Layers 17 and 18 store the land price as text, and parsing it as
							// decimal then ToInt32 truncates toward zero, so '12345.6' gives
							// 12345. Symbol rows on layers other than 15, 17 and 18 keep a price
							// of 0.
							if (m_ConnectLayerNo == 17 || m_ConnectLayerNo == 18  )
							{
								iPrice = decimal.ToInt32( decimal.Parse(dr.GetString(i_priceColumn)) ); 
							}
							else if (m_ConnectLayerNo == 15)
							{
								iPrice = dr.GetInt32(i_priceColumn);
							}
						}

						CRsnPrice ofs = new CRsnPrice(No, iPrice);
						
						//Linkcodeの取得できなかったときは登録しない
						if (!dr.IsDBNull(i_ELcolumn))
						{
							//　重要
							ofs.LinkCode = dr.GetString(i_ELcolumn);
							ofs.MapClientID = MClientID;
							if (dr.GetFieldType(i_NoColumn) == typeof(int))
							{
								ofs.ID = dr.GetInt32(i_NoColumn).ToString();
							}
							else
							{
								ofs.ID = dr.GetString(i_NoColumn);
							}
							if (i_JkoNo != -1)
							{
								if (!dr.IsDBNull(i_JkoNo))
								{
									ofs.m_JkoNo = dr.GetString(i_JkoNo);
								}
							}
							if (i_YotoColumn != -1)
							{
								if (!dr.IsDBNull(i_YotoColumn))
								{
									ofs.m_JkoYotoName = dr.GetString(i_YotoColumn);
								}
							}

							// Each object starts with an empty CUGroup on the connection layer.
							// Non-text objects fill it through CRsnPrice.GetChildObject using the
							// class's GroupTable member; text groups stay empty here and get their
							// children from the point query in GetAMObjecsFromTable.
							ofs.Type = FigureType.ElementGroup;
							ofs.ULayerObject = new CUGroup();
							ofs.ULayerObject.LayerNo = ConnectLayer;
							

							//■塗り分けで郵便番号番号図形IDテーブル指定。
							if(type != FigureType.Text)
							{
								ofs.GroupeTalble = GroupTable;
								ofs.GetChildObject(ConnectLayer, type, MClientID);
							}
							ams.Add(ofs);		
						}
					}
				}
			}
			return ams;
		}

		/// <summary>
		/// 塗り分け図形ArrayListをテーブルから作成する
		/// 住居表示等の活用段階使用。
		/// </summary>
		private CAMObjects GetAMObjecsFromTable(string sql, Hashtable GroupTable, FigureType type, params object[] custom)
		{
			// Two connections are held together: the per-city database runs the caller's SQL, and
			// the layer database supplies coordinates afterwards.
			string strlc = m_ConnectLayerNo.ToString();
			int iLayer = int.Parse(strlc);
			CAMObjects ams = new CAMObjects();
			
			//今回選択された市区町村コードを取得
			int iCity = this.GetCityCode();
			//县区市町村のマップクライアントナンバー
			int iMapClientNo = m_RsnCommon.GetMapClient(iCity).MapClientID;
			// In simulation mode the simulation map client ID replaces the city's client ID for
			// every object built.
			if(this.m_RsnCommon.SimMode)
			{
				iMapClientNo = this.m_RsnCommon.SimMapClientID;
			}

			// 検索オブジェクトを作成
			using (OleDbConnection smCenter = new OleDbConnection(CRsnCommon.GetConStr(iCity, true)))
			{
				using (OleDbCommand smCmdText = smCenter.CreateCommand())
				{
					using (OleDbConnection conCenter = this.GetUlayerR4Connection())
					{
						using (OleDbCommand cmdText = conCenter.CreateCommand())
						{
							// 市区町村DBのデータへのアクセス
							try
							{
								smCenter.Open();
							}
							catch (System.Exception e)
							{
								// An open failure is shown to the user through ShowErrMessage
								// instead of being rethrown.
								CRsnCommon.ShowErrMessage(e);
							}

							int iObjCount = 0;

							// SQL文を作成
							smCmdText.CommandText = sql;

							OleDbDataReader dr = null;
							// 検索オブジェクトのデータを元に描画オブジェクトを作成
							try
							{
								dr = smCmdText.ExecuteReader();

								//連続線価図の差分エリア塗り分け
								if (m_ConnectLayerNo != 14 && Regex.IsMatch(sql, "JOIN"))
								{
									while (dr.Read())
									{
										iObjCount++;

										double key = 0;
										double col1 = 0;
										double col2 = 0;
										if (!dr.IsDBNull(0) && !dr.IsDBNull(1))
										{
											col1 = decimal.ToInt32(decimal.Parse(dr.GetString(0)));
											col2 = decimal.ToInt32(decimal.Parse(dr.GetString(1)));
										}
										// key is col1's shortfall from col2 as a percentage of
										// col2: col1 90000 and col2 100000 give
										// (100000-90000)/100000*100 = 10. Both prices are
										// truncated to integers first. When either column is null,
										// both stay 0 and the double division gives NaN.
										key = (col2 - col1) / col2;
										key = key * 100;

										if (! dr.IsDBNull(2))
										{
											CRsnPrice ofs = new CRsnPrice((string) dr[2], key);
											CUGroup ug = null;
											// GroupTable values are comma-joined element link
											// codes; rows whose code has no entry are dropped.
											string strEL = (string)GroupTable[ofs.LinkCode];
											if(strEL != null)
											{
												ug = new CUGroup();
												
												if (Regex.IsMatch(strEL, ","))
												{
													// Each element becomes a symbol child with border
													// width 3 on the connection layer, and the
													// single-code branch below builds the same child.
													foreach (string strLC in strEL.Split(','))
													{
														CAMObject gobj = new CAMObject();
														gobj.LinkCode = strLC;
														gobj.Type = FigureType.Symbol;
														gobj.ULayerObject = new CUSymb();
														gobj.BorderWidth = 3;
														gobj.ULayerObject.LayerNo = iLayer;
														ug.ULayerObjects.Add(gobj);	
												
													}
												}
												else
												{
													CAMObject gobj = new CAMObject();
													gobj.LinkCode = strEL;
													gobj.Type = FigureType.Symbol;
													gobj.ULayerObject = new CUSymb();
													gobj.BorderWidth = 3;
													gobj.ULayerObject.LayerNo = iLayer;
													ug.ULayerObjects.Add(gobj);	
												}

												ofs.Type = FigureType.ElementGroup;
												ofs.ULayerObject = ug;
												ofs.ULayerObject.LayerNo = iLayer;

												ams.Add(ofs);
											}
										}
									}

								}
								else
								{
									//ここからしたは郵政コードの塗り分け
									/////////
									ams = GetChildObject(dr, type, sql, iMapClientNo, custom);
								}
							}
							finally
							{
								dr.Close();
							}

							// The follow-up queries run only when objects exist, because
							// MakeSQLCriteriaRegex needs at least one link code to form a complete
							// IN list.
							if (ams.Count > 0)
							{
								if(type == FigureType.Text)
								{
									//ポイント作成のためにポイントを記録しているテーブルにアクセス　
									//linkcode、座標２(public IVertex Center 管理テーブルだから１つしかない)
									sql = @"SELECT GROUP" + strlc + "_EL.LINKCODE, TEXT" + strlc +
										".PTX2, TEXT" + strlc + @".PTY2 FROM TEXT" + strlc +
										" INNER JOIN GROUP" + strlc + @"_EL ON TEXT" + strlc + @".LINKCODE = GROUP" + strlc +
										"_EL.CODE where TYPE = 5 and  GROUP" + strlc + "_EL.LINKCODE  IN " +
										MakeSQLCriteriaRegex( ams) + " ORDER BY GROUP" + strlc + "_EL.LINKCODE" ;																			
									// The query fetches point 2 (PTX2, PTY2) of each TYPE 5 text
									// element in the selected groups, ordered by group LINKCODE.
									conCenter.Open();
									cmdText.CommandText = sql;
									dr = cmdText.ExecuteReader();

									//Polyline の グループで、Linkcodeが　GROUPのLINKCODEのうち、上で検索したものを、allpolyに入れる
									CMapConvert mc = new CMapConvert();
									// Rows and ams are walked in step: the enumerator advances
									// only on the first row of each new group code. ams must
									// therefore list the groups in the same ascending LINKCODE
									// order the query returns.
									IEnumerator keys = ams.GetEnumerator(); //登録済みのグループコード取ってくる。
									ArrayList already = new ArrayList(); //次に挿入できるかどうかを判断するためのArraylist
									while(dr.Read())
									{
										// already only grows in ascending order because of the
										// ORDER BY, which keeps BinarySearch valid. For rows 101,
										// 101, 102 the enumerator moves at the first 101 and at
										// 102, but not at the second 101.
										if(already.BinarySearch(dr.GetInt32(0)) < 0)
										{
											keys.MoveNext();
										}
										CAMObject obj = keys.Current as CAMObject;

										CAMObject gobj = new CAMObject();
										gobj.Type = FigureType.Text;
										//ガイダンスオブジェクトの表示位置調整用
										gobj.ULayerObject = new CUText();

										IVertex tmpivertex = new CIVertex(dr.GetInt32(1), dr.GetInt32(2));
										// The vertex passed to ConvertMap is the one whose X and Y
										// are then copied into the text child.
										mc.ConvertMap(tmpivertex);

										(gobj.ULayerObject as CUText).X = tmpivertex.X;
										(gobj.ULayerObject as CUText).Y = tmpivertex.Y;

										(obj.ULayerObject as CUGroup).ULayerObjects.Add(gobj);
										already.Add(dr.GetInt32(0));
									}
									dr.Close();
								}

								//ここから記号
								if(m_ConnectLayerNo == 15 || m_ConnectLayerNo == 17 || m_ConnectLayerNo == 18 || m_ConnectLayerNo == 19 || m_ConnectLayerNo == 20)
								{
									string colString;

									// Points 0 and 2 of each TYPE 8 symbol are fetched so a
									// midpoint can be taken.
									colString = " ,SYMBOL" + strlc + @".PTX0, SYMBOL" + strlc + @".PTY0 ";

									colString += " ,SYMBOL" + strlc + @".PTX2, SYMBOL" + strlc + @".PTY2 ";
									sql = @"SELECT GROUP" + strlc + "_EL.LINKCODE" + colString + " FROM SYMBOL" + strlc +
										" INNER JOIN GROUP" + strlc + @"_EL ON SYMBOL" + strlc + @".LINKCODE = GROUP" + strlc +
										"_EL.CODE where TYPE = 8 and  GROUP" + strlc + "_EL.LINKCODE  IN " +
										MakeSQLCriteriaRegex( ams) + " ORDER BY GROUP" + strlc + "_EL.LINKCODE" ;

									conCenter.Open();
									cmdText.CommandText = sql;
									dr = cmdText.ExecuteReader();

									//Polyline の グループで、Linkcodeが　GROUPのLINKCODEのうち、上で検索したものを、allpolyに入れる
									CMapConvert mc = new CMapConvert();
									// Same in-step pairing as the text block: one enumerator move
									// per new group code.
									IEnumerator keys = ams.GetEnumerator(); //登録済みのグループコード取ってくる。
									ArrayList already = new ArrayList(); //次に挿入できるかどうかを判断するためのArraylist
									while(dr.Read())
									{
										if(already.BinarySearch(dr.GetInt32(0)) < 0)
										{
											keys.MoveNext();
										}
										CAMObject obj = keys.Current as CAMObject;

										CAMObject gobj = new CAMObject();
										gobj.Type = FigureType.Symbol;
										//ガイダンスオブジェクトの表示位置調整用
										gobj.ULayerObject = new CUSymb();

										// The midpoint uses integer division, so (100,200) and
										// (301,401) give (200,300).
										IVertex tmpivertex = new CIVertex((dr.GetInt32(1) + dr.GetInt32(3))/2, (dr.GetInt32(2) + dr.GetInt32(4))/2);
										mc.ConvertMap(tmpivertex);

										(gobj.ULayerObject as CUSymb).X = tmpivertex.X;
										(gobj.ULayerObject as CUSymb).Y = tmpivertex.Y;

										(obj.ULayerObject as CUGroup).ULayerObjects.Add(gobj);
										already.Add(dr.GetInt32(0));
									}
									dr.Close();

								}

							}
							smCenter.Close();
	
							conCenter.Close();
	
						}
					}

				}
			}
			return ams;
		}
		
		/// <summary>
		/// Join入れた選択用SQL構文を作成
		/// </summary>
		/// <param name="ams">ArrayList</param>
		/// <returns>SQL構文</returns>
		private string MakeSQLCriteriaRegex(CAMObjects ams)
		{
			string strSql = " (";
			// Removes the layer prefix, '-G' and leading zeros from each link code, so with layer
			// 14 the code '14-G000123' contributes 123 and the result reads ' (123,...)'. An empty
			// list leaves ' (' because there is no trailing comma to replace.
			Regex delCode = new Regex(m_ConnectLayerNo.ToString() + "-G0*") ;
			foreach (CAMObject rec in ams)
			{
				strSql += delCode.Replace(rec.LinkCode ,"") + ",";
			}
			strSql = Regex.Replace(strSql, @",$", ")");
				
			return strSql;

		}


		/// <summary>
		/// SQL構文を作成 Regex.Replaceで一括変換
		/// 一発で記号図形の罫線を変更するSQL文を発行するために追加した
		/// </summary>
		/// <param name="ams">ArrayList</param>
		/// <returns>SQL構文</returns>
		private string MakeSQLCriteriaBySepLinkCode(CAMObjects ams)
		{
			// SepLinkCode splits a link code into element code, figure type and a further value
			// through ref arguments; only the element code is written into the list.
			int iElemCd = 0;
			UFigureType UFType = 0;
			int iOtherFrq = 0;

			string strSql = " (";
			int i=1;
			for (;i<ams.Count;i++)
			{
				CAMObject rec = ams[i];
				CULayCommon.SepLinkCode(rec.LinkCode, ref iElemCd, ref UFType, ref iOtherFrq);
				strSql += ((int)iElemCd ).ToString() + ",";
			}

			CULayCommon.SepLinkCode(ams[i++].LinkCode, ref iElemCd, ref UFType, ref iOtherFrq);
			strSql += ((int) iElemCd) + ")";

			return strSql;

		}


		/// <summary>
		/// SQL構文を作成
		/// </summary>
		/// <param name="ams">ArrayList</param>
		/// <returns>SQL構文</returns>
		private string MakeSQLCriteria(CAMObjects ams)
		{
			string strSql = " (";
			int i=1;
			for (;i<ams.Count;i++)
			{
				// Each link code is quoted and followed by ', ', which gives a string-literal IN
				// list.
				strSql += "'" + ams[i].LinkCode + @"', ";
			}
			strSql += "'" + ams[i++].LinkCode + @"') ";

			return strSql;
		}

		/// <summary>
		/// 他時点修正をしたしたあとの値を返すメソッド。DBからとってきる値を利用する。
		/// </summary>
		/// <param name="dr">OleDbDataReader </param>
		/// <param name="orPrice">Column</param> 
		/// <returns>値</returns>
		private int MakeSureModifiedRation( OleDbDataReader dr, int orPrice )
		{
			// Returns 0 when the price column is null. A non-null correction column replaces the
			// price with its own value, which must be a boxed int for the cast to succeed.
			int iPrice1 = 0;
			if(! dr.IsDBNull(orPrice)) 
			{
				iPrice1 = dr.GetInt32(orPrice);
				if (m_strJiten != null && dr[m_strJiten] != System.DBNull.Value)
				{
					iPrice1 = (int) dr[m_strJiten];
				}
			}
			return iPrice1;

		}


		/// <summary>
		/// 他時点修正をしたしたあとの値を返すメソッド。DataRowから値をとってくる。
		/// </summary>
		/// <param name="row"> DataRow </param>
		/// <returns>他時点修正をしたしたあとの値</returns>
		private int MakeSureModifiedRation( DSRsn.M_ROSENRow row )
		{
			// The correction rate is stored as text and multiplied in: 25000 with '0.98' gives
			// 24500, truncated by the int cast. A null or empty rate leaves the price as it was.
			int iPrice1 = row.路線価格;
			if (m_strJiten != null)
			{
				// 他時点修正率が設定されていれば
				double d = (double) iPrice1;
				if ( row[m_strJiten] != System.DBNull.Value && (string) row[m_strJiten] != "" )
				{
					d *= double.Parse( (string) row[m_strJiten]); 
				}
				iPrice1 = (int) d;
			}
			return iPrice1;

		}
	}
}
