/*
 * Stores one named, coloured body point's positions over time in a SortedList keyed by frame
 * number. On insertion, a point takes the stream's colour if it has none, and an unnumbered point
 * gets the next index as its frame number. ToString writes the name, colour, count and every point
 * separated by semicolons, and the string constructor reads that back. Connectors register here by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using OpenGL;

namespace PRIRONOR.DataStructures
{
    public class clsBPStream : SortedList
    {

        #region Variables, Properties

        private string _Name;
        private eColorCode _Color;

        public string Name { get { return _Name; } }
        public eColorCode Color { get { return _Color; } }
        private Hashtable _BodyConnectors = new Hashtable();
        #endregion

        #region Constructors

        public clsBPStream(string Name, eColorCode Color)
        {
            _Name = Name;
            _Color = Color;
        }

        public clsBPStream(string Name, eColorCode Color, float x, float y, float z)  // Constructor to create a clsBPStream with one BodyPoint
        {
            _Name = Name;
            _Color = Color;
            this.Add(new BodyPoint(x, y, z, Color, 0));
        }

        /// <summary>
        /// The split limit of 4 keeps all point texts together in values[3], which is then split
        /// into exactly NoBPs parts. Points use colons internally, so semicolons only separate
        /// points.
        /// </summary>
        public clsBPStream(string Input)    //Load BP data from string
        {
            string[] values = Input.Split(";".ToCharArray(), 4);

            _Name = values[0];
            _Color = (eColorCode)int.Parse(values[1]);
            int NoBPs = int.Parse(values[2]);

            if (NoBPs > 0)
            {
                string[] bp_Array = values[3].Split(";".ToCharArray(), NoBPs);

                // create all included BodyPoints and store in Hashtable
                foreach (string tempBPString in bp_Array)
                    this.Add(new BodyPoint(tempBPString, _Color));
            }
        }

        #endregion

        #region Access Methods - ToString

        public override string ToString()  //Output BP as string to file
        {
            string Seperator = ";";
            string Out_String;

            Out_String = _Name + Seperator + (int)_Color + Seperator + this.Count.ToString();

            foreach (BodyPoint tempBP in this.Values)
                Out_String += Seperator + tempBP.ToString();

            return Out_String;
        }

        #endregion

        public void newConnector(clsBPConnector BC)
        {
            _BodyConnectors.Add(BC.Name, BC);
        }

        /// <summary>
        /// An unnumbered point gets the current count as its frame number, so a stream keyed 0, 1,
        /// 2 stores it under 3. That key must be free, or SortedList.Add throws.
        /// </summary>
        public void Add(BodyPoint BP)
        {
            //Assign BP color as BP stream color if not already assigned to anything
            if (BP.Color == eColorCode.none)
                BP.Color = this._Color;
            //Check for index
            if (BP.fid == -1)
                BP.fid = this.Count;

            base.Add(BP.fid, BP);
        }

        /// <summary>
        /// The passed key is ignored and the point's frame number is used instead. A value that is
        /// not a BodyPoint is dropped without an error.
        /// </summary>
        public override void Add(object key, object value)
        {
            BodyPoint bp = value as BodyPoint;
            if (bp != null)
                base.Add(bp.fid, bp);
        }

        /// <summary>
        /// Never returns null. A missing frame yields a new BodyPoint for that frame number, so the
        /// key must convert to an int.
        /// </summary>
        public BodyPoint this[object key]
        {
            get
            {
                if (this.Contains(key))
                    return (BodyPoint)(base[key]);
                else
                    return new BodyPoint(int.Parse(key.ToString()));
            }
            set { base[key] = value; }
        }

        /// <summary>
        /// The push and pop keep the translation made by BodyPoint.Paint from shifting later
        /// drawing.
        /// </summary>
        public void Paint(int FrameID)
        {
            GL.glPushMatrix();

            if (this.ContainsKey(FrameID))
                this[FrameID].Paint();

            GL.glPopMatrix();
        }

    }
}
