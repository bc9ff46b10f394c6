/*
 * An owner-drawn clickable panel that shows an arrow, a title, a subtitle, an optional item image
 * and two text lines, with a tinted highlight that follows the mouse. Each property setter stores
 * its value and repaints at once. The mouse overrides flip two flags and repaint, and OnPaint
 * reads those flags to pick the highlight.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Calrivex.Lib.WinControls.Repository.Controls {
    public class CopyReplaceItem : Control {

        private Image mvarArrowImage = Calrivex.Lib.Resources.Media.CopyReplaceArrow;
        private Image mvarItemImage = null;
        private string mvarTitle = Calrivex.i18n.Language.WINCTRL_CpRplcItm_Ttl;
        private string mvarSubTitle = Calrivex.i18n.Language.WINCTRL_CpRplcItm_SbTtl;
        private string mvarLine1 = Calrivex.i18n.Language.WINCTRL_CpRplcItm_Ln1;
        private string mvarLine2 = Calrivex.i18n.Language.WINCTRL_CpRplcItm_Ln2;
        /// <summary>
        /// True while the pointer is inside the control; set by OnMouseEnter and cleared by
        /// OnMouseLeave.
        /// </summary>
        private bool mvarHowered = false;
        /// <summary>
        /// True between a button press and its release; when painting it wins over the hover flag.
        /// </summary>
        private bool mvarMouseDown = false;

        #region properties

        public Image ItemImage {
            get { return mvarItemImage; }
            set {
                mvarItemImage = value;
                this.Refresh();
            }
        }

        public string Title {
            get { return mvarTitle; }
            set {
                mvarTitle = value;
                this.Refresh();
            }
        }

        public string SubTitle {
            get { return mvarSubTitle; }
            set {
                mvarSubTitle = value;
                this.Refresh();
            }
        }

        public string Line1 {
            get { return mvarLine1; }
            set {
                mvarLine1 = value;
                this.Refresh();
            }
        }

        public string Line2 {
            get { return mvarLine2; }
            set {
                mvarLine2 = value;
                this.Refresh();
            }
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Everything is drawn at fixed pixel offsets, and the lowest text starts at y = 90, so the
        /// layout assumes a control a little over 100 px tall. Only the first line wraps: its box
        /// starts at x = 60 and is Width - 70 wide, leaving a 10 px right margin. For example, a
        /// 300 px wide control gives a 230 x 30 box.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {

            // arrow image
            e.Graphics.DrawImage(mvarArrowImage, new Point(8, 8));

            // title
            e.Graphics.DrawString(mvarTitle, new Font(this.Font.FontFamily, 12), Brushes.Navy, new Point(24, 8));
            // subtitle
            e.Graphics.DrawString(mvarSubTitle, new Font(this.Font.FontFamily, 8), Brushes.Navy, new Point(24, 30));

            // item image
            if (mvarItemImage != null)
                e.Graphics.DrawImage(mvarItemImage, new Point(28, 52));

            // first line
            e.Graphics.DrawString(mvarLine1, new Font(this.Font.FontFamily, 9, FontStyle.Bold), Brushes.Black, new Rectangle(new Point(60, 52), new Size(this.Width - 70, 30)));
            // second line 
            e.Graphics.DrawString(mvarLine2, new Font(this.Font.FontFamily, 8), Brushes.Navy, new Point(60, 90));

            Rectangle rBorder;

            // The highlight is painted after the text as a translucent fill, alpha 47 when pressed
            // and 15 on hover, so the text stays readable underneath. Using Width - 1 and Height -
            // 1 keeps the border's right and bottom edges inside the client area.
            if (mvarMouseDown) {
                rBorder = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(47, Color.SteelBlue)), rBorder);
                e.Graphics.DrawRectangle(Pens.LightSteelBlue, rBorder);
            } else if (mvarHowered) {
                rBorder = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(15, Color.SteelBlue)), rBorder);
                e.Graphics.DrawRectangle(Pens.LightSteelBlue, rBorder);
            }

        }

        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            mvarHowered = true;
            this.Refresh();
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            mvarHowered = false;
            this.Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            mvarMouseDown = true;
            this.Refresh();
        }

        /// <summary>
        /// Only the pressed flag is cleared here, so if the pointer is still inside, the next paint
        /// falls back to the lighter hover tint.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            mvarMouseDown = false;
            this.Refresh();
        }

        #endregion

    }

}
