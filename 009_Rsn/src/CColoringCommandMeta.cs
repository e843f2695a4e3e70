/*
 * Sets up the land-price change-rate coloring. Init reads the rate bands into seven legend labels
 * and into reversed lower and upper bound arrays. It then looks up the survey year of the M_KOUJI2
 * and M_KOUJI3 tables in the city database and has the user pick exactly one year in a comparison
 * dialog. The chosen year is mapped back to its table name in m_SelectKoujis[0]. GetNoteString
 * returns the labels Init built, so it yields null until Init has read the bands; Init needs
 * SetCommon first because it reads the edit city code from m_RsnCommon.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// メタ色塗りコマンド
	/// </summary>
	public class CColoringCommandMeta : CColoringCommand
	{
		private string[] m_MetaNote;                    //色塗りの凡例
		/// <summary>
		/// Holds the bounds in reverse row order after Init, so index 0 comes from the last row
		/// read.
		/// </summary>
		private double[] m_Miman;
		private double[] m_Ijou;
        /// <summary>
        /// Only element 0 is written, with the table name for the year picked in Init.
        /// </summary>
        private string[] m_SelectKoujis = new string[3];
		

		///<summary>
		///	コンストラクタ
		///  Style：画面から要求される色塗りの種類
		///  Obj：色塗り対象物の種類
		///</summary>
		public CColoringCommandMeta(EColoringStyle style, EColoringObj Obj) : base( style, Obj )
		{
			m_NoteKind = NoteKind.Meta;
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		public override void Init()
        {
            string strConStr = CRsnCommon.GetRsnConStr();
            string sql = "SELECT 以上, 未満 FROM S_地価変動率";

            using (OleDbConnection cn = new OleDbConnection(strConStr))
            {
                ArrayList alIjou = new ArrayList();
                ArrayList alMiman = new ArrayList();


                OleDbCommand cmd = new OleDbCommand(sql, cn);
                cn.Open();
                OleDbDataReader reader = null;
                try
                {
                    reader = cmd.ExecuteReader();

                    // Rows are taken in the order the provider returns them; the label loop below
                    // indexes the first seven, so fewer rows make the ArrayList index throw.
                    while (reader.Read())
                    {
                        alIjou.Add(reader.GetDouble(0));
                        alMiman.Add(reader.GetDouble(1));
                    }
                }
                finally
                {
                    reader.Close();
                }

                m_MetaNote = new string[7];
                //色の説明文
                for (int i = 0; i < 7; i++)
                {
                    // Row 0 is labelled by its lower bound alone, row 6 by its upper bound alone,
                    // row 3 by a single value, and rows 1, 2, 4 and 5 as a range; bounds 5 and 10
                    // in row 1 give "5％以上10％未満".
                    switch (i)
                    {
                        case 0:
                            m_MetaNote[i] = alIjou[i].ToString() + "％以上";
                            break;
                        case 6:
                            m_MetaNote[i] = alMiman[i].ToString() + "％未満";
                            break;
                        case 3:
                            m_MetaNote[i] = alIjou[i].ToString() + "％";
                            break;
                        default:
                            m_MetaNote[i] = alIjou[i].ToString() + "％以上" + alMiman[i].ToString() + "％未満";
                            break;
                    }
                }

                // Reversing happens after the labels are built, so the labels follow row order
                // while m_Ijou and m_Miman run the other way.
                alIjou.Reverse();
                alMiman.Reverse();

                m_Ijou = (double[])alIjou.ToArray(typeof(double));
                m_Miman = (double[])alMiman.ToArray(typeof(double));

                //【訂】令和３年　LGPro対応版
                //小路線を二つ参照しないと、二年間の比較表示できない。そのため、小路線２，３に調査日時２項目を追加。その対応
                Hashtable ht = new Hashtable(); //Controlのキーとデータベースのキーを照合
                System.Collections.Specialized.StringCollection schList = new System.Collections.Specialized.StringCollection();

                OleDbConnection oCon = new OleDbConnection(CRsnCommon.GetConStr(m_RsnCommon.EditCityCode));
                try
                {
                    oCon.Open();

                    // Lists user tables only; names of at least eight characters that start with
                    // M_CHIKA_ or M_KOUJI are gathered into schList.
                    DataTable DTable = oCon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                    foreach (DataRow dr in DTable.Rows)
                    {
                        if (dr[2].ToString().Length >= 8)
                        {
                            if (dr[2].ToString().Substring(0, 8) == "M_CHIKA_")
                            {
                                schList.Add(dr[2].ToString());
                            }

                            if (dr[2].ToString().Substring(0, 7) == "M_KOUJI")
                            {
                                schList.Add(dr[2].ToString());
                            }
                        }
                    }

                    using (OleDbCommand OleDbCmd = oCon.CreateCommand())
                    {
                        foreach(string str in new string[]{"M_KOUJI2", "M_KOUJI3"})
                        {
                            // Each table's first non-null 調査年 becomes the key and the table name
                            // the value, so the dialog can offer years while the code keeps table
                            // names.
                            OleDbCmd.CommandText = "SELECT " + "調査年" + " FROM " + str + " WHERE " + "調査年" + " IS NOT NULL";
                            string key = (string)OleDbCmd.ExecuteScalar();
                            ht.Add(key, str);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any error in this block, including a missing table or the same year in both
                    // tables, is shown, and Init goes on with whatever entries ht already holds.
                    CRsnCommon.ShowErrMessage(ex);
                }
                finally
                {
                    oCon.Close();
                    oCon.Dispose();
                }

                m_NoteKind = NoteKind.Meta;

                using (UIForm.frmChikaComparison frmChikaComp = new UIForm.frmChikaComparison(ht))
                {
                    bool reselect = true;
                    while (reselect)
                    {
                        // Cancelling the dialog returns at once and leaves m_SelectKoujis unset.
                        if (frmChikaComp.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }

                        // Anything other than exactly one checked year shows a notice and reopens
                        // the dialog.
                        if( frmChikaComp.lstNendo.CheckedIndices.Count != 1 )
                        {
                            MessageBox.Show("比較を行う1項目を選んでください。", 
                                "シミュレーションプログラム",
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Information );

				        }
                        else
				        {
                            reselect = false;
                        }
                    }

                    foreach (string item in frmChikaComp.lstNendo.CheckedItems)
					{
                        //【訂】令和３年　LGPro対応版
                        //小路線を二つ参照しないと、二年間の比較表示できない。Dictinaryから正しい対応を取得する
                        m_SelectKoujis[0] = ht[item].ToString();
					}
                }
		    }

        }

		/// <summary>
		/// CColoringCommandMetaの変動率ノート文字列を返す
		/// </summary>
		protected override string[] GetNoteString()
		{
			return m_MetaNote;
		}
	}
}
