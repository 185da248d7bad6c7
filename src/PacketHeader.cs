/******************************************************************
 
 파일명 : PacketHeader.cs
 
 설  명 : 패킷 헤더와 요청(Cq), 응답(Sa) 패킷
 
*******************************************************************/
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NorlaVik
{
    // 패킷 헤더 : id, 패킷 전체 길이, 오류, 순번 (Int32 네 개). 본문은 HeaderSize 부터.
    public class PacketHeader
    {
        /// <summary>
        /// Four Int32 fields at 4 bytes each; every body is read and written from this offset.
        /// </summary>
        public const int HeaderSize = 16;

        public PacketIds id      ;
        public int       iLength ;  // 헤더를 포함한 패킷 전체 길이
        public int       iError  ;
        public int       iSeq    ;

        // 바이트배열로 부터 형변환.
        public PacketHeader(byte[] src)
        {
            // Reads only the first 16 bytes; each subclass constructor then parses its body from
            // HeaderSize.
            int i = 0;
            id          = (PacketIds)ToInt(src, ref i);
            iLength     = ToInt(src, ref i);
            iError      = ToInt(src, ref i);
            iSeq        = ToInt(src, ref i);
        }

        // 헤더를 쓰고 패킷 전체 길이를 돌려준다.
        public static int Packet(byte[] buf, PacketIds id, int iBody, int iError, int iSeq)
        {
            // buf must already hold HeaderSize + iBody bytes. A 4-byte body gives a stored length
            // of 20, which is also returned.
            int idx = ByteArrayCopy(BitConverter.GetBytes((int)id), buf, 0);
                idx = ByteArrayCopy(BitConverter.GetBytes(HeaderSize + iBody), buf, idx);
                idx = ByteArrayCopy(BitConverter.GetBytes(iError), buf, idx);
                      ByteArrayCopy(BitConverter.GetBytes(iSeq), buf, idx);
            return HeaderSize + iBody;
        }

        // 본문을 이어 쓰고 헤더를 쓴다.
        protected static int Packet(byte[] buf, PacketIds id, params byte[][] body)
        {
            // Body parts are copied first, starting at HeaderSize, so their total length is known
            // when the header is then written over the first 16 bytes with iError and iSeq 0.
            // Buffer.BlockCopy throws if buf is too small.
            int idx = HeaderSize;
            foreach (byte[] ar in body)
                idx = ByteArrayCopy(ar, buf, idx);
            return Packet(buf, id, idx - HeaderSize, 0, 0);
        }

        /// <summary>
        /// Reads just the id so a receiver can pick the Sa or Cq class before parsing the rest.
        /// </summary>
        public static PacketIds ParsePacketID(byte[] buf) => (PacketIds)BitConverter.ToInt32(buf, 0);

        // UInt16 바이트수 + UTF-8
        public static string ToString(byte[] src, ref int i)
        {
            // The prefix is a byte count; i moves past prefix and bytes, ready for the next field.
            UInt16 ushortLen = BitConverter.ToUInt16(src, i); i += sizeof(UInt16);
            string s         = Encoding.UTF8.GetString(src, i, ushortLen); i += ushortLen;
            return s;
        }

        public static int ToInt(byte[] src, ref int i)
        {
            int v = BitConverter.ToInt32(src, i); i += sizeof(Int32);
            return v;
        }

        // 목록 : UInt16 개수, 항목마다 UInt16 길이 + 바이트. f 는 항목 바이트(제 길이 만큼)를 받는다.
        public static List<T> ToList<T>(byte[] src, ref int i, Func<byte[], T> f)
        {
            // Each item is copied into its own array so f parses it from offset 0; a count of 0
            // gives an empty list and leaves i 2 bytes on.
            List<T> ls = new List<T>();
            UInt16 ushortLen = BitConverter.ToUInt16(src, i); i += sizeof(UInt16);
            for (int j = 0; j < ushortLen; j++)
            {
                UInt16 packlen = BitConverter.ToUInt16(src, i); i += sizeof(UInt16);
                byte[] ar      = new byte[packlen];
                Array.Copy(src, i, ar, 0, packlen); i += packlen;
                ls.Add(f(ar));
            }
            return ls;
        }

        public static int ByteArrayCopy(byte[] src, byte[] dst, int idx)
        {
            // Returns the next write offset so copies can be chained.
            Buffer.BlockCopy(src, 0, dst, idx, src.Length);
            return idx + src.Length;
        }

        // 문자열을 UInt16 바이트수 + UTF-8 로
        public static byte[] GetBytes(string s) => _LengthBytes(Encoding.UTF8.GetBytes(s));

        // 목록을 UInt16 개수, 항목마다 UInt16 길이 + 바이트로
        public static byte[] GetBytes(IEnumerable<byte[]> ls)
        {
            List<byte[]> lsSrc = ls.ToList();
            // Two items of 3 and 5 bytes give 2 + (2 + 3) + (2 + 5) = 14 bytes; ToList reads this
            // layout back.
            return BitConverter.GetBytes((UInt16)lsSrc.Count).Concat(lsSrc.SelectMany(_LengthBytes)).ToArray();
        }

        // 길이를 앞에 붙인 바이트
        protected static byte[] _LengthBytes(byte[] src) => BitConverter.GetBytes((UInt16)src.Length).Concat(src).ToArray();
    }

    // 시가총액 요청 : 한 쪽의 개수
    public class CqMarketTop : PacketHeader
    {
        public int iCnt;

        public CqMarketTop(byte[] src) : base(src)
        {
            int i = HeaderSize;
            // The only body field, directly after the header.
            iCnt = ToInt(src, ref i);
        }

        public static int Packet(byte[] buf, PacketIds id, int cnt) => Packet(buf, id, BitConverter.GetBytes(cnt));
    }

    // 차트 요청 : 단축코드, "이름,offset,count" ...
    public class CqSpotChart : PacketHeader
    {
        public string[] arg;

        public CqSpotChart(byte[] src) : base(src)
        {
            int i = HeaderSize;
            // Each list item is decoded as a UTF-8 string; Packet below writes each arg as such an
            // item, so the body is a list of strings like "일,0,20".
            arg = ToList(src, ref i, Encoding.UTF8.GetString).ToArray();
        }

        public static int Packet(byte[] buf, PacketIds id, params string[] arg) => Packet(buf, id, GetBytes(arg.Select(Encoding.UTF8.GetBytes)));
    }

    // 호가, 투자주체 요청 : 차트 요청과 같은 꼴
    public class CqWhoBuySell : CqSpotChart
    {
        /// <summary>
        /// Parses with CqSpotChart, since its body is the same string list.
        /// </summary>
        public CqWhoBuySell(byte[] src) : base(src) { }
    }

    // 현물마스터 응답 : 단축코드별 SpotMaster
    public class SaSpotMaster : PacketHeader
    {
        public Dictionary<string, SpotMaster> dic = new Dictionary<string, SpotMaster>();

        public SaSpotMaster(byte[] src) : base(src)
        {
            int i = HeaderSize;
            foreach (byte[] ar in ToList(src, ref i, ar => ar))
            {
                int j = 0;
                // Each entry holds the code string followed by the SpotMaster bytes, which are
                // parsed from j onward.
                string 단축코드 = ToString(ar, ref j);
                dic[단축코드]   = new SpotMaster(ar, j);
            }
        }

        /// <summary>
        /// Writes each pair as one list item: the key with its prefix, then the SpotMaster bytes.
        /// </summary>
        public static int Packet(byte[] buf, PacketIds id, Dictionary<string, SpotMaster> dic)
            => Packet(buf, id, GetBytes(dic.Select(kv => GetBytes(kv.Key).Concat(kv.Value.GetBytes()).ToArray())));
    }

    // 시가총액 응답 : 순위 차례로 한 쪽
    public class SaMarketTop : PacketHeader
    {
        public List<시가총액> ls;

        public SaMarketTop(byte[] src) : base(src)
        {
            int i = HeaderSize;
            // Each record gets its own array, so 시가총액 parses from 0.
            ls = ToList(src, ref i, ar => new 시가총액(ar, 0));
        }

        public static int Packet(byte[] buf, PacketIds id, IEnumerable<시가총액> ls) => Packet(buf, id, GetBytes(ls.Select(p => p.GetBytes())));
    }

    // 차트 응답 : 단축코드, 현물차트
    public class SaSpotChart : PacketHeader
    {
        public string   단축코드;
        public 현물차트 p현물차트;

        public SaSpotChart(byte[] src) : base(src)
        {
            int i = HeaderSize;
            단축코드  = ToString(src, ref i);
            // The chart bytes follow the code directly rather than as a list item, so parsing
            // continues at i.
            p현물차트 = new 현물차트(src, i);
        }

        /// <summary>
        /// arg selects which slice of each bar list goes out, e.g. "일,0,5".
        /// </summary>
        public static int Packet(byte[] buf, PacketIds id, string 단축코드, 현물차트 p현물차트, params string[] arg)
            => Packet(buf, id, GetBytes(단축코드), p현물차트.GetBytes(arg));
    }

    // 호가 응답 : 단축코드, 현물호가
    public class SaBidAsk : PacketHeader
    {
        public string   단축코드;
        public 현물호가 p현물호가;

        public SaBidAsk(byte[] src) : base(src)
        {
            int i = HeaderSize;
            단축코드  = ToString(src, ref i);
            // Same layout as the chart reply: the code, then 현물호가 parsed from i.
            p현물호가 = new 현물호가(src, i);
        }

        public static int Packet(byte[] buf, PacketIds id, string 단축코드, 현물호가 p현물호가)
            => Packet(buf, id, GetBytes(단축코드), p현물호가.GetBytes());
    }

    // 투자주체 응답 : 단축코드, 투자주체
    public class SaWhoBuySell : PacketHeader
    {
        public string   단축코드;
        public 투자주체 p투자주체;

        public SaWhoBuySell(byte[] src) : base(src)
        {
            int i = HeaderSize;
            단축코드  = ToString(src, ref i);
            p투자주체 = new 투자주체(src, i);
        }

        public static int Packet(byte[] buf, PacketIds id, string 단축코드, 투자주체 p투자주체, params string[] arg)
            => Packet(buf, id, GetBytes(단축코드), p투자주체.GetBytes(arg));
    }
}
