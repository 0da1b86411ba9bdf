using System;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace NorsaRio.Seed
{
    /// <summary>
    /// SEED 블록 암호화(RFC 4269): BouncyCastle SeedEngine 사용
    /// </summary>
    class Mod_SeedEncDec
    {
        /// <summary>
        /// 사용자 키(16바이트)를 라운드키 배열에 담는다. 16바이트 미만이면 예외
        /// </summary>
        public void SeedRoundKey(ref uint[] roundKey, byte[] userKey)
        {
            Buffer.BlockCopy(userKey, 0, roundKey, 0, 16);
        }

        /// <summary>
        /// 16바이트 블록 암호화
        /// </summary>
        public void SeedEncrypt(ref byte[] block, uint[] roundKey)
        {
            ProcessBlock(true, block, roundKey);
        }

        /// <summary>
        /// 16바이트 블록 복호화
        /// </summary>
        public void SeedDecrypt(ref byte[] block, uint[] roundKey)
        {
            ProcessBlock(false, block, roundKey);
        }

        private void ProcessBlock(bool forEncryption, byte[] block, uint[] roundKey)
        {
            byte[] key = new byte[16];
            Buffer.BlockCopy(roundKey, 0, key, 0, 16);

            SeedEngine engine = new SeedEngine();
            engine.Init(forEncryption, new KeyParameter(key));
            engine.ProcessBlock(block, 0, block, 0);
        }
    }
}
