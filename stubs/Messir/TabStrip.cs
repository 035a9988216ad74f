// Stand-in for the third-party Messir tab strip (Messir.Windows.Forms.TabStrip / TabStripButton, not
// served by any registry): a ToolStrip whose buttons act as tabs. Clicking a button makes it the
// selected tab (shown checked, in its SelectedFont and SelectedTextColor) and then raises its Click.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Messir.Windows.Forms
{
    public class TabStrip : ToolStrip
    {
        private TabStripButton _selectedTab;

        /// <summary>
        /// Docked at a side, the tabs stand one under another (Mono's vertical stack layout puts them
        /// side by side, so a top-down flow is used).
        /// </summary>
        public override DockStyle Dock
        {
            get { return base.Dock; }
            set
            {
                base.Dock = value;
                if (LayoutStyle == ToolStripLayoutStyle.VerticalStackWithOverflow)
                {
                    LayoutStyle = ToolStripLayoutStyle.Flow;
                    ((FlowLayoutSettings)LayoutSettings).FlowDirection = FlowDirection.TopDown;
                }
            }
        }

        public bool FlipButtons { get; set; }

        /// <summary>The strip's renderer, as ToolStrip.RenderMode.</summary>
        public ToolStripRenderMode RenderStyle
        {
            get { return RenderMode; }
            set { RenderMode = value; }
        }

        public bool UseVisualStyles { get; set; }

        /// <summary>The selected tab; setting it deselects every other tab of the strip.</summary>
        public TabStripButton SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                foreach (ToolStripItem item in Items)
                {
                    TabStripButton button = item as TabStripButton;
                    if (button != null)
                    {
                        button.IsSelected = button == value;
                    }
                }
            }
        }
    }

    public class TabStripButton : ToolStripButton
    {
        private bool _isSelected;

        public Color HotTextColor { get; set; }

        public Font SelectedFont { get; set; }

        public Color SelectedTextColor { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                Checked = value;
                Invalidate();
            }
        }

        /// <summary>The selected tab is drawn in SelectedFont.</summary>
        public override Font Font
        {
            get { return _isSelected && SelectedFont != null ? SelectedFont : base.Font; }
            set { base.Font = value; }
        }

        /// <summary>Text colour: SelectedTextColor when selected, HotTextColor under the mouse.</summary>
        public override Color ForeColor
        {
            get
            {
                if (_isSelected && !SelectedTextColor.IsEmpty)
                {
                    return SelectedTextColor;
                }
                if (Selected && !HotTextColor.IsEmpty)
                {
                    return HotTextColor;
                }
                return base.ForeColor;
            }
            set { base.ForeColor = value; }
        }

        /// <summary>Checked follows IsSelected, whatever CheckOnClick or the designer set.</summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked != _isSelected)
            {
                Checked = _isSelected;
                return;
            }
            base.OnCheckedChanged(e);
        }

        protected override void OnClick(EventArgs e)
        {
            TabStrip strip = Owner as TabStrip;
            if (strip != null)
            {
                strip.SelectedTab = this;
            }
            else
            {
                IsSelected = true;
            }
            base.OnClick(e);
        }
    }
}
