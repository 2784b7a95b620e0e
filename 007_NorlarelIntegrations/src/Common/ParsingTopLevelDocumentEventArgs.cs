/*
 * Immutable event data: the file name of the top-level document being parsed, its number, and the
 * total count of top-level documents.
 */
using System;

namespace Norlarel.Integrations.Common
{
    public class ParsingTopLevelDocumentEventArgs : EventArgs
    {
        public ParsingTopLevelDocumentEventArgs(string fileName, int currentTopLevelDocumentNumber, int totalNumberOfTopLevelDocuments)
        {
            FileName = fileName;
            CurrentTopLevelDocumentNumber = currentTopLevelDocumentNumber;
            TotalNumberOfTopLevelDocuments = totalNumberOfTopLevelDocuments;
        }

        public string FileName { get; private set; }
        public int CurrentTopLevelDocumentNumber { get; private set; }
        public int TotalNumberOfTopLevelDocuments { get; private set; }
    }
}
