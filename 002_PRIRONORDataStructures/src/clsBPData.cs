/*
 * Holds a whole body point recording. Every stream is keyed by name in the inherited list and also
 * appears in a red, green or blue sublist, and the connectors sit in a table keyed by connector
 * name. Load and Save share one text layout: stream count, connector count, one line per stream,
 * then one line per connector. Connectors are read after all streams because their lines refer to
 * streams by name. Painting goes through the colour sublists and then the connectors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using PRIRONOR.MathBase;


namespace PRIRONOR.DataStructures
{
    public class clsBPData : clsBPDataColor // SortedList
    {
        // color dependend clsBPStream sublists
        private clsBPDataColor _red = new clsBPDataColor(eColorCode.R);
        private clsBPDataColor _green = new clsBPDataColor(eColorCode.G);
        private clsBPDataColor _blue = new clsBPDataColor(eColorCode.B);

        private Hashtable _Connectors = new Hashtable();

        /// <summary>
        /// Gives the smallest first frame key over all streams, or -1 when there are no streams.
        /// Every stream must hold at least one point, because GetKey(0) on an empty stream throws.
        /// </summary>
        public int FirstFrame
        {
            get
            {
                int minFrame = -1;
                foreach (clsBPStream tempBodyStream in this.Values)
                {
                    if (minFrame == -1)
                        minFrame = (int)tempBodyStream.GetKey(0);
                    else
                        minFrame = Math.Min(minFrame, (int)tempBodyStream.GetKey(0));
                }
                return minFrame;
            }
        }

        /// <summary>
        /// Gives the largest last frame key over all streams, or -1 when there are none. Streams
        /// spanning frames 0 to 40 and 5 to 60 give 60.
        /// </summary>
        public int LastFrame
        {
            get
            {
                int maxFrame = -1;
                foreach (clsBPStream tempBodyStream in this.Values)
                {
                    if (maxFrame == -1)
                        maxFrame = (int)tempBodyStream.GetKey(tempBodyStream.Count - 1);
                    else
                        maxFrame = Math.Max(maxFrame, (int)tempBodyStream.GetKey(tempBodyStream.Count - 1));
                }
                return maxFrame;
            }
        }

        #region Constructors

        public clsBPData() : base(eColorCode.none) { }  //Create an empty feature point data

        public clsBPData(string Filename) : base(eColorCode.none)    //Load feature point data from file
        {
            Load(Filename);
        }
        #endregion

        #region File Access
        // eventhandler for "Loaded"
        public event EventHandler Loaded;

        /// <summary>
        /// Clears all lists first, so a read that fails partway leaves partial data and raises no
        /// Loaded event. The reader is closed in either case.
        /// </summary>
        public void Load(string Filename)
        {
            this.Clear();

            StreamReader reader = new StreamReader(Filename);

            try
            {
                int noStreams = int.Parse(reader.ReadLine());
                int noConnectors = int.Parse(reader.ReadLine());

                for (int s = 0; s < noStreams; s++)
                    this.Add(new clsBPStream(reader.ReadLine()));

                for (int c = 0; c < noConnectors; c++)
                {
                    clsBPConnector newConnector = new clsBPConnector(reader.ReadLine(), this);
                    _Connectors.Add(newConnector.Name, newConnector);
                }
            }
            finally
            {
                reader.Close();
            }

            OnLoaded();


        }

        private void OnLoaded()
        {
            if (Loaded != null)
                Loaded(this, new EventArgs());
        }


        /// <summary>
        /// The colour sublists and connectors are emptied along with the main list. Otherwise a
        /// reload would add streams already present in a sublist, and the duplicate names would
        /// throw.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            _Connectors.Clear();
            _red.Clear();
            _green.Clear();
            _blue.Clear();
        }

        /// <summary>
        /// Writes the layout that Load reads. Connector lines follow the Hashtable's enumeration
        /// order.
        /// </summary>
        public void Save(string Filename)
        {
            System.IO.StreamWriter sw = new StreamWriter(Filename);

            sw.WriteLine(this.Count.ToString());
            sw.WriteLine(_Connectors.Count.ToString());

            foreach (clsBPStream tempBPStream in this.Values)
                sw.WriteLine(tempBPStream.ToString());

            foreach (clsBPConnector tempBPConnector in _Connectors.Values)
                sw.WriteLine(tempBPConnector.ToString());
            
            sw.Close();
        }

        #endregion


        public clsBPDataColor DataRed { get { return _red; } }
        public clsBPDataColor DataGreen { get { return _green; } }
        public clsBPDataColor DataBlue { get { return _blue; } }

        
        /// <summary>
        /// The main list is filled first, so a duplicate name throws before any sublist changes. A
        /// stream of colour none goes only into the main list.
        /// </summary>
        public override void Add(clsBPStream BPStream)
        {
            base.Add(BPStream);

            switch (BPStream.Color)
            {
                case eColorCode.R:
                    _red.Add(BPStream);
                    break;
                case eColorCode.G:
                    _green.Add(BPStream);
                    break;
                case eColorCode.B:
                    _blue.Add(BPStream);
                    break;
            }
        }

        public void Add(clsBPConnector BPConnector)
        {
            _Connectors.Add(BPConnector.Name, BPConnector);
        }

        /// <summary>
        /// Only the colour sublists are painted, so streams of colour none are not drawn.
        /// Connectors are drawn after the points.
        /// </summary>
        public override void Paint(int frameID)
        {
            _red.Paint(frameID);
            _green.Paint(frameID);
            _blue.Paint(frameID);

            foreach (clsBPConnector cBPC in _Connectors.Values)
                cBPC.Paint(frameID);
        }
    }
}
