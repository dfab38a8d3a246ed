/*
 * Tests clsBPData, clsBPStream, BodyPoint and clsBPConnector: per-colour streams of 3D body
 * points, named connectors between streams, and the line-based file that Save writes and Load
 * reads. Stream builds a stream through its own Add. SaveAndReadBack writes one data object to a
 * temporary file, loads the file into another object and returns the path, so the text can be
 * compared. ConnectorTests sets up four streams in its constructor. xUnit builds a new instance
 * for each test, so a connector one test adds to _data never reaches the others.
 */
using System.IO;
using PRIRONOR.DataStructures;
using PRIRONOR.MathBase;
using Xunit;

namespace PRIRONOR.Tests
{
    public class TrackDataTests
    {
        private static clsBPStream Stream(string name, eColorCode color, params BodyPoint[] points)
        {
            clsBPStream stream = new clsBPStream(name, color);
            foreach (BodyPoint point in points)
                stream.Add(point);
            return stream;
        }

        private static string SaveAndReadBack(clsBPData data, clsBPData into)
        {
            string file = Path.GetTempFileName();
            data.Save(file);
            into.Load(file);
            return file;
        }

        [Fact]
        public void StreamsAndConnectorsSurviveSaveAndLoad()
        {
            clsBPData data = new clsBPData();
            // BodyPoint takes X, Y, Z and then the frame number. So stream a has frames 1 and 3, b
            // has frame 2, and c has frame 4.
            data.Add(Stream("a", eColorCode.R, new BodyPoint(1.5f, 2, 3, 1), new BodyPoint(4, 5, 6, 3)));
            data.Add(Stream("b", eColorCode.G, new BodyPoint(7, 8, 9, 2)));
            data.Add(Stream("c", eColorCode.B, new BodyPoint(0, 0, 0, 4)));
            data.Add(new clsBPConnector("ab", data["a"], data["b"], 0.5f));

            clsBPData loaded = new clsBPData();
            int loadedEvents = 0;
            loaded.Loaded += delegate { loadedEvents++; };
            string file = SaveAndReadBack(data, loaded);

            // One Load raises Loaded exactly once.
            Assert.Equal(1, loadedEvents);
            Assert.Equal(3, loaded.Count);
            Assert.Equal(eColorCode.R, loaded["a"].Color);
            // A loaded point carries the colour of the stream it belongs to.
            Assert.Equal(eColorCode.R, loaded["a"][3].Color);
            Assert.Equal(new[] { 4f, 5f, 6f }, new[] { loaded["a"][3].X, loaded["a"][3].Y, loaded["a"][3].Z });
            // FirstFrame and LastFrame span all streams: the lowest frame is 1, in a, and the
            // highest is 4, in c.
            Assert.Equal(1, loaded.FirstFrame);
            Assert.Equal(4, loaded.LastFrame);
            Assert.Single(loaded.DataRed);
            Assert.Same(loaded["b"], loaded.DataGreen["b"]);
            Assert.Same(loaded["c"], loaded.DataBlue["c"]);

            // The connector comes back with its ends: saved again, the file is the same.
            string again = Path.GetTempFileName();
            loaded.Save(again);
            Assert.Equal(File.ReadAllLines(file), File.ReadAllLines(again));
            // The files written here start with the stream count, then the connector count. With
            // three streams, the connector is the line at index 5. Its fields are the name, the
            // value given to the constructor, the number of ends, and then the stream names.
            Assert.Equal("ab;0.5;2;a;;b;", File.ReadAllLines(again)[5]);

            clsBPFrame frame = loaded.getFrame(2);
            Assert.Equal(8f, frame["b"].Y);
            // a has no point at frame 2, so getFrame returns an invalid point that still carries
            // frame number 2.
            Assert.Equal(eVecType.Invalid, frame["a"].Type);
            Assert.Equal(2, frame["a"].fid);
        }

        [Fact]
        public void LoadReplacesWhatWasThereAndEmptyDataHasNoFrames()
        {
            clsBPData data = new clsBPData();
            Assert.Equal(-1, data.FirstFrame);
            Assert.Equal(-1, data.LastFrame);

            data.Add(Stream("old", eColorCode.R, new BodyPoint(1, 1, 1, 0)));
            clsBPData other = new clsBPData();
            other.Add(Stream("new", eColorCode.B, new BodyPoint(1, 1, 1, 0)));
            SaveAndReadBack(other, data);
            // Loading into data that already held "old" replaces its streams and empties its
            // colour lists, rather than appending.
            Assert.Equal(new object[] { "new" }, new object[] { data.GetKey(0) });
            Assert.Empty(data.DataRed);
        }

        [Fact]
        public void ADuplicateStreamNameIsRefusedBeforeTheColourListIsTouched()
        {
            clsBPData data = new clsBPData();
            data.Add(Stream("a", eColorCode.R));
            // The duplicate name throws, and DataGreen staying empty shows that the name is
            // checked before the stream is filed by colour.
            Assert.Throws<System.ArgumentException>(() => data.Add(Stream("a", eColorCode.G)));
            Assert.Empty(data.DataGreen);
        }

        [Fact]
        public void TextFormsOfPointsAndStreamsReadBack()
        {
            // The first field of the point text is the frame number. The next three are X, Y and
            // Z: here 1.25, -2 and 3.
            BodyPoint point = new BodyPoint("7:1.25:-2:3:0", eColorCode.G);
            Assert.Equal("7:1.25:-2:3:0", point.ToString());
            Assert.Equal(eVecType.Valid, point.Type);
            BodyPoint low = new BodyPoint(300, 0, 1500, 0), high = new BodyPoint(300, 1, 1500, 0);
            // The points differ only in Y, and CompareTo orders them by it: -1 one way, 1 the
            // other.
            Assert.Equal(new[] { -1, 1 }, new[] { low.CompareTo(high), high.CompareTo(low) });

            // The stream text is the name, a colour code, the point count, and then one field per
            // point. The code 82 reads back as R, and each point takes that colour on.
            clsBPStream stream = new clsBPStream("s;82;2;0:1:2:3:0;5:4:5:6:0");
            Assert.Equal("s;82;2;0:1:2:3:0;5:4:5:6:0", stream.ToString());
            Assert.Equal(eColorCode.R, stream[5].Color);
            Assert.Empty(new clsBPStream("e;66;0"));

            // A point without a frame number takes the stream's count.
            clsBPStream counted = Stream("n", eColorCode.B, new BodyPoint(1, 1, 1, -1), new BodyPoint(2, 2, 2, -1));
            // With fid -1, a point takes the stream's count at the moment it is added, so the
            // second point gets 1.
            Assert.Equal(1, counted[1].fid);
        }
    }

    public class ConnectorTests
    {
        private clsBPData _data = new clsBPData();

        public ConnectorTests()
        {
            // a to b: base length 1 at frame 0, 1.2 at frame 1, 0.9 at frame 2; a lacks frame 3.
            clsBPStream a = new clsBPStream("a", eColorCode.R);
            clsBPStream b = new clsBPStream("b", eColorCode.G);
            clsBPStream c = new clsBPStream("c", eColorCode.B);
            clsBPStream d = new clsBPStream("d", eColorCode.B);
            for (int f = 0; f < 4; f++)
            {
                if (f < 3) a.Add(new BodyPoint(0, 0, 0, f));
                // b lies on the X axis at 1000, 1200, 900 and 1000 while a stays at the origin.
                // The expected lengths of 1, 1.2 and 0.9 show that lengths come out as coordinates
                // divided by 1000.
                b.Add(new BodyPoint(new[] { 1000f, 1200f, 900f, 1000f }[f], 0, 0, f));
                c.Add(new BodyPoint(0, 2000, 0, f));
                d.Add(new BodyPoint(0, 0, 2000, f));
            }
            _data.Add(a);
            _data.Add(b);
            _data.Add(c);
            _data.Add(d);
        }

        [Fact]
        public void LengthBetweenMarkersAndMidpoints()
        {
            clsBPConnector two = new clsBPConnector("two", _data["a"], _data["b"], 2);
            clsBPConnector three = new clsBPConnector("three", _data["b"], _data["a"], _data["c"], 2);
            clsBPConnector four = new clsBPConnector("four", _data["a"], _data["b"], _data["c"], _data["d"], 2);

            Assert.Equal(1f, two.calcLength(0), 5);
            Assert.Equal(1.2f, two.calcLength(1), 5);
            // b = (1,0,0) to the middle of a and c, (0,1,0): sqrt(2)
            Assert.Equal((float)System.Math.Sqrt(2), three.calcLength(0), 5);
            // middle of a and b, (0.5,0,0), to middle of c and d, (0,1,1)
            Assert.Equal(1.5f, four.calcLength(0), 5);

            // When an end lacks the frame, as a does at frame 3, the length is -1 for two, three
            // and four ends alike.
            Assert.Equal(-1f, two.calcLength(3));
            Assert.Equal(-1f, three.calcLength(3));
            Assert.Equal(-1f, four.calcLength(3));
        }

        [Fact]
        public void QualityScoresTheStretchAgainstFrameZeroInCodeAndAfterLoad()
        {
            clsBPConnector built = new clsBPConnector("ab", _data["a"], _data["b"], 2);
            _data.Add(built);

            string file = Path.GetTempFileName();
            _data.Save(file);
            clsBPData loaded = new clsBPData(file);
            string[] lines = File.ReadAllLines(file);
            // The connector is the last line of the saved file. Built from that line against the
            // loaded data, it must score the same as the connector built in code.
            clsBPConnector read = new clsBPConnector(lines[lines.Length - 1], loaded);

            foreach (clsBPConnector connector in new[] { built, read })
            {
                // Quality is 0 at frame 0, where the length is the base, then 0.1 and 0.2 at
                // frames 1 and 2, and -1 where a has no point.
                Assert.Equal(0f, connector.ConnectorQuality(0), 5);
                Assert.Equal(0.1f, connector.ConnectorQuality(1), 5);
                Assert.Equal(0.2f, connector.ConnectorQuality(2), 5);
                Assert.Equal(-1f, connector.ConnectorQuality(3));
            }
        }

        [Fact]
        public void AFileWhoseConnectorNamesAMissingStreamStillLoads()
        {
            string file = Path.GetTempFileName();
            // The header declares one stream and one connector. The connector names stream x,
            // which does not exist, yet the load still ends with the single stream.
            File.WriteAllLines(file, new[] { "1", "1", "a;82;1;0:0:0:0:0", "ax;0.5;2;a;;x;" });
            clsBPData loaded = new clsBPData(file);
            Assert.Single(loaded);
        }
    }
}
