/*
 * Gathers the feature point frames of all cameras for one sync frame, keyed by camera id, and
 * keeps red, green and blue views fed from each frame's colour subsets. Frames enter through Add,
 * which merges a repeated camera id into the existing frame instead of adding a second entry.
 * ToString writes the frame number, the camera count and each frame, separated by tabs, and the
 * string constructor reads that line back.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace PRIRONOR.DataStructures
{
    public class clsFPFrameArray : clsFPFrameArrayColor
    {
        private clsFPFrameArrayColor _red;
        private clsFPFrameArrayColor _green;
        private clsFPFrameArrayColor _blue;

        public clsFPFrameArrayColor F_Red { get { return _red; } }

        public clsFPFrameArrayColor F_Green { get { return _green; } }

        public clsFPFrameArrayColor F_Blue { get { return _blue; } }

        /// <summary>
        /// New empty array
        /// </summary>
        public clsFPFrameArray(int FrameNumber) : base(eColorCode.none, FrameNumber)
        {
            _red = new clsFPFrameArrayColor(eColorCode.R, FrameNumber);
            _green = new clsFPFrameArrayColor(eColorCode.G, FrameNumber);
            _blue = new clsFPFrameArrayColor(eColorCode.B, FrameNumber);
        }

        /// <summary>
        /// This constructor uses the parameterless base constructor, so the text sets only the
        /// frame number. The split limits keep all frame texts together in info[2] and then cut it
        /// into one part per camera.
        /// </summary>
        public clsFPFrameArray(string input)
        {
            string[] info = new string[3];

            info = input.Split("\t".ToCharArray(), 3);

            //Set sync frame number
            _fid = int.Parse(info[0]);

            _red = new clsFPFrameArrayColor(eColorCode.R, _fid);
            _green = new clsFPFrameArrayColor(eColorCode.G, _fid);
            _blue = new clsFPFrameArrayColor(eColorCode.B, _fid);

            //Set number of FP frames
            int noOfCamerasWithData = int.Parse(info[1]);

            if (noOfCamerasWithData > 0)
            {
                //Set array length and string splitting point according to number of cameras with data
                string[] a_frame = new string[noOfCamerasWithData];
                a_frame = info[2].Split("\t".ToCharArray(), noOfCamerasWithData);

                for (int c = 0; c < noOfCamerasWithData; c++)
                {
                    FeaturePointFrame frame = new FeaturePointFrame(a_frame[c]);

                    // add to this base SortedList
                    this.Add(frame.cid, frame);
                }
            }
        }

        /// <summary>
        /// The colour views receive Pred, Pgreen and Pblue only when a camera id is first added. A
        /// repeated id is merged through the stored frame's own Add.
        /// </summary>
        public override void Add(string cid, FeaturePointFrame frame)
        {
            if (this.Contains(cid))
            {
                this[cid].Add(frame);
            }
            else
            {
                base.Add(cid, frame);

                _red.Add(cid, frame.Pred);
                _green.Add(cid, frame.Pgreen);
                _blue.Add(cid, frame.Pblue);
            }
        }

        public void Add(clsFPFrameArray frameArray)
        {
            foreach (FeaturePointFrame tempFPFrame in frameArray.Values)
                Add(tempFPFrame.cid, tempFPFrame);
        }

        /// <summary>
        /// Frames are written in camera id order because the base list is sorted by key.
        /// </summary>
        public override string ToString()
        {
            string str_ret = "";

            str_ret += _fid + "\t";
            str_ret += this.Count.ToString();

            foreach (System.Collections.DictionaryEntry de in this)
            {
                string cid = (string)de.Key;
                FeaturePointFrame frame = (FeaturePointFrame)de.Value;

                str_ret += "\t" + frame.ToString();
            }

            return str_ret;
        }

        /// <summary>
        /// Hides the base indexer, which casts to FeaturePointFrameColor, so lookups here return
        /// the whole camera frame.
        /// </summary>
        public new FeaturePointFrame this[string cid]
        {
            get
            {
                return (FeaturePointFrame)(base[cid]);
            }
            set
            {
                base[cid] = value;
            }
        }
    }
}
