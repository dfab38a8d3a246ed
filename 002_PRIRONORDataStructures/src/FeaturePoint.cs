/*
 * Represents one tracked 2D image point: the inherited coordinates plus a colour, a track number,
 * a frame number and a measured-or-other type. The next and previous references chain points of
 * one track across frames, and LinkType reports where a point sits in that chain. ToString and the
 * string constructor share one colon-separated layout, so points can be written and read back.
 * CompareTo orders points by position only.
 */
using System;
using PRIRONOR.MathBase;

namespace PRIRONOR.DataStructures
{
    /// <summary>
    /// Because the neighbour references are serialized fields, serializing one point also carries
    /// every point reachable through next and previous.
    /// </summary>
    [Serializable]
    public class FeaturePoint : vector2f, System.IComparable
    {
        #region Declarations

        private eColorCode _C = eColorCode.none;                                 // Feature point color type
        private int _tid = -1; // feature point track number
        private int _fid = -1; // feature frame number
        private FeaturePoint _next = null;                                // pointer to next 2D point
        private FeaturePoint _previous = null;                            // pointer to previous 2D point
        private eFPType _type = eFPType.measured;                      // feature point type (measured)


        #endregion

        #region Constructors

        public FeaturePoint()
        {
        }
        public FeaturePoint(float X, float Y) : base(X, Y)
        {
            _C = eColorCode.none;
        }
        public FeaturePoint(vector2f Coords, eColorCode Color) : base(Coords)
        {
            _C = Color;
        }
        public FeaturePoint(float X, float Y, eColorCode Color) : base(X, Y)
        {
            _C = Color;
        }
        public FeaturePoint(float X, float Y, eColorCode Color, eFPType Type) : base(X, Y)
        {
            _C = Color;
            _type = Type;
        }
        public FeaturePoint(vector2f Coords, eColorCode Color, int fid) : base(Coords)
        {
            _C = Color;
            _fid = fid;
        }
        public FeaturePoint(float X, float Y, eColorCode Color, int fid) : base(X, Y)
        {
            _C = Color;
            _fid = fid;
        }
        /// <summary>
        /// Parses "X:Y:tid:fid:type:colour", the exact layout ToString writes. A missing or
        /// non-numeric field throws.
        /// </summary>
        public FeaturePoint(string Input)
        {
            string[] values = new string[6];

            values = Input.Split(":".ToCharArray(), 6);

            _X = float.Parse(values[0]);
            _Y = float.Parse(values[1]);

            _tid = int.Parse(values[2]);
            _fid = int.Parse(values[3]);

            this._type = (eFPType)int.Parse(values[4]);
            _C = (eColorCode)int.Parse(values[5]);
        }

        #endregion

        #region Properties - Get/Set

        // Feature point color type
        public eColorCode Color
        {
            get { return _C; }
            set { _C = value; }
        }

        /// <summary>
        /// Computed from the two links on each read and never stored. No links gives Zero, only
        /// next gives Forward (the first point of a chain), only previous gives Backward (the last
        /// point), and both give DoubleLinked.
        /// </summary>
        public eFPLinkType LinkType
        {
            get
            {
                if (_previous == null && _next == null) return eFPLinkType.Zero;
                if (_previous == null && _next != null) return eFPLinkType.Forward;
                if (_previous != null && _next == null) return eFPLinkType.Backward;
                else return eFPLinkType.DoubleLinked;
            }
        }

        /// <summary>
        /// Read-only. Only the constructor taking a type and the string constructor can make it
        /// anything other than measured.
        /// </summary>
        public eFPType Type { get { return _type; } }

        // pointer to next 2D point
        public FeaturePoint next
        {
            get { return _next; }
            set { _next = value; }
        }

        // pointer to previous 2D point
        public FeaturePoint previous
        {
            get { return _previous; }
            set { _previous = value; }
        }

        // feature point track number
        public int tid //[Feature Index]
        {
            get { return _tid; }
            set { _tid = value; }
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

            return _X + Seperator + _Y + Seperator + _tid + Seperator + _fid + Seperator + (int)_type + Seperator + (int)_C;
        }

        #endregion

        #region IComparable Member

        /// <summary>
        /// Track, frame, colour and type do not count, so points from different tracks at one
        /// position compare 0. For example, (2,3) against (2,7) ties on X and gives -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            FeaturePoint fp2 = (FeaturePoint)obj;

            // identical
            if ((X == fp2.X) && (Y == fp2.Y))
                return 0;

            // Orders by X, then Y.
            if (X > fp2.X || (X == fp2.X && Y > fp2.Y))
                return 1;

            return -1;
        }

        #endregion






    }
}
