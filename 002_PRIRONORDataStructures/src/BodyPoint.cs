/*
 * Holds one 3D body marker position for one frame, adding a colour and a frame number to the
 * inherited coordinates and validity type. The colon-separated text written by ToString is the
 * same layout the string constructor reads back, so clsBPStream can save and reload points. Paint
 * draws a small sphere at the point, scaled down from thousandths, and CompareTo orders points by
 * position alone.
 */
using System;
using PRIRONOR.MathBase;
using OpenGL;

namespace PRIRONOR.DataStructures
{
    public class BodyPoint : vector3f, System.IComparable
    {
        #region Declarations

        private eColorCode _C = eColorCode.none;                                 // Body point color type
        private int _fid = -1; // feature frame number


        #endregion

        #region Constructors

        public BodyPoint(int fid)
        {
            _fid = fid;
        }
        public BodyPoint(float X, float Y, float Z, int fid) : base(X, Y, Z)
        {
            _fid = fid;
        }
        public BodyPoint(float X, float Y, float Z, eColorCode Color, int fid) : base(X, Y, Z)
        {
            _C = Color;
            _fid = fid;
        }
        /// <summary>
        /// Reads "fid:X:Y:Z:type", the layout ToString writes. The split limit of 5 leaves any
        /// further colons in the type field, and a missing or non-numeric field throws. The colour
        /// comes from the caller because the text does not hold it.
        /// </summary>
        public BodyPoint(string Input, eColorCode Color)
        {
            _C = Color;

            string[] values = Input.Split(":".ToCharArray(), 5);

            _fid = int.Parse(values[0]);
            _X = float.Parse(values[1]);
            _Y = float.Parse(values[2]);
            _Z = float.Parse(values[3]);

            _Type = (eVecType)int.Parse(values[4]);
        }

        #endregion

        #region Properties - Get/Set

        // Body point color type
        public eColorCode Color
        {
            get { return _C; }
            set { _C = value; }
        }

        // feature frame number
        public int fid //[Frame Number]
        {
            get { return _fid; }
            set { _fid = value; }
        }

        #endregion

        #region Access Methods - ToString

        public override string ToString()
        {
            string Seperator = ":";

            return _fid + Seperator + _X + Seperator + _Y + Seperator + _Z + Seperator + (int)this.Type;
        }

        #endregion

        /// <summary>
        /// Translates the current matrix and leaves it moved, so callers wrap this in push and pop.
        /// Coordinates are divided by 1000, so X 1500 places the sphere at 1.5. A point whose type
        /// is not Valid draws nothing.
        /// </summary>
        public void Paint()
        {
            if (this.Type == eVecType.Valid)
            {
                GL.glTranslatef((float)X / 1000, (float)Y / 1000, (float)Z / 1000);
                WGL.drawSphere(0.06f, 12, 12);
            }
        }

        #region IComparable Member

        /// <summary>
        /// Frame number and type do not count, so two points from different frames at the same
        /// position compare 0. For example, (1,5,0) against (1,2,9) ties on X and is larger on Y,
        /// giving 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            BodyPoint bp2 = (BodyPoint)obj;

            // identical
            if ((X == bp2.X) && (Y == bp2.Y) && (Z == bp2.Z))
                return 0;

            // Orders by X, then Y, then Z.
            if (X > bp2.X || (X == bp2.X && (Y > bp2.Y || (Y == bp2.Y && Z > bp2.Z))))
                return 1;

            return -1;
        }

        #endregion






    }
}
