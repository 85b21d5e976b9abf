// Stand-in for DevExpress.XtraEditors (XtraForm, SimpleButton), written from EvrivoAbout's calls: plain Windows Forms underneath.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum FormBorderEffect { None }

    /// <summary>控件外观的提供者（LayoutControl 即是）</summary>
    public interface IStyleController { }

    public partial class XtraForm : Form
    {
        public FormBorderEffect FormBorderEffect { get; set; }
    }

    public partial class SimpleButton : Button
    {
        public IStyleController StyleController { get; set; }
    }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, Default }
}
