/*
 * Builds a borderless base page that lies over a Desktop form, with a title panel on top and a
 * bordered main panel filling the rest. The Desktop constructor sizes the form from the parent's
 * bounds and the POS start-up position, then creates both panels. ResizeForm runs before the
 * panels exist, so its ResizeMain call does nothing then; InitPanelMain lays out the main panel
 * itself. Page content goes into the main panel through AddControl and RemoveControl.
 */
using QuabeLor.SIGE3.POS.App.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop
{
    public class frmPageBase : Form
    {
        /// <summary>
        /// Null when the parameterless constructor is used; ResizeForm then leaves size and
        /// position unchanged.
        /// </summary>
        protected Desktop parent;
        private POSPanelTitle panelTitle;
        private POSPanel panelMain;
        private IContainer components = null;
        public frmPageBase()
        {
            InitializeComponent();
        }
        public frmPageBase(Desktop parent)
            : this()
        {
            this.parent = parent;
            this.StartPosition = FormStartPosition.Manual;
            this.ResizeForm();
            this.InitPanels();
        }

        #region INICIA LOS PANELS


        private void InitPanels()
        {
            this.InitPanelTitle();
            this.InitPanelMain();
        }

        /// <summary>
        /// Re-runs the sizing against the parent's current bounds.
        /// </summary>
        private void parent_Resize(object sender, EventArgs e)
        {
            this.ResizeForm();
        }

        private void ResizeForm()
        {
            if (this.parent == null)
                return;

            // Offsets the page 10 pixels right and down from the configured POS start-up position.
            this.Location = new Point(MioApplication.SIGE.POS.Params.POSStartUPPositionX + 10, MioApplication.SIGE.POS.Params.POSStartUPPositionY + 10);

            // Height and width reach 10 past the parent's bottom and right edges, e.g. Top 0 and
            // Height 600 give 610.
            this.Height = this.parent.Top + this.parent.Height + 10;
            this.Width = this.parent.Left + this.parent.Width + 10;

            this.ResizeMain();

        }

        /// <summary>
        /// Silently ignored until InitPanelMain has created the main panel.
        /// </summary>
        public void AddControl(Control control)
        {
            if (this.panelMain != null)
                this.panelMain.Controls.Add(control);
        }

        public void RemoveControl(Control control)
        {
            if (this.panelMain != null)
                this.panelMain.Controls.Remove(control);
        }

        public Size MainSize
        {
            // Falls back to 500 by 500 when the page was built without a parent, so the panels
            // were never made.
            get
            {
                if (this.panelMain == null)
                    return new Size(500, 500);

                return new Size(this.panelMain.Width, this.panelMain.Height);
            }
        }

        public string Title
        {
            // Needs the title panel, which only the Desktop constructor creates.
            get
            {
                return this.panelTitle.Title;
            }
            set
            {
                this.panelTitle.Title = value;
            }
        }
        #endregion
        #region PANEL TITLE

        private void InitPanelTitle()
        {
            // The title panel's height comes from Desktop.PageTitleHeigth.
            this.panelTitle = new POSPanelTitle(this,Desktop.PageTitleHeigth);
            this.Controls.Add(this.panelTitle);
        }

        #endregion

        #region PANEL MAIN
        private void InitPanelMain()
        {
            this.panelMain = new POSPanel();

            // Runs before the panel is added, so it starts with its final top, width and height.
            this.ResizeMain();

            this.panelMain.Left = 0;
            this.panelMain.drawBorderLine = true;

            this.Controls.Add(this.panelMain);
        }

        /// <summary>
        /// Places the main panel 10 pixels below the title and lets it fill the remaining form
        /// height, e.g. form 610 and title 40 give top 50 and height 560.
        /// </summary>
        private void ResizeMain()
        {
            if (this.panelTitle == null)
                return;

            if (this.panelMain == null)
                return;



            if (this.panelMain != null)
            {
                this.panelMain.Top = this.panelTitle.Height + 10;
                this.panelMain.Width = this.Width;
                this.panelMain.Height = this.Height - this.panelMain.Top;
            }
        }

        public int MainWidth
        {
            get
            {
                // Needs the main panel, so only valid on pages built with a parent.
                return this.panelMain.Width;
            }
        }

        public int MainHeigth
        {
            get
            {
                return this.panelMain.Height;
            }
        }

        #endregion
        /// <summary>
        /// Disposes the designer container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmPageBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(378, 287);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPageBase";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmPageBase";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
