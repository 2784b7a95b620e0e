using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Runs its ShowDialog on a separate thread. Other threads drive it through RefreshParallel and
    /// CloseParallel, which marshal onto the dialog thread with Invoke; once the dialog is closed,
    /// also by the user, they do nothing.
    /// </summary>
    public class ParallelDialog : ModalBaseForm
    {
        Thread workerThread_;

        protected virtual void UpdateForm() {
            
        }

        Semaphore semaphore_;
        event EventHandler closeHandler_ = null;
        event EventHandler updateHandler_ = null;

        public void ShowParallelDialog(IWin32Window owner)
        {
            semaphore_ = new Semaphore(0, 1);

            // that way we don't support popping dialogs
            if (workerThread_ != null)
            {
                // workerThread_ is never cleared, so each instance can be shown only once.
                throw new ArgumentException("The dialog is already opened");
            }

            workerThread_ = new Thread(owningWindow =>
            {
                updateHandler_ += (sender, e) =>
                {
                    UpdateForm();
                };

                closeHandler_ += (sender, e) =>
                {
                    Close();
                };

                Load += (object sender, EventArgs e) =>
                {
                    // Released once the form has loaded, so ShowParallelDialog returns only when
                    // the window exists and Invoke can reach it.
                    semaphore_.Release();
                };

                ShowDialog((IWin32Window)owningWindow);

                // After ShowDialog returns, this release goes to the semaphore that CloseParallel
                // has just created and is waiting on.
                semaphore_.Release();

                updateHandler_ = null;
                closeHandler_ = null;
            });

            workerThread_.Start(owner);

            // wait until the worker thread did ShowDialog (in the load event of the Form)
            semaphore_.WaitOne();
        }

        [DebuggerStepThrough]
        public void RefreshParallel()
        {
            if (updateHandler_ != null)
            {
                Invoke(updateHandler_, this, EventArgs.Empty);
            }
        }

        [DebuggerStepThrough]
        public void CloseParallel()
        {
            // A fresh semaphore must be created before Invoke so the release after ShowDialog
            // signals this wait and not the earlier one; both are disposed once the dialog is gone.
            Semaphore shown = semaphore_;
            semaphore_ = new Semaphore(0, 1);

            if (closeHandler_ != null)
            {
                Invoke(closeHandler_, this, EventArgs.Empty);

                // wait for the worker thread to confirm the dialog has been closed
                semaphore_.WaitOne();
            }
            shown.Dispose();
            semaphore_.Dispose();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParallelDialog));
            this.SuspendLayout();
            // 
            // ParallelDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(484, 461);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ParallelDialog";
            this.ResumeLayout(false);

        }
    }
}
