/*
 * Holds SQL text for provider queries; the Firebird query yields two columns per row, destination
 * name then FTP IP, ordered by name.
 */
namespace Updater.Data
{
    public class SqlQueries
    {
        public static string FirebirdComposerPlayer =
"SELECT DESTINATION.NAME, FTPTRANSPORTDATA.IP FROM DESTINATIONTRANSPORTMECHANISM JOIN FTPTRANSPORTDATA ON FTPTRANSPORTDATA.BOLD_ID = DESTINATIONTRANSPORTMECHANISM.DATA JOIN DESTINATION ON DESTINATION.BOLD_ID = DESTINATIONTRANSPORTMECHANISM.DESTINATIONS ORDER BY DESTINATION.NAME";
    }
}
