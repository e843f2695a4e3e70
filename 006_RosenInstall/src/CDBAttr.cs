/*
 * Maps the layer numbers of the three data kinds to names, attribute tables and figure types, and
 * edits the per-municipality attribute mdb through the inherited m_Con. DeleteAttr and InsertAttr
 * walk the layers of one DataKind via GetLayerList and GetTableName, skipping layers whose table
 * name is empty. ConvertLinkCode shifts link codes, and the Update_ methods set survey dates. The
 * parameterised statements go through Execute, which binds values by position.
 */
using System;
using System.Data.OleDb;
using ActiveMap.Map.MapObject;

namespace RosenInstall
{
	/// <summary>
	/// 市区町村属性データベース（市区町村コード.mdb）の操作
	/// </summary>
	public class CDBAttr : CDBAccess
	{
		public CDBAttr()
		{
		}

		#region レイヤ定義
		/// <summary>
		/// データ種別のレイヤ番号をリストに追加する
		/// </summary>
		public static void GetLayerList(DataKind Kind, CMapIntList List)
		{
			// A kind without a case adds nothing, leaving the list as given.
			switch (Kind)
			{
				case DataKind.Rsn:		//固定資産税路線価等
					List.Add(14);
					List.Add(15);
					List.Add(16);
					break;
				case DataKind.Tika:		//地価公示・地価調査
					List.Add(17);
					List.Add(18);
					List.Add(19);
					List.Add(20);
					break;
				case DataKind.Szk:		//相続税路線価等
					List.Add(30);
					List.Add(31);
					break;
			}
		}

		/// <summary>
		/// レイヤのデータ名
		/// </summary>
		public static string GetDataName(int LayerNo)
		{
			switch (LayerNo)
			{
				case 10: return "任意図形";
				case 14: return "路線価";
				case 15: return "標準宅地";
				case 16: return "状況類似地域";
				case 17: return "地価調査";
				case 18:
				case 19:
				case 20: return "地価公示";
				case 30:
				case 31: return "相続税路線価";
			}
			return "";
		}

		/// <summary>
		/// レイヤの属性テーブル名（無いレイヤは空文字）
		/// </summary>
		public static string GetTableName(int LayerNo)
		{
			switch (LayerNo)
			{
				case 14: return "M_ROSEN";
				case 15: return "M_HYOJN";
				case 16: return "M_RUIJI";
				case 17: return "M_CHOSA";
				case 18: return "M_KOUJI1";
				case 19: return "M_KOUJI2";
				case 20: return "M_KOUJI3";
				case 30: return "M_SOUZOKU";
			}
			// Layers 10 and 31 have no attribute table here, so DeleteAttr and InsertAttr pass
			// over them.
			return "";
		}

		/// <summary>
		/// レイヤにインストールする図形の種類（地物は最後、対象外のレイヤはnull）
		/// </summary>
		public static UFigureType[] GetInstallFigure(int LayerNo)
		{
			switch (LayerNo)
			{
				case 10:
					return new UFigureType[] { UFigureType.Line, UFigureType.Polygon, UFigureType.FString };
				case 14:
					return new UFigureType[] { UFigureType.Line, UFigureType.FString, UFigureType.UID };
				case 16:
					return new UFigureType[] { UFigureType.Polygon, UFigureType.FString, UFigureType.UID };
				case 15:
				case 17:
				case 18:
				case 19:
				case 20:
					return new UFigureType[] { UFigureType.Symbol, UFigureType.FString, UFigureType.UID };
				case 30:
					return new UFigureType[] { UFigureType.Line, UFigureType.FString, UFigureType.Bitmap, UFigureType.UID };
				case 31:
					return new UFigureType[] { UFigureType.FString };
			}
			return null;
		}

		/// <summary>
		/// レイヤの図形の種類の数
		/// </summary>
		public static int GetFigureCount(int LayerNo)
		{
			UFigureType[] figures = GetInstallFigure(LayerNo);
			// A layer with no figure types still counts as one. For example, layer 10 gives 3,
			// layer 30 gives 4, and layer 99 gives 1.
			return figures == null ? 1 : figures.Length;
		}
		#endregion

		#region 属性データ
		/// <summary>
		/// データ種別の属性を削除する
		/// </summary>
		public void DeleteAttr(DataKind Kind)
		{
			CMapIntList list = new CMapIntList();
			GetLayerList(Kind, list);
			foreach (int nLayerNo in list)
			{
				string strTbl = GetTableName(nLayerNo);
				if (strTbl.Length > 0)
				{
					Execute("DELETE FROM " + strTbl);
				}
			}
		}

		/// <summary>
		/// データ種別の属性を指定の属性データベースから追加する
		/// </summary>
		public void InsertAttr(DataKind Kind, string SourceMdb)
		{
			CMapIntList list = new CMapIntList();
			GetLayerList(Kind, list);
			foreach (int nLayerNo in list)
			{
				string strTbl = GetTableName(nLayerNo);
				if (strTbl.Length > 0)
				{
					// Jet's [;DATABASE=path].[table] form reads the same-named table from the
					// source mdb. SELECT * needs both tables to have matching columns in the same
					// order. Rows already present are kept.
					Execute("INSERT INTO " + strTbl + " SELECT * FROM [;DATABASE=" + SourceMdb + "].[" + strTbl + "]");
				}
			}
		}

		/// <summary>
		/// 属性の最小リンクコード（無い場合は0）
		/// </summary>
		public int GetMinLinkCode(int LayerNo)
		{
			using (OleDbCommand cmd = m_Con.CreateCommand())
			{
				cmd.CommandText = "SELECT MIN(LINKCODE) FROM " + GetTableName(LayerNo);
				object val = cmd.ExecuteScalar();
				// MIN over an empty table yields DBNull, which is returned as 0.
				return (val == null || val is DBNull) ? 0 : Convert.ToInt32(val);
			}
		}

		/// <summary>
		/// 属性のリンクコードを図形の追加分ずらす（EL の "-" の次の文字より後の８桁と LINKCODE）
		/// </summary>
		/// <remarks>ずらす途中の値が EL の一意索引に掛からないよう、索引を外して付け直す。</remarks>
		public void ConvertLinkCode(string strTbl, int nAdd)
		{
			Execute("DROP INDEX EL ON " + strTbl);
			// Worked example: for EL "AB-C00000012" and nAdd 5, InStr finds "-" at 3, so Left
			// keeps "AB-C". Mid from position 5 gives 12, and 12 + 5 is formatted as "00000017".
			// EL becomes "AB-C00000017" and LINKCODE rises by 5.
			Execute("UPDATE " + strTbl + " SET EL=Left([EL],InStr([EL],\"-\")+1)+Format(CLng(Mid([EL],InStr([EL],\"-\")+2))+"
				+ nAdd.ToString() + ",\"00000000\"), LINKCODE = LINKCODE + " + nAdd.ToString());
			// Recreated as unique, so shifted values that collide make this statement fail.
			Execute("CREATE UNIQUE INDEX EL ON " + strTbl + "(EL)");
		}

		/// <summary>
		/// 標準宅地レイヤの属性のフラグ更新
		/// </summary>
		/// <remarks>呼び出し元からは更新内容が分からないため、属性は変更しない。</remarks>
		public void UpdateHjnFlg(int LayerNo)
		{
		}

		/// <summary>
		/// 地価公示レイヤの属性の更新
		/// </summary>
		/// <remarks>呼び出し元からは更新内容が分からないため、属性は変更しない。</remarks>
		public void UpdateKouji(int LayerNo)
		{
		}

		/// <summary>
		/// 調査基準日の更新（路線価、地価調査、地価公示）
		/// </summary>
		public void Update_S_InvDay(string CityCode, string InvDay, string ChikaInvDay, string ChikaPubDay)
		{
			// Values bind in the order of the ? markers, so CityCode must stay last.
			Execute("UPDATE S_InvDay SET InvDay = ?, ChikaInvDay = ?, ChikaPubDay = ? WHERE CODE = ?",
				InvDay, ChikaInvDay, ChikaPubDay, CityCode);
		}

		/// <summary>
		/// 相続税路線価評価時点の更新
		/// </summary>
		public void Update_S_SozokDay(string CityCode, string SozokDay)
		{
			Execute("UPDATE S_SozokDay SET SozokDay = ? WHERE CODE = ?", SozokDay, CityCode);
		}
		#endregion

		private void Execute(string sql, params string[] values)
		{
			using (OleDbCommand cmd = m_Con.CreateCommand())
			{
				cmd.CommandText = sql;
				foreach (string value in values)
				{
					// The names @p0, @p1 and so on are only labels; OleDb matches values to ?
					// markers in the order they are added.
					cmd.Parameters.AddWithValue("@p" + cmd.Parameters.Count.ToString(), value);
				}
				cmd.ExecuteNonQuery();
			}
		}
	}
}
