// Stand-in for UnityEngine.Rect (Unity engine): 2D rectangle by position and size.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>2D rectangle defined by x, y, width and height.</summary>
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        private float _xMin;
        private float _yMin;
        private float _width;
        private float _height;

        public Rect(float x, float y, float width, float height)
        {
            _xMin = x;
            _yMin = y;
            _width = width;
            _height = height;
        }

        public float width
        {
            get { return _width; }
            set { _width = value; }
        }

        public float height
        {
            get { return _height; }
            set { _height = value; }
        }

        public Vector2 min
        {
            get { return new Vector2(xMin, yMin); }
            set
            {
                xMin = value.x;
                yMin = value.y;
            }
        }

        public Vector2 max
        {
            get { return new Vector2(xMax, yMax); }
            set
            {
                xMax = value.x;
                yMax = value.y;
            }
        }

        public float xMin
        {
            // With a negative width this gives the smaller edge, unlike Unity, which returns the
            // stored x; the same holds for yMin and height.
            get { return MathF.Min(_xMin, _xMin + _width); }
            set
            {
                float oldXMax = xMax;
                _xMin = value;
                _width = oldXMax - _xMin;
            }
        }

        public float yMin
        {
            get { return MathF.Min(_yMin, _yMin + _height); }
            set
            {
                float oldYMax = yMax;
                _yMin = value;
                _height = oldYMax - _yMin;
            }
        }

        public float xMax
        {
            // With a negative width this gives the larger edge, unlike Unity, which returns x plus
            // width; likewise yMax.
            get { return MathF.Max(_xMin, _xMin + _width); }
            set { _width = value - _xMin; }
        }

        public float yMax
        {
            get { return MathF.Max(_yMin, _yMin + _height); }
            set { _height = value - _yMin; }
        }

        public static bool operator ==(Rect lhs, Rect rhs)
        {
            return lhs._xMin == rhs._xMin && lhs._yMin == rhs._yMin && lhs._width == rhs._width && lhs._height == rhs._height;
        }

        public static bool operator !=(Rect lhs, Rect rhs) { return !(lhs == rhs); }

        public bool Equals(Rect other) { return this == other; }
        public override bool Equals(object other) { return other is Rect r && Equals(r); }
        public override int GetHashCode() { return _xMin.GetHashCode() ^ (_width.GetHashCode() << 2) ^ (_yMin.GetHashCode() >> 2) ^ (_height.GetHashCode() >> 1); }

        public override string ToString()
        {
            NumberFormatInfo nf = CultureInfo.InvariantCulture.NumberFormat;
            return "(x:" + _xMin.ToString("F2", nf) + ", y:" + _yMin.ToString("F2", nf) + ", width:" + _width.ToString("F2", nf) + ", height:" + _height.ToString("F2", nf) + ")";
        }
    }
}
