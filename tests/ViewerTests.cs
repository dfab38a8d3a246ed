/*
 * Drives the frm3DViewer window and the WGL helpers on a real display. The tests check both
 * private state, read through reflection, and the pixels actually drawn on screen. Each
 * ViewerTests instance creates and shows a fresh form, waits for the view's OpenGL context, and
 * disposes the form at the end. Field reads private fields, Call invokes private handlers, and
 * Pump keeps messages flowing so that paints and timers run. CountOnScreen screenshots a control
 * and counts the pixels a colour predicate accepts. OpenGLTests does the same on a bare form,
 * calling WGL directly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OpenGL;
using PRIRONOR.DataStructures;
using Xunit;

// The windows share one X display and one GL stand-in: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PRIRONOR.Tests
{
    /// <summary>
    /// The viewer as Main creates it, shown under Xvfb; private handlers and fields are reached
    /// through reflection.
    /// </summary>
    public class ViewerTests : IDisposable
    {
        private readonly frm3DViewer _form = new frm3DViewer();
        private readonly cls3DView _view;

        public ViewerTests()
        {
            _view = Field<cls3DView>(_form, "_3DView");
            _form.Show();
            DateTime end = DateTime.Now.AddSeconds(10);
            // Polls for up to 10 seconds for the context, then pumps another 300 ms so the first
            // frame is painted before any test looks at the screen.
            while (Field<uint>(_view, "_OpenGLRC") == 0 && DateTime.Now < end)
                Pump(50);
            Pump(300);
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        internal static T Field<T>(object target, string name)
        {
            // If no such private instance field exists, GetField returns null and the call throws
            // NullReferenceException, so a renamed field fails the test at once.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private void Call(string handler, EventArgs e)
        {
            // The handler receives the form as sender and e as its arguments, matching the
            // (object, EventArgs) shape the handlers share.
            typeof(frm3DViewer).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_form, new object[] { _form, e });
        }

        internal static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // DoEvents handles waiting messages and the short sleep stops the loop from spinning,
            // so timer ticks and paints get through while the test waits.
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>Counts the pixels of the control on screen that are near the given colour.</summary>
        internal static int CountOnScreen(Control control, Func<Color, bool> match)
        {
            using (Bitmap shot = new Bitmap(control.Width, control.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                    g.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, shot.Size);
                int count = 0;
                // Only every second pixel in each direction is sampled, so the count is about a
                // quarter of the matching pixels. The test thresholds are in these sampled counts.
                for (int x = 0; x < shot.Width; x += 2)
                    for (int y = 0; y < shot.Height; y += 2)
                        if (match(shot.GetPixel(x, y)))
                            count++;
                return count;
            }
        }

        /// <summary>
        /// Grey means equal channels within 20 of 128. The other predicates need one channel above
        /// 150 and the other two below 80.
        /// </summary>
        private static bool IsGrey(Color c) { return Math.Abs(c.R - 128) < 20 && c.R == c.G && c.G == c.B; }
        private static bool IsRed(Color c) { return c.R > 150 && c.G < 80 && c.B < 80; }
        private static bool IsGreen(Color c) { return c.G > 150 && c.R < 80 && c.B < 80; }
        private static bool IsBlue(Color c) { return c.B > 150 && c.R < 80 && c.G < 80; }

        private Control Panel { get { return Field<Panel>(_form, "pnlOpenGL"); } }
        private TrackBar Slider { get { return Field<TrackBar>(_form, "tbrFrame"); } }
        private clsBPData Data { get { return Field<clsBPData>(_form, "_BPData"); } }

        /// <summary>Load's data path: the file read into the form's data, then the slider set.</summary>
        private void LoadWalk()
        {
            string file = Path.GetTempFileName();
            // Two streams with points at frames 2 to 5 and one connector between them. The first
            // two lines give those counts.
            File.WriteAllLines(file, new[] {
                "2", "1",
                "Top;82;4;2:0:0:1500:0;3:300:0:1500:0;4:600:0:1500:0;5:900:0:1500:0",
                "Bottom;66;4;2:0:0:500:0;3:300:300:500:0;4:600:600:500:0;5:900:300:500:0",
                "Leg;0.05;2;Top;;Bottom;" });
            Data.Load(file);
            // Calls the form's private UpdateFields after the read, which sets the slider range
            // from the data.
            typeof(frm3DViewer).GetMethod("UpdateFields", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_form, null);
        }

        [Fact]
        public void StartShowsTheFloorGridThroughOpenGL()
        {
            Assert.NotEqual(0u, Field<uint>(_view, "_OpenGLRC"));
            Assert.True(CountOnScreen(Panel, IsGrey) > 5000);
        }

        [Fact]
        public void CreateHandsTheSampleToTheViewWhichDrawsItAndSaveWritesIt()
        {
            Call("btnCreate_Click", EventArgs.Empty);
            Pump(300);

            clsBPData viewData = Field<clsBPData>(_view, "_BPData");
            // Create hands the form's own data object to the view, not a copy.
            Assert.Same(Data, viewData);
            Assert.Equal(new[] { "Grünes_Ende", "Rotes_Ende" }, new[] { (string)viewData.GetKey(0), (string)viewData.GetKey(1) });
            Assert.True(CountOnScreen(Panel, IsRed) > 5);
            Assert.True(CountOnScreen(Panel, IsGreen) > 5);

            string file = Path.GetTempFileName();
            Data.Save(file);
            // The sample's exact file form: two streams, each with one point at frame 0, and one
            // connector.
            Assert.Equal(new[] { "2", "1", "Grünes_Ende;71;1;0:0:0:500:0", "Rotes_Ende;82;1;0:0:0:1500:0", "Stab;0.05;2;Grünes_Ende;;Rotes_Ende;" },
                File.ReadAllLines(file));
            Data.Load(file);
            Assert.Equal(2, Data.Count);
            Assert.Equal(1500f, Data["Rotes_Ende"][0].Z);
        }

        [Fact]
        public void LoadAfterCreateSetsTheSliderAndTheSliderAndStopSetTheViewsFrame()
        {
            Call("btnCreate_Click", EventArgs.Empty);
            LoadWalk();
            // OnReDraw is called directly after LoadWalk so the view draws the loaded streams, of
            // which Bottom is blue.
            _form.OnReDraw();
            Assert.Equal(2, Slider.Minimum);
            Assert.Equal(5, Slider.Maximum);
            Assert.Equal(2, _view.curFrame);
            Assert.True(CountOnScreen(Panel, IsBlue) > 5);

            // Setting the slider alone moves the view's frame.
            Slider.Value = 4;
            Assert.Equal(4, _view.curFrame);

            Call("btnStartPlay_Click", EventArgs.Empty);
            Pump(300);
            Call("btnStopPlay_Click", EventArgs.Empty);
            Pump(100);
            // Stop sends the slider back to its minimum, 2 for this data, and the view's frame
            // goes with it.
            Assert.Equal(2, Slider.Value);
            Assert.Equal(2, _view.curFrame);
        }

        [Fact]
        public void StopBeforeAnyDataStaysOnFrameZero()
        {
            Call("btnStopPlay_Click", EventArgs.Empty);
            // With no data the slider stays at 0.
            Assert.Equal(0, Slider.Value);
        }

        [Fact]
        public void PlayStepsAndLoopsOverTheFrames()
        {
            LoadWalk();
            int uiThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            bool offThread = false;
            // Records whether the slider ever changes off the test thread, which is the UI thread
            // here.
            Slider.ValueChanged += (s, e) => offThread |= System.Threading.Thread.CurrentThread.ManagedThreadId != uiThread;
            Call("btnStartPlay_Click", EventArgs.Empty);
            bool[] seen = new bool[6];
            DateTime end = DateTime.Now.AddSeconds(3);
            // The loop ends once 2, 3 and 5 have been seen, or after 3 seconds. The six slots
            // cover frames 0 to 5, and the assertion also requires 4.
            while (DateTime.Now < end && !(seen[2] && seen[5] && seen[3]))
            {
                Pump(5);
                seen[_view.curFrame] = true;
            }
            Assert.True(seen[2] && seen[3] && seen[4] && seen[5]);
            Assert.False(offThread);
        }

        [Fact]
        public void MouseTurnsShiftsZoomsAndResets()
        {
            Call("pnlOpenGL_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
            Call("pnlOpenGL_MouseMove", new MouseEventArgs(MouseButtons.Left, 0, 130, 80, 0));
            // A left drag from (100, 100) to (130, 80) gives offsets of 30 and -20.
            Assert.Equal(30f, _view.DX);
            Assert.Equal(-20f, _view.DY);
            Call("pnlOpenGL_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 130, 80, 0));
            // The release folds the drag offsets into the rotation and clears them.
            Assert.Equal(0f, _view.DX);
            Assert.Equal(30f, Field<float>(_view, "_rotx"));
            Assert.Equal(-20f, Field<float>(_view, "_roty"));

            Call("Panel_MouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            // One wheel notch of 120 adds 120 to the zoom.
            Assert.Equal(120f, _view.Zoom);

            Call("pnlOpenGL_MouseDown", new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
            // A right press resets both zoom and rotation.
            Assert.Equal(0f, _view.Zoom);
            Assert.Equal(0f, Field<float>(_view, "_rotx"));

            _form.Width -= 200;
            Pump(300);
            // After the form shrinks by 200 pixels, the view's stored width follows the panel and
            // the grid still shows.
            Assert.Equal(Panel.Width, Field<int>(_view, "_width"));
            Assert.True(CountOnScreen(Panel, IsGrey) > 3000);
        }
    }

    public class OpenGLTests
    {
        [Fact]
        public void InitOpenGLThenTheDemoAndTheHelpersDrawOnTheWindow()
        {
            using (Form form = new Form())
            {
                form.ClientSize = new Size(300, 200);
                form.Show();
                ViewerTests.Pump(300);
                uint dc = 0, rc = 0;
                // InitOpenGL takes the window handle as a uint, so the handle is cast through
                // Int32.
                WGL.InitOpenGL((uint)form.Handle.ToInt32(), ref dc, ref rc);
                Assert.NotEqual(0u, rc);

                WGL.drawColorCube();
                WGL.drawBox(new MathBase.vector3f(0, 0, 0), new MathBase.vector3f(1, 1, 1));
                WGL.drawLine(new MathBase.vector3f(0, 0, 0), new MathBase.vector3f(1, 1, 1));
                WGL.drawdottedLine(new MathBase.vector3f(0, 0, 0), new MathBase.vector3f(3, 0, 0), 0.5f);
                WGL.drawCircle(12);
                WGL.fillCircle(new MathBase.vector3f(1, 1, 0), 0.5f, 12);
                WGL.fillCircleYZ(new MathBase.vector3f(1, 1, 0), 0.5f, 12);
                WGL.drawSphere(0.5f, 8, 8);
                WGL.drawSphere(0.5f, 8, 8, new MathBase.vector3f(1, 0, 0));
                WGL.drawDemoCube();
                // The helpers draw first, then OpenGLDraw renders a full frame with the window
                // size and DC. Only the final screen content is checked.
                WGL.OpenGLDraw(300, 200, dc, 0, 0, 20, 30);
                ViewerTests.Pump(200);

                Func<Color, bool> lit = c => c.R > 60 || c.G > 60 || c.B > 60;
                // Lit means any channel above 60, and more than 200 sampled lit pixels are
                // expected.
                Assert.True(ViewerTests.CountOnScreen(form, lit) > 200);
            }
        }

        [Fact]
        public void InitOpenGLOnAnUnknownWindowLeavesNoContext()
        {
            uint dc = 0, rc = 0;
            // With a handle value taken from no window created here, no context is made and rc
            // stays 0.
            WGL.InitOpenGL(0x7ffffff0, ref dc, ref rc);
            Assert.Equal(0u, rc);
        }
    }
}
