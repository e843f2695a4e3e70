/*
 * Gathers map objects that carry land prices, builds SQL from their link codes, and sorts them.
 * CRsnPrices copies an existing object collection, exposes it for data binding through
 * IListSource, and turns the elements' link codes into a quoted WHERE EL IN clause. CRsnPrice
 * holds an integer or floating price plus a group table, and GetChildObject reads that table to
 * fill its group layer object with child line, symbol or text objects. The comparer classes order
 * prices by Price or dPrice, and order vertices by Y and then X.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// CRsnPrices の概要の説明です。
	/// </summary>
	public class CRsnPrices : CAMObjects, IListSource
	{
		/// <summary>
		/// The Cmn argument is not used here; the new collection holds the same objects as ams, in
		/// the same order.
		/// </summary>
		public CRsnPrices(CAMObjects ams, CRsnCommon Cmn ) : base()
		{
			foreach( CAMObject ao in ams )
			{
				Add(ao);
			}
		}

		/// <summary>
		/// 保持しているリストを返却します。
		/// </summary>
		/// <returns>属性リストのＣＲＳＮが返却されている筈</returns>
		public IList GetList()
		{
			return this.List;
		}
		/// <summary>
		/// <see cref="IListSource"/>の「ある」「ない」の選択
		/// ・・「IListSource」インターフェースの継承先で使用される・・
		/// </summary>
		public bool ContainsListCollection
		{
			get{ return  false; }
		}
 
		/// <summary>
		/// Expects at least one element. For link codes A, B and C the result is " Where EL In ('A'
		/// , 'B' , 'C')".
		/// </summary>
		public string MakeCriteriaForWhereIn( CRsnCommon Cmn )
		{
			string strCriteria = " Where EL In (";
			int	il = 0;
			CAMObject	ao = null;
			int iCount = this.List.Count;
			// The loop stops before the last element, so every code it adds gets a trailing comma.
			// Null entries are skipped along with their comma.
			for( ; il < iCount - 1; il++ )
			{
				// Updates the progress text once every 100 elements, at indexes 0, 100, 200 and so
				// on.
				if( il%100 == 0 )
					Cmn.SetMainText( "リスト表示用のデータを取得しています。(" + il + "/" + iCount + "件)" );

				ao = this.List[ il ] as CAMObject;
				if( ao == null )
					continue;
				strCriteria = strCriteria	+ "'" + EscapeLiteral( ao.LinkCode ) + "' ";
				strCriteria += ", "; 
			}
			// The last element is added after the loop with no separator and no null check, which
			// closes the list.
			strCriteria = strCriteria	+ "'" + EscapeLiteral( ( this.List[ il++ ] as CAMObject ).LinkCode ) + "'";
			strCriteria += ")"; 
			return	strCriteria;
		}

		/// <summary>
		/// Doubles each single quote so a code such as O'K becomes O''K inside the SQL literal. A
		/// null code is returned unchanged and adds nothing when concatenated.
		/// </summary>
		private static string EscapeLiteral( string value )
		{
			if( value == null )
				return value;
			return value.Replace( "'", "''" );
		}
	}

	
	/// <summary>
	/// DPriceSorter の概要の説明です。
	/// </summary>
	public class DPriceSorter : IComparer
	{
		#region IComparer メンバ

		/// <summary>
		/// Sorts by dPrice in ascending order. A pair that includes a non-CRsnPrice, or a NaN
		/// price, compares as equal.
		/// </summary>
		public int Compare(object x, object y)
		{
			CRsnPrice t1 = x as CRsnPrice;
			CRsnPrice t2 = y as CRsnPrice;
			if( t1 == null || t2 == null )
				return 0;

			if( t1.dPrice < t2.dPrice)
				return -1;
			else if ( t1.dPrice == t2.dPrice )
				return 0;
			else if( t1.dPrice > t2.dPrice)
				return 1;
			return 0;	
		}

		#endregion
	}

	/// <summary>
	/// IntPriceSorter の概要の説明です。
	/// </summary>
	public class IntPriceSorter : IComparer
	{
		#region IComparer メンバ

		public int Compare(object x, object y)
		{
			CRsnPrice t1 = x as CRsnPrice;
			CRsnPrice t2 = y as CRsnPrice;
			if( t1 == null || t2 == null )
				return 0;

			if( t1.Price < t2.Price)
				return -1;
			else if ( t1.Price == t2.Price )
				return 0;
			else if( t1.Price > t2.Price)
				return 1;
			return 0;	
		}

		#endregion
	}

	/// <summary>
	/// XYAxisSorter の概要の説明です。
	/// </summary>
	public class XYAxisSorter : IComparer
	{
		#region IComparer メンバ

		/// <summary>
		/// Each branch below gives the sign of the Y difference, and falls back to the X difference
		/// only when the Y values are equal. For example, (5,1) against (2,3) returns -1, so (5,1)
		/// sorts first.
		/// </summary>
		public int Compare(object x, object y)
		{
			CIVertex t1 = x as CIVertex;
			CIVertex t2 = y as CIVertex;
			if( t1 == null || t2 == null )
				return 0;

			if( t1.X > t2.X && t1.Y >= t2.Y )
				return 1;
			else if( t1.X > t2.X && t1.Y < t2.Y )
				return -1;
			else if( t1.X == t2.X && t1.Y >  t2.Y )
				return 1;
			else if( t1.X == t2.X && t1.Y == t2.Y )
				return 0;
			else if( t1.X == t2.X && t1.Y < t2.Y )
				return -1;
			else if( t1.X <  t2.X && t1.Y <= t2.Y )
				return -1;
			else if( t1.X <  t2.X && t1.Y >= t2.Y )
				return 1;
			return 0;	
		}

		#endregion
	}

	/// <summary>
	/// Copies only X and Y from vt. MetaIndex keeps its default of zero until the caller sets it.
	/// </summary>
	public class CChikaMetaPosition : CIVertex 
	{
		public int MetaIndex;
		public CChikaMetaPosition( CIVertex vt )
		{
			this.X = vt.X;
			this.Y = vt.Y;
		}
	}

	/// <summary>
	/// CRsnPrice の概要の説明です。
	/// </summary>
	public class CRsnPrice : CAMObject , IComparable
	{
		private	long	m_Price;
		private double	m_dPrice;
		private StringCollection m_ChildLinkCode;
		private	Hashtable	m_GroupeTalble;
		private	int		m_Ctgry;

		public string m_JkoNo;
		public string m_JkoYotoName;
		public Point Location;

		public long Price { get { return m_Price; } set { m_Price = value; } }
		public double dPrice { get { return m_dPrice; } set { m_dPrice = value; } }

		/// <summary>
		/// Each constructor sets only one of Price or dPrice, and the other stays zero. Use the
		/// comparer that matches how the object was built.
		/// </summary>
		public CRsnPrice( string strLinkCode, int Price )
            : this(Price)
		{
			LinkCode = strLinkCode;		
		}
		public CRsnPrice( string strLinkCode, double dPrice )
            : this(dPrice)
		{
			LinkCode = strLinkCode;		
		}

		private string m_ID = "";
		public CRsnPrice( double dPrice )
		{
			m_dPrice	= dPrice;
			m_ChildLinkCode = new StringCollection();
		}
		public CRsnPrice( int Price )
		{
			m_Price		= Price;
			m_ChildLinkCode = new StringCollection();
		}
		public CRsnPrice( CAMObject other, int Price ) : this(Price)
		{ 
			CopyFrom( other );
		}
		public StringCollection ChildLinkCode { get { return m_ChildLinkCode; } set {m_ChildLinkCode = value; } }
		public Hashtable GroupeTalble { set { m_GroupeTalble = value; } }
		public int Ctgry { get{ return m_Ctgry;} set{ m_Ctgry = value;} }
		public string ID
		{
			get { return m_ID;}
			set { m_ID = value;}
		}

		#region IComparable メンバ

		/// <summary>
		/// obj must be a CRsnPrice, because the cast throws otherwise. Ordering is ascending by the
		/// integer Price only.
		/// </summary>
		public int CompareTo(object obj)
		{
			CRsnPrice objp = (CRsnPrice)obj;
			long dst = objp.Price;

			if( dst < m_Price )
				return 1;
			else if( m_Price == dst )
				return 0;
			else
				return -1;
			
		}
		#endregion

		#region コピー
		public void CopyTo( CAMObject other )
		{
			// Copies the link code, figure type and layer object onto the target object.
			other.LinkCode = LinkCode;
			other.Type = Type;
			other.ULayerObject = ULayerObject;
		}
		/// <summary>
		/// The reverse of CopyTo. The constructor that takes another object uses it after setting
		/// Price.
		/// </summary>
		public void CopyFrom( CAMObject other )
		{
			LinkCode = other.LinkCode;
			Type = other.Type;
			ULayerObject = other.ULayerObject;
		}
		#endregion
		/// <summary>
		/// GroupeTalble must be assigned first, and ULayerObject must be a CUGroup, because each
		/// child is added to its ULayerObjects.
		/// </summary>
		public void GetChildObject( int LayerNo, FigureType type , int MapClientID )
		{
			Regex regexObj = new Regex( "," );

			// The table maps this object's link code to one child code, or to several codes
			// separated by commas.
			string	strLink = (string)m_GroupeTalble[ LinkCode ];
			if( strLink == null )
				return;

			// With several codes, each child's figure type comes from its own code. With a single
			// code, the type argument decides.
			if( regexObj.IsMatch( strLink ) )
			{
				string	strLinksLink;
				string[] arLinks = strLink.Split( ',' );
				CAMObject ao;
				foreach( string ar in arLinks )
				{
					ao = new CAMObject();
					ao.LinkCode = ar;
					
					// The type lookup uses each code from its fourth character on. For
					// "ABC123,DEF456", the children get codes ABC123 and DEF456, and their types
					// come from "123" and "456".
					strLinksLink = ar.Substring( 3 );
					UFigureType ut = CULayCommon.GetUFigureType( strLinksLink );
					if( ut == UFigureType.Line )
					{
						ao.Type = FigureType.NORMAL_LINE;
						ao.ULayerObject = new CULine();
						ao.BorderWidth = 3;
					}
					else if( ut == UFigureType.Symb )
					{
						ao.Type = FigureType.NORMAL_SYMB;
						ao.ULayerObject = new CUSymb();
						ao.BorderWidth = 3;
					}
					else if( ut == UFigureType.Text )
					{
						ao.Type = FigureType.NORMAL_TEXT;
						ao.ULayerObject = new CUText();
						ao.BorderWidth = 3;
					}
					// Every child takes the caller's layer number and map client ID.
					ao.ULayerObject.LayerNo = LayerNo;
					ao.MapClientID = MapClientID;
					( ULayerObject as CUGroup ).ULayerObjects.Add( ao );
				}
			}
			else
			{
				CAMObject ao = new CAMObject();
				ao.LinkCode = strLink;
				// Only line and symbol types are handled for a single child code.
				if( type == FigureType.NORMAL_LINE )
				{
					ao.Type = FigureType.NORMAL_LINE;
					ao.ULayerObject = new CULine();
					ao.BorderWidth = 3;
				}
				else if( type == FigureType.NORMAL_SYMB )
				{
					ao.Type = FigureType.NORMAL_SYMB;
					ao.ULayerObject = new CUSymb();
					ao.BorderWidth = 3;
				}
				ao.ULayerObject.LayerNo = LayerNo;
				ao.MapClientID = MapClientID;
				( ULayerObject as CUGroup ).ULayerObjects.Add( ao );
			}
		}
	}
};
