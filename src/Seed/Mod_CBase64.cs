using System;
using System.Text;

namespace NorsaRio.Seed
{
    class Mod_CBase64
    {
        /// <summary>
        /// Base64 인코딩 결과(문자 수) 크기
        /// </summary>
        /// <param name="inputLength">입력 바이트 수</param>
        public uint CalculateRecquiredEncodeOutputBufferSize(uint inputLength)
        {
            return (inputLength + 2) / 3 * 4;
        }

        /// <summary>
        /// 입력 버퍼의 앞 length 바이트를 Base64 문자(ASCII 바이트)로 출력 버퍼에 기록
        /// </summary>
        public void EncodeBuffer(byte[] input, uint length, ref byte[] output)
        {
            byte[] encoded = Encoding.ASCII.GetBytes(Convert.ToBase64String(input, 0, (int)length));
            Buffer.BlockCopy(encoded, 0, output, 0, encoded.Length);
        }
    }
}
