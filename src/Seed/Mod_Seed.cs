/*
 * Encrypts and decrypts strings with a 16-byte block routine from Mod_SeedEncDec, using a 32-word
 * round key derived from the key text in the system default encoding. Encrypt pads the text to
 * whole blocks, encrypts each block on its own and encodes the result through Mod_CBase64. Decrypt
 * reads its input with Convert.FromBase64String, decrypts block by block and cuts off the padding.
 * Both use _g_enchashkey unless Decrypt is given a non-empty key. Neither method throws: Decrypt
 * returns its input unchanged on error and Encrypt returns an empty string.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.OracleClient;
using System.Text;

namespace NorsaRio.Seed
{
    public class Mod_Seed
    {
        public string _g_enchashkey = "";

        /// <summary>
        /// 복호화
        /// </summary>
        /// <param name="cipherText">암호화된 문자열</param>
        /// <param name="key">키</param>
        public string Decrypt(string cipherText, string key = "")
        {
            string rs = "";
            Mod_SeedEncDec seed = new Mod_SeedEncDec();
            bool bPadding = false;
            bool bOldData = false;

            if (cipherText.Length == 0)
            {
                return "";
            }

            // An empty key argument falls back to the shared field, so values from Encrypt, which
            // always uses that field, decrypt without passing a key.
            key = ((key.Length == 0) ? _g_enchashkey : key);

            try
            {
                byte[] pbKeyData = System.Text.Encoding.Default.GetBytes(key);
                byte[] pbData = Convert.FromBase64String(cipherText);
                int iDataLen = pbData.Length;
                byte[] rbBuf = new byte[iDataLen];
                uint[] pdwRoundKey = new uint[32];
                seed.SeedRoundKey(ref pdwRoundKey, pbKeyData);

                byte[] pdwIV = new byte[16];
                byte[] pbBuffer;

                // Each 16-byte block is decrypted independently. The decoded length must be a
                // multiple of 16, or BlockCopy throws and the catch returns cipherText unchanged.
                for (int i = 0; i < iDataLen; i += 16)
                {
                    pbBuffer = new byte[16];
                    Buffer.BlockCopy(pbData, i, pbBuffer, 0, 16);

                    seed.SeedDecrypt(ref pbBuffer, pdwRoundKey);

                    if (bOldData)
                        XorByte(ref pbBuffer, pdwIV);
                    Buffer.BlockCopy(pbBuffer, 0, rbBuf, i, 16);

                    if (bOldData)
                        Buffer.BlockCopy(pbData, i, pdwIV, 0, 16);
                }

                if (bOldData)
                {
                    int nPadding = 0;
                    nPadding = System.Convert.ToInt16(rbBuf[iDataLen - 1]);
                    if (nPadding > 0 && nPadding <= 16)
                    {
                        int i = 0;
                        for (i = iDataLen - 1; i > iDataLen - nPadding; i--)
                        {
                            if (rbBuf[i] != nPadding)
                                break;
                        }

                        if (i == iDataLen - nPadding)
                        {
                            iDataLen -= nPadding;
                            Buffer.BlockCopy(rbBuf, 0, pbData, 0, iDataLen);
                            rbBuf = new byte[iDataLen];
                            Buffer.BlockCopy(pbData, 0, rbBuf, 0, iDataLen);
                        }
                    }
                }
                // The last byte is cleared only when it is below 15; the string is then cut at its
                // first zero character. Example: "hello" (5 bytes) decrypts to the text, ten zero
                // bytes and a final 11; the 11 is cleared and the cut leaves "hello". A final 15
                // or 16 is not cleared, but it follows zero filler, so the cut still removes it.
                int iChk = Convert.ToInt16(rbBuf[iDataLen - 1]);

                if (iChk < 15)
                {
                    bPadding = true;
                }
                else
                {
                    bPadding = false;
                }
                if (bPadding)
                {
                    rbBuf[iDataLen - 1] = Convert.ToByte(0);
                }

                rs = Encoding.Default.GetString(rbBuf).Trim();
                if (rs.IndexOf("\0") > 0)
                {
                    rs = rs.Remove(rs.IndexOf("\0"));
                }

                return rs;
            }
            catch
            {
                return cipherText;
            }
        }

        /// <summary>
        /// 암호화
        /// </summary>
        /// <param name="cipherText">문자열</param>
        public string Encrypt(string cipherText)
        {
            string rs = "";
            Mod_CBase64 cBas = new Mod_CBase64();
            Mod_SeedEncDec seed = new Mod_SeedEncDec();
            bool bPadding = true;

            if (cipherText.Length == 0)
            {
                return "";
            }

            try
            {
                byte[] pbData = System.Text.Encoding.Default.GetBytes(cipherText);
                // The key comes only from _g_enchashkey; unlike Decrypt there is no key parameter.
                byte[] pbKeyData = System.Text.Encoding.Default.GetBytes(_g_enchashkey);

                int iDataLen = (pbData.Length / 16) * 16;

                if (bPadding)
                {
                    // Rounds up to the next multiple of 16 strictly above the text length, so at
                    // least one byte is always added: 5 bytes give 16, 16 bytes give 32.
                    iDataLen = ((pbData.Length + 16) / 16) * 16;
                }

                int nExact = pbData.Length;
                byte[] pbBuf = new byte[iDataLen];

                Buffer.BlockCopy(pbData, 0, pbBuf, 0, nExact);
                int npad = 0;
                if (bPadding)
                {
                    npad = iDataLen - nExact;
                    if (npad == 0)
                    {
                        npad = 16;
                    }
                    // Only the last byte records the padding count; the bytes between it and the
                    // text stay zero, which Decrypt relies on when it cuts at the first zero.
                    pbBuf[iDataLen - 1] = (byte)npad;
                }

                uint[] pdwRoundKey = new uint[32];

                seed.SeedRoundKey(ref pdwRoundKey, pbKeyData);

                byte[] pbBuffer;
                // Each block is encrypted separately with the same round key, matching the
                // block-by-block loop in Decrypt.
                for (int i = 0; i < iDataLen; i += 16)
                {
                    pbBuffer = new byte[16];
                    Buffer.BlockCopy(pbBuf, i, pbBuffer, 0, 16);

                    seed.SeedEncrypt(ref pbBuffer, pdwRoundKey);

                    Buffer.BlockCopy(pbBuffer, 0, pbBuf, i, 16);
                }

                int RdwOutLen = (int)cBas.CalculateRecquiredEncodeOutputBufferSize((uint)iDataLen);
                byte[] pbData2 = new byte[RdwOutLen];
                cBas.EncodeBuffer(pbBuf, (uint)iDataLen, ref pbData2);

                // The output buffer can be longer than the encoded text, so the string is cut at
                // the first zero character.
                rs = System.Text.Encoding.Default.GetString(pbData2).Trim();
                if (rs.IndexOf("\0") > 0)
                {
                    rs = rs.Remove(rs.IndexOf("\0"));
                }

                return rs;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// XORs operand2 into operand1 four bytes at a time; operand1's length must be a multiple
        /// of 4 and operand2 at least as long.
        /// </summary>
        private void XorByte(ref byte[] operand1, byte[] operand2)
        {
            for (int i = 0; i < operand1.Length; i += 4)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(BitConverter.ToUInt32(operand1, i) ^ BitConverter.ToUInt32(operand2, i)), 0, operand1, i, 4);
            }
        }
    }
}
