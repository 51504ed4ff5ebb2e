/*
 * Builds a borderless form with a fixed-height title strip above a bordered main panel, and an
 * inset content panel inside the main panel that holds whatever callers add. The constructor
 * creates the panels once. Sizing goes through CurrentWidth and CurrentHeight, whose setters grow
 * the form around the requested content size, re-lay out the title, main and content panels, and
 * then centre the form against frmMain.MainWidth and frmMain.MainHeigth. AddPanel either resizes
 * the form to fit a given panel or centres that panel in the current content area.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Forms.Common;

namespace QuabeLor.SIGE3.POS.App.Components
{
    public class POSForm : Form
    {
        public POSForm()
        {
            InitializeComponent();

            DoubleBuffered = true;

            // Must run before Title, CurrentWidth, CurrentHeight or AddControl are used, since
            // they all dereference panels and the label that stay null until here.
            InitPanels();
        }

        #region Panels

        private int titleHeight = 60;

        private POSPanel panelTitle;
        private MioLabel labelTitle;
        private POSPanel panelMain;
        private POSPanel panelCurrent;

        private void InitPanels()
        {
            InitPanelTitle();
            InitPanelMain();
        }

        private void ResizePanels()
        {
            ResizePanelTitle();
            ResizePanelMain();

            // Centres the form on the main window's size, e.g. MainWidth 1024 and Width 400 give
            // Left 312.
            Left = (frmMain.MainWidth-Width)/2;
            Top = (frmMain.MainHeigth-Height)/2;
        }
        
        private void InitPanelTitle()
        {
            panelTitle = new POSPanel();
            panelTitle.Location = new Point(0, 0);
            panelTitle.Height = titleHeight;
            panelTitle.drawBorderLine = true;
            this.Controls.Add(panelTitle);

            InitLabelTitle();
        }

        private void ResizePanelTitle()
        {
            panelTitle.Width = this.Width;

            ResizeLabelTitle();
        }

        public string Title
        {
            get { return labelTitle.Text; }
            set { labelTitle.Text = value; }
        }

        private void InitLabelTitle()
        {
            labelTitle = new MioLabel();
            labelTitle.AutoSize = false;
            labelTitle.Location = new Point(10, 10);
            // The label is inset 10 pixels on every side of the title strip, so a 60-pixel strip
            // gives a 40-pixel label.
            labelTitle.Height = panelTitle.Height-20;
            labelTitle.BackColor = Color.Transparent;
            labelTitle.Font = new Font("Arial", 15, FontStyle.Bold);
            labelTitle.ForeColor = Color.FromArgb(50, 50, 50);
            labelTitle.TextAlign = ContentAlignment.MiddleCenter;
            panelTitle.Controls.Add(labelTitle);
        }

        private void ResizeLabelTitle()
        {
            labelTitle.Width = panelTitle.Width-20;
        }

        private void InitPanelMain()
        {
            panelMain = new POSPanel();
            panelMain.Left = 0;
            panelMain.drawBorderLine = true;
            this.Controls.Add(panelMain);

            InitPanelCurrent();
        }

        private void ResizePanelMain()
        {
            panelMain.Width = this.Width;
            // Depends on the title panel already being placed, so the main panel sits 2 pixels
            // below it, e.g. Top 62 for a 60-pixel title, and fills the rest of the form height.
            panelMain.Top = panelTitle.Bottom + 2;
            panelMain.Height = this.Height - panelMain.Top;

            ResizePanelCurrent();
        }

        private void InitPanelCurrent()
        {
            panelCurrent = new POSPanel();
            panelCurrent.Location = new Point(10, 10);
            panelMain.Controls.Add(panelCurrent);
        }

        private void ResizePanelCurrent()
        {
            // Keeps the 10-pixel margin on both sides to match the (10,10) location set in
            // InitPanelCurrent.
            panelCurrent.Width = panelMain.Width - 20;
            panelCurrent.Height = panelMain.Height - 20;
        }

        public int CurrentWidth
        {
            get
            {
                return panelCurrent.Width;
            }
            set
            {
                // Adds the two 10-pixel margins, so a requested content width of 300 makes the
                // form 320 wide, and ResizePanelCurrent then gives the content panel 320 - 20 =
                // 300.
                this.Width = value + 20;

                ResizePanels();
            }
        }

        public int CurrentHeight
        {
            get
            {
                return panelCurrent.Height;
            }
            set
            {
                // Adds the margins plus the title height, e.g. 400 with a 60-pixel title makes the
                // form 480 high before the panels are re-laid out.
                this.Height = value + 20 + panelTitle.Height;

                ResizePanels();
            }
        }

        /// <summary>
        /// With autoResize the form is sized to the panel and the panel sits at the content origin.
        /// Otherwise the form keeps its size and the panel is centred, e.g. content width 300 and
        /// panel width 200 give Left 50; a panel larger than the content area gets a negative
        /// offset.
        /// </summary>
        internal void AddPanel(POSPanel panel, bool autoResize)
        {
            if (autoResize)
            {
                // Each setter calls ResizePanels, so the layout is recomputed twice here.
                CurrentWidth = panel.Width;
                CurrentHeight = panel.Height;

                panel.Location = new Point(0, 0);
            }
            else
            {
                panel.Left = (CurrentWidth - panel.Width) / 2;
                panel.Top = (CurrentHeight - panel.Height) / 2;
            }

            AddControl(panel);
        }

        /// <summary>
        /// Controls go into the inset content panel, not the form, so they are positioned relative
        /// to it and clipped by it.
        /// </summary>
        public void AddControl(Control control)
        {
            panelCurrent.Controls.Add(control);
        }

        public void RemoveControl(Control control)
        {
            panelCurrent.Controls.Remove(control);
        }

        #endregion Panels

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // POSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "POSForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "POSForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
