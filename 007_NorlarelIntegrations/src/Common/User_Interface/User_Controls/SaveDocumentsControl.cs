/*
 * Asks the user which open documents should be saved. Initialize gets the documents from a
 * delegate and picks one of two modes. In the required mode the list box is hidden, every document
 * is stored in saveList_ and named in the question text. In the optional mode every document is
 * added, checked, to the list box for the user to untick. SaveList then returns the stored list or
 * the currently checked items, following the flag from the last Initialize call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Norlarel.Common.Resources;

namespace Norlarel.Integrations.Common.User_Interface.User_Controls
{
    partial class SaveDocumentsControl : UserControl
    {
        /// <summary>
        /// Defaults to false, so before any Initialize call SaveList reads the list box.
        /// </summary>
        private bool saveDocumentsIsRequired_;
        private List<DataItem> saveList_;
        
        public SaveDocumentsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each read builds a new array, so changing it has no effect on the control.
        /// </summary>
        public DataItem[] SaveList
        {
            get 
            {
                if (saveDocumentsIsRequired_)
                    return saveList_.ToArray();

                var list = new List<DataItem>();

                foreach (var item in checkedListBoxSave.CheckedItems)
                    list.Add((DataItem)item);

                return list.ToArray(); 
            }
        }

        /// <summary>
        /// Returns true only when both delegates are non-null and at least one document comes back.
        /// saveFilesDelegate is checked for null here but not called.
        /// </summary>
        public bool Initialize(GetDocumentsDelegate getFilesForSaveDelegate, SaveDocumentsDelegate saveFilesDelegate, bool saveDocumentsIsRequired, string messageResourceKey)
        {
            saveDocumentsIsRequired_ = saveDocumentsIsRequired;
            // Reset on every call so both lists hold only the documents from this call.
            saveList_ = new List<DataItem>();
            // The box is cleared before the delegate checks, so a false return still leaves both
            // lists empty.
            checkedListBoxSave.Items.Clear();

            if (getFilesForSaveDelegate != null && saveFilesDelegate != null)
            {
                IDocumentId[] documents = getFilesForSaveDelegate();

                // A null or empty result returns false and leaves the question label as it was.
                if (documents != null && documents.Length > 0)
                {
                    if (saveDocumentsIsRequired)
                    {
                        // In this mode the user cannot choose, so the list box is hidden and
                        // SaveList returns every document.
                        checkedListBoxSave.Visible = false;

                        StringBuilder sb = new StringBuilder();
                        sb.Append(NorlarelFileResourceManager.Get().GetString(messageResourceKey));
                        sb.Append(Environment.NewLine);
                        sb.Append(NorlarelFileResourceManager.Get().GetString("Dialog.Select.SaveMessage2"));
                        sb.Append(Environment.NewLine);
                        sb.Append(Environment.NewLine);

                        foreach (IDocumentId d in documents)
                        {
                            saveList_.Add(new DataItem(d.DisplayName, d.FileName, d.InternalIdentifier));
                            sb.Append(Environment.NewLine);
                            // Each document adds its own line, for example "• Report |
                            // report.docx", under the two resource messages and a blank line.
                            sb.Append("• " + d.DisplayName + " | " + d.FileName);
                        }

                        labelSaveQuestion.Text = sb.ToString();
                    }
                    else
                    {
                        StringBuilder sbSaveQuestion = new StringBuilder();
                        sbSaveQuestion.Append(NorlarelFileResourceManager.Get().GetString("Dialog.Select.SaveMessage3"));
                        sbSaveQuestion.Append(Environment.NewLine);
                        sbSaveQuestion.Append(NorlarelFileResourceManager.Get().GetString("Dialog.Select.SaveMessage4"));

                        labelSaveQuestion.Text = sbSaveQuestion.ToString();

                        // Select all items by default
                        checkedListBoxSave.Enabled = true;

                        foreach (IDocumentId d in documents)
                            checkedListBoxSave.Items.Add(new DataItem(d.DisplayName, d.FileName, d.InternalIdentifier), true);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the group title is localized here; the question text is built in Initialize.
        /// </summary>
        public void Localize(NorlarelFileResourceManager rm)
        {
            groupBoxSaveDocs.Text = rm.GetString("Dialog.Select.SaveDocument");
        }
    }
}
