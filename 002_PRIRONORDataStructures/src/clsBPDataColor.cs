/*
 * Keeps the body point streams of one colour in a SortedList keyed by stream name. The colour
 * selects an RGB paint value at construction. Paint sets that colour once, then each stream draws
 * its point for the frame. getFrame takes one frame across all streams and returns it as a
 * clsBPFrame.
 */
using System.Collections.Generic;
using System.Collections;
using PRIRONOR.MathBase;
using OpenGL;


namespace PRIRONOR.DataStructures
{
    public class clsBPDataColor : SortedList
    {

        #region Variables, Properties

        protected eColorCode _Color;
        private vector3f _paintColor;

        public eColorCode Color { get { return _Color; } }
        #endregion

        #region Constructors

        public clsBPDataColor(eColorCode Color)
        {
            _Color = Color;
            InitializePaint();
        }
               
        #endregion


        public virtual void Add(clsBPStream BPStream)
        {
            base.Add(BPStream.Name, BPStream);
        }

        public clsBPStream this[string name]
        {
            get { return (clsBPStream)(base[name]); }
            set { base[name] = value; }
        }


        /// <summary>
        /// R, G and B map to full red, green and blue; any other code paints black.
        /// </summary>
        private void InitializePaint()
        {
            switch (_Color)
            {
                case eColorCode.R:
                    _paintColor = new vector3f(1f, 0f, 0f); 
                    break;
                case eColorCode.G:
                    _paintColor = new vector3f(0f, 1f, 0f); 
                    break;
                case eColorCode.B:
                    _paintColor = new vector3f(0f, 0f, 1f); 
                    break;
                default:
                    _paintColor = new vector3f(0f, 0f, 0f); 
                    break;
            }
        }

        /// <summary>
        /// Every stream contributes a point even when the frame is missing from it, because the
        /// stream indexer then returns a new point that holds only the frame number.
        /// </summary>
        public clsBPFrame getFrame(int frameID)
        {
            clsBPFrame cBPFrame = new clsBPFrame(frameID);

            foreach (clsBPStream cBPS in this.Values)
                cBPFrame.Add(cBPS.Name, (BodyPoint)cBPS[frameID]);

            return cBPFrame;
        }

        public virtual void Paint(int frameID)
        {
            GL.glColor3f(_paintColor.X, _paintColor.Y, _paintColor.Z);

            foreach (clsBPStream cBPStream in this.Values)
                cBPStream.Paint(frameID);
        }
    }
}
