/*
 * Holds price-carrying map objects for list display and querying. CRsnPrices keeps CAMObjects as a
 * data-binding list and builds a WHERE ... IN clause from their link codes. CRsnPrice attaches an
 * integer or floating price, an ID and attribute text to one map object, and can fill its group
 * with child objects built from a link-code table. The comparers order prices or vertices for
 * sorting. GetChildObject needs GroupeTalble set, and the object's user-layer object must be a
 * group, before it is called.
 */
using ActiveMap.Map.MapObject;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Rsn
{
    /// <summary>
    /// 路線価線クラス
    /// </summary>
    public class CRsnPrices : CAMObjects, System.ComponentModel.IListSource
    {
        #region IListSource メンバ

        /// <summary>
        /// Adds each object of ams to this collection, keeping their order.
        /// </summary>
        public CRsnPrices(CAMObjects ams, CRsnCommon Cmn)
        {
            foreach (CAMObject obj in ams)
            {
                base.Add(obj);
            }
        }

        /// <summary>
        /// IListSourceのGetLListメソッドのオーバライド
        /// </summary>
        /// <returns></returns>
        public System.Collections.IList GetList()
        {
            // Returns the underlying list itself, so a bound grid works on the same objects held
            // here.
            return base.List;

        }

        /// <summary>
        /// IListSourceのIList-Collection-QuesitonのオーバーライドおよびDataGridが自分で
        /// 一覧表示を作らないようにする。
        /// </summary>
        public bool ContainsListCollection
        {
            // False tells data binding that GetList returns the data rows themselves, not a list
            // of lists.
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Builds a WHERE ... IN clause from the link codes, each quoted with any single quotes
        /// doubled. Example: codes A, B and C give " Where EL In ('A' , 'B' , 'C')". The loop
        /// covers all but the last element, which is appended afterwards without a trailing comma,
        /// and a progress message is posted at items 0, 100, 200 and so on.
        /// </summary>
        public string MakeCriteriaForWhereIn(CRsnCommon Cmn)
        {
            string strRtn = " Where EL In (";
            int i = 0;
            CAMObject Obj = null;
            for (int iMax = base.List.Count; i < iMax - 1; i++)
            {
                if (i % 100 == 0)
                {
                    Cmn.SetMainText("リスト表示用のデータを取得しています。(" + i.ToString() + "/" + iMax.ToString() + "件)");
                }
                Obj = base.List[i] as CAMObject;
                // Entries that are not CAMObjects are skipped here and add no comma.
                if (Obj != null)
                {
                    strRtn += "'" + EscapeQuote(Obj.LinkCode) + "' ";
                    strRtn += ", ";
                }
            }
            strRtn += "'" + EscapeQuote((base.List[i++] as CAMObject).LinkCode) + "'" ;
            strRtn += ")";
            return strRtn;
        }
        /// <summary>
        /// Doubles each single quote, so a code such as a'b ends up as 'a''b' inside the clause;
        /// null is returned unchanged.
        /// </summary>
        private static string EscapeQuote(string str)
        {
            if (str == null)
                return str;
            return str.Replace("'", "''");
        }
        #endregion IListSource メンバ
    }
    /// <summary>
    /// 路線価を型に応じて包含する形でソートする。
    /// </summary>
    public class DPriceSorter : IComparer
    {
        #region IComparer メンバ

        /// <summary>
        /// Orders by dPrice ascending, and a null or non-CRsnPrice argument compares as equal.
        /// Example: 120.5 against 98.0 gives 1.
        /// </summary>
        public int Compare(object x, object y)
        {
            CRsnPrice Prix = x as CRsnPrice;
            CRsnPrice Priy = y as CRsnPrice;
            if( Prix == null || Priy == null)
                return 0;
            if( Prix.dPrice < Priy.dPrice)
                return -1;
            if( Prix.dPrice == Priy.dPrice)
                return 0;
            if( Prix.dPrice > Priy.dPrice)
                return 1;
            return 0;
        }

        #endregion IComparer メンバ
    }
    /// <summary>
    /// 路線価(整数)を型に応じて包含する形でソートする。
    /// </summary>
    public class IntPriceSorter : IComparer
    {
        #region IComparer メンバ

        /// <summary>
        /// Works like DPriceSorter but on the integer Price, so objects built with only a double
        /// price all compare equal, since their Price stays 0.
        /// </summary>
        public int Compare(object x, object y)
        {
            CRsnPrice Prix = x as CRsnPrice;
            CRsnPrice Priy = y as CRsnPrice;
            if( Prix == null || Priy == null)
                return 0;
            if( Prix.Price < Priy.Price)
                return -1;
            if( Prix.Price == Priy.Price)
                return 0;
            if( Prix.Price > Priy.Price)
                return 1;
            return 0;
        }

        #endregion IComparer メンバ
    }
    public class XYAxisSorter : IComparer
    {
        #region IComparer メンバ

        /// <summary>
        /// Orders vertices by Y and then by X, even though the branches test X first: whenever the
        /// Y values differ, Y decides. Example: (5,1) against (3,4) gives -1 because 1 &lt; 4,
        /// while (5,4) against (3,4) gives 1.
        /// </summary>
        public int Compare(object x, object y)
        {
            CIVertex Vetx = x as CIVertex;
            CIVertex Vety = y as CIVertex;
            if( Vetx == null || Vety == null)
                return 0;
            if( Vetx.X > Vety.X)
            {
                if( Vetx.Y < Vety.Y)
                    return -1;
                return 1;
            }
            if( Vetx.X == Vety.X)
            {
                if( Vetx.Y > Vety.Y)
                    return 1;
                if( Vetx.Y == Vety.Y)
                    return 0;
                return -1;
            }
            if( Vetx.X < Vety.X)
            {
                if( Vetx.Y <= Vety.Y)
                    return -1;
                return 1;
            }
            return 0;
        }

        #endregion IComparer メンバ
    }
    /// <summary>
    /// 路線価線評点位置を記録する。
    /// </summary>
    public class CChikaMetaPosition : CIVertex
    {
        public int MetaIndex; // すでに抜き出したメタデータのプロパティ

        /// <summary>
        /// Copies only the coordinates; MetaIndex starts at 0.
        /// </summary>
        public CChikaMetaPosition( CIVertex vt )
        {
            this.X = vt.X;
            this.Y = vt.Y;
        }
    }
    /// <summary>
    /// CAMObjectに路線価とサイクルの計算を実行し記録する機能
    /// </summary>
    public class CRsnPrice : CAMObject, IComparable
    {
        /// <summary>
        /// Price and dPrice are independent. The int constructors set only Price and the double
        /// constructors set only dPrice, leaving the other at 0.
        /// </summary>
        long m_Price;
        double m_dPrice;
        StringCollection m_ChildLinkCode;       // 対象位置にIDの書かれたオブジェクト
        /// <summary>
        /// Maps a link code to its child link codes, either a single code or several joined by
        /// commas; GetChildObject reads it.
        /// </summary>
        Hashtable m_GroupeTalble;
        int m_Ctgry;                            // 路線価・標準宅地値・地価公示属性
        public string m_JkoNo;                // 状況類似番号
        public string m_JkoYotoName;          // 状況類似用途
        public Point Location;
        public long Price
        {
            get{ return m_Price;}
            set{ m_Price = value;}
        }
        public double dPrice
        {
            get{ return m_dPrice;}
            set{ m_dPrice = value;}
        }
        /// <summary>
        /// Chains to the integer price constructor, then sets the link code.
        /// </summary>
        public CRsnPrice( string strLinkCode, int Price) : this(Price)
        {
            this.LinkCode = strLinkCode;
        }
        public CRsnPrice( string strLinkCode, double dPrice) : this(dPrice)
        {
            this.LinkCode = strLinkCode;
        }
        /// <summary>
        /// ID starts empty, so tooltips show "" rather than null when it is never set.
        /// </summary>
        string m_ID = "";
        public CRsnPrice(double dPrice)
        {
            m_dPrice = dPrice;
            m_ChildLinkCode = new System.Collections.Specialized.StringCollection();
        }
        public CRsnPrice(int Price)
        {
            m_Price = Price;
            m_ChildLinkCode = new System.Collections.Specialized.StringCollection();
        }
        /// <summary>
        /// Starts from the price, then takes LinkCode, Type and ULayerObject from other; no other
        /// properties are taken over.
        /// </summary>
        public CRsnPrice(CAMObject other, int Price) : this(Price)
        {
            CopyFrom(other);
        }
        public StringCollection ChildLinkCode
        {
            get{ return m_ChildLinkCode;}
            set{ m_ChildLinkCode = value;}
        }
        public Hashtable GroupeTalble
        {
            set{ m_GroupeTalble = value;}
        }
        public int Ctgry
        {
            get{ return m_Ctgry; }
            set{ m_Ctgry = value;}
        }
        public string ID
        {
            get{ return m_ID;}
            set{ m_ID = value;}
        }
        #region IComparable メンバ

        /// <summary>
        /// Compares by the integer Price only, in ascending order; obj must be a CRsnPrice or the
        /// cast throws. Example: this 500 against 300 gives 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            CRsnPrice pri = ( CRsnPrice) obj;
            long msp = pri.Price;
            if( msp < this.m_Price)
                return 1;
            if( this.m_Price == msp)
                return 0;
            return -1;
        }
        /// <summary>
        /// Transfers only LinkCode, Type and ULayerObject; the target's colors, widths and other
        /// properties stay as they were.
        /// </summary>
        public void CopyTo( CAMObject other)
        {
            other.LinkCode = this.LinkCode;
            other.Type = this.Type;
            other.ULayerObject = this.ULayerObject;
        }
        public void CopyFrom( CAMObject other)
        {
            this.LinkCode = other.LinkCode;
            this.Type = other.Type;
            this.ULayerObject = other.ULayerObject;
        }
        /// <summary>
        /// Adds child objects to this object's group for the codes stored under its link code, and
        /// adds nothing when there is no entry. ULayerObject must be a CUGroup, and GroupeTalble
        /// must be set before the call.
        /// </summary>
        public void GetChildObject(int LayerNo, ActiveMap.Map.MapObject.FigureType type, int MapClientID)
        {
            Regex reg = new Regex(",");
            string str = (string)this.m_GroupeTalble[this.LinkCode];
            if( str == null)
                return;

            // A comma means several children, each typed from its own code; a single code is typed
            // from the type argument instead.
            if(reg.IsMatch(str))
            {
                string[] strArray = str.Split(new char[]{','});
                foreach(string LCode in strArray)
                {
                    CAMObject obj = new CAMObject();
                    obj.LinkCode = LCode;

                    // The figure type comes from the code after its first three characters, so
                    // each code must be at least three characters long. Polylines, symbols and
                    // texts get width 3, and any other type leaves ULayerObject null and is
                    // skipped.
                    string code = LCode.Substring(3);
                    UFigureType uGroupType =  CULayCommon.GetUFigureType( code);
                    if( uGroupType == UFigureType.Polyline)
                    {
                        obj.Type = ActiveMap.Map.MapObject.FigureType.図郭と路線価;
                        obj.ULayerObject = new CULine();
                        obj.BorderWidth = 3;
                    }
                    else if( uGroupType == UFigureType.Symbol)
                    {
                        obj.Type = ActiveMap.Map.MapObject.FigureType.標準宅地評点;
                        obj.ULayerObject = new CUSymb();
                        obj.BorderWidth = 3;
                    }
                    else if( uGroupType == UFigureType.Text)
                    {
                        obj.Type = ActiveMap.Map.MapObject.FigureType.文字;
                        obj.ULayerObject = new CUText();
                        obj.BorderWidth = 3;
                    }
                    if( obj.ULayerObject == null)
                        continue;
                    obj.ULayerObject.LayerNo = LayerNo;
                    obj.MapClientID  = MapClientID; 
                    (this.ULayerObject as CUGroup).ULayerObjects.Add(obj);
                }
                return;
            }
            CAMObject am = new CAMObject();
            am.LinkCode = str;
            // type must be one of the two cases below, because the following steps set the layer
            // and client ID on the user-layer object created there.
            if( type == ActiveMap.Map.MapObject.FigureType.図郭と路線価)
            {
                am.Type = ActiveMap.Map.MapObject.FigureType.図郭と路線価;
                am.ULayerObject = new CULine();
                am.BorderWidth = 3;
            }
            else if(type == ActiveMap.Map.MapObject.FigureType.標準宅地評点)
            {
                am.Type = ActiveMap.Map.MapObject.FigureType.標準宅地評点;
                am.ULayerObject = new CUSymb();
                am.BorderWidth = 3;
            }
            am.ULayerObject.LayerNo = LayerNo;
            am.MapClientID = MapClientID;
            (this.ULayerObject as CUGroup).ULayerObjects.Add(am);
        }
        #endregion
        

    }
}
