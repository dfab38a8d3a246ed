/*
 * Declares P/Invoke entry points into opengl32 and glu32, along with the enum values the drawing
 * code passes to them. Callers write calls such as GL.glBegin(GL.GL_QUADS). Each extern binds to
 * the native function of the same name, and the uint constants are passed as GLenum or GLbitfield
 * arguments. Every call acts on the rendering context that is current on the calling thread, so a
 * context must be made current before any call has an effect.
 */
using System;

using System.Runtime.InteropServices;

namespace OpenGL
   {
   /// <summary>
   /// OpenGL 1.1 bindings (opengl32): the calls and constants that the drawing code uses.
   /// </summary>
   public class GL
      {
      // Primitives for glBegin
      public const uint GL_LINES              = 0x0001;
      public const uint GL_LINE_LOOP          = 0x0002;
      public const uint GL_TRIANGLES          = 0x0004;
      public const uint GL_QUADS              = 0x0007;
      public const uint GL_QUAD_STRIP         = 0x0008;
      public const uint GL_POLYGON            = 0x0009;

      // Buffer bits for glClear
      public const uint GL_DEPTH_BUFFER_BIT   = 0x00000100;
      /// <summary>
      /// The bits are combined with |, as in GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT, so that one
      /// glClear call wipes both buffers.
      /// </summary>
      public const uint GL_COLOR_BUFFER_BIT   = 0x00004000;

      // Capabilities, modes and parameters
      public const uint GL_LEQUAL             = 0x0203;
      public const uint GL_FRONT              = 0x0404;
      public const uint GL_FRONT_AND_BACK     = 0x0408;
      public const uint GL_LIGHTING           = 0x0B50;
      public const uint GL_LIGHT_MODEL_AMBIENT = 0x0B53;
      public const uint GL_COLOR_MATERIAL     = 0x0B57;
      public const uint GL_DEPTH_TEST         = 0x0B71;
      public const uint GL_MODELVIEW          = 0x1700;
      public const uint GL_PROJECTION         = 0x1701;
      public const uint GL_FILL               = 0x1B02;
      public const uint GL_SMOOTH             = 0x1D01;
      public const uint GL_LIGHT0             = 0x4000;

      /// <summary>
      /// Each glBegin must be closed by glEnd. Between the two, vertex, normal and colour calls
      /// belong, and most state calls do not.
      /// </summary>
      [DllImport("opengl32")] public static extern void glBegin(uint mode);
      [DllImport("opengl32")] public static extern void glEnd();
      [DllImport("opengl32")] public static extern void glVertex2d(double x, double y);
      [DllImport("opengl32")] public static extern void glVertex3d(double x, double y, double z);
      [DllImport("opengl32")] public static extern void glVertex3f(float x, float y, float z);
      /// <summary>
      /// The fv forms read three floats from the start of the array, so the array needs at least
      /// three elements.
      /// </summary>
      [DllImport("opengl32")] public static extern void glVertex3fv(float[] v);
      [DllImport("opengl32")] public static extern void glNormal3d(double nx, double ny, double nz);
      [DllImport("opengl32")] public static extern void glNormal3f(float nx, float ny, float nz);
      [DllImport("opengl32")] public static extern void glColor3d(double red, double green, double blue);
      [DllImport("opengl32")] public static extern void glColor3f(float red, float green, float blue);
      [DllImport("opengl32")] public static extern void glColor3fv(float[] v);

      [DllImport("opengl32")] public static extern void glViewport(int x, int y, int width, int height);
      [DllImport("opengl32")] public static extern void glClearColor(float red, float green, float blue, float alpha);
      [DllImport("opengl32")] public static extern void glClear(uint mask);
      [DllImport("opengl32")] public static extern void glEnable(uint cap);
      [DllImport("opengl32")] public static extern void glDepthFunc(uint func);
      [DllImport("opengl32")] public static extern void glShadeModel(uint mode);
      [DllImport("opengl32")] public static extern void glPolygonMode(uint face, uint mode);
      /// <summary>
      /// How many floats are read depends on pname. For example, GL_LIGHT_MODEL_AMBIENT takes four,
      /// RGBA.
      /// </summary>
      [DllImport("opengl32")] public static extern void glLightfv(uint light, uint pname, float[] param);
      [DllImport("opengl32")] public static extern void glLightModelfv(uint pname, float[] param);

      [DllImport("opengl32")] public static extern void glMatrixMode(uint mode);
      [DllImport("opengl32")] public static extern void glLoadIdentity();
      /// <summary>
      /// Pushes and pops must pair within the same matrix mode: the pop restores the matrix the
      /// push saved.
      /// </summary>
      [DllImport("opengl32")] public static extern void glPushMatrix();
      [DllImport("opengl32")] public static extern void glPopMatrix();
      [DllImport("opengl32")] public static extern void glTranslatef(float x, float y, float z);
      /// <summary>
      /// The angle is in degrees, about the axis (x, y, z).
      /// </summary>
      [DllImport("opengl32")] public static extern void glRotatef(float angle, float x, float y, float z);
      }//END GL

   /// <summary>
   /// OpenGL utility library bindings (glu32): the camera calls.
   /// </summary>
   public class GLU
      {
      /// <summary>
      /// fovy is the vertical field of view in degrees, and zNear must be above zero. The result
      /// multiplies the current matrix, so select GL_PROJECTION and load the identity first.
      /// </summary>
      [DllImport("glu32")] public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);

      [DllImport("glu32")] public static extern void gluLookAt(double eyeX, double eyeY, double eyeZ,
         double centerX, double centerY, double centerZ,
         double upX, double upY, double upZ);
      }//END GLU

   }//END OpenGL
