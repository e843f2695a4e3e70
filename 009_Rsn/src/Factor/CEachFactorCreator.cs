/*
 * Builds factor objects for four factor types, either from a factor master row or from an explicit
 * type and table name. Both overloads pick a concrete class with a switch. They then require the
 * result to be non-null and a System.Data.DataTable, and throw the same exception otherwise. So
 * every factor class created here must derive from DataTable as well as implement IFactor.
 */
using System;

namespace Rsn.Factor
{
    public class CEachFactorCreator
    {
        //////////////////////////////////////////////////////////////////////////////
        /// <summary>要因ターゲットを作る</summary>
        /// <param name="dr">条件行</param>
        /// <returns>要因ターゲット</returns>
        /// <remarks>要因ターゲットはクラスモジュール構造の特異点です。クラスの多態性
        /// 管理の間違いが無いかチェック致します。</remarks>
        //////////////////////////////////////////////////////////////////////////////
        public static IFactor CreatFactor(DSFactor.M_要因Row dr)
        {
            // The code is converted to int and then narrowed to byte before the enum cast. So it
            // must be numeric, and in an unchecked context a value above 255 wraps, for example
            // 257 becomes 1.
            EFactorType kind = (EFactorType)(byte)System.Convert.ToInt32(dr.要因項目CODE);

            //都市のターゲット種別で要因オブジェクトを作成する
            IFactor ret = null;
            System.Data.DataTable chk = null;
            switch (kind)
            {
                case EFactorType.MtrxCode:
                    // Each factor's table name is the row's table number plus a suffix for its
                    // kind, for example a table number of 3 gives "3要因コード".
                    ret = new CMtrxCodeFactor(dr.要因項目TableNo + "要因コード", dr);
                    break;

                case EFactorType.MtrxNmbr:
                    ret = new CMtrxNmbrFactor(dr.要因項目TableNo + "要因数値", dr);
                    break;

                case EFactorType.CntiQnty:
                    ret = new CCntiQntyFactor(dr.要因項目TableNo + "要因計算", dr);
                    break;

                case EFactorType.DrctDiff:
                    ret = new CDrctDiffFactor(dr.要因項目TableNo + "直接格差率", dr);
                    break;
            }

            // The result is still null here when the code matches none of the four cases.
            if (ret == null) { throw new System.Exception("要因の作成に失敗しました。"); }

            chk = ret as System.Data.DataTable;
            if (chk == null) { throw new System.Exception("要因の作成に失敗しました。"); }

            return ret;
        }

        //////////////////////////////////////////////////////////////////////////////
        /// <summary>ファクターターゲットを作る</summary>
        /// <param name="Type">要因の機能区分</param>
        /// <param name="TableName">テーブル名</param>
        /// <returns>要因ターゲット</returns>
        /// <remarks>要因ターゲットはクラスモジュール構造の特異点です。クラスの多態性
        /// 管理の間違いが無いかチェック致します。</remarks>
        //////////////////////////////////////////////////////////////////////////////
        public static IFactor CreatFactor(EFactorType Type, string TableName)
        {

            //都市のターゲット種別で要因オブジェクトを作成する
            IFactor ret = null;
            System.Data.DataTable chk = null;
            // Unlike the row overload, the caller supplies the full table name, so no suffix is
            // appended.
            switch (Type)
            {
                case EFactorType.MtrxCode:
                    ret = new CMtrxCodeFactor(TableName);
                    break;

                case EFactorType.MtrxNmbr:
                    ret = new CMtrxNmbrFactor(TableName);
                    break;

                case EFactorType.CntiQnty:
                    ret = new CCntiQntyFactor(TableName);
                    break;

                case EFactorType.DrctDiff:
                    ret = new CDrctDiffFactor(TableName);
                    break;
            }

            if (ret == null) { throw new System.Exception("要因の作成に失敗しました。"); }

            chk = ret as System.Data.DataTable;
            if (chk == null) { throw new System.Exception("要因の作成に失敗しました。"); }

            return ret;
        }
    }
}
