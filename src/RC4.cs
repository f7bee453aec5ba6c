/*
 * Implements the RC4 stream cipher: the constructor runs the key schedule on S, and Crypt XORs
 * bytes in place with the keystream. _i and _j persist, so successive Crypt calls continue one
 * stream. Decrypting needs a fresh instance with the same key.
 */
namespace IxroLia
{
    public class RC4
    {
        int _i = 0, _j = 0;
        private byte[] S = new byte[256];

        /// <summary>
        /// The key must be non-empty, otherwise i % keyLen throws DivideByZeroException.
        /// </summary>
        public RC4(byte[] key)
        {
            int keyLen = key.Length;
            byte[] T = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                S[i] = (byte)i;
                T[i] = key[i % keyLen];
            }

            int j = 0;
            for (int i = 0; i < 256; i++)
            {
                j = (j + S[i] + T[i]) % 256 & 0xFF;
                byte tmp = S[i];
                S[i] = S[j];
                S[j] = tmp;
            }
        }

        public void Crypt(byte[] pt, int start,int end)
        {
            byte[] s = S;
            // A negative end means the array's length; bytes from start up to, but not including,
            // end are processed.
            if(end<0)
            {
                end = pt.Length;
            }
            for (int k = start; k < end; k++)
            {
                _i = (_i + 1) % 256 & 0xFF;
                _j = (_j + s[_i]) % 256 & 0xFF;
                byte tmp = s[_i];
                s[_i] = s[_j];
                s[_j] = tmp;
                int t = (s[_i] + s[_j]) % 256 & 0xFF;
                byte ct = s[t];
                pt[k] = (byte)(ct ^ pt[k]);
            }
        }
    }
}
