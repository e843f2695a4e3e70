/*
 * Builds a DataTable with one integer price column, three string rate columns and three integer
 * adjusted-price columns, whose rows are JitenRow objects that each receive the table's
 * CRsnCommon.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Rsn
{
	public class JitenTable : DataTable
	{
		private CRsnCommon m_RsnCommon;
		public JitenTable(CRsnCommon RsnCommon) : base("時点修正後価格")
		{
			m_RsnCommon = RsnCommon;

			Columns.Add("路線価格", typeof(int));
			Columns.Add("時点修正率1", typeof(String));
			Columns.Add("時点修正率2", typeof(String));
			Columns.Add("時点修正率3", typeof(String));
			Columns.Add("時点修正1価格", typeof(int));
			Columns.Add("時点修正2価格", typeof(int));
			Columns.Add("時点修正3価格", typeof(int));
		}

		protected override Type GetRowType()
		{
			return typeof(JitenRow);
		}
		/// <summary>
		/// The DataTable creates every row here, so each row gets m_RsnCommon; GetRowType must name
		/// the same class.
		/// </summary>
		protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
		{
			return new JitenRow(builder) { RsnCommon = m_RsnCommon };
		}

	}

	public class JitenRow : DataRow
	{
		private CRsnCommon m_RsnCommon;
		public CRsnCommon RsnCommon
		{
			set { m_RsnCommon = value; }
		}

		public JitenRow(DataRowBuilder builder):base(builder)
		{
		}
		public void ApplyFraction()
		{
		}
		public string GetJitenResult(int kind)
		{
			// For example, kind 2 reads 時点修正2価格; values outside 1–3 name no column, so the lookup
			// throws.
			String fieldstr = "時点修正" + kind.ToString() + "価格";
			return base[fieldstr].ToString();

		}
	}
}
