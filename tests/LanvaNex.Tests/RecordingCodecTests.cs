/*
 * Writes BuiltInRecordingCodecs.xml into the directory of the assembly holding
 * RecordingCodecManager, then checks that GetRecordingCodecList parses its codec elements in
 * document order.
 */
using System.IO;
using System.Linq;
using LanvaNex.File;
using Xunit;

namespace LanvaNexTests
{
    public class RecordingCodecTests
    {
        [Fact]
        public void BuiltInCodecsAreReadFromTheFileBesideTheAssembly()
        {
            string dir = Path.GetDirectoryName(new System.Uri(typeof(RecordingCodecManager).Assembly.CodeBase).LocalPath);
            // The root element has its own namespace, while each recordingcodec element resets to
            // no namespace. Any existing file with this name is overwritten.
            File.WriteAllText(Path.Combine(dir, "BuiltInRecordingCodecs.xml"),
                "<recordingcodecslist xmlns=\"http://www.oblero.de/RecordingCodecsList\">" +
                "<recordingcodec xmlns=\"\"><id>1</id><codecname>MP3</codecname><extension>mp3</extension></recordingcodec>" +
                "<recordingcodec xmlns=\"\"><id>2</id><codecname>WAV</codecname><extension>wav</extension></recordingcodec>" +
                "</recordingcodecslist>");

            var codecs = RecordingCodecManager.GetRecordingCodecList();

            // The codecs keep the order of the file, with MP3 first and WAV second.
            Assert.Equal(new[] { "MP3", "WAV" }, codecs.Select(c => c.codecname).ToArray());
            Assert.Equal("wav", codecs[1].extension);
        }
    }
}
