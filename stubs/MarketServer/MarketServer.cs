/******************************************************************
 
 파일명 : MarketServer.cs
 
 설  명 : 시세 서버 대역 (stand-in). 127.0.0.1:26504 에서 GuestTcpClient 의
          요청에 답한다. 종목은 옆의 stocks.txt (또는 첫 인자의 경로) 에서 읽고,
          봉은 종목마다 같은 씨앗의 무작위 걸음으로 시작할 때마다 똑같이 만든다.
          응답은 1400 바이트 한 덩이씩. 로그인도 실시간 시세도 없다.
 
*******************************************************************/
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NorlaVik.MarketServer
{
    public static class MarketServer
    {
        static void Main(string[] args)
        {
            List<종목> ls종목 = Load(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stocks.txt"));
            TcpListener pListener = new TcpListener(IPAddress.Loopback, 26504);
            pListener.Start();
            Console.WriteLine("MarketServer: {0}, 종목 {1}개", pListener.LocalEndpoint, ls종목.Count);
            for (; ; )
            {
                TcpClient pClient = pListener.AcceptTcpClient();
                new Thread(() => _Serve(pClient, ls종목)) { IsBackground = true }.Start();
            }
        }

        // 종목을 읽고 시장마다 순위와 비중을 매긴다.
        public static List<종목> Load(string path)
        {
            DateTime d최근 = DateTime.Today;
            while (d최근.DayOfWeek == DayOfWeek.Saturday || d최근.DayOfWeek == DayOfWeek.Sunday) d최근 = d최근.AddDays(-1);

            List<종목> ls종목 = File.ReadAllLines(path).Where(s => s.Trim() != "" && !s.StartsWith("#"))
                                   .Select(s => new 종목(s, d최근)).ToList();
            foreach (var g in ls종목.Select(p => p.p시가총액).GroupBy(p => p.시장))
            {
                long l합 = g.Sum(p => p.l시가총액);
                int  i순위 = 0;
                foreach (시가총액 p in g.OrderByDescending(p => p.l시가총액))
                {
                    p.i순위         = ++i순위;
                    p.f시가총액비중 = (float)(p.l시가총액 * 100.0 / l합);
                }
            }
            return ls종목;
        }

        // 요청을 헤더의 길이로 잘라 온 차례로 답한다.
        static void _Serve(TcpClient pClient, List<종목> ls종목)
        {
            try
            {
                using (pClient)
                {
                    NetworkStream pStream = pClient.GetStream();
                    List<byte>    lsRead  = new List<byte>();
                    byte[]        arBuf   = new byte[4096];
                    int           iRead;
                    while ((iRead = pStream.Read(arBuf, 0, arBuf.Length)) > 0)
                    {
                        lsRead.AddRange(arBuf.Take(iRead));
                        int iLength;
                        while (lsRead.Count >= PacketHeader.HeaderSize
                               && lsRead.Count >= (iLength = new PacketHeader(lsRead.Take(PacketHeader.HeaderSize).ToArray()).iLength))
                        {
                            byte[] arCq = lsRead.GetRange(0, iLength).ToArray();
                            lsRead.RemoveRange(0, iLength);
                            byte[] arSa = new byte[1400];
                            if (_Answer(arCq, arSa, ls종목) > 0) pStream.Write(arSa, 0, arSa.Length);
                        }
                    }
                }
            }
            catch (IOException) { }     // 클라이언트가 끊었다.
        }

        // 요청 하나에 답을 arSa 에 쓰고 그 길이를 돌려준다. (답하지 않는 요청은 0)
        static int _Answer(byte[] arCq, byte[] arSa, List<종목> ls종목)
        {
            PacketIds id = PacketHeader.ParsePacketID(arCq);

            if (id == PacketIds.CQ_SPOTMASTER_GUEST01 || id == PacketIds.CQ_SPOTMASTER_GUEST02)
            {
                string 시장 = id == PacketIds.CQ_SPOTMASTER_GUEST01 ? "코스피" : "코스닥";
                return SaSpotMaster.Packet(arSa, id + 1, ls종목.Where(p => p.p시가총액.시장 == 시장).ToDictionary(p => p.단축코드, p => p.pMaster));
            }
            if (PacketIds.CQ_MARKETTOP01 <= id && id <= PacketIds.CQ_MARKETTOP08)
            {
                int cnt = new CqMarketTop(arCq).iCnt;
                return SaMarketTop.Packet(arSa, id + 1, ls종목.Select(p => p.p시가총액).OrderByDescending(p => p.l시가총액)
                                                             .Skip((id - PacketIds.CQ_MARKETTOP01) / 2 * cnt).Take(cnt));
            }

            string[] arg = new CqSpotChart(arCq).arg;
            종목?    p종목 = ls종목.Find(p => arg.Length > 0 && p.단축코드 == arg[0]);
            현물차트 p현물차트 = p종목?.p현물차트 ?? new 현물차트();
            if (id == PacketIds.CQ_MARKETTOP_CHART)
                return SaSpotChart.Packet(arSa, PacketIds.SA_MARKETTOP_CHART, arg[0], p현물차트, arg);
            if (PacketIds.CQ_SPOTCHART_DAY01 <= id && id <= PacketIds.CQ_SPOTCHART_DAYEND)
                return SaSpotChart.Packet(arSa, id + (PacketIds.SA_SPOTCHART_DAY01 - PacketIds.CQ_SPOTCHART_DAY01), arg[0], p현물차트, arg);
            if (PacketIds.CQ_SPOTCHART_MON01 <= id && id <= PacketIds.CQ_SPOTCHART_MONEND)
                return SaSpotChart.Packet(arSa, id + (PacketIds.SA_SPOTCHART_MON01 - PacketIds.CQ_SPOTCHART_MON01), arg[0], p현물차트, arg);
            if (PacketIds.CQ_SPOTCHART_01M01 <= id && id <= PacketIds.CQ_SPOTCHART_01MEND)
                return SaSpotChart.Packet(arSa, id + (PacketIds.SA_SPOTCHART_01M01 - PacketIds.CQ_SPOTCHART_01M01), arg[0], p현물차트, arg);
            if (PacketIds.CQ_BIDASK_01 <= id && id <= PacketIds.CQ_BIDASK_END)
                return SaBidAsk.Packet(arSa, id + (PacketIds.SA_BIDASK_01 - PacketIds.CQ_BIDASK_01), arg[0], p종목?.p현물호가 ?? new 현물호가());
            if (PacketIds.CQ_WHOBUYSELL_01 <= id && id <= PacketIds.CQ_WHOBUYSELL_END)     // 없는 종목은 0 개
                return SaWhoBuySell.Packet(arSa, id + (PacketIds.SA_WHOBUYSELL_01 - PacketIds.CQ_WHOBUYSELL_01), arg[0], p종목?.p투자주체 ?? new 투자주체 { 종목명 = "" }, arg);
            return 0;
        }
    }

    // 종목 하나 : 파일의 한 줄과 그로부터 만든 봉, 호가, 투자주체
    public class 종목
    {
        public const int iDays       = 1300;  // 60개월, 240일선, 52주에 넉넉한 거래일
        public const int iMinuteDays = 2   ;  // 1분봉을 두는 최근 거래일 (하루 390개)

        public string     단축코드  ;
        public SpotMaster pMaster   ;
        public 시가총액   p시가총액 ;
        public 현물차트   p현물차트 ;
        public 현물호가   p현물호가 = new 현물호가();
        public 투자주체   p투자주체 = new 투자주체();

        // 단축코드 종목명 영문명 시장 제조업구분 업종중분류 NXT 상장주식수 시작가 외국인지분율 PBR ROE ROA 유보율
        // 매출액 매출액증가율 영업이익 영업이익증가율 순이익 주당순이익 배당금
        public 종목(string line, DateTime d최근)
        {
            string[] s = line.Split('\t');
            단축코드 = s[0];
            pMaster  = new SpotMaster(s[1], s[2], "", s[3]) { i제조업구분 = int.Parse(s[4]), i업종중분류 = int.Parse(s[5]), NXT = s[6] };
            long l주식수 = long.Parse(s[7]);
            p시가총액 = new 시가총액
            {
                단축코드 = s[0], 종목명 = s[1], 시장 = s[3],
                f외국인지분율 = float.Parse(s[9]),  fPBR = float.Parse(s[10]), fROE = float.Parse(s[11]), fROA = float.Parse(s[12]),
                f유보율 = float.Parse(s[13]),       l매출액 = long.Parse(s[14]), f매출액증가율 = float.Parse(s[15]),
                l영업이익 = long.Parse(s[16]),      f영업이익증가율 = float.Parse(s[17]), l순이익 = long.Parse(s[18]),
                i주당순이익 = int.Parse(s[19]),     l배당금 = long.Parse(s[20]),
            };
            p현물차트 = new 현물차트 { 종목명 = s[1] };
            p투자주체.종목명 = s[1];

            // 거래일 (주말 빼고), 오래된 날부터
            List<DateTime> lsDay = new List<DateTime>();
            for (DateTime d = d최근; lsDay.Count < iDays; d = d.AddDays(-1))
                if (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday) lsDay.Insert(0, d);

            // 1분마다 ±0.15% 안의 걸음. 일봉은 그 날 390분을 모은 것.
            Random r      = new Random(int.Parse(단축코드));
            double f가격  = double.Parse(s[8]);
            var    ls일   = p현물차트.ls일;
            var    ls01분 = p현물차트.ls01분;
            foreach (DateTime d in lsDay)
            {
                차트인포 p일 = new 차트인포 { 일자 = d.ToString("yyyyMMdd"), i시가 = _Tick(f가격), i저가 = int.MaxValue };
                for (int m = 0; m < 390; m++)
                {
                    int  i시가   = _Tick(f가격);
                    f가격       *= 1 + (r.NextDouble() - 0.5) * 0.003;
                    int  i종가   = _Tick(f가격);
                    long l거래량 = r.Next(1, (int)(l주식수 / 100000) + 2);
                    p일.i고가    = Math.Max(p일.i고가, Math.Max(i시가, i종가));
                    p일.i저가    = Math.Min(p일.i저가, Math.Min(i시가, i종가));
                    p일.i종가    = i종가;
                    p일.l거래량 += l거래량;
                    if (d >= lsDay[lsDay.Count - iMinuteDays])
                        ls01분.Add(new 차트인포 { 일자 = d.AddMinutes(540 + m).ToString("yyyyMMddHHmm"), i시가 = i시가, i종가 = i종가,
                                                 i고가 = Math.Max(i시가, i종가), i저가 = Math.Min(i시가, i종가), l거래량 = l거래량 });
                }
                ls일.Add(p일);
            }
            p현물차트.ls월 = ls일.GroupBy(p => p.일자.Substring(0, 6)).Select(g => new 차트인포
            {
                일자 = g.Last().일자, i시가 = g.First().i시가, i고가 = g.Max(p => p.i고가), i저가 = g.Min(p => p.i저가),
                i종가 = g.Last().i종가, l거래량 = g.Sum(p => p.l거래량),
            }).ToList();

            // 이동평균을 매기고 최근 봉이 앞으로
            foreach (var ls in new[] { p현물차트.ls월, ls일, ls01분 })
            {
                for (int k = 0; k < ls.Count; k++)
                {
                    int 평균(int n) => (int)ls.GetRange(Math.Max(0, k - n + 1), Math.Min(n, k + 1)).Average(p => p.i종가);
                    (ls[k].i3일선, ls[k].i5일선, ls[k].i20일선, ls[k].i60일선, ls[k].i120일선, ls[k].i240일선)
                        = (평균(3), 평균(5), 평균(20), 평균(60), 평균(120), 평균(240));
                }
                ls.Reverse();
            }

            int i현재가 = ls일[0].i종가;
            p시가총액.l시가총액   = i현재가 * l주식수;
            p시가총액.i최고가52주 = ls일.Take(250).Max(p => p.i고가);
            p시가총액.i최저가52주 = ls일.Take(250).Min(p => p.i저가);
            p시가총액.f투자심리   = Enumerable.Range(0, 10).Count(k => ls일[k].i종가 > ls일[k + 1].i종가) * 10;
            p시가총액.fPER        = p시가총액.i주당순이익 == 0 ? 0 : (float)i현재가 / p시가총액.i주당순이익;

            // 현재가 둘레 10단계 호가
            int i매도호가 = i현재가, i매수호가 = i현재가;
            for (int k = 1; k <= 10; k++)
            {
                i매수호가 -= 시가총액.호가단위(i매수호가 - 1);
                p현물호가.dic[k] = (i매도호가, i매수호가, r.Next(1, 500), r.Next(1, 500));
                i매도호가 += 시가총액.호가단위(i매도호가);
            }

            // 투자주체별 순매수 : 기관은 금투, 투신, 사모, 기금의 합, 개인은 외국인과 기관의 반대
            for (int k = 0; k + 1 < ls일.Count; k++)
            {
                차트인포 p = ls일[k];
                int x = (int)(p.l거래량 / 10);
                int 난수() => r.Next(-x, x + 1);
                int i외국인 = 난수(), i금투 = 난수() / 2, i투신 = 난수() / 2, i사모 = 난수() / 2, i기금 = 난수() / 2;
                int i기관   = i금투 + i투신 + i사모 + i기금;
                p투자주체.ls일.Add(new 투자주체.수급(p.일자, p.i종가, p.i종가 - ls일[k + 1].i종가, p.l거래량,
                                                   i외국인, i기관, i기금, 난수(), -(i외국인 + i기관), i금투, i투신, i사모));
            }
        }

        // 그 가격대의 호가단위로 내림
        static int _Tick(double f가격)
        {
            int i가격 = (int)f가격;
            return i가격 - i가격 % 시가총액.호가단위(i가격);
        }
    }
}
