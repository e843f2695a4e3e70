/*
 * Deletes all memo data of one city. It reads the link codes of the city's memo rows from the memo
 * database, turns each into a sticky lookup object and asks the map control for the matching
 * items. It collects their codes for deletion, removes them from layer 35, then deletes the city's
 * memo rows and its import record. Map control settings are switched for the work and restored
 * afterwards, and the memo layer cache is rebuilt even if a step fails.
 */
using System;
using ActiveMap.Map.MapObject;

namespace Rsn
{
    public class CExecuteMemoDelete : CExecuteBase
    {
        public CExecuteMemoDelete(CRsnCommon rsnCommon, CRsnMemoCommon rsnMemoCommon) : base(rsnCommon, rsnMemoCommon)
        {
        }
        /// <summary>
        /// 指定した都市の情報を削除します。
        /// </summary>
        /// <param name="delCityInfo">情報を削除する都市。</param>
        public void ExecuteDelete(CCityInfo delCityInfo)
        {
            // freeObjs holds one lookup object per memo row with a filled LinkCode, and cds
            // gathers every code to delete.
            CAMObjects freeObjs = new ActiveMap.Map.MapObject.CAMObjects();
            System.Collections.Generic.List<string> cds = new System.Collections.Generic.List<string>();
            string sql = "";
            // The current default client and database flag are saved here so the finally block can
            // restore them even when a step throws.
            int tempMapClientID = m_RsnCommon.MapCtrl1.DefaultMapClientID;
            bool tempToULayDatabase = m_RsnCommon.MapCtrl1.ToULayDatabase;
            try
            {
                // Memo drawings live on the memo map client, so GetItem and DeleteItem must run
                // against it, with the database flag on so that DeleteItem deletes them from the
                // memo database too; the finally block restores the previous default and flag.
                m_RsnCommon.MapCtrl1.DefaultMapClientID = m_RsnMemoCommon.MemoMapClient.MapClientID;
                m_RsnCommon.MapCtrl1.ToULayDatabase = true;
                using (CDBAccess db = new CDBAccess())
                {
                    db.DBConnect(m_RsnMemoCommon.MemoDatabasePath);
                    // Rows are matched on both prefecture code and city code.
                    sql = "Select LinkCode From HYOJN_MEMO Where 都道府県コード = " + delCityInfo.PrefCode + " And 市区町村コード = " + delCityInfo.Code + ";";
                    using (System.Data.DataTable dt = db.GetDataTable(sql))
                    {
                        foreach (System.Data.DataRow dr in dt.Rows)
                        {
                            // DBNull prints as empty, so null and empty link codes are skipped and
                            // the conversion below only sees filled values.
                            if (!string.IsNullOrEmpty(dr[0].ToString()))
                            {
                                CAMObject am = new ActiveMap.Map.MapObject.CAMObject();
                                am.Type = FigureType.Sticky;
                                // The stored number becomes a full sticky link code on layer 35,
                                // the same layer DeleteItem targets below.
                                am.LinkCode = CULayCommon.MakeLinkCode(35, FigureType.Sticky, System.Convert.ToInt32(dr[0]));
                                freeObjs.Add(am);
                            }
                        }
                    }
                    foreach (CAMObject am in freeObjs)
                    {
                        CAMObjects freeItems = m_RsnCommon.MapCtrl1.GetItem(am);
                        // A lookup that finds no item adds no codes.
                        if (freeItems != null && freeItems.Count != 0)
                        {
                            foreach (CAMObject item in freeItems)
                            {
                                cds.AddRange(GetDeleteItemCode(item));
                            }
                        }
                    }
                    // One call deletes every collected code.
                    m_RsnCommon.MapCtrl1.DeleteItem(35, cds.ToArray());

                    // The map items are deleted before these rows, so if DeleteItem throws, the
                    // rows stay in the database.
                    sql = "Delete From HYOJN_MEMO Where [都道府県コード] = " + delCityInfo.PrefCode + " And [市区町村コード] = " + delCityInfo.Code + ";";
                    db.ExecuteNonQuery(sql);
                    // IMPORT_CITY is matched on the city code alone.
                    sql = "Delete From IMPORT_CITY Where [Code] = " + delCityInfo.Code + ";";
                    db.ExecuteNonQuery(sql);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                m_RsnCommon.MapCtrl1.DefaultMapClientID = tempMapClientID;
                m_RsnCommon.MapCtrl1.ToULayDatabase = tempToULayDatabase;
                // The cache is rebuilt after the settings are restored, whether the deletion
                // succeeded or not.
                m_RsnMemoCommon.CreateMemoULayerCache();
            }
        }
        /// <summary>
        /// 指定アイテムのLinkCodeを取得します。
        /// </summary>
        /// <param name="am">対象アイテム。</param>
        /// <returns>削除対象アイテムのLinkCode。</returns>
        private System.Collections.Generic.List<string> GetDeleteItemCode(CAMObject am)
        {
            System.Collections.Generic.List<string> cods = new System.Collections.Generic.List<string>();
            // A sticky whose layer object is a group yields its own code plus each member's code.
            // A sticky without a group yields nothing. Any other type yields just its own code.
            if (am.Type == FigureType.Sticky)
            {
                CUGroup gup = am.ULayerObject as CUGroup;
                if (gup != null)
                {
                    cods.Add(am.LinkCode);
                    foreach (CAMObject am2 in gup.ULayerObjects)
                    {
                        cods.Add(am2.LinkCode);
                    }
                }
            }
            else
            {
                cods.Add(am.LinkCode);
            }
            return cods;
        }
    }
}
