/*
 * Keeps track of data groups listed in the AttMdb table, which is reached through the connection
 * string from DBCommon.GetRsnKConStr. It can find a group's root folder, list the per-city .mdb
 * files under it, copy a group's registration and delete a group. Each group is keyed by an
 * Identity: its city list is the table MAP_VIEW plus that Identity, and its city files sit in the
 * folder AttMdb plus that Identity under the row's RootPath. MakeSubmitCity runs once per city
 * file: it copies rows that still hold correction values into three in-memory log lists, then
 * clears those values in the city database. The lists keep growing across calls until LogWrite
 * either writes them out or discards them.
 */
namespace PellaTia
{
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;

    public class CRsnBaseData
    {
        public const string BASE_IDENTITY2006 = "3201";
        public const string SUBMITWORK_IDENTITY2006 = "3202";
        private const string CONFIGFILENAME = "RsnDataGrp.xml";
        private string m_BaseIdentity;
        private string m_CopyBaseIdentity;
        private DBCommon m_DBCommon;
        private AttMakeTypeEnum m_AttMakeType;
        /// <summary>
        /// The three log lists are filled by MakeSubmitCity. Each gets a header line on its first
        /// use, then one comma-joined line per matching row.
        /// </summary>
        private ArrayList m_LogHyoStrList;
        private ArrayList m_LogRijStrList;
        private ArrayList m_LogRsnStrList;
        private string m_SubmitWorkIdentity;

        public CRsnBaseData()
        {
            this.m_DBCommon = new DBCommon();
            this.m_LogRsnStrList = new ArrayList();
            this.m_LogHyoStrList = new ArrayList();
            this.m_LogRijStrList = new ArrayList();
            // Sets m_BaseIdentity and m_SubmitWorkIdentity, which the IsCheck methods read.
            this.ReadConfig();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, and turns
        /// null into an empty string; for example a'b becomes a''b.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// For example, RootPath D:\Data with Identity X1 gives D:\Data\AttMdbX1 on Windows.
        /// </summary>
        public string AttMdbCombinFolder(string RootPath, string Identity)
        {
            return (RootPath + Path.DirectorySeparatorChar + "AttMdb" + Identity);
        }

        /// <summary>
        /// The first two characters of the code name the subfolder, so code 12345 under root R
        /// gives R\12\12345.mdb. A code shorter than two characters makes Substring throw.
        /// </summary>
        public string CityCodeToMDBPath(string AttMdbRootPath, string ciytcode)
        {
            string folderPath = ciytcode.Substring(0, 2);
            folderPath = Path.Combine(AttMdbRootPath, folderPath);
            return Path.Combine(folderPath, ciytcode + ".mdb");
        }

        /// <summary>
        /// Registers CopyIdentity in AttMdb under RootPath with m_Title, then copies the source
        /// group's city table. Both statements go to one CommdExecuteNonQuery call, and its result
        /// is returned. Files on disk are not touched.
        /// </summary>
        public bool Copy_AttMdbTable(string SrcIdentity, string CopyIdentity, string RootPath)
        {
            string str;
            ArrayList sqlList = new ArrayList();
            string connectionString = this.m_DBCommon.GetRsnKConStr();
            CAttMdbEntry entry = new CAttMdbEntry {
                NewTitle = this.m_Title,
                Date = DateTime.Now,
                NewPath = RootPath,
                NewCode = CopyIdentity,
                OldCode = CopyIdentity,
                DBVer = "",
                Map = ""
            };
            DataTable table = this.m_DBCommon.GetDataTable("SELECT * FROM AttMdb WHERE Identity = '" + SqlQuote(SrcIdentity) + "'", this.m_DBCommon.GetRsnKConStr());
            // Map stays empty when no source row matches or AttMdb has no Map column.
            if ((0 < table.Rows.Count) && table.Columns.Contains("Map"))
            {
                entry.Map = table.Rows[0]["Map"].ToString();
            }
            // No column list is given, so the seven values must follow AttMdb's column order.
            // OldCode repeats the new code.
            str = string.Format("INSERT INTO AttMdb VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", new object[] { SqlQuote(entry.NewTitle), SqlQuote(entry.NewPath), SqlQuote(entry.NewCode), SqlQuote(entry.DateString), SqlQuote(entry.OldCode), SqlQuote(entry.DBVer), SqlQuote(entry.Map) });
            sqlList.Add(str);
            // SELECT INTO creates MAP_VIEW plus the copy's Identity, the table that GetAttMDBList
            // and RsnK_DeleteIdentity later read.
            str = string.Format("SELECT * INTO MAP_VIEW{0} FROM MAP_VIEW{1};", CopyIdentity, SrcIdentity);
            sqlList.Add(str);
            return this.m_DBCommon.CommdExecuteNonQuery(sqlList, connectionString);
        }

        /// <summary>
        /// Returns one CityCodePath for each MAP_VIEW row whose .mdb file exists. It returns an
        /// empty list when the group has no usable root path or the table has no rows. Rows whose
        /// file is missing are skipped without notice.
        /// </summary>
        public ArrayList GetAttMDBList(string Identity)
        {
            string str;
            ArrayList list = new ArrayList();
            string connectionString = this.m_DBCommon.GetRsnKConStr();
            string rootPath = this.GetRootPath(Identity);
            if (rootPath.Length == 0)
            {
                return list;
            }
            rootPath = this.AttMdbCombinFolder(rootPath, Identity);
            string selectSql = "SELECT CODE,都道府県名,市区町村名 FROM MAP_VIEW" + Identity;
            DataTable table = this.m_DBCommon.GetDataTable(selectSql, connectionString);
            if (table.Rows.Count == 0)
            {
                return list;
            }
            foreach (DataRow row in table.Rows)
            {
                str = this.CityCodeToMDBPath(rootPath, row[0].ToString());
                if (File.Exists(str))
                {
                    // The display name joins columns 1 and 2 with no separator.
                    string cityName = row[1].ToString() + row[2].ToString();
                    list.Add(new CityCodePath(str, cityName));
                }
            }
            return list;
        }

        /// <summary>
        /// Returns an empty string unless exactly one AttMdb row matches and its RootPath folder
        /// exists, so duplicate rows also give an empty string.
        /// </summary>
        public string GetRootPath(string Identity)
        {
            string str = "";
            string connectionString = this.m_DBCommon.GetRsnKConStr();
            DataTable table = this.m_DBCommon.GetDataTable("SELECT * FROM AttMdb where Identity = '" + SqlQuote(Identity) + "'", connectionString);
            if (1 != table.Rows.Count)
            {
                return str;
            }
            DataRow row = table.Rows[0];
            str = row["RootPath"].ToString();
            if (!Directory.Exists(str))
            {
                str = "";
            }
            table.Dispose();
            return str;
        }

        /// <summary>
        /// True when at least one AttMdb row has this Identity.
        /// </summary>
        private bool IsCheckIdentity(string Identity)
        {
            bool flag = false;
            string connectionString = this.m_DBCommon.GetRsnKConStr();
            DataTable table = this.m_DBCommon.GetDataTable("SELECT Identity FROM AttMdb where Identity = '" + SqlQuote(Identity) + "'", connectionString);
            if (0 < table.Rows.Count)
            {
                flag = true;
            }
            table.Dispose();
            return flag;
        }

        public bool IsCheckSubmitWorkIdentityDataGroup()
        {
            return this.IsCheckIdentity(this.m_SubmitWorkIdentity);
        }

        public bool IsCheckBaseIdentityDataGroup()
        {
            return this.IsCheckIdentity(this.m_BaseIdentity);
        }

        /// <summary>
        /// A true bflg throws away all three lists without writing. A false bflg writes them to
        /// three files in SaveFolder, replacing any earlier files, and leaves the lists unchanged.
        /// Any I/O error is shown in a message box and gives false.
        /// </summary>
        public bool LogWrite(bool bflg, string SaveFolder)
        {
            if (bflg)
            {
                this.m_LogRsnStrList.Clear();
                this.m_LogHyoStrList.Clear();
                this.m_LogRijStrList.Clear();
                return true;
            }
            try
            {
                this.LogSave(this.m_LogRsnStrList, Path.Combine(SaveFolder, "ROSEN.txt"));
                this.LogSave(this.m_LogHyoStrList, Path.Combine(SaveFolder, "HYOTAKU.txt"));
                this.LogSave(this.m_LogRijStrList, Path.Combine(SaveFolder, "JYORUI.txt"));
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                return false;
            }
            return true;
        }

        private bool LogSave(ArrayList list, string logpath)
        {
            CRsnErrLogFileIO nio = new CRsnErrLogFileIO();
            nio.CreateFile(logpath);
            foreach (string str in list)
            {
                // Every comma becomes a tab, including any comma inside a value.
                string writeline = str.Replace(",", "\t");
                nio.Write(writeline);
            }
            nio.Close();
            return true;
        }

        /// <summary>
        /// Opens the city .mdb and logs M_ROSEN, M_HYOJN and M_RUIJI rows whose correction columns
        /// 2 or 3 hold a value. It then clears columns according to m_AttMakeType and resets
        /// S_InvDay and R_SYUUSEIRITU. The selects must run before the updates, because the updates
        /// null the very columns they read. It returns true whatever the execute call returns.
        /// </summary>
        public bool MakeSubmitCity(CityCodePath cityInfo)
        {
            string connectionString = this.m_DBCommon.GetCatMdb_Provider(cityInfo.m_path);
            string selectSql = "SELECT 路線番号,時点修正率2,時点修正率3,時点修正2価格,時点修正3価格 FROM M_ROSEN Where 0 < Len(時点修正率2) or 0 < Len(時点修正率3) or 0 < Len(時点修正2価格) or 0 < Len(時点修正3価格)";
            DataTable table = this.m_DBCommon.GetDataTable(selectSql, connectionString);
            // The header is added only while the list is empty, so after many cities each list
            // still starts with a single header.
            if (this.m_LogRsnStrList.Count == 0)
            {
                this.m_LogRsnStrList.Add("市区町村名,路線番号,時点修正率2,時点修正率3,時点修正2価格,時点修正3価格");
            }
            foreach (DataRow row in table.Rows)
            {
                this.m_LogRsnStrList.Add(cityInfo.m_name + "," + row[0].ToString() + "," + row[1].ToString() + "," + row[2].ToString() + "," + row[3].ToString() + "," + row[4].ToString());
            }
            string text3 = "SELECT 標準宅地番号,時点修正率2,時点修正率3,時点修正2価格,時点修正3価格 FROM M_HYOJN Where 0 < Len(時点修正率2) or 0 < Len(時点修正率3) or 0 < Len(時点修正2価格) or 0 < Len(時点修正3価格)";
            table = this.m_DBCommon.GetDataTable(text3, connectionString);
            if (this.m_LogHyoStrList.Count == 0)
            {
                this.m_LogHyoStrList.Add("市区町村名,標準宅地番号,時点修正率2,時点修正率3,時点修正2価格,時点修正3価格");
            }
            foreach (DataRow row2 in table.Rows)
            {
                this.m_LogHyoStrList.Add(cityInfo.m_name + "," + row2[0].ToString() + "," + row2[1].ToString() + "," + row2[2].ToString() + "," + row2[3].ToString() + "," + row2[4].ToString());
            }
            string text5 = "SELECT JkoNo,時点修正率2,時点修正率3 FROM M_RUIJI Where 0 < Len(時点修正率2) or 0 < Len(時点修正率3)";
            table = this.m_DBCommon.GetDataTable(text5, connectionString);
            if (this.m_LogRijStrList.Count == 0)
            {
                this.m_LogRijStrList.Add("市区町村名,状況類似地域番号,時点修正率2,時点修正率3");
            }
            foreach (DataRow row3 in table.Rows)
            {
                this.m_LogRijStrList.Add(cityInfo.m_name + "," + row3[0].ToString() + "," + row3[1].ToString() + "," + row3[2].ToString());
            }
            // The same value is stored in each 時点修正率FLG column and used below as the R_SYUUSEIRITU
            // CODE.
            string str = "4";
            ArrayList list2 = new ArrayList();
            // TypeA also nulls the base price columns 路線価格 and 価格. TypeB keeps them but clears
            // rates and prices 1 to 3. TypeOld clears only sets 2 and 3. Any other value adds no
            // update, though the statements after the switch still run.
            switch (this.m_AttMakeType)
            {
                case AttMakeTypeEnum.TypeA:
                {
                    string text7 = "UPDATE M_ROSEN SET 時点修正率FLG = '" + str + "',路線価格 = null,時点修正率1 = null,時点修正率2 = null,時点修正率3 = null,時点修正1価格 = null,時点修正2価格 = null,時点修正3価格 = null";
                    list2.Add(text7);
                    text7 = "UPDATE M_HYOJN SET 時点修正率FLG = '" + str + "',価格 = null,時点修正率1 = null,時点修正率2 = null,時点修正率3 = null,時点修正1価格 = null,時点修正2価格 = null,時点修正3価格 = null";
                    list2.Add(text7);
                    text7 = "UPDATE M_RUIJI SET 時点修正率FLG = '" + str + "',時点修正率1 = null,時点修正率2 = null,時点修正率3 = null";
                    list2.Add(text7);
                    break;
                }
                case AttMakeTypeEnum.TypeB:
                {
                    string text8 = "UPDATE M_ROSEN SET 時点修正率FLG = '" + str + "',時点修正率1 = null,時点修正率2 = null,時点修正率3 = null,時点修正1価格 = null,時点修正2価格 = null,時点修正3価格 = null";
                    list2.Add(text8);
                    text8 = "UPDATE M_HYOJN SET 時点修正率FLG = '" + str + "',時点修正率1 = null,時点修正率2 = null,時点修正率3 = null,時点修正1価格 = null,時点修正2価格 = null,時点修正3価格 = null";
                    list2.Add(text8);
                    text8 = "UPDATE M_RUIJI SET 時点修正率FLG = '" + str + "',時点修正率1 = null,時点修正率2 = null,時点修正率3 = null";
                    list2.Add(text8);
                    break;
                }
                case AttMakeTypeEnum.TypeOld:
                {
                    string text9 = "UPDATE M_ROSEN SET 時点修正率FLG = '" + str + "',時点修正率2 = null,時点修正率3 = null,時点修正2価格 = null,時点修正3価格 = null";
                    list2.Add(text9);
                    text9 = "UPDATE M_HYOJN SET 時点修正率FLG = '" + str + "',時点修正率2 = null,時点修正率3 = null,時点修正2価格 = null,時点修正3価格 = null";
                    list2.Add(text9);
                    text9 = "UPDATE M_RUIJI SET 時点修正率FLG = '" + str + "',時点修正率2 = null,時点修正率3 = null";
                    list2.Add(text9);
                    break;
                }
            }
            // These run for every type. Deleting CODE '4' before the insert leaves exactly one
            // such row, even when a city file is processed twice.
            string item = "UPDATE S_InvDay SET InvDay = '平成23年1月1日'";
            list2.Add(item);
            item = "DELETE FROM R_SYUUSEIRITU WHERE CODE = '4'";
            list2.Add(item);
            item = "INSERT INTO R_SYUUSEIRITU (CODE,期間１,期間2,期間3,FLG) VALUES('4','H23.1.1～H23.7.1','H23.1.1～H24.7.1','H23.1.1～H25.7.1',0)";
            list2.Add(item);
            // All statements are sent in one call.
            this.m_DBCommon.CommdExecuteNonQuery(list2, connectionString);
            return true;
        }

        /// <summary>
        /// Sets values equal to BASE_IDENTITY2006 and SUBMITWORK_IDENTITY2006. No file is read.
        /// </summary>
        public bool ReadConfig()
        {
            this.m_BaseIdentity = "3201";
            this.m_SubmitWorkIdentity = "3202";
            return true;
        }

        /// <summary>
        /// Does nothing if GetRootPath finds no single row or no existing folder. Otherwise it
        /// removes the group's folder, city table, AttMdb row, listed files and AttMdbView rows, in
        /// that order. The root path is read before the AttMdb row is deleted, because that row
        /// supplies it.
        /// </summary>
        public void RsnK_DeleteIdentity(string Identity)
        {
            string switchPath;
            string rootPath;
            string connectionString = this.m_DBCommon.GetRsnKConStr();
            rootPath = this.GetRootPath(Identity);
            if (rootPath.Length == 0)
            {
                return;
            }
            string path = this.AttMdbCombinFolder(rootPath, Identity);
            if (Directory.Exists(path))
            {
                try
                {
                    // Any failure to delete the folder is ignored, and the database cleanup still
                    // runs.
                    Directory.Delete(path, true);
                }
                catch
                {
                }
            }
            this.m_DBCommon.CommdExecuteNonQuery("DROP TABLE MAP_VIEW" + Identity, connectionString);
            this.m_DBCommon.CommdExecuteNonQuery("DELETE * FROM AttMdb WHERE Identity = '" + SqlQuote(Identity) + "'", connectionString);
            // AttMdbView rows are matched on their 年度 column against the Identity, and each stored
            // パス file is deleted if it exists.
            DataTable table = this.m_DBCommon.GetDataTable("SELECT パス FROM AttMdbView WHERE 年度 ='" + SqlQuote(Identity) + "'", connectionString);
            foreach (DataRow row in table.Rows)
            {
                switchPath = row["パス"].ToString();
                if (File.Exists(switchPath))
                {
                    File.Delete(switchPath);
                }
            }
            this.m_DBCommon.CommdExecuteNonQuery("DELETE * FROM AttMdbView WHERE 年度 = '" + SqlQuote(Identity) + "'", connectionString);
        }

        /// <summary>
        /// Setting this changes which group IsCheckSubmitWorkIdentityDataGroup looks up.
        /// </summary>
        public string SubmitWorkIdentity
        {
            get
            {
                return this.m_SubmitWorkIdentity;
            }
            set
            {
                this.m_SubmitWorkIdentity = value;
            }
        }

        /// <summary>
        /// Chooses which columns MakeSubmitCity clears.
        /// </summary>
        public AttMakeTypeEnum AttMakeType
        {
            get
            {
                return this.m_AttMakeType;
            }
            set
            {
                this.m_AttMakeType = value;
            }
        }

        public string CopyBaseIdentity
        {
            get
            {
                return this.m_CopyBaseIdentity;
            }
            set
            {
                this.m_CopyBaseIdentity = value;
            }
        }

        /// <summary>
        /// Becomes the title of every AttMdb row that Copy_AttMdbTable inserts.
        /// </summary>
        private string m_Title = "平成24年度評価センター提供用作業データ";
    }
}
