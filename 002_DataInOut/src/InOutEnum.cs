namespace Data_In_Out
{
    /// <summary>
    /// 출력정보
    /// </summary>
    public enum InOutEnum    
    {
        /// <summary>
        /// ioNot is 0, so an unset InOutEnum field means no output.
        /// </summary>
        ioNot=0,        //출력무
        ioSelect=1,     //선택된 정보
        ioAll=2,        //전체 정보
    }
}
