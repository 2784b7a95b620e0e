/*
 * Carries the outcome of a document selection step: whether it was cancelled, the selector that
 * was used, and how many documents were involved.
 */
using Norlarel.Common;
using Norlarel.Compilations;
using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
	public class CompilationSelectResult
	{
		public bool OperationCancelled { get; private set; }

		public int DocumentCount { get; private set; }

		public CompilationSelector<string, IDocumentInformation> Selector { get; private set; }

        /// <summary>
        /// All three values are fixed here, since the setters are private.
        /// </summary>
        public CompilationSelectResult(bool operationCancelled, CompilationSelector<string, IDocumentInformation> selector,
                                       int documentCount)
		{
            DocumentCount = documentCount;
			Selector = selector;
			OperationCancelled = operationCancelled;
		}
	}
}
