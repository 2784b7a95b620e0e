/*
 * Contract for a parser that turns a file into a document tree node inside a given compilation. It
 * reports found documents and its initialization stages through events.
 */
using System;

using Norlarel.Integrations.Common;
using Norlarel.Client;

using Norlarel.Compilations;
using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
    public interface IDocumentParser
    {
        //Identification
        string Name { get; }

        ITreeNode<IDocumentInformation> Parse(ApplicationIntegrationDocumentCompilation compilation, string fileName, DocumentParsingMethod recursionMethod);

        //Events
        event DocumentFoundEventHandler OnDocumentFound;
        event EventHandler OnInitialized;
        event EventHandler OnInitializing;
    }
}
