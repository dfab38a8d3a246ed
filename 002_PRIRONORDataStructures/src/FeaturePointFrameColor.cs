using System;
using System.Collections.Generic;
using System.Collections;

namespace PRIRONOR.DataStructures
{
    /// <summary>
    /// Feature points of one colour in one camera frame, keyed by the points themselves, so they
    /// stay in position order.
    /// </summary>
    public class FeaturePointFrameColor : SortedList
    {
        protected eColorCode _Color;
        protected int _fid;
        protected string _cid;
        protected int _Sync;
        public eColorCode Color { get { return _Color; } }
        public int fid { get { return _fid; } set { _fid = value; } }
        public string cid { get { return _cid; } set { _cid = value; } }

        public virtual int Sync { get { return _Sync; } set { _Sync = value; } }


        /// <summary>
        /// New array which contains all FPs of a frame
        /// </summary>
        /// <param name="Color">Color of frame; only FPs of this color are inserted later</param>
        /// <param name="fid">frame number</param>
        /// <param name="cid">camera id</param>
        public FeaturePointFrameColor(eColorCode Color, int fid, string cid)
        {
            _Color = Color;
            _fid = fid;
            _cid = cid;

        }
        protected FeaturePointFrameColor()
        {
        }


        /// <summary>
        /// Keyed by the point itself, which compares by position, so a second point at the same
        /// position in one frame throws on Add.
        /// </summary>
        public virtual void Add(FeaturePoint FP)
        {
            base.Add(FP, FP);
        }


        public FeaturePoint P(int Index)
        {
            return (FeaturePoint)base.GetByIndex(Index);
        }

    }
}
