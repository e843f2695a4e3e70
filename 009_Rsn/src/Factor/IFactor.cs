using System.IO;
using ActiveMap.Map.MapObject;

namespace Rsn.Factor
{
	/// <summary>
	/// CRsnFactorBaseへのインターフェイス
	/// </summary>
	public interface IFactor
	{
		/// <summary>
		/// ２つの対象間の、該当する要因について、格差率を算出する
		/// </summary>
		double GetRateOfGap(string InPutVal, string basecode);

		/// <summary>
		/// 判別など用に，行政区コードなどそのままでなく，地区地域とかにして平文テキストで返す
		/// </summary>
		string GetFactorValue(out string FactorCode);

		/// <summary>
		/// GetFactorValueとは逆にinputStringから適切と思われる要因コードを返す。
		/// </summary>
		string GetFactorCode(string FactorValue);

		///<summary>編集用定義</summary>
		CRsnFactorBase BaseInfo
		{
			// 編集用定義
			get;
			set;
		}

		///<summary>ファイル読み書き(座標-補正要因算定メッシュ関係)用のファイルリーディング</summary>
		/// <param name="reader">補正要因算定メッシュのファイル</param>
		/// <param name="sep">ヘッダーファイルのセパレータ</param>
		bool ReadFromFile(TextReader reader,char sep);

		/// <summary>
		/// The writing counterpart to ReadFromFile. It takes the same separator.
		/// </summary>
		bool WriteToFile(TextWriter writer,char sep);
	}

}
