// Stand-in for Excel's ribbon: shows the add-in's customUI tab as groups of buttons and menus, refreshed on Invalidate/InvalidateControl.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ExcelHost
{
    public class RibbonView : TabControl
    {
        private readonly AddinHost host;
        private readonly Dictionary<string, (XElement x, object ui)> items = new Dictionary<string, (XElement, object)>();

        /// <summary>Called after every onAction (the add-in may have changed the workbook), with the error if it threw.</summary>
        public event Action<string, Exception> Acted;

        public RibbonView(AddinHost host)
        {
            this.host = host;
            Height = 136;
            foreach (XElement tab in host.CustomUI.Descendants(host.Ns + "tab"))
            {
                var page = new TabPage((string)tab.Attribute("label") ?? (string)tab.Attribute("id"));
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
                foreach (XElement g in tab.Elements(host.Ns + "group"))
                {
                    var box = new GroupBox { Height = 104, Margin = new Padding(1) };
                    var cells = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = true };
                    // Every child of a group becomes a Button or a menu button here, so checkBox,
                    // toggleButton, separator and the other control kinds that Excel's ribbon
                    // draws in their own way show as plain buttons.
                    foreach (XElement c in g.Elements()) cells.Controls.Add(Build(c));
                    box.Controls.Add(cells);
                    flow.Controls.Add(box);
                    Register(g, box);
                }
                page.Controls.Add(flow);
                TabPages.Add(page);
            }
            host.Invalidated += id =>
            {
                if (InvokeRequired) BeginInvoke(new Action(() => Refresh(id)));
                else Refresh(id);
            };
            Refresh(null);
        }

        /// <summary>A button (large: image above the text, the group's height; else one of three rows), or a button opening a menu.</summary>
        private Button Build(XElement c)
        {
            bool large = (string)c.Attribute("size") == "large";
            var b = new Button
            {
                AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlatStyle = FlatStyle.Flat, Margin = new Padding(1),
                TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText,
                MinimumSize = new Size(0, large ? 78 : 25)
            };
            b.FlatAppearance.BorderSize = 0;
            if (c.Name.LocalName == "menu")
            {
                var menu = new ContextMenuStrip();
                // Each menu child becomes a plain menu item, menuSeparator included, which Excel's
                // ribbon draws as a dividing line.
                foreach (XElement child in c.Elements())
                {
                    var item = new ToolStripMenuItem();
                    if (child.Attribute("onAction") != null) item.Click += (s, e) => Act((string)child.Attribute("id"));
                    Register(child, item);
                    menu.Items.Add(item);
                }
                b.Click += (s, e) => menu.Show(b, new Point(0, b.Height));
            }
            else if (c.Attribute("onAction") != null)
                b.Click += (s, e) => Act((string)c.Attribute("id"));
            Register(c, b);
            return b;
        }

        private void Register(XElement x, object ui)
        {
            string id = (string)x.Attribute("id");
            if (id != null) items[id] = (x, ui);
        }

        private void Act(string id)
        {
            Exception error = null;
            try { host.Click(id); }
            catch (Exception ex) { error = ex; Console.Error.WriteLine("onAction " + id + ": " + ex); }
            Acted?.Invoke(id, error);
        }

        /// <summary>Asks the add-in again for the label, image, enabled and visible state of one control (all when id is null).</summary>
        public void Refresh(string id)
        {
            foreach (var kv in items.Where(kv => id == null || kv.Key == id))
            {
                try
                {
                    XElement x = kv.Value.x;
                    switch (kv.Value.ui)
                    {
                        case GroupBox box:
                            box.Text = host.Label(x);
                            box.Visible = host.Visible(x);
                            break;
                        case Button b:
                            b.Text = host.Label(x) + (x.Name.LocalName == "menu" ? " \u25BE" : "");
                            b.Image = host.Image(x);
                            b.Enabled = host.Enabled(x);
                            b.Visible = host.Visible(x);
                            break;
                        case ToolStripItem item:
                            item.Text = host.Label(x);
                            item.Image = host.Image(x);
                            item.Enabled = host.Enabled(x);
                            item.Available = host.Visible(x);
                            break;
                    }
                }
                catch (Exception ex) { Console.Error.WriteLine("ribbon " + kv.Key + ": " + ex.Message); }
            }
            foreach (var box in items.Values.Select(v => v.ui).OfType<GroupBox>())
                box.Width = Math.Max(60, box.Controls[0].GetPreferredSize(new Size(0, box.Height - 20)).Width + 8);
        }
    }
}
