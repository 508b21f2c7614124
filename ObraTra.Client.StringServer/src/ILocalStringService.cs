/*
 * Declares setters for a display's path, strings file contents and base URL, plus client polling
 * rate and web request timeout.
 */
namespace ObraTra.Client.StringServer
{
    public interface ILocalStringService
    {
        void SetDisplayInformation(string strDisplayPath, string strStringsFileContents, string strBaseURLToFTVP);

        void SetClientPollingRate(int nClientPollingRate);

        void SetWebRequestCommandTimeout(int nWebRequestCommandTimeout);
    }
}
