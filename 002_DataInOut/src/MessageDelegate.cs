/*
 * Declares the handler signature for events that pass a MessageEventArgs payload.
 */
namespace Data_In_Out
{
    public delegate void MessageEventHandler(object sender, MessageEventArgs e);
}
