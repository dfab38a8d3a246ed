/*
 * Serializable, mutable 2D float vector that offers component access, a dot product, a length and
 * component-wise add and subtract operators.
 */
using System;

namespace PRIRONOR.MathBase
{
    [System.Serializable]
    public class vector2f
    {
        
		/// <summary>
		/// An instance built with the empty constructor keeps these values, so it is (-1, -1)
		/// rather than the origin.
		/// </summary>
		protected float _X = -1, _Y = -1;					// vec2 position

		public vector2f(){}							// constructor with no vector
		public vector2f(vector2f vec) {             // copy constructor
			_X = vec._X;
			_Y = vec._Y; 
		}
		public vector2f(float X, float Y){			// constructor with vector
			_X = X;
			_Y = Y;
		}

		public float X { get { return _X; } 
            set { _X = value; } 
        }
		public float Y { get { return _Y; }
            set { _Y = value; } 
        }
		
		// compute dot-product for two vectors
		public float dot(vector2f v) {
			// For example, (1, 2) dot (3, 4) gives 3 + 8 = 11.
			return ((float)_X) * v._X + _Y * v._Y;
		}

        public float length
        {
            get 
            { 
                // For (3, 4) this is sqrt(9 + 16) = 5.
                return (float) System.Math.Sqrt(_X*_X+_Y*_Y); 
            }
        }

		// operator overloading functions
		public static float operator *(vector2f v1, vector2f v2) { return v1.dot(v2); }		// dot-vec2
		/// <summary>
		/// Both operators build a new vector, so neither operand is modified.
		/// </summary>
		public static vector2f operator -(vector2f v1, vector2f v2) { return new vector2f(v1._X - v2._X, v1._Y - v2._Y); }	// vec-vec2
		public static vector2f operator +(vector2f v1, vector2f v2) { return new vector2f(v1._X + v2._X, v1._Y + v2._Y); }	// vec+vec2
        
    }
}
