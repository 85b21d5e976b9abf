// Stand-in for DevExpress.XtraLayout, written from EvrivoAbout's calls: the LayoutControl places each item's
// control at the item's place (root indent 10 when indents are on, 2 around each control), hides items set to Never.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Custom }

    public partial class BaseLayoutItem : ISupportInitialize
    {
        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public LayoutVisibility Visibility { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public partial class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public bool TrimClientAreaToControl { get; set; } = true;
    }

    public partial class EmptySpaceItem : BaseLayoutItem
    {
        public bool AllowHotTrack { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
    }

    public partial class LayoutControlGroup : BaseLayoutItem
    {
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; } = DefaultBoolean.Default;
        public bool GroupBordersVisible { get; set; } = true;
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
    }

    public partial class LayoutControl : Control, ISupportInitialize, IStyleController
    {
        public bool AllowCustomization { get; set; } = true;
        public LayoutControlGroup Root { get; set; }
        public void BeginInit() { }
        public void EndInit() { PerformLayout(); }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (Root == null) return;
            int indent = (Root.GroupBordersVisible || Root.EnableIndentsWithoutBorders == DefaultBoolean.True) ? 10 : 0;
            // Only controls directly in Root.Items are placed, and item captions are neither drawn
            // nor given room, since TextSize and TextVisible are ignored. The DevExpress
            // LayoutControl also lays out nested groups and shows each item's text beside its
            // control.
            foreach (BaseLayoutItem item in Root.Items)
            {
                LayoutControlItem ci = item as LayoutControlItem;
                if (ci == null || ci.Control == null) continue;
                ci.Control.Bounds = new Rectangle(Root.Location.X + indent + ci.Location.X + 2, Root.Location.Y + indent + ci.Location.Y + 2,
                    ci.Size.Width - 4, ci.Size.Height - 4);
                if (ci.Visibility == LayoutVisibility.Never) ci.Control.Visible = false;
            }
        }
    }
}
