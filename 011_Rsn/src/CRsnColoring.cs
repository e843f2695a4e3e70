using System;
using System.Collections.Generic;
using System.Text;
using ActiveMap.Map.MapObject;
using System.Drawing;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

using Rsn.UIForm;

using System.Xml.Serialization;

namespace Rsn
{
	/// <summary>
	/// 色塗り処理を行うクラス
	/// </summary>
	public partial class CRsnColoring : IDisposable, ActiveMap.Map.MapObject.IDrawToolTip
	{
		#region メンバー変数
        /// <summary>三段階塗りの区切りの数</summary>
		private const int iSplit = 10;
		private static CRsnColoring m_Single;

		private UFigureType m_UFType = UFigureType.PolyLine;
		private string[] m_WmfFilename = { 
			"UD007.wmf", 
			"UD006.wmf", 
			"UD005.wmf", 
			"UD004.wmf", 
			"UD003.wmf", 
			"UD002.wmf", 
			"UD001.wmf" };
		private Metafile[] m_Wmf = new Metafile[7];
		/// <summary>メタル変動率地点を表す得点情報</summary>
		private static bool m_bShowNote = false;

		/// <summary>パブリック メイン</summary>
#if RSNVIEW
		public Rsn.UIForm.frmViewMain MainForm;
#else
		public Rsn.UIForm.frmMain MainForm;
#endif
		/// <summary>画面作成共通プロパティ管理クラス</summary>
		private CRsnCommon m_RsnCommon;
		/// <summary>対象DBとのコネクションを作る為の文字列</summary>
		private string m_ShowSQL = "";
		/// <summary>色塗り対象のDBテーブル番号</summary>
		private int m_ConnectLayerNo;
		/// <summary>最大最小モードフラグ</summary>
		private bool m_bMaxMode;
		/// <summary>格差補正変動率モード時、教示用図形を表示するフラグ</summary>
		public static bool m_bDrawMeta;
		/// <summary>三段階塗りで幅を更正するか否かのフラグ</summary>
		private bool m_bWidthFixed;
		/// <summary>標準宅地価額区分毎に塗りつぶすか否かのフラグ</summary>
		private bool m_bBasedCtgy;
		/// <summary>相続税路線価の昨年と今年で差額塗りをするか否かのフラグ</summary>
		private bool m_bDiffMode;
		/// <summary>路線価格区分を表す用途地域コード辞書</summary>
		private System.Collections.Hashtable m_YotoKubun = new System.Collections.Hashtable(20, 0.5f);
		/// <summary>説明書きを表示する図形を求める際に用いる色情報</summary>
		private System.Drawing.Color[] m_RsnPriceColors;
		/// <summary>三段階塗りを行う図形を求める際に用いる色情報</summary>
		private System.Drawing.Color[] m_MaxMinColors;
		/// <summary>路線番号を一時的に保持しておく為の変数</summary>
		public string m_strRijNo;
		/// <summary>変動率地点を表す図形を作成する際に用いる<br/>変動率〜％未満を地点毎から参照するのに使用</summary>
		private double[] m_Miman;
		/// <summary>変動率地点を表す図形を作成する際に用いる<br/>変動率〜％以上を地点毎から参照するのに使用</summary>
		private double[] m_Ijou;
		/// <summary>対象とする路線価を表示するDBから読み込んで最大最小塗りで<br/>用いるための区切りとする価格を見つけるために用いる</summary>
		private int[] m_Kakakus;
		/// <summary>変動率地点を表す図形を教示する図形の座標系上に置いた際の図形情報</summary>
		private CVertices m_MetaLocs;
		/// <summary>画面左側の教示を表現する図形を作るまでの一時的なデータ</summary>
		private CVertices m_DrawList;
        private Hashtable m_amsTmpForToolTip;
        /// <summary>教示する変動率を表すテキスト</summary>
		private string[] m_MaxMinNote;
		/// <summary>画面左側に教示する為のテキスト</summary>
		public string[] m_MetaNote;
		/// <summary>画面左側に教示する為のテキスト</summary>
		public string[] m_SagakuNote;

		/// <summary>どの価格を教示するか否かのフラグ</summary>
		private NoteKind m_NoteKind;
		/// <summary>どの区分を塗りつぶすかを教示する為の価格帯を保持する</summary>
		/// <summary>相続監視情報を読み込む際に用いるクラス</summary>
		CRsnPrices m_ListShow;
		/// <summary>色塗り対象の市区町村コードを保持しておく為の変数</summary>
		CMapIntList m_ViewCityCodes;
		/// <summary>坪数を使った表示、しないモードを表すフラグ</summary>
		private bool m_bShowMode;
		//レイヤー番号差替え用
		private string m_strJiten;
        private frmColorNote m_note;
        private Hashtable m_GroupTable;
		/// <summary>色塗り対象</summary>
		private EColoringObj m_ColoringObj;
		/// <summary>色塗りの種類</summary>
		private EColoringStyle m_ColoringStyle;
		private EColoringArea m_ColoringArea;
		private OpMode m_OldMode;
		private EnColorProc m_EnColoringProc;
		private EnColorProcessProc m_EnColorProcessProc;
		private CreateRsnPricesProc m_CreaeRsnPricesProc;
		private DataKind m_DataKind;
		private string[] m_SelectKoujis = new string[3];
		private string m_MsgString = "";
		private int DefMax = 30;
		private int DefMin = 10;
		/// <summary>塗りつぶし色のアルファ値</summary>
		public int Alpha = 255;
		#endregion

		#region メンバーアクセサ
		#endregion

		#region メンバー・コンストラクタ
		/// <summary>
		/// コンストラクタ作成
		/// </summary>
		/// <param name="cmn">RsnViewCommonのインスタンス</param>
		/// <param name="style">塗りつぶし用のフラグ</param>
		public CRsnColoring(CRsnCommon cmn, EColoringStyle style)
			: this(style)
		{
			// cmn must be non-null, because its EditFigure is subscribed to straight away.
			m_RsnCommon = cmn;
			m_ViewCityCodes = new CMapIntList();
			//イベントの初期化:図形を書いた時
			m_RsnCommon.EditFigure.EditStart +=
				new EventHandler(EditFigure_EditStart);
		}
		/// <summary>
		/// 色塗りクラスのコンストラクタ。路線価及び標準宅地監視情報以外では使わない。
		/// </summary>
		/// <param name="style">塗りたい項目に応じた色塗りの種類を表すフラグ</param>
		public CRsnColoring(EColoringStyle style)
		{
			//用途地域の辞書登録
            m_YotoKubun.Add("400", "繁華街");
            m_YotoKubun.Add("401", "高度商業Ⅰ");
            m_YotoKubun.Add("402", "高度商業Ⅱ");
            m_YotoKubun.Add("403", "普通商業");
            m_YotoKubun.Add("404", "高級住宅");
            m_YotoKubun.Add("405", "普通住宅");
            m_YotoKubun.Add("406", "併用住宅");
            m_YotoKubun.Add("407", "大工場");
            m_YotoKubun.Add("408", "中小工場");
            m_YotoKubun.Add("409", "家内工業");
            m_YotoKubun.Add("410", "観光");
            m_YotoKubun.Add("411", "散在");
            m_YotoKubun.Add("412", "村落");
            m_YotoKubun.Add("413", "集落");
            m_YotoKubun.Add("414", "商業");
            m_YotoKubun.Add("415", "集団");
            m_YotoKubun.Add("416", "その他");
            m_YotoKubun.Add("417", "調整区域");
            m_YotoKubun.Add("418", "ビル街");
            m_YotoKubun.Add("419", "高度商業");
		}

		/// <summary>
		/// シングルトンを用いる為のメソッド
		/// </summary>
		/// <param name="cmn">画面共通管理機能を保持するクラス</param>
		/// <param name="style">塗りたい項目に合った色塗りを指定するためのフラグ</param>
		/// <returns>CRsnColoringのインスタンス</returns>
		public static CRsnColoring CreateSingle(CRsnCommon cmn, EColoringStyle style)
		{
			// eNaN is normalized to FillDefault. Only the first call's cmn and style take effect,
			// and later calls return the same instance.
			if (style == EColoringStyle.eNaN)
				style = EColoringStyle.FillDefault;
			// This check is not synchronized, so creating the instance must stay on one thread,
			// such as the UI thread.
			if (m_Single == null)
			{
				m_Single = new CRsnColoring(cmn, style);
			}
			return m_Single;
		}
		/// <summary>
		/// 引数で指定した塗りつぶし方で塗りつぶせるよう設定値をDBより読み込む
		/// </summary>
		/// <param name="Style">塗りつぶしたい項目に応じた指定を行う塗りつぶし方設定値</param>
		public void LoadDB(EColoringStyle style)
		{
			SetAlpha(true);
            m_ColoringStyle = style;
			//描画する都市のマップオブジェクトを取得
			string strConnNL = null;
			DataTable dt = null;
			ArrayList al = null;
			//格差補正修正指定がない場合はデフォルトの修正指定とする。
			string strSQL = null;
			strConnNL = CRsnCommon.GetRsnConStr();
			switch (style)
			{
				//価格変動率表示なら(usesearch)
				case EColoringStyle.AddMeta:
					strSQL = "SELECT 以上, 未満 FROM S_地価変動率";
					ArrayList aryIjyou = new ArrayList();
					ArrayList aryMiman = new ArrayList();
					using (OleDbConnection con = new OleDbConnection(strConnNL))
					{
						using (OleDbCommand cmd = new OleDbCommand(strSQL, con))
						{
							con.Open();
							using (OleDbDataReader dr = cmd.ExecuteReader())
							{
								while (dr.Read())
								{
									aryIjyou.Add(dr.GetDouble(0));
									aryMiman.Add(dr.GetDouble(1));
								}
							}
						}
                        // This assumes S_地価変動率 has at least 7 rows in descending band order. Fewer
                        // rows make the indexing below throw.
                        m_MetaNote = (string[])Array.CreateInstance(typeof(string), 7);
						for (int i = 0; i < 7; i++)
						{
							switch (i)
							{
								// The first band only has a lower bound, and the last band (6)
								// only has an upper bound.
								case 0:
									m_MetaNote[i] = aryIjyou[i] + "％以上";
									break;
								case 6:
									m_MetaNote[i] = aryMiman[i] + "％未満";
									break;
                                // Band 3 shows a single value, using only its 以上 column.
                                case 3:
                                    m_MetaNote[i] = aryIjyou[i] + "％";
                                    break;
                                default:
									m_MetaNote[i] = aryIjyou[i] + "％以上" + aryMiman[i] + "％未満";
									break;
							}
						}
						// The arrays are reversed after the labels are built, so m_Ijou and
						// m_Miman run in the opposite order from m_MetaNote.
						aryIjyou.Reverse();
						aryMiman.Reverse();
						m_Ijou = (double[])aryIjyou.ToArray(typeof(double));
						m_Miman = (double[])aryMiman.ToArray(typeof(double));
					}
					break;
				case EColoringStyle.CompDiff:
					break;
				case EColoringStyle.AddStick:
					//履歴など不明
				case EColoringStyle.FillDefault:
					strSQL = "SELECT 価格,差額,FillColor, FillDiffColor FROM S_価格色塗り";
					dt = CRsnCommon.GetDataTable(strSQL, strConnNL);
					//それ以外は設定ファイルから読み込んだAlpha値を使用
					if (style != EColoringStyle.FillDefault)
					{
                        if (Convert.ToInt32(dt.Rows[0][3]) == 1) SetAlpha(true);
                        else if (Convert.ToInt32(dt.Rows[0][3]) == 0) SetAlpha(false);
					}
					else
					{
						SetAlpha(true);
					}
					al = new ArrayList();
					// The -1 sentinel makes the lowest band open-ended. Together with the 11
					// limits read from the table, this gives exactly 12 entries.
					al.Add(-1);//最低値は20万未満
					foreach (DataRow dr in dt.Rows)
					{
						al.Add(Convert.ToInt32(dr[0]));
					}
					KakakuRangeArray = (int[])al.ToArray(typeof(int));
					// Anything other than 11 DB rows aborts here, before the colors and layer
					// number are set. This leaves the instance without a valid palette.
					if (KakakuRangeArray.Length != 12)
					{
						MessageBox.Show("価格範囲の取得に失敗しました。", "路線価等情報公開システムVer4.00",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					break;
				case EColoringStyle.FillDefaultSzk:
					strSQL = "SELECT 価格 FROM S_相続価格色塗り";
					dt = CRsnCommon.GetDataTable(strSQL, strConnNL);
					al = new ArrayList();
					al.Add(-1);//最低値は5万未満
					foreach (DataRow dr in dt.Rows)
					{
						al.Add(Convert.ToInt32(dr[0]));
					}
					KakakuRangeArray = (int[])al.ToArray(typeof(int));
					if (KakakuRangeArray.Length != 12)
					{
						MessageBox.Show("価格範囲の取得に失敗しました。", "路線価等情報公開システムVer4.00",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					break;
				case EColoringStyle.FillMaxMin:
				default:
					break;
			}
			// The palette has room for iSplit*2 = 20 colors, but only indices 0 to 11 are filled,
			// matching the 12 price bands. The rest stay Color.Empty.
			m_RsnPriceColors = (Color[])Array.CreateInstance(typeof(Color), iSplit * 2);
			// Alpha has to be final by this point, because each color captures it when it is
			// built.
			m_RsnPriceColors[0] = Color.FromArgb(Alpha, 255, 128, 128);
			m_RsnPriceColors[1] = Color.FromArgb(Alpha, 255, 128, 0);
			m_RsnPriceColors[2] = Color.FromArgb(Alpha, 0, 255, 0);
			m_RsnPriceColors[3] = Color.FromArgb(Alpha, 0, 128, 128);
			m_RsnPriceColors[4] = Color.FromArgb(Alpha, 0, 64, 128);
			m_RsnPriceColors[5] = Color.FromArgb(Alpha, 102, 0, 204);
			m_RsnPriceColors[6] = Color.FromArgb(Alpha, 128, 0, 0);
			m_RsnPriceColors[7] = Color.FromArgb(Alpha, 255, 0, 128);
			m_RsnPriceColors[8] = Color.FromArgb(Alpha, 128, 128, 192);
			m_RsnPriceColors[9] = Color.FromArgb(Alpha, 33, 142, 154);
			m_RsnPriceColors[iSplit] = Color.FromArgb(Alpha, 0, 128, 192);
			m_RsnPriceColors[11] = Color.FromArgb(Alpha, 0, 128, 192);
			m_MaxMinColors = (Color[])Array.CreateInstance(typeof(Color), 2);
			m_MaxMinColors[0] = Color.HotPink;
			m_MaxMinColors[1] = Color.SkyBlue;
			m_MaxMinNote = (string[])Array.CreateInstance(typeof(string), 2);
			// m_ColoringObj is read here but not assigned anywhere in the code shown. Any value
			// not listed leaves m_ConnectLayerNo unchanged.
			switch (m_ColoringObj)
			{
				case EColoringObj.RsnLine:
				case EColoringObj.RsnLineJiten1:
				case EColoringObj.RsnLineJiten2:
				case EColoringObj.RsnLineJiten3:
                case EColoringObj.NewRsnLine:
                case EColoringObj.NewAndOld:
                case EColoringObj.ReadRsnLine:
					m_ConnectLayerNo = (int)ERsnLayer.Rosen;
					break;
				case EColoringObj.HjnSymb:
					m_ConnectLayerNo = (int)ERsnLayer.Hyojn;
					break;
				case EColoringObj.SzkLine:
                case EColoringObj.ReadSzkLine:
					m_ConnectLayerNo = (int)ERsnLayer.Souzoku;
					break;
				case EColoringObj.ChkSymb:
					m_ConnectLayerNo = (int)ERsnLayer.Tanpo;
					break;
			}
		}
		#endregion

		#region メンバー・メソッド
        public void GetOrdinal(OleDbDataReader dr, string sql, out int orEL, out int orPrice, out int orID, out int orJiten1, params object[] custom)
        {
            orEL = 0;
            orID = 0;
            orPrice = 0;
            orJiten1 = 0;
            switch (m_ConnectLayerNo)
            {
                case (int)ERsnLayer.Rosen:
                    // This checks whether the SQL text contains 差額 to tell the difference query
                    // from the normal one. A column name or literal containing 差額 would also
                    // switch to difference mode.
                    if (Regex.IsMatch(sql, "差額"))
                    {
                        orEL = dr.GetOrdinal("EL");
                        orPrice = dr.GetOrdinal("差額");
                        orID = dr.GetOrdinal("路線番号");
                    }
                    else
                    {
                        orEL = dr.GetOrdinal("EL");
                        orID = dr.GetOrdinal("路線番号");
                        orPrice = dr.GetOrdinal("路線価格");
                        // A custom EColoringObj argument switches the price column to the new road
                        // price.
                        if (custom.Length > 0 && custom[0] != null && custom[0] is EColoringObj)
                        {
                            orPrice = dr.GetOrdinal("新路線価");
                        }
                        if (m_strJiten != null)
                        {
                            orJiten1 = dr.GetOrdinal(m_strJiten);
                        }
                        else
                        {
                            Console.WriteLine("m_strJitenが設定されていません。");
                        }
                    }
                    break;
                case (int)ERsnLayer.Hyojn:
                    orEL = dr.GetOrdinal("EL");
                    orID = dr.GetOrdinal("標準宅地番号");
                    orPrice = dr.GetOrdinal("価格");
                    break;
                case (int)ERsnLayer.Tanpo:
                case (int)ERsnLayer.Chosa:
                    orEL = dr.GetOrdinal("EL");
                    orPrice = dr.GetOrdinal("地価");
                    break;
                case (int)ERsnLayer.Souzoku:
                    orID = dr.GetOrdinal("LINKNO");
                    orEL = dr.GetOrdinal("EL");
                    orPrice = dr.GetOrdinal("ROSEN_K");
                    break;
            }
        }
		/// <summary>
		/// 対象都市との接続を作って後、それを返す
		/// </summary>
		/// <returns>対象都市との接続を作成して後、返す</returns>
		private OleDbConnection GetUlayerR4Connection()
		{
			//指定した都市のDBとの接続を作成
			return new OleDbConnection(m_RsnCommon.GetConStrULayer(GetCityCode(), true));
		}
		/// <summary>
		/// ULayer.mdbから図形とレコードを引き出し、色情報のみ付加する
		/// </summary>
		/// <param name="layer">EL(Group)オブジェクトの格納された CAMObjects</param>
		/// <returns>色情報を含ませたオブジェクト</returns>
		public CAMObjects GetByWhereIn(CAMObjects ams, int CityCode, params object[] custom)
		{
			#region 全てのGroupをSilver色にする
			// Every figure is reset to silver first. Any figure with no matching price row stays
			// grey after coloring.
			foreach (CAMObject o in ams)
			{
				o.FillColor = Color.Silver;
				o.BorderColor = Color.Silver;
				m_RsnCommon.MapCtrl1.FillItem(o);
			}
			#endregion
			//AMSのなかでgroupのみを大文字、小文字そのままで検索
			CAMObjects localObj = ams.Search(FigureType.Group);
			// If there are no groups, the input is returned after it has been painted silver, so
			// the caller still sees every figure greyed out.
			if (localObj.Count == 0) return ams;//データなし
			//これがないとマッチング率が下がる
			localObj.Sort();
			//Include objects.linkcode
			string query = MakeSQLCriteria(localObj);
			//Include Layer.SQLString
			string sql = null;
			//Selectから検索条件手前までの文字列：レイヤ毎に変わる
			//EL情報と価格情報（の差額）のみを持ってくるように修正
			if (m_ConnectLayerNo == (int)ERsnLayer.Rosen)
			{
                if (m_ColoringObj == EColoringObj.NewAndOld)
                {
                    int Count;
                    using (OleDbConnection cn = new OleDbConnection(CRsnCommon.GetConStr(CityCode, true)))
                    using (OleDbCommand cmd = cn.CreateCommand())
                    {
                        cn.Open();
                        cmd.CommandText = "SELECT count(*) FROM M_ROSEN";
                        cmd.CommandText += " Where 新路線価 IS NOT NULL";
                        Count = (int)cmd.ExecuteScalar();
                    }

                    // When no new road prices exist, the difference coloring has nothing to show.
                    // An empty collection is returned, and the city DB is not queried further.
                    if (Count > 0)
                    {
						//PATCH(2009/07/21) 表示・出力における問題を修正する
						sql = "SELECT 路線価格 - 新路線価 AS 差額, EL,路線番号  FROM M_ROSEN WHERE 路線価格 IS NOT NULL AND ";
                    }
                    else
                    {
                        return new CAMObjects();
                    }
                }
                else
                {
                    sql  = "SELECT ";
                    sql += "EL" + " , ";
                    sql += "路線番号" + " , ";
                    sql += "主要街路FLG" + " , ";
                    sql += "状況類似番号" + " , ";
                    sql += "路線価格" + " , ";
                    sql += "新路線価" + " , ";
                    sql += "時点修正1価格" + ",";
                    sql += "時点修正2価格" + ",";
                    sql += "時点修正3価格" + " , ";
                    sql += "路線番号" + ",";
                    sql += "用途区分" + " FROM ";
                    sql += "M_ROSEN" + " WHERE ";
                    sql += "路線価格" + " IS NOT NULL AND ";
                }
				sql += "EL" + " IN " + query;
				sql += " Order by " + "EL";
			}
			else if (m_ConnectLayerNo == (int)ERsnLayer.Hyojn)
			{
				sql = "SELECT ";
				sql += "EL" + " , ";
				sql += "標準宅地番号" + " , ";
				sql += "時点修正率FLG" + " , ";
				sql += "状況類似番号" + " , ";
				sql += "価格" + " ,";
                sql += "地区区分";
				sql += " FROM ";
				sql += "M_HYOJN" + " WHERE ";
				sql += "価格" + " IS NOT NULL AND ";
				sql += "EL" + " IN " + query;
				sql += " Order by " + "EL";
			}
			if(m_ConnectLayerNo == (int)ERsnLayer.Souzoku)
			{
				sql = "SELECT ";
				sql += "EL" + " , ";
				sql += "LINKNO" + " , ";
				sql += "ROSEN_K" + " FROM ";
				sql += "M_SOUZOKU" + " WHERE ";
				sql += "ROSEN_K" + " IS NOT NULL AND ";
				sql += "EL" + " IN " + query;
				sql += " Order by " + "EL";
			}
			//件数取得用のクエリを作成
			string cQuery = Regex.Replace(sql, "SELECT.*FROM", "SELECT Count(*) FROM");
			// An ORDER BY left on a bare count query would name a column that is not in the select
			// list, so it is stripped here.
			cQuery = Regex.Replace(cQuery, "Order by EL", "");
			OleDbConnection cnObj = new OleDbConnection(CRsnCommon.GetConStr(CityCode, true));
			OleDbCommand ocmdObj = new OleDbCommand(cQuery, cnObj);
			cnObj.Open();
			// This count is incremented inside the read loop but never returned or compared. It
			// only reflects the rows matched by the filter.
			Int32 count = (Int32)ocmdObj.ExecuteScalar();

			ocmdObj.CommandText = sql;
			OleDbDataReader dr = ocmdObj.ExecuteReader();
			int orEL = -1, orPrice = -1, orID = -1, 状況類似番号 = -1, 用途区分 = -1, orJiten1 = -1;
			GetOrdinal(dr, sql, out orEL, out orPrice, out orID, out orJiten1, custom);
			string 状況類似番号Str = null;
			string 用途区分Str = null;
			switch (m_ConnectLayerNo)
			{
				case (int)ERsnLayer.Rosen:
					状況類似番号Str = "状況類似番号";
					用途区分Str = "用途区分";
					break;
				case (int)ERsnLayer.Hyojn:
					状況類似番号Str = "状況類似番号";
					//PATCH(2010/10/16) 八丈町・利島村表示対応
					用途区分Str = "地区区分";
					break;
			}
			for (int i = 0; i < dr.FieldCount; i++)
			{
                if (dr.GetName(i) == 状況類似番号Str)
					状況類似番号 = dr.GetOrdinal(状況類似番号Str);
				if (dr.GetName(i) == 用途区分Str)
					用途区分 = dr.GetOrdinal(用途区分Str);
			}
			CAMObjects amsLocal = new CAMObjects();
			try
			{
				int Uoksindex = 1;
				// The reader's rows come back ordered by EL, and localObj was sorted the same way.
				// Because of that, MatchLinkCode only ever advances this cursor and never rewinds
				// it. Starting at 1, not 0, skips the first group in the sorted list.
				for (; dr.Read(); Uoksindex++)
				{
					CAMObject group = MatchLinkCode(localObj, ref Uoksindex, dr, orEL);
					int orPrice2 = 0;

					// The custom argument is only accepted as NewRsnLine. Any other EColoringObj
					// value throws. In that mode the price column is 新路線価, as chosen in
					// GetOrdinal.
					if (custom.Length > 0 && custom[0] != null && custom[0] is EColoringObj)
					{
						if(EColoringObj.NewRsnLine == (EColoringObj)custom[0])
						{
							if (dr.IsDBNull(orPrice))
								continue;
							double newRosen = dr.GetDouble(orPrice);
							// The value is cast to int, which drops any fractional part of the
							// price.
							orPrice2 = (int)newRosen;
						}
						else
						{
							throw new Exception("不正な処理です。");
						}
					}
					else if (m_ColoringObj != EColoringObj.NewAndOld)
					{
						// Outside NewAndOld mode, the price may be adjusted according to the
						// time-correction column chosen in GetOrdinal.
						orPrice2 = MakeSureModifiedRation(dr, orPrice);
					}
					else
					{
						if (dr.IsDBNull(orPrice))
							continue;
						double sagaku = dr.GetDouble(orPrice);
						orPrice2 = (int)sagaku;
					}

					//CEdit用変数にCPriceデータ格納
					CRsnPrice price = new CRsnPrice(
						dr.GetString(orEL), //リンクコード
						orPrice2//価格
					);
					CUGroup cug = new CUGroup();
					price.ULayerObject = cug;
					price.Type = FigureType.Group;
					price.MapClientID = group.MapClientID;
					// The ID column is a string in some tables and an integer in others. Either
					// way it is stored as text.
					if (!dr.IsDBNull(orID))
					{
						if (dr.GetFieldType(orID) == typeof(string))
							price.ID = dr.GetString(orID);
						else
							price.ID = dr.GetInt32(orID).ToString();
					}
					if (状況類似番号 != -1 && !dr.IsDBNull(状況類似番号))
					{
						price.m_JkoNo = dr.GetString(状況類似番号);
					}
					if (用途区分 != -1 && !dr.IsDBNull(用途区分))
					{
						price.m_JkoYotoName = dr.GetString(用途区分);
					}
					//グループの構成図形を価格オブジェクトへ移す
					foreach (CAMObject obj in ((CUGroup)group.ULayerObject).ULayerObjects)
						cug.ULayerObjects.Add(obj);
					price.ULayerObject.LayerNo = m_ConnectLayerNo;
					group.Rect.CopyTo(price.Rect);
					((CAMObjects)amsLocal).Add(price);
					count++;
				}
			}
			finally
			{
				dr.Close();
				cnObj.Close();
				cnObj.Dispose();
				ocmdObj.Dispose();
			}
			// m_strJiten is cleared after every call, so it must be set again before the next
			// call. Otherwise GetOrdinal only logs a warning and orJiten1 stays 0.
			m_strJiten = null;
			return amsLocal;
		}
		/// <summary>
		/// Get objects from ULayer .mdb by passing object CAMObjects formed by Left Click
		/// </summary>
		/// <param name="layer">Mouse left-clicked objects: Collection of EL(Group) Objects</param>
		/// <returns>Get objects from ULayer.mdb based on passed EL objects</returns>
		private CAMObject MatchLinkCode(CAMObjects UGroupe, ref int UGourpsIdx, OleDbDataReader dr, int orEL)
		{
			//格納数分Loop
			CAMObject amo = UGroupe[UGourpsIdx];
            // This recurses forward until a group's LinkCode equals the row's EL. The match relies
            // on both sides being sorted the same way. A row with no matching group runs past the
            // end of the collection, and each skipped group adds one stack frame.
            if (dr.GetString(orEL) != amo.LinkCode)
            {
                UGourpsIdx += 1;
                return MatchLinkCode(UGroupe, ref UGourpsIdx, dr, orEL);
            }
			return amo;
		}
		/// <summary>
		/// メインメニューのステータス変更のみ簡易版
		/// </summary>
		/// <param name="flg">ture:押すの使用可</param>
		private void SetMainMenu(bool flg)
		{
			MainForm.SetMenuEnabledForColorling(flg);
		}
		/// <summary>
		/// 色の変更 通常画面用
		/// </summary>
		private void SetColorLight()
		{
			//handle:ULayerColorLight(スプレット)
            m_RsnCommon.EditFigure.SetULayerColorLight();
            m_RsnCommon.SetMapColorLight();
        }

		private CIRect Merge(CAMObjects ams, UFigureType type)
		{
			CIRect FigMaxRect = null;
			CIRect rect = null;
			CAMObjects allFig = Flatten(ams).Search(type);
			// Only the allFig null case is handled. If an item's ULayerObject is not the expected
			// type, the cast yields null, and reading Vertices from it throws.
			if (allFig == null)
				return null;
			foreach (CAMObject amObj in allFig)
			{
				if (type == UFigureType.Polygon)
				{
					CUPoly poly = amObj.ULayerObject as CUPoly;
					rect = CMapFunc.GetPointRect(poly.Vertices);
				}
				else if (type == UFigureType.PolyLine)
				{
					CULine poly = amObj.ULayerObject as CULine;
					rect = CMapFunc.GetPointRect(poly.Vertices);
				}
				// The |= operator combines each figure's bounds into the overall rectangle,
				// starting from null.
				FigMaxRect |= rect;
			}
			return FigMaxRect;
		}

		private CMapLayerLists GetUlayerLayerList(int ULayerNo)
		{
			//ULayerは道路縁があるレイヤー(62)
			CMapLayerLists retLays = new CMapLayerLists();
			// The list key -1 holds a single layer number, which is the only layer searched.
			CMapLayerList retLay = new CMapLayerList((short)-1);
			retLay.LayerList.Add(ULayerNo);
			retLays.Add(retLay);
			return retLays;
		}
		/// <summary>
		/// STEP 3 noアイテム違う時はStep 2へ
		/// </summary>
		/// <param name="ams"></param>
		/// <param name="dr"></param>
		/// <param name="idx"></param>
		public void CheckPrice_EL(CAMObjects ams, OleDbDataReader dr, ref int idx)
		{
			//ELリストからとってきた数が色塗り対象のオブジェクト数を上回ったらエラー
			if (idx > ams.Count) throw new ArgumentOutOfRangeException("色塗り対象のオブジェクト数が属性の数を上回っています。");
			// This advances idx through ams until its LinkCode matches column 0 of the reader,
			// recursing once per skipped item. The bound check before it allows idx == ams.Count,
			// which is one past the last index.
			if (dr.GetString(0) != (ams[idx] as CRsnPrice).LinkCode)
			{
				idx += 1;
				CheckPrice_EL(ams, dr, ref idx);
			}
		}
		/// <summary>
		/// ここで使ってるのは地価変動だけ
		/// </summary>
		/// <param name="ams"></param>
		/// <returns></returns>
		private bool CheckPricesVals(CAMObjects ams, params object[] custom)
		{
			//図面数が０ならメッセージ表示してReturn
			if (ams.Count == 0)
			{
				MessageBox.Show("色塗り対象の属性データがありません。", "業務管理アプリケーション",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_RsnCommon.MainForm.EndColoring();
				return false;
			}
			return true;
		}
		/// <summary>
		/// Error message when DB didn't find objects
		/// </summary>
		public void ShowNoFoundErrorMessage()
		{
			//description[Error message when DB didn't find objects]
			ShowNoFoundErrorMessage("図形が見つかりませんでした。");
			//handle:ColorProc
			//終了処理
			m_RsnCommon.EditFigure.SetULayerColorDefault();
			m_RsnCommon.SetMapColorOriginal();
			m_RsnCommon.MapCtrl1.InvalidateCtrl();
		}

		private void ShowNoFoundErrorMessage(string msg)
		{
			MessageBox.Show(msg, "業務管理アプリケーション",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

        private ArrayList GetGroupsInCity()
		{
            ArrayList al = new ArrayList();
			string sqlCon = CRsnCommon.GetConStr(m_RsnCommon.EditCityCode, true);
			using (OleDbConnection con = new OleDbConnection(sqlCon))
			{
				using (OleDbCommand cmd = con.CreateCommand())
				{
					OleDbDataReader dr = null;
					try
					{
						cmd.CommandText = "SELECT " +
									  "LINKCODE" +
									  " FROM " +
									  "M_ROSEN" +
									  " WHERE CODE = '" +
									  m_RsnCommon.EditCityCode.ToString("00000") + "'";
						con.Open();
						dr = cmd.ExecuteReader();
						while (dr.Read())
						{
							// LINKCODE is read as Int32. A column of any other type throws here.
							al.Add(dr.GetInt32(0));
						}
					}
					finally
					{
						// If opening the connection or executing the query fails, dr is still null
						// when this line runs.
						dr.Close();
						con.Close();
					}
				}
			}
			return al;
		}
		#endregion
		/// <summary>
		/// 図形のリンクコードを文字列のコレクションにして返す
		/// </summary>
		/// <param name="Ams"></param>
		/// <returns></returns>
		private StringCollection ToString(CAMObjects ams)
		{
			StringCollection strs = new StringCollection();
			foreach (CAMObject o in ams)
			{
				strs.Add(o.LinkCode);
			}
			return strs;
		}
    }
}
