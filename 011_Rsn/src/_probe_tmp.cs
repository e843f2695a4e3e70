namespace Rsn.UIForm {
public class frmAttJko : System.Windows.Forms.Form { public frmAttJko(params object[] a){} }
public class frmAttHjn : System.Windows.Forms.Form { public frmAttHjn(params object[] a){} }
public class frmAttSozok : System.Windows.Forms.Form { public frmAttSozok(params object[] a){} }
public class frmAttChika : System.Windows.Forms.Form { public frmAttChika(params object[] a){} }
public class frmPrintWait : System.Windows.Forms.Form { public frmPrintWait(params object[] a){} }
}
namespace Rsn.Factor { public class CRateOfGap { public CRateOfGap(params object[] a){} } }
namespace Rsn { public class CRateOfGap { public CRateOfGap(params object[] a){} } }
