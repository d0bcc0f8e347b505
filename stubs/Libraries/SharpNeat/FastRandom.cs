// Stand-in for SharpNeatLib.Maths.FastRandom (SharpNEAT): a seeded xorshift128 pseudo-random generator.
using System;

namespace SharpNeatLib.Maths
{
    /// <summary>
    /// Marsaglia's xorshift128 generator ("Xorshift RNGs", 2003) with its state hashed from the seed:
    /// the same seed always gives the same sequence.
    /// </summary>
    public class FastRandom
    {
        // The golden-ratio step between the seed words, so each state word hashes a different input.
        private const uint SeedStep = 0x9E3779B9;

        // 1 / 2^31: maps a 31-bit integer into [0, 1).
        private const double IntToUnit = 1.0 / 2147483648.0;

        private uint _x;
        private uint _y;
        private uint _z;
        private uint _w;

        /// <summary>Seeds from the system tick count.</summary>
        public FastRandom()
            : this(Environment.TickCount)
        {
        }

        /// <summary>Seeds with the given value.</summary>
        public FastRandom(int seed)
        {
            Reinitialise(seed);
        }

        /// <summary>Restarts the sequence from the given seed.</summary>
        public void Reinitialise(int seed)
        {
            // All four state words come from the seed, so seeds that differ by 1 give unrelated
            // sequences from the first value on.
            uint s = (uint)seed;
            _x = Scramble(s);
            s += SeedStep;
            _y = Scramble(s);
            s += SeedStep;
            _z = Scramble(s);
            s += SeedStep;
            _w = Scramble(s);

            // xorshift must not start from an all-zero state.
            if ((_x | _y | _z | _w) == 0)
            {
                _w = SeedStep;
            }
        }

        /// <summary>A value in [0, upperBound); upperBound must not be negative.</summary>
        public int Next(int upperBound)
        {
            if (upperBound < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(upperBound), upperBound, "upperBound must be >= 0");
            }

            return (int)(NextUnit() * upperBound);
        }

        /// <summary>A value in [lowerBound, upperBound); lowerBound must not exceed upperBound.</summary>
        public int Next(int lowerBound, int upperBound)
        {
            if (lowerBound > upperBound)
            {
                throw new ArgumentOutOfRangeException(nameof(upperBound), upperBound, "upperBound must be >= lowerBound");
            }

            long range = (long)upperBound - lowerBound;
            return (int)(lowerBound + (long)(NextUnit() * range));
        }

        /// <summary>A value in [0, 1).</summary>
        public double NextDouble()
        {
            return NextUnit();
        }

        private double NextUnit()
        {
            return (NextWord() & 0x7FFFFFFF) * IntToUnit;
        }

        // MurmurHash3's 32-bit finaliser: spreads every seed bit over the whole word, so seeds that
        // differ by 1 start far apart.
        private static uint Scramble(uint h)
        {
            h ^= h >> 16;
            h *= 0x85EBCA6B;
            h ^= h >> 13;
            h *= 0xC2B2AE35;
            h ^= h >> 16;
            return h;
        }

        private uint NextWord()
        {
            uint t = _x ^ (_x << 11);
            _x = _y;
            _y = _z;
            _z = _w;
            _w = _w ^ (_w >> 19) ^ (t ^ (t >> 8));
            return _w;
        }
    }
}
