/*
 * Scales the text labels of map layers drawn on a MapCtrl for several data kinds: Rsn, Hjn, Tika
 * with Kouji, Szk and Rij. Layer numbers are looked up through CRsnCommon for its current
 * EditCityCode, once in the constructor and again in UpDate, which has to run after that code
 * changes. Each SizeChange method turns on the layer's text display, sets its zoom text value to
 * size * 1000 / default size and repaints. Fonts passed to the SetFont methods are only stored, so
 * that UpDate can reapply name, colour and size to the layers it has just looked up.
 */
using ActiveMap.Map.MapObject;
using System;

namespace Rsn
{
  /// <summary>
  /// 検索ダイアログの文字サイズ操作用クラス
  /// </summary>
  public class CMojiSize
  {
    /// <summary>
    /// Default sizes are the divisors of the zoom value size * 1000 / default, so passing a layer's
    /// default gives 1000 and size 45 on the Rsn layer gives 1500. They also set the smallest size
    /// a SizeChange method accepts, one tenth of the default.
    /// </summary>
    public const int RsnDefSize = 30;    //路線
    public const int HjnDefSize = 30;    //標準宅地
    public const int ChikaDefSize = 30;  //地価公示
    public const int SozokDefSize = 30;  //相続
    public const int RijDefSize = 160;    //利用区分
    /// <summary>
    /// Maximum sizes are only read through GetMaxSize; the SizeChange methods here never compare
    /// against them.
    /// </summary>
    public const int RsnMaxSize = 1000;    //路線
    public const int HjnMaxSize = 1000;    //標準宅地
    public const int ChikaMaxSize = 1000;  //地価公示
    public const int SozokMaxSize = 1000;  //相続
    public const int RijMaxSize = 1000;    //利用区分

    private CRsnCommon m_RsnCommon;
    
    /// <summary>
    /// Taken from CRsnCommon.MapCtrl1 at construction and used for every display call in the class.
    /// </summary>
    private MapCtrl m_MapCtrl;

    /// <summary>
    /// Each font field stays null until its setter is called; only UpDate reads the fonts, and it
    /// skips any that are still null.
    /// </summary>
    private CFontStyle m_FontRsn;    //路線
    /// <summary>
    /// Each layer number belongs to the EditCityCode in force at the last lookup and stays
    /// unchanged until UpDate runs again.
    /// </summary>
    private int m_RsnLayerNo;        //路線

    private CFontStyle m_FontHjn;    //標準宅地
    private int m_HjnLayerNo;        //標準宅地

    private CFontStyle m_FontChika;  //地価公示
    private int m_ChikaLayerNo;
    /// <summary>
    /// The Kouji layer has no font or default size of its own; it always follows m_FontChika and
    /// ChikaDefSize.
    /// </summary>
    private int m_KoujiLayerNo;
    
    private CFontStyle m_FontSozok;  //相続
    private int m_SozokLayerNo;      //相続

    private CFontStyle m_FontRij;  //利用区分
    private int m_RijLayerNo;      //利用区分

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="RsnCommon"></param>
    public CMojiSize(CRsnCommon RsnCommon)
    {
      m_RsnCommon = RsnCommon;
      m_MapCtrl = RsnCommon.MapCtrl1;

      //初期表示する市区町村コードで、初期レイヤ番号を取得
      m_RsnLayerNo   = m_RsnCommon.GetLayerNo(DataKind.Rsn , m_RsnCommon.EditCityCode);
      m_HjnLayerNo   = m_RsnCommon.GetLayerNo(DataKind.Hjn , m_RsnCommon.EditCityCode);
      m_ChikaLayerNo = m_RsnCommon.GetLayerNo(DataKind.Tika , m_RsnCommon.EditCityCode);
      m_KoujiLayerNo = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);
      m_SozokLayerNo = m_RsnCommon.GetLayerNo(DataKind.Szk , m_RsnCommon.EditCityCode);
      m_RijLayerNo   = m_RsnCommon.GetLayerNo(DataKind.Rij , m_RsnCommon.EditCityCode);      
    }

    /// <summary>
    /// 路線のフォント設定を渡す
    /// </summary>
    /// <param name="fntstyle"></param>
    public void SetFontRsn(CFontStyle fntstyle)
    {      
      m_FontRsn = fntstyle;
    }

    /// <summary>
    /// 標準宅地のフォント設定を渡す
    /// </summary>
    /// <param name="fntstyle"></param>
    public void SetFontHjn(CFontStyle fntstyle)
    {
      m_FontHjn = fntstyle;
    }

    /// <summary>
    /// 地価公示・特定路線価のフォント設定を渡す
    /// </summary>
    /// <param name="fntstyle"></param>
    public void SetFontChika(CFontStyle fntstyle)
    {      
      m_FontChika = fntstyle;
    }

    /// <summary>
    /// 相続税評価のフォント設定を渡す
    /// </summary>
    /// <param name="fntstyle"></param>
    public void SetFontSozok(CFontStyle fntstyle)
    {      
      m_FontSozok = fntstyle;
    }

    /// <summary>
    /// 利用区分（用途）フォント設定を渡す
    /// </summary>
    /// <param name="fntstyle"></param>
    public void SetFontFontRij(CFontStyle fntstyle)
    {
      // Storing a font redraws nothing; it takes effect at the next UpDate.
      m_FontRij = fntstyle;
    }

    /// <summary>
    /// 路線のフォントサイズ変更
    /// </summary>
    /// <param name="MapClientID"></param>
    /// <param name="size"></param>
    public void RsnSizeChange(int MapClientID, int size)
    {
      // Sizes below a tenth of the default are ignored without any change: here size must be at
      // least 3, since 2 * 10 = 20 is under 30.
      if(CMojiSize.RsnDefSize > size * 10)
        return;


      //路線レイヤの共通表示(文字・丸)
      m_MapCtrl.SetULayerCommonDisp(MapClientID, m_RsnLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);
      // Text display is switched on before the zoom value is set. Integer division truncates, so
      // size 10 gives 10000 / 30 = 333.
      m_MapCtrl.SetZoomLayerText(MapClientID, MapNoMode.UPDATE, m_RsnLayerNo, size * 1000 / CMojiSize.RsnDefSize );
      // Repaints the control so the new size shows at once.
      m_MapCtrl.InvalidateCtrl();
    }


    /// <summary>
    /// 標準宅地のフォントサイズ変更
    /// </summary>
    /// <param name="MapClientID"></param>
    /// <param name="size"></param>
    public void HjnSizeChange(int MapClientID, int size)
    {
      if(CMojiSize.HjnDefSize > size * 10)
        return;


      //標準宅地レイヤの共通表示(文字・丸)
      m_MapCtrl.SetULayerCommonDisp(MapClientID, m_HjnLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);
      m_MapCtrl.SetZoomLayerText(MapClientID, MapNoMode.UPDATE, m_HjnLayerNo, size * 1000 / CMojiSize.HjnDefSize );
      m_MapCtrl.InvalidateCtrl();
    }


    /// <summary>
    /// 地価公示・特定路線価のフォントサイズ変更
    /// </summary>
    /// <param name="MapClientID"></param>
    /// <param name="size"></param>
    public void ChikaSizeChange(int MapClientID, int size)
    {
      if(CMojiSize.ChikaDefSize > size * 10)
        return;


      //地価公示レイヤの共通表示(文字・丸)
      m_MapCtrl.SetULayerCommonDisp(MapClientID, m_ChikaLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);
      // Tika and Kouji get the same value from ChikaDefSize, so one size setting drives both
      // layers.
      m_MapCtrl.SetZoomLayerText(MapClientID, MapNoMode.UPDATE, m_ChikaLayerNo, size * 1000 / CMojiSize.ChikaDefSize );

      //工事レイヤの共通表示(文字・丸)
      m_MapCtrl.SetULayerCommonDisp(MapClientID, m_KoujiLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);
      m_MapCtrl.SetZoomLayerText(MapClientID, MapNoMode.UPDATE, m_KoujiLayerNo, size * 1000 / CMojiSize.ChikaDefSize );

      m_MapCtrl.InvalidateCtrl();
    }


    /// <summary>
    /// 相続税路線価のフォントサイズ変更
    /// </summary>
    /// <param name="MapClientID"></param>
    /// <param name="size"></param>
    public void SozokSizeChange(int MapClientID, int size)
    {
      // Same floor as the Rsn layer: a size of 2 or less is ignored.
      if(CMojiSize.SozokDefSize > size * 10)
        return;

      //相続税評価レイヤの共通表示(文字・丸)
      m_MapCtrl.SetULayerCommonDisp(MapClientID, m_SozokLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);

      m_MapCtrl.SetZoomLayerText(MapClientID, MapNoMode.UPDATE, m_SozokLayerNo, size * 1000 / CMojiSize.SozokDefSize );
      m_MapCtrl.InvalidateCtrl();
    }

    /// <summary>
    /// 利用区分（用途）のフォントサイズ変更
    /// </summary>
    /// <param name="MapClientID"></param>
    /// <param name="size"></param>
    public void RijSizeChange(int MapClientID, int size)
    {
      // The larger default of 160 raises the floor, so sizes up to 15 are ignored because 15 * 10
      // = 150 is under 160.
      if(CMojiSize.RijDefSize > size * 10)
        return;


      //利用区分レイヤの共通表示(文字・丸)
      m_MapCtrl.SetULayerCommonDisp(MapClientID, m_RijLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);

      // For example, size 200 gives 200000 / 160 = 1250 and size 100 gives 625.
      m_MapCtrl.SetZoomLayerText(MapClientID, MapNoMode.UPDATE, m_RijLayerNo, (int)(size * 1000 / CMojiSize.RijDefSize) );
      m_MapCtrl.InvalidateCtrl();
    }


    /// <summary>
    /// 編集中の市区町村が変更されたら初期化する
    /// </summary>
    public void UpDate()
    {
      //選ばれている市区町村コードで、初期レイヤ番号を取得
      m_RsnLayerNo = m_RsnCommon.GetLayerNo(DataKind.Rsn, m_RsnCommon.EditCityCode);
      // Layer numbers are refreshed before any font is applied; otherwise the stored fonts would
      // be written to the layers of the previous city.
      m_HjnLayerNo = m_RsnCommon.GetLayerNo(DataKind.Hjn, m_RsnCommon.EditCityCode);
      m_ChikaLayerNo = m_RsnCommon.GetLayerNo(DataKind.Tika, m_RsnCommon.EditCityCode);
      m_KoujiLayerNo = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);
      m_SozokLayerNo = m_RsnCommon.GetLayerNo(DataKind.Szk, m_RsnCommon.EditCityCode);
      m_RijLayerNo = m_RsnCommon.GetLayerNo(DataKind.Rij, m_RsnCommon.EditCityCode);


      if(m_FontRsn != null)
      {
        // Unlike the SizeChange methods, these calls pass no MapClientID.
        m_MapCtrl.SetULayerCommonDisp(m_RsnLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);

        m_MapCtrl.SetULayerFontName(m_RsnLayerNo , m_FontRsn.FontName);    //フォント
        m_MapCtrl.SetULayerFillColor(m_RsnLayerNo , UFigureType.UFT_TEXT, m_FontRsn.ForeColor);  //色
        m_MapCtrl.SetZoomLayerText(MapNoMode.UPDATE, m_RsnLayerNo, m_FontRsn.FontSize * 1000 / CMojiSize.RsnDefSize );
      }

      if(m_FontHjn != null)
      {
        m_MapCtrl.SetULayerCommonDisp(m_HjnLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);

        m_MapCtrl.SetULayerFontName(m_HjnLayerNo , m_FontHjn.FontName);    //フォント
        m_MapCtrl.SetULayerFillColor(m_HjnLayerNo , UFigureType.UFT_TEXT, m_FontHjn.ForeColor);  //色
        m_MapCtrl.SetZoomLayerText(MapNoMode.UPDATE, m_HjnLayerNo, m_FontHjn.FontSize * 1000 / CMojiSize.HjnDefSize );
      }

      if(m_FontChika != null)
      {
        m_MapCtrl.SetULayerCommonDisp(m_ChikaLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);

        m_MapCtrl.SetULayerFontName(m_ChikaLayerNo , m_FontChika.FontName);    //フォント
        m_MapCtrl.SetULayerFillColor(m_ChikaLayerNo , UFigureType.UFT_TEXT, m_FontChika.ForeColor);  //色
        m_MapCtrl.SetZoomLayerText(MapNoMode.UPDATE, m_ChikaLayerNo, m_FontChika.FontSize * 1000 / CMojiSize.ChikaDefSize );

        // Kouji takes the Tika font name, colour and size, the same as in ChikaSizeChange.
        m_MapCtrl.SetULayerCommonDisp(m_KoujiLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);
        m_MapCtrl.SetULayerFontName(m_KoujiLayerNo , m_FontChika.FontName);    //フォント
        m_MapCtrl.SetULayerFillColor(m_KoujiLayerNo, UFigureType.UFT_TEXT, m_FontChika.ForeColor);  //色
        m_MapCtrl.SetZoomLayerText(MapNoMode.UPDATE, m_KoujiLayerNo, m_FontChika.FontSize * 1000 / CMojiSize.ChikaDefSize );
      }

      if(m_FontSozok != null)
      {
        m_MapCtrl.SetULayerCommonDisp(m_SozokLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);
        m_MapCtrl.SetULayerFontName(m_SozokLayerNo , m_FontSozok.FontName);    //フォント
        m_MapCtrl.SetULayerFillColor(m_SozokLayerNo , UFigureType.UFT_TEXT, m_FontSozok.ForeColor);  //色
        m_MapCtrl.SetZoomLayerText(MapNoMode.UPDATE, m_SozokLayerNo, m_FontSozok.FontSize * 1000 / CMojiSize.SozokDefSize );
      }

      if(m_FontRij != null)
      {
        m_MapCtrl.SetULayerCommonDisp(m_RijLayerNo, UFigureType.UFT_TEXT, CommonDispMode.DISP);

        m_MapCtrl.SetULayerFontName(m_RijLayerNo , m_FontRij.FontName);    //フォント
        m_MapCtrl.SetULayerFillColor(m_RijLayerNo , UFigureType.UFT_TEXT, m_FontRij.ForeColor);  //色
        m_MapCtrl.SetZoomLayerText(MapNoMode.UPDATE, m_RijLayerNo, (int)(m_FontRij.FontSize * 1000 / CMojiSize.RijDefSize ));
      }



      // One repaint covers every layer updated above.
      m_MapCtrl.InvalidateCtrl();
    }

    /// <summary>
    /// 種別毎のデフォルトサイズを返却する
    /// </summary>
    /// <param name="Type"></param>
    /// <returns></returns>
    static public int GetDefSize(DataKind Type)
    {
      // Kinds without a case, DataKind.Kouji among them, return 0.
      int siz = 0;
      switch(Type)
      {
        case DataKind.Rsn:
          siz = CMojiSize.RsnDefSize;
          break;
        case DataKind.Hjn:
          siz = CMojiSize.HjnDefSize;
          break;
        case DataKind.Tika:
          siz = CMojiSize.ChikaDefSize;
          break;
        case DataKind.Szk:
          siz = CMojiSize.SozokDefSize;
          break;
        case DataKind.Rij:
          siz = CMojiSize.RijDefSize;
          break;
      }

      return siz;
    }

    /// <summary>
    /// 種別毎の最大サイズを返却する
    /// </summary>
    /// <param name="Type"></param>
    /// <returns></returns>
    static public int GetMaxSize(DataKind Type) 
    {
      // As in GetDefSize, any kind without a case, including Kouji, returns 0.
      int siz = 0;
      switch(Type)
      {
        case DataKind.Rsn:
          siz = CMojiSize.RsnMaxSize;
          break;
        case DataKind.Hjn:
          siz = CMojiSize.HjnMaxSize;
          break;
        case DataKind.Tika:
          siz = CMojiSize.ChikaMaxSize;
          break;
        case DataKind.Szk:
          siz = CMojiSize.SozokMaxSize;
          break;
        case DataKind.Rij:
          siz = CMojiSize.RijMaxSize;
          break;
      }

      return siz;
    }
  }

}
