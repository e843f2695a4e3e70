/*
 * Merges the map layer data of several municipalities, held in one OleDb database, under a single
 * target municipality code; each row's FLGDRAW column holds the code of the area it belongs to.
 * CloneULayer runs the whole merge: it rebuilds empty DMY_ work tables shaped like the layer-32
 * tables, copies each listed area's lines, polygons, symbols, texts, bitmaps, groups and group
 * elements into them, then moves every LINKCODE and element CODE past the live tables' rounded-up
 * maximum and stamps the target code. It then deletes the target code's live rows and appends the
 * work tables to the live tables. OldCityULayerDelete removes every listed area other than the
 * target, and ReTextCale refits label boxes whose strings were lengthened. Most steps report
 * errors with a message box and a false result instead of throwing.
 */
using System;
using System.Collections;

using System.Data;
using System.Data.OleDb;

using System.Drawing;

using System.Windows.Forms;

using ActiveMap.Map.MapObject;



namespace AppCity
{
    // ULayerから自治体コードでレイヤを複写するクラス
    public class CCloneULayer
    {
        /// <summary>
        /// Connection string from which each public method opens its own OleDb connection.
        /// SetMaxLinkCode does nothing while it is null; OldCityULayerDelete and CloneULayer pass
        /// it straight to OleDbConnection.
        /// </summary>
        public string ULayerConStr
        {
            get { return m_ULayerConStr; }
            set
            {
                m_ULayerConStr = value;
            }
        }

        // 結合先の自治体コード
        int m_NewCityCode;
        /// <summary>
        /// Target code. The AddLinkCode steps write it into FLGDRAW of every copied row,
        /// CloneULayer deletes the live rows carrying it just before appending the work tables, and
        /// OldCityULayerDelete skips list items equal to it.
        /// </summary>
        public int NewCityCode
        {
            get { return m_NewCityCode; }
            set {
                m_NewCityCode = value;
            }
        }

        // 結合地域の自治体コードリスト
        ArrayList m_AddCityCodeList;
        /// <summary>
        /// Items are read as CombinItem. Each m_Code is parsed with int.Parse, so a non-numeric
        /// code throws and ends the run, and each m_addCode is the text affixed to labels when the
        /// matching flag is set. The list is returned by reference and has no setter, so callers
        /// fill it in place.
        /// </summary>
        public ArrayList AddCityList
        {
            get { return m_AddCityCodeList; }
        }

        // ULayerの接続文字列
        string m_ULayerConStr;

        // 所有地の文字に自治体コードを付け加えるかどうか
        bool m_CityCodeWriteRsn;
        /// <summary>
        /// When true, CloneLine affixes each item's m_addCode to that area's copied layer-14
        /// labels, and CloneULayer afterwards refits those labels with ReTextCale.
        /// </summary>
        public bool CityCodeWriteRsn
        {
            get { return m_CityCodeWriteRsn; }
            set { m_CityCodeWriteRsn = value; }
        }

        // 保安林の文字に自治体コードを付け加えるかどうか
        bool m_CityCodeWriteHjn;
        /// <summary>
        /// When true, the layer-15 labels get the affix, through CloneSynbol, and are refitted by
        /// ReTextCale.
        /// </summary>
        public bool CityCodeWriteHjn
        {
            get { return m_CityCodeWriteHjn; }
            set { m_CityCodeWriteHjn = value; }
        }

        // 林地台帳の文字に自治体コードを付け加えるかどうか
        bool m_CityCodeWriteRij;
        /// <summary>
        /// When true, the layer-16 labels get the affix, through CloneRij, and are refitted by
        /// ReTextCale.
        /// </summary>
        public bool CityCodeWriteRij
        {
            get { return m_CityCodeWriteRij; }
            set { m_CityCodeWriteRij = value; }
        }

        // 市町村境界の文字に市町村名を付け加えるかどうか
        bool m_CityCodeWritePos;
        /// <summary>
        /// Chooses where the affix goes for layers 14, 15 and 16: false puts m_addCode in front of
        /// STRTEXT and true puts it after. It changes nothing unless the Write flag of that layer
        /// is also set.
        /// </summary>
        public bool CityCodeWritePos
        {
            get { return m_CityCodeWritePos; }
            set { m_CityCodeWritePos = value; }
        }

        // 処理中ダイアログ
        private CCityCombin m_CityCombin;

        // 各レイヤのリンクコードの最大値
        int m_RsnGroupMaxLinkCode;
        /// <summary>
        /// Only SetMaxLinkCode fills these values. Each one is a table's largest LINKCODE rounded
        /// up to a multiple of 1000 by GetMaxLinkCode, and it stays 0 until SetMaxLinkCode has read
        /// it. CloneULayer does not read them; it computes its own offsets at the time of
        /// renumbering.
        /// </summary>
        public int RsnGroupMaxLinkCode
        {
            get { return m_RsnGroupMaxLinkCode; }
        }
        int m_HjnGroupMaxLinkCode;
        public int HjnGroupMaxLinkCode
        {
            get { return m_HjnGroupMaxLinkCode; }
        }
        int m_RijGroupMaxLinkCode;
        public int RijGroupMaxLinkCode
        {
            get { return m_RijGroupMaxLinkCode; }
        }
        int m_TikaGroupMaxLinkCode;
        public int TikaGroupMaxLinkCode
        {
            get { return m_TikaGroupMaxLinkCode; }
        }
        int m_Kouji1GroupMaxLinkCode;
        public int Kouji1GroupMaxLinkCode
        {
            get { return m_Kouji1GroupMaxLinkCode; }
        }
        int m_Kouji2GroupMaxLinkCode;
        public int Kouji2GroupMaxLinkCode
        {
            get { return m_Kouji2GroupMaxLinkCode; }
        }
        int m_Kouji3GroupMaxLinkCode;
        public int Kouji3GroupMaxLinkCode
        {
            get { return m_Kouji3GroupMaxLinkCode; }
        }
        int m_SzkLayerGroupMaxLinkCode;
        public int SzkLayerGroupMaxLinkCode
        {
            get { return m_SzkLayerGroupMaxLinkCode; }
        }
        int m_BairituLayerGroupMaxLinkCode;
        /// <summary>
        /// Unlike the others, this value comes from TEXT31, because this class handles layer 31 as
        /// text only: it is copied, renumbered and deleted with no group tables.
        /// </summary>
        public int BairituLayerGroupMaxLinkCode
        {
            get { return m_BairituLayerGroupMaxLinkCode; }
        }

        /// <summary>
        /// Layer numbers are concatenated into table names. For example, 14 selects LINE14,
        /// LINE14_PT, TEXT14, GROUP14 and GROUP14_EL in the live database, and DMY_LINE14,
        /// DMY_LINE14PT and so on among the work tables. Changing a number changes which tables
        /// every step reads and writes.
        /// </summary>
        const int RsnLayerNo = 14;
        const int HjnLayerNo = 15;
        const int RijLayerNo = 16;
        const int TikaLayerNo = 17;
        const int KoujiLayerNo = 18;
        /// <summary>
        /// Layers 18, 19 and 20 are three separate symbol layers. Each step treats them the same
        /// way, one after another.
        /// </summary>
        const int Kouji2001LayerNo = 19;
        const int Kouji2002LayerNo = 20;
        const int SzkLayerNo = 30;
        const int BairituLayerNo = 31;

// 所有地レイヤのテーブル

        // 所有地ライン
        const string RSN_LINE14 = "DMY_LINE14";
        /// <summary>
        /// Names built at run time, such as "DMY_LINE" + 14 + "PT" in CloneLine, must equal these
        /// constants exactly. CrateWorkTbl creates the tables under the constant names, while the
        /// clone and renumber steps reach them by concatenation. The work table names drop the
        /// underscore that the live _PT and _EL tables have.
        /// </summary>
        const string RSN_LINE14PT = "DMY_LINE14PT";

        // 所有地文字
        const string RSN_TEXT14 = "DMY_TEXT14";

        // 所有地グループ
        const string RSN_GROUP14 = "DMY_GROUP14";
        /// <summary>
        /// Work copy of GROUP14_EL. Each element row joins a group's LINKCODE to an element's CODE,
        /// and TYPE tells which table holds the element: the joins in this class use 1 for lines, 2
        /// for polygons, 5 for texts, 7 for bitmaps and 8 for symbols.
        /// </summary>
        const string RSN_GROUP14EL = "DMY_GROUP14EL";

        // 保安林レイヤのテーブル

        // 保安林シンボル
        const string HJN_SYMBOL15 = "DMY_SYMBOL15";

        // 保安林文字
        const string HJN_TEXT15 = "DMY_TEXT15";

        // 保安林グループ
        const string HJN_GROUP15 = "DMY_GROUP15";
        const string HJN_GROUP15EL = "DMY_GROUP15EL";

        // 林地台帳レイヤのテーブル

        // 林地台帳ポリライン
        const string RIJ_POLY16 = "DMY_POLY16";
        /// <summary>
        /// Polygon vertex rows. CloneRij and AddLinkCodeRij name the layer-16 tables through these
        /// constants instead of building the names, because the polygon routine serves only layer
        /// 16.
        /// </summary>
        const string RIJ_POLY16PT = "DMY_POLY16PT";

        // 林地台帳文字
        const string RIJ_TEXT16 = "DMY_TEXT16";

        // 林地台帳グループ
        const string RIJ_GROUP16 = "DMY_GROUP16";
        const string RIJ_GROUP16EL = "DMY_GROUP16EL";

        // 地占官契約レイヤのテーブル

        // 地占官契約シンボル
        const string TIK_SYMBOL17 = "DMY_SYMBOL17";

        // 地占官契約文字
        const string TIK_TEXT17 = "DMY_TEXT17";

        // 地占官契約グループ
        const string TIK_GROUP17 = "DMY_GROUP17";
        const string TIK_GROUP17EL = "DMY_GROUP17EL";

        // 公示座標レイヤのテーブル

        // 公示座標シンボル
        const string KOJ1_SYMBOL18 = "DMY_SYMBOL18";

        // 公示座標文字
        const string KOJ1_TEXT18 = "DMY_TEXT18";

        // 公示座標グループ
        const string KOJ1_GROUP18 = "DMY_GROUP18";
        const string KOJ1_GROUP18EL = "DMY_GROUP18EL";

        // 既設座標シンボル
        const string KOJ2_SYMBOL19 = "DMY_SYMBOL19";

        // 既設座標文字
        const string KOJ2_TEXT19 = "DMY_TEXT19";

        // 既設座標グループ
        const string KOJ2_GROUP19 = "DMY_GROUP19";
        const string KOJ2_GROUP19EL = "DMY_GROUP19EL";

        // 図根座標シンボル
        const string KOJ3_SYMBOL20 = "DMY_SYMBOL20";

        // 図根座標文字
        const string KOJ3_TEXT20 = "DMY_TEXT20";

        // 図根座標グループ
        const string KOJ3_GROUP20 = "DMY_GROUP20";
        const string KOJ3_GROUP20EL = "DMY_GROUP20EL";

        // 相続関係線レイヤのテーブル

        // 相続ライン
        const string SZK_LINE30 = "DMY_LINE30";
        const string SZK_LINE30PT = "DMY_LINE30PT";

        // 相続文字
        const string SZK_TEXT30 = "DMY_TEXT30";

        // 相続グループ
        const string SZK_GROUP30 = "DMY_GROUP30";
        /// <summary>
        /// Layer 30 is the only layer with a bitmap work table, so its copy, renumber and delete
        /// routines also handle TYPE 7 group elements.
        /// </summary>
        const string SZK_GROUP30EL = "DMY_GROUP30EL";

        // 相続ビットマップ
        const string SZK_BITMAP30 = "DMY_BITMAP30";

        // 倍率レイヤのテーブル

        // 倍率文字
        const string BAI_TEXT31 = "DMY_TEXT31";

        /// <summary>
        /// The combin object is kept only for its DrawProgBar calls during CloneULayer. The area
        /// list starts empty and has to be filled through AddCityList before cloning or deleting;
        /// with no items, the per-area loops do nothing.
        /// </summary>
        public CCloneULayer(CCityCombin combin)
        {
            m_CityCombin = combin;
            m_AddCityCodeList = new ArrayList();
        }

        // 各レイヤのリンクコードの最大値を取得する
        public void SetMaxLinkCode()
        {
            // Opens its own connection and reads nine tables in turn. If a read throws, the
            // message is shown; values read before the failure keep their new numbers and later
            // ones keep their previous numbers. The command and connection are released after the
            // catch, so they are closed whether or not a read failed.
            if (m_ULayerConStr != null)
            {
                OleDbConnection con = null;
                OleDbCommand cmd = null;
                try
                {
                    con = new OleDbConnection(m_ULayerConStr);
                    con.Open();
                    cmd = con.CreateCommand();
                    
                    // レイヤ全リンクコードの最大値（千の位に切り上げ）取得
                    m_RsnGroupMaxLinkCode = GetMaxLinkCode(cmd, "GROUP14");
                    m_HjnGroupMaxLinkCode = GetMaxLinkCode(cmd, "GROUP15");
                    m_RijGroupMaxLinkCode = GetMaxLinkCode(cmd, "GROUP16");
                    m_TikaGroupMaxLinkCode = GetMaxLinkCode(cmd, "GROUP17");
                    m_Kouji1GroupMaxLinkCode = GetMaxLinkCode(cmd, "GROUP18");
                    m_Kouji2GroupMaxLinkCode = GetMaxLinkCode(cmd, "GROUP19");
                    m_Kouji3GroupMaxLinkCode = GetMaxLinkCode(cmd, "GROUP20");
                    m_SzkLayerGroupMaxLinkCode = GetMaxLinkCode(cmd, "GROUP30");
                    m_BairituLayerGroupMaxLinkCode = GetMaxLinkCode(cmd, "TEXT31");


                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
                if (cmd != null)
                    cmd.Dispose();
                if (con != null)
                {
                    con.Close();
                    con.Dispose();
                }
                
            }
        }

        // 指定した自治体コードでレイヤから削除（ULayer）
        public bool DeleteCityLayer(OleDbCommand cmd, int CityCode)
        {
            // Each helper below catches its own errors, shows them and returns false without
            // rethrowing, so one failing layer does not stop the others; status turns false.
            bool status = true;
            try
            {
                // Layer 10 is cleared with the plain line, text and polygon deletes, which touch
                // no group tables. It is not among the layers that CloneULayer copies into the
                // work tables, so these rows are removed without being re-added.
                status &= DeleteLine(cmd, 10, CityCode);
                status &= DeleteText(cmd, 10, CityCode);
                status &= DeletePoly(cmd, 10, CityCode);

                // Each layer gets the delete routine that fits its elements: 14 lines with groups,
                // 15 and 17 to 20 symbols with groups, 16 polygons with groups, 30 lines and
                // bitmaps with groups, and 31 plain text.
                status &= DeleteGropKoteiLine(cmd, RsnLayerNo, CityCode);

                status &= DeleteGropSybol(cmd, HjnLayerNo, CityCode);

                status &= DeleteGropPoly(cmd, RijLayerNo, CityCode);

                status &= DeleteGropSybol(cmd, TikaLayerNo, CityCode);

                status &= DeleteGropSybol(cmd, KoujiLayerNo, CityCode);

                status &= DeleteGropSybol(cmd, Kouji2001LayerNo, CityCode);

                status &= DeleteGropSybol(cmd, Kouji2002LayerNo, CityCode);

                status &= DeleteGropSouzokuLine(cmd, SzkLayerNo, CityCode);

                status &= DeleteText(cmd, BairituLayerNo, CityCode);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                status = false;
            }
            return status;
        }

        // 連結後の古い自治体コードのデータを削除ULayer
        public bool OldCityULayerDelete()
        {
            // The bool returned by DeleteCityLayer is discarded, so status turns false only when
            // something in this method throws. Each failing layer has already shown its own
            // message by then.
            bool status = true;
            int oldcitycode;
            OleDbConnection con = null;
            OleDbCommand cmd = null;
            try
            {
                con = new OleDbConnection(m_ULayerConStr);
                con.Open();
                cmd = con.CreateCommand();

                // 全地域の削除
                foreach (CombinItem combinitem in m_AddCityCodeList)
                {
                    // m_Code is a string. If int.Parse throws, control jumps to the catch, and the
                    // areas after it in the list are not deleted.
                    oldcitycode = int.Parse(combinitem.m_Code);
                    // Skipping the target keeps the rows that CloneULayer wrote, because they
                    // carry the target code in FLGDRAW and DeleteCityLayer selects rows by that
                    // value.
                    if (m_NewCityCode != oldcitycode)       // 連結後の自治体コードでないのなら
                        DeleteCityLayer(cmd, oldcitycode);
                }
                cmd.Dispose();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                status = false;
            }
            // Close and Dispose run after the catch, so the connection is released on the failure
            // path as well.
            con.Close();
            con.Dispose();
            return status;
        }

        //  古い自治体コードのデータを連結後の自治体コードに複写ULayer(WorkTbl経由)
        public bool CloneULayer()
        {
            // Order is fixed: empty work tables, copy each old area into them, renumber them,
            // delete the target area's live rows, then append the work tables to the live tables.
            // A step that fails has shown its message; the steps after it are skipped.
            bool status = true;
            // Loop variable holding each list item's parsed code.
            int oldcitycode;
            OleDbConnection con = null;
            OleDbCommand cmd = null;
            try
            {
                // ULayer(WorkTbl経由)
                con = new OleDbConnection(m_ULayerConStr);
                con.Open();

                // ワーク用テーブルを作成する
                status = CrateWorkTbl(con);

                // A single command object serves every helper. Each helper sets CommandText before
                // it executes, so no step relies on text left by the step before it.
                cmd = con.CreateCommand();
                // The progress bar runs from 0 to 100 once per area while copying, is reset after
                // the loop, and then runs from 0 to 100 again for renumbering.
                m_CityCombin.DrawProgBar(0);

                // 古い自治体コードをワークテーブルに追加する
                foreach (CombinItem combinitem in m_AddCityCodeList)
                {
                    // FLGDRAW keeps the old area code inside the work tables until the loop ends.
                    // This lets each copier's optional label update select only the rows it has
                    // just added, with WHERE FLGDRAW = old code. Renumbering rewrites FLGDRAW, so
                    // it has to stay after the loop.
                    oldcitycode = int.Parse(combinitem.m_Code);
                    // Layer 14 goes through the line copier. The Rsn flag controls label affixing,
                    // and the shared position flag chooses prefix or suffix.
                    status = status && CloneLine(cmd, RsnLayerNo, oldcitycode, combinitem.m_addCode, m_CityCodeWriteRsn, m_CityCodeWritePos);
                    m_CityCombin.DrawProgBar(10);
                    status = status && CloneSynbol(cmd, HjnLayerNo, oldcitycode, combinitem.m_addCode, m_CityCodeWriteHjn, m_CityCodeWritePos);
                    m_CityCombin.DrawProgBar(20);
                    // Layer 16 has its own copier, because its elements are polygons with vertex
                    // rows and TYPE 2 group elements.
                    status = status && CloneRij(cmd, oldcitycode, combinitem.m_addCode, m_CityCodeWriteRij, m_CityCodeWritePos);
                    m_CityCombin.DrawProgBar(30);
                    // For layers 17 to 20 the text flag is false, so "NOT" is never put into any
                    // SQL and those labels stay as they are.
                    status = status && CloneSynbol(cmd, TikaLayerNo, oldcitycode, "NOT", false, false);
                    m_CityCombin.DrawProgBar(40);
                    status = status && CloneSynbol(cmd, KoujiLayerNo, oldcitycode, "NOT", false, false);
                    m_CityCombin.DrawProgBar(50);
                    status = status && CloneSynbol(cmd, Kouji2001LayerNo, oldcitycode, "NOT", false, false);
                    m_CityCombin.DrawProgBar(60);
                    status = status && CloneSynbol(cmd, Kouji2002LayerNo, oldcitycode, "NOT", false, false);

                    m_CityCombin.DrawProgBar(70);
                    // Passing false keeps CloneSzkLine from adding the five-digit code prefix to
                    // layer-30 labels.
                    status = status && CloneSzkLine(cmd, SzkLayerNo, oldcitycode, false);
                    
                    m_CityCombin.DrawProgBar(85);
                    // Layer 31 copies text rows only, with no group elements or groups.
                    status = status && CloneBairitu(cmd, BairituLayerNo, oldcitycode);

                    m_CityCombin.DrawProgBar(100);
                }
                // Resets the bar before the renumbering phase reuses the same 0-to-100 range.
                m_CityCombin.DrawProgBar(0);

                // 属性ユニーク設定と点座標再計算をして本来の場所に書き込む
                status = status && AddLinkCodeLine(RsnLayerNo, cmd);
                // Affixed labels are longer than before, so ReTextCale recomputes their rotated
                // box and corner points. It reads and writes DMY_TEXT rows by their current
                // LINKCODE, and its bool result does not feed into status.
                if (m_CityCodeWriteRsn == true)
                    ReTextCale(RsnLayerNo, cmd);
                m_CityCombin.DrawProgBar(15);

                // Each symbol layer is renumbered on its own call, and each call takes its offsets
                // from that layer's live tables.
                status = status && AddLinkCodeSymbol(HjnLayerNo, cmd);
                if (m_CityCodeWriteHjn == true)
                    ReTextCale(HjnLayerNo, cmd);
                m_CityCombin.DrawProgBar(30);

                status = status && AddLinkCodeSymbol(TikaLayerNo, cmd);
                m_CityCombin.DrawProgBar(40);

                status = status && AddLinkCodeSymbol(KoujiLayerNo, cmd);
                m_CityCombin.DrawProgBar(50);

                status = status && AddLinkCodeSymbol(Kouji2001LayerNo, cmd);
                m_CityCombin.DrawProgBar(60);

                status = status && AddLinkCodeSymbol(Kouji2002LayerNo, cmd);
                m_CityCombin.DrawProgBar(70);

                // Polygon layer 16 is renumbered with offsets from POLY16, TEXT16 and GROUP16.
                status = status && AddLinkCodeRij(cmd);
                if (m_CityCodeWriteRij == true)
                    ReTextCale(RijLayerNo, cmd);
                m_CityCombin.DrawProgBar(80);

                // Layer 30 adds a bitmap offset to the usual line, text and group offsets.
                status = status && AddLinkCodeSzkLine(SzkLayerNo, cmd);
                
                m_CityCombin.DrawProgBar(90);
                // Layer 31 only needs a text offset, since only text rows were copied.
                status = status && AddLinkCodeBairitu(BairituLayerNo, cmd);
                // The target's live rows are deleted after all offsets were taken, so the new
                // LINKCODEs lie above every code that existed. The deletion comes before the
                // append, so copies of the target's own rows replace the originals instead of
                // sitting beside them. If the target code is not in the list, its existing rows
                // are deleted and nothing replaces them.
                m_CityCombin.DrawProgBar(100);

                // 結合先の自治体のデータを削除する
                status = status && DeleteCityLayer(cmd, m_NewCityCode);

                // ULayer(WorkTbl経由)
                status = status && WorkTblIntoULayer(con);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                status = false;
            }
            // cmd is null only when the connection failed before CreateCommand ran.
            if (cmd != null)
                cmd.Dispose();
            con.Close();
            con.Dispose();
            return status;
        }

        // テーブルの最大リンクコードを千単位に切り上げて取得する
        public int GetMaxLinkCode(OleDbCommand cmd, string strTbl)
        {
            // Stays 0 when the table has no rows, because MAX then returns a single NULL, which
            // the IsDBNull check skips.
            int count = 0;
            OleDbDataReader dr = null;
            // The table name is concatenated into the SQL. Every caller in this class passes a
            // fixed table name built from a layer constant, and the shared command's CommandText
            // is overwritten.
            cmd.CommandText = "SELECT MAX(LINKCODE) FROM " + strTbl + ";";
            dr = cmd.ExecuteReader();
            try
            {
                if (dr.Read() == true)
                {
                    if (!dr.IsDBNull(0))
                    {
                        // Convert.ToInt32 takes whichever numeric type the provider returns for
                        // MAX.
                        count = Convert.ToInt32(dr[0]);
                    }
                }
            }
            finally { dr.Close(); }
            // 千の位に切り上げ
            if ((count % 1000) > 0)
            {
                // Worked examples: 12345 gives 12*1000 + 1000 = 13000. 13000 and 0 come back
                // unchanged because their remainder is 0. A negative maximum also comes back
                // unchanged, because C# gives it a remainder that is not above 0.
                count = (count / 1000) * 1000 + 1000;
            }
            return count;
        }

        // ワーク用テーブル作成
        private bool CrateWorkTbl(OleDbConnection con)
        {
            try
            {
                 // Each pair lists a work table and then its template, and the template decides
                 // the work table's columns. Several work tables share one template; for example,
                 // DMY_TEXT14 through DMY_TEXT31 all take TEXT32's layout, so the later SELECT *
                 // copies depend on each live table fitting the layout of its template.
                 string[][] TbalNames = new string[][]{
                    new string[]{RSN_LINE14,"LINE32"},
                    new string[]{RSN_LINE14PT,"LINE32_PT"},
                    new string[]{RSN_TEXT14,"TEXT32"},
                    new string[]{RSN_GROUP14,"GROUP32"},
                    new string[]{RSN_GROUP14EL,"GROUP32_EL"},

                    new string[]{HJN_SYMBOL15,"SYMBOL32"},
                    new string[]{HJN_TEXT15,"TEXT32"},
                    new string[]{HJN_GROUP15,"GROUP32"},
                    new string[]{HJN_GROUP15EL,"GROUP32_EL"},

                    new string[]{RIJ_POLY16,"POLY32"},
                    new string[]{RIJ_POLY16PT,"POLY32_PT"},
                    new string[]{RIJ_TEXT16,"TEXT32"},
                    new string[]{RIJ_GROUP16,"GROUP32"},
                    new string[]{RIJ_GROUP16EL,"GROUP32_EL"},

                    new string[]{TIK_SYMBOL17,"SYMBOL32"},
                    new string[]{TIK_TEXT17,"TEXT32"},
                    new string[]{TIK_GROUP17,"GROUP32"},
                    new string[]{TIK_GROUP17EL,"GROUP32_EL"},

                    new string[]{KOJ1_SYMBOL18,"SYMBOL32"},
                    new string[]{KOJ1_TEXT18,"TEXT32"},
                    new string[]{KOJ1_GROUP18,"GROUP32"},
                    new string[]{KOJ1_GROUP18EL,"GROUP32_EL"},

                    new string[]{KOJ2_SYMBOL19,"SYMBOL32"},
                    new string[]{KOJ2_TEXT19,"TEXT32"},
                    new string[]{KOJ2_GROUP19,"GROUP32"},
                    new string[]{KOJ2_GROUP19EL,"GROUP32_EL"},

                    new string[]{KOJ3_SYMBOL20,"SYMBOL32"},
                    new string[]{KOJ3_TEXT20,"TEXT32"},
                    new string[]{KOJ3_GROUP20,"GROUP32"},
                    new string[]{KOJ3_GROUP20EL,"GROUP32_EL"},

                    new string[]{SZK_LINE30,"LINE32"},
                    new string[]{SZK_LINE30PT,"LINE32_PT"},
                    new string[]{SZK_TEXT30,"TEXT32"},
                    new string[]{SZK_GROUP30,"GROUP32"},
                    new string[]{SZK_GROUP30EL,"GROUP32_EL"},
                    new string[]{SZK_BITMAP30,"BITMAP32"},

                    new string[]{BAI_TEXT31,"TEXT32"},
                };

                // The whole array is processed in order. If any statement throws, the work tables
                // already rebuilt stay in place, the message is shown and false is returned.
                OleDbCommand cmd = con.CreateCommand();
                for (int i = 0; i < TbalNames.Length; ++i)
                {
                    // SELECT INTO creates a new table, so a work table left from an earlier run is
                    // dropped first.
                    if (CMapFunc.CheckTableExist(con, TbalNames[i][0]))
                    {
                        cmd.CommandText = "DROP TABLE " + TbalNames[i][0];
                        cmd.ExecuteNonQuery();
                    }
                    // The copy also brings the template's rows along, so they are deleted next.
                    cmd.CommandText = "SELECT * INTO " + TbalNames[i][0] + " FROM " + TbalNames[i][1];
                    cmd.ExecuteNonQuery();
                    // What remains is an empty table with the template's columns, so every run
                    // starts with no rows in the work tables.
                    cmd.CommandText = "DELETE FROM " + TbalNames[i][0];
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // ワーク用テーブルを監理データベースに書き込む
        private bool WorkTblIntoULayer(OleDbConnection con)
        {
            try
            {
                 // Each pair lists a work table and then the live table that receives its rows;
                 // together they must cover every table that CrateWorkTbl created.
                 string[][] TbalNames = new string[][]{
                    new string[]{RSN_LINE14,"LINE14"},
                    new string[]{RSN_LINE14PT,"LINE14_PT"},
                    new string[]{RSN_TEXT14,"TEXT14"},
                    new string[]{RSN_GROUP14,"GROUP14"},
                    new string[]{RSN_GROUP14EL,"GROUP14_EL"},

                    new string[]{HJN_SYMBOL15,"SYMBOL15"},
                    new string[]{HJN_TEXT15,"TEXT15"},
                    new string[]{HJN_GROUP15,"GROUP15"},
                    new string[]{HJN_GROUP15EL,"GROUP15_EL"},

                    new string[]{RIJ_POLY16,"POLY16"},
                    new string[]{RIJ_POLY16PT,"POLY16_PT"},
                    new string[]{RIJ_TEXT16,"TEXT16"},
                    new string[]{RIJ_GROUP16,"GROUP16"},
                    new string[]{RIJ_GROUP16EL,"GROUP16_EL"},

                    new string[]{TIK_SYMBOL17,"SYMBOL17"},
                    new string[]{TIK_TEXT17,"TEXT17"},
                    new string[]{TIK_GROUP17,"GROUP17"},
                    new string[]{TIK_GROUP17EL,"GROUP17_EL"},

                    new string[]{KOJ1_SYMBOL18,"SYMBOL18"},
                    new string[]{KOJ1_TEXT18,"TEXT18"},
                    new string[]{KOJ1_GROUP18,"GROUP18"},
                    new string[]{KOJ1_GROUP18EL,"GROUP18_EL"},

                    new string[]{KOJ2_SYMBOL19,"SYMBOL19"},
                    new string[]{KOJ2_TEXT19,"TEXT19"},
                    new string[]{KOJ2_GROUP19,"GROUP19"},
                    new string[]{KOJ2_GROUP19EL,"GROUP19_EL"},

                    new string[]{KOJ3_SYMBOL20,"SYMBOL20"},
                    new string[]{KOJ3_TEXT20,"TEXT20"},
                    new string[]{KOJ3_GROUP20,"GROUP20"},
                    new string[]{KOJ3_GROUP20EL,"GROUP20_EL"},

                    new string[]{SZK_LINE30,"LINE30"},
                    new string[]{SZK_LINE30PT,"LINE30_PT"},
                    new string[]{SZK_TEXT30,"TEXT30"},
                    new string[]{SZK_GROUP30,"GROUP30"},
                    new string[]{SZK_GROUP30EL,"GROUP30_EL"},
                    new string[]{SZK_BITMAP30,"BITMAP30"},

                    new string[]{BAI_TEXT31,"TEXT31"},
                };

                OleDbCommand cmd = con.CreateCommand();
                for (int i = 0; i < TbalNames.Length; ++i)
                {
                    // Rows are only appended and nothing in the live tables is overwritten, so the
                    // target's old rows must already be gone. The inserts run one by one in array
                    // order; if one throws, the tables before it have already received their rows.
                    // The work tables are left in place afterwards.
                    cmd.CommandText = "INSERT INTO " + TbalNames[i][1] + " SELECT " +  TbalNames[i][0] + ".* FROM "+  TbalNames[i][0] + "";
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // SQLの文字列リテラル用に単一引用符をエスケープする
        private static string EscapeSqlText(string text)
        {
            // Doubling each single quote keeps an affix from ending the SQL literal early; for
            // example, a'b becomes a''b. Null comes back as null, and string concatenation then
            // treats it as empty, giving the literal ''.
            return text == null ? null : text.Replace("'", "''");
        }

        // 地域ごと自治体コードと同じのラインをワーク用テーブルにコピーする
        private bool CloneLine(OleDbCommand cmd, int LayerNo, int CityCode, string addtxt, bool txtflg,bool txtposflg)
        {
            // For one area, copies the layer's lines, their vertex rows, the TYPE 1 group elements
            // pointing at those lines and the groups they belong to, then the area's texts and
            // their TYPE 5 group elements. It can be called once per area without clearing
            // anything, because each insert adds only rows whose FLGDRAW equals that area's code.
            string strSQL, addtxt2;
            try
            {
                // ライン
                strSQL = "INSERT INTO DMY_LINE" + LayerNo + " SELECT LINE" + LayerNo + ".* FROM LINE" + LayerNo + " WHERE (((LINE" + LayerNo + ".FLGDRAW)=" + CityCode + "))";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // A vertex row carries its line's LINKCODE in CODE, so the rows are selected by
                // joining on that column and filtering by the parent line's FLGDRAW.
                strSQL = "INSERT INTO DMY_LINE" + LayerNo + "PT SELECT LINE" + LayerNo + "_PT.* FROM LINE" + LayerNo + " INNER JOIN LINE" + LayerNo + "_PT ON [LINE" + LayerNo + "].[LINKCODE]=[LINE" + LayerNo + "_PT].[CODE] WHERE ((([LINE" + LayerNo + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "INSERT INTO DMY_GROUP" + LayerNo + "EL SELECT GROUP" + LayerNo + "_EL.* FROM LINE" + LayerNo + " INNER JOIN GROUP" + LayerNo + "_EL ON LINE" + LayerNo + ".LINKCODE = GROUP" + LayerNo + "_EL.CODE" +
                " WHERE (((GROUP" + LayerNo + "_EL.TYPE)=1) AND ((LINE" + LayerNo + ".FLGDRAW)=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // DISTINCT is there because a group holding several of the area's lines would
                // otherwise be inserted once per line. Groups are found here through line
                // elements.
                strSQL = "INSERT INTO DMY_GROUP" + LayerNo + " SELECT DISTINCT GROUP" + LayerNo + ".* FROM (LINE" + LayerNo + " INNER JOIN GROUP" + LayerNo + "_EL ON [LINE" + LayerNo + "].[LINKCODE]=[GROUP" + LayerNo + "_EL].[CODE]) INNER JOIN GROUP" + LayerNo + " ON [GROUP" + LayerNo + "_EL].[LINKCODE]=[GROUP" + LayerNo + "].[LINKCODE] WHERE ((([GROUP" + LayerNo + "_EL].[TYPE])=1) And (([LINE" + LayerNo + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // 文字
                strSQL = "INSERT INTO DMY_TEXT" + LayerNo + " SELECT TEXT" + LayerNo + ".* FROM TEXT" + LayerNo + " WHERE (((TEXT" + LayerNo + ".FLGDRAW)=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // Group elements of TYPE 5 link the area's texts to their groups. They are copied
                // so that AddLinkCodeLine can later shift their CODE by the text offset.
                strSQL = "INSERT INTO DMY_GROUP" + LayerNo + "EL SELECT GROUP" + LayerNo + "_EL.* FROM TEXT" + LayerNo + " INNER JOIN GROUP" + LayerNo + "_EL ON [TEXT" + LayerNo + "].[LINKCODE]=[GROUP" + LayerNo + "_EL].[CODE]" +
                " WHERE ((([GROUP" + LayerNo + "_EL].[TYPE])=5) And (([TEXT" + LayerNo + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                if (txtflg == true)
                {
                    // Example with m_addCode X: false builds 'X'+ [STRTEXT], turning abc into
                    // Xabc, and true builds [STRTEXT] + 'X', giving abcX. Only rows whose FLGDRAW
                    // still equals this area's code change, so texts copied for earlier areas keep
                    // their own affix.
                    if (txtposflg == false)
                        addtxt2 = "'" + EscapeSqlText(addtxt) + "'+ [STRTEXT]";
                    else
                        addtxt2 = "[STRTEXT] + '" + EscapeSqlText(addtxt) + "'";

                    strSQL = "UPDATE DMY_TEXT" + LayerNo + " SET DMY_TEXT" + LayerNo + ".STRTEXT = " + addtxt2 + " WHERE DMY_TEXT" + LayerNo + ".FLGDRAW = " + CityCode;
                    cmd.CommandText = strSQL;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // IDを連結先のIDに書き換える
        private bool AddLinkCodeLine(int LayerNo, OleDbCommand cmd)
        {
            string strSqlStr;
            int add_linekcode, add_txtlinkcode, add_grouplinkcode;
            try
            {
                add_linekcode = GetMaxLinkCode(cmd, "LINE" + LayerNo);
                add_txtlinkcode = GetMaxLinkCode(cmd, "TEXT" + LayerNo);
                add_grouplinkcode = GetMaxLinkCode(cmd, "GROUP" + LayerNo);

                // ライン
                strSqlStr = "UPDATE DMY_LINE" + LayerNo + " SET DMY_LINE" + LayerNo + ".LINKCODE = [LINKCODE]+" + add_linekcode + ",FLGDRAW = " + m_NewCityCode;
                // This also stamps the target code into FLGDRAW, so from here on no work row can
                // be found by its old area code.
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                // Vertex CODE gets the same line offset as LINKCODE, so each vertex still points
                // at its line.
                strSqlStr = "UPDATE DMY_LINE" + LayerNo + "PT SET DMY_LINE" + LayerNo + "PT.CODE = [CODE]+" + add_linekcode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // 文字
                strSqlStr = "UPDATE DMY_TEXT" + LayerNo + " SET DMY_TEXT" + LayerNo + ".LINKCODE = [LINKCODE]+" + add_txtlinkcode + ",FLGDRAW = " + m_NewCityCode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // グループ
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + " SET DMY_GROUP" + LayerNo + ".LINKCODE = [LINKCODE]+" + add_grouplinkcode;
                // The group offset comes from GROUP14 and is applied both to the groups and, next,
                // to the group LINKCODE of the elements, so a group and its elements stay joined.
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + "EL SET DMY_GROUP" + LayerNo + "EL.LINKCODE = [LINKCODE]+" + add_grouplinkcode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // CODE names the element, so its offset depends on TYPE: 1 takes the line offset
                // and 5 the text offset, matching how those tables were shifted above.
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + "EL SET DMY_GROUP" + LayerNo + "EL.CODE = [CODE]+" + add_linekcode + " WHERE DMY_GROUP" + LayerNo + "EL.TYPE = 1";
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + "EL SET DMY_GROUP" + LayerNo + "EL.CODE = [CODE]+" + add_txtlinkcode + " WHERE DMY_GROUP" + LayerNo + "EL.TYPE = 5";
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // 地域ごと自治体コードと同じの相続ラインをワーク用テーブルにコピーする
        private bool CloneSzkLine(OleDbCommand cmd, int LayerNo, int CityCode, bool txtflg)
        {
            // Same copy pattern as CloneLine, plus the area's bitmaps and their TYPE 7 group
            // elements. Labels here can only get the numeric code prefix, never an m_addCode
            // affix.
            string strSQL;
            try
            {
                // ライン
                strSQL = "INSERT INTO DMY_LINE" + LayerNo + " SELECT LINE" + LayerNo + ".* FROM LINE" + LayerNo + " WHERE (((LINE" + LayerNo + ".FLGDRAW)=" + CityCode + "))";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // Vertex rows are matched to their lines through CODE = LINKCODE and filtered by
                // the line's FLGDRAW.
                strSQL = "INSERT INTO DMY_LINE" + LayerNo + "PT SELECT LINE" + LayerNo + "_PT.* FROM LINE" + LayerNo + " INNER JOIN LINE" + LayerNo + "_PT ON [LINE" + LayerNo + "].[LINKCODE]=[LINE" + LayerNo + "_PT].[CODE] WHERE ((([LINE" + LayerNo + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "INSERT INTO DMY_GROUP" + LayerNo + "EL SELECT GROUP" + LayerNo + "_EL.* FROM LINE" + LayerNo + " INNER JOIN GROUP" + LayerNo + "_EL ON LINE" + LayerNo + ".LINKCODE = GROUP" + LayerNo + "_EL.CODE" +
                " WHERE (((GROUP" + LayerNo + "_EL.TYPE)=1) AND ((LINE" + LayerNo + ".FLGDRAW)=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // DISTINCT stops a group with several of the area's lines from being inserted once
                // per line.
                strSQL = "INSERT INTO DMY_GROUP" + LayerNo + " SELECT DISTINCT GROUP" + LayerNo + ".* FROM (LINE" + LayerNo + " INNER JOIN GROUP" + LayerNo + "_EL ON [LINE" + LayerNo + "].[LINKCODE]=[GROUP" + LayerNo + "_EL].[CODE]) INNER JOIN GROUP" + LayerNo + " ON [GROUP" + LayerNo + "_EL].[LINKCODE]=[GROUP" + LayerNo + "].[LINKCODE] WHERE ((([GROUP" + LayerNo + "_EL].[TYPE])=1) And (([LINE" + LayerNo + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // 文字
                strSQL = "INSERT INTO DMY_TEXT" + LayerNo + " SELECT TEXT" + LayerNo + ".* FROM TEXT" + LayerNo + " WHERE (((TEXT" + LayerNo + ".FLGDRAW)=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "INSERT INTO DMY_GROUP" + LayerNo + "EL SELECT GROUP" + LayerNo + "_EL.* FROM TEXT" + LayerNo + " INNER JOIN GROUP" + LayerNo + "_EL ON [TEXT" + LayerNo + "].[LINKCODE]=[GROUP" + LayerNo + "_EL].[CODE]" +
                " WHERE ((([GROUP" + LayerNo + "_EL].[TYPE])=5) And (([TEXT" + LayerNo + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // ビットマップ
                strSQL = "INSERT INTO DMY_BITMAP" + LayerNo + " SELECT BITMAP" + LayerNo + ".* FROM BITMAP" + LayerNo + " WHERE (((BITMAP" + LayerNo + ".FLGDRAW)=" + CityCode + "));";
                // Bitmaps take FLGDRAW from their own table, so those of this area are selected
                // the same way as lines and texts.
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "INSERT INTO DMY_GROUP" + LayerNo + "EL SELECT GROUP" + LayerNo + "_EL.* FROM BITMAP" + LayerNo + " INNER JOIN GROUP" + LayerNo + "_EL ON [BITMAP" + LayerNo + "].[LINKCODE]=[GROUP" + LayerNo + "_EL].[CODE]" +
                " WHERE ((([GROUP" + LayerNo + "_EL].[TYPE])=7) And (([BITMAP" + LayerNo + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // 文字列の先頭に自治体コードを付け加える
                if (txtflg == true)
                {
                    // ToString("00000") pads to at least five digits: code 1234 gives the prefix
                    // 01234, while 123456 stays 123456. The WHERE clause limits the change to this
                    // area's rows, because FLGDRAW has not yet been renumbered.
                    strSQL = "UPDATE DMY_TEXT" + LayerNo + " SET DMY_TEXT" + LayerNo + ".STRTEXT = '"+CityCode.ToString("00000")+"'+ [STRTEXT] WHERE DMY_TEXT" + LayerNo + ".FLGDRAW = " + CityCode;
                    cmd.CommandText = strSQL;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // 相続関係線IDを連結先のIDに書き換える
        private bool AddLinkCodeSzkLine(int LayerNo, OleDbCommand cmd)
        {
            string strSqlStr;
            int add_linekcode, add_txtlinkcode,add_grouplinkcode,add_bitmaplinkcode;
            try
            {
                // Four offsets, each rounded up from its own live table of layer 30, so lines,
                // texts, groups and bitmaps move independently.
                add_linekcode = GetMaxLinkCode(cmd, "LINE" + LayerNo);
                add_txtlinkcode = GetMaxLinkCode(cmd, "TEXT" + LayerNo);
                add_grouplinkcode = GetMaxLinkCode(cmd, "GROUP" + LayerNo);
                add_bitmaplinkcode = GetMaxLinkCode(cmd, "BITMAP" + LayerNo);

                // ライン
                strSqlStr = "UPDATE DMY_LINE" + LayerNo + " SET DMY_LINE" + LayerNo + ".LINKCODE = [LINKCODE]+" + add_linekcode + ",FLGDRAW = " + m_NewCityCode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                // Vertex CODE is shifted by the line offset so each vertex still refers to its
                // line.
                strSqlStr = "UPDATE DMY_LINE" + LayerNo + "PT SET DMY_LINE" + LayerNo + "PT.CODE = [CODE]+" + add_linekcode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // 文字
                strSqlStr = "UPDATE DMY_TEXT" + LayerNo + " SET DMY_TEXT" + LayerNo + ".LINKCODE = [LINKCODE]+" + add_txtlinkcode + ",FLGDRAW = " + m_NewCityCode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // ビットマップ
                strSqlStr = "UPDATE DMY_BITMAP" + LayerNo + " SET DMY_BITMAP" + LayerNo + ".LINKCODE = [LINKCODE]+" + add_bitmaplinkcode + ",FLGDRAW = " + m_NewCityCode;
                // Bitmaps take their own offset and the target code, the same way as lines and
                // texts.
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // グループ
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + " SET DMY_GROUP" + LayerNo + ".LINKCODE = [LINKCODE]+" + add_grouplinkcode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                // Element LINKCODE refers to the group, so it takes the group offset just applied
                // to the groups.
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + "EL SET DMY_GROUP" + LayerNo + "EL.LINKCODE = [LINKCODE]+" + add_grouplinkcode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + "EL SET DMY_GROUP" + LayerNo + "EL.CODE = [CODE]+" + add_linekcode + " WHERE DMY_GROUP" + LayerNo + "EL.TYPE = 1";
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + "EL SET DMY_GROUP" + LayerNo + "EL.CODE = [CODE]+" + add_txtlinkcode + " WHERE DMY_GROUP" + LayerNo + "EL.TYPE = 5";
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                // TYPE 7 elements point at bitmaps, so they take the bitmap offset; TYPE 1 and 5
                // took the line and text offsets above.
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + "EL SET DMY_GROUP" + LayerNo + "EL.CODE = [CODE]+" + add_bitmaplinkcode + " WHERE DMY_GROUP" + LayerNo + "EL.TYPE = 7";
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // 地域ごと自治体コードと同じのシンボルをワーク用テーブルにコピーする
        private bool CloneSynbol(OleDbCommand cmd, int LayerNo, int CityCode,string addtxt,bool txtflg,bool txtposflg)
        {
            // For one area, copies the layer's symbols with their TYPE 8 group elements and
            // groups, then texts with their TYPE 5 elements, and optionally affixes addtxt.
            // Symbols have no vertex table, so there is no _PT step.
            string strSQL, addtxt2;
            try
            {
                // シンボル
                strSQL = "INSERT INTO DMY_SYMBOL" + LayerNo + " SELECT SYMBOL" + LayerNo + ".* FROM SYMBOL" + LayerNo + " WHERE (((SYMBOL" + LayerNo + ".FLGDRAW)=" + CityCode + "))";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "INSERT INTO DMY_GROUP" + LayerNo + "EL SELECT GROUP" + LayerNo + "_EL.* FROM SYMBOL" + LayerNo + " INNER JOIN GROUP" + LayerNo + "_EL ON SYMBOL" + LayerNo + ".LINKCODE = GROUP" + LayerNo + "_EL.CODE" +
                " WHERE (((GROUP" + LayerNo + "_EL.TYPE)=8) AND ((SYMBOL" + LayerNo + ".FLGDRAW)=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // DISTINCT keeps a group with several of the area's symbols from being inserted
                // more than once.
                strSQL = "INSERT INTO DMY_GROUP" + LayerNo + " SELECT DISTINCT GROUP" + LayerNo + ".* FROM (SYMBOL" + LayerNo + " INNER JOIN GROUP" + LayerNo + "_EL ON [SYMBOL" + LayerNo + "].[LINKCODE]=[GROUP" + LayerNo + "_EL].[CODE]) INNER JOIN GROUP" + LayerNo + " ON [GROUP" + LayerNo + "_EL].[LINKCODE]=[GROUP" + LayerNo + "].[LINKCODE] WHERE ((([GROUP" + LayerNo + "_EL].[TYPE])=8) And (([SYMBOL" + LayerNo + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // 文字
                strSQL = "INSERT INTO DMY_TEXT" + LayerNo + " SELECT TEXT" + LayerNo + ".* FROM TEXT" + LayerNo + " WHERE (((TEXT" + LayerNo + ".FLGDRAW)=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "INSERT INTO DMY_GROUP" + LayerNo + "EL SELECT GROUP" + LayerNo + "_EL.* FROM TEXT" + LayerNo + " INNER JOIN GROUP" + LayerNo + "_EL ON [TEXT" + LayerNo + "].[LINKCODE]=[GROUP" + LayerNo + "_EL].[CODE]" +
                " WHERE ((([GROUP" + LayerNo + "_EL].[TYPE])=5) And (([TEXT" + LayerNo + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                if (txtflg == true)
                {
                    // Same prefix or suffix choice as in CloneLine. The spacing around + inside
                    // the SQL does not change the result.
                    if (txtposflg == false)
                        addtxt2 = "'" + EscapeSqlText(addtxt) + "' + [STRTEXT]";
                    else
                        addtxt2 = "[STRTEXT] + '" + EscapeSqlText(addtxt) + "'";

                    // Only rows still carrying this area's code in FLGDRAW are updated, so earlier
                    // areas' texts in the same work table keep their own affix.
                    strSQL = "UPDATE DMY_TEXT" + LayerNo + " SET DMY_TEXT" + LayerNo + ".STRTEXT = " + addtxt2 + " WHERE DMY_TEXT" + LayerNo + ".FLGDRAW = " + CityCode;
                    cmd.CommandText = strSQL;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // シンボルIDを連結先のIDに書き換える
        private bool AddLinkCodeSymbol(int LayerNo, OleDbCommand cmd)
        {
            string strSqlStr;
            int add_symlinekcode, add_txtlinkcode, add_grouplinkcode;
            try
            {
                // Offsets come from the live SYMBOL, TEXT and GROUP tables of the given layer,
                // each rounded up to a multiple of 1000.
                add_symlinekcode = GetMaxLinkCode(cmd, "SYMBOL" + LayerNo);
                add_txtlinkcode = GetMaxLinkCode(cmd, "TEXT" + LayerNo);
                add_grouplinkcode = GetMaxLinkCode(cmd, "GROUP" + LayerNo);

                // シンボル
                strSqlStr = "UPDATE DMY_SYMBOL" + LayerNo + " SET DMY_SYMBOL" + LayerNo + ".LINKCODE = [LINKCODE]+" + add_symlinekcode + ",FLGDRAW = " + m_NewCityCode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // 文字
                strSqlStr = "UPDATE DMY_TEXT" + LayerNo + " SET DMY_TEXT" + LayerNo + ".LINKCODE = [LINKCODE]+" + add_txtlinkcode + ",FLGDRAW = " + m_NewCityCode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // グループ
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + " SET DMY_GROUP" + LayerNo + ".LINKCODE = [LINKCODE]+" + add_grouplinkcode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + "EL SET DMY_GROUP" + LayerNo + "EL.LINKCODE = [LINKCODE]+" + add_grouplinkcode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // TYPE 8 elements point at symbols and TYPE 5 at texts; each is moved by the
                // offset its target table received above.
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + "EL SET DMY_GROUP" + LayerNo + "EL.CODE = [CODE]+" + add_symlinekcode + " WHERE DMY_GROUP" + LayerNo + "EL.TYPE = 8";
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                strSqlStr = "UPDATE DMY_GROUP" + LayerNo + "EL SET DMY_GROUP" + LayerNo + "EL.CODE = [CODE]+" + add_txtlinkcode + " WHERE DMY_GROUP" + LayerNo + "EL.TYPE = 5";
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // 地域ごと自治体コードと同じのポリラインをワーク用テーブルにコピーする
        private bool CloneRij(OleDbCommand cmd,int CityCode,string addtxt, bool txtflg, bool txtposflg)
        {
            // Layer-16 version of the copy pattern: polygons with their vertex rows, TYPE 2 group
            // elements and groups, then texts with TYPE 5 elements, and an optional affix.
            string strSQL, addtxt2;
            try
            {
                // ポリゴン
                strSQL = "INSERT INTO " + RIJ_POLY16 + " SELECT POLY16.* FROM POLY16 WHERE (((POLY16.FLGDRAW)=" + CityCode + "))";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // Vertex rows are joined to their polygons through CODE = LINKCODE and filtered by
                // the polygon's FLGDRAW.
                strSQL = "INSERT INTO " + RIJ_POLY16PT + " SELECT POLY16" + "_PT.* FROM POLY16" + " INNER JOIN POLY16" + "_PT ON [POLY16" + "].[LINKCODE]=[POLY16" + "_PT].[CODE] WHERE ((([POLY16" + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "INSERT INTO " + RIJ_GROUP16EL + " SELECT GROUP16" + "_EL.* FROM POLY16" + " INNER JOIN GROUP16" + "_EL ON POLY16" + ".LINKCODE = GROUP16" + "_EL.CODE" +
                " WHERE (((GROUP16" + "_EL.TYPE)=2) AND ((POLY16" + ".FLGDRAW)=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // DISTINCT keeps a group with several of the area's polygons from being inserted
                // more than once.
                strSQL = "INSERT INTO " + RIJ_GROUP16 + " SELECT DISTINCT GROUP16" + ".* FROM (POLY16" + " INNER JOIN GROUP16" + "_EL ON [POLY16" + "].[LINKCODE]=[GROUP16" + "_EL].[CODE]) INNER JOIN GROUP16" + " ON [GROUP16" + "_EL].[LINKCODE]=[GROUP16" + "].[LINKCODE] WHERE ((([GROUP16" + "_EL].[TYPE])=2) And (([POLY16" + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // 文字
                strSQL = "INSERT INTO " + RIJ_TEXT16 + " SELECT TEXT16" + ".* FROM TEXT16" + " WHERE (((TEXT16" + ".FLGDRAW)=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "INSERT INTO " + RIJ_GROUP16EL + " SELECT GROUP16" + "_EL.* FROM TEXT16" + " INNER JOIN GROUP16" + "_EL ON [TEXT16" + "].[LINKCODE]=[GROUP16" + "_EL].[CODE]" +
                " WHERE ((([GROUP16" + "_EL].[TYPE])=5) And (([TEXT16" + "].[FLGDRAW])=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                if (txtflg == true)
                {
                    // Same prefix or suffix choice as the other copiers, limited to rows whose
                    // FLGDRAW is still this area's code.
                    if (txtposflg == false)
                        addtxt2 = "'" + EscapeSqlText(addtxt) + "' + [STRTEXT]";
                    else
                        addtxt2 = "[STRTEXT] + '" + EscapeSqlText(addtxt) + "'";

                    strSQL = "UPDATE " + RIJ_TEXT16 + " SET " + RIJ_TEXT16 + ".STRTEXT = " + addtxt2 + " WHERE " + RIJ_TEXT16 + ".FLGDRAW = " + CityCode;
                    cmd.CommandText = strSQL;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // ポリゴンIDを連結先のIDに書き換える
        private bool AddLinkCodeRij(OleDbCommand cmd)
        {
            string strSqlStr;
            int add_polylinekcode, add_txtlinkcode, add_grouplinkcode;
            try
            {
                // The three layer-16 offsets are each taken from live tables that still contain
                // the source areas' rows.
                add_polylinekcode = GetMaxLinkCode(cmd, "POLY16");
                add_txtlinkcode = GetMaxLinkCode(cmd, "TEXT16");
                add_grouplinkcode = GetMaxLinkCode(cmd, "GROUP16");

                // ポリゴン
                strSqlStr = "UPDATE " + RIJ_POLY16 + " SET " + RIJ_POLY16 + ".LINKCODE = [LINKCODE]+" + add_polylinekcode + ",FLGDRAW = " + m_NewCityCode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                // Vertex CODE takes the polygon offset so vertices stay attached to their
                // polygons.
                strSqlStr = "UPDATE " + RIJ_POLY16PT + " SET " + RIJ_POLY16PT + ".CODE = [CODE]+" + add_polylinekcode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // 文字
                strSqlStr = "UPDATE " + RIJ_TEXT16 + " SET " + RIJ_TEXT16 + ".LINKCODE = [LINKCODE]+" + add_txtlinkcode + ",FLGDRAW = " + m_NewCityCode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // グループ
                strSqlStr = "UPDATE " + RIJ_GROUP16 + " SET " + RIJ_GROUP16 + ".LINKCODE = [LINKCODE]+" + add_grouplinkcode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                strSqlStr = "UPDATE " + RIJ_GROUP16EL + " SET " + RIJ_GROUP16EL + ".LINKCODE = [LINKCODE]+" + add_grouplinkcode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();

                // TYPE 2 elements point at polygons and take the polygon offset; TYPE 5 elements
                // take the text offset.
                strSqlStr = "UPDATE " + RIJ_GROUP16EL+" SET "+ RIJ_GROUP16EL+".CODE = [CODE]+" + add_polylinekcode + " WHERE "+ RIJ_GROUP16EL+".TYPE = 2";
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
                strSqlStr = "UPDATE " + RIJ_GROUP16EL + " SET " + RIJ_GROUP16EL + ".CODE = [CODE]+" + add_txtlinkcode + " WHERE " + RIJ_GROUP16EL + ".TYPE = 5";
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // 地域ごと自治体コードと同じの文字をワーク用テーブルにコピーする
        private bool CloneBairitu(OleDbCommand cmd, int LayerNo, int CityCode)
        {
            // Copies only the area's text rows of the given layer. No group tables are involved,
            // and there is no label affix.
            string strSQL;
            try
            {
                // 文字
                strSQL = "INSERT INTO DMY_TEXT" + LayerNo + " SELECT TEXT" + LayerNo + ".* FROM TEXT" + LayerNo + " WHERE (((TEXT" + LayerNo + ".FLGDRAW)=" + CityCode + "));";
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // IDを連結先のIDに書き換える
        private bool AddLinkCodeBairitu(int LayerNo, OleDbCommand cmd)
        {
            string strSqlStr;
            int add_txtlinkcode;
            try
            {
                // A single offset from the live TEXT table of the layer, rounded up to a multiple
                // of 1000, together with the target code, is all this layer needs.
                add_txtlinkcode = GetMaxLinkCode(cmd, "TEXT" + LayerNo);
                // 文字
                strSqlStr = "UPDATE DMY_TEXT" + LayerNo + " SET DMY_TEXT" + LayerNo + ".LINKCODE = [LINKCODE]+" + add_txtlinkcode + ",FLGDRAW = " + m_NewCityCode;
                cmd.CommandText = strSqlStr;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // -------- 属性削除関係

        private bool DeleteGropPoly(OleDbCommand cmd, int LeyerNo, int CityCode)
        {
            string strSQL;
            try
            {
                // Group elements are marked first: the polygons' area code is copied into the
                // FLGDRAW of their TYPE 2 elements through a join. This has to happen while the
                // polygons still exist, because the join needs them.
                strSQL = "UPDATE POLY{0} INNER JOIN GROUP{1}_EL ON POLY{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((POLY{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode, LeyerNo, 2);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // Then each group owning a marked element gets the same code in its FLGDRAW.
                // Groups are marked from the element marks present at this point, which at this
                // stage are those set through polygons.
                strSQL = "UPDATE GROUP{0}_EL INNER JOIN GROUP{1} ON GROUP{2}_EL.LINKCODE = GROUP{3}.LINKCODE SET GROUP{4}.FLGDRAW = {5} WHERE (((GROUP{6}_EL.FLGDRAW)={7}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // Vertex rows are deleted before their polygons, because they are found through a
                // join on the parent's FLGDRAW, which matches nothing once the polygons are gone.
                strSQL = "DELETE POLY{0}_PT.*, POLY{1}.FLGDRAW FROM POLY{2}_PT INNER JOIN POLY{3} ON POLY{4}_PT.CODE = POLY{5}.LINKCODE WHERE (((POLY{6}.FLGDRAW)={7}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // The single column after DELETE does not narrow the delete to that field; whole
                // rows whose FLGDRAW equals the code are removed.
                strSQL = "DELETE POLY{0}.FLGDRAW FROM POLY{1} WHERE (((POLY{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // 文字
                strSQL = "UPDATE TEXT{0} INNER JOIN GROUP{1}_EL ON TEXT{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((TEXT{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = 5));";
                // Text elements are marked through their texts before those texts are deleted.
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode, LeyerNo);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // Elements and groups are removed last, selected by the marks set above. Any
                // elements or groups that already held this code in FLGDRAW are removed along with
                // them.
                strSQL = "DELETE GROUP{0}_EL.FLGDRAW FROM GROUP{1}_EL WHERE (((GROUP{2}_EL.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE GROUP{0}.FLGDRAW FROM GROUP{1} WHERE (((GROUP{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Symbol version of the delete: marks TYPE 8 elements and their groups, deletes symbols,
        /// marks TYPE 5 elements and deletes texts, then deletes the marked elements and groups.
        /// There are no vertex rows.
        /// </summary>
        private bool DeleteGropSybol(OleDbCommand cmd, int LeyerNo, int CityCode)
        {
            string strSQL;
            try
            {
                strSQL = "UPDATE SYMBOL{0} INNER JOIN GROUP{1}_EL ON SYMBOL{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((SYMBOL{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode, LeyerNo, 8);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // Groups are marked from the elements marked so far, which at this point are the
                // symbol elements.
                strSQL = "UPDATE GROUP{0}_EL INNER JOIN GROUP{1} ON GROUP{2}_EL.LINKCODE = GROUP{3}.LINKCODE SET GROUP{4}.FLGDRAW = {5} WHERE (((GROUP{6}_EL.FLGDRAW)={7}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE SYMBOL{0}.FLGDRAW FROM SYMBOL{1} WHERE (((SYMBOL{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // 文字
                strSQL = "UPDATE TEXT{0} INNER JOIN GROUP{1}_EL ON TEXT{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((TEXT{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = 5));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode, LeyerNo);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE GROUP{0}_EL.FLGDRAW FROM GROUP{1}_EL WHERE (((GROUP{2}_EL.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE GROUP{0}.FLGDRAW FROM GROUP{1} WHERE (((GROUP{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes an area's lines and their vertex rows without touching any group table. Vertex
        /// rows go first, because they are found through the lines' FLGDRAW.
        /// </summary>
        private bool DeleteLine(OleDbCommand cmd, int LeyerNo, int CityCode)
        {
            string strSQL;
            try
            {
                strSQL = "DELETE LINE{0}_PT.*, LINE{1}.FLGDRAW FROM LINE{2}_PT INNER JOIN LINE{3} ON LINE{4}_PT.CODE = LINE{5}.LINKCODE WHERE (((LINE{6}.FLGDRAW)={7}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE LINE{0}.FLGDRAW FROM LINE{1} WHERE (((LINE{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();
                
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes an area's text rows of the layer only; group elements that point at them are not
        /// changed.
        /// </summary>
        private bool DeleteText(OleDbCommand cmd, int LeyerNo, int CityCode)
        {
            string strSQL;
            try
            {
                // 文字
                strSQL = "DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes an area's polygons and their vertex rows, vertex rows first, with no group
        /// handling.
        /// </summary>
        private bool DeletePoly(OleDbCommand cmd, int LeyerNo, int CityCode)
        {
            string strSQL;
            try
            {
                strSQL = "DELETE POLY{0}_PT.*, POLY{1}.FLGDRAW FROM POLY{2}_PT INNER JOIN POLY{3} ON POLY{4}_PT.CODE = POLY{5}.LINKCODE WHERE (((POLY{6}.FLGDRAW)={7}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE POLY{0}.FLGDRAW FROM POLY{1} WHERE (((POLY{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Layer-30 delete: marks TYPE 1 elements and their groups, deletes vertex rows and lines,
        /// marks TYPE 5 elements and deletes texts, marks TYPE 7 elements and deletes bitmaps, then
        /// deletes all marked elements and groups.
        /// </summary>
        private bool DeleteGropSouzokuLine(OleDbCommand cmd, int LeyerNo, int CityCode)
        {
            string strSQL;
            try
            {
                // 線
                strSQL = "UPDATE LINE{0} INNER JOIN GROUP{1}_EL ON LINE{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((LINE{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode, LeyerNo, 1);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // Groups are marked here, after only the TYPE 1 marks exist; the text and bitmap
                // element marks are set later.
                strSQL = "UPDATE GROUP{0}_EL INNER JOIN GROUP{1} ON GROUP{2}_EL.LINKCODE = GROUP{3}.LINKCODE SET GROUP{4}.FLGDRAW = {5} WHERE (((GROUP{6}_EL.FLGDRAW)={7}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // Vertex rows are deleted before the lines because their join depends on the
                // lines' FLGDRAW.
                strSQL = "DELETE LINE{0}_PT.*, LINE{1}.FLGDRAW FROM LINE{2}_PT INNER JOIN LINE{3} ON LINE{4}_PT.CODE = LINE{5}.LINKCODE WHERE (((LINE{6}.FLGDRAW)={7}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE LINE{0}.FLGDRAW FROM LINE{1} WHERE (((LINE{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();
                
                // 文字
                strSQL = "UPDATE TEXT{0} INNER JOIN GROUP{1}_EL ON TEXT{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((TEXT{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = 5));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode, LeyerNo);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // ビットマップ
                strSQL = "UPDATE BITMAP{0} INNER JOIN GROUP{1}_EL ON BITMAP{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((BITMAP{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));";
                // Bitmap elements have to be marked before the bitmaps go, because the marking
                // join needs the bitmap rows.
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode, LeyerNo, 7);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE BITMAP{0}.FLGDRAW FROM BITMAP{1} WHERE (((BITMAP{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // グループ
                strSQL = "DELETE GROUP{0}_EL.FLGDRAW FROM GROUP{1}_EL WHERE (((GROUP{2}_EL.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE GROUP{0}.FLGDRAW FROM GROUP{1} WHERE (((GROUP{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same steps as DeleteGropSouzokuLine without the bitmap part: TYPE 1 and TYPE 5 elements
        /// are marked, groups are marked from the line marks, and then everything with the code is
        /// deleted.
        /// </summary>
        private bool DeleteGropKoteiLine(OleDbCommand cmd, int LeyerNo, int CityCode)
        {
            string strSQL;
            try
            {
                // 線
                strSQL = "UPDATE LINE{0} INNER JOIN GROUP{1}_EL ON LINE{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((LINE{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode, LeyerNo, 1);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "UPDATE GROUP{0}_EL INNER JOIN GROUP{1} ON GROUP{2}_EL.LINKCODE = GROUP{3}.LINKCODE SET GROUP{4}.FLGDRAW = {5} WHERE (((GROUP{6}_EL.FLGDRAW)={7}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // Vertex rows are deleted first, while the lines they join to still carry the area
                // code.
                strSQL = "DELETE LINE{0}_PT.*, LINE{1}.FLGDRAW FROM LINE{2}_PT INNER JOIN LINE{3} ON LINE{4}_PT.CODE = LINE{5}.LINKCODE WHERE (((LINE{6}.FLGDRAW)={7}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE LINE{0}.FLGDRAW FROM LINE{1} WHERE (((LINE{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();
                
                // 文字
                strSQL = "UPDATE TEXT{0} INNER JOIN GROUP{1}_EL ON TEXT{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((TEXT{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = 5));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, LeyerNo, LeyerNo, CityCode, LeyerNo, CityCode, LeyerNo);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                // グループ
                strSQL = "DELETE GROUP{0}_EL.FLGDRAW FROM GROUP{1}_EL WHERE (((GROUP{2}_EL.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();

                strSQL = "DELETE GROUP{0}.FLGDRAW FROM GROUP{1} WHERE (((GROUP{2}.FLGDRAW)={3}));";
                strSQL = String.Format(strSQL, LeyerNo, LeyerNo, LeyerNo, CityCode);
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        // 連結後文字回転
        public bool ReTextCale(int LayerNo, OleDbCommand cmd)
        {
            // Rewrites the box and the four corner points of every row in the layer's DMY_TEXT
            // table, not only the rows that got an affix, from the row's size, text and
            // orientation. It works on the work tables only, so it is useful only after a clone
            // has filled them.
            ArrayList paramList = new ArrayList();
            string strSQL;
            OleDbDataReader dr = null;
            try
            {
                // パラメータを取得
                strSQL = "SELECT LINKCODE,PTX2,PTY2,NSIZE,STRTEXT,NORIENTATION FROM DMY_TEXT" + LayerNo;

                cmd.CommandText = strSQL;
                dr = cmd.ExecuteReader();
                // All rows are read into memory first, so the reader is closed before the same
                // command runs the per-row updates.
                if (dr != null)
                {
                    while (dr.Read())
                    {
                        paramList.Add(new CReTextItem(dr));
                    }
                }
                dr.Close();
            }
            catch
            {
                // 監理データがDMY_TEXTにない場合
                if (dr != null)
                    dr.Close();
                return false;
            }
            // With no rows the method returns before creating any drawing objects; this also means
            // the font disposed at the end has been created.
            if (paramList.Count == 0)
                return true;

            Font m_Font = null;
            StringFormat f = new StringFormat();
            SizeF stringSize;
            CVertices vertices;
            double dhaba = 1.0, dhabg = 1.0, angle;
            CIRect replatrect;
            int trans;
            // A Graphics object for a zero window handle is used only to measure strings, and it
            // is disposed at the end.
            Graphics m_MapGraph = Graphics.FromHwnd(IntPtr.Zero);

            // 文字列サイズ
            foreach (CReTextItem reStrCate in paramList)
            {
                // Each label is measured with a font of its own NSIZE.
                if (m_Font != null)
                    m_Font.Dispose();
                // GraphicsUnit.Pixel makes NSIZE the font size in pixels. Each label is measured
                // with a font of its own size.
                m_Font = new System.Drawing.Font("ＭＳ ゴシック", (float)reStrCate.NSIZE, FontStyle.Regular, GraphicsUnit.Pixel);

                // 文字列高さ、幅計算（ピクセル）
                stringSize = m_MapGraph.MeasureString(reStrCate.Strtext, m_Font, new Point(0, 0), f);

                // 画面と印刷の補正値で割り戻して、３科学単位とする
                CMapCalc.GetHosei(new CIVertex(reStrCate.ptx, reStrCate.pty), ref dhaba, ref dhabg);
                // The box starts at the text's stored point, and its size is the measured pixel
                // size divided by the correction factors that GetHosei returns for that point. For
                // example, a width of 120 pixels with dhaba 2.0 adds 60 to Left. The factors are
                // passed by ref and reset on every call.
                replatrect = new CIRect();
                replatrect.Left = reStrCate.ptx;
                replatrect.Top = reStrCate.pty;
                replatrect.Right = reStrCate.ptx + (int)(stringSize.Width / dhaba);
                replatrect.Bottom = reStrCate.pty + (int)(stringSize.Height / dhabg);
                

                // 回転した後の頂点座標を取得
                angle = (double)(reStrCate.Norientation / 10d);
                // NORIENTATION is stored in tenths of a degree: 450 gives angle 45.0. The 7 is
                // passed through unchanged to AnglePoly.
                vertices = CTool.AnglePoly(replatrect, 7, angle, dhaba, dhabg);

                // 文字列回転後矩形
                replatrect = CTool.GetPointRect(vertices);

                // 矩形の上下を入れ替える
                trans = replatrect.Top;
                // After the swap, RCTOP receives what GetPointRect gave as Bottom and RCBOTTOM its
                // Top.
                replatrect.Top = replatrect.Bottom;
                replatrect.Bottom = trans;

                // 文字回転後テキスト更新
                strSQL = "UPDATE DMY_TEXT" + LayerNo + " SET RCLEFT = " + replatrect.Left + ", RCTOP = " + replatrect.Top + ", RCRIGHT = " + replatrect.Right +
                        ", RCBOTTOM = " + replatrect.Bottom + ", PTX0 = " + vertices[3].X + ", PTY0 = " + vertices[3].Y + ", PTX1 = " + vertices[2].X +
                        ", PTY1 = " + vertices[2].Y + ", PTX2 = " + vertices[1].X + ", PTY2 = " + vertices[1].Y + ", PTX3 = " + vertices[4].X +
                        ", PTY3 = " + vertices[4].Y + " WHERE LINKCODE = " + reStrCate.LinkCode + ";";
                // The update matches on LINKCODE, and renumbering gave every copied text a
                // distinct code, so each update changes one label. Vertices 3, 2, 1 and 4 are
                // written to corner points 0, 1, 2 and 3, in that order.
                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();
            }
            // Only the last font is still open here; each earlier one was disposed at the start of
            // the next pass through the loop.
            m_Font.Dispose();

            m_MapGraph.Dispose();

            return true;
        }
    }
}
