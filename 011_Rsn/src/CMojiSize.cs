/*
 * Controls the display size, font and color of map text for six layers: Rsn, Hjn, Tika, Kouji, Szk
 * and Rij. The constructor and UpDate look up each kind's layer number for the current
 * EditCityCode. The SizeChange methods rescale one layer's text for a given map client, while
 * UpDate reapplies the stored CFontStyle objects, set through the SetFont methods, using the
 * overloads without a client. Text size is passed to the map control as a zoom ratio in
 * thousandths of the kind's default size. The Tika font and size also drive the Kouji layer, which
 * has no setting of its own.
 */
using System;

namespace Rsn
{
    public class CMojiSize
    {
        /// <summary>
        /// Default text sizes per kind; a size equal to its default gives a zoom ratio of 1000, and
        /// the Rij default is larger than the others.
        /// </summary>
        public const int RsnDefSize = 30;
        public const int HjnDefSize = 30;
        public const int ChikaDefSize = 30;
        public const int SozokDefSize = 30;
        public const int RijDefSize = 160;

        /// <summary>
        /// Upper limits per kind, only handed out through GetMaxSize; nothing in this class clamps
        /// a size to them.
        /// </summary>
        public const int RsnMaxSize = 200;
        public const int HjnMaxSize = 200;
        public const int ChikaMaxSize = 200;
        public const int SozokMaxSize = 200;
        public const int RijMaxSize = 500;

        /// <summary>
        /// Source of the map control, the edited city code and the layer numbers.
        /// </summary>
        private CRsnCommon m_RsnCommon;
        private ActiveMap.Map.MapObject.MapCtrl m_MapCtrl;

        private CFontStyle m_FontRsn;
        private int m_RsnLayerNo;
        private CFontStyle m_FontHjn;
        private int m_HjnLayerNo;
        private CFontStyle m_FontChika;
        private int m_ChikaLayerNo;
        /// <summary>
        /// Kouji has no font field; it is drawn with m_FontChika and sized by the Chika methods.
        /// </summary>
        private int m_KoujiLayerNo;
        private CFontStyle m_FontSozok;
        private int m_SozokLayerNo;
        private CFontStyle m_FontRij;
        private int m_RijLayerNo;

        /// <summary>
        /// Layer numbers are resolved once here for the city being edited; if the city changes,
        /// UpDate must be called to refresh them before the SizeChange methods act on the right
        /// layers.
        /// </summary>
        public CMojiSize(CRsnCommon RsnCommon)
        {
            m_RsnCommon = RsnCommon;
            m_MapCtrl = RsnCommon.MapCtrl1;

            m_RsnLayerNo = m_RsnCommon.GetLayerNo(DataKind.Rsn, m_RsnCommon.EditCityCode);
            m_HjnLayerNo = m_RsnCommon.GetLayerNo(DataKind.Hjn, m_RsnCommon.EditCityCode);
            m_ChikaLayerNo = m_RsnCommon.GetLayerNo(DataKind.Tika, m_RsnCommon.EditCityCode);
            m_KoujiLayerNo = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);
            m_SozokLayerNo = m_RsnCommon.GetLayerNo(DataKind.Szk, m_RsnCommon.EditCityCode);
            m_RijLayerNo = m_RsnCommon.GetLayerNo(DataKind.Rij, m_RsnCommon.EditCityCode);
        }

        /// <summary>
        /// The SetFont methods only store the style; nothing is drawn until UpDate runs.
        /// </summary>
        public void SetFontRsn(CFontStyle fntstyle)
        {
            m_FontRsn = fntstyle;
        }

        public void SetFontHjn(CFontStyle fntstyle)
        {
            m_FontHjn = fntstyle;
        }

        public void SetFontChika(CFontStyle fntstyle)
        {
            m_FontChika = fntstyle;
        }

        public void SetFontSozok(CFontStyle fntstyle)
        {
            m_FontSozok = fntstyle;
        }

        public void SetFontFontRij(CFontStyle fntstyle)
        {
            m_FontRij = fntstyle;
        }

        /// <summary>
        /// The guard rejects sizes whose tenfold is below the default, so with RsnDefSize 30 any
        /// size under 3 is ignored and the map is left unchanged.
        /// </summary>
        public void RsnSizeChange(int MapClientID, int size)
        {
            if (RsnDefSize > (size * 10))
            {
                return;
            }

            // The layer's text is put into ApplyLayer mode before the zoom is set, the same order
            // UpDate uses.
            m_MapCtrl.SetULayerCommonDisp(MapClientID, m_RsnLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);

            // The ratio is computed in integer arithmetic before the cast. Size 45 gives 45 * 1000
            // / 30 = 1500, and size 31 gives 31000 / 30 = 1033, with the fraction dropped.
            // InvalidateCtrl then redraws the control.
            m_MapCtrl.SetZoomLayerText(MapClientID, ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                m_RsnLayerNo, (double)(size * 1000 / RsnDefSize));

            m_MapCtrl.InvalidateCtrl();
        }

        public void HjnSizeChange(int MapClientID, int size)
        {
            if (HjnDefSize > (size * 10))
            {
                return;
            }

            m_MapCtrl.SetULayerCommonDisp(MapClientID, m_HjnLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);

            m_MapCtrl.SetZoomLayerText(MapClientID, ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                m_HjnLayerNo, (double)(size * 1000 / HjnDefSize));

            m_MapCtrl.InvalidateCtrl();
        }

        /// <summary>
        /// Applies the same ratio to both the Tika and the Kouji layers, so the two always share
        /// one size.
        /// </summary>
        public void ChikaSizeChange(int MapClientID, int size)
        {
            if (ChikaDefSize > (size * 10))
            {
                return;
            }

            m_MapCtrl.SetULayerCommonDisp(MapClientID, m_ChikaLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);
            m_MapCtrl.SetZoomLayerText(MapClientID, ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                m_ChikaLayerNo, (double)(size * 1000 / ChikaDefSize));

            m_MapCtrl.SetULayerCommonDisp(MapClientID, m_KoujiLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);
            m_MapCtrl.SetZoomLayerText(MapClientID, ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                m_KoujiLayerNo, (double)(size * 1000 / ChikaDefSize));

            m_MapCtrl.InvalidateCtrl();
        }

        public void SozokSizeChange(int MapClientID, int size)
        {
            if (SozokDefSize > (size * 10))
            {
                return;
            }

            m_MapCtrl.SetULayerCommonDisp(MapClientID, m_SozokLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);
            m_MapCtrl.SetZoomLayerText(MapClientID, ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                m_SozokLayerNo, (double)(size * 1000 / SozokDefSize));

            m_MapCtrl.InvalidateCtrl();
        }

        /// <summary>
        /// With RijDefSize 160 the guard ignores sizes under 16; size 170 gives 170000 / 160 =
        /// 1062, truncated from 1062.5.
        /// </summary>
        public void RijSizeChange(int MapClientID, int size)
        {
            if (RijDefSize > (size * 10))
            {
                return;
            }

            m_MapCtrl.SetULayerCommonDisp(MapClientID, m_RijLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);

            m_MapCtrl.SetZoomLayerText(MapClientID, ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                m_RijLayerNo, (double)(size * 1000 / RijDefSize));

            m_MapCtrl.InvalidateCtrl();
        }

        /// <summary>
        /// Refreshes all six layer numbers for the current EditCityCode, then reapplies font name,
        /// fill color and zoom for each kind whose CFontStyle has been set; kinds with no font set
        /// keep whatever the map already shows. Unlike the SizeChange methods, it uses the
        /// overloads without a MapClientID and applies no lower-size guard.
        /// </summary>
        public void UpDate()
        {
            m_RsnLayerNo = m_RsnCommon.GetLayerNo(DataKind.Rsn, m_RsnCommon.EditCityCode);
            m_HjnLayerNo = m_RsnCommon.GetLayerNo(DataKind.Hjn, m_RsnCommon.EditCityCode);
            m_ChikaLayerNo = m_RsnCommon.GetLayerNo(DataKind.Tika, m_RsnCommon.EditCityCode);
            m_KoujiLayerNo = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);
            m_SozokLayerNo = m_RsnCommon.GetLayerNo(DataKind.Szk, m_RsnCommon.EditCityCode);
            m_RijLayerNo = m_RsnCommon.GetLayerNo(DataKind.Rij, m_RsnCommon.EditCityCode);

            if (m_FontRsn != null)
            {
                m_MapCtrl.SetULayerCommonDisp(m_RsnLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);
                m_MapCtrl.SetULayerFontName(m_RsnLayerNo, m_FontRsn.FontName);
                m_MapCtrl.SetULayerFillColor(m_RsnLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, m_FontRsn.ForeColor);
                m_MapCtrl.SetZoomLayerText(ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                    m_RsnLayerNo, (double)(m_FontRsn.FontSize * 1000 / RsnDefSize));
            }

            if (m_FontHjn != null)
            {
                m_MapCtrl.SetULayerCommonDisp(m_HjnLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);
                m_MapCtrl.SetULayerFontName(m_HjnLayerNo, m_FontHjn.FontName);
                m_MapCtrl.SetULayerFillColor(m_HjnLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, m_FontHjn.ForeColor);
                m_MapCtrl.SetZoomLayerText(ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                    m_HjnLayerNo, (double)(m_FontHjn.FontSize * 1000 / HjnDefSize));
            }

            // The Tika font is applied to the Kouji layer as well, including the zoom based on
            // ChikaDefSize.
            if (m_FontChika != null)
            {
                m_MapCtrl.SetULayerCommonDisp(m_ChikaLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);
                m_MapCtrl.SetULayerFontName(m_ChikaLayerNo, m_FontChika.FontName);
                m_MapCtrl.SetULayerFillColor(m_ChikaLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, m_FontChika.ForeColor);
                m_MapCtrl.SetZoomLayerText(ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                    m_ChikaLayerNo, (double)(m_FontChika.FontSize * 1000 / ChikaDefSize));

                m_MapCtrl.SetULayerCommonDisp(m_KoujiLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);
                m_MapCtrl.SetULayerFontName(m_KoujiLayerNo, m_FontChika.FontName);
                m_MapCtrl.SetULayerFillColor(m_KoujiLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, m_FontChika.ForeColor);
                m_MapCtrl.SetZoomLayerText(ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                    m_KoujiLayerNo, (double)(m_FontChika.FontSize * 1000 / ChikaDefSize));
            }

            if (m_FontSozok != null)
            {
                m_MapCtrl.SetULayerCommonDisp(m_SozokLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);
                m_MapCtrl.SetULayerFontName(m_SozokLayerNo, m_FontSozok.FontName);
                m_MapCtrl.SetULayerFillColor(m_SozokLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, m_FontSozok.ForeColor);
                m_MapCtrl.SetZoomLayerText(ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                    m_SozokLayerNo, (double)(m_FontSozok.FontSize * 1000 / SozokDefSize));
            }

            if (m_FontRij != null)
            {
                m_MapCtrl.SetULayerCommonDisp(m_RijLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, ActiveMap.Map.MapObject.CommonDispMode.ApplyLayer);
                m_MapCtrl.SetULayerFontName(m_RijLayerNo, m_FontRij.FontName);
                m_MapCtrl.SetULayerFillColor(m_RijLayerNo, ActiveMap.Map.MapObject.UFigureType.Moji, m_FontRij.ForeColor);
                m_MapCtrl.SetZoomLayerText(ActiveMap.Map.MapObject.MapNoMode.OnlyTopMap,
                    m_RijLayerNo, (double)(m_FontRij.FontSize * 1000 / RijDefSize));
            }

            m_MapCtrl.InvalidateCtrl();
        }

        /// <summary>
        /// Returns 0 for any kind without a default, such as Kouji or None.
        /// </summary>
        public static int GetDefSize(DataKind Type)
        {
            switch (Type)
            {
                case DataKind.Rsn:
                    return RsnDefSize;
                case DataKind.Hjn:
                    return HjnDefSize;
                case DataKind.Tika:
                    return ChikaDefSize;
                case DataKind.Szk:
                    return SozokDefSize;
                case DataKind.Rij:
                    return RijDefSize;
            }

            return 0;
        }

        /// <summary>
        /// Same mapping as GetDefSize but with the maximum sizes; unlisted kinds return 0.
        /// </summary>
        public static int GetMaxSize(DataKind Type)
        {
            switch (Type)
            {
                case DataKind.Rsn:
                    return RsnMaxSize;
                case DataKind.Hjn:
                    return HjnMaxSize;
                case DataKind.Tika:
                    return ChikaMaxSize;
                case DataKind.Szk:
                    return SozokMaxSize;
                case DataKind.Rij:
                    return RijMaxSize;
            }

            return 0;
        }

    }
}
