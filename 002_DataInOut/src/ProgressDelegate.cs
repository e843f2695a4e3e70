namespace Data_In_Out
{
    // 델리게이트 선언 (Delegate declaration)
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
