/*
 * Tests FeaturePointFrame, FeaturePointData, clsFPFrameArray and clsFPFrameArrayContainer by
 * building small frames from fixed points. The tests check point ordering, colour channels, text
 * round trips and per-camera bookkeeping. Frame builds a frame by adding points one at a time.
 * Sample gives a fixed five-point set in colours R, G, B and W, whose X values can be shifted so
 * that two frames differ in text form. Each test builds its own data, and only the last test
 * writes a temporary file.
 */
using System.IO;
using PRIRONOR.DataStructures;
using Xunit;

namespace PRIRONOR.Tests
{
    public class FeaturePointTests
    {
        /// <summary>
        /// Points go through the frame's own Add, so its ordering and duplicate checks run just as
        /// they would for any caller.
        /// </summary>
        private static FeaturePointFrame Frame(int fid, string cid, params FeaturePoint[] points)
        {
            FeaturePointFrame frame = new FeaturePointFrame(fid, cid);
            foreach (FeaturePoint point in points)
                frame.Add(point);
            return frame;
        }

        /// <summary>
        /// With shift 0 the X values are 5, 2, 3, 9 and 1: two red points, one green, one blue and
        /// one white, all tagged with fid.
        /// </summary>
        private static FeaturePointFrame Sample(int fid, string cid, float shift)
        {
            return Frame(fid, cid,
                new FeaturePoint(5 + shift, 1, eColorCode.R, fid),
                new FeaturePoint(2 + shift, 7, eColorCode.R, fid),
                new FeaturePoint(3 + shift, 3, eColorCode.G, fid),
                new FeaturePoint(9 + shift, 0.5f, eColorCode.B, fid),
                new FeaturePoint(1 + shift, 1, eColorCode.W, fid));
        }

        [Fact]
        public void AFrameHoldsSeveralPointsSplitIntoItsChannels()
        {
            FeaturePointFrame frame = Sample(7, "cam", 0);
            frame.Sync = 3;

            Assert.Equal(5, frame.Count);
            // Points come back sorted by X whatever the order they were added in: 1, 2, 3, 5, 9.
            Assert.Equal(new[] { 1f, 2f, 3f, 5f, 9f }, new[] { frame.P(0).X, frame.P(1).X, frame.P(2).X, frame.P(3).X, frame.P(4).X });
            // The red channel holds the two red points, also sorted, so its first X is 2. The Sync
            // set on the frame is expected on the blue channel as well.
            Assert.Equal(2, frame.Pred.Count);
            Assert.Equal(2f, frame.Pred.P(0).X);
            Assert.Equal(3f, frame.Pgreen.P(0).X);
            Assert.Equal(9f, frame.Pblue.P(0).X);
            Assert.Equal(3, frame.Pblue.Sync);

            // The new point has the same X and Y as the green point (3, 3), and it is refused even
            // though its colour differs.
            Assert.Throws<System.ArgumentException>(() => frame.Add(new FeaturePoint(3, 3, eColorCode.R, 7)));
            // Equal X values are ordered by Y, so 101, added first, still ends up second.
            FeaturePointFrame close = Frame(8, "cam", new FeaturePoint(500, 101, eColorCode.R, 8), new FeaturePoint(500, 100, eColorCode.R, 8));
            Assert.Equal(new[] { 100f, 101f }, new[] { close.P(0).Y, close.P(1).Y });
        }

        [Fact]
        public void TheTextFormReadsBackTheSamePoints()
        {
            FeaturePointFrame frame = Sample(7, "cam", 0.25f);
            frame.Sync = 3;
            // After sorting, P(0) is the white point at X 1.25. Setting tid here checks that a
            // field changed after the add survives the text form.
            frame.P(0).tid = 11;

            FeaturePointFrame read = new FeaturePointFrame(frame.ToString());

            Assert.Equal(frame.ToString(), read.ToString());
            Assert.Equal("cam", read.cid);
            Assert.Equal(3, read.Sync);
            Assert.Equal(11, read.P(0).tid);
            Assert.Equal(eColorCode.W, read.P(0).Color);
            Assert.Equal(2, read.Pred.Count);
            // A text with only header fields and no point fields gives an empty frame.
            Assert.Empty(new FeaturePointFrame("7;cam;0;3"));
        }

        [Fact]
        public void LinkTypeFollowsNextAndPrevious()
        {
            FeaturePoint a = new FeaturePoint(1, 1), b = new FeaturePoint(2, 2), c = new FeaturePoint(3, 3);
            a.next = b;
            b.previous = a;
            b.next = c;
            c.previous = b;
            Assert.Equal(eFPLinkType.Forward, a.LinkType);
            Assert.Equal(eFPLinkType.DoubleLinked, b.LinkType);
            Assert.Equal(eFPLinkType.Backward, c.LinkType);
            Assert.Equal(eFPLinkType.Zero, new FeaturePoint(4, 4).LinkType);
        }

        [Fact]
        public void PerCameraFramesAddGetRemoveAndClone()
        {
            FeaturePointData data = new FeaturePointData("cam");
            Assert.Null(data.LastFrame);
            Assert.Equal(-1, data.LastFrameID);

            // AddFrame returns true for a new frame number. For a number already present it
            // returns false and keeps the first frame, so frame 4 still counts 5 points.
            Assert.True(data.AddFrame(4, Sample(4, null, 0)));
            Assert.True(data.AddFrame(2, Frame(2, null, new FeaturePoint(1, 2, eColorCode.R, 2))));
            Assert.False(data.AddFrame(4, Frame(4, null)));
            // The frame was built with a null camera id but reads back as "cam", so the data's own
            // id is expected on the frames it takes in.
            Assert.Equal("cam", data.GetFrame(2).cid);

            Assert.Equal(2, data.CountFrames());
            Assert.Equal(2, data.FeaturePointFrames.Count);
            Assert.Equal(5, data.Count(4));
            // A missing frame number gives -1 from Count and null from P and GetFrame, rather than
            // an exception.
            Assert.Equal(-1, data.Count(3));
            Assert.Equal(2f, data.P(4, 1).X);
            Assert.Null(data.P(3, 0));
            Assert.Null(data.GetFrame(3));
            // LastFrameID is the highest number, 4, even though frame 2 was added after it.
            Assert.Equal(4, data.LastFrameID);
            Assert.Same(data.GetFrame(4), data.LastFrame);

            // The clone is taken before removal. The copy keeping two frames while data drops to
            // none shows that the two hold separate frame lists.
            FeaturePointData copy = (FeaturePointData)data.Clone();
            // RemoveFirstFrame drops frame 2, the lowest number, not the first one added.
            // RemoveFrame(9), on an absent number, is expected to do nothing.
            data.RemoveFirstFrame();
            Assert.False(data.existsFrame(2));
            data.RemoveFrame(4);
            data.RemoveFrame(9);
            Assert.Equal(0, data.CountFrames());
            Assert.Equal(2, copy.CountFrames());
            Assert.Equal("cam", copy.Cid);

            FeaturePointFrame old = Frame(0, "x"), cur = Frame(0, "x"), next = Frame(0, "x");
            // The three-frame constructor numbers its frames 1, 2 and 3 in argument order, so the
            // middle argument is frame 2.
            FeaturePointData three = new FeaturePointData(old, cur, next);
            Assert.Same(cur, three.GetFrame(2));
            Assert.Equal(3, three.LastFrameID);
        }

        [Fact]
        public void AFrameArrayMergesACameraSeenTwiceAndTheContainerFileReadsBack()
        {
            clsFPFrameArray first = new clsFPFrameArray(10);
            first.Add("c1", Sample(10, "c1", 0));
            first.Add("c2", Sample(10, "c2", 0.5f));
            // A second Add for camera c1 merges into its existing frame: 5 + 1 = 6 points, and 2 +
            // 1 = 3 of them red.
            first.Add("c1", Frame(10, "c1", new FeaturePoint(20, 20, eColorCode.R, 10)));

            Assert.Equal(2, first.Count);
            Assert.Equal(6, first["c1"].Count);
            Assert.Equal(3, first.F_Red["c1"].Count);
            Assert.Single(first.F_Blue["c2"]);

            clsFPFrameArray second = new clsFPFrameArray(11);
            // second takes in first's frames under its own number, 11, and the container stores
            // both arrays keyed by fid.
            second.Add(first);
            clsFPFrameArrayContainer container = new clsFPFrameArrayContainer();
            container.Add(first.fid, first);
            container.Add(second.fid, second);
            string file = Path.GetTempFileName();
            container.Save(file);

            clsFPFrameArrayContainer read = new clsFPFrameArrayContainer();
            read.Load(file);
            Assert.Equal(2, read.Count);
            clsFPFrameArray back = (clsFPFrameArray)read[10];
            Assert.Equal(first.ToString(), back.ToString());
            // The merged point at X 20 sorts after the sample's X values of 1 to 9, so it is P(5).
            Assert.Equal(20f, back["c1"].P(5).X);
            Assert.Equal(3, back.F_Red["c1"].Count);
            Assert.Equal(((clsFPFrameArray)read[11])["c2"].ToString(), first["c2"].ToString());
        }
    }
}
