namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// The details panel DocumentInformationForm2 shows for a document that is being checked in
    /// or is not on disk: DocumentDetails2 bound through the DocumentInformation property.
    /// </summary>
    public class DocumentDetails : DocumentDetails2
    {
        public ITranslationApi TranslationApi { get; set; }

        public IDocumentInformation DocumentInformation
        {
            set { DataBind(value); }
        }
    }
}
