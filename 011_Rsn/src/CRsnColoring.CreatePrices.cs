/*
 * Builds collections of map objects that carry route prices, for coloring and labeling, and places
 * price-band markers on the map. Some builders filter M_ROSEN by a five-digit city code and by
 * m_strRijNo, then hand the SQL to GetAMObjecsFromTable. Others run area searches on the map
 * control, collect the distinct city codes found on parent figures of type 101, append those codes
 * to m_ViewCityCodes and fetch each city's objects through GetByWhereIn. The two AndRead builders
 * read prices from one database and look up the same EL keys in a second. They store the
 * difference on each CRsnPrice, matching the two EL-ordered sequences through a running pointer.
 * EnColoringMeta sorts such prices and turns each band's symbol positions into meta locations,
 * while shared fields such as GroupTable, m_ConnectLayerNo and m_ViewCityCodes are written here
 * for use by other members.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;

using ActiveMap.Map.MapObject;


namespace  Rsn
{
    public  partial class  CRsnColoring:IDisposable,
        ActiveMap.Map.MapObject.IDrawToolTip
    {
        #region 路線価図描画
        /// <summary>
        /// 描画標準データを取得する
        /// </summary>
        /// <returns></returns> 
        public CAMObjects CreateRsnPricesNewPriceForRij(CVertices vts, params object[] custom)
        {
            string sql = null;

            // The group table for figure type 101 is kept in the shared GroupTable field and is
            // also passed to GetAMObjecsFromTable below.
            GroupTable = GetGroupCode((FigureType)101);

            int cc;
            using (var con = new OleDbConnection(CRsnCommon.GetConStr(m_RsnCommon.EditCityCode, true)))
            using (var cmd = con.CreateCommand())
            {
                con.Open();
                // Only rows with a non-null 新路線価 are selected; the CODE and 状況類似番号 filters and the
                // EL ordering are appended to this text after the using block.
                sql = "SELECT " +
                    "EL" +
                    " , " +
                    "路線価格" +
                    " , " +
                    "時点修正1価格" + "," +
                    "時点修正2価格" + "," +
                    "時点修正3価格" +
                    ",路線番号 " +
                    ",新路線価 " +
                        " FROM " + "M_ROSEN" +
                        " Where 新路線価 IS NOT NULL";
                con.Close();
            }
            // {0:D5} stays a format placeholder until string.Format below. m_strRijNo goes through
            // EscapeSqlText so an embedded quote is doubled, and a null value concatenates as an
            // empty string, giving 状況類似番号 = ''.
            sql = sql + " And  CODE = '{0:D5}'" +
                " AND 状況類似番号 = '" + EscapeSqlText(m_strRijNo) + "'"
                + " ORDER BY EL";
            cc = GetCityCode();
            // D5 zero-pads the integer city code to five digits, so 1234 becomes '01234'.
            sql = string.Format(sql, cc);

            // Rows become map objects of type 101, carrying the group table and the NewRsnLine
            // coloring kind.
            return GetAMObjecsFromTable(sql, GroupTable, (FigureType)101, EColoringObj.NewRsnLine);
        }

        /// <summary>
        /// Uses the same CODE and 状況類似番号 filter as the builder above but without the 新路線価
        /// condition. It adds the 状況類似番号 and 用途区分 columns and produces type 105 objects with no
        /// group table.
        /// </summary>
        public CAMObjects CreateRsnPricesForRijTextLocation(CVertices vts, params object[] custom)
        {
            string sql = null;

            sql = "SELECT " +
                "EL" +
                " , " +
                "路線価格" +
                " , " +
                "時点修正1価格" + "," +
                "時点修正2価格" + "," +
                "時点修正3価格" +
                ",路線番号 " +
                ",新路線価 " +
                ",状況類似番号" +
                 ",用途区分" +
                    " FROM " + "M_ROSEN" +
                    " WHERE " +
                    " CODE = '{0:D5}'" +
                    " AND " + "状況類似番号" + " = '" + EscapeSqlText(m_strRijNo) + "'"
                    + " ORDER BY EL";

            // The code comes from GetCityCode here, while the Szk builder below formats with
            // EditCityCode instead.
            int cc = GetCityCode();
            sql = string.Format(sql, cc);

            return GetAMObjecsFromTable(sql, null, (FigureType)105);
        }


        /// <summary>
        /// 描画標準データを取得する（相続税路線価図）
        /// </summary>
        /// <returns></returns> 
        public CAMObjects CreateRsnPricesSzk(CVertices vts, params object[] custom)
        {
            // JkoNo is bound through the positional ? marker; OLE DB matches parameters by order,
            // so the name given to AddWithValue does not decide the binding.
            string sql = "SELECT EL FROM M_RUIJI";
            sql += " Where JkoNo = ?";
            sql += " AND CODE = '{0:D5}'";
            sql = string.Format(sql, m_RsnCommon.EditCityCode);

            ArrayList el = new ArrayList();
            // The connection is chosen by the first entry of m_ViewCityCodes, so that list must
            // already hold a code, while the query itself filters by EditCityCode.
            using (var con = new OleDbConnection(CRsnCommon.GetConStr(m_ViewCityCodes[0], true)))
            using (var cmd = con.CreateCommand())
            {
                con.Open();                // データベースをオープン

                cmd.CommandText = sql;
                // A null m_strRijNo is sent as an empty string, which matches only rows whose
                // JkoNo is empty.
                cmd.Parameters.AddWithValue("@JkoNo", m_strRijNo ?? string.Empty);
                OleDbDataReader dr = null;
                try
                {
                    // 読込みのためのデータリーダーを取得
                    dr = cmd.ExecuteReader();

                    while (dr.Read())
                    {
                        // GetString(0) expects EL to be a text column; each EL is used below as a
                        // link code on the map.
                        el.Add(dr.GetString(0));
                    }

                }
                finally
                {
                    dr.Close();
                }

                con.Close();
            }
            if (el.Count > 1)
            {
                Console.WriteLine(el.Count);
            }   

            //検索を行う図形のリストを作成
            CVerticesList vtls = new CVerticesList();
            CAMObject AMObject = new CAMObject();
            // One CAMObject is reused for every lookup, with only its LinkCode changed. Index [1]
            // takes the first match, as these collections are read from 1 to Count elsewhere in
            // this file.
            foreach (string eli in el)
            {
                //検索してきた図形の情報を取得
                AMObject.LinkCode = eli;
                CUGroup AMUGroup =
                    m_RsnCommon. MapCtrl1.GetItem(AMObject)[1].ULayerObject as CUGroup;
                // Searching the group for UFigureType 2 picks the polygon whose vertices are
                // gathered into vtls.
                CUPoly poly =
                    AMUGroup.ULayerObjects.Search((UFigureType)2)[1].ULayerObject as CUPoly;

                if (poly != null)
                {
                    //図形の頂点をリストに登録
                    vtls.Add(poly.Vertices);
                }
            }

            //相続の路線価データのレイヤを指定する
            CMapLayerList layerlist = new CMapLayerList((short)-1);
            CMapLayerLists layers = new CMapLayerLists();
            layerlist.LayerList.Add(m_ConnectLayerNo);
            layers.Add(layerlist);

            CIVertex iVts = new CIVertex(0, 0);

            CAMObjects amobjs = new CAMObjects();

            CAMObjects areas = null;
            // custom[0] is treated as the set of area figures only when it is a CAMObjects;
            // otherwise areas stays null.
            if (custom.Length > 0 && custom[0] != null && custom[0] is CAMObjects)
            {
                areas = custom[0] as CAMObjects;
            }

            int cc = 0;

            CAMObjects rtAmObjs = new CAMObjects();
            ArrayList cityCodes = new ArrayList();

            // Only type 103 figures from the flattened areas drive the search, each using its own
            // polygon outline as the search region.
            foreach (CAMObject area in Flatten(areas).Search((FigureType)103))
            {
                CUPoly areaPoly = area.ULayerObject as CUPoly;
                // The client loop ends with a break after its first pass, and the client is not
                // passed to AreaSearchEx, so each area is searched exactly once.
                foreach (CMapClient client in m_RsnCommon.MapClients.Values)
                {
                    CAMObjects amobj =
                        m_RsnCommon.MapCtrl1.AreaSearchEx
                        (layers, (AreaSearchMode)2, 0,
                        false, true, iVts, areaPoly.Vertices);

                    foreach (CAMObject amObj in amobj)
                    {
                        bool found = false;
                        CUGroup group = amObj.ULayerObject as CUGroup;
                        if (group != null)
                        {
                            foreach (CAMObject parent in group.ULayerObjects)
                            {
                                //親図形は路線価図でしかない
                                if (parent.Type == (FigureType)101 && parent.SearchResult)
                                {
                                    found = true;

                                    //図形が路線価図のどの街区コードのものかを判断
                                    cc = parent.ULayerObject.Flag;

                                    // found is already true at this point, so the object stays in
                                    // amobjs even when its code fails the Szk check or repeats;
                                    // these breaks only guard the code list.
                                    if (!m_RsnCommon.Check_AttributeCityCode(cc, DataKind.Szk))
                                        break;

                                    if (cityCodes.Contains(cc))
                                        break;

                                    cityCodes.Add(cc);
                                    break;
                                }
                            }

                            if (found)
                                amobjs.Add(amObj);
                        }
                    }
                    break;
                }
            }

                // Each distinct code is appended to m_ViewCityCodes, and the Szk check is applied
                // again before its objects are pulled through GetByWhereIn.
                foreach (int cityCode in cityCodes)
                {
                    m_ViewCityCodes.Add(cityCode);

                    if (m_RsnCommon.Check_AttributeCityCode(cityCode, DataKind.Szk))
                    {
                        foreach (CAMObject amObj in GetByWhereIn(amobjs, cityCode, custom))
                            rtAmObjs.Add(amObj);
                    }
                }
                return rtAmObjs;
        }

        /// <summary>
        /// 描画標準データを取得する
        /// </summary>
        /// <returns></returns> 
        public CAMObjects CreateRsnPrices(CVertices vts, params object[] custom)
        {
            //接続するレイヤ番号
            CMapLayerList layerlist = new CMapLayerList((short)-1);
            CMapLayerLists layers = new CMapLayerLists();
            layerlist.LayerList.Add(this.m_ConnectLayerNo);
            layers.Add(layerlist);

            CIVertex iVts = new CIVertex(0, 0);

            CAMObjects amobjs = new CAMObjects();

            //全てのクライアントにて処理する
            foreach (CMapClient client in m_RsnCommon.MapClients.Values)
            {
                // In simulation mode every pass searches SimMapClientID instead of the client's
                // own ID, so that one client is searched once per entry in MapClients.
                int clientId = client.MapClientID;

                if (m_RsnCommon.SimMode)
                    clientId = m_RsnCommon.SimMapClientID;
                CMapIntList maplist = new CMapIntList();
                maplist.Add(clientId);

                //クライアント内の図形を検索
                CAMObjects amobj =
                               m_RsnCommon.MapCtrl1.AreaSearchEx
                               (maplist, layers, (AreaSearchMode)2, 0,
                                false, true, iVts, vts);

                //検索された図形をリストに加える
                foreach (CAMObject objbuf in amobj)
                {
                    amobjs.Add(objbuf);
                }
            }

            int cc = 0;
            ArrayList cityCodes = new ArrayList();

            //親図形は路線価図
            foreach (CAMObject amObj in amobjs)
            {
                if (amObj.ULayerObject is CUGroup)
                {
                    // Only the first child of each group is examined, because every path through
                    // this loop ends in break. Codes that fail the m_DataKind check or are already
                    // listed are skipped, and a group with no children adds nothing.
                    foreach (CAMObject parent in (amObj.ULayerObject as CUGroup).ULayerObjects)
                    {
                        //図形が路線価図のどの街区コードのものかを判断
                        cc = parent.ULayerObject.Flag;
                        if (!m_RsnCommon.Check_AttributeCityCode(cc, this.m_DataKind))
                            break;
                        if (cityCodes.Contains(cc))
                            break;
                        cityCodes.Add(cc);

                        break;

                    }
                }
            }

            // Merge is given the found objects and m_UFType; when it returns a rectangle, the
            // local vts is replaced by that rectangle's vertices.
            CIRect Rset = Merge(amobjs, this.m_UFType);
            if (Rset != null)
            {
                vts = Rset.ToVertices();
            }

            CAMObjects AMObjs = new CAMObjects();
            foreach (int eos in cityCodes)
            {
                // Both flags start true and are cleared only for the matching coloring kind, so
                // for any other m_ColoringObj every collected code is used. For example, RsnLine
                // with a code failing the Rsn check sets bRosen false, and that code is left out
                // of both m_ViewCityCodes and the result.
                bool bRosen = true, bHjn = true;
                if (this.m_ColoringObj == EColoringObj.HjnSymb && !m_RsnCommon.Check_AttributeCityCode(eos, DataKind.Hjn))
                {
                    bHjn = false;
                }
                if (this.m_ColoringObj == EColoringObj.RsnLine && !m_RsnCommon.Check_AttributeCityCode(eos, DataKind.Rsn))
                {
                    bRosen = false;
                }
                if (bHjn)
                {
                    if (bRosen)
                    {
                        m_ViewCityCodes.Add(eos);
                        foreach (CAMObject amObj in GetByWhereIn(amobjs, eos, custom))
                            AMObjs.Add(amObj);
                    }
                }
            }
            return AMObjs;

        }

        public CAMObjects CreateRsnPricesRsnAndRead(CVertices vts, params object[] custom)
        {
            // Sets the shared layer number to 14, which later area searches on this instance also
            // use; it matches the layer passed to GetChildObject below.
            m_ConnectLayerNo = 14;

            m_RsnCommon.SetMainText("図形データを取得中・・・");

            GroupTable = GetGroupCode((FigureType)101);

            // custom must hold at least two entries: custom[0] locates the price database and
            // custom[1] the comparison database, and both go through GetCatFileMdbConStr.
            string path = custom[0].ToString();
            string JoinCsv = custom[1].ToString();

            OleDbConnection con = new OleDbConnection(CRsnCommon.GetCatFileMdbConStr(path));
            OleDbConnection con2 = new OleDbConnection(CRsnCommon.GetCatFileMdbConStr(JoinCsv));

            con.Open();
            con2.Open();
            CAMObjects amobjs = new CAMObjects();
            using (con)
            using (con2)
            using (OleDbCommand cmd = con.CreateCommand())
            using (OleDbCommand cmd2 = con2.CreateCommand())
            {
                // The row count drives both the read loop and the progress text.
                cmd.CommandText = "Select Count(*) FROM " + "M_ROSEN";
                int iCount = (int)(cmd.ExecuteScalar());

                // Ordering by EL matters because the comparison reads below are also ordered by EL
                // and are paired with amobjs in sequence through pointer.
                cmd.CommandText = "Select " +
                    "EL" + "," +
                    "路線価格" + "," +
                    "状況類似番号" +
                    " FROM " + "M_ROSEN" + " Order By EL";


                OleDbDataReader dr = cmd.ExecuteReader();

                //添付ファイルから路線価図の路線価を取得
                StringCollection sc = new StringCollection();

                // Each chunk becomes a clause of the form Where EL IN ('a','b',...) that is
                // appended to the comparison query.
                string OLEdbState = " Where EL IN (";

                StringBuilder sQuery = null;
                // The capacity is only a size hint for the builder and does not limit the list.
                sQuery = new StringBuilder(OLEdbState, 14 * (iCount + 1));
                // The text starts as iCount/iCount. At i = 0 the leading "iCount/" is replaced
                // with "1/", and each later step replaces "i/" with "i+1/". For iCount = 5 it
                // reads 1/5, 2/5, 3/5, 4/5 across the loop.
                StringBuilder sb = new StringBuilder("実データを取得しています・・・" + iCount.ToString ()+ "/" + iCount.ToString () + " 件を処理しています",35);
                // The loop reads at most iCount - 1 rows, and the last row is read after the loop
                // so its comma can be decided from what the current chunk holds.
                for (int i = 0; i < iCount - 1; i++)
                {
                    string s1;
                    string s2;
                    s1 = (i).ToString() + "/";

                    s2 = (i + 1).ToString() + "/";
                    if (i == 0)
                        s1 = iCount.ToString()+"/";
                    
                    sb = sb.Replace(s1, s2);
                    m_RsnCommon.SetMainText (sb.ToString ());

                    if (!dr.Read())
                        break;
                    // Every 3000th row closes a chunk: it is appended with a leading comma, the
                    // list is closed and stored, and a fresh builder starts. With 7000 rows, the
                    // first chunk holds rows 0 to 3000 (3001 keys), the second holds rows 3001 to
                    // 6000, and the final chunk holds rows 6001 to 6999.
                    if (i != 0 && i % 3000 == 0)
                    {
                        if (!dr.IsDBNull(0) && !dr.IsDBNull(1))
                        {
                            CRsnPrice cPrice = new CRsnPrice(dr.GetString(0), dr.GetInt32(1));
                            amobjs.Add(cPrice);
                            sQuery.Append(",");
                            sQuery.Append('\'');
                            // Quotes inside EL are doubled so that each key stays a single SQL
                            // string literal.
                            sQuery.Append(dr.GetString(0).Replace("'", "''"));
                            sQuery.Append('\'');
                        }

                        sQuery.Append(")");
                        string sqlbuf = sQuery.ToString();
                        sc.Add(sqlbuf);

                        sQuery = new StringBuilder(OLEdbState, 14 * (iCount + 1));
                        continue;
                    }

                    if (!dr.IsDBNull(0) && !dr.IsDBNull(1))
                    {
                        // No comma goes before the first key of the whole list (i = 0) or the
                        // first key of a new chunk (i % 3000 == 1).
                        if (!(i == 0) & !(i % 3000 == 1))
                        {
                            sQuery.Append(",");
                        }
                        // Each CRsnPrice starts with the price from the first database, and amobjs
                        // keeps the entries in EL order.
                        CRsnPrice cPrice = new CRsnPrice(dr.GetString(0), dr.GetInt32(1));
                        amobjs.Add(cPrice);
                        sQuery.Append('\'');
                        sQuery.Append(dr.GetString(0).Replace("'", "''"));
                        sQuery.Append('\'');
                    }
                }

                // The last row is read here and prefixed with a comma when the list already holds
                // at least one entry.
                if (dr.Read() && !dr.IsDBNull(0) && !dr.IsDBNull(1))
                {
                    CRsnPrice cPrice = new CRsnPrice(dr.GetString(0), dr.GetInt32(1));
                    amobjs.Add(cPrice);

                    // A builder still equal to the bare prefix holds no key yet, so no comma is
                    // written in that case.
                    if (sQuery.Length > OLEdbState.Length)
                        sQuery.Append(",");
                    sQuery.Append('\'');
                    sQuery.Append(dr.GetString(0).Replace("'", "''"));
                    sQuery.Append('\'');
                }

                sQuery.Append(")");
                // The reader is closed before the comparison queries run on the second connection.
                dr.Close();
                OLEdbState = sQuery.ToString();
                sc.Add(OLEdbState);
                // pointer starts at 1 because amobjs is indexed from 1. It walks amobjs in step
                // with the EL-ordered comparison rows across all chunks.
                int pointer = 1;

                foreach (string state in sc)
                {
                    cmd2.CommandText = "Select " +
                        "EL" + "," +
                        "路線価格" + "," +
                        "路線番号" +
                        " FROM " + "M_ROSEN" + state + " Order By EL";

                    m_RsnCommon.SetMainText("準備中・・・");
                    OleDbDataReader dr1 = cmd2.ExecuteReader();
                    m_RsnCommon.SetMainText("比較データを取得しています・・・");
                    while (dr1.Read())
                    {
                        // Reading stops once the pointer has passed the last stored price.
                        if (pointer > amobjs.Count)
                            break;

                        // CheckPrice_EL takes pointer by reference and may move it before the
                        // entry at pointer is updated, keeping the two EL sequences aligned.
                        CheckPrice_EL(amobjs, dr1, ref pointer);
                        // The as cast yields null for any entry that is not a CRsnPrice, and such
                        // entries are left unchanged.
                        CRsnPrice cPrice = amobjs[pointer] as CRsnPrice;
                        if (cPrice != null)
                        {
                            cPrice.GroupeTalble = GroupTable;
                            cPrice.Type = (FigureType)120;

                            cPrice.ULayerObject = new CUGroup();
                            // A fresh CUGroup is attached first, and GetChildObject then fills it
                            // using layer 14 and figure type 101.
                            cPrice.GetChildObject(14, (FigureType)101, 0);
                            cPrice.ID = dr1[2].ToString();
                            // After this subtraction, Price holds the first database's price minus
                            // the comparison price; for 120000 and 100000 it becomes 20000.
                            cPrice.Price -= dr1.GetInt32(1);
                        }
                        pointer++;
                    }

                    dr1.Close();
                }
            }
                return amobjs;
        }



        /// <summary>
        /// Follows the same chunked read-and-compare flow as the route-price reader but works on
        /// M_SOUZOKU. It uses ROSEN_K as the price, LINKNO as the ID and layer 30 throughout.
        /// </summary>
        public CAMObjects CreateRsnPricesSzkAndRead(CVertices vts, params object[] custom)
        {
            m_ConnectLayerNo = 30;

            m_RsnCommon.SetMainText("図形データを取得中・・・");

            GroupTable = GetGroupCode((FigureType)101);

            string path = custom[0].ToString();
            string JoinCsv = custom[1].ToString();

            OleDbConnection con = new OleDbConnection(CRsnCommon.GetCatFileMdbConStr(path));
            OleDbConnection con2 = new OleDbConnection(CRsnCommon.GetCatFileMdbConStr(JoinCsv));

            con.Open();
            con2.Open();


            
            CAMObjects amobjs = new CAMObjects();
            using (con)
            using (con2)
            using (OleDbCommand cmd = con.CreateCommand())
            using (OleDbCommand cmd2 = con2.CreateCommand())
            {
                // The count of M_SOUZOKU rows sizes the loop and the progress text just as in the
                // route-price reader.
                cmd.CommandText = "Select Count(*) FROM " + "M_SOUZOKU";
                int iCount = (int)(cmd.ExecuteScalar());
                //相続の路線価データベースから路線価データを取得
                cmd.CommandText = "Select " +
                    "EL" + "," +
                    "ROSEN_K" + "," +
                    "LINKNO" +
                    " FROM " + "M_SOUZOKU" + " Order By EL";
                    


                OleDbDataReader dr = cmd.ExecuteReader();

                //添付ファイルから路線価図の路線価を取得
                StringCollection sc = new StringCollection();

                string OLEdbState = " Where EL IN (";

                StringBuilder sQuery = null;
                sQuery = new StringBuilder(OLEdbState, 14 * (iCount + 1));
                StringBuilder sb = new StringBuilder("実データを取得しています・・・" + iCount.ToString() + "/" + iCount.ToString() + " 件を処理しています", 35);
                for (int i = 0; i < iCount - 1; i++)
                {
                    string s1;
                    string s2;
                    s1 = (i).ToString() + "/";

                    s2 = (i + 1).ToString() + "/";
                    if (i == 0)
                        s1 = iCount.ToString() + "/";

                    sb = sb.Replace(s1, s2);
                    m_RsnCommon.SetMainText(sb.ToString());

                    if (!dr.Read())
                        break;
                    if (i != 0 && i % 3000 == 0)
                    {
                        if (!dr.IsDBNull(0) && !dr.IsDBNull(1))
                        {
                            CRsnPrice cPrice = new CRsnPrice(dr.GetString(0), dr.GetInt32(1));
                            amobjs.Add(cPrice);
                            sQuery.Append(",");
                            sQuery.Append('\'');
                            sQuery.Append(dr.GetString(0).Replace("'", "''"));
                            sQuery.Append('\'');
                        }

                        sQuery.Append(")");
                        string sqlbuf = sQuery.ToString();
                        sc.Add(sqlbuf);

                        sQuery = new StringBuilder(OLEdbState, 14 * (iCount + 1));
                        continue;
                    }

                    if (!dr.IsDBNull(0) && !dr.IsDBNull(1))
                    {
                        if (!(i == 0) & !(i % 3000 == 1))
                        {
                            sQuery.Append(",");
                        }
                        CRsnPrice cPrice = new CRsnPrice(dr.GetString(0), dr.GetInt32(1));
                        amobjs.Add(cPrice);
                        sQuery.Append('\'');
                        sQuery.Append(dr.GetString(0).Replace("'", "''"));
                        sQuery.Append('\'');
                    }
                }

                if (dr.Read() && !dr.IsDBNull(0) && !dr.IsDBNull(1))
                {
                    CRsnPrice cPrice = new CRsnPrice(dr.GetString(0), dr.GetInt32(1));
                    amobjs.Add(cPrice);

                    if (sQuery.Length > OLEdbState.Length)
                        sQuery.Append(",");
                    sQuery.Append('\'');
                    sQuery.Append(dr.GetString(0).Replace("'", "''"));
                    sQuery.Append('\'');
                }

                sQuery.Append(")");
                dr.Close();
                OLEdbState = sQuery.ToString();
                sc.Add(OLEdbState);
                // As above, pointer is 1-based and is shared across all chunks.
                int pointer = 1;

                foreach (string state in sc)
                {
                    cmd2.CommandText = "Select " +
                        "EL" + "," +
                        "ROSEN_K" + "," +
                        "LINKNO" +
                        " FROM " + "M_SOUZOKU" + state + " Order By EL";

                    m_RsnCommon.SetMainText("準備中・・・");
                    OleDbDataReader dr1 = cmd2.ExecuteReader();
                    m_RsnCommon.SetMainText("比較データを取得しています・・・");
                    while (dr1.Read())
                    {
                        if (pointer > amobjs.Count)
                            break;

                        CheckPrice_EL(amobjs, dr1, ref pointer);
                        CRsnPrice cPrice = amobjs[pointer] as CRsnPrice;
                        if (cPrice != null)
                        {
                            cPrice.GroupeTalble = GroupTable;
                            cPrice.Type = (FigureType)120;

                            cPrice.ULayerObject = new CUGroup();
                            // Layer 30 here matches the m_ConnectLayerNo value set at the start of
                            // this method.
                            cPrice.GetChildObject(30, (FigureType)101, 0);
                            cPrice.ID = dr1[2].ToString();
                            cPrice.Price -= dr1.GetInt32(1);
                        }
                        pointer++;
                    }

                    dr1.Close();
                }
            }
            return amobjs;
        }


   /// <summary>
   /// Sorts the prices with DPriceSorter and hooks paint, position and zoom handlers on the map
   /// control. It then assigns each price's type-108 symbols to a band index in m_MetaLocs; the
   /// band scan relies on the sorted order.
   /// </summary>
   private void EnColoringMeta(CAMObjects ams, UFigureType type, params object[] custom)
        {
            //価格同士でソートする
            ArrayList.Adapter(ams).Sort(new DPriceSorter());

            m_bDrawMeta = true;

            //オブジェクト回数
            int startC = 1;

            int metaCove = 0;

            // dbCapa has one slot per band in m_Miman.
            int[] dbCapa = new int[m_Miman.Length];

            // Each call subscribes these handlers again with +=.
            m_RsnCommon.MapCtrl1.Paint += new PaintEventHandler(MapCtrl1_Paint);
            m_RsnCommon.MapCtrl1.Position += new EventHandler(MapCtrl1_Position);
            m_RsnCommon.MapCtrl1.Zoom += new EventHandler(MapCtrl1_Zoom);

            m_RsnCommon.MapCtrl1.SetDrawULayer(m_RsnCommon.GetLayerNo(DataKind.UserFigure, m_RsnCommon.EditCityCode), true);
            m_RsnCommon.MapCtrl1.SetULayerCommonDisp(1, (UFigureType)3, (CommonDispMode)1);
            m_MetaLocs = new CVertices();

            // metaCove advances together with iMiman, so MetaIndex always equals the band index.
            for (int iMiman = 0; iMiman < m_Miman.Length; iMiman++, metaCove++)
            {
                // Band 3's upper limit is overwritten in the shared m_Miman array itself, so the
                // new value stays for later calls and for anything else that reads m_Miman.
                if (iMiman == 3)
                {
                    m_Miman[iMiman] = 0.00001;
                }
                int meshVerts = 0;
                // Scanning starts at startC, which an earlier band set to the first price it
                // stopped on, so later bands do not rescan prices already passed.
                for (int j = startC; j <= ams.Count; j++)
                {
                    CRsnPrice kvc = (CRsnPrice)ams[j];
                    double dBodyJi = kvc.dPrice;

                    // A price in [m_Ijou[i], m_Miman[i]) adds one meta position for each type-108
                    // symbol under its group, placed at that symbol's X and Y.
                    if (m_Ijou[iMiman] <= dBodyJi && dBodyJi < m_Miman[iMiman])
                    {
                        foreach (CAMObject obj in Flatten(((CUGroup)kvc.ULayerObject).ULayerObjects).Search((FigureType)108))
                        {
                            CChikaMetaPosition metapos = new CChikaMetaPosition(new CIVertex(((CUSymb)obj.ULayerObject).X, ((CUSymb)obj.ULayerObject).Y));
                            metapos.MetaIndex = metaCove;
                            m_MetaLocs.Add(metapos);
                        }

                        // The post-increment stores the count before this price, so after three
                        // matches in a band its slot holds 2.
                        dbCapa[iMiman] = meshVerts++;

                    }
                    else if (m_Miman[2] < dBodyJi && dBodyJi < 0)
                    {
                        // Prices strictly between m_Miman[2] and 0 are passed over without ending
                        // the scan.
                        continue;
                    }
                    else if (!(0 < dBodyJi && dBodyJi < m_Ijou[4]))
                    {
                        // A price outside 0 < price < m_Ijou[4] ends this band's scan and becomes
                        // the starting point for the next band. Prices inside that range that
                        // match no earlier test are passed over.
                        startC = j;
                        break;
                    }
                }
            }

            m_DrawList = new CVertices();

            m_RsnCommon.MapCtrl1.Update();
            // Calling the position handler directly with null arguments lays out the markers once,
            // without waiting for a map event.
            MapCtrl1_Position(null, null);
        }
        #endregion

        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote, so a'b becomes a''b; null stays null, and concatenating
            // null into SQL yields the empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
