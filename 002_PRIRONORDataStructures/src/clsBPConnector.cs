/*
 * Links two, three or four body point streams into one segment and measures that segment per
 * frame. With four streams each end is the midpoint of a pair. With three, the first end is a
 * single point and the second is a midpoint. With two, both ends are single points, and _BPs
 * records which layout applies. The constructors taking streams register the connector with each
 * stream, and the string constructor looks up stream names in a name-keyed list such as clsBPData.
 * calcLength feeds ConnectorQuality, which rates the change in length against frame 0 using the
 * elasticity, and Paint draws the same segment as a cylinder.
 */
using System;
using System.Collections.Generic;
using PRIRONOR.MathBase;
using OpenGL;
using System.Collections;



namespace PRIRONOR.DataStructures
{
    public class clsBPConnector
    {
        #region Variables, Properties

        private string _name;
        private int _BPs;
        private float _elasticity;

        public string Name { get { return _name; } }
        public float Elasticity { get { return _elasticity; } }

        /// <summary>
        /// Slots not used by the chosen layout keep these nameless placeholders, so ToString has a
        /// name to write for each of the four slots in the two- and three-stream layouts.
        /// </summary>
        private clsBPStream _BP1a = new clsBPStream("", eColorCode.none);
        private clsBPStream _BP2a = new clsBPStream("", eColorCode.none);
        private clsBPStream _BP1b = new clsBPStream("", eColorCode.none);
        private clsBPStream _BP2b = new clsBPStream("", eColorCode.none);
        /// <summary>
        /// _baselength is the frame-0 length that quality is measured against. _mh and _ml are the
        /// slopes for stretching and shrinking, and setBaseLength recomputes them.
        /// </summary>
        private float _baselength = 0;
        private float _mh = 1;
        private float _ml = -1;

        #endregion


        #region Constructors

        public clsBPConnector(string name, clsBPStream BP1, clsBPStream BP2, float elasticity)
        {
            _name = name;
            _BP1a = BP1;
            _BP2a = BP2;

            _BPs = 2;

            _elasticity = elasticity;

            _BP1a.newConnector(this);
            _BP2a.newConnector(this);
        }

        public clsBPConnector(string name, clsBPStream BP1, clsBPStream BP2a, clsBPStream BP2b, float elasticity)
        {
            _name = name;
            _BP1a = BP1;
            _BP2a = BP2a;
            _BP2b = BP2b;

            _BPs = 3;

            _elasticity = elasticity;

            _BP1a.newConnector(this);
            _BP2a.newConnector(this);
            _BP2b.newConnector(this);
        }

        public clsBPConnector(string name, clsBPStream BP1a, clsBPStream BP1b, clsBPStream BP2a, clsBPStream BP2b, float elasticity)
        {
            _name = name;
            _BP1a = BP1a;
            _BP1b = BP1b;
            _BP2a = BP2a;
            _BP2b = BP2b;

            _BPs = 4;

            _elasticity = elasticity;

            _BP1a.newConnector(this);
            _BP1b.newConnector(this);
            _BP2a.newConnector(this);
            _BP2b.newConnector(this);
        }

        /// <summary>
        /// Reads "name;elasticity;count;n1;n2;n3;n4", the layout ToString writes, with the four
        /// slots in the order BP1a, BP1b, BP2a, BP2b. Slot positions are fixed, so the three-stream
        /// layout skips names[1] and the two-stream layout takes names[0] and names[2]. Unlike the
        /// other constructors, this one does not register the connector with the streams.
        /// </summary>
        public clsBPConnector(string Input, SortedList _clsBPStreams)
        {
            string[] values = Input.Split(";".ToCharArray(), 4);

            _name = values[0];
            _elasticity = float.Parse(values[1]);
            _BPs = int.Parse(values[2]);

            string[] names = values[3].Split(";".ToCharArray(), 4);

            // A count other than 2, 3 or 4 leaves all four placeholders in place.
            switch (_BPs)
            {
                // [4] : name1:BPa1, name2:BPb1, name3:BPa2, name4:BPb2
                case 4:
                    _BP1a = (clsBPStream)_clsBPStreams[names[0]];
                    _BP1b = (clsBPStream)_clsBPStreams[names[1]];
                    _BP2a = (clsBPStream)_clsBPStreams[names[2]];
                    _BP2b = (clsBPStream)_clsBPStreams[names[3]];
                    break;
                // [3] : name1:BPa1, name2:BPa2, name3:BPb2
                case 3:
                    _BP1a = (clsBPStream)_clsBPStreams[names[0]];
                    _BP2a = (clsBPStream)_clsBPStreams[names[2]];
                    _BP2b = (clsBPStream)_clsBPStreams[names[3]];
                    break;
                // [2] : name1:BP1, name2:BP2
                case 2:
                    _BP1a = (clsBPStream)_clsBPStreams[names[0]];
                    _BP2a = (clsBPStream)_clsBPStreams[names[2]];
                    break;
                default: break;
            }
        }

        #endregion

        #region Access Methods - ToString

        public override string ToString()
        {
            string sep = ";";

            return _name + sep + _elasticity + sep + _BPs + sep + _BP1a.Name + sep + _BP1b.Name + sep + _BP2a.Name + sep + _BP2b.Name;
        }

        #endregion


        #region Methods

        
        /// <summary>
        /// Positions are divided by 1000 before measuring. A result of -1 means a needed point is
        /// Invalid, so a real length is never negative. A pair becomes its midpoint a + (b - a) /
        /// 2: a1 (1000,0,0) and b1 (3000,0,0) scale to (1,0,0) and (3,0,0), which gives x1 (2,0,0).
        /// A frame absent from a stream yields a new BodyPoint that holds only its frame number.
        /// </summary>
        public float calcLength(int FrameID)
        {
            vector3f _x1;
            vector3f _x2;
            vector3f _a1;
            vector3f _a2;
            vector3f _b1;
            vector3f _b2;

            switch (_BPs)
            {
                // [4] : name1:BPa1, name2:BPb1, name3:BPa2, name4:BPb2
                case 4:
                    _a1 = (vector3f)_BP1a[FrameID] / 1000;
                    if (_a1.Type == eVecType.Invalid) return -1;
                    _b1 = (vector3f)_BP1b[FrameID] / 1000;
                    if (_b1.Type == eVecType.Invalid) return -1;
                                        
                    _x1 = _a1 + ((_b1 - _a1) / 2);

                    _a2 = (vector3f)_BP2a[FrameID] / 1000;
                    if (_a2.Type == eVecType.Invalid) return -1;
                    _b2 = (vector3f)_BP2b[FrameID] / 1000;
                    if (_b2.Type == eVecType.Invalid) return -1;

                    _x2 = _a2 + ((_b2 - _a2) / 2);
                    break;
                // [3] : name1:BPa1, name2:BPa2, name3:BPb2
                case 3:
                    _x1 = (vector3f)_BP1a[FrameID] / 1000;
                    if (_x1.Type == eVecType.Invalid) return -1;
                    
                    _a2 = (vector3f)_BP2a[FrameID] / 1000;
                    if (_a2.Type == eVecType.Invalid) return -1;
                    
                    _b2 = (vector3f)_BP2b[FrameID] / 1000;
                    if (_b2.Type == eVecType.Invalid) return -1;
                    
                    _x2 = _a2 + ((_b2 - _a2) / 2);
                    break;
                // [2] : name1:BP1, name2:BP2
                case 2:
                // Any count other than 3 or 4 is measured as the two-point layout.
                default:
                    _x1 = (vector3f)_BP1a[FrameID] / 1000;
                    if (_x1.Type == eVecType.Invalid) return -1;
                    _x2 = (vector3f)_BP2a[FrameID] / 1000;
                    if (_x2.Type == eVecType.Invalid) return -1;
                    break;
            }

            return (_x1 - _x2).length;
        }

        /// <summary>
        /// Keeps the previous base length when frame 0 cannot be measured. With base 2 and
        /// elasticity 1.25, mh is 1 / 2.5 = 0.4 and ml is -1 / (2 * 0.2) = -2.5.
        /// </summary>
        private void setBaseLength(int frameID)
        {
            float lnew = calcLength(0);

            if (lnew >= 0)
                _baselength = lnew;

            try
            {
                _mh = 1 / (_baselength * _elasticity);
                _ml = -1 / (_baselength * (1 - 1 / _elasticity));
            }
            catch { }
        }
       
        /// <summary>
        /// Returns -1 when the length cannot be measured, otherwise max of both slopes times the
        /// length change against the base length from frame 0; e.g. base 1, elasticity 2 gives
        /// mh 0.5, ml -2, so length 1.2 scores 0.1 and length 0.9 scores 0.2.
        /// </summary>
        public float ConnectorQuality(int FrameID)
        {
            // The base length is refreshed from frame 0 on every call, so results follow any
            // change to the frame-0 points.
            setBaseLength(0);
            float lnew = calcLength(FrameID);

            if (lnew < 0)
                return -1;
            else
                return Math.Max(_ml * lnew - _ml * _baselength, _mh * lnew - _mh * _baselength);

        }

        #endregion

        #region Paint

        /// <summary>
        /// Builds the endpoints the same way calcLength does and returns without drawing when any
        /// needed point is Invalid. The cylinder has radius 0.03 and runs between the scaled
        /// endpoints.
        /// </summary>
        public void Paint(int FrameID)
        {
            vector3f _x1;
            vector3f _x2;
            vector3f _a1;
            vector3f _a2;
            vector3f _b1;
            vector3f _b2;

            switch (_BPs)
            {
                // [4] : name1:BPa1, name2:BPb1, name3:BPa2, name4:BPb2
                case 4:
                    _a1 = (vector3f)_BP1a[FrameID] / 1000;
                    if (_a1.Type == eVecType.Invalid) return;
                    _b1 = (vector3f)_BP1b[FrameID] / 1000;
                    if (_b1.Type == eVecType.Invalid) return;

                    _x1 = _a1 + ((_b1 - _a1) / 2);

                    _a2 = (vector3f)_BP2a[FrameID] / 1000;
                    if (_a2.Type == eVecType.Invalid) return;
                    _b2 = (vector3f)_BP2b[FrameID] / 1000;
                    if (_b2.Type == eVecType.Invalid) return;

                    _x2 = _a2 + ((_b2 - _a2) / 2);
                    break;
                // [3] : name1:BPa1, name2:BPa2, name3:BPb2
                case 3:
                    _x1 = (vector3f)_BP1a[FrameID] / 1000;
                    if (_x1.Type == eVecType.Invalid) return;

                    _a2 = (vector3f)_BP2a[FrameID] / 1000;
                    if (_a2.Type == eVecType.Invalid) return;

                    _b2 = (vector3f)_BP2b[FrameID] / 1000;
                    if (_b2.Type == eVecType.Invalid) return;

                    _x2 = _a2 + ((_b2 - _a2) / 2);
                    break;
                // [2] : name1:BP1, name2:BP2
                case 2:
                default:
                    _x1 = (vector3f)_BP1a[FrameID] / 1000;
                    if (_x1.Type == eVecType.Invalid) return;
                    _x2 = (vector3f)_BP2a[FrameID] / 1000;
                    if (_x2.Type == eVecType.Invalid) return;
                    break;
            }

            OpenGL.WGL.drawCylinder(0.03f, _x1, _x2, 16, new vector3f(0, 0, 0));
        }

        #endregion


    }
}
