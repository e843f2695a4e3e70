/*
 * Groups selected map objects by vertex position so several objects that share one point can be
 * handled as a single selection entry. The static helpers keep an ArrayList of these entries; the
 * SetSelectPoint overloads first look for an entry with exactly equal X and Y and create one only
 * on a miss. AMObjects and AMParents are parallel lists: a parent is added only together with its
 * object, so equal positions pair them. The polyline overload also records per-LinkCode vertex
 * indexes, which GetVertexIndex, GetInVertexIndex and GetVertices read back. GetTotalCount and
 * GetEachPoint treat the whole list as one flat run of objects.
 */
using System;
using System.Collections;

using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// 選取的範圍時，對所選取的對象增加一些必要的屬性..
	/// </summary>
	public class CSelectPoint
	{
		private IVertex m_vtPoint;
		private CAMObjects m_AMObjects;
		private CAMObjects m_AMParents;
		/// <summary>
		/// Keyed by object LinkCode, holding boxed int indexes; the getters below return -1 when a
		/// key is absent.
		/// </summary>
		private IDictionary m_vtIndexes;	// For moving vertex...
		private IDictionary m_vtInIndexes;
		private bool m_bOnline;				// 為線的節點外加的資訊(是否為兩條線的連接點)

		public CSelectPoint()
		{
			m_AMObjects = new CAMObjects();
			m_AMParents = new CAMObjects();
			m_vtPoint = new CIVertex();
			m_vtIndexes = new Hashtable();
			m_vtInIndexes = new Hashtable();
			m_bOnline = false;
		}

		public IVertex vtPoint
		{
			get{return m_vtPoint;}
			set{m_vtPoint = value;}
		}

		public CAMObjects AMObjects
		{
			get{return m_AMObjects;}
			set{m_AMObjects = value;}
		}

		public CAMObjects AMParents
		{
			get{return m_AMParents;}
			set{m_AMParents = value;}
		}

		public IDictionary vtIndexes
		{
			get{return m_vtIndexes;}
		}

		public IDictionary vtInIndexes
		{
			get{return m_vtInIndexes;}
		}

		public bool bOnline
		{
			get{return m_bOnline;}
			set{m_bOnline = value;}
		}
		/// <summary>
		/// Only conain the selected point..
		/// </summary>
		/// <param name="List"></param>
		/// <param name="vt"></param>
		/// <returns></returns>
		public static CSelectPoint GetSelectPoint(ArrayList List, IVertex vt)
		{
			// Each miss resets sp to null, so the method returns null when no element is a
			// CSelectPoint with exactly equal coordinates.
			CSelectPoint sp = null;

			if (List == null || vt == null)
				return sp;

			for (int i=0; i<List.Count; i++)
			{
				sp = List[i] as CSelectPoint;

				if ((sp != null) &&
					(vt.X == sp.vtPoint.X) &&
					(vt.Y == sp.vtPoint.Y))
				{
					break;
				}
				sp = null;
			}
			return sp;
		}

		public static void SetSelectPoint(ArrayList List, IVertex vt, CAMObject am, CAMObject amParent)
		{
			CSelectPoint sp = GetSelectPoint(List, vt);

			if (sp == null)
			{
				sp = new CSelectPoint();
				// Stores a new vertex built from vt's coordinates instead of keeping vt itself.
				sp.vtPoint = new CIVertex(vt.X, vt.Y);

				// Add to the list...
				List.Add(sp);
			}

			// An object whose LinkCode is already present is skipped, and so is the parent passed
			// with it.
			if (sp.AMObjects.Exist(am.LinkCode)==false)
			{
				sp.AMObjects.Add(am);
				sp.AMParents.Add(amParent);
			}
		}
	
		/// <summary>
		/// for polyline
		/// </summary>
		/// <param name="List"></param>
		/// <param name="vt"></param>
		/// <param name="am"></param>
		/// <param name="amParent"></param>
		/// <param name="bOnline"></param>
		public static void SetSelectPoint(ArrayList List, IVertex vt, CAMObject am, CAMObject amParent, int nInIndex, int nIndex, bool bOnline)
		{
			CSelectPoint sp = GetSelectPoint(List, vt);

			if (sp == null)
			{
				sp = new CSelectPoint();
				sp.vtPoint = new CIVertex(vt.X, vt.Y);

				// Add to the list...
				List.Add(sp);
			}

			// The indexes and bOnline are written even when the object is already listed, so the
			// last call wins; bOnline applies to the whole point, not per object.
			sp.vtInIndexes[am.LinkCode] = nInIndex;
			sp.vtIndexes[am.LinkCode] = nIndex;
			sp.bOnline = bOnline;
			
			if (sp.AMObjects.Exist(am.LinkCode)==false)
			{
				sp.AMObjects.Add(am);
				sp.AMParents.Add(amParent);
			}
		}

		public static void SetSelectPoint(ArrayList List, CSelectPoint sp)
		{
			// On a match only the objects and parents of sp are merged; its vertex indexes and
			// bOnline are not copied, and sp itself is not added.
			CSelectPoint target_sp = GetSelectPoint(List, sp.vtPoint);

			if (target_sp == null)
			{
				// Add to the list...
				List.Add(sp);
			}
			else
			{
				// CAMObjects is indexed from 1 here, so the loop runs from 1 to Count inclusive.
				for (int i=1; i<=sp.AMObjects.Count; i++)
				{
					if (target_sp.AMObjects.Exist(sp.AMObjects[i].LinkCode)==false)
					{
						target_sp.AMObjects.Add(sp.AMObjects[i]);
						target_sp.AMParents.Add(sp.AMParents[i]);
					}
				}
			}
		}

		public static void Remove(ArrayList List, IVertex vt)
		{
			CSelectPoint sp = GetSelectPoint(List, vt);

			if (sp != null)
				List.Remove(sp);
		}

		public static int GetTotalCount(ArrayList List)
		{
			int nTotal = 0;
			// Every element must be a CSelectPoint, or the foreach cast throws.
			foreach (CSelectPoint sp in List)
			{
				nTotal += sp.AMObjects.Count;
			}
			return nTotal;
		}

		public static CSelectPoint GetEachPoint(ArrayList List, int nIndex)
		{
			CSelectPoint sp_source = null;
			CSelectPoint sp_tmp = null;
			int nCnt = 0;
			bool bFind = false;

			// Counts objects across entries in list order. With entry A holding 2 objects and
			// entry B holding 3, nIndex 3 gives B's second object. A negative nIndex, or one at or
			// past the total, returns null.
			for (int i=0; i<List.Count; i++)
			{
				sp_source = List[i] as CSelectPoint;
				for (int j=1; j<=sp_source.AMObjects.Count; j++)
				{
					if (nCnt == nIndex)
					{
						sp_tmp = new CSelectPoint();
						// The returned entry shares the source vertex and carries no vertex
						// indexes.
						sp_tmp.vtPoint = sp_source.vtPoint;
						sp_tmp.AMObjects.Add(sp_source.AMObjects[j]);
						sp_tmp.AMParents.Add(sp_source.AMParents[j]);
						bFind = true;
						break;
					}
					nCnt++;
				}

				if (bFind)
					break;
			}

			return sp_tmp;
		}

		/// <summary>
		/// if not exist, return -1
		/// </summary>
		/// <param name="LinkCode"></param>
		/// <returns></returns>
		public int GetVertexIndex(string LinkCode)
		{
			int nIndex = -1;
			if (m_vtIndexes[LinkCode] != null)
				nIndex = (int)m_vtIndexes[LinkCode];
			return nIndex;
		}

		public int GetInVertexIndex(string LinkCode)
		{
			int nIndex = -1;
			if (m_vtInIndexes[LinkCode] != null)
				nIndex = (int)m_vtInIndexes[LinkCode];
			return nIndex;
		}

		// get the vertex belongs to one of the polyline vertex
		public CVertices GetVertices(CAMObject am)
		{
			CVertices vs = null;

			if (am.Type == ActiveMap.Map.MapObject.FigureType.Polyline)
			{
				CUPoly upoly = am.ULayerObject as CUPoly;

				if (upoly != null)
				{
					int nIndex = GetInVertexIndex(am.LinkCode);

					// Only an index above 0 selects an inner vertex list; both 0 and a missing
					// index (-1) fall back to upoly.Vertices. A polyline whose ULayerObject is not
					// a CUPoly yields null.
					if (nIndex > 0)
						vs = upoly.InVerticesList[nIndex];
					else
						vs = upoly.Vertices;
				}
			}
			else
				vs = am.Vertices;

			return vs;
		}
	}
}
