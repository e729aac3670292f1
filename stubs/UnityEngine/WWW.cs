// Stand-in for UnityEngine's WWW (the Unity engine is not part of this repo).
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private readonly byte[] _bytes;

        /// <summary>
        /// Reads only local files, so web URLs yield no data here, unlike Unity, which downloads
        /// them.
        /// </summary>
        public WWW(string url)
        {
            string path = url.StartsWith("file://", StringComparison.Ordinal) ? url.Substring(7) : url;
            _bytes = File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public override bool keepWaiting => false;

        public void LoadImageIntoTexture(Texture2D texture)
        {
            bool png = _bytes != null && _bytes.Length >= 24 && _bytes[1] == 'P' && _bytes[2] == 'N' && _bytes[3] == 'G'
                && _bytes[12] == 'I' && _bytes[13] == 'H' && _bytes[14] == 'D' && _bytes[15] == 'R';
            if (png)
            {
                texture.SetSize(ReadBigEndian(16), ReadBigEndian(20));
            }
            else
            {
                texture.SetSize(8, 8);
            }
        }

        private int ReadBigEndian(int offset)
        {
            return (_bytes[offset] << 24) | (_bytes[offset + 1] << 16) | (_bytes[offset + 2] << 8) | _bytes[offset + 3];
        }
    }
}
