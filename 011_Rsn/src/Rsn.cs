/*
 * Groups map objects by the exact coordinate of a point they share, so a selection at one spot can
 * hold several objects. CSelectPoint entries live in an ArrayList owned by the caller. Static
 * helpers find entries by exact X and Y equality, add or merge objects into them, remove them,
 * count objects across all entries and pick one object by a running index. AMObjects and AMParents
 * are filled in step, so the parent at a position belongs to the object at the same position.
 * Per-entry tables keyed by LinkCode hold vertex indexes, which GetVertices uses to choose a
 * polygon's outer or inner vertex list. CSelectAM is a plain holder for one parent object and one
 * child object.
 */
using System;
using System.Collections.Generic;

namespace Rsn
{
	public class CSelectAM
	{
        private ActiveMap.Map.MapObject.CAMObject m_Parent;
        private ActiveMap.Map.MapObject.CAMObject m_Child;

        public CSelectAM()
        {
        }

        public ActiveMap.Map.MapObject.CAMObject Parent
        {
            get
            {
                return this.m_Parent;
            }
            set
            {
                this.m_Parent = value;
            }
        }

        public ActiveMap.Map.MapObject.CAMObject Child
        {
            get
            {
                return this.m_Child;
            }
            set
            {
                this.m_Child = value;
            }
        }
	}


    // 複数のオブジェクト選択時に使用
    public class CSelectPoint
    {
        private ActiveMap.Map.MapObject.IVertex m_vtPoint;
        private ActiveMap.Map.MapObject.CAMObjects m_AMObjects;
        private ActiveMap.Map.MapObject.CAMObjects m_AMParents;
        /// <summary>
        /// Filled only by the seven-argument SetSelectPoint and read by GetVertexIndex. A key with
        /// no entry reads back as -1.
        /// </summary>
        private System.Collections.IDictionary m_vtIndexes;	//	<LinkCode, Index>
        /// <summary>
        /// Inner vertex list index per LinkCode, read by GetInVertexIndex and used by GetVertices
        /// to pick a polygon ring.
        /// </summary>
        private System.Collections.IDictionary m_vtInIndexes;

        //パス上かどうか
        private bool m_bOnline;

        public CSelectPoint()
        {
            this.m_AMObjects = new ActiveMap.Map.MapObject.CAMObjects();
            this.m_AMParents = new ActiveMap.Map.MapObject.CAMObjects();
            this.m_vtPoint = new ActiveMap.Map.MapObject.CIVertex();
            // 画面上に書いている道路のインデックス
            this.m_vtIndexes = new System.Collections.Hashtable();
            this.m_vtInIndexes = new System.Collections.Hashtable();

            this.m_bOnline = false;
        }

        public ActiveMap.Map.MapObject.IVertex vtPoint
        {
            get
            {
                return this.m_vtPoint;
            }
            set
            {
                this.m_vtPoint = value;
            }
        }

        public ActiveMap.Map.MapObject.CAMObjects AMObjects
        {
            get
            {
                return this.m_AMObjects;
            }
            set
            {
                this.m_AMObjects = value;
            }
        }

        public ActiveMap.Map.MapObject.CAMObjects AMParents
        {
            get
            {
                return this.m_AMParents;
            }
            set
            {
                this.m_AMParents = value;
            }
        }

        public System.Collections.IDictionary vtIndexes
        {
            get
            {
                return this.m_vtIndexes;
            }
        }

        public System.Collections.IDictionary vtInIndexes
        {
            get
            {
                return this.m_vtInIndexes;
            }
        }

        public bool bOnline
        {
            get
            {
                return this.m_bOnline;
            }
            set
            {
                this.m_bOnline = value;
            }
        }
        
        /// <summary>
        /// 指定した座標の点情報を返す
        /// 見つからない場合は null を返す
        /// </summary>
        /// <param name="List">リスト</param>
        /// <param name="vt">点</param>
        /// <returns></returns>
        public static CSelectPoint GetSelectPoint(System.Collections.ArrayList List, ActiveMap.Map.MapObject.IVertex vt)
        {
            // Linear scan. An entry matches only on exact equality of both X and Y, with no
            // tolerance. Elements that are not CSelectPoint are skipped. s is reset after each
            // mismatch, so null comes back when nothing matches.
            CSelectPoint s = null;

            if (List == null || vt == null)
            {
                return s;
            }

            //同一の点検索
            for (int i = 0; i < List.Count; i++)
            {
                s = List[i] as CSelectPoint;
                if (s != null)
                {
                    if (vt.X == s.vtPoint.X && vt.Y == s.vtPoint.Y)
                    {
                        break;
                    }
                    s = null;
                }
            }

            return s;
        }
        
        /// <summary>
        /// 指定した座標に点情報を追加する
        /// </summary>
        /// <param name="List">リスト</param>
        /// <param name="vt">点</param>
        /// <param name="am">道路</param>
        public static void SetSelectPoint(System.Collections.ArrayList List, ActiveMap.Map.MapObject.IVertex vt, ActiveMap.Map.MapObject.CAMObject am, ActiveMap.Map.MapObject.CAMObject amParent)
        {
            // Builds a new CIVertex from X and Y for a new entry rather than storing vt itself. A
            // LinkCode already present at the point is ignored, together with its parent, so the
            // two lists stay aligned.
            CSelectPoint s = GetSelectPoint(List, vt);

            if (s == null)
            {
                s = new CSelectPoint();
                s.vtPoint = new ActiveMap.Map.MapObject.CIVertex(vt.X, vt.Y);
                List.Add(s);
            }

            if (s.AMObjects.Exist(am.LinkCode) == false)
            {
                s.AMObjects.Add(am);
                s.AMParents.Add(amParent);
            }
        }

        /// <summary>
        /// 指定した座標に点情報を追加する
        /// </summary>
        /// <param name="List">リスト</param>
        /// <param name="vt">点</param>
        /// <param name="am">道路</param>
        /// <param name="bOnline">パス上かどうか</param>
        public static void SetSelectPoint(System.Collections.ArrayList List, ActiveMap.Map.MapObject.IVertex vt, ActiveMap.Map.MapObject.CAMObject am, ActiveMap.Map.MapObject.CAMObject amParent, int nInIndex, int nIndex, bool bOnline)
        {
            // Unlike the duplicate check below, the index tables and bOnline are written on every
            // call. A repeated LinkCode updates its indexes, and bOnline for the whole point takes
            // the value from the latest call.
            CSelectPoint s = GetSelectPoint(List, vt);

            if (s == null)
            {
                s = new CSelectPoint();
                s.vtPoint = new ActiveMap.Map.MapObject.CIVertex(vt.X, vt.Y);
                List.Add(s);
            }

            // 画面上に書いている道路のインデックス
            s.vtInIndexes[am.LinkCode] = nInIndex;
            s.vtIndexes[am.LinkCode] = nIndex;

            s.bOnline = bOnline;

            // 重複を無くす
            if (s.AMObjects.Exist(am.LinkCode) == false)
            {
                s.AMObjects.Add(am);
                s.AMParents.Add(amParent);
            }
        }

        /// <summary>
        /// CSelectPoint のセット
        /// 同一のキーがあれば、中身のリストをセットする
        /// </summary>
        public static void SetSelectPoint(System.Collections.ArrayList List, CSelectPoint sp)
        {
            // When no entry has sp's coordinate, sp itself is added to the list. Otherwise only
            // objects whose LinkCode is new are merged into the old entry, with their parents.
            // sp's index tables are not merged.
            CSelectPoint spOld = GetSelectPoint(List, sp.vtPoint);

            if (spOld == null)
            {
                List.Add(sp);
                return;
            }

            // CAMObjects is indexed from 1 here, so the loop runs from 1 to Count inclusive.
            for (int i = 1; i <= sp.AMObjects.Count; i++)
            {
                if (spOld.AMObjects.Exist(sp.AMObjects[i].LinkCode) == false)
                {
                    spOld.AMObjects.Add(sp.AMObjects[i]);
                    spOld.AMParents.Add(sp.AMParents[i]);
                }
            }
        }
        /// <summary>
        /// 指定した座標の点情報を削除する
        /// </summary>
        public static void Remove(System.Collections.ArrayList List, ActiveMap.Map.MapObject.IVertex vt)
        {
            // Removes only the first entry at that coordinate. If no entry matches, the list is
            // left unchanged.
            CSelectPoint Sp = GetSelectPoint(List, vt);
            if (Sp != null)
            {
                List.Remove(Sp);
            }
        }
        
        /// <summary>
        /// 総数を返す
        /// </summary>
        /// <returns></returns>
        public static int GetTotalCount(System.Collections.ArrayList List)
        {
            int nCount = 0;
            // The foreach casts every element to CSelectPoint, so any other element type throws.
            // An empty list gives 0.
            foreach (CSelectPoint sp in List)
            {
                nCount += sp.AMObjects.Count;
            }
            return nCount;
        }

        /// <summary>
        /// リスト内での指定したインデックスのCSelectPointを返す
        /// </summary>
        public static CSelectPoint GetEachPoint(System.Collections.ArrayList List, int nIndex)
        {
            // nIndex counts objects from 0 across all entries in list order. For example, entry A
            // holds 2 objects and entry B holds 3. A's objects take counts 0 and 1, so nIndex 3
            // lands on B's second object (j = 2). The result is a new CSelectPoint that shares the
            // entry's vtPoint and holds just that object and its parent. It has no vertex indexes.
            // A negative or too-large nIndex returns null.
            CSelectPoint sp = null;
            CSelectPoint s = null;

            int nCount = 0;
            bool bFlag = false;

            //同一の点検索
            for (int i = 0; i < List.Count; i++)
            {
                // s is used without a null check, so every element must be a CSelectPoint.
                s = List[i] as CSelectPoint;

                for (int j = 1; j <= s.AMObjects.Count; j++)
                {
                    if (nCount == nIndex)
                    {
                        sp = new CSelectPoint();
                        sp.vtPoint = s.vtPoint;
                        sp.AMObjects.Add(s.AMObjects[j]);
                        sp.AMParents.Add(s.AMParents[j]);

                        bFlag = true;
                        break;
                    }
                    nCount++;
                }
                if (bFlag)
                {
                    break;
                }
            }

            return sp;
        }

        /// <summary>
        /// Hashtable returns null for a missing key, so a LinkCode never recorded yields -1.
        /// </summary>
        public int GetVertexIndex(string LinkCode)
        {
            int nIndex = -1;
            if(this.m_vtIndexes[LinkCode] != null){
                nIndex = (int)this.m_vtIndexes[LinkCode];
            }

            return nIndex;
        }

        public int GetInVertexIndex(string LinkCode)
        {
            int nIndex = -1;
            if (this.m_vtInIndexes[LinkCode] != null)
            {
                nIndex = (int)this.m_vtInIndexes[LinkCode];
            }

            return nIndex;
        }

        public ActiveMap.Map.MapObject.CVertices GetVertices(ActiveMap.Map.MapObject.CAMObject am)
        {
            ActiveMap.Map.MapObject.CVertices vs = null;

            // For a polygon, an inner index above 0 selects that entry of InVerticesList. Both 0
            // and the -1 for a missing LinkCode select the outer Vertices. A polygon whose
            // ULayerObject is not a CUPoly returns null. Other figure types return their own
            // Vertices.
            if (am.Type == ActiveMap.Map.MapObject.FigureType.Poly)
            {
                ActiveMap.Map.MapObject.CUPoly up = am.ULayerObject as ActiveMap.Map.MapObject.CUPoly;
                if (up != null)
                {
                    int nInIndex = GetInVertexIndex(am.LinkCode);
                    if (nInIndex > 0)
                    {
                        vs = up.InVerticesList[nInIndex];
                    }
                    else
                    {
                        vs = up.Vertices;
                    }
                }
            }
            else
            {
                vs = am.Vertices;
            }

            return vs;
        }
    }
}
