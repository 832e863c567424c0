/*
 * A transparent user control that works as a hover button: it shows a faded image while idle, and
 * shows the full image with a hand cursor while the mouse is over it. Setting Image or Alpha
 * rebuilds the faded image through AlphaBitmap.SetA, so a value assigned to AlphaImage directly
 * lasts only until either of them is set again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities.UI
{
    public class EButton : UserControl
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // EButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Load += new EventHandler(EButton_Load);
            this.MouseLeave += new System.EventHandler(this.EButton_MouseLeave);
            this.MouseEnter += new System.EventHandler(this.EButton_MouseEnter);
            this.Name = "EButton";
            this.Size = new System.Drawing.Size(59, 30);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Получить или установить изображение с произвольным алфа каналом
        /// </summary>
        public Image AlphaImage
        {
            get { return _alphaImage; }
            set { _alphaImage = value; }
        }

        private Image _image=null;
        private Image _alphaImage = null;

        /// <summary>
        /// Получить или установить стоковое изоражение с альфа-каналом 255
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                // The value must be a Bitmap or the cast throws. Each image gets its own faded
                // copy, at the chosen Alpha.
                _alphaImage = AlphaBitmap.SetA((Bitmap)_image, _alpha);
            }
        }
        /// <summary>
        /// Fade level passed to SetA until Alpha is assigned.
        /// </summary>
        private float _alpha=0.5f;
        public float Alpha
        {
            get { return _alpha; }
            set
            {
                _alpha = value;
                // Rebuilds the faded copy from the current Image, replacing anything assigned
                // through AlphaImage.
                _alphaImage = AlphaBitmap.SetA((Bitmap)_image, _alpha);
            }
        }
        public EButton()
        {
            // Must run in the constructor, since it wires the Load and mouse handlers that swap
            // the background.
            InitializeComponent();
        }

        private void EButton_MouseEnter(object sender, EventArgs e)
        {
            // With no image set, the previous background stays and only the cursor changes.
            if (_image != null) this.BackgroundImage = _image;
            this.Cursor = Cursors.Hand;
        }

        private void EButton_MouseLeave(object sender, EventArgs e)
        {
             if (_alphaImage!=null) this.BackgroundImage = _alphaImage;
             this.Cursor = Cursors.Default;
        }
        private void EButton_Load(object sender, EventArgs e)
        {
            // Shows the faded image on first display, before any mouse movement.
            if (_alphaImage != null) this.BackgroundImage = _alphaImage;
        }
    }
}
