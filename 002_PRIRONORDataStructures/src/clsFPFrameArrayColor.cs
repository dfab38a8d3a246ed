using System.Collections.Generic;
using System.Collections;

namespace PRIRONOR.DataStructures
{
    /// <summary>
    /// Per-camera entries for one frame keyed by camera id.
    /// </summary>
    public class clsFPFrameArrayColor : SortedList
    {
        protected eColorCode _Color;
        protected int _fid;
        public eColorCode Color { get { return _Color; } }
        public int fid { get { return _fid; } }

        /// <summary>
        /// New array according to Color which contains all colored FPs
        /// </summary>
        /// <param name="Color"> FPs which are included in this list </param>
        public clsFPFrameArrayColor(eColorCode Color, int fid)
        {
            _Color = Color;
            _fid = fid;
        }
        protected clsFPFrameArrayColor()
        {
        }

        public virtual void Add(string cid, FeaturePointFrame frame)
        {
            base.Add(cid, frame);
        }

        /// <summary>
        /// Fails with a cast exception if the stored entry is not a FeaturePointFrame.
        /// </summary>
        public FeaturePointFrame Frame(string cid)
        {
            return (FeaturePointFrame)base[cid];
        }

        public virtual FeaturePointFrameColor this[string cid]
        {
            get { return (FeaturePointFrameColor)base[cid]; }
            set { base[cid] = value; }
        }

    }
}
