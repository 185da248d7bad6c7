/******************************************************************
 
 파일명 : MarketTop.cs
 
 설  명 : 시가총액 (순위, 비중, 52주 고저, 투자지표)
 
*******************************************************************/
using System;
using System.Text;

namespace NorlaVik
{
    // 시가총액
    public class 시가총액
    {
        public string 단축코드            ;
        public string 종목명             ;
        public long   l시가총액           ;  // 원
        public string 시장              ;  // 코스피, 코스닥
        public int    i순위             ;  // 시장 안의 순위
        public float  f시가총액비중         ;  // 시장 안의 비중 (%)
        public int    i최고가52주         ;
        public int    i최저가52주         ;
        public float  f투자심리           ;  // 최근 10일 중 오른 날 (%)
        public float  f외국인지분율         ;  // %
        public float  fPBR            ;
        public float  fPER            ;
        public float  fROE            ;
        public float  fROA            ;
        public float  f유보율            ;  // %
        public long   l매출액            ;
        public float  f매출액증가율         ;  // %
        public long   l영업이익           ;
        public float  f영업이익증가율        ;  // %
        public long   l순이익            ;
        public int    i주당순이익          ;
        public long   l배당금            ;

        /// <summary>
        /// Strings start empty so GetBytes can encode a fresh object; Encoding.UTF8.GetBytes throws
        /// on null.
        /// </summary>
        public 시가총액() { 단축코드 = 종목명 = 시장 = ""; }

        /// <summary>
        /// Reads fields in exactly the order GetBytes writes them: strings as UInt16 byte count
        /// plus UTF-8, int and float as 4 bytes, long as 8. i is a copy, so the caller's offset
        /// does not move; SaMarketTop hands each entry its own array at offset 0.
        /// </summary>
        public 시가총액(byte[] src, int i)
        {
            단축코드            = PacketHeader.ToString(src, ref i);
            종목명             = PacketHeader.ToString(src, ref i);
            // PacketHeader has helpers only for int and string, so long and float are read with
            // BitConverter and i is advanced by hand; a wrong sizeof here shifts every later
            // field.
            l시가총액           = BitConverter.ToInt64(src, i); i += sizeof(Int64) ;
            시장              = PacketHeader.ToString(src, ref i);
            i순위             = PacketHeader.ToInt(src, ref i);
            f시가총액비중         = BitConverter.ToSingle(src, i); i += sizeof(Single);
            i최고가52주         = PacketHeader.ToInt(src, ref i);
            i최저가52주         = PacketHeader.ToInt(src, ref i);
            f투자심리           = BitConverter.ToSingle(src, i); i += sizeof(Single);
            f외국인지분율         = BitConverter.ToSingle(src, i); i += sizeof(Single);
            fPBR            = BitConverter.ToSingle(src, i); i += sizeof(Single);
            fPER            = BitConverter.ToSingle(src, i); i += sizeof(Single);
            fROE            = BitConverter.ToSingle(src, i); i += sizeof(Single);
            fROA            = BitConverter.ToSingle(src, i); i += sizeof(Single);
            f유보율            = BitConverter.ToSingle(src, i); i += sizeof(Single);
            l매출액            = BitConverter.ToInt64(src, i); i += sizeof(Int64) ;
            f매출액증가율         = BitConverter.ToSingle(src, i); i += sizeof(Single);
            l영업이익           = BitConverter.ToInt64(src, i); i += sizeof(Int64) ;
            f영업이익증가율        = BitConverter.ToSingle(src, i); i += sizeof(Single);
            l순이익            = BitConverter.ToInt64(src, i); i += sizeof(Int64) ;
            i주당순이익          = PacketHeader.ToInt(src, ref i);
            l배당금            = BitConverter.ToInt64(src, i); i += sizeof(Int64) ;
        }

        // 바이트 배열로 변환
        public virtual byte[] GetBytes()
        {
            // Two passes: each field is encoded and its size added to iPacket, then one buffer of
            // that size is filled in the same order. The fixed part is 102 bytes (three UInt16
            // prefixes, five longs, four ints, ten floats); with a 6-byte 단축코드 and 9-byte 종목명 and
            // 시장 the total is 126.
            int        iPacket    = 0;

            byte[]     단축코드_src = Encoding.UTF8.GetBytes(단축코드);
            // The prefix counts UTF-8 bytes, not characters: each Hangul syllable is 3 bytes, so
            // "코스피" is prefixed with 9.
            byte[]     단축코드_len = BitConverter.GetBytes((UInt16)단축코드_src.Length);
            iPacket                += sizeof(UInt16);
            iPacket                += 단축코드_src.Length;

            byte[]     종목명_src = Encoding.UTF8.GetBytes(종목명);
            byte[]     종목명_len = BitConverter.GetBytes((UInt16)종목명_src.Length);
            iPacket                += sizeof(UInt16);
            iPacket                += 종목명_src.Length;

            // Numbers carry no length prefix and use BitConverter's machine byte order, the same
            // order the constructor's BitConverter reads expect.
            byte[]     l시가총액_src = BitConverter.GetBytes(l시가총액);
            iPacket                += l시가총액_src.Length;

            byte[]     시장_src = Encoding.UTF8.GetBytes(시장);
            byte[]     시장_len = BitConverter.GetBytes((UInt16)시장_src.Length);
            iPacket                += sizeof(UInt16);
            iPacket                += 시장_src.Length;

            byte[]     i순위_src = BitConverter.GetBytes(i순위);
            iPacket                += i순위_src.Length;

            byte[]     f시가총액비중_src = BitConverter.GetBytes(f시가총액비중);
            iPacket                += f시가총액비중_src.Length;

            byte[]     i최고가52주_src = BitConverter.GetBytes(i최고가52주);
            iPacket                += i최고가52주_src.Length;

            byte[]     i최저가52주_src = BitConverter.GetBytes(i최저가52주);
            iPacket                += i최저가52주_src.Length;

            byte[]     f투자심리_src = BitConverter.GetBytes(f투자심리);
            iPacket                += f투자심리_src.Length;

            byte[]     f외국인지분율_src = BitConverter.GetBytes(f외국인지분율);
            iPacket                += f외국인지분율_src.Length;

            byte[]     fPBR_src = BitConverter.GetBytes(fPBR);
            iPacket                += fPBR_src.Length;

            byte[]     fPER_src = BitConverter.GetBytes(fPER);
            iPacket                += fPER_src.Length;

            byte[]     fROE_src = BitConverter.GetBytes(fROE);
            iPacket                += fROE_src.Length;

            byte[]     fROA_src = BitConverter.GetBytes(fROA);
            iPacket                += fROA_src.Length;

            byte[]     f유보율_src = BitConverter.GetBytes(f유보율);
            iPacket                += f유보율_src.Length;

            byte[]     l매출액_src = BitConverter.GetBytes(l매출액);
            iPacket                += l매출액_src.Length;

            byte[]     f매출액증가율_src = BitConverter.GetBytes(f매출액증가율);
            iPacket                += f매출액증가율_src.Length;

            byte[]     l영업이익_src = BitConverter.GetBytes(l영업이익);
            iPacket                += l영업이익_src.Length;

            byte[]     f영업이익증가율_src = BitConverter.GetBytes(f영업이익증가율);
            iPacket                += f영업이익증가율_src.Length;

            byte[]     l순이익_src = BitConverter.GetBytes(l순이익);
            iPacket                += l순이익_src.Length;

            byte[]     i주당순이익_src = BitConverter.GetBytes(i주당순이익);
            iPacket                += i주당순이익_src.Length;

            byte[]     l배당금_src = BitConverter.GetBytes(l배당금);
            iPacket                += l배당금_src.Length;

            // Copies must follow the constructor's read order field by field; idx ends equal to
            // iPacket, so no byte is left unwritten.
            byte[]     arBuf       = new byte[iPacket];
            Int32      idx         = 0;
                       idx = PacketHeader.ByteArrayCopy(단축코드_len, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(단축코드_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(종목명_len, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(종목명_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(l시가총액_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(시장_len, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(시장_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i순위_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(f시가총액비중_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i최고가52주_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i최저가52주_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(f투자심리_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(f외국인지분율_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(fPBR_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(fPER_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(fROE_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(fROA_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(f유보율_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(l매출액_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(f매출액증가율_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(l영업이익_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(f영업이익증가율_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(l순이익_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i주당순이익_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(l배당금_src, arBuf, idx);
            return arBuf;
        }

        // 조, 백억 단위 (예: 405조 12백억)
        public static string 조백억(long 원)
        {
            // 1조 is 10^12 won and 1백억 is 10^10; the remainder below 10^10 is dropped.
            // 405,123,000,000,000 gives 405 and 123,000,000,000 / 10^10 = 12, so "405조 12백억". Both
            // parts truncate toward zero, so a negative amount shows both numbers negative.
            return $"{원 / 1000000000000L}조 {원 % 1000000000000L / 10000000000L}백억";
        }

        // 한국거래소 호가가격단위
        public static int 호가단위(int 가격)
        {
            // Bands are tested from the low end, so a boundary price takes the upper band: 1,999
            // gives 1, 2,000 gives 5, and 500,000 or more gives 1,000. MainForm shows it for the
            // latest close.
            if (가격 <   2000) return    1;
            if (가격 <   5000) return    5;
            if (가격 <  20000) return   10;
            if (가격 <  50000) return   50;
            if (가격 < 200000) return  100;
            if (가격 < 500000) return  500;
            return 1000;
        }
    }
}
