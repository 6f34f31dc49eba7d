using System;

namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// Microsoft Binary Format single-precision numbers, the float format of Metastock files.
    /// Both formats keep a 23-bit mantissa with a hidden leading bit; they differ in layout and
    /// bias. IEEE: sign in bit 31, exponent (bias 127) in bits 23-30. MBF: exponent (bias 129) in
    /// bits 24-31, sign in bit 23. An MBF exponent of 0 means zero.
    /// </summary>
    internal static class Mbf
    {
        public static float Read(byte[] buffer, int offset)
        {
            uint mbf = BitConverter.ToUInt32(buffer, offset);
            uint exponent = mbf >> 24;
            // Exponents 1 and 2 are below the smallest normal IEEE number and read as zero.
            if (exponent <= 2)
            {
                return 0f;
            }

            uint ieee = ((mbf & 0x00800000) << 8) | ((exponent - 2) << 23) | (mbf & 0x007FFFFF);
            return BitConverter.ToSingle(BitConverter.GetBytes(ieee), 0);
        }

        public static void Write(byte[] buffer, int offset, float value)
        {
            uint ieee = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
            uint exponent = (ieee >> 23) & 0xFF;
            uint mbf = 0;
            // Zero and subnormal numbers are written as zero.
            if (exponent != 0)
            {
                // IEEE exponents 254 and 255 (the largest numbers, infinity and NaN) do not fit.
                if (exponent > 253)
                {
                    throw new OverflowException("MBF: " + value);
                }

                mbf = ((exponent + 2) << 24) | ((ieee >> 8) & 0x00800000) | (ieee & 0x007FFFFF);
            }

            Buffer.BlockCopy(BitConverter.GetBytes(mbf), 0, buffer, offset, 4);
        }
    }
}
