/*
 * Tests vector3f and vector2f arithmetic and length, and the rule that an unset operand makes the
 * result invalid.
 */
using PRIRONOR.MathBase;
using Xunit;

namespace PRIRONOR.Tests
{
    public class VectorTests
    {
        [Fact]
        public void Vector3fProductsLengthAndOperators()
        {
            vector3f a = new vector3f(1, 2, 3);
            vector3f b = new vector3f(4, 5, 6);

            // 1·4 + 2·5 + 3·6 = 32. The * operator between two vectors gives the same scalar.
            Assert.Equal(32f, a.dot(b));
            Assert.Equal(32f, a * b);
            vector3f cross = a.cross(b);
            // (2·6 − 3·5, 3·4 − 1·6, 1·5 − 2·4) = (−3, 6, −3).
            Assert.Equal(new[] { -3f, 6f, -3f }, new[] { cross.X, cross.Y, cross.Z });
            vector3f sum = a + b, difference = b - a, scaled = a * 2, divided = b / 2;
            Assert.Equal(new[] { 5f, 7f, 9f }, new[] { sum.X, sum.Y, sum.Z });
            Assert.Equal(new[] { 3f, 3f, 3f }, new[] { difference.X, difference.Y, difference.Z });
            Assert.Equal(new[] { 2f, 4f, 6f }, new[] { scaled.X, scaled.Y, scaled.Z });
            Assert.Equal(new[] { 2f, 2.5f, 3f }, new[] { divided.X, divided.Y, divided.Z });
            // The operators return new vectors and leave a unchanged.
            Assert.Equal(new[] { 1f, 2f, 3f }, new[] { a.X, a.Y, a.Z });

            vector3f c = new vector3f(3, 0, 4);
            Assert.Equal(5f, c.length);
            // Setting length rescales along the same direction: (3, 0, 4) has length 5, and length
            // 10 doubles each part to (6, 0, 8).
            c.length = 10;
            Assert.Equal(new[] { 6f, 0f, 8f }, new[] { c.X, c.Y, c.Z });
        }

        [Fact]
        public void AnInvalidOperandMakesTheResultInvalid()
        {
            vector3f unset = new vector3f();
            vector3f valid = new vector3f(1, 1, 1);
            Assert.Equal(eVecType.Invalid, unset.Type);
            Assert.Equal(eVecType.Valid, valid.Type);
            Assert.Equal(eVecType.Invalid, (valid + unset).Type);
            Assert.Equal(eVecType.Invalid, (valid - unset).Type);
            Assert.Equal(eVecType.Invalid, valid.cross(unset).Type);
            Assert.Equal(eVecType.Invalid, (unset * 2).Type);
            Assert.Equal(eVecType.Invalid, (unset / 2).Type);
            // Copying an invalid vector keeps it invalid.
            Assert.Equal(eVecType.Invalid, new vector3f(unset).Type);

            // Setting a single component is enough to make the vector valid.
            unset.Y = 1;
            Assert.Equal(eVecType.Valid, unset.Type);
        }

        [Fact]
        public void Vector2fProductsLengthAndOperators()
        {
            vector2f a = new vector2f(3, 4);
            vector2f b = new vector2f(1, 2);
            // 3·1 + 4·2 = 11, and (3, 4) has length 5.
            Assert.Equal(11f, a.dot(b));
            Assert.Equal(11f, a * b);
            Assert.Equal(5f, a.length);
            vector2f sum = a + b, difference = a - b;
            Assert.Equal(new[] { 4f, 6f }, new[] { sum.X, sum.Y });
            Assert.Equal(new[] { 2f, 2f }, new[] { difference.X, difference.Y });
        }
    }
}
