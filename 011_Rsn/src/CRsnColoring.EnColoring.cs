using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using ActiveMap.Map.MapObject;

using Rsn.UIForm;

namespace Rsn
{
  public partial class CRsnColoring : IDisposable, IDrawToolTip
  {
    #region ■公開メソッド■

    #region "指定の着色を行う処理（全Index対象）"

    /// <summary>
    /// 地価公示の地価による表示（シンボル）
    /// </summary>
    private void EnColoringStick(CAMObjects ams, UFigureType ufType, params object[] custom)
    {
      // 地図ラベル表示
      FigureType f = FigureType.Label;
      switch (ufType)
      {
        case UFigureType.Label:
          f = FigureType.Label;
          break;
        case UFigureType.Symbol:
          f = FigureType.IconLabel;
          break;
      }

      int ObjCount = 1;
      int iLvl = 0;
      int rangeCount = KakakuRangeArray.Length;
      int TextSize = 0;
      
      m_RsnCommon.MapCtrl1.SetDrawULayer(m_RsnCommon.GetLayerNo(DataKind.UserFigure, m_RsnCommon.EditCityCode), true);

      // Redrawing is held off while many items are added. It is switched back on just before the
      // single InvalidateCtrl below.
      m_RsnCommon.MapCtrl1.NotInvalidate = true;

      // 標準地の番号表示
      m_RsnCommon.MapCtrl1.SetULayerCommonDisp(m_RsnCommon.GetLayerNo(DataKind.UserFigure, m_RsnCommon.EditCityCode), UFigureType.Text, CommonDispMode.Show);

      // 最終的に検索結果に表示するレイヤー番号
      // アイテムの集計処理

      m_amsTmpForToolTip = new System.Collections.Hashtable(ams.Count, 0.5f);
      // Bands are walked in order and ams is read from ObjCount onward, so ams must be sorted by
      // ascending Price. With bounds {0,100,200} and prices 50,150, band 1 takes item 1, stops at
      // 150 with ObjCount=2, and band 2 resumes from item 2.
      for (int j = 1; j < KakakuRangeArray.Length; j++)
      {
        // ams is indexed from 1 to Count inclusive.
        for (int i = ObjCount; i <= ams.Count; i++)
        {
          // 進捗状況を表示
          if (i % 100 == 0) m_RsnCommon.SetMainText(i.ToString() + "/" + ams.Count.ToString() + "件を処理しています。");

          var jk = (CRsnPrice)ams[i];
          // プロパティ項目
          var cprice = jk.Price;
          // (1,1) stays as the position when no matching figure is found in the group.
          Point pt = new Point(1, 1);
          // Each band is open below and closed above, so a price equal to a bound belongs to the
          // lower band.
          if ((KakakuRangeArray[j - 1] < cprice) && (cprice <= KakakuRangeArray[j]))
          {
            if (ufType == UFigureType.Text)
            {
              pt = jk.Location;
              switch (m_ConnectLayerNo)
              {
                case 15:
                case 17:
                case 18:
                  TextSize = 50;
                  break;
                default:
                  TextSize = iSplit;
                  break;
              }
              
            }
            else
            {
              // RsnBaseCtrlのCreateJkPriceでここも作る
              var group = Flatten(((CUGroup)jk.ULayerObject).ULayerObjects);
              // When several figures match, the last one sets pt and Location.
              foreach (CAMObject c in group.Search(f))
              {
                pt = new Point(1, 1);
                switch (ufType)
                {
                  case UFigureType.Symbol:
                    pt = new Point(((CUSymb)c.ULayerObject).X, ((CUSymb)c.ULayerObject).Y);
                    jk.Location = pt;
                    TextSize = 50;
                    break;
                  default:
                    // The type is compared by its runtime name, so subclasses of CUText do not
                    // match.
                    if ((c.ULayerObject.GetType().Name == "CUText"))
                    {
                      pt = new Point(((CUText)c.ULayerObject).X, ((CUText)c.ULayerObject).Y);
                      jk.Location = pt;
                      TextSize = iSplit;
                    }
                    break;
                }
              }
            }

            AddItemProc(pt, jk, j, TextSize);
            jk.Ctgry = iLvl;  // 2013/9/3 UGを分解してなかったため移動
          }
          else
          {
            // A price above this band's upper bound ends the pass, and the next band restarts at
            // this item.
            if (KakakuRangeArray[j] < cprice)
            {
              ObjCount = i;
              break;
            }
            else
            {
              // In the first band, prices at or below the lowest bound are passed over without
              // stopping, so they never get a band. In later bands the first miss ends the pass.
              if (j != 1)
              {
                ObjCount = i;
                break;
              }
            }
          }
        }
        // iLvl always equals j-1 when an item is handled, so band j maps to level j-1.
        iLvl = iLvl + 1;
      }

      /********************************/

      if (m_amsTmpForToolTip != null) m_amsTmpForToolTip.Clear();

      // Only the first item for each LinkCode is kept, so a duplicate code never throws on Add.
      foreach (CRsnPrice jk in ams)
      {
        if (!m_amsTmpForToolTip.Contains(jk.LinkCode))
        {
          m_amsTmpForToolTip.Add(jk.LinkCode, jk);
        }
      }

      m_RsnCommon.SetMainText("ツールチップ情報を設定しています。");

      // 路線価図、地価公示は白紙地図とのＤＩＦＦまたは凡例以外の線を出さないとこの方法は難しい

      {
        // 地図ラベルの再表示

        int showLayerNo = m_RsnCommon.GetLayerNo(DataKind.UserFigure, m_RsnCommon.EditCityCode); ;
        CMapIntList amsShow = new CMapIntList();
        amsShow.Add(showLayerNo);

        // ---
        // ラベル図形は複数管理できないため、ラベル（文字列）のみ表示させてみる
        m_RsnCommon.MapCtrl1.SetULayerCommonDisp(0, 1, UFigureType.RoadLine, CommonDispMode.Show);
        m_RsnCommon.MapCtrl1.SetULayerCommonDisp(0, 1, UFigureType.Arrow, CommonDispMode.Show);

        // ---
        // ---
        m_RsnCommon.MapCtrl1.SetULayerToolTipLayerList(0, amsShow);
        m_RsnCommon.MapCtrl1.SetDrawULayer(0, (int)showLayerNo, true);
        m_RsnCommon.MapCtrl1.SetULayerDrawToolTip(this);

        // Redrawing must be switched back on before InvalidateCtrl, or the call has no visible
        // effect.
        m_RsnCommon.MapCtrl1.NotInvalidate = false;

        m_RsnCommon.MapCtrl1.InvalidateCtrl();

        m_RsnCommon.MapCtrl1.SetULayerDrawOrder(0, 1, 150);

      }

    }

    /// <summary>
    /// 地価公示の地価による表示（ベタ）
    /// </summary>
    private void EnColoringFull(CAMObjects ams, UFigureType type, params object[] custom)
    {
      int showLayerNo = m_ConnectLayerNo;
      int objcount = 1;
      int iLvl = 0;
      int rangeCount = KakakuRangeArray.Length;
      // 色塗りした図形を集約するためのＡＭｓ
      CAMObjects fillItem = new CAMObjects();

      // 最終的に検索結果に表示するレイヤー番号
      // アイテムの集計処理

      for (int j = 1; j < KakakuRangeArray.Length; j++)
      {
        // 進捗状況を表示
        double w = KakakuRangeArray[j];
        for (int i = objcount; i <= ams.Count; i++)
        {
          // 進捗状況を表示

          if (i % 100 == 0) m_RsnCommon.SetMainText(i.ToString() + "/" + ams.Count.ToString() + "件を処理しています。");

          // プロパティ項目
          if (ams[i] is CRsnPrice)
          {
            var jk = (CRsnPrice)ams[i];
            var cprice = jk.Price;
            if ((KakakuRangeArray[j - 1] < cprice) && (cprice <= KakakuRangeArray[j]))
            {
              // テキストの色を変更
              // 矢印地図にしている点数には、テキストの境界線が反映しない。
              // オブジェクトの数を集計するか、色塗り図形のみに境界線情報を入れるか
              // ov4.2以降では、オブジェクトの参照先から色を設定するようにしている。
              // システムの改修でこの箇所で対応
              
              // 線オブジェクトと文字のみ
              // 文字列の色を、境界線にあわせて変更する。
              if (jk.ULayerObject != null){
                var group = Flatten(((CUGroup)jk.ULayerObject).ULayerObjects);
                foreach (CAMObject item in group)
                {
                  if (item.Type == FigureType.Line)
                  {
                    item.BorderColor = m_RsnPriceColors[iLvl];
                    item.BorderWidth = 3;
                    item.BorderStyle = m_RsnCommon.EnvInfo.GetRsnBorderStyle(m_RsnCommon.IsCodeFlg(m_RsnCommon.EditCityCode, item.LinkCode, DataKind.Rsn));
                  }
                  else if (item.Type == FigureType.Label)
                  {
                    ((CUTextCommon)(item.ULayerObject as CUText)).ForeColor = Color.Black;
                    // テキストの背景を白にします。
                    if (m_ConnectLayerNo == 30)
                      ((CUTextCommon)(item.ULayerObject as CUText)).BackColor = Color.White;
                  }
                }
                // ここでは、CAMsを使わない
                fillItem.Add(jk);
              }

            }
            else
            {
              if (KakakuRangeArray[j] < cprice)
              {
                objcount = i;
                break;
              }
              else
              {
                if (j != 1)
                {
                  objcount = i;
                  break;
                }
              }
            }
          }
        }
        iLvl = iLvl + 1;
      }

      /********************************/

      {
        // 地図ラベル
        CMapIntList amsShow = new CMapIntList();
        amsShow.Add(showLayerNo);

        m_RsnCommon.MapCtrl1.SetULayerToolTipLayerList(0, amsShow);
        m_RsnCommon.MapCtrl1.SetULayerDrawToolTip(this);

        m_RsnCommon.MapCtrl1.InvalidateCtrl();

        if (m_amsTmpForToolTip != null) m_amsTmpForToolTip.Clear();
        m_amsTmpForToolTip = new System.Collections.Hashtable(ams.Count, 0.5f);

        m_RsnCommon.SetMainText("ツールチップ情報を設定しています。");

        if ((ams.Count > 0) && (ams[1] is CRsnPrice))
        {
          foreach (CRsnPrice jk in ams)
          {
            if (!m_amsTmpForToolTip.Contains(jk.LinkCode))
              m_amsTmpForToolTip.Add(jk.LinkCode, jk);
          }
        }

        m_RsnCommon.MapCtrl1.FillItem(fillItem);
        m_RsnCommon.MapCtrl1.SetDrawULayer(0, m_ConnectLayerNo, true);
      }
    }
      

    /// <summary>
    /// 地価公示の地価による表示（ベタ）
    /// </summary>
    private void EnColoringDiffWithReadData(CAMObjects ams, UFigureType type, params object[] custom)
    {
      int showLayerNo = m_ConnectLayerNo;
      int objcount = 1;
      int iLvl = 0;
      int rangeCount = KakakuRangeArray.Length;
      // 色塗りした図形を集約するためのＡＭｓ
      CAMObjects fillItem = new CAMObjects();

      // 最終的に検索結果に表示するレイヤー番号
      // アイテムの集計処理
      // 読込地との比較の場合、比較値を少し変化させる。
      var newRange = new int[12];
      // An 11-bound array is widened once to 12, with sentinels at both ends, and is stored back
      // into the field. Later calls see length 12 and skip this block. The copy fills indices 1 to
      // 11, and index 11 then receives the upper sentinel in place of the last copied bound.
      if (KakakuRangeArray.Length == 11)
      {
        System.Array.Copy(KakakuRangeArray, 0, newRange, 1, Math.Min(KakakuRangeArray.Length, newRange.Length));

        KakakuRangeArray = newRange;
        KakakuRangeArray[0] = -999999999;
        KakakuRangeArray[11] = 999999999;
      }
      for (int j = 1; j < KakakuRangeArray.Length; j++)
      {
        // 進捗状況を表示
        double w = KakakuRangeArray[j];
        // The same ascending-price resume scheme as the symbol coloring applies here.
        for (int i = objcount; i <= ams.Count; i++)
        {
          // 進捗状況を表示

          if (i % 100 == 0) m_RsnCommon.SetMainText(i.ToString() + "/" + ams.Count.ToString() + "件を処理しています。");

          // プロパティ項目
          if (ams[i] is CRsnPrice)
          {
            var jk = (CRsnPrice)ams[i];
            var cprice = jk.Price;
            // Band j uses color level j-1, as with iLvl below.
            if ((KakakuRangeArray[j - 1] < cprice) && (cprice <= KakakuRangeArray[j]))
            {
              // テキストの色を変更
              // 矢印地図にしている点数には、テキストの境界線が反映しない。
              // オブジェクトの数を集計するか、色塗り図形のみに境界線情報を入れるか
              // ov4.2以降では、オブジェクトの参照先から色を設定するようにしている。
              // システムの改修でこの箇所で対応
              // 線オブジェクトと文字のみ
              // 文字列の色を、境界線にあわせて変更する。

              if ((jk.ULayerObject) != null){
                var group = Flatten(((CUGroup)jk.ULayerObject).ULayerObjects);
                foreach (CAMObject item in group)
                {
                  if (item.Type == FigureType.Line)
                  {
                    item.BorderColor = m_RsnPriceColors[iLvl];

                    item.BorderWidth = 3;
                    item.BorderStyle = m_RsnCommon.EnvInfo.GetRsnBorderStyle(m_RsnCommon.IsCodeFlg(m_RsnCommon.EditCityCode, item.LinkCode, DataKind.Rsn));

                    // 路線価の場合は、境界線の属性変更
                    if (m_ConnectLayerNo == 30)
                      item.BorderStyle = m_RsnCommon.EnvInfo.GetRsnBorderStyle(m_RsnCommon.IsCodeFlg(m_RsnCommon.EditCityCode, item.LinkCode, DataKind.Szk));
                  }
                  else if (item.Type == FigureType.Label)
                  {
                    ((CUTextCommon)(item.ULayerObject as CUText)).ForeColor = Color.Black;
                    // テキストの背景を白にします。
                    if (m_ConnectLayerNo == 30)
                      ((CUTextCommon)(item.ULayerObject as CUText)).BackColor = Color.White;
                  }
                }

                // ここでは、CAMsを使わない
                fillItem.Add(jk);
              }

            }
            else
            {
              if (KakakuRangeArray[j] < cprice)
              {
                objcount = i;
                break;
              }
              else
              {
                if (j != 1)
                {
                  objcount = i;
                  break;
                }
              }
            }
          }
        }
        iLvl = iLvl + 1;
      }

      /********************************/
      {
        // CMapCtrl形式のアイテム作成
        CMapIntList amsTmp = new CMapIntList();
        amsTmp.Add(showLayerNo);
        m_RsnCommon.MapCtrl1.SetULayerToolTipLayerList(0, amsTmp);
        m_RsnCommon.MapCtrl1.SetULayerDrawToolTip(this);

        // Everything gathered in the band loop is filled in one call.
        m_RsnCommon.MapCtrl1.FillItem(fillItem);
        m_RsnCommon.MapCtrl1.InvalidateCtrl();

        if (m_amsTmpForToolTip != null) m_amsTmpForToolTip.Clear();
        m_amsTmpForToolTip = new System.Collections.Hashtable(ams.Count, 0.5f);

        m_RsnCommon.SetMainText("ツールチップ情報を設定しています。");

        // Every element is cast to CRsnPrice here, unlike the guarded loop above.
        foreach (CRsnPrice jk in ams)
        {
          if (!m_amsTmpForToolTip.Contains(jk.LinkCode))
            m_amsTmpForToolTip.Add(jk.LinkCode, jk);
        }


        m_RsnCommon.MapCtrl1.SetULayerDrawOrder(0, m_ConnectLayerNo, 150);
        m_RsnCommon.MapCtrl1.SetDrawULayer(0, m_ConnectLayerNo, true);
      }
    }


    /// <summary>
    /// 最大値・最小値着色 getJKM メソッド
    /// </summary>
    private void EnColoringMaxMin(CAMObjects ams, UFigureType ufType, params object[] custom)
    {
      int showLayerNo = 1;
      int jmaxprice;
      int jminprice;

      // The first and last items are taken as the extreme prices, so ams must be non-empty and
      // sorted by ascending Price. The prices are cast to int before comparison.
      jminprice = (int)((CRsnPrice)ams[1]).Price;
      jmaxprice = (int)((CRsnPrice)ams[ams.Count]).Price;

      CAMObjects amsmax = new CAMObjects();
      CAMObjects amsmin = new CAMObjects();

      m_RsnCommon.SetMainText("最大値・最小値の個数を計算しています。");

      // 指定の図形を属性値から判定
      for (int j0 = 1; j0 <= ams.Count; j0++)
      {
        CRsnPrice jk = (CRsnPrice)ams[j0];
        // When every price is equal, all items match the first test and go only to the first list.
        if (jk.Price == jminprice)
        {
          amsmax.Add(jk);
        }
        else if (jk.Price == jmaxprice)
        {
          amsmin.Add(jk);
        }
      }
      m_RsnCommon.SetMainText("");

      // ツールチップ用のオブジェクト
      m_amsTmpForToolTip = new System.Collections.Hashtable(10, 0.5f);


      // 属性項目の集計 CAMsでは、ソートキーがないのであつかいにくい。
      int jc = 0;
      int ktrcnt = 0;

      var saveAm = new CAMObjects();
      CAMObjects amsfig;
      foreach (var jams in new CAMObjects[] { amsmax, amsmin })
      {
        foreach (CRsnPrice jk in jams)
        {
          // 属性項目（Getter）
          amsfig = m_RsnCommon.MapCtrl1.GetItem(jk);
          if ((amsfig != null) && (amsfig.Count > 0))
          {
            // 図形を取得
            var am = amsfig[1];

            jc++;

            // 図形を着色、
            // Text図形＋Symbol図形の場合は、Textはそのままにしておくため、文字情報の変更を行う
            var group = Flatten(((CUGroup)am.ULayerObject).ULayerObjects).Search(ufType);
            foreach (CAMObject item in group)
            {
              // Each matched figure is redrawn with a width of 5 and moved to layer showLayerNo
              // before AddItem.
              item.BorderWidth = 5;

              if (jk.Price == jmaxprice)
              {
                item.BorderColor = m_MaxMinColors[0];
              }
              else if (jk.Price == jminprice)
              {
                item.BorderColor = m_MaxMinColors[1];
              }
              else
              {
                // それ以外の場合、Ｈｊｎは線優先、ｒｓｎの場合は地目4色優先		
                if (ufType == UFigureType.Symbol)
                {
                  item.BorderColor = m_RsnCommon.EnvInfo.GetRsnBorderColor(m_RsnCommon.IsCodeFlg(m_RsnCommon.EditCityCode, item.LinkCode, DataKind.Hjn));
                }
                else if (ufType == UFigureType.Arrow)
                {
                  item.BorderColor = m_RsnCommon.EnvInfo.GetRsnBorderColor(m_RsnCommon.IsCodeFlg(m_RsnCommon.EditCityCode, item.LinkCode, DataKind.Rsn));
                }
              }
              ktrcnt++;

              m_RsnCommon.MapCtrl1.FillItem(item);

              // レイヤー変更
              item.ULayerObject.LayerNo = showLayerNo;
              item.MapClientID = 0;
              m_RsnCommon.MapCtrl1.AddItem(item, false);

              // 情報バッファ
              var jk2 = new CRsnPrice(item.LinkCode, (int)jk.Price);
              // The tooltip entry points at the recolored figure, not at the source item, so the
              // lookup matches what is drawn.
              jk2.ULayerObject = item.ULayerObject;  // 塗りつぶししているCAMObjectにしている
              jk2.ID = jk.ID;
              jk2.m_JkoNo = jk.m_JkoNo;
              jk2.m_JkoYotoName = jk.m_JkoYotoName;
              jk2.ULayerObject.LayerNo = showLayerNo;
              if (!m_amsTmpForToolTip.Contains(jk2.LinkCode))
                m_amsTmpForToolTip.Add(jk2.LinkCode, jk2);

            }

            // Labels of arrow and symbol groups are filled black and moved to the same layer, so
            // they stay readable over the colored figure.
            if (ufType == UFigureType.Arrow || ufType == UFigureType.Symbol)
            {
              group = Flatten(((CUGroup)am.ULayerObject).ULayerObjects).Search(UFigureType.Label);
              foreach (CAMObject item in group)
              {
                item.FillColor = Color.Black;
                m_RsnCommon.MapCtrl1.FillItem(item);

                // レイヤー変更
                item.ULayerObject.LayerNo = showLayerNo;
                m_RsnCommon.MapCtrl1.AddItem(item, false);
              }
            }
            // レイヤー変更
            am.ULayerObject.LayerNo = showLayerNo;
            m_RsnCommon.MapCtrl1.AddItem(am, false);

            // マップ上の図形を再表示
            m_RsnCommon.MapCtrl1.FillItem(am);
            // 必要なCAMsだけ取得し、編集画面を出すようにする
            saveAm.Add(am);
          }
        }
      }

      m_RsnCommon.MapCtrl1.SetDrawULayer(showLayerNo, true);

      // 路線価図と地価図は表示優先度合いに注意する
      if (ufType == UFigureType.Arrow)
      {
        m_RsnCommon.MapCtrl1.SetULayerCommonDisp(1, UFigureType.Arrow, CommonDispMode.Show);
        // Arrow zoom is set to a minimum of 100, a maximum of 1000 and a basis of 400, and the
        // layer is visible from zoom 1 to 1000.
        m_RsnCommon.MapCtrl1.SetArrowZoom(showLayerNo, true);
        m_RsnCommon.MapCtrl1.SetArrowZoomMin(showLayerNo, 100);
        m_RsnCommon.MapCtrl1.SetArrowZoomMax(showLayerNo, 1000);
        m_RsnCommon.MapCtrl1.SetArrowZoomBasis(showLayerNo, 400);
        m_RsnCommon.MapCtrl1.SetULayerZoomMin(showLayerNo, 1);
        m_RsnCommon.MapCtrl1.SetULayerZoomMax(showLayerNo, 1000);
      }
      else if (ufType == UFigureType.Symbol)
      {
        m_RsnCommon.MapCtrl1.SetULayerCommonDisp(showLayerNo, UFigureType.Symbol, CommonDispMode.Show);
        m_RsnCommon.MapCtrl1.SetULayerSymbolZoom(showLayerNo, false);
      }

      m_RsnCommon.SetMainText("色塗りを実行しています・・・。");

      // ツールチップを表示させる
      {
        // CMapCtrl形式のアイテム作成
        CMapIntList ams1 = new CMapIntList();
        ams1.Add(showLayerNo);
        m_RsnCommon.MapCtrl1.SetULayerToolTipLayerList(0, ams1);
        m_RsnCommon.MapCtrl1.SetULayerDrawToolTip(this);
        m_RsnCommon.MapCtrl1.SetULayerDrawOrder(showLayerNo, 150);
      }

    }

    /// <summary>
    /// 色塗りいち覧を閉じます。
    /// </summary>
    public void CloseAllList()
    {

    }

    /// <summary>
    /// マップ検索のサブフォームを開きます
    /// </summary>
    /// <param name="dt">表示するデータ</param>
    public void ShowForm(DataTable dt)
    {
#if !RSNVIEW
      // 路線価線属性リスト or 標準宅地属性リスト of the coloured figures (the viewer has no list screens), left open
      // while the right click ends the colouring
      Form list = m_ConnectLayerNo == 15 ? (Form)new frmListHjn(m_RsnCommon, new CHjnData(m_RsnCommon.EditFigure), dt)
        : new frmListRsn(m_RsnCommon, new CRsnData(m_RsnCommon.EditFigure), dt);
      list.Show(MainForm);
#endif
    }


    #endregion

    #region "NOTEの表示・非表示メソッド"

    /// <summary>
    /// NOTEを表示する
    /// </summary>
    private void ShowNote()
    {
      // The guard prevents a second legend window from opening while one is already shown.
      if (!((m_bShowNote)))
      {
        switch (m_NoteKind)
        {
          case NoteKind.Default:
            frmNote = new frmColorNote(this, NoteKind.Default, m_RsnCommon);
            break;

          case NoteKind.Diff:
            frmNote = new frmColorNote(this, NoteKind.Diff, m_RsnCommon);
            break;

          case NoteKind.MaxMin:
            frmNote = new frmColorNote(this, NoteKind.MaxMin, m_RsnCommon);
            break;

          case NoteKind.Meta:
            frmNote = new frmColorNote(this, NoteKind.Meta, m_RsnCommon);
            break;

        }
        // ノートフォームのタイトルを変更する
        switch (m_ColoringObj)
        {
          case EColoringObj.ChkSymb:
            frmNote.Text = "地価凡例";
            break;
          case EColoringObj.HjnSymb:
            frmNote.Text = "標準宅地価格凡例";
            break;
          case EColoringObj.SzkLine:
          case EColoringObj.ReadSzkLine:
            frmNote.Text = "相続税路線価凡例";
            break;
        }

        // Setting the owner keeps the legend above the main form and closes it along with the main
        // form.
        frmNote.Owner = m_RsnCommon.MainForm;
        frmNote.Show();
        frmNote.Activate();

        m_bShowNote = true;
        m_bMaxMode = false;

      }
    }

    /// <summary>
    /// NOTE一覧を閉じます。
    /// </summary>
    public void NoteClose()
    {
      // 凡例を閉じます。
      if (frmNote != null)
      {
        // m_bShowNote is reset only when a legend existed, so ShowNote can open a new one
        // afterwards.
        frmNote.Close();
        frmNote.Dispose();
        m_bShowNote = false;
      }

      // 矢印図形のグループ用テーブル
      if (m_GroupTable != null)
      {
        m_GroupTable.Clear();
        m_GroupTable = null;
      }


      // 前回モードのチェック（呼び出し元を前回のモードに戻す；4.0）

      OpMode ObjOldMode = m_RsnCommon.Mode;

      // Fills are cleared before the edit layer and tooltip hooks are released.
      m_RsnCommon.MapCtrl1.ClearFillItemAll();

      // 編集レイヤーの指定を外す ユーザー定義図形
      //
      m_RsnCommon.MapCtrl1.EditUlayer(m_RsnCommon.GetLayerNo(DataKind.UserFigure, m_RsnCommon.EditCityCode), ULayerModeEnum.None);

      m_RsnCommon.MapCtrl1.ClearULayerDrawToolTip();

      foreach (int mapClientID in m_RsnCommon.GetMapClientIDs(false))
      {

        // 各表示レイヤの編集レイヤ指定を消す (凡例を書くのに、つかったレイヤーを回収するため）
        m_RsnCommon.MapCtrl1.DeleteEditULayer(mapClientID, 1);
        m_RsnCommon.MapCtrl1.DeleteEditULayer(mapClientID, 2);

        // 削除後、復帰 

        // 路線価図
        if (m_RsnCommon.EnvInfo.bDispRsn)
        {
          // Each data layer is shown again only when its display flag is set in the environment
          // settings.
          m_RsnCommon.MapCtrl1.SetDrawULayer(mapClientID, 14, true);
        }
        // 標準地価格図
        if (m_RsnCommon.EnvInfo.bDispHjn)
        {
          m_RsnCommon.MapCtrl1.SetDrawULayer(mapClientID, 15, true);
        }

        // 固定資産
        if (m_RsnCommon.EnvInfo.bDispRij)
        {
          m_RsnCommon.MapCtrl1.SetDrawULayer(mapClientID, 16, true);
        }

        // 建物
        if (m_RsnCommon.EnvInfo.bDispTika)
        {
          // When the bDispTika flag is set, the Kouji layer is shown as well.
          m_RsnCommon.MapCtrl1.SetDrawULayer(mapClientID, 17, true);

          // 建物構築物図面
          var tmpInt = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);

          m_RsnCommon.MapCtrl1.SetDrawULayer(mapClientID, tmpInt, true);
        }

        // 相続税評価路線価（2006/7/19）
        if (m_RsnCommon.EnvInfo.bDispSzk)
        {
          m_RsnCommon.MapCtrl1.SetDrawULayer(mapClientID, 30, true);
        }
        // 倍率図
        if (m_RsnCommon.EnvInfo.bDispBai)
        {
          var tmpInt = m_RsnCommon.GetLayerNo(DataKind.Bairitu, m_RsnCommon.EditCityCode);
          m_RsnCommon.MapCtrl1.SetDrawULayer(mapClientID, tmpInt, true);

        }
      }


      if (m_bShowMode)
      {
        m_bShowMode = false;
       
      }

      // イベントの削除（あたらしいのにすげかえ。
      m_RsnCommon.MapCtrl1.MouseDown -= MapCtrl1_MouseDown;
      m_RsnCommon.MapCtrl1.SelectItemResult -= MapCtrl1_SelectItemResult;
      m_RsnCommon.MapCtrl1.Paint -= MapCtrl1_Paint;

      // PosotionEvent削除
      m_RsnCommon.MapCtrl1.Position -= MapCtrl1_Position;

      // Drag behavior goes back to the default move mode.
      m_RsnCommon.MapCtrl1.DragMove = DragMoveMode.MoveDefault;  // 矢印地図はテキストと情報群が違うので

      m_RsnCommon.SetMainText("");

      if (MainForm != null)
      {
        MainForm.Cursor = Cursors.Default;

      }

      // Ver2.3.0.2以降 標準ポインターでは、着色処理は、ハンドルいじりが出来ないため、モードを変更する
      m_ColoringObj = EColoringObj.None;
      m_OldMode = m_RsnCommon.Mode;
    }

    /// <summary>
    /// NOTEの表示形態を設定する メソッド
    /// </summary>
    public static void SetDeleteColor()
    {
      // This works on the shared instance, which must be set before the call.
      m_Single.SetDeleteColorInstance();
    }

    /// <summary>
    /// NOTEの表示形態を設定する メソッド
    /// </summary>
    public void SetDeleteColorInstance()
    {
      // The handler is unhooked before the singleton reference is dropped, so the instance is no
      // longer reachable through EditFigure.
      m_RsnCommon.EditFigure.IsOtherDisp -= EditFigure_IsOtherDisp;
      m_Single = null;
    }
    #endregion


    #endregion

  }
}
