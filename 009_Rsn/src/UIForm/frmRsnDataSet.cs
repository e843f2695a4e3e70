/*
 * A Windows Forms window with no controls or behaviour of its own.
 */
using System.Windows.Forms;


namespace Rsn.UIForm
{
    public class frmRsnDataSet : Form
    {
        public frmRsnDataSet()
        { }
    }
}
