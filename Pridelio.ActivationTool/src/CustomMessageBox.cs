/*
 * Shows a borderless form with a title, a message and one button that closes it, and lets the user
 * drag it by the header, title, message or form surface. InitializeComponent builds the layout
 * from resources. The constructor then sets the message, replaces the button's hover colours and
 * wires the header to the same three drag handlers. Those handlers share the mouseDown flag and
 * the grab offset.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Pridelio.ActivationTool {
    /// <summary>
    /// Message Form with custom header
    /// </summary>
    public class CustomMessageBox : Form {
        /// <summary>
        /// Set by a left-button press and cleared by a left-button release. While it is true, mouse
        /// moves over any wired control move the form.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// Cursor position at the press, in the coordinates of the control that was pressed, so
        /// each move is measured against it.
        /// </summary>
        private Point lastLocation;

        private System.ComponentModel.IContainer components;
        private Label titleLbl;
        private Button okBtn;
        private Label messageLbl;
        private PictureBox headerPB;
        private PictureBox footerPB;
        private PictureBox backgroundPB;

        /// <summary>
        /// Borderless message form with a single button. The header, title, message and form
        /// surface all act as drag handles.
        /// </summary>
        public CustomMessageBox(string message) {
            InitializeComponent();

            this.messageLbl.Text = message;
            // Replaces the designer's hover and press colours, which equal the transparency key
            // and would make the button show through when hovered or pressed.
            this.okBtn.FlatAppearance.MouseDownBackColor = Color.FromArgb(201, 202, 203);
            this.okBtn.FlatAppearance.MouseOverBackColor = Color.FromArgb(201, 202, 203);

            // InitializeComponent wires every other drag handle but not the header, so it is
            // hooked up here. Without this, pressing the header would not move the form.
            this.headerPB.MouseDown += new MouseEventHandler(this.drag_MouseDown);
            this.headerPB.MouseMove += new MouseEventHandler(this.drag_MouseMove);
            this.headerPB.MouseUp += new MouseEventHandler(this.drag_MouseUp);
        }

        /// <summary>
        /// Wired to okBtn's Click in InitializeComponent.
        /// </summary>
        private void close_Click(object sender, EventArgs e) {
            this.Close();
        }
        #region Dragging the form
        /// <summary>
        /// Only the left button starts a drag, and it records the cursor offset inside the control
        /// that was clicked.
        /// </summary>
        private void drag_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                this.mouseDown = true;
                this.lastLocation = new Point(e.X, e.Y);
            }
        }

        /// <summary>
        /// Moves the form by how far the cursor has moved from the grab point and keeps its size. A
        /// grab at (10,5) moved to (30,8) shifts the form 20 right and 3 down.
        /// </summary>
        private void drag_MouseMove(object sender, MouseEventArgs e) {
            if (this.mouseDown) {
                // The pressed control moves with the form, so after each step the grab point is
                // back under the cursor and the next move adds only the new offset.
                this.SetBounds(this.Left + e.X - this.lastLocation.X, this.Top + e.Y - this.lastLocation.Y, this.Width, this.Height);
            }
        }

        private void drag_MouseUp(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                this.mouseDown = false;
            }
        }
        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls added earlier sit higher in z-order, so backgroundPB, added last, lies behind
        /// the others. TransparencyKey makes every pixel in SystemColors.Control see-through, and a
        /// MaximumSize height of 0 leaves the message's height unlimited, so long text wraps within
        /// 272 pixels.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomMessageBox));
            this.titleLbl = new Label();
            this.okBtn = new Button();
            this.messageLbl = new Label();
            this.headerPB = new PictureBox();
            this.footerPB = new PictureBox();
            this.backgroundPB = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.headerPB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.footerPB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPB)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.titleLbl, CallerValidator.al(394621873));
            this.titleLbl.BackColor = Color.FromArgb(224, 225, 221);
            this.titleLbl.ForeColor = Color.Red;
            this.titleLbl.Name = CallerValidator.al(394621873);
            this.titleLbl.MouseDown += new MouseEventHandler(this.drag_MouseDown);
            this.titleLbl.MouseMove += new MouseEventHandler(this.drag_MouseMove);
            this.titleLbl.MouseUp += new MouseEventHandler(this.drag_MouseUp);

            resources.ApplyResources(this.okBtn, CallerValidator.al(394621894));
            this.okBtn.BackColor = Color.FromArgb(201, 202, 203);
            this.okBtn.BackgroundImage = Pridelio.ActivationTool.Properties.Resources.button_background_small;
            this.okBtn.FlatAppearance.BorderColor = SystemColors.Control;
            this.okBtn.FlatAppearance.BorderSize = 0;
            this.okBtn.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            this.okBtn.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            this.okBtn.Name = CallerValidator.al(394621894);
            this.okBtn.TabStop = false;
            this.okBtn.UseVisualStyleBackColor = false;
            this.okBtn.Click += new EventHandler(this.close_Click);

            resources.ApplyResources(this.messageLbl, CallerValidator.al(394621906));
            this.messageLbl.BackColor = Color.FromArgb(201, 202, 203);
            this.messageLbl.MaximumSize = new Size(272, 0);
            this.messageLbl.Name = CallerValidator.al(394621906);
            this.messageLbl.MouseDown += new MouseEventHandler(this.drag_MouseDown);
            this.messageLbl.MouseMove += new MouseEventHandler(this.drag_MouseMove);
            this.messageLbl.MouseUp += new MouseEventHandler(this.drag_MouseUp);

            resources.ApplyResources(this.headerPB, CallerValidator.al(394621921));
            this.headerPB.BackColor = Color.Transparent;
            this.headerPB.BackgroundImage = Pridelio.ActivationTool.Properties.Resources.header;
            this.headerPB.Name = CallerValidator.al(394621921);
            this.headerPB.TabStop = false;

            resources.ApplyResources(this.footerPB, CallerValidator.al(394621943));
            this.footerPB.BackColor = Color.Transparent;
            this.footerPB.BackgroundImage = Pridelio.ActivationTool.Properties.Resources.footer;
            this.footerPB.Name = CallerValidator.al(394621943);
            this.footerPB.TabStop = false;

            resources.ApplyResources(this.backgroundPB, CallerValidator.al(394621957));
            this.backgroundPB.BackColor = Color.FromArgb(201, 202, 203);
            this.backgroundPB.Name = CallerValidator.al(394621957);
            this.backgroundPB.TabStop = false;

            this.AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, CallerValidator.al(394623643));
            this.Controls.Add(this.messageLbl);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.titleLbl);
            this.Controls.Add(this.headerPB);
            this.Controls.Add(this.footerPB);
            this.Controls.Add(this.backgroundPB);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = CallerValidator.al(394621976);
            this.TransparencyKey = SystemColors.Control;
            this.MouseDown += new MouseEventHandler(this.drag_MouseDown);
            this.MouseMove += new MouseEventHandler(this.drag_MouseMove);
            this.MouseUp += new MouseEventHandler(this.drag_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.headerPB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.footerPB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPB)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
