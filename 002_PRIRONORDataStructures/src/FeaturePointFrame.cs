/*
 * Holds one frame's feature points in a combined collection plus red, green and blue sub-frames,
 * and routes each added point into both. A Sync value written here is copied to all three
 * sub-frames. A frame is built empty from a number and an id, or parsed from the
 * semicolon-separated text that ToString writes, with each point re-added through Add.
 */
using System;
using PRIRONOR;
using PRIRONOR.MathBase;
namespace PRIRONOR.DataStructures
{
    public class FeaturePointFrame : FeaturePointFrameColor
    {

        FeaturePointFrameColor _red;
        FeaturePointFrameColor _green;
        FeaturePointFrameColor _blue;

        /// <summary>
        /// Setting Sync needs the three sub-frames to exist already, since the setter writes to
        /// each of them.
        /// </summary>
        public override int Sync
        {
            get { return _Sync; }
            set
            {
                _Sync = value;
                _red.Sync =  value;
                _green.Sync =  value;
                _blue.Sync =  value;
            }
        }
        public FeaturePointFrameColor Pred
        {
            get { return _red; }
        }
        public FeaturePointFrameColor Pgreen
        {
            get { return _green; }
        }
        public FeaturePointFrameColor Pblue
        {
            get { return _blue; }
        }

        public FeaturePointFrame(int FrameNumber, string cid)
            : base(eColorCode.none, FrameNumber, cid)
        {

        _red=new FeaturePointFrameColor(eColorCode.R, FrameNumber, cid);
        _green=new FeaturePointFrameColor(eColorCode.G, FrameNumber, cid);
        _blue=new FeaturePointFrameColor(eColorCode.B, FrameNumber, cid);
        }
        /// <summary>
        /// Parses text laid out as frame;id;count;sync and then the point strings, so "3;A;2;5"
        /// followed by two point strings gives frame 3, id A, two points and sync 5.
        /// </summary>
        public FeaturePointFrame(string  input)
        {
        string[] tKeys=new string[5];
        // Splitting into at most five parts leaves all the point strings together in the fifth
        // part.
        tKeys=input.Split(new char[] { ';' }, 5);
        _fid=int.Parse(tKeys[0]);
        _cid=tKeys[1];
        _red=new FeaturePointFrameColor(eColorCode.R, _fid, _cid);
        _green=new FeaturePointFrameColor(eColorCode.G, _fid, _cid);
        _blue=new FeaturePointFrameColor(eColorCode.B, _fid, _cid);
        int tAnz=int.Parse(tKeys[2]);
        // Sync is set only after the sub-frames are built, because its setter writes into them.
        Sync = int.Parse(tKeys[3]);
            if (tAnz > 0)
            {
                string[] tpoints = new string[tAnz];
                tpoints = tKeys[4].Split(new char[] { ';' }, tAnz);
                for (int i = 0; i < tAnz; i++)
                {
                    FeaturePoint tFp = new FeaturePoint(tpoints[i]);
                    Add(tFp);
                }
            }
        }
        public override void Add(FeaturePoint  FP)
        {
        base.Add(FP);
            // Points colored W or none match no case and stay only in the combined collection.
            switch (FP.Color)
            {
                case  eColorCode.R :
                {
                _red.Add(FP);
                break;
                }
                case eColorCode.G:
                    {
                        _green.Add(FP);
                        break;
                    }
                case eColorCode.B:
                    {
                        _blue.Add(FP);
                        break;
                    }

            }
        }
        /// <summary>
        /// Each point goes through the single-point Add, so it also reaches its color sub-frame.
        /// </summary>
        public void Add(FeaturePointFrameColor frameColor)
        {
            foreach(FeaturePoint  FP in frameColor.Values )
            {
                Add(FP);
            }
        }

        public override string ToString()
        {
        string erg="";
        erg += _fid + ";";
            erg +=_cid+ ";";
            erg+=this.Count.ToString()+";";
            erg += _Sync.ToString();
            foreach(FeaturePoint  fp in this.Values)
            {
            erg +=";"+ fp.ToString();
            }

        return erg;
        }
    }
}
