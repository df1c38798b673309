/*
 * Checks the managed control-point library's metadata parser and its logging switch. The parser is
 * fed a one-item DIDL-Lite document and a plain string, and logging is turned on and off around
 * two parses so the log file shows which parse it caught.
 */
using System.IO;
using System.Text.RegularExpressions;
using PVControlPointManagedLibrary;
using PVNMCUtilManagedLibrary;
using Xunit;

// Only the jobs whose types load under Mono are here: the others load WPF (PVMediaItemM holds a
// BitmapSource, the server and renderer lists use Application.Current).
public class PVControlPointTests
{
    /// <summary>
    /// One item with a title, artist, album, art link and a single res whose protocolInfo's third
    /// field, audio/mpeg, is what the parser returns for that URL.
    /// </summary>
    private const string Didl =
        "<DIDL-Lite xmlns=\"urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\""
        + " xmlns:upnp=\"urn:schemas-upnp-org:metadata-1-0/upnp/\"><item id=\"1\" parentID=\"0\" restricted=\"1\">"
        + "<dc:title>Song</dc:title><upnp:artist>Band</upnp:artist><upnp:album>Record</upnp:album>"
        + "<upnp:albumArtURI>http://127.0.0.1/art.jpg</upnp:albumArtURI>"
        + "<res protocolInfo=\"http-get:*:audio/mpeg:*\">http://127.0.0.1/song.mp3</res></item></DIDL-Lite>";

    [Fact]
    public void MetadataParserReadsDidlLite()
    {
        using (PVMetadataParserM parser = new PVMetadataParserM(Didl))
        {
            Assert.Equal("Song", parser.CurrentTitle);
            Assert.Equal("Band", parser.CurrentArtist);
            Assert.Equal("Record", parser.CurrentAlbum);
            Assert.Equal("http://127.0.0.1/art.jpg", parser.CurrentThumbnailURI);
            Assert.Equal("audio/mpeg", parser.GetMimeTypeForURL("http://127.0.0.1/song.mp3"));
            // A URL with no matching res gives null, not an empty string.
            Assert.Null(parser.GetMimeTypeForURL("http://127.0.0.1/other.mp3"));
        }
        using (PVMetadataParserM parser = new PVMetadataParserM("not metadata"))
        {
            Assert.Equal("", parser.CurrentTitle);
        }
    }

    [Fact]
    public void LoggingWritesTheNamedFileUntilStopped()
    {
        string file = Path.GetTempFileName();
        PVControlPointM.StartLogging(file, 0xff, 1);
        new PVMetadataParserM("not metadata").Dispose();
        PVControlPointM.StopLogging();
        // This parse runs after StopLogging, so its failure must not reach the file; the
        // single-match check below depends on that.
        new PVMetadataParserM("not metadata either").Dispose();

        string log = File.ReadAllText(file);
        File.Delete(file);
        Assert.Contains("logging started", log);
        Assert.Single(Regex.Matches(log, "metadata is not DIDL-Lite"));
    }
}
