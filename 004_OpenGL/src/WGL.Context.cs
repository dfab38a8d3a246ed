using System;

namespace OpenGL
   {
   public partial class WGL
      {

      /// <summary>
      /// Sets a double-buffered RGBA pixel format with a depth buffer on the DC, then creates a
      /// rendering context and makes it current. On failure RC stays 0.
      /// </summary>
      public static unsafe void CreateRenderingContext(ref uint ref_uint_DC, ref uint ref_uint_RC)
         {
         PIXELFORMATDESCRIPTOR pfd = new PIXELFORMATDESCRIPTOR();
         pfd.nSize = (ushort)sizeof(PIXELFORMATDESCRIPTOR);
         pfd.nVersion = 1;
         pfd.dwFlags = PFD_DRAW_TO_WINDOW | PFD_SUPPORT_OPENGL | PFD_DOUBLEBUFFER;
         pfd.iPixelType = (byte)PFD_TYPE_RGBA;
         pfd.cColorBits = 24;
         pfd.cDepthBits = 16;
         pfd.iLayerType = (byte)PFD_MAIN_PLANE;

         int iPixelFormat = ChoosePixelFormat(ref_uint_DC, &pfd);
         if (iPixelFormat == 0 || SetPixelFormat(ref_uint_DC, iPixelFormat, &pfd) == 0)
            {
            return;
            }

         uint uint_RC = wglCreateContext(ref_uint_DC);
         if (uint_RC != 0 && wglMakeCurrent(ref_uint_DC, uint_RC) == 0)
            {
            wglDeleteContext(uint_RC);
            uint_RC = 0;
            }
         ref_uint_RC = uint_RC;
         } //END CreateRenderingContext()

      }//END WGL

   }//END OpenGL
