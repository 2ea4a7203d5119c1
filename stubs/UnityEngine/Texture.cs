// Stand-in for the engine: textures. LoadImage reads only the size of a PNG or JPEG image.
namespace UnityEngine
{
    public abstract class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Takes the size of the PNG or JPEG image in data; false, and no change, for other data.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (!ReadImageSize(data, out int imageWidth, out int imageHeight))
            {
                return false;
            }
            width = imageWidth;
            height = imageHeight;
            return true;
        }

        private static bool ReadImageSize(byte[] d, out int imageWidth, out int imageHeight)
        {
            imageWidth = imageHeight = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                // The IHDR chunk: width and height, big-endian, at bytes 16 and 20.
                imageWidth = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
                imageHeight = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
                return true;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                // Walks the segments to the first start-of-frame (SOF0..SOF15 but DHT, JPG and DAC).
                int index = 2;
                while (index + 8 < d.Length && d[index] == 0xFF)
                {
                    int marker = d[index + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        imageHeight = d[index + 5] << 8 | d[index + 6];
                        imageWidth = d[index + 7] << 8 | d[index + 8];
                        return true;
                    }
                    index += 2 + (d[index + 2] << 8 | d[index + 3]);
                }
            }
            return false;
        }
    }

    public enum TextureFormat
    {
        RGBA32 = 4
    }
}
