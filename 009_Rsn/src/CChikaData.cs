/*
 * Loads one land-price record for a selected map figure and shows it in an attribute form.
 * ResultData resolves the figure's city code and checks that land-price attributes apply to that
 * city. GetChikaData then splits the link code into a kind, maps the kind to a table name and
 * copies the first matching row into the public fields. In Edit mode the form is opened once and
 * then reused: later selections only call SetData on the open form, and its Closed handler
 * disposes it, clears m_frm and tells the edit figure the edit has ended. MakeChikaDataList needs
 * m_HyojnTakuNo and m_ChikaCityCode from a prior load, and it gathers that standard-lot number's
 * rows from M_KOUJI-prefixed tables into one list.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using ActiveMap.Map.MapObject;
using Rsn.UIForm;

namespace Rsn
{
    /// <summary>
    /// 地価属性Classファイル
    /// </summary>
    public class CChikaData : CCommonData
    {
        /// <summary>
        /// 地価属性属性の種類
        /// </summary>
        public enum ChikaAttr
        {
            /// <summary>
            /// KousiKijyun is fixed at 0, so ChosaKijyun follows as 1.
            /// </summary>
            KousiKijyun = 0,
            ChosaKijyun
        }

        /// <summary>
        /// 標準地番号
        /// </summary>
        public string m_HyojnTakuNo = "";
        /// <summary>
        /// 調査年
        /// </summary>
        public string m_TyosaYear = "";
        /// <summary>
        /// 所在
        /// </summary>
        public string m_Syozai = "";
        /// <summary>
        /// 地価
        /// </summary>
        public string m_Tika = "";
        /// <summary>
        /// 地積
        /// </summary>
        public string m_Tiseki = "";
        /// <summary>
        /// 形状
        /// </summary>
        public string m_Keijyo = "";
        /// <summary>
        /// 利用区分構造
        /// </summary>
        public string m_Riyoukouzo = "";
        /// <summary>
        /// 前面道路に関する状態
        /// </summary>
        public string m_ZenmenLord = "";
        /// <summary>
        /// 側面に関する状態
        /// </summary>
        public string m_Sokumen = "";
        /// <summary>
        /// 給排水
        /// </summary>
        public string m_Kyuhaisui = "";
        /// <summary>
        /// 最寄駅距離と名称
        /// </summary>
        public string m_MoyoriEki = "";
        /// <summary>
        /// 法規制
        /// </summary>
        public string m_Houkisei = "";
        /// <summary>
        /// 建ぺい率・容積率
        /// </summary>
        public string m_Kenpeiritu = "";
        /// <summary>
        /// 区域区分
        /// </summary>
        public string m_Kuikikubun = "";
        /// <summary>
        /// 利用現況
        /// </summary>
        public string m_RiyoGenkyo = "";
        /// <summary>
        /// 周辺地利用現況
        /// </summary>
        public string m_SyuhenRiyoGenkyo = "";
        /// <summary>
        /// 建物名
        /// </summary>
        public string m_Tatemono = "";
        /// <summary>
        /// 変動率
        /// </summary>
        public string m_Hendouritu = "";
        /// <summary>
        /// テーブル名称
        /// </summary>
        public string m_TableName = "";
        /// <summary>
        /// 市町村コード
        /// </summary>
        private int m_ChikaCityCode;
        /// <summary>
        /// 編集図形
        /// </summary>
        private CEditFigure m_EditFigure;
        /// <summary>
        /// Formクラス
        /// </summary>
        private Rsn.UIForm.frmAttChika m_frm;
        /// <summary>
        /// MapCtrlクラス
        /// </summary>
        private MapCtrl m_MapCtrl1;
        /// <summary>
        /// 動作
        /// </summary>
        private FormMode m_Mode;

        /// <summary>
        /// 地価属性クラスのコンストラクタ
        /// </summary>
        /// <param name="EditFigure">編集図形クラス</param>
        public CChikaData(CEditFigure EditFigure)
            : base()
        {
            this.m_EditFigure = EditFigure;
            this.m_MapCtrl1 = EditFigure.RsnCommon.MapCtrl1;
            // Starts in View mode.
            this.m_Mode = FormMode.View;
        }
        /// <summary>
        /// 動作確認用のテスト関数
        /// </summary>
        public void DebugShow()
        {
            // Loads a fixed link code for the current edit city before the form is built, so the
            // form is created over filled fields; the form is shown modally with MainForm as
            // owner.
            GetChikaData(m_EditFigure.RsnCommon.EditCityCode, "17-G00000001");
            m_frm = new Rsn.UIForm.frmAttChika(this);
            m_frm.ShowDialog(m_EditFigure.RsnCommon.MainForm);
            return;
        }

        /// <summary>
        /// データタイプを返す
        /// </summary>
        public override DataKind Type
        {
            // ResultData passes this same kind, Tika, to Check_AttributeCityCode.
            get { return DataKind.Tika; }
        }

        /// <summary>
        /// 取得したデータの処理を行う
        /// </summary>
        /// <param name="am">選択図形</param>
        public override void ResultData(CAMObject am)
        {
            //Nullのとき
            if (am == null) return;

            //対象年度がないとき
            int cityCode = m_EditFigure.RsnCommon.GetAmObjectToCityCode(am);
            // -1 means no city could be resolved for the figure; returning here leaves the
            // previous link code, city code and form untouched.
            if (cityCode == -1)
            {
                return;
            }

            //リンクコード保持
            m_LinkCode = am.LinkCode;
            //市町村コード保持
            m_ChikaCityCode = cityCode;

            // The link code and city code are stored before the attribute check, so they change
            // even if the check or load below fails.
            try
            {
                //参照属性に該当するか
                if (!m_EditFigure.RsnCommon.Check_AttributeCityCode(cityCode, DataKind.Tika))
                {
                    // A city without land-price attributes is reported as a missing figure and
                    // nothing is loaded.
                    CRsnCommon.ShowErrMessage(new Exception("図形が見つかりません。"));
                    return;
                }

                //属性を取得する
                if (!GetChikaData(cityCode, m_LinkCode))
                {
                    // A failed load shows an error only in Edit mode; in other modes it returns
                    // quietly, with no form opened or refreshed.
                    if (m_EditFigure.RsnCommon.AppMode == AppMode.Edit)
                    {
                        CRsnCommon.ShowErrMessage(new Exception("地価公示属性の取得に失敗しました。"));
                    }
                    return;
                }
            }
            catch
            {
                // Any exception from the check or the database read becomes the same load-failure
                // message, whatever the mode.
                CRsnCommon.ShowErrMessage(new Exception("地価公示属性の取得に失敗しました。"));
                return;

            }

            //Frmが開かれていない時
            if (m_frm == null)
            {
                // In ViewOnly mode a separate public form is shown modally each time and m_frm
                // stays null, so each later selection opens a new one instead of refreshing.
                if (m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
                {
                    frmAttChikaPub pubFrm = new frmAttChikaPub(this, m_EditFigure.RsnCommon);
                    pubFrm.ShowDialog();
                    return;
                }

                //フォームを開く
                m_frm = new Rsn.UIForm.frmAttChika(this);
                //編集属性フォームを親フォームに設定し、最前面表示になるようにする
                m_frm.Owner = m_EditFigure.RsnCommon.MainForm;
                // This subscription is what lets m_frm_Closed reset m_frm; otherwise the next
                // selection would take the SetData branch on a closed form.
                m_frm.Closed += new System.EventHandler(this.m_frm_Closed);   //フォームが閉じられたとき
                // Shown modeless, so the user can keep selecting figures while it is open; each
                // such selection reaches the SetData branch below.
                m_frm.Show();
            }
            else
            {
                //データ作成
                m_frm.SetData();
            }
        }

        /// <summary>
        /// 情報取得が終了したときの処理
        /// </summary>
        public override void GetDataEnd()
        {
            //フォームが表示されていたら
            if (m_frm != null)
            {
                // Closing fires m_frm_Closed, which disposes the form, nulls m_frm and signals
                // EditFigureEnd.
                m_frm.Close();
            }
        }

        /// <summary>
        /// 図形タイプを取得する
        /// </summary>
        /// <returns>図形タイプ</returns>
        public override FigureType GetFigureType()
        {
            // Land-price figures are reported as type BA.
            return FigureType.BA;
        }

        /// <summary>
        /// 類似地価リストデータを取得する
        /// </summary>
        /// <returns>類似地価リストの格納したDataTable</returns>
        public DataTable MakeChikaDataList()
        {
            DataTable mDtCopy;
            DataTable Dt;
            DataTable mDtSchema = null;
            string tableName;
            string m_Sql;
            //標準地番号でSQLを作成
            string OledbKoji = CRsnCommon.GetConStr(m_ChikaCityCode);
            OleDbConnection SConn = new OleDbConnection(OledbKoji);
            try
            {
                SConn.Open();
            }
            catch
            {
                // If opening fails, the connection is disposed before the exception is rethrown to
                // the caller.
                SConn.Dispose();
                throw;
            }
            try
            {
                // The four restrictions are catalog, schema, name and type, so only entries of
                // type TABLE are listed and views and system tables are left out.
                mDtSchema = SConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                mDtCopy = new DataTable();
                foreach (DataRow dr in mDtSchema.Rows)
                {
                    tableName = (string)dr["TABLE_NAME"];
                    // Only names that start with M_KOUJI and are not exactly M_KOUJI are read;
                    // e.g. M_KOUJI_A qualifies while M_KOUJI itself is skipped.
                    if (tableName.StartsWith("M_KOUJI") && string.Compare(tableName, "M_KOUJI") != 0)
                    {
                        // The standard-lot number is escaped by doubling single quotes; the table
                        // name comes from the schema listing.
                        m_Sql = "SELECT 調査年,所在,地価,法規制,区域区分,利用現況,変動率 FROM " + tableName + " WHERE 標準地番号 = '" + EscapeSqlText(m_HyojnTakuNo) + "'";
                        Dt = CRsnCommon.GetDataTable(m_Sql, m_ChikaCityCode);
                        // The first table with any rows supplies all its matching rows plus the
                        // column layout via Copy; each later table adds only its first matching
                        // row through ImportRow.
                        if (mDtCopy.Rows.Count == 0)
                        {
                            if (0 < Dt.Rows.Count)
                            {
                                mDtCopy = Dt.Copy();
                            }
                        }
                        else
                        {
                            if (0 < Dt.Rows.Count)
                            {
                                mDtCopy.ImportRow(Dt.Rows[0]);
                            }
                        }
                        // Each per-table result can be cleared and disposed because Copy and
                        // ImportRow have already copied its rows.
                        Dt.Clear();
                        Dt.Dispose();
                    }
                }
                // After merging, each 地価 value is replaced by what KakakuSenTaniEx returns for its
                // text form.
                foreach (DataRow dcopy in mDtCopy.Rows)
                {
                    string w = dcopy["地価"].ToString();
                    dcopy["地価"] = CRsnCommon.KakakuSenTaniEx(w);
                }

            }
            catch
            {
                // Any failure while reading closes and disposes the connection, then rethrows so
                // the caller sees the original exception.
                SConn.Close();
                SConn.Dispose();
                throw;
            }
            SConn.Close();
            SConn.Dispose();
            // When no qualifying table has a matching row, the result is an empty table with no
            // columns.
            return mDtCopy;
        }

        /// <summary>
        /// 地価属性を取得する
        /// </summary>
        /// <param name="CityCode">市町村コード</param>
        /// <param name="LinkCode">リンクコード</param>
        /// <returns></returns>
        public bool GetChikaData(int CityCode, string LinkCode)
        {
            System.Data.DataRow drTika = null;
            System.Data.DataTable dt = null;

            int Kind = 0;
            // This local hides the public field of the same name; the field is set from it
            // explicitly after the lookup below.
            string m_TableName = null;
            string m_sql;

            //リンクコードを保存
            m_LinkCode = LinkCode;
            // m_CityCode and m_ChikaCityCode are set together, so MakeChikaDataList later connects
            // to the same city's database.
            m_CityCode = CityCode;
            m_ChikaCityCode = CityCode;

            // SepLinkCode parses both Kind and a table name, but the name is then overwritten by
            // the one RsnCommon maps to Kind, so only Kind is used from the parse.
            CULayCommon.SepLinkCode(LinkCode, ref Kind, ref m_TableName);
            m_TableName = m_EditFigure.RsnCommon.GetTikaTableName(Kind);

            //テーブル名を保持
            this.m_TableName = m_TableName;

            //'改)路線価と共通　Kind参照による、インストール先取得
            m_sql = "SELECT * FROM " + m_TableName + " WHERE " + "EL" + "='" + EscapeSqlText(m_LinkCode) + "'";
            // The row is looked up by column EL equal to the escaped link code, on the database
            // for m_CityCode.
            dt = CRsnCommon.GetDataTable(m_sql, m_CityCode);

            //レコードセットがNullのとき
            if (dt == null) return false;

            //地価データがないとき
            if (dt.Rows.Count < 1) return false;

            // When several rows match, only the first is used.
            drTika = dt.Rows[0];

            //各メンバ変数にセットする
            m_HyojnTakuNo = drTika["標準地番号"].ToString();
            m_TyosaYear = drTika["調査年"].ToString();
            m_Syozai = drTika["所在"].ToString();
            m_Tika = drTika["地価"].ToString();
            m_Tiseki = drTika["地積"].ToString();
            m_Keijyo = drTika["形状"].ToString();
            m_Riyoukouzo = drTika["利用区分構造"].ToString();
            m_ZenmenLord = drTika["前面道路"].ToString();
            m_Sokumen = drTika["側面"].ToString();
            m_Kyuhaisui = drTika["給排水"].ToString();
            m_MoyoriEki = drTika["最寄駅距離"].ToString();
            m_Houkisei = drTika["法規制"].ToString();
            m_Kenpeiritu = drTika["建ぺい率_容積率"].ToString();
            m_Kuikikubun = drTika["区域区分"].ToString();
            m_RiyoGenkyo = drTika["利用現況"].ToString();
            m_Tatemono = drTika["建物名"].ToString();
            m_Hendouritu = drTika["変動率"].ToString();
            m_SyuhenRiyoGenkyo = drTika["周辺地利用現況"].ToString();

            //データセットを閉じる
            dt.Dispose();

            // Fields are filled only after both checks pass; on the false paths they keep the
            // previous load's values, although the link code, city codes and table name are
            // already updated.
            return true;
        }

        /// <summary>
        /// SQL文字列リテラル用に単一引用符をエスケープする
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // null becomes an empty string, so the query compares against an empty literal; e.g.
            // a'b becomes a''b.
            if (value == null) return "";
            return value.Replace("'", "''");
        }

        /// <summary>
        /// フォームが閉じたときの処理を行う
        /// </summary>
        private void m_frm_Closed(Object sender, System.EventArgs e)
        {
            // The handler is unhooked before Dispose, and m_frm is nulled so the next ResultData
            // opens a fresh form.
            m_frm.Closed -= new System.EventHandler(this.m_frm_Closed);
            m_frm.Dispose();
            m_frm = null;

            //EditFigureクラスに終了を通知する
            m_EditFigure.EditFigureEnd();
        }
    }
}
