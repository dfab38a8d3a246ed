using System;

using System.Runtime.InteropServices;
using PRIRONOR.MathBase;

namespace OpenGL
   {
   /// <summary>
   /// Win32 OpenGL (WGL) bindings and simple drawing helpers.
   /// </summary>
   public partial class WGL
      {

      public static void InitOpenGL(uint uint_HWND, ref uint ref_uint_DC, ref uint ref_uint_RC)
         {
         ref_uint_DC = GetDC(uint_HWND);
         wglSwapBuffers(ref_uint_DC);
         CreateRenderingContext(ref ref_uint_DC, ref ref_uint_RC);

         // A zero RC means creation failed. The message box is the only report; the caller still
         // receives 0 and must check it.
         if (ref_uint_RC == 0)
            {
            MessageBox( 0, "Failed to create OpenGL Rendering Context (RC)", 
               "WGL.DemoInitOpenGL() : ERROR", 0);
            }
         } //END InitOpenGL()


      public static void OpenGLDraw(int int_WindowWidth, int int_WindowHeight, uint uint_DC, 
         float _dx, float _dy, 
         float _rotx,
         float _roty)
         {
         // Avoid invalid widths and heights
         if(int_WindowWidth <= 0)
            {
            // A width or height of 0 would make the aspect ratio passed to gluPerspective infinite
            // or NaN.
            int_WindowWidth = 1;
            } //END if(width <= 0)

         if(int_WindowHeight <= 0)
            {
            int_WindowHeight = 1;
            } //END if(height <= 0)


         // Set the viewport, i.e. that part of our client area
         // that we want to draw into (in this case the whole client area)
         GL.glViewport( 0, 0, int_WindowWidth, int_WindowHeight );

         // Enable Z-buffering
         GL.glEnable (GL.GL_DEPTH_TEST);

         // LEQUAL lets a fragment at exactly the stored depth pass, so later shapes at equal depth
         // overwrite earlier ones.
         GL.glDepthFunc (GL.GL_LEQUAL);

         GL.glClearColor( 0, 0, 0, 0 );
         // Depth must be cleared each frame too, or last frame's depths would reject the new
         // fragments.
         GL.glClear( GL.GL_COLOR_BUFFER_BIT | GL.GL_DEPTH_BUFFER_BIT);

         // Set up the projection matrix that determines how the
         // world coordinates are transformed to screen coordinates
         GL.glMatrixMode( GL.GL_PROJECTION );

         // vertex colors drive the material
         GL.glEnable(GL.GL_COLOR_MATERIAL);

         // enable lights
         GL.glEnable(GL.GL_LIGHTING);
         GL.glEnable(GL.GL_LIGHT0);

         GL.glShadeModel (GL.GL_SMOOTH);

         // fill polygons
         GL.glPolygonMode (GL.GL_FRONT_AND_BACK, GL.GL_FILL);


         // Set the world coordinate system   
         GL.glLoadIdentity();

         // perspective
         GLU.gluPerspective( 60.0, (double)int_WindowWidth/(double)int_WindowHeight, 1.0, 1000.0 );

         // Switch before translating and rotating, so the camera moves land in the modelview and
         // not the projection.
         GL.glMatrixMode( GL.GL_MODELVIEW );


         // Reset every frame so the rotations do not pile up from call to call.
         GL.glLoadIdentity();
         // trackball rotation
         GL.glTranslatef( 0.0f, 0.0f, -10.0f);

         // OpenGL applies the last call to the object first, so the Y rotation acts before the X
         // rotation. The -10 Z shift puts the scene within the near (1) and far (1000) planes.
         GL.glRotatef( _rotx + _dx, 1, 0, 0);
         GL.glRotatef( _roty + _dy, 0 ,1, 0);


         // draw four cylinders
         drawCylinder( 0.3f, 
            new vector3f(1,1,0),
            new vector3f(0,0,5),
            16,
            new vector3f(0, 1 , 0)
            );

         drawCylinder( 0.5f, 
            new vector3f(0,1,0),
            new vector3f(0,0,5),
            16,
            new vector3f(1, 0 , 0)
            );


         drawCylinder( 0.1f, 
            new vector3f(1,0,0),
            new vector3f(0,0,5),
            16,
            new vector3f(1, 1 , 1)
            );


         drawCylinder( 0.2f, 
            new vector3f(0,-1,0),
            new vector3f(1,0,5),
            16,
            new vector3f(0, 0 , 1)
            );

         // Shown only after every shape is drawn into the back buffer.
         wglSwapBuffers(uint_DC);
         }



      /**
       * A colored cube spanned between (0|0) and (1|1)
       */
      public static void drawColorCube()
         {
         // Each vertex's colour equals its own coordinates, e.g. (1,0,1) is drawn magenta, so the
         // colours show position on the unit cube.
         GL.glBegin(GL.GL_QUADS);		// Draw A Quad

         // Front Face
         GL.glNormal3f( 0.0f, 0.0f, 1.0f);	// Normal Pointing Towards Viewer
         GL.glColor3f( 0,0,1);
         GL.glVertex3f(0f, 0f, 1.0f);		// Point 1 (Front)
         GL.glColor3f( 1,0,1);
         GL.glVertex3f( 1f, 0f, 1.0f);		// Point 2 (Front)
         GL.glColor3f( 1,1,1);
         GL.glVertex3f( 1f, 1f, 1.0f);		// Point 3 (Front)
         GL.glColor3f( 0,1,1);
         GL.glVertex3f(0f, 1f, 1.0f);		// Point 4 (Front)

         // Back Face
         GL.glNormal3f( 1.0f, 0.0f, 0.0f);	// Normal Pointing Away From Viewer
         GL.glColor3f( 1,0,1);
         GL.glVertex3f( 1f, 0f, 1.0f);		// Point 1 (Back)
         GL.glColor3f( 1,0,0);
         GL.glVertex3f( 1, 0.0f, 0.0f);		// Point 2 (Back)
         GL.glColor3f( 1,1,0);
         GL.glVertex3f( 1, 1, 0.0f);		// Point 3 (Back)
         GL.glColor3f( 1,1,1);
         GL.glVertex3f( 1f, 1f, 1.0f);		// Point 4 (Back)

         // Right face
         GL.glNormal3f( 0.0f, 0.0f, -1.0f);	// Normal Pointing Away From Viewer
         GL.glColor3f( 1,0,0);
         GL.glVertex3f( 1, 0.0f, 0.0f);		// Point 1 (Right)
         GL.glColor3f( 0,0,0);
         GL.glVertex3f( 0.0f, 0.0f, 0.0f);		// Point 2 (Right)
         GL.glColor3f( 0,1,0);
         GL.glVertex3f( 0.0f, 1f, 0.0f);		// Point 3 (Right)
         GL.glColor3f( 1,1,0);
         GL.glVertex3f( 1, 1, 0.0f);		// Point 4 (Right)


         // Left Face
         GL.glNormal3f( -1.0f, 0.0f, 0.0f);	// Normal Pointing Away From Viewer
         GL.glColor3f( 0,0,0);
         GL.glVertex3f( 0.0f, 0.0f, 0.0f);		// Point 1 (Left)
         GL.glColor3f( 0,0,1);
         GL.glVertex3f( 0.0f, 0.0f, 1.0f);		// Point 2 (Left)
         GL.glColor3f( 0,1,1);
         GL.glVertex3f( 0.0f, 1f, 1.0f);		// Point 3 (Left)
         GL.glColor3f( 0,1,0);
         GL.glVertex3f( 0.0f, 1f, 0.0f);		// Point 4 (Left)

         // Top Face
         GL.glNormal3f( 0.0f, 1.0f, 0.0f);	// Normal Pointing Away From Viewer
         GL.glColor3f( 0,1,0);
         GL.glVertex3f( 0.0f, 1f, 0.0f);		// Point 1 (Top)
         GL.glColor3f( 0,1,1);
         GL.glVertex3f( 0.0f, 1f, 1.0f);		// Point 2 (Top)
         GL.glColor3f( 1,1,1);
         GL.glVertex3f( 1f, 1f, 1.0f);		// Point 3 (Top)
         GL.glColor3f( 1,1,0);
         GL.glVertex3f( 1, 1, 0.0f);		// Point 4 (Top)

         // Bottom Face
         GL.glNormal3f( 0.0f, -1.0f, 0.0f);	// Normal Pointing Away From Viewer
         GL.glColor3f( 0,0,0);
         GL.glVertex3f( 0.0f, 0.0f, 0.0f);		// Point 1 (Bottom)
         GL.glColor3f( 1,0,0);
         GL.glVertex3f( 1, 0.0f, 0.0f);		// Point 2 (Bottom)
         GL.glColor3f( 1,0,1);
         GL.glVertex3f( 1f, 0f, 1.0f);		// Point 3 (Bottom)
         GL.glColor3f( 0,0,1);
         GL.glVertex3f( 0.0f, 0.0f, 1.0f);		// Point 4 (Bottom)

     
         GL.glEnd();				// Done Drawing The Quad
         }





      /**
       * a cylinder on line between leftlowfront vertex and rightupback vertex
       * with a given number of segments, a color and radius
       */
      public static void drawCylinder(
         float radius, 
         vector3f pbegin, 
         vector3f pend, 
         int segments,
         vector3f color
         )
         {
         double ang;
         double xcenter;
         double ycenter;
         vector3f standardline = new vector3f(0,0,1);
         vector3f line = pbegin - pend;
         float length = line.length;

         // Angle between the line and +Z in degrees, acos(dot / (|line| * 1)) * 180 / PI. For the
         // first demo cylinder, (1,1,0) to (0,0,5), the line is (1,1,-5) with length about 5.196,
         // so the angle is acos(-5 / 5.196), about 164 degrees. pbegin must differ from pend, or
         // this is 0/0.
         double angle = Math.Acos((line*standardline) / (line.length * standardline.length)) / Math.PI * 180;
         vector3f axis = line.cross(standardline);

         // center of the line
         vector3f transcenter = pbegin - (pbegin - pend) / 2.0f;

         GL.glTranslatef(transcenter.X, transcenter.Y, transcenter.Z);
         // Translate then rotate by -angle so the local Z axis runs along the line; the strip
         // below is built along local Z from -length/2 to +length/2.
         GL.glRotatef((float)-angle, axis.X, axis.Y, axis.Z);

         GL.glBegin(GL.GL_QUAD_STRIP);


         ang = 0.0;
         // Set once for the whole strip; the colour stays current after return. No normal is
         // issued here, so every vertex uses whatever normal is current.
         GL.glColor3f(color.X, color.Y, color.Z);
         // i runs to segments inclusive, so the last pair lands on 2*PI, the same place as the
         // first, and closes the tube. With 16 segments that is 17 pairs, or 34 vertices. segments
         // must be above zero. No end caps are drawn.
         for(int i = 0; i <= segments; i++)
            {
            ang = (6.283185307179586 * i)/ segments;
            ycenter = (Math.Sin(ang));
            xcenter = (Math.Cos(ang));

            //draw the point of the cylinder on ang using sin and cos
            GL.glVertex3d(xcenter*radius, ycenter*radius, length/2.0f); 
            GL.glVertex3d(xcenter*radius, ycenter*radius, -length/2.0f); 
            }
            GL.glEnd();

            // These two calls undo 238 and 239 in reverse order, so the modelview matrix is back
            // as it was on entry. Callers can then chain cylinders without push/pop, and the order
            // must stay mirrored.
            GL.glRotatef((float)angle,axis.X, axis.Y, axis.Z);
            GL.glTranslatef(-transcenter.X, -transcenter.Y, -transcenter.Z);
         }


      /**
       * a dotted line from pbegin to pend
       * this is slow!
       */
      public static void drawdottedLine(vector3f pbegin, vector3f pend, float dotlength)
         {
         vector3f line = pbegin - pend;
         // One dot-length step pointing from pend toward pbegin, since line is pbegin - pend.
         // dotlength must be above zero and the points must differ.
         vector3f linenormed = line / line.length * dotlength;
         int counter = (int)(line.length / dotlength);

         // Only even steps draw a dash, from step i to i+1. For a length of 9.5 and a dotlength of
         // 1, counter is 9 and dashes start at steps 0, 2, 4, 6 and 8.
         for(int i = 0; i<counter; i+=2)
            {
            GL.glBegin(GL.GL_LINES);
            GL.glVertex3d(pend.X + i*linenormed.X, pend.Y + i*linenormed.Y, pend.Z + i*linenormed.Z);
            GL.glVertex3d(pend.X + (i+1)*linenormed.X, pend.Y + (i+1)*linenormed.Y, pend.Z + (i+1)*linenormed.Z);
            GL.glEnd();
            }
         }


      /**
       * a line between two given points
       */
      public static void drawLine(vector3f pbegin, vector3f pend)
         {
         GL.glBegin(GL.GL_LINES);
         GL.glVertex3d(pbegin.X, pbegin.Y, pbegin.Z);
         GL.glVertex3d(pend.X, pend.Y, pend.Z);
         GL.glEnd();
         }

      /**
       * a box in the rectangle spanned between left front low and right upper back vertex
       */
      public static void drawBox(vector3f leftlowfront, vector3f rightupback)
         {
         vector3f p1 = leftlowfront;
         vector3f p6 = rightupback;

         GL.glBegin(GL.GL_QUADS);		// Draw A Quad
      
         // Front Face
         GL.glNormal3f( 0f, 0f, 1f);		// Normal Pointing Towards Viewer
         GL.glVertex3f( p1.X, p1.Y, p1.Z);	// Point 1 (Front)
         GL.glVertex3f( p6.X, p1.Y, p1.Z);	// Point 2 (Front)
         GL.glVertex3f( p6.X, p6.Y, p1.Z);	// Point 3 (Front)
         GL.glVertex3f( p1.X, p6.Y, p1.Z);	// Point 4 (Front)

         // Back Face
         GL.glNormal3f( 1, 0, 0);	// Normal Pointing Away From Viewer
         GL.glVertex3f( p6.X, p1.Y, p1.Z);	// Point 1 (Back)
         GL.glVertex3f( p6.X, p1.Y, p6.Z);	// Point 2 (Back)
         GL.glVertex3f( p6.X, p6.Y, p6.Z);	// Point 3 (Back)
         GL.glVertex3f( p6.X, p6.Y, p1.Z);	// Point 4 (Back)

         // Right face
         GL.glNormal3f( 0, 0, -1);	// Normal Pointing Right
         GL.glVertex3f( p6.X, p1.Y, p6.Z);	// Point 1 (Right)
         GL.glVertex3f( p1.X, p1.Y, p6.Z);	// Point 2 (Right)
         GL.glVertex3f( p1.X, p6.Y, p6.Z);	// Point 3 (Right)
         GL.glVertex3f( p6.X, p6.Y, p6.Z);	// Point 4 (Right)

         // Left Face
         GL.glNormal3f( -1, 0, 0);	// Normal Pointing Left
         GL.glVertex3f( p1.X, p1.Y, p1.Z);	// Point 1 (Left)
         GL.glVertex3f( p1.X, p6.Y, p1.Z);	// Point 2 (Left)
         GL.glVertex3f( p1.X, p6.Y, p6.Z);	// Point 3 (Left)
         GL.glVertex3f( p1.X, p1.Y, p6.Z);	// Point 4 (Left)

         // Top Face
         GL.glNormal3f( 0, 1, 0);	// Normal Pointing Up
         GL.glVertex3f( p1.X, p6.Y, p1.Z);	// Point 1 (Top)
         GL.glVertex3f( p6.X, p6.Y, p1.Z);	// Point 2 (Top)
         GL.glVertex3f( p6.X, p6.Y, p6.Z);	// Point 3 (Top)
         GL.glVertex3f( p1.X, p6.Y, p6.Z);	// Point 4 (Top)

         // Bottom Face
         GL.glNormal3f(0, -1, 0);	// Normal Pointing Down
         GL.glVertex3f( p1.X, p1.Y, p1.Z);	// Point 1 (Bottom)
         GL.glVertex3f( p1.X, p1.Y, p6.Z);	// Point 2 (Bottom)
         GL.glVertex3f( p6.X, p1.Y, p6.Z);	// Point 3 (Bottom)
         GL.glVertex3f( p6.X, p1.Y, p1.Z);	// Point 4 (Bottom)
         GL.glEnd();
         }


      /**
       * a demo cube (8 vertices, 12 triangles)
       */
      public static void drawDemoCube()
         {
         // A vertex index reads as bits x*4 + y*2 + z, with a set bit meaning +1. For example,
         // index 5 is (1,-1,1).
         float[][] VERTICES = 
         {
            new float[]{ -1.0f,-1.0f,-1.0f },
            new float[]{ -1.0f,-1.0f, 1.0f },
            new float[]{ -1.0f, 1.0f,-1.0f },
            new float[]{ -1.0f, 1.0f, 1.0f },
            new float[]{  1.0f,-1.0f,-1.0f },
            new float[]{  1.0f,-1.0f, 1.0f },
            new float[]{  1.0f, 1.0f,-1.0f },
            new float[]{  1.0f, 1.0f, 1.0f }
         };

         int[][] TRIANGLES = 
         {
            new int[]{ 0,2,4 }, 
            new int[]{ 4,2,6 },
            new int[]{ 0,4,1 },
            new int[]{ 1,4,5 },
            new int[]{ 0,1,2 },
            new int[]{ 2,1,3 },
            new int[]{ 4,6,5 },
            new int[]{ 5,6,7 },
            new int[]{ 2,3,6 },
            new int[]{ 6,3,7 },
            new int[]{ 1,5,3 },
            new int[]{ 3,5,7 }
         };


         // One colour per triangle, in pairs per face: a darker and a brighter shade of the same
         // hue.
         float[][] COLORS = 
         {
            new float[]{ 0.5f, 0.1f, 0.1f },
            new float[]{ 1.0f, 0.1f, 0.1f },
            new float[]{ 0.5f, 0.5f, 0.1f },
            new float[]{ 1.0f, 1.0f, 0.1f },
            new float[]{ 0.1f, 0.5f, 0.1f },
            new float[]{ 0.1f, 1.0f, 0.1f },
            new float[]{ 0.1f, 0.5f, 0.5f },
            new float[]{ 0.1f, 1.0f, 1.0f },
            new float[]{ 0.1f, 0.1f, 0.5f },
            new float[]{ 0.1f, 0.1f, 1.0f },
            new float[]{ 0.5f, 0.1f, 0.5f },
            new float[]{ 1.0f, 0.1f, 1.0f }
         };


         // Must match the lengths of TRIANGLES and COLORS.
         int nt = 12; //number of triangles
         int i = 0;



         // write triangles
         GL.glBegin(GL.GL_TRIANGLES);
         for( i=0;i<nt;++i) 
            {
            // The colour is repeated for all three vertices, so each triangle stays one flat
            // colour even under smooth shading.
            GL.glColor3fv(COLORS[i]); GL.glVertex3fv( VERTICES[TRIANGLES[i][0]]);
            GL.glColor3fv(COLORS[i]); GL.glVertex3fv( VERTICES[TRIANGLES[i][1]]);
            GL.glColor3fv(COLORS[i]); GL.glVertex3fv( VERTICES[TRIANGLES[i][2]]); 
            }
         GL.glEnd();
         }

      /**
       * a rectangle
       */
      public static void drawRectangle(vector3f tl, vector3f tr, vector3f bl, vector3f br)
         {
         // The order is tl, tr, br, bl so the quad walks the perimeter; taking the parameters in
         // their listed order would cross the edges.
         GL.glBegin(GL.GL_QUADS);
             GL.glVertex3f( tl.X, tl.Y, tl.Z);
             GL.glVertex3f( tr.X, tr.Y, tr.Z);
             GL.glVertex3f( br.X, br.Y, br.Z);
             GL.glVertex3f( bl.X, bl.Y, bl.Z);
         GL.glEnd();
         }


      /**
       * a simple circle contour
       */
      public static void drawCircle(int kreis_punkte)
         {
         // A unit circle about the origin at z = 0. LINE_LOOP closes the ring itself, so no point
         // repeats; 0 points draws nothing.
         GL.glBegin(GL.GL_LINE_LOOP);
             for (int i = 0; i < kreis_punkte; i++)
             {
                 double ang = 2 * Math.PI * i / kreis_punkte;
                 GL.glVertex2d(Math.Cos(ang), Math.Sin(ang));
             }
         GL.glEnd();                
         }



      /**
       * a filled circle centered in "center", in the XY plane
       */
      public static void fillCircle(vector3f center, float radius, int kreis_punkte)
         {
         // Undone at the end, so the modelview matrix is unchanged on return.
         GL.glTranslatef(center.X, center.Y, center.Z);


         GL.glBegin(GL.GL_POLYGON);
             for (int i = 0; i < kreis_punkte; i++)
             {
                 double ang = 2 * Math.PI * i / kreis_punkte;
                 GL.glVertex2d(radius * Math.Cos(ang), radius * Math.Sin(ang));
             }
         GL.glEnd();         

         GL.glTranslatef(-center.X, -center.Y, -center.Z);
         }


      /**
       * a filled circle centered in "center", in the YZ plane (X = 0)
       */
      public static void fillCircleYZ(vector3f center, float radius, int kreis_punkte)
         {
         GL.glTranslatef(center.X, center.Y, center.Z);


         // Cos goes to Y and sin goes to Z, so the disc lies in the plane x = center.X, because of
         // the translation above.
         GL.glBegin(GL.GL_POLYGON);
         for (int i = 0; i < kreis_punkte; i++)
            {
            double ang = 2 * Math.PI * i / kreis_punkte;
            GL.glVertex3d(0.0, radius * Math.Cos(ang), radius * Math.Sin(ang));
            }
         GL.glEnd();         

         GL.glTranslatef(-center.X, -center.Y, -center.Z);
         }


      /**
       * a sphere with a default color
       * there are discontinuities in the the longitude and perhaps latitude points
       */
      public static void drawSphere(float radius, int slices, int stacks)
         {
         double MPI = Math.PI;
         double stack_delta = MPI / stacks;
         double slice_delta = (2 * Math.PI) / slices;

         double slice1, cosine1, sine1, cosine2, cosine0, sine2, sine0, x1, y1, z1;

         // start with the bottom stack
         double stack = 0.0;

         // stack starts at 0, where z = cos 0 = 1, so the first strip is at the +Z pole and stacks
         // walk toward -Z. Each strip pairs the ring at stack with the ring at stack +
         // stack_delta.
         for (int i = 0; i < stacks; i++)
            {
            GL.glBegin(GL.GL_QUAD_STRIP);
            slice1 = 0;

            // slices
            for (int j = 0; j <= slices; j++)
               {
               //reset slice
               if (j == slices)
                  {
                  // Reset to exactly 0 instead of using the summed slice_delta. The seam vertex
                  // then matches the first one bit for bit, where the running sum can differ
                  // slightly from 2*PI.
                  slice1 = 0.0;
                  }

               // current long
               sine1 = Math.Sin(slice1);
               cosine1 = Math.Cos(slice1);

               // current lat
               sine0 = Math.Sin(stack);
               cosine0 = Math.Cos(stack);

               // points on sphere
               x1 = -sine1 * sine0;
               y1 = cosine1 * sine0;
               z1 = cosine0;

               // normal needed to get shading
               GL.glNormal3d(x1, y1, z1);

               // vertex
               GL.glVertex3d(x1 * radius, y1 * radius, z1 * radius);

               // next lat
               sine2 = Math.Sin(stack + stack_delta);
               cosine2 = Math.Cos(stack + stack_delta);

               // points on sphere
               x1 = -sine1 * sine2;
               y1 = cosine1 * sine2;
               z1 = cosine2;

               // normal
               GL.glNormal3d(x1, y1, z1);

               // draw vertex
               GL.glVertex3d(x1 * radius, y1 * radius, z1 * radius);

               // add another step around longitude
               slice1 += slice_delta;
               }/* END for j */

            GL.glEnd();

            // add another step around latitude to get next pair
            stack += stack_delta;
            } //END for i
         }


      /**
       * a sphere with a given color
       * there are discontinuities in the the longitude and perhaps latitude points
       */
      public static void drawSphere(float radius, int slices, int stacks, vector3f color)
         {
         double MPI = Math.PI;
         double stack_delta = MPI / stacks;
         double slice_delta = (2 * Math.PI) / slices;

         double slice1, cosine1, sine1, cosine2, cosine0, sine2, sine0, x1, y1, z1;

         // start with the bottom stack
         double stack = 0.0;

         for (int i = 0; i < stacks; i++)
            {
            GL.glBegin(GL.GL_QUAD_STRIP);
            slice1 = 0;

            // slices
            for (int j = 0; j <= slices; j++)
               {
               //reset slice
               if (j == slices)
                  {
                  slice1 = 0.0;
                  }

               // current long
               sine1 = Math.Sin(slice1);
               cosine1 = Math.Cos(slice1);

               // current lat
               sine0 = Math.Sin(stack);
               cosine0 = Math.Cos(stack);

               // points on sphere
               x1 = -sine1 * sine0;
               y1 = cosine1 * sine0;
               z1 = cosine0;

               // normal needed to get shading
               GL.glColor3d(color.X, color.Y, color.Z);
               GL.glNormal3d(x1, y1, z1);

               // vertex
               GL.glVertex3d(x1 * radius, y1 * radius, z1 * radius);

               // next lat
               sine2 = Math.Sin(stack + stack_delta);
               cosine2 = Math.Cos(stack + stack_delta);

               // points on sphere
               x1 = -sine1 * sine2;
               y1 = cosine1 * sine2;
               z1 = cosine2;

               // normal
               GL.glColor3d(color.X, color.Y, color.Z);
               GL.glNormal3d(x1, y1, z1);

               // draw vertex
               GL.glVertex3d(x1 * radius, y1 * radius, z1 * radius);

               // add another step around longitude
               slice1 += slice_delta;
               }/* END for j */

            GL.glEnd();

            // add another step around latitude to get next pair
            stack += stack_delta;
            } //END for i
         }


      /// <summary>
      /// Sequential layout keeps the Win32 field order for the pointer passed to ChoosePixelFormat
      /// and SetPixelFormat, so fields must not be reordered or retyped.
      /// </summary>
      [StructLayout(LayoutKind.Sequential)]
      public struct PIXELFORMATDESCRIPTOR 
         {
         public ushort nSize;
         public ushort nVersion;
         public uint dwFlags;
         public byte iPixelType;
         public byte cColorBits;
         public byte cRedBits;
         public byte cRedShift;
         public byte cGreenBits;
         public byte cGreenShift;
         public byte cBlueBits;
         public byte cBlueShift;
         public byte cAlphaBits;
         public byte cAlphaShift;
         public byte cAccumBits;
         public byte cAccumRedBits;
         public byte cAccumGreenBits;
         public byte cAccumBlueBits;
         public byte cAccumAlphaBits;
         public byte cDepthBits;
         public byte cStencilBits;
         public byte cAuxBuffers;
         public byte iLayerType;
         public byte bReserved;
         public uint dwLayerMask;
         public uint dwVisibleMask;
         public uint dwDamageMask;
         }



      public const uint MB_OK                 = 0x00;
      
      /// <summary>
      /// Values for iPixelType, not flags for dwFlags.
      /// </summary>
      public const uint PFD_TYPE_RGBA         = 0;
      public const uint PFD_TYPE_COLORINDEX   = 1;

      /// <summary>
      /// Values for iLayerType.
      /// </summary>
      public const uint PFD_MAIN_PLANE        = 0;
      public const uint PFD_OVERLAY_PLANE     = 1;
      public const uint PFD_UNDERLAY_PLANE    = (0xFF);

      /// <summary>
      /// Single bits that are OR-combined into dwFlags.
      /// </summary>
      public const uint PFD_DOUBLEBUFFER      = 1;
      public const uint PFD_STEREO            = 2;
      public const uint PFD_DRAW_TO_WINDOW    = 4;
      public const uint PFD_DRAW_TO_BITMAP    = 8;
      public const uint PFD_SUPPORT_GDI       = 16;
      public const uint PFD_SUPPORT_OPENGL    = 32;
      public const uint PFD_GENERIC_FORMAT    = 64;
      public const uint PFD_NEED_PALETTE      = 128;
      public const uint PFD_NEED_SYSTEM_PALETTE = 256;
      public const uint PFD_SWAP_EXCHANGE     =  512;
      public const uint PFD_SWAP_COPY         =  1024;
      public const uint PFD_SWAP_LAYER_BUFFERS =  2048;
      public const uint PFD_GENERIC_ACCELERATED = 0x00001000;
      public const uint PFD_SUPPORT_DIRECTDRAW = 0x00002000;

      public const uint PFD_DEPTH_DONTCARE       =   0x20000000;
      public const uint PFD_DOUBLEBUFFER_DONTCARE =  0x40000000;
      public const uint PFD_STEREO_DONTCARE       =  0x80000000;



      // Function Prototypes

      [DllImport("user32", CallingConvention = CallingConvention.StdCall)]
      public static extern int MessageBox( uint hwnd, string text, string caption, uint type);


      [DllImport("user32")] 
      public static extern uint GetDC( uint hwnd );

      [DllImport("gdi32")]
      public static extern unsafe int ChoosePixelFormat(
        uint hdc, // handle to device context
        /* const */
        PIXELFORMATDESCRIPTOR* p_pfd 
       );


      [DllImport("gdi32")]
      public static extern unsafe int SetPixelFormat(
        uint hdc, // handle to device context
        int iPixelFormat,
        /* const */
        PIXELFORMATDESCRIPTOR* p_pfd 
        );


      [DllImport("opengl32")]
      public static extern uint wglCreateContext(
        uint hdc
         );
    

      [DllImport("opengl32")]
      public static extern int wglMakeCurrent(
        uint hdc ,
        uint hglrc
        );


      [DllImport("opengl32")]
      public static extern int wglDeleteContext(
         uint hglrc
         );


      [DllImport("opengl32")]
      public static extern uint wglSwapBuffers(
         uint hdc
         );

      [DllImport("kernel32")]
      public static extern uint GetLastError();

      }//END WGL

   }//END OpenGL
