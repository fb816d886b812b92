// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Matrix4x4, Color,
// Mathf, AnimationCurve). Not Unity's code: only the members the project, its example and its
// tests call; rotations and matrices are worked out with System.Numerics.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float aX, float aY)
        {
            x = aX;
            y = aY;
        }

        public static implicit operator Vector2(Vector3 aVector) => new Vector2(aVector.x, aVector.y);
        public static implicit operator Vector3(Vector2 aVector) => new Vector3(aVector.x, aVector.y, 0);
        /// <summary>
        /// Compares components exactly here, while Unity's Vector2 == counts vectors whose
        /// difference is below a small epsilon as equal.
        /// </summary>
        public static bool operator ==(Vector2 aLeft, Vector2 aRight) => aLeft.x == aRight.x && aLeft.y == aRight.y;
        public static bool operator !=(Vector2 aLeft, Vector2 aRight) => !(aLeft == aRight);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float aX, float aY, float aZ)
        {
            x = aX;
            y = aY;
            z = aZ;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public void Normalize()
        {
            float length = ToNumerics().Length();
            this = length > 1e-5f ? this / length : zero;
        }

        public void Scale(Vector3 aScale) => this = From(ToNumerics() * aScale.ToNumerics());
        public static Vector3 operator +(Vector3 aLeft, Vector3 aRight) => From(aLeft.ToNumerics() + aRight.ToNumerics());
        public static Vector3 operator -(Vector3 aLeft, Vector3 aRight) => From(aLeft.ToNumerics() - aRight.ToNumerics());
        public static Vector3 operator -(Vector3 aVector) => From(-aVector.ToNumerics());
        public static Vector3 operator *(Vector3 aVector, float aScale) => From(aVector.ToNumerics() * aScale);
        public static Vector3 operator *(float aScale, Vector3 aVector) => aVector * aScale;
        public static Vector3 operator /(Vector3 aVector, float aDivisor) => From(aVector.ToNumerics() / aDivisor);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
        internal Numerics.Vector3 ToNumerics() => new Numerics.Vector3(x, y, z);
        internal static Vector3 From(Numerics.Vector3 aVector) => new Vector3(aVector.X, aVector.Y, aVector.Z);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity => From(Numerics.Quaternion.Identity);

        /// <summary>
        /// Rotates about z, then x, then y, as Unity does.
        /// </summary>
        public static Quaternion Euler(Vector3 aEuler) => From(Numerics.Quaternion.CreateFromYawPitchRoll(aEuler.y * Mathf.Deg2Rad, aEuler.x * Mathf.Deg2Rad, aEuler.z * Mathf.Deg2Rad));

        /// <summary>
        /// The rotation that turns forward (z) to aForward, keeping up (y) above it.
        /// </summary>
        public static Quaternion LookRotation(Vector3 aForward)
        {
            // A zero forward, or one straight along y, leaves a zero vector that Normalize turns
            // into NaN components here, while Unity returns a finite rotation (identity for a zero
            // vector); this stub also takes no up argument.
            Numerics.Vector3 forward = Numerics.Vector3.Normalize(aForward.ToNumerics());
            Numerics.Vector3 right = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(Numerics.Vector3.UnitY, forward));
            Numerics.Vector3 up = Numerics.Vector3.Cross(forward, right);
            return From(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(
                right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, forward.X, forward.Y, forward.Z, 0, 0, 0, 0, 1)));
        }

        /// <summary>
        /// The angles that Euler turns back into this rotation, each from 0 to 360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                float angleX = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
                float angleY = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float angleZ = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(angleX), Degrees(angleY), Degrees(angleZ));
            }
        }

        public static Quaternion operator *(Quaternion aLeft, Quaternion aRight) => From(aLeft.ToNumerics() * aRight.ToNumerics());
        public static Vector3 operator *(Quaternion aRotation, Vector3 aPoint) => Vector3.From(Numerics.Vector3.Transform(aPoint.ToNumerics(), aRotation.ToNumerics()));
        internal Numerics.Quaternion ToNumerics() => new Numerics.Quaternion(x, y, z, w);
        private static Quaternion From(Numerics.Quaternion aRotation) => new Quaternion { x = aRotation.X, y = aRotation.Y, z = aRotation.Z, w = aRotation.W };
        private static float Degrees(float aRadians) => (aRadians / Mathf.Deg2Rad % 360 + 360) % 360;
    }

    public struct Matrix4x4
    {
        // Held as System.Numerics holds it: the transpose, for row vectors.
        private Numerics.Matrix4x4 _transposed;

        public static Matrix4x4 identity => new Matrix4x4 { _transposed = Numerics.Matrix4x4.Identity };

        public static Matrix4x4 TRS(Vector3 aPosition, Quaternion aRotation, Vector3 aScale)
        {
            return new Matrix4x4
            {
                _transposed = Numerics.Matrix4x4.CreateScale(aScale.ToNumerics())
                    * Numerics.Matrix4x4.CreateFromQuaternion(aRotation.ToNumerics())
                    * Numerics.Matrix4x4.CreateTranslation(aPosition.ToNumerics())
            };
        }

        public static Matrix4x4 operator *(Matrix4x4 aLeft, Matrix4x4 aRight) => new Matrix4x4 { _transposed = aRight._transposed * aLeft._transposed };
        /// <summary>
        /// Does no divide by w here, so this works like Unity's MultiplyPoint3x4, whereas Unity's
        /// MultiplyPoint divides by w, which matters only for projective matrices.
        /// </summary>
        public Vector3 MultiplyPoint(Vector3 aPoint) => Vector3.From(Numerics.Vector3.Transform(aPoint.ToNumerics(), _transposed));
    }

    /// <summary>
    /// As a record struct, == and Equals compare the four floats exactly here; Unity's Color == is
    /// approximate.
    /// </summary>
    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;

        public static float MoveTowards(float aCurrent, float aTarget, float aMaxDelta) => Math.Abs(aTarget - aCurrent) <= aMaxDelta ? aTarget : aCurrent + Math.Sign(aTarget - aCurrent) * aMaxDelta;
    }

    /// <summary>
    /// Only the eased curve between two keys that EaseInOut makes.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        private float _timeStart;
        private float _valueStart;
        private float _timeEnd;
        private float _valueEnd;

        public static AnimationCurve EaseInOut(float aTimeStart, float aValueStart, float aTimeEnd, float aValueEnd) => new AnimationCurve { _timeStart = aTimeStart, _valueStart = aValueStart, _timeEnd = aTimeEnd, _valueEnd = aValueEnd };

        public float Evaluate(float aTime)
        {
            float t = Math.Clamp((aTime - _timeStart) / (_timeEnd - _timeStart), 0, 1);
            return _valueStart + (_valueEnd - _valueStart) * t * t * (3 - 2 * t);
        }
    }
}
