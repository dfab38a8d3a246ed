using System;

namespace PRIRONOR.MathBase
{
	//Enumerator for the validity of our vec3 
	public enum eVecType
	{
		/// <summary>
		/// Invalid must stay below Valid: the operators take the Math.Min of the two flags, so any
		/// invalid operand makes the result invalid.
		/// </summary>
		Invalid	= -1,
		Valid	=  0
	};
	
	// basic vector-class
	public	class vector3f
	{
		/// <summary>
		/// (-1, -1, -1) is only a placeholder; Type reports Invalid until a coordinate is set or a
		/// three-value constructor is used.
		/// </summary>
		protected	float	_X = -1f, _Y = -1f, _Z = -1f;					// vec3 position
		protected	eVecType _Type = eVecType.Invalid;					// Validity Flag

		public vector3f() {}							// constructor with no vector
		public vector3f(vector3f vec) {					// copy constructor
			_X = vec._X;
			_Y = vec._Y; 
			_Z = vec._Z; 
			// Copies the flag as well, so a copy of an unset vector stays invalid.
			_Type = vec._Type;
		}
		public vector3f(float X, float Y, float Z) {	// constructor with vector
			_X = X;
			_Y = Y;
			_Z = Z;
			_Type = eVecType.Valid;
		}
		public vector3f(float X, float Y, float Z, eVecType Type) {	// constructor with vector
			_X = X;
			_Y = Y;
			_Z = Z;
			_Type = Type;
		}

		// get the vec3-type
		public eVecType Type { get { return _Type; } }
		// get or set the x-value
		public float X { get { return _X; } set { _X = value; _Type = eVecType.Valid;} }
		// get or set the y-value
		public float Y { get { return _Y; } set { _Y = value; _Type = eVecType.Valid;} }
		// get or set the z-value
		public float Z { get { return _Z; } set { _Type = eVecType.Valid; _Z = value; } }

		// compute dot-product of two vectors
		public float dot(vector3f v) {
			return ((float)_X) * v._X + _Y * v._Y + _Z * v._Z;
		}

		// compute cross-product of two vectors
		public vector3f cross(vector3f v) {
			return new vector3f(  _Y*v._Z - _Z*v._Y,
                                -(_X*v._Z - _Z*v._X),
								  _X*v._Y - _Y*v._X, (eVecType)Math.Min((int)_Type,(int)v._Type));
		}

		// determine geometric length of the vector
		public float length {
			get { return (float) Math.Sqrt(_X*_X+_Y*_Y+_Z*_Z); }
			// Rescales in place while keeping direction and flag, e.g. (3, 0, 4) set to 10 becomes
			// (6, 0, 8). A zero-length vector divides 0 by 0 and gets NaN coordinates.
			set { vector3f v = this / this.length * value; _X = v._X; _Y = v._Y; _Z =v._Z; }
		}
		public vector3f scale(float scale) { return this * scale; }	// scaling according to scalar value

		// operator overloading functions
		public static float operator *(vector3f v1, vector3f v2) { return v1.dot(v2); }		// dot-vec3
		/// <summary>
		/// Reads through the getters but passes the flag explicitly, so scaling never marks an
		/// invalid vector valid.
		/// </summary>
		public static vector3f operator *(vector3f v1, float f) { return new vector3f(v1.X*f, v1.Y*f, v1.Z*f, v1._Type); } // vec3-scalar
		public static vector3f operator -(vector3f v1, vector3f v2) { return new vector3f(v1._X - v2._X, v1._Y - v2._Y, v1._Z - v2._Z, (eVecType) Math.Min((int)v1._Type,(int)v2._Type)); }	// vec-vec3
		public static vector3f operator +(vector3f v1, vector3f v2) { return new vector3f(v1._X + v2._X, v1._Y + v2._Y, v1._Z + v2._Z, (eVecType)Math.Min((int)v1._Type,(int)v2._Type)); }	// vec+vec3
		public static vector3f operator /(vector3f v1, float div) { return new vector3f(v1._X / div, v1._Y / div, v1._Z / div, v1._Type); }	// vec/scalar
	}
}
