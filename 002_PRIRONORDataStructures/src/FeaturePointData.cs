/*
 * Collects the feature point frames of one camera in a SortedList keyed by frame number, so index
 * order is frame order and the last entry is the highest frame. Every frame added through AddFrame
 * is stamped with this camera's id. Lookups by frame number return null or -1 when the frame is
 * absent instead of throwing. Index-based removal and Clone work on the list directly.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace PRIRONOR.DataStructures
{
    public class FeaturePointData : IFeaturePointData, ICloneable
    {
        #region Declarations

        // Camera index
        private string _cid;

        private SortedList mFrames = new SortedList();    //SortedList of FeaturePointFrame; key is the frame number

        #endregion

        #region Constructors

        public FeaturePointData(string cid)
        {
            _cid = cid;
        }

        /// <summary>
        /// Keys the three frames 1, 2 and 3 in that order. The camera id is never set here, so each
        /// frame is stamped with null.
        /// </summary>
        public FeaturePointData(FeaturePointFrame _Old, FeaturePointFrame _Cur, FeaturePointFrame _New)    // For use in the phase correlation to find corresponding points
        {
            AddFrame(1, _Old);
            AddFrame(2, _Cur);
            AddFrame(3, _New);
        }

        #endregion

        #region Properties

        // Camera index
        public string Cid
        {
            get { return _cid; }
            set { _cid = value; }
        }

        public SortedList FeaturePointFrames
        {
            // Callers get the live collection.
            get { return mFrames; }
        }

        /// <summary>
        /// Returns the frame under the highest key; keys 4, 7 and 9 give frame 9. Returns null when
        /// the list is empty.
        /// </summary>
        public FeaturePointFrame LastFrame
        {
            get
            {
                if (mFrames.Count > 0)
                    return (FeaturePointFrame)mFrames.GetByIndex(mFrames.Count - 1);

                return null;
            }
        }

        /// <summary>
        /// Uses the same entry as LastFrame and returns -1 when the list is empty.
        /// </summary>
        public int LastFrameID
        {
            get
            {
                if (mFrames.Count > 0)
                    return (int)mFrames.GetKey(mFrames.Count - 1);

                return -1;
            }
        }

        #endregion

        #region Adding, Retrieving and Deleting from Structure

        //add individual frame
        public bool AddFrame(int fnr, FeaturePointFrame Frame)
        {
            // The camera id is written before insertion, so a frame rejected for a duplicate frame
            // number still has its cid overwritten. A duplicate key or a null frame ends in false
            // rather than an exception.
            try
            {
                Frame.cid = this._cid;
                mFrames.Add(fnr, Frame);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public FeaturePointFrame GetFrame(int fnr)
        {
            if (existsFrame(fnr))
                return (FeaturePointFrame)mFrames[fnr];

            return null;
        }

        public void RemoveFrame(int fnr)
        {
            if (existsFrame(fnr))
                mFrames.Remove(fnr);
        }

        /// <summary>
        /// Removes the lowest frame number. Throws on an empty list.
        /// </summary>
        public void RemoveFirstFrame()
        {
            mFrames.RemoveAt(0);
        }


        //get pixel from frame
        public FeaturePoint P(int Frame, int Index)
        {
            // Only the frame's existence is tested; Index goes straight to that frame's
            // GetByIndex.
            if (existsFrame(Frame))
            {
                FeaturePointFrame _tempFPFram = (FeaturePointFrame)mFrames[Frame];
                return (FeaturePoint)_tempFPFram.GetByIndex(Index);
            }
            return null;
        }

        #endregion

        #region Information

        public bool existsFrame(int Frame)//check if frame exists
        {
            return mFrames.Contains(Frame);
        }

        /// <summary>
        /// Returns -1 for a missing frame, so that case differs from an existing empty frame, which
        /// gives 0.
        /// </summary>
        public int Count(int Frame)//count pixels in frame
        {
            if (mFrames.Contains(Frame))
                return ((FeaturePointFrame)mFrames[Frame]).Count;

            return -1;

        }

        public int CountFrames()//count existing frames
        {
            return mFrames.Count;
        }

        #endregion

        #region "ICloneable Member"
        /// <summary>
        /// SortedList.Clone is shallow. The copy gets its own list, so adding or removing frames
        /// leaves the original alone, but both share the same frame objects.
        /// </summary>
        public object Clone()
        {
            FeaturePointData ret = new FeaturePointData(this._cid);
            ret.mFrames = (SortedList)this.mFrames.Clone();
            return ret;
        }
        #endregion
    }
}
