using System.Windows.Forms;
using ActiveMap.Map.MapView.SpecialCtrl;
using ActiveMap.Map;


namespace Rsn.UIForm
{
    /// <summary>
    /// Empty form with no controls or behaviour of its own.
    /// </summary>
    public class frmRsnDataSet : Form
    {
        public frmRsnDataSet()
        { }
    }
}
