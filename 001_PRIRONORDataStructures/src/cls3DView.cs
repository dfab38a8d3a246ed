/*
 * Renders an animated 3D scene into an OpenGL window and keeps the view state between draws: the
 * drag offsets, the committed rotation, the zoom, the current frame and the viewport size.
 * InitializeOpenGL must run first; it fills in the device and rendering contexts. Until that
 * happens OnReDraw draws nothing. Each OnReDraw passes the stored state to OpenGLDraw. OpenGLDraw
 * sets up the projection, lighting and camera, lets the shared clsBPData paint the chosen frame,
 * then draws a grey tiled floor with a border and swaps buffers.
 */
using System;
using System.Windows.Forms;
using PRIRONOR.MathBase;
namespace PRIRONOR.DataStructures {
    public class cls3DView {
        private bool _OpenGLInitialized = false;
        public static uint m_uint_HWND = 0;
        public static uint m_uint_DC = 0;
        public static uint m_uint_RC = 0;
        public static uint m_uint_AttemptedInitialization = 0;
        private uint _OpenGLWindowHWND;
        private uint _OpenGLDC;
        private uint _OpenGLRC;
        private int _curFrame = 0;
        /// <summary>
        /// _dx/_dy hold the offset of the drag still in progress, while _rotx/_roty hold committed
        /// totals; drawing always uses the sum of the two.
        /// </summary>
        private float _dx;
        private float _dy;
        private float _rotx;
        private float _roty;
        /// <summary>
        /// Zoom accumulates raw mouse-wheel deltas and is scaled down only inside OpenGLDraw.
        /// </summary>
        private float _zoom;
        private int _width;
        private int _height;
        /// <summary>
        /// True only while OnReDraw is inside OpenGLDraw, as reported by the Redrawing property.
        /// </summary>
        private bool _redrawing = false;
        private clsBPData _BPData = new clsBPData();

        public bool Redrawing {
            get {
                return _redrawing;
            }
        }
        public int curFrame {
            get {
                return _curFrame;
            }
            set {
                _curFrame = value;
            }
        }
        public float DX {
            get {
                return _dx;
            }
            set {
                _dx = value;
            }
        }
        public float DY {
            get {
                return _dy;
            }
            set {
                _dy = value;
            }
        }
        /// <summary>
        /// Resets the committed rotation and the zoom but leaves any in-progress _dx/_dy untouched.
        /// </summary>
        public void InitRotation() {
            _rotx = 0;
            _roty = 0;
            _zoom = 0;
        }
        /// <summary>
        /// Folds the drag offsets into the totals and zeroes them, so the view does not jump when a
        /// drag ends: with _rotx 30 and _dx 15 the scene draws at 45 during the drag and still at
        /// 45 afterwards. Note that _roty is later used as a translation, not a rotation.
        /// </summary>
        public void AddRotation() {
            _rotx += _dx;
            _dx = 0;

            _roty += _dy;
            _dy = 0;
        }

        public cls3DView() {

        }

        /// <summary>
        /// Keeps the caller's instance rather than a copy, so data the caller loads or builds is
        /// what gets painted.
        /// </summary>
        public cls3DView(clsBPData BPData) {
            _BPData = BPData;
        }
        /// <summary>
        /// Only stores the size that OnReDraw later feeds to the viewport and aspect ratio; it does
        /// not redraw.
        /// </summary>
        public void Initialize(int width, int height) {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// The float parameters shadow the fields of the same names, so this method draws purely
        /// from its arguments.
        /// </summary>
        public void OpenGLDraw(int int_WindowWidth, int int_WindowHeight, UInt32 uint_DC, float _dx, float _dy, float _rotx, float _roty, float _zoom, int FrameID) {
            int ticks = Environment.TickCount % 120000;
            // Clamping to 1 keeps the aspect ratio below finite, since a zero height would
            // otherwise divide by zero.
            if (int_WindowWidth <= 0) {
                int_WindowWidth = 1;
            }
            if (int_WindowHeight <= 0) {
                int_WindowHeight = 1;
            }
            float[] light_position = new float[] { 0.0f, 0.0f, 3.0f, 0.0f }; /* Infinite light location. */

            OpenGL.GL.glViewport(0, 0, int_WindowWidth, int_WindowHeight);

            OpenGL.GL.glEnable(OpenGL.GL.GL_DEPTH_TEST);
            OpenGL.GL.glDepthFunc(OpenGL.GL.GL_LEQUAL);
            OpenGL.GL.glClearColor(1f, 1f, 1f, 0);
            OpenGL.GL.glClear(OpenGL.GL.GL_COLOR_BUFFER_BIT | OpenGL.GL.GL_DEPTH_BUFFER_BIT);
            OpenGL.GL.glMatrixMode(OpenGL.GL.GL_PROJECTION);


            OpenGL.GL.glLightModelfv(OpenGL.GL.GL_LIGHT_MODEL_AMBIENT, new float[] { 1, 1, 1, 1 });
            OpenGL.GL.glEnable(OpenGL.GL.GL_LIGHTING);
            OpenGL.GL.glEnable(OpenGL.GL.GL_COLOR_MATERIAL);



            OpenGL.GL.glLightfv(OpenGL.GL.GL_LIGHT0, OpenGL.GL.GL_MODELVIEW, light_position);
            OpenGL.GL.glEnable(OpenGL.GL.GL_LIGHT0);
            OpenGL.GL.glShadeModel(OpenGL.GL.GL_SMOOTH);

            OpenGL.GL.glPolygonMode(OpenGL.GL.GL_FRONT, OpenGL.GL.GL_FILL);
            OpenGL.GL.glLoadIdentity();
            // This gives an 80-degree vertical field of view, with anything nearer than 1 or
            // farther than 20 units clipped.
            OpenGL.GLU.gluPerspective(80, (double)int_WindowWidth / (double)int_WindowHeight, 1.0, 20.0);

            OpenGL.GL.glMatrixMode(OpenGL.GL.GL_MODELVIEW);
            OpenGL.GL.glLoadIdentity();
            // The up vector is +Z, so the scene lies in the XY plane viewed from x = -4. Zoom
            // raises the look-at target: one 120 wheel step lifts it by 0.15.
            OpenGL.GLU.gluLookAt(-4.0, 0.6, 1.0, 0.6, 0.6, 1.0 + _zoom / 800f, 0.0, 0.0, 4.0);

            // The same 120 wheel step moves the scene 0.125 along Z. A vertical drag of 100 pixels
            // shifts it 5 units along X.
            OpenGL.GL.glTranslatef(0.0f, 0f, _zoom / 960f);
            OpenGL.GL.glTranslatef((+_roty + _dy) / 20, 0f, 0f);

            // Translating to (0.6, 0.6, 1.5), rotating about Z, then translating back makes that
            // point the pivot. A 90-pixel horizontal drag turns the scene by -90 degrees.
            OpenGL.GL.glTranslatef(0.6f, 0.6f, 1.5f);
            OpenGL.GL.glRotatef(-(_rotx + _dx), 0.0f, 0.0f, 1.0f);
            OpenGL.GL.glTranslatef(-0.6f, -0.6f, -1.5f);
            // The data is painted under the full model transform, so it turns and moves with the
            // floor.
            _BPData.Paint(FrameID);

            // The 7 by 4 tiles sit in 1.2-unit cells, each inset by 0.02. The first tile spans x
            // -2.38 to -1.22 and y -1.18 to -0.02, so the grid covers x -2.4 to 6.0 and y -1.2 to
            // 3.6. The grey is set after Paint, so colours used by Paint do not reach the floor.
            float cx = -2.4f;
            float cy = -1.2f;
            float cz = 0f;
            OpenGL.GL.glColor3f(0.5f, 0.5f, 0.5f);
            for (int k = 0; k < 7; k++) {
                for (int j = 0; j < 4; j++) {
                    OpenGL.WGL.drawRectangle(new vector3f((float)(k * 1.2 + 1.18) + cx, (float)(j * 1.2 + 1.18) + cy, 0f + cz), new vector3f((float)(k * 1.2 + 1.18) + cx, (float)(j * 1.2 + 0.02) + cy, 0f + cz), new vector3f((float)(k * 1.2 + 0.02) + cx, (float)(j * 1.2 + 1.18) + cy, 0f + cz), new vector3f((float)(k * 1.2 + 0.02) + cx, (float)(j * 1.2 + 0.02) + cy, 0f + cz));
                }
            }
            // Four strips frame the grid on z = 0 with a 0.02 gap: the bottom covers y -3.2 to
            // -1.22, the top y 3.62 to 4.4, the right x 6.02 to 7.8 and the left x -4.4 to -2.42.
            OpenGL.WGL.drawRectangle(new vector3f(10.2f + cx, -0.02f + cy, 0f + cz), new vector3f(10.2f + cx, -2f + cy, 0f + cz), new vector3f(-2f + cx, -0.02f + cy, 0f + cz), new vector3f(-2f + cx, -2f + cy, 0f + cz));
            OpenGL.WGL.drawRectangle(new vector3f(10.2f + cx, 5.6f + cy, 0f + cz), new vector3f(10.2f + cx, 4.82f + cy, 0f + cz), new vector3f(-2f + cx, 5.6f + cy, 0f + cz), new vector3f(-2f + cx, 4.82f + cy, 0f + cz));
            OpenGL.WGL.drawRectangle(new vector3f(10.2f + cx, 4.82f + cy, 0f + cz), new vector3f(10.2f + cx, -0.02f + cy, 0f + cz), new vector3f(8.42f + cx, 4.82f + cy, 0f + cz), new vector3f(8.42f + cx, -0.02f + cy, 0f + cz));
            OpenGL.WGL.drawRectangle(new vector3f(-0.02f + cx, 4.82f + cy, 0f + cz), new vector3f(-0.02f + cx, -0.02f + cy, 0f + cz), new vector3f(-2f + cx, 4.82f + cy, 0f + cz), new vector3f(-2f + cx, -0.02f + cy, 0f + cz));
            // Presents the finished back buffer on the given device context.
            OpenGL.WGL.wglSwapBuffers(uint_DC);
        }

        public void refreshGL() {
            OnReDraw();
        }
        /// <summary>
        /// A zero rendering context means OpenGL has not been set up, so the call silently does
        /// nothing.
        /// </summary>
        public void OnReDraw() {
            if (this._OpenGLRC != 0) {
                _redrawing = true;
                OpenGLDraw(_width, _height, _OpenGLDC, _dx, _dy, _rotx, _roty, _zoom, _curFrame);
                _redrawing = false;
            }

        }
        /// <summary>
        /// Marks the view as initialized and asks the OpenGL helper to fill the device and
        /// rendering contexts for the given window handle.
        /// </summary>
        public void InitializeOpenGL(uint Handle) {
            _OpenGLInitialized = true;
            _OpenGLWindowHWND = Handle;
            OpenGL.WGL.InitOpenGL(this._OpenGLWindowHWND, ref _OpenGLDC, ref _OpenGLRC);
        }

        public bool OpenGLInitialized {
            get {
                return _OpenGLInitialized;
            }
        }

        public float Zoom {
            get {
                return _zoom;
            }
            set {
                _zoom = value;
            }
        }
    }
}
