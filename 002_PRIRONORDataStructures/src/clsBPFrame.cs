/*
 * Holds the body points of one frame keyed by stream name, as built by clsBPDataColor.getFrame. A
 * missing name reads as null, and a repeated name throws on Add.
 */
using System.Collections.Generic;
using System.Collections;

namespace PRIRONOR.DataStructures
{
    public class clsBPFrame : SortedList
    {
        private int _frameID;
        public int FrameID { get { return _frameID; } }

        public clsBPFrame(int frameID)
        {
            _frameID = frameID;
        }


        public BodyPoint this[string name]
        {
            get { return (BodyPoint)(base[name]); }
            set { base[name] = value; }
        }

        public void Add(string name, BodyPoint BP)
        {
            base.Add(name, BP);
        }
    }
}
