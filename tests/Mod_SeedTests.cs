/*
 * Tests the SEED code. Mod_Seed must round-trip text with a 16-character key, with decryption done
 * by a fresh object that is given the key explicitly, and must give an empty string for a short
 * key. Mod_SeedEncDec must reproduce the RFC 4269 known answer for the plaintext bytes 0 to 15.
 */
using System;
using NorsaRio.Seed;
using Xunit;

namespace NorsaRio.Tests
{
    public class Mod_SeedTests
    {
        [Theory]
        [InlineData("Hello, SEED 1234")]
        [InlineData("홍길동 주민번호 800101-1234567")]
        public void Encrypt_ThenDecrypt_GivesTextBack(string text)
        {
            Mod_Seed seed = new Mod_Seed { _g_enchashkey = "NorsaRioKey2026!" };

            string cipher = seed.Encrypt(text);

            Assert.NotEqual(text, cipher);
            Assert.Equal(text, new Mod_Seed().Decrypt(cipher, "NorsaRioKey2026!"));
        }

        [Fact]
        public void SeedEncDec_GivesRfc4269KnownAnswer()
        {
            Mod_SeedEncDec seed = new Mod_SeedEncDec();
            uint[] roundKey = new uint[32];
            byte[] block = new byte[16];
            for (int i = 0; i < 16; i++) block[i] = (byte)i;

            // SeedRoundKey only copies the 16 key bytes into the first four words of roundKey, and
            // ProcessBlock copies them back out, so the 32-word array only carries the key.
            seed.SeedRoundKey(ref roundKey, new byte[16]);
            seed.SeedEncrypt(ref block, roundKey);
            Assert.Equal("5EBAC6E0054E166819AFF1CC6D346CDB", BitConverter.ToString(block).Replace("-", ""));

            seed.SeedDecrypt(ref block, roundKey);
            Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 }, block);
        }

        [Fact]
        public void Encrypt_WithShortKey_GivesEmpty()
        {
            Assert.Equal("", new Mod_Seed { _g_enchashkey = "short" }.Encrypt("Hello"));
        }
    }
}
