// Stand-in for the OutlookStyleControls OutlookBar control: a plain column of buttons (image and text), one
// of them selected; a click on a button selects it and raises ButtonClick with that button.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace OutlookStyleControls
{
    public class OutlookBarButton
    {
        public OutlookBarButton()
        {
        }

        public OutlookBarButton(string text, Image image)
        {
            Text = text;
            Image = image;
        }

        public string Text { get; set; }
        public Image Image { get; set; }
    }

    public class OutlookBarButtons : Collection<OutlookBarButton>
    {
        private readonly OutlookBar owner;

        internal OutlookBarButtons(OutlookBar owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, OutlookBarButton item)
        {
            base.InsertItem(index, item);
            owner.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner.Invalidate();
        }
    }

    public class OutlookBar : Control
    {
        public class ButtonClickEventArgs : EventArgs
        {
            public ButtonClickEventArgs(OutlookBarButton selectedButton)
            {
                SelectedButton = selectedButton;
            }

            public OutlookBarButton SelectedButton { get; private set; }
        }

        public delegate void ButtonClickEventHandler(object sender, ButtonClickEventArgs e);

        public event ButtonClickEventHandler ButtonClick;

        public OutlookBar()
        {
            Buttons = new OutlookBarButtons(this);
            ButtonHeight = 32;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public OutlookBarButtons Buttons { get; private set; }

        public int ButtonHeight { get; set; }

        public OutlookBarButton SelectedButton { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < Buttons.Count; i++)
            {
                OutlookBarButton button = Buttons[i];
                Rectangle bounds = new Rectangle(0, i * ButtonHeight, Width - 1, ButtonHeight - 1);
                e.Graphics.FillRectangle(button == SelectedButton ? SystemBrushes.Highlight : SystemBrushes.Control, bounds);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
                int x = 6;
                if (button.Image != null)
                {
                    int size = Math.Min(button.Image.Height, ButtonHeight - 8);
                    e.Graphics.DrawImage(button.Image, x, bounds.Y + (ButtonHeight - size) / 2, size, size);
                    x += size + 6;
                }
                TextRenderer.DrawText(e.Graphics, button.Text, Font, new Rectangle(x, bounds.Y, Width - x, ButtonHeight),
                    button == SelectedButton ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = e.Y / ButtonHeight;
            if (index >= 0 && index < Buttons.Count)
            {
                SelectedButton = Buttons[index];
                Invalidate();
                ButtonClick?.Invoke(this, new ButtonClickEventArgs(SelectedButton));
            }
        }
    }
}
