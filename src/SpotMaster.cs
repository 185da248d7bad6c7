/******************************************************************
 
 파일명 : SpotMaster.cs
 
 설  명 : 현물마스터 (서버:SaSpotMaster.cs)
 
*******************************************************************/
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NorlaVik
{
    // 현물마스터
    [Serializable]
    public class SpotMaster
    {
        /// <summary>
        /// Only kname, ename, the two ints and NXT travel in the GetBytes byte form. Every other
        /// field moves only through the constructors and Copy.
        /// </summary>
        public string kname               ;  // 종목명 (한글)
        public string ename               ;  // 종목명 (영어)
        public int i제조업구분            ;  // (제조업구분, 코스피200, TOPIX대분류, 지수업종대분류(코스피200))
        public int i업종중분류            ;  // (TOPIX중분류, KOSDAQ Global편입여부, 지수업종중분류(코스피200))
        /// <summary>
        /// Written only when non-empty. The byte constructor reads it only if bytes remain after
        /// the two ints.
        /// </summary>
        public string NXT                ;  // NXT 소속여부, 0 해당없음, 1 KOSPI,  2 KOSDAQ, 3 KONEX
        /// <summary>
        /// NonSerialized fields are skipped by binary serialization and come back null after
        /// deserializing.
        /// </summary>
        [NonSerialized]
        public string? 상장일             ;  // 상장일자. YYYYMMDD
        [NonSerialized]
        public string? dbname             ;  // db명
        [NonSerialized]
        public string? market             ;  // 시장 코스피, 코스닥 , 코넥스
        /// <summary>
        /// These numeric fields are not part of the GetBytes form, so the byte constructor leaves
        /// them at zero.
        /// </summary>
        public int i전일종가              ;
        public long l전일거래량           ;
        public long l자본금               ;  // 자본금

        public SpotMaster(){}
        /// <summary>
        /// Copy constructor that takes every field value from p through Copy.
        /// </summary>
        public SpotMaster(SpotMaster p)
        {
            Copy(p);
        }

        /// <summary>
        /// Sets only the names, dbname and market. The numbers stay zero and NXT stays null.
        /// </summary>
        public SpotMaster(
            string kname, 
            string ename, 
            string dbname, 
            string market)
        {
            this.kname    = kname   ;
            this.ename    = ename   ;
            this.dbname   = dbname  ;
            this.market   = market  ;
        }

        public SpotMaster(
            string 상장일, string kname, string ename, string dbname, string market, long 자본금)
        {
            this.상장일      = 상장일     ;
            this.kname       = kname      ;
            this.ename       = ename      ;
            this.dbname      = dbname     ;
            this.market      = market     ;
            this.l자본금    = 자본금   ;
        }
        // 바이트배열로 부터 형변환.
        public SpotMaster(byte[] src) : this(src, 0) { }

        /// <summary>
        /// Reads from offset i, which the helpers advance by ref. The order has to match GetBytes:
        /// kname, ename, the two ints, then the optional NXT.
        /// </summary>
        public SpotMaster(byte[] src, int i)
        {
            kname           = PacketHeader.ToString(src, ref i);
            ename           = PacketHeader.ToString(src, ref i);
            i제조업구분      = PacketHeader.ToInt(src, ref i);
            i업종중분류       = PacketHeader.ToInt(src, ref i);
            // A record written without NXT ends right after the second int, so the length check is
            // what keeps the read from running past the end.
            if(src.Length > i) NXT             = PacketHeader.ToString(src, ref i);
        }

        // 바이트 배열로 변환
        public virtual byte[] GetBytes()
        {
            // First adds up the size of every part, then allocates an exact-size array and copies
            // the parts in order.
            int        iPacket    = 0;

            byte[]     kname_src   = Encoding.UTF8.GetBytes(kname);
            // Each string gets a two-byte length prefix that counts UTF-8 bytes, not characters:
            // "가나" is 2 characters but 6 bytes.
            byte[]     kname_len   = BitConverter.GetBytes((UInt16)kname_src.Length);
            iPacket                += sizeof(UInt16);
            iPacket                += kname_src.Length;

            byte[]     ename_src   = Encoding.UTF8.GetBytes(ename);
            byte[]     ename_len   = BitConverter.GetBytes((UInt16)ename_src.Length);
            iPacket                += sizeof(UInt16);
            iPacket                += ename_src.Length;

            // BitConverter writes 4 bytes in the machine's byte order.
            byte[]     i제조업구분_src      = BitConverter.GetBytes(  i제조업구분);
            iPacket                += i제조업구분_src.Length;

            byte[]     i업종중분류_src       = BitConverter.GetBytes(   i업종중분류);
            iPacket                += i업종중분류_src.Length;

            byte[]? NXT_src             = null;
            byte[]? NXT_len             = null;
            // A null or empty NXT adds nothing, not even a length prefix.
            if(!String.IsNullOrEmpty(NXT))
            {
                NXT_src                 = System.Text.Encoding.UTF8.GetBytes(NXT);
                NXT_len                 = System.BitConverter.GetBytes((UInt16)NXT_src.Length);
                iPacket                += sizeof(UInt16);
                iPacket                += NXT_src.Length;
            }

            // Example: kname 2 bytes, ename 1 byte, NXT 1 byte gives 2+2 + 2+1 + 4+4 + 2+1 = 18
            // bytes.
            byte[]     arBuf       = new byte[iPacket];
            Int32      idx         = 0;
                       // ByteArrayCopy returns the next write offset, which chains the copies.
                       idx = PacketHeader.ByteArrayCopy(kname_len, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(kname_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(ename_len, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(ename_src, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i제조업구분_src  , arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(i업종중분류_src   , arBuf, idx);
            if(NXT_src is not null && NXT_src.Length>0)
            {
                       idx = PacketHeader.ByteArrayCopy(NXT_len, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(NXT_src, arBuf, idx);
            }
            return arBuf;

        }

        public void Copy(SpotMaster p)
        {
            // A null source leaves this object unchanged.
            if( p == null) return ;

            // Copies every field, including the NonSerialized ones that the byte form leaves out.
            kname   = p.kname              ;
            ename   = p.ename              ;
            i제조업구분 = p.i제조업구분      ;
            i업종중분류= p.i업종중분류       ;
            NXT     = p.NXT                ;
            상장일   = p.상장일             ;
            dbname  = p.dbname             ;
            market  = p.market             ;
            i전일종가 = p.i전일종가          ;
            l전일거래량 = p.l전일거래량      ;
            l자본금  = p.l자본금            ;
        }

        public SpotMaster Clone()
        {
            // Returns a new object with the same field values. The strings are shared, which is
            // harmless because strings are immutable.
            return new SpotMaster(this);
        }

        // 거래소 업종코드 대분류
        public static string 거래소업종코드(int code)
        {
            // Maps codes 1 to 26 to names. Every other value, including 0 and negatives, gives
            // "기타".
            switch (code)
            {
                case 1 : return "종합주가지수(KOSPI)";
                case 2 : return "대형주";
                case 3 : return "중형주";
                case 4 : return "소형주";
                case 5 : return "음식료품";
                case 6 : return "섬유,의복";
                case 7 : return "종이,목재";
                case 8 : return "화학";
                case 9 : return "의약품";
                case 10: return "비금속광물";
                case 11: return "철강및금속";
                case 12: return "기계";
                case 13: return "전기,전자";
                case 14: return "의료정밀";
                case 15: return "운수장비";
                case 16: return "유통업";
                case 17: return "전기가스업";
                case 18: return "건설업";
                case 19: return "운수창고";
                case 20: return "통신업";
                case 21: return "금융업";
                case 22: return "은행";
                case 23: return "증권";
                case 24: return "보험";
                case 25: return "서비스업";
                case 26: return "제조업";
            }
            return "기타";
        }

        // 코스닥 업종코드 대분류
        public static string 코스닥업종코드(int code)
        {
           
            // The codes are sparse, so a gap such as 1005 also falls through to "기타".
            switch (code)
            {
                case 1001: return "종합지수"  ;
                case 1002: return "KOSDAQ 100";
                case 1003: return "KOSDAQ MID 300";
                case 1004: return "KOSDAQ SMALL";
                case 1012: return "기타서비스";
                case 1015: return "KOSDAQIT종합";
                case 1024: return "제조";
                case 1026: return "건설";
                case 1027: return "유통";
                case 1029: return "운송";
                case 1031: return "금융";
                case 1037: return "오락문화";
                case 1041: return "통신방송서비스";
                case 1042: return "IT S/W & SVC";
                case 1043: return "IT H/W";
                case 1056: return "음식료,담배";
                case 1058: return "섬유,의류";
                case 1062: return "종이,목재";
                case 1063: return "출판,매체복제";
                case 1065: return "화학";
                case 1066: return "제약";
                case 1067: return "비금속";
                case 1068: return "금속";
                case 1070: return "기계,장비";
                case 1072: return "일반전기전자";
                case 1074: return "의료,정밀기기";
                case 1075: return "운송장비,부품";
                case 1077: return "기타 제조";
                case 1151: return "통신서비스";
                case 1152: return "방송서비스";
                case 1153: return "인터넷";
                case 1154: return "디지털컨텐츠";
                case 1155: return "소프트웨어";
                case 1156: return "컴퓨터서비스";
                case 1157: return "통신장비";
                case 1158: return "정보기기";
                case 1159: return "반도체";
                case 1160: return "IT부품";
                case 1181: return "코스닥 우량기업";
                case 1182: return "코스닥 벤처기업";
                case 1183: return "코스닥 중견기업";
                case 1184: return "코스닥 신성장기업";
                case 1202: return "KOSDAQ 프리미어지수";
            }

            return "기타";

        }

    }


    // 투자주체
    public class 투자주체                        
    {                                          
        public string                  종목명 ;
        /// <summary>
        /// Entries are kept in list order. GetBytes can send a window of them selected by offset
        /// and count.
        /// </summary>
        public List<투자주체.수급>       ls일 = new List<투자주체.수급>();

        public 투자주체()
        {

        }


        // 바이트배열로 부터 형변환.
        public 투자주체(byte[] src) : this(src, 0) { }

        /// <summary>
        /// Layout: 종목명 as a length-prefixed string, a UInt16 entry count, then that many entries,
        /// each preceded by its own UInt16 byte length.
        /// </summary>
        public 투자주체(byte[] src, int i)
        {
            종목명          = PacketHeader.ToString(src, ref i);
            UInt16      ushortLen = BitConverter.ToUInt16(src, i); i += sizeof(UInt16) ; // ushort  2 크기
            for(int j=0; j<ushortLen; j++)
            {
                UInt16  packlen    = BitConverter.ToUInt16(src, i); i += sizeof(UInt16) ; // ushort  2 크기
                수급  p일  = new 수급(src, i);
                ls일.Add(p일);
                // Advancing by the prefix rather than by what 수급 consumed keeps the offset aligned
                // even if an entry carries extra bytes.
                i          += packlen;
            }

        }

        // 바이트 배열로 변환
        public virtual byte[] GetBytes(params string[] arg)
        {
            int iPacket = 0;
            byte[]     kname_src   = Encoding.UTF8.GetBytes(종목명);
            byte[]     kname_len   = BitConverter.GetBytes((UInt16)kname_src.Length);
            iPacket                += sizeof(UInt16);
            iPacket                += kname_src.Length;

            byte[]? ls일_len    = null;
            List<byte[]>? ls일_src  = null;
            string? s구분= null;
            // Uses the first arg that contains "일", otherwise one containing "d", otherwise one
            // containing "D". Text after commas gives an offset and a count, as in "d,3,20".
            if((s구분=_Contains("일", arg)) is not null || (s구분=_Contains("d", arg)) is not null || (s구분=_Contains("D", arg)) is not null)
            {
                int offset = 0;
                int cnt    = ls일.Count;
                string[] spl_cnt = s구분.Split(',');
                // Example: with 10 entries, "d,3,20" gives offset 3 and cnt 20, and the clamp
                // below cuts cnt to 7, sending entries 3 to 9. "d" alone sends all 10. A
                // non-numeric part makes int.Parse throw.
                if(spl_cnt is not null && spl_cnt.Length >= 2)   offset = int.Parse(spl_cnt[1]);
                if(spl_cnt is not null && spl_cnt.Length >= 3)   cnt    = int.Parse(spl_cnt[2]);
                // Limits cnt to the entries left after offset and never lets it go below zero.
                // Offset 12 with 10 entries gives min(cnt, -2) = -2, which becomes 0.
                cnt = Math.Max(0, Math.Min(cnt, ls일.Count - offset));    // 목록 끝을 넘으면 거기까지
                ls일_len               = BitConverter.GetBytes((UInt16)cnt); 
                iPacket               += sizeof(UInt16);
                ls일_src               = new List<byte[]>();
                // Each entry is serialized separately so its byte length can be written in front
                // of it.
                for(int i=offset; i < offset+cnt; i++)
                {
                    수급 p = ls일[i];
                    byte[] arp = p.GetBytes();
                    iPacket         += sizeof(UInt16);
                    iPacket         += arp.Length;
                    ls일_src.Add(arp);
                }
            }
            else  // 기본 0 개만 보낸다.
            {
                // With no selector the packet carries only the name and a count of 0.
                ls일_len  = BitConverter.GetBytes((UInt16)0);
                iPacket  += sizeof(UInt16);
            }

            // 바이트  배열 할당.
            byte[]     arBuf       = new byte[iPacket];
            int        idx         = 0;
                       idx = PacketHeader.ByteArrayCopy(kname_len, arBuf, idx);
                       idx = PacketHeader.ByteArrayCopy(kname_src, arBuf, idx);

            // 패킷 생성
            if(ls일_src!=null && ls일_src.Count>0)
            {
                       idx = PacketHeader.ByteArrayCopy(ls일_len, arBuf, idx);
                foreach(byte[] arr in ls일_src)
                {
                    byte[] j_len = BitConverter.GetBytes((UInt16)arr.Length);
                    idx = PacketHeader.ByteArrayCopy(j_len, arBuf, idx);
                    idx = PacketHeader.ByteArrayCopy(arr  , arBuf, idx);
                }
            }
            else
            {
                       idx = PacketHeader.ByteArrayCopy(ls일_len, arBuf, idx);
            }
           return arBuf;

        }

        /// <summary>
        /// Returns the first arg that contains s as a substring, so "day" matches "d". Returns null
        /// for a null or empty arg list.
        /// </summary>
        protected string? _Contains(string s, params string[] arg)
        {
            if(arg == null || arg.Length == 0)return null;
            foreach(var s1 in arg)
            {
                if(s1.Contains(s)) return s1;
            }
            return null;
        }



        // 투자주체별 수급현황
        public class 수급
        {

         /// <summary>
         /// Must be set before GetBytes, because Encoding.UTF8.GetBytes throws on a null string.
         /// </summary>
         public string     YMD              { get; set; } = null!; 
         public int     i종가              { get; set; } = 0;
         public int     i전일대비             { get; set; } = 0;
         public Int64   l거래량             { get; set; } = 0;
         public int     i외국인순매수          { get; set; } = 0;
         public int     i기관순매수           { get; set; } = 0;
         public int     i기금순매수           { get; set; } = 0;
         public int     i프로그램순매수         { get; set; } = 0;
         public int     i개인순매수           { get; set; } = 0;
         public int     i금투순매수           { get; set; } = 0;
         public int     i투신순매수           { get; set; } = 0;
         public int     i사모순매수           { get; set; } = 0;

        public 수급()
        {

        }

        public 수급(
         string     YMD             
        ,int     i종가            
        ,int     i전일대비           
        ,Int64   l거래량           
        ,int     i외국인순매수        
        ,int     i기관순매수         
        ,int     i기금순매수         
        ,int     i프로그램순매수       
        ,int     i개인순매수         
        ,int     i금투순매수         
        ,int     i투신순매수         
        ,int     i사모순매수         
        )
        {          
                                    
            this.YMD              =  YMD             ;
            this.i종가             = i종가            ;
            this.i전일대비            = i전일대비           ;
            this.l거래량            = l거래량           ;
            this.i외국인순매수         = i외국인순매수        ;
            this.i기관순매수          = i기관순매수         ;
            this.i기금순매수          = i기금순매수         ;
            this.i프로그램순매수        = i프로그램순매수       ;
            this.i개인순매수          = i개인순매수         ;
            this.i금투순매수          = i금투순매수         ;
            this.i투신순매수          = i투신순매수         ;
            this.i사모순매수          = i사모순매수         ;
        }

        // 바이트배열로 부터 형변환.
        public 수급(byte[] src) : this(src, 0) { }

        /// <summary>
        /// The order must match GetBytes: YMD, close, change, an 8-byte volume, then the eight
        /// 4-byte net-buy values.
        /// </summary>
        public 수급(byte[] src, int i)
        {  
           YMD              = PacketHeader.ToString(src, ref i);
           i종가             = BitConverter.ToInt32(src, i); i += sizeof(Int32) ;
           i전일대비            = BitConverter.ToInt32(src, i); i += sizeof(Int32) ;
           l거래량            = BitConverter.ToInt64(src, i); i += sizeof(Int64) ;
           i외국인순매수         = BitConverter.ToInt32(src, i); i += sizeof(Int32) ;
           i기관순매수          = BitConverter.ToInt32(src, i); i += sizeof(Int32) ;
           i기금순매수          = BitConverter.ToInt32(src, i); i += sizeof(Int32) ;
           i프로그램순매수        = BitConverter.ToInt32(src, i); i += sizeof(Int32) ;
           i개인순매수          = BitConverter.ToInt32(src, i); i += sizeof(Int32) ;
           i금투순매수          = BitConverter.ToInt32(src, i); i += sizeof(Int32) ;
           i투신순매수          = BitConverter.ToInt32(src, i); i += sizeof(Int32) ;
           i사모순매수          = BitConverter.ToInt32(src, i); i += sizeof(Int32) ;
        }

       // 바이트 배열로 변환
       public virtual byte[] GetBytes()
       {
           // Total size is 2 + YMD bytes + 48 fixed bytes (4+4+8+8×4). An 8-character ASCII
           // YYYYMMDD date gives 58 bytes.
           int        iPacket    = 0;

           byte[]     YMD_src   = Encoding.UTF8.GetBytes(YMD);
           byte[]     YMD_len   = BitConverter.GetBytes((UInt16)YMD_src.Length);
           iPacket                += sizeof(UInt16);
           iPacket                += YMD_src.Length;

           byte[]     i종가_src             = BitConverter.GetBytes(    i종가);
           iPacket                += i종가_src.Length;

           byte[]     i전일대비_src            = BitConverter.GetBytes(   i전일대비);
           iPacket                += i전일대비_src.Length;

           byte[]     l거래량_src            = BitConverter.GetBytes(   l거래량);
           iPacket                += l거래량_src.Length;

           byte[]     i외국인순매수_src         = BitConverter.GetBytes(i외국인순매수);
           iPacket                += i외국인순매수_src.Length;

           byte[]     i기관순매수_src          = BitConverter.GetBytes( i기관순매수);
           iPacket                += i기관순매수_src.Length;

           byte[]     i기금순매수_src          = BitConverter.GetBytes( i기금순매수);
           iPacket                += i기금순매수_src.Length;

           byte[]     i프로그램순매수_src        = BitConverter.GetBytes(i프로그램순매수);
           iPacket                += i프로그램순매수_src.Length;

           byte[]     i개인순매수_src          = BitConverter.GetBytes( i개인순매수);
           iPacket                += i개인순매수_src.Length;

           byte[]     i금투순매수_src          = BitConverter.GetBytes( i금투순매수);
           iPacket                += i금투순매수_src.Length;

           byte[]     i투신순매수_src          = BitConverter.GetBytes( i투신순매수);
           iPacket                += i투신순매수_src.Length;

           byte[]     i사모순매수_src          = BitConverter.GetBytes( i사모순매수);
           iPacket                += i사모순매수_src.Length;



           // Copies the parts in the same order the byte constructor reads them.
           byte[]     arBuf       = new byte[iPacket];
           Int32      idx         = 0;
                      idx = PacketHeader.ByteArrayCopy(YMD_len, arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(YMD_src, arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(i종가_src       , arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(i전일대비_src      , arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(l거래량_src      , arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(i외국인순매수_src   , arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(i기관순매수_src    , arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(i기금순매수_src    , arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(i프로그램순매수_src  , arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(i개인순매수_src    , arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(i금투순매수_src    , arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(i투신순매수_src    , arBuf, idx);
                      idx = PacketHeader.ByteArrayCopy(i사모순매수_src    , arBuf, idx);

           return arBuf;

       }
        

}



    }
    public class 수급동향                      
    {                                 
        public 수급동향()
        {

        }
    }


}
