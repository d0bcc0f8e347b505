// Stand-in helper (no Unity counterpart): a minimal PNG writer and reader (zlib via System.IO.Compression) for ImageConversion.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>Writes 8-bit RGBA PNGs and reads non-interlaced 8-bit PNGs (grey, grey+alpha, RGB, RGBA, palette).</summary>
    internal static class PngCodec
    {
        private static readonly byte[] _signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] _crcTable;

        public static byte[] Encode(int width, int height, Color[] pixels)
        {
            // Rows are stored top-down in PNG; Unity's pixel rows go bottom-up.
            byte[] raw = new byte[height * (1 + width * 4)];
            int offset = 0;
            for (int row = height - 1; row >= 0; row--)
            {
                raw[offset++] = 0;
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[row * width + x];
                    raw[offset++] = ToByte(c.r);
                    raw[offset++] = ToByte(c.g);
                    raw[offset++] = ToByte(c.b);
                    raw[offset++] = ToByte(c.a);
                }
            }

            using (MemoryStream output = new MemoryStream())
            {
                output.Write(_signature, 0, _signature.Length);
                byte[] header = new byte[13];
                WriteInt(header, 0, width);
                WriteInt(header, 4, height);
                header[8] = 8;
                header[9] = 6;
                WriteChunk(output, "IHDR", header);
                WriteChunk(output, "IDAT", Compress(raw));
                WriteChunk(output, "IEND", new byte[0]);
                return output.ToArray();
            }
        }

        public static bool TryDecode(byte[] data, out int width, out int height, out Color[] pixels)
        {
            width = 0;
            height = 0;
            pixels = null;
            if (data == null || data.Length < 8)
            {
                return false;
            }

            for (int i = 0; i < 8; i++)
            {
                if (data[i] != _signature[i])
                {
                    return false;
                }
            }

            int bitDepth = 0;
            int colorType = 0;
            int interlace = 0;
            byte[] palette = null;
            byte[] paletteAlpha = null;
            MemoryStream compressed = new MemoryStream();
            int position = 8;
            while (position + 8 <= data.Length)
            {
                int length = ReadInt(data, position);
                string type = Encoding.ASCII.GetString(data, position + 4, 4);
                int start = position + 8;
                if (length < 0 || start + length > data.Length)
                {
                    return false;
                }

                if (type == "IHDR")
                {
                    width = ReadInt(data, start);
                    height = ReadInt(data, start + 4);
                    bitDepth = data[start + 8];
                    colorType = data[start + 9];
                    interlace = data[start + 12];
                }
                else if (type == "PLTE")
                {
                    palette = new byte[length];
                    Array.Copy(data, start, palette, 0, length);
                }
                else if (type == "tRNS")
                {
                    paletteAlpha = new byte[length];
                    Array.Copy(data, start, paletteAlpha, 0, length);
                }
                else if (type == "IDAT")
                {
                    compressed.Write(data, start, length);
                }
                else if (type == "IEND")
                {
                    break;
                }

                position = start + length + 4;
            }

            int channels = colorType == 0 ? 1 : colorType == 2 ? 3 : colorType == 3 ? 1 : colorType == 4 ? 2 : colorType == 6 ? 4 : 0;
            if (width <= 0 || height <= 0 || bitDepth != 8 || interlace != 0 || channels == 0 || (colorType == 3 && palette == null))
            {
                return false;
            }

            byte[] raw;
            try
            {
                raw = Decompress(compressed.ToArray());
            }
            catch (InvalidDataException)
            {
                return false;
            }

            int stride = width * channels;
            if (raw.Length < height * (stride + 1))
            {
                return false;
            }

            byte[] previous = new byte[stride];
            byte[] current = new byte[stride];
            pixels = new Color[width * height];
            for (int row = 0; row < height; row++)
            {
                int rowStart = row * (stride + 1);
                byte filter = raw[rowStart];
                for (int i = 0; i < stride; i++)
                {
                    int left = i >= channels ? current[i - channels] : 0;
                    int up = previous[i];
                    int upLeft = i >= channels ? previous[i - channels] : 0;
                    int value = raw[rowStart + 1 + i];
                    switch (filter)
                    {
                        case 0:
                            break;
                        case 1:
                            value += left;
                            break;
                        case 2:
                            value += up;
                            break;
                        case 3:
                            value += (left + up) / 2;
                            break;
                        case 4:
                            value += Paeth(left, up, upLeft);
                            break;
                        default:
                            pixels = null;
                            return false;
                    }

                    current[i] = (byte)value;
                }

                int targetRow = height - 1 - row;
                for (int x = 0; x < width; x++)
                {
                    int p = x * channels;
                    Color color;
                    switch (colorType)
                    {
                        case 0:
                            color = new Color(current[p] / 255f, current[p] / 255f, current[p] / 255f, 1f);
                            break;
                        case 2:
                            color = new Color(current[p] / 255f, current[p + 1] / 255f, current[p + 2] / 255f, 1f);
                            break;
                        case 3:
                            int index = current[p];
                            if (index * 3 + 2 >= palette.Length)
                            {
                                pixels = null;
                                return false;
                            }

                            float alpha = paletteAlpha != null && index < paletteAlpha.Length ? paletteAlpha[index] / 255f : 1f;
                            color = new Color(palette[index * 3] / 255f, palette[index * 3 + 1] / 255f, palette[index * 3 + 2] / 255f, alpha);
                            break;
                        case 4:
                            color = new Color(current[p] / 255f, current[p] / 255f, current[p] / 255f, current[p + 1] / 255f);
                            break;
                        default:
                            color = new Color(current[p] / 255f, current[p + 1] / 255f, current[p + 2] / 255f, current[p + 3] / 255f);
                            break;
                    }

                    pixels[targetRow * width + x] = color;
                }

                byte[] swap = previous;
                previous = current;
                current = swap;
            }

            return true;
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c;
            int pa = Math.Abs(p - a);
            int pb = Math.Abs(p - b);
            int pc = Math.Abs(p - c);
            if (pa <= pb && pa <= pc)
            {
                return a;
            }

            return pb <= pc ? b : c;
        }

        private static byte ToByte(float value)
        {
            float clamped = value < 0f ? 0f : (value > 1f ? 1f : value);
            return (byte)Math.Round(clamped * 255f);
        }

        private static byte[] Compress(byte[] raw)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (ZLibStream zlib = new ZLibStream(output, CompressionLevel.Optimal, true))
                {
                    zlib.Write(raw, 0, raw.Length);
                }

                return output.ToArray();
            }
        }

        private static byte[] Decompress(byte[] compressed)
        {
            using (MemoryStream input = new MemoryStream(compressed))
            using (ZLibStream zlib = new ZLibStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                zlib.CopyTo(output);
                return output.ToArray();
            }
        }

        private static void WriteChunk(Stream output, string type, byte[] content)
        {
            byte[] header = new byte[8];
            WriteInt(header, 0, content.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, header, 4);
            output.Write(header, 0, 8);
            output.Write(content, 0, content.Length);
            uint crc = Crc(header, 4, 4, 0xFFFFFFFFu);
            crc = Crc(content, 0, content.Length, crc) ^ 0xFFFFFFFFu;
            byte[] crcBytes = new byte[4];
            WriteInt(crcBytes, 0, (int)crc);
            output.Write(crcBytes, 0, 4);
        }

        private static uint Crc(byte[] buffer, int offset, int count, uint crc)
        {
            if (_crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }

                    table[n] = c;
                }

                _crcTable = table;
            }

            for (int i = offset; i < offset + count; i++)
            {
                crc = _crcTable[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            }

            return crc;
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static int ReadInt(byte[] buffer, int offset)
        {
            return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
        }
    }
}
