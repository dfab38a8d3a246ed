/*
 * Provides the viewer window that owns one clsBPData, shares it with a cls3DView and drives that
 * view from user input. The buttons build a sample, load or save data, and then reset the frame
 * slider to the data's frame range. Left-drag rotates and pans, the wheel zooms, a right click
 * resets the view, and a 20 ms timer steps the slider for looping playback. Every change ends in
 * OnReDraw, which moves calls onto the UI thread and creates the OpenGL context on the panel the
 * first time it runs. It also refuses nested redraws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PRIRONOR.MathBase;
using System.Threading;

namespace PRIRONOR.DataStructures {
    public class frm3DViewer : System.Windows.Forms.Form {
        private cls3DView _3DView;
        private delegate void OnReDrawDelegate();
        private clsBPData _BPData = new clsBPData();
        /// <summary>
        /// OnReDraw draws only while this is true; nothing in the form changes it.
        /// </summary>
        private bool _activated = true;
        private int _startx;
        private int _starty;
        private bool _mouseLeftDown = false;
        /// <summary>
        /// Multiplies pixel drag distances before they reach the view, so 1 means one degree or
        /// unit step per pixel.
        /// </summary>
        private float _rotSensibility = 1;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel pnlOpenGL;
        private System.Windows.Forms.TrackBar tbrFrame;
        private System.Windows.Forms.Button btnStopPlay;
        private System.Windows.Forms.Button btnStartPlay;
        /// <summary>
        /// The timer ticks every 20 ms once started; it drives playback in _Clock_Elapsed.
        /// </summary>
        System.Timers.Timer _Clock = new System.Timers.Timer(20);
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This is the re-entry guard for OnReDraw, needed because Application.DoEvents inside a
        /// redraw can dispatch Paint or slider events that call OnReDraw again.
        /// </summary>
        bool _redrawing = false;


        #region Form
        /// <summary>
        /// InitializeComponent must run first, since the view's size is read from the panel it
        /// creates. The view receives the same clsBPData instance, so Create and Load show up
        /// without any copying.
        /// </summary>
        public frm3DViewer() {
            InitializeComponent();

            
            _3DView = new cls3DView(_BPData);
            _3DView.Initialize(pnlOpenGL.Width, pnlOpenGL.Height);
            _Clock.Elapsed += new System.Timers.ElapsedEventHandler(_Clock_Elapsed);
            // Elapsed is raised on this form's UI thread, which owns the slider.
            _Clock.SynchronizingObject = this;
        }

        /// <summary>
        /// Disposing the timer stops further ticks once the form is torn down.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                _Clock.Dispose();
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Generated Code
        /// <summary>
        /// Lays out the controls and wires every panel event. The wheel is hooked on the panel, the
        /// slider and the form, so each of them zooms the view.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frm3DViewer));
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.pnlOpenGL = new System.Windows.Forms.Panel();
            this.tbrFrame = new System.Windows.Forms.TrackBar();
            this.btnStopPlay = new System.Windows.Forms.Button();
            this.btnStartPlay = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tbrFrame)).BeginInit();
            this.SuspendLayout();
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.Location = new System.Drawing.Point(664, 40);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(168, 24);
            this.btnLoad.TabIndex = 0;
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreate.Location = new System.Drawing.Point(664, 8);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(168, 24);
            this.btnCreate.TabIndex = 0;
            this.btnCreate.Text = "Create";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(664, 72);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(168, 24);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // pnlOpenGL
            // 
            this.pnlOpenGL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlOpenGL.BackColor = System.Drawing.SystemColors.Window;
            this.pnlOpenGL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlOpenGL.Location = new System.Drawing.Point(8, 8);
            this.pnlOpenGL.Name = "pnlOpenGL";
            this.pnlOpenGL.Size = new System.Drawing.Size(640, 432);
            this.pnlOpenGL.TabIndex = 1;
            this.pnlOpenGL.Resize += new System.EventHandler(this.pnlOpenGL_Resize);
            this.pnlOpenGL.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlOpenGL_MouseUp);
            this.pnlOpenGL.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlOpenGL_Paint);
            this.pnlOpenGL.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlOpenGL_MouseMove);
            this.pnlOpenGL.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Panel_MouseWheel);
            this.pnlOpenGL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlOpenGL_MouseDown);
            // 
            // tbrFrame
            // 
            this.tbrFrame.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbrFrame.AutoSize = false;
            this.tbrFrame.Location = new System.Drawing.Point(0, 440);
            this.tbrFrame.Maximum = 0;
            this.tbrFrame.Name = "tbrFrame";
            this.tbrFrame.Size = new System.Drawing.Size(656, 24);
            this.tbrFrame.TabIndex = 36;
            this.tbrFrame.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbrFrame.ValueChanged += new System.EventHandler(this.tbrFrame_ValueChanged);
            this.tbrFrame.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Panel_MouseWheel);
            // 
            // btnStopPlay
            // 
            this.btnStopPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStopPlay.ImageIndex = 1;
            this.btnStopPlay.ImageList = this.imageList1;
            this.btnStopPlay.Location = new System.Drawing.Point(728, 440);
            this.btnStopPlay.Name = "btnStopPlay";
            this.btnStopPlay.Size = new System.Drawing.Size(32, 23);
            this.btnStopPlay.TabIndex = 38;
            this.btnStopPlay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStopPlay.Click += new System.EventHandler(this.btnStopPlay_Click);
            // 
            // btnStartPlay
            // 
            this.btnStartPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStartPlay.ImageIndex = 0;
            this.btnStartPlay.ImageList = this.imageList1;
            this.btnStartPlay.Location = new System.Drawing.Point(688, 440);
            this.btnStartPlay.Name = "btnStartPlay";
            this.btnStartPlay.Size = new System.Drawing.Size(32, 23);
            this.btnStartPlay.TabIndex = 37;
            this.btnStartPlay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartPlay.Click += new System.EventHandler(this.btnStartPlay_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Red;
            // 
            // frm3DViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(840, 469);
            this.Controls.Add(this.btnStopPlay);
            this.Controls.Add(this.btnStartPlay);
            this.Controls.Add(this.tbrFrame);
            this.Controls.Add(this.pnlOpenGL);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnSave);
            this.Name = "frm3DViewer";
            this.Text = "Viewer";
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Panel_MouseWheel);
            ((System.ComponentModel.ISupportInitialize)(this.tbrFrame)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #region Main

        /// <summary>
        /// Windows Forms and the common file dialogs require a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.Run(new frm3DViewer());
        }
        #endregion
        #region File
        /// <summary>
        /// This replaces all data with a fixed two-stream sample. It then resets the slider range
        /// and redraws.
        /// </summary>
        private void btnCreate_Click(object sender, System.EventArgs e) {
            _BPData.Clear();
            _BPData.Add(new clsBPStream("Grünes_Ende", eColorCode.G, 0, 0, 500));
            _BPData.Add(new clsBPStream("Rotes_Ende", eColorCode.R, 0, 0, 1500));
            // The connector looks up both streams by name through the indexer, so the two streams
            // must be added before it.
            _BPData.Add(new clsBPConnector("Stab", _BPData["Grünes_Ende"], _BPData["Rotes_Ende"], 0.05f));
            this.UpdateFields();
            OnReDraw();
        }
        private void btnSave_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.SaveFileDialog SaveDialog = new SaveFileDialog();
            SaveDialog.Title = "Save mxt File...";
            SaveDialog.Filter = "MotionXTrack Files (mxt)|*.mxt|All Files (*.*)|*.*";

            // A cancelled dialog leaves the data unsaved and unchanged.
            if (SaveDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
                return;
            }
            _BPData.Save(SaveDialog.FileName);
        }
        private void btnLoad_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.OpenFileDialog OpenDialog = new OpenFileDialog();
            OpenDialog.Title = "Open mxt File...";
            OpenDialog.Filter = "MotionXTrack Files (mxt)|*.mxt|All Files (*.*)|*.*";

            if (OpenDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
                return;
            }
            // After loading, the file path goes into the title and the slider is refitted to the
            // new frame range.
            _BPData.Load(OpenDialog.FileName);
            this.Text = "Viewer - " + OpenDialog.FileName;
            this.UpdateFields();
            OnReDraw();
        }
        /// <summary>
        /// Setting Value raises ValueChanged only when the value actually changes, which is why
        /// callers still redraw explicitly afterwards.
        /// </summary>
        private void UpdateFields() {
            tbrFrame.Minimum = _BPData.FirstFrame;
            tbrFrame.Maximum = _BPData.LastFrame;
            tbrFrame.Value = tbrFrame.Minimum;
        }

        #endregion
        /// <summary>
        /// The view shows whichever frame the slider holds; the redraw runs even if the sender is
        /// not a TrackBar.
        /// </summary>
        private void tbrFrame_ValueChanged(object sender, System.EventArgs e) {
            TrackBar trackBar = sender as TrackBar;
            if (trackBar != null) {
                _3DView.curFrame = trackBar.Value;
            }
            OnReDraw();
        }

        /// <summary>
        /// Each wheel notch usually adds 120 to Zoom, and a backward turn subtracts it.
        /// </summary>
        private void Panel_MouseWheel(object sender, MouseEventArgs e) {
            _3DView.Zoom += e.Delta;
            OnReDraw();
        }

        #region OpenGL
        /// <summary>
        /// Every input path redraws through here rather than calling the view directly, so
        /// threading, lazy setup and the re-entry guard apply everywhere.
        /// </summary>
        public void OnReDraw() {
            if (this._activated && !_redrawing) {
                
                //If it is a cross-thread call, then we need to use this method.
                if (pnlOpenGL.InvokeRequired) {
                    // The queued call runs this method again on the UI thread and re-checks every
                    // condition there.
                    pnlOpenGL.BeginInvoke(new OnReDrawDelegate(OnReDraw), new object[] { });
                    return;
                }

                // The context can only be created once the panel has a window handle, so setup
                // waits for the first redraw.
                if (!_3DView.OpenGLInitialized) {
                    _3DView.InitializeOpenGL((UInt32)pnlOpenGL.Handle.ToInt32());
                }
                _redrawing = true;

                _3DView.OnReDraw();
                // Pumping messages here can dispatch Paint or slider events; those reach OnReDraw
                // while _redrawing is still set and are dropped.
                Application.DoEvents();
                _redrawing = false;
            } else {
                // A skipped redraw is not queued for later; the next event simply draws fresh.
                System.Console.WriteLine("missedFrame");
            }
        }

        /// <summary>
        /// The new size must be stored before drawing, or the viewport and aspect ratio would use
        /// the old dimensions.
        /// </summary>
        private void pnlOpenGL_Resize(object sender, EventArgs e) {
            _3DView.Initialize(pnlOpenGL.Width, pnlOpenGL.Height);
            OnReDraw();
        }

        private void pnlOpenGL_Paint(object sender, PaintEventArgs e) {
            OnReDraw();
        }

        /// <summary>
        /// The offsets are measured from the press point, not from the previous move: pressing at
        /// (100,50) and moving to (130,40) gives DX 30 and DY -10.
        /// </summary>
        private void pnlOpenGL_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (_mouseLeftDown) {
                _3DView.DX = (e.X - _startx) * _rotSensibility;
                _3DView.DY = (e.Y - _starty) * _rotSensibility;
                OnReDraw();
            }
        }
        private void pnlOpenGL_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            switch (e.Button) {
                case MouseButtons.Left:
                    _mouseLeftDown = true;
                    _startx = e.X;
                    _starty = e.Y;
                    break;
                // A right click clears the committed rotation and the zoom.
                case MouseButtons.Right:
                    _3DView.InitRotation();
                    OnReDraw();
                    break;
            }
        }
        /// <summary>
        /// Releasing the left button commits the drag into the view's totals, so the next drag
        /// starts from the current pose.
        /// </summary>
        private void pnlOpenGL_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            switch (e.Button) {
                case MouseButtons.Left:
                    _mouseLeftDown = false;
                    _3DView.AddRotation();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// With AutoReset on, the timer keeps ticking every 20 ms until it is stopped.
        /// </summary>
        private void btnStartPlay_Click(object sender, System.EventArgs e) {
            _Clock.AutoReset = true;
            _Clock.Start();
        }

        private void btnStopPlay_Click(object sender, System.EventArgs e) {
            _Clock.Stop();
            // Stop also rewinds to the first frame, the slider's minimum since the last Load or
            // Create (0 before any data, where FirstFrame would be -1).
            tbrFrame.Value = tbrFrame.Minimum;
            // This draw covers the case where the slider was already at its minimum, when setting
            // Value raises no event.
            OnReDraw();
        }

        /// <summary>
        /// Fires every 20 ms, on the UI thread, because AutoReset is on. After the last frame it
        /// wraps back to the first, so playback loops until Stop is pressed.
        /// </summary>
        private void _Clock_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
            // A tick queued before Stop arrives after it; it must not step past the rewind.
            if (!_Clock.Enabled) {
                return;
            }
            // Each step goes through the slider, so ValueChanged updates the frame. With a range
            // of 0 to 3 playback runs 0, 1, 2, 3, 0 and so on.
            if (tbrFrame.Value < tbrFrame.Maximum) {
                tbrFrame.Value++;
            } else {
                tbrFrame.Value = tbrFrame.Minimum;
            }

            // When minimum equals maximum the value never changes and no ValueChanged fires, so
            // this is the only redraw on those ticks.
            OnReDraw();
        }
    }
}
