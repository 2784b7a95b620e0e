/*
 * Base for dialogs in this module: its constructor applies the designer layout and then default
 * window properties through a virtual hook, and its load step calls Localize when a resource
 * manager can be obtained. Releasing Escape closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norlarel.Common.Resources;
using System.Runtime.CompilerServices;

namespace Norlarel.Integrations.Common
{
    public class ModalBaseForm : Form
    {
        public ModalBaseForm()
        {
            InitializeComponent();
            SetDefaultFormProperties();
        }

        /// <summary>
        /// Called from the base constructor, so an override runs before the derived constructor
        /// body and its InitializeComponent.
        /// </summary>
        virtual protected void SetDefaultFormProperties()
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            // Lets OnKeyUp see Escape even while a child control has focus.
            KeyPreview = true;
            MaximizeBox = true;
            MinimizeBox = false;
            ShowIcon = true;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Show;
            StartPosition = FormStartPosition.CenterParent;
            MinimumSize = FormMinSize;
        }

        /// <summary>
        /// Read during construction by SetDefaultFormProperties, so an override sees only state
        /// that exists at that point.
        /// </summary>
        protected virtual Size FormMinSize { get { return new Size(500, 500); } }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            else
            {
                base.OnKeyUp(e);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            NorlarelFileResourceManager formResourceManager = null;
            // A failure to get the resource manager is swallowed, and the form keeps its designer
            // texts.
            try
            {
                formResourceManager = NorlarelFileResourceManager.Get();
            }
            catch { }
                        
            if (formResourceManager != null)
            {
                Localize(NorlarelFileResourceManager.Get());
            }
        }

        virtual protected void Localize(NorlarelFileResourceManager rm)
        {

        }


        System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModalBaseForm));
            this.SuspendLayout();
            // 
            // ModalBaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ModalBaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modal Base Form";
            this.ResumeLayout(false);

        }
    }
}
