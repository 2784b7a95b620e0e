/*
 * Command words accepted on the command line; zero means no match.
 */
namespace DwgPlugin.Net
{
	public enum CommandType
	{
		Invalid = 0,
		GetXRefs = 1,
		UpdateFileReferences = 2
	}
}
