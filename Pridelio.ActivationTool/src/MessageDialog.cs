/*
 * Asks the user a question in a borderless styled window and routes the answer to callbacks the
 * caller supplies. ShowMessage creates the dialog and sets its owner, text and Cancel visibility.
 * It then shows the dialog modally, disposes it and calls the callback that matches the result.
 * The buttons close the dialog through the DialogResult values set in InitializeComponent, not
 * through click handlers. The constructor replaces the buttons' hover colours and wires the header
 * to the base form's drag handlers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Pridelio.ActivationTool.Common;

namespace Pridelio.ActivationTool {
    /// <summary>
    /// Styled modal dialog with Yes, No and an optional Cancel button. It can be dragged by the
    /// header as well as through the base form's handlers.
    /// </summary>
    public class MessageDialog : BaseDraggableForm {
        private System.ComponentModel.IContainer components;
        private Label titleLbl;
        private Button YesButton;
        private Label MessageLabel;
        private Button NoButton;
        /// <summary>
        /// Hides Form.CancelButton, so inside this class this.CancelButton names this field and the
        /// form's own cancel-button property is not assigned here.
        /// </summary>
        private new Button CancelButton;
        private PictureBox headerPB;
        private PictureBox footerPB;
        private PictureBox backgroundPB;

        public MessageDialog() {
            InitializeComponent();

            // Replaces hover and press colours that equal the transparency key, which would
            // otherwise make the buttons show through.
            this.YesButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(201, 202, 203);
            this.YesButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(201, 202, 203);
            this.NoButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(201, 202, 203);
            this.NoButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(201, 202, 203);
            this.CancelButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(201, 202, 203);
            this.CancelButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(201, 202, 203);

            // InitializeComponent wires no mouse events, so the header gets the inherited drag
            // handlers here.
            this.headerPB.MouseDown += new MouseEventHandler(OnMouseDown);
            this.headerPB.MouseMove += new MouseEventHandler(OnMouseMove);
            this.headerPB.MouseUp += new MouseEventHandler(OnMouseUp);
        }

        /// <summary>
        /// Shows the dialog modally over parent and passes the result to exactly one callback, and
        /// any callback may be null. The callback receives the DialogResult boxed as object.
        /// </summary>
        public static void ShowMessage(Form parent, string message, bool isQuestion, Action<object> onYesDelegate, Action<object> onNoDelegate, Action<object> onCancelDelegate) {
            MessageDialog dialog = new MessageDialog();
            dialog.Owner = parent;
            // Only Cancel is toggled, so Yes and No are always shown.
            dialog.CancelButton.Visible = isQuestion;
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.MessageLabel.Text = message;

            // Blocks until a button sets its DialogResult or the form is closed some other way.
            // That value decides which callback runs.
            DialogResult res = dialog.ShowDialog();
            // The dialog is disposed before any callback runs, so callbacks get only the result
            // and cannot reach the dialog.
            dialog.Dispose();
            switch (res) {
                case DialogResult.Yes:
                    if (onYesDelegate != null) {
                        onYesDelegate(res);
                    }

                    break;
                case DialogResult.No:
                    if (onNoDelegate != null) {
                        onNoDelegate(res);
                    }

                    break;
                // Covers Cancel and any other way of closing. In question mode this goes to
                // onCancelDelegate, otherwise it is handled as No.
                default:
                    if (isQuestion) {
                        if (onCancelDelegate != null) {
                            onCancelDelegate(res);
                        }
                    } else if (onNoDelegate != null) {
                        onNoDelegate(res);
                    }

                    break;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each button's DialogResult ends ShowDialog with that value. Its hover colours start as
        /// SystemColors.Control, which is the transparency key. A MaximumSize of 380 by 0 caps the
        /// message's width and leaves its height unlimited, so long messages wrap onto more lines.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageDialog));
            this.CancelButton = new Button();
            this.NoButton = new Button();
            this.MessageLabel = new Label();
            this.YesButton = new Button();
            this.titleLbl = new Label();
            this.headerPB = new PictureBox();
            this.footerPB = new PictureBox();
            this.backgroundPB = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.headerPB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.footerPB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPB)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.CancelButton, CallerValidator.al(394623473));
            this.CancelButton.BackColor = Color.FromArgb(201, 202, 203);
            this.CancelButton.BackgroundImage = Pridelio.ActivationTool.Properties.Resources.button_background_small;
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.FlatAppearance.BorderColor = SystemColors.Control;
            this.CancelButton.FlatAppearance.BorderSize = 0;
            this.CancelButton.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            this.CancelButton.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            this.CancelButton.Name = CallerValidator.al(394623473);
            this.CancelButton.TabStop = false;
            this.CancelButton.UseVisualStyleBackColor = false;

            resources.ApplyResources(this.NoButton, CallerValidator.al(394622011));
            this.NoButton.BackColor = Color.FromArgb(201, 202, 203);
            this.NoButton.BackgroundImage = Pridelio.ActivationTool.Properties.Resources.button_background_small;
            this.NoButton.DialogResult = DialogResult.No;
            this.NoButton.FlatAppearance.BorderColor = SystemColors.Control;
            this.NoButton.FlatAppearance.BorderSize = 0;
            this.NoButton.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            this.NoButton.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            this.NoButton.Name = CallerValidator.al(394622011);
            this.NoButton.TabStop = false;
            this.NoButton.UseVisualStyleBackColor = false;

            resources.ApplyResources(this.MessageLabel, CallerValidator.al(394621906));
            this.MessageLabel.BackColor = Color.FromArgb(201, 202, 203);
            this.MessageLabel.MaximumSize = new Size(380, 0);
            this.MessageLabel.Name = CallerValidator.al(394621906);

            resources.ApplyResources(this.YesButton, CallerValidator.al(394622023));
            this.YesButton.BackColor = Color.FromArgb(201, 202, 203);
            this.YesButton.BackgroundImage = Pridelio.ActivationTool.Properties.Resources.button_background_small;
            this.YesButton.DialogResult = DialogResult.Yes;
            this.YesButton.FlatAppearance.BorderColor = SystemColors.Control;
            this.YesButton.FlatAppearance.BorderSize = 0;
            this.YesButton.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            this.YesButton.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            this.YesButton.Name = CallerValidator.al(394622023);
            this.YesButton.TabStop = false;
            this.YesButton.UseVisualStyleBackColor = false;

            resources.ApplyResources(this.titleLbl, CallerValidator.al(394621873));
            this.titleLbl.BackColor = Color.FromArgb(224, 225, 221);
            this.titleLbl.ForeColor = Color.Red;
            this.titleLbl.Name = CallerValidator.al(394621873);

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
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.NoButton);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.YesButton);
            this.Controls.Add(this.titleLbl);
            this.Controls.Add(this.headerPB);
            this.Controls.Add(this.footerPB);
            this.Controls.Add(this.backgroundPB);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = CallerValidator.al(394622035);
            this.TransparencyKey = SystemColors.Control;
            ((System.ComponentModel.ISupportInitialize)(this.headerPB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.footerPB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPB)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
