using System.Drawing;
using System.Windows.Forms;

namespace Pridelio.ActivationTool.Common {
    /// <summary>
    /// Borderless form that the user drags with the left button, on its surface or on any control
    /// that hands its mouse events to these handlers.
    /// </summary>
    public class BaseDraggableForm : Form {
        private bool mouseDown;
        private Point lastLocation;

        public BaseDraggableForm() {
            this.MouseDown += new MouseEventHandler(this.OnMouseDown);
            this.MouseMove += new MouseEventHandler(this.OnMouseMove);
            this.MouseUp += new MouseEventHandler(this.OnMouseUp);
        }

        protected void OnMouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                this.mouseDown = true;
                this.lastLocation = new Point(e.X, e.Y);
            }
        }

        protected void OnMouseMove(object sender, MouseEventArgs e) {
            if (this.mouseDown) {
                this.SetBounds(this.Left + e.X - this.lastLocation.X, this.Top + e.Y - this.lastLocation.Y, this.Width, this.Height);
            }
        }

        protected void OnMouseUp(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                this.mouseDown = false;
            }
        }
    }
}
