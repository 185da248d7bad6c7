/******************************************************************
 
 파일명 : SpotChart.cs
 
 설  명 : 현물차트 (월봉, 일봉, 1분봉). 목록은 최근 봉이 앞 (ls[0])
 
*******************************************************************/
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NorlaVik
{
    // 차트 봉
    public class 차트인포
    {
        public string 일자                 ;  // YYYYMMDD, 분봉은 YYYYMMDDHHmm
        public int    i시가                ;
        public int    i고가                ;
        public int    i저가                ;
        public int    i종가                ;
        public long   l거래량              ;
        public int    i3일선               ;  // 그 봉까지 3개 봉 종가 평균
        public int    i5일선               ;
        public int    i20일선              ;
        public int    i60일선              ;
        public int    i120일선             ;
        public int    i240일선             ;

        /// <summary>
        /// 일자 starts empty so GetBytes can encode a fresh bar.
        /// </summary>
        public 차트인포() { 일자 = ""; }

        /// <summary>
        /// Reads the fields in GetBytes order starting at i; i is a copy, and 현물차트 passes each
        /// bar's own array at 0.
        /// </summary>
        public 차트인포(byte[] src, int i)
        {
            일자            = PacketHeader.ToString(src, ref i);
            i시가           = PacketHeader.ToInt(src, ref i);
            i고가           = PacketHeader.ToInt(src, ref i);
            i저가           = PacketHeader.ToInt(src, ref i);
            i종가           = PacketHeader.ToInt(src, ref i);
            // Volume is the one 8-byte field; the rest after 일자 are 4-byte Int32.
            l거래량         = BitConverter.ToInt64(src, i); i += sizeof(Int64) ;
            i3일선          = PacketHeader.ToInt(src, ref i);
            i5일선          = PacketHeader.ToInt(src, ref i);
            i20일선         = PacketHeader.ToInt(src, ref i);
            i60일선         = PacketHeader.ToInt(src, ref i);
            i120일선        = PacketHeader.ToInt(src, ref i);
            i240일선        = PacketHeader.ToInt(src, ref i);
        }

        // 바이트 배열로 변환
        public virtual byte[] GetBytes()
        {
            // Two passes like the other records: sizes are summed, then one buffer is filled in
            // the same order. The fixed part is 50 bytes (2-byte prefix, ten Int32, one Int64), so
            // an 8-character 일자 gives 58 and a 12-character minute 일자 gives 62.
            int        iPacket    = 0;

            byte[]     일자_src    = Encoding.UTF8.GetBytes(일자);
            byte[]     일자_len    = BitConverter.GetBytes((UInt16)일자_src.Length);
            iPacket                += sizeof(UInt16);
            iPacket                += 일자_src.Length;

            byte[]     i시가_src       = BitConverter.GetBytes(   i시가);
            iPacket                += i시가_src.Length;

            byte[]     i고가_src       = BitConverter.GetBytes(   i고가);
            iPacket                += i고가_src.Length;

            byte[]     i저가_src       = BitConverter.GetBytes(   i저가);
            iPacket                += i저가_src.Length;

            byte[]     i종가_src       = BitConverter.GetBytes(   i종가);
            iPacket                += i종가_src.Length;

            byte[]     l거래량_src     = BitConverter.GetBytes(  l거래량);
            iPacket                += l거래량_src.Length;

            byte[]     i3일선_src      = BitConverter.GetBytes(  i3일선);
            iPacket                += i3일선_src.Length;

            byte[]     i5일선_src      = BitConverter.GetBytes(  i5일선);
            iPacket                += i5일선_src.Length;

            byte[]     i20일선_src     = BitConverter.GetBytes( i20일선);
            iPacket                += i20일선_src.Length;

            byte[]     i60일선_src     = BitConverter.GetBytes( i60일선);
            iPacket                += i60일선_src.Length;

            byte[]     i120일선_src    = BitConverter.GetBytes(i120일선);
            iPacket                += i120일선_src.Length;

            byte[]     i240일선_src    = BitConverter.GetBytes(i240일선);
            iPacket                += i240일선_src.Length;

            byte[]     arBuf       = new byte[iPacket];
            Int32      idx         = 0;
                       // Copy order must match the constructor's reads; any change has to be made
                       // in both.
                       idx = PacketHeader.ByteArrayCopy(일자_len, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(일자_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i시가_src    , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i고가_src    , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i저가_src    , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i종가_src    , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(l거래량_src  , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i3일선_src   , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i5일선_src   , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i20일선_src  , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i60일선_src  , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i120일선_src , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i240일선_src , arBuf, idx);
            return arBuf;
        }
    }

    // 현물차트
    public class 현물차트
    {
        public string          종목명 ;
        public List<차트인포>  ls월   = new List<차트인포>();
        public List<차트인포>  ls일   = new List<차트인포>();
        public List<차트인포>  ls01분 = new List<차트인포>();

        public 현물차트() { 종목명 = ""; }

        /// <summary>
        /// Reads the name, then the month, day and one-minute lists in that fixed order; each list
        /// uses ToList's count and per-bar length prefix.
        /// </summary>
        public 현물차트(byte[] src, int i)
        {
            종목명          = PacketHeader.ToString(src, ref i);
            ls월            = PacketHeader.ToList(src, ref i, ar => new 차트인포(ar, 0));
            ls일            = PacketHeader.ToList(src, ref i, ar => new 차트인포(ar, 0));
            ls01분          = PacketHeader.ToList(src, ref i, ar => new 차트인포(ar, 0));
        }

        // 바이트 배열로 변환. arg 의 "월,offset,cnt", "일,…", "분,…" 구간만 보낸다. (없는 목록은 0 개)
        public virtual byte[] GetBytes(params string[] arg)
        {
            // With no arg every list is written as just a 2-byte count of 0, since _Slice finds no
            // match; e.g. arg "일,0,5" sends only the five newest daily bars.
            int        iPacket    = 0;

            byte[]     kname_src   = Encoding.UTF8.GetBytes(종목명);
            byte[]     kname_len   = BitConverter.GetBytes((UInt16)kname_src.Length);
            iPacket                += sizeof(UInt16);
            iPacket                += kname_src.Length;

            // Each list is sized in full, prefixes included, by PacketHeader.GetBytes before the
            // buffer is made.
            byte[]     ls월_src    = PacketHeader.GetBytes(_Slice("월", ls월  , arg));
            iPacket                += ls월_src.Length;

            byte[]     ls일_src    = PacketHeader.GetBytes(_Slice("일", ls일  , arg));
            iPacket                += ls일_src.Length;

            byte[]     ls01분_src  = PacketHeader.GetBytes(_Slice("분", ls01분, arg));
            iPacket                += ls01분_src.Length;

            byte[]     arBuf       = new byte[iPacket];
            Int32      idx         = 0;
                       idx = PacketHeader.ByteArrayCopy(kname_len, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(kname_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(ls월_src  , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(ls일_src  , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(ls01분_src, arBuf, idx);
            return arBuf;
        }

        // "구분,offset,cnt" 구간. 목록 끝을 넘으면 거기까지.
        protected IEnumerable<byte[]> _Slice(string s, List<차트인포> ls, params string[] arg)
        {
            // Matching uses Contains, not a prefix test, so the first arg holding the text
            // anywhere is taken.
            string? s구분 = arg.FirstOrDefault(s1 => s1.Contains(s));
            // No match means this list is sent empty.
            if (s구분 is null) return Enumerable.Empty<byte[]>();

            string[] spl_cnt = s구분.Split(',');
            // A missing offset means 0 and a missing count means the whole list; int.Parse throws
            // on non-numeric text.
            int offset = spl_cnt.Length >= 2 ? int.Parse(spl_cnt[1]) : 0;
            int cnt    = spl_cnt.Length >= 3 ? int.Parse(spl_cnt[2]) : ls.Count;
            // Skip and Take stop at the list end: 7 bars with "일,5,5" give 2, and an offset past
            // the end gives none. The sequence is lazy and runs when PacketHeader.GetBytes calls
            // ToList.
            return ls.Skip(offset).Take(cnt).Select(p => p.GetBytes());
        }
    }
}
