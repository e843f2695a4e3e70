/*
 * Typed list of CRateOfGap items that combines their RateOfGap percentages with an extra EditGap
 * into one total, expressed with 100 as no change. The total is a plain sum, a product of factors,
 * or a product of per-category sums. SetEachGap checks each item and has it recompute its rate.
 * The IListSource members hand out the inner list for data binding.
 */
using ActiveMap.Map.MapObject;
using System;
using System.Collections;

namespace Rsn
{
  namespace Factor
  {
    /// <summary>
    /// 格差率のコレクションクラス
    /// 格差率合計の算出等を定義
    /// </summary>
    public class CRateOfGaps: System.Collections.CollectionBase, System.ComponentModel.IListSource //2004.07.28
    {
      /// <summary>
      /// コンストラクタ
      /// </summary>
      public CRateOfGaps() : base(){}

      /// <summary>
      /// 格差率の追加（インデックスを返却）
      /// </summary>
      /// <param name="gap">格差率</param>
      /// <returns></returns>
      public int Add(CRateOfGap gap)
      {
        return List.Add(gap);
      }

      /// <summary>
      /// インデクサ
      /// </summary>
      public CRateOfGap this[int index]
      {
        get
        {
          // Returns null for an element that is not a CRateOfGap; the setter stores the value
          // without any type check.
          return this.List[index] as CRateOfGap;
        }
        set
        {
          this.List[index] = value;
        }
      }

      /// <summary>
      /// 格差率合計の算出
      /// 作成:2003/08/05
      /// </summary>
      /// <returns>格差率合計</returns>
      public double CalcRateOfGap(double EditGap, ECalcType Type)
      {
        // A Type without a case returns 0.
        double dRtOfGapTtl = 0;
        
        switch (Type)
        {
          //格差要因率を全て足す
          case ECalcType.Sum:
            foreach (CRateOfGap gap in this)
            {
              double dRateOfGap = gap.RateOfGap;
              dRtOfGapTtl += dRateOfGap;
            }

            dRtOfGapTtl += EditGap;

            // Example: rates 5 and -3 with EditGap 2 give 100 + 5 - 3 + 2 = 104.
            dRtOfGapTtl += 100;
            break;

          //格差要因率を全て掛ける
          case ECalcType.Product:
            dRtOfGapTtl = 1;
            foreach (CRateOfGap gap in this)
            {
              double dRateOfGap = gap.RateOfGap;

              dRateOfGap = (dRateOfGap + 100) / 100;
              dRtOfGapTtl *= dRateOfGap;
            }

            dRtOfGapTtl *= (EditGap + 100) / 100;
            // Example: 5, -3 and EditGap 2 give 1.05 * 0.97 * 1.02 * 100 = 103.887; only this mode
            // adds the 1e-13.
            dRtOfGapTtl = (dRtOfGapTtl * 100) + 0.0000000000001;
            break;

          //カテゴリ単位にグループ化してから和又は積を行う
          case ECalcType.ByCategory:            
            // The local is used without new, so all five fields are set before the loop. Codes
            // other than 01 to 05 are skipped.
            SFactorCategory cg;
            cg.Gairo     = 0;
            cg.Trafic    = 0;
            cg.Env       = 0;
            cg.Gyousei   = 0;
            cg.Etc       = 0; 
                                            
            foreach (CRateOfGap gap in this)
            {                     
              switch( gap.Factor.BaseInfo.CategoryCode )
              {                  
                case "01":  //街路系
                  cg.Gairo += gap.RateOfGap;
                  continue;
                  
                case "02":  //交通接近系
                  cg.Trafic += gap.RateOfGap;
                  continue;

                case "03":  //環境系
                  cg.Env += gap.RateOfGap;
                  continue;

                case "04":  //行政系
                  cg.Gyousei += gap.RateOfGap;
                  continue;

                case "05":  //その他系
                  cg.Etc += gap.RateOfGap;
                  continue;
              }
            }

            dRtOfGapTtl = 1;            
            // Example: 01 rates 5 and 3 and a 03 rate of -2, with EditGap 0, give 1.08 * 0.98 *
            // 100 = 105.84.
            dRtOfGapTtl *= (cg.Gairo     + 100) / 100;
            dRtOfGapTtl *= (cg.Trafic    + 100) / 100;
            dRtOfGapTtl *= (cg.Env       + 100) / 100;
            dRtOfGapTtl *= (cg.Gyousei   + 100) / 100;
            dRtOfGapTtl *= (cg.Etc       + 100) / 100;             
            dRtOfGapTtl *= (EditGap + 100) / 100;  
            dRtOfGapTtl *= 100;
            break;
        }

        return dRtOfGapTtl;
      }

      /// <summary>
      ///  格差要因率の再計算【四捨五入行う】
      /// </summary>
      /// <param name="ErrMsg"></param>
      /// <returns></returns>
      public bool SetEachGap(out string ErrMsg)
      {          
        ErrMsg = "";

        foreach (CRateOfGap gap in this)
        {                                                      
          // Fails only when both the value and the code are empty; it stops at the first such
          // item, after the earlier items have already been recomputed.
          if(gap.FactorValue == null || gap.FactorValue == "")
          {
            if(gap.FactorCode == null || gap.FactorCode == "")
            {
              ErrMsg = "価格形成要因値が入力されていない項目があります。";
              return false;
            }
          }

          gap.ReSetRateOfGap();
        }
        return true;
      }

      #region // IListSource メンバ
      
      /// <summary>
      /// ２００４／７／２８ 追加
      /// </summary>
      /// <returns></returns>
      public System.Collections.IList GetList() 
      {
        // Returns the inner list itself, so edits made through binding change this collection.
        return List;
      }

      /// <summary>
      /// Dummy
      /// </summary>
      public bool ContainsListCollection
      {
        get
        {
          return false;
        }
      }
      #endregion
  }
}
}
