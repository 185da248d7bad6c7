using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace NorlaVik.Tests
{
    // 서버가 쓰는 응답을 1400 바이트 버퍼에 써서 GuestTcpClient 처럼 (byte[]) 생성자로 읽는다.
    public class PacketTests
    {
        static 차트인포 _봉(int k, string 일자) => new 차트인포
        {
            일자 = 일자, i시가 = 1000 + k, i고가 = 2000 + k, i저가 = 500 + k, i종가 = 1500 + k, l거래량 = 5000000000L + k,
            i3일선 = 3 + k, i5일선 = 5 + k, i20일선 = 20 + k, i60일선 = 60 + k, i120일선 = 120 + k, i240일선 = 240 + k,
        };

        [Fact]
        public void Requests_CarryTheirLengthAndBody()
        {
            byte[] buf = new byte[1400];
            int iPacket = CqMarketTop.Packet(buf, PacketIds.CQ_MARKETTOP03, 8);
            Assert.Equal(iPacket, new PacketHeader(buf).iLength);
            Assert.Equal(PacketIds.CQ_MARKETTOP03, PacketHeader.ParsePacketID(buf));
            Assert.Equal(8, new CqMarketTop(buf).iCnt);

            buf = new byte[1400];
            iPacket = CqWhoBuySell.Packet(buf, PacketIds.CQ_WHOBUYSELL_01, "005930", "일,0,20");
            Assert.Equal(iPacket, new PacketHeader(buf).iLength);
            Assert.Equal(new[] { "005930", "일,0,20" }, new CqSpotChart(buf).arg);

            Assert.Equal(PacketHeader.HeaderSize, PacketHeader.Packet(buf, PacketIds.CQ_SPOTMASTER_GUEST01, 0, 0, 0));
        }

        [Fact]
        public void SaSpotMaster_ReadsEachMaster_WithAndWithoutNxt()
        {
            var dic = new Dictionary<string, SpotMaster>
            {
                ["041510"] = new SpotMaster("에스엠", "SM Entertainment", "", "코스닥") { i제조업구분 = 0, i업종중분류 = 1037 },
                ["005930"] = new SpotMaster("삼성전자", "Samsung Electronics", "", "코스피") { i제조업구분 = 26, i업종중분류 = 13, NXT = "1" },
            };
            byte[] buf = new byte[1400];
            SaSpotMaster.Packet(buf, PacketIds.SA_SPOTMASTER_GUEST02, dic);

            SaSpotMaster sa = new SaSpotMaster(buf);
            Assert.Equal(PacketIds.SA_SPOTMASTER_GUEST02, sa.id);
            Assert.Null(sa.dic["041510"].NXT);
            Assert.Equal(1037, sa.dic["041510"].i업종중분류);
            Assert.Equal("1", sa.dic["005930"].NXT);
            Assert.Equal(("삼성전자", "Samsung Electronics", 26, 13), (sa.dic["005930"].kname, sa.dic["005930"].ename, sa.dic["005930"].i제조업구분, sa.dic["005930"].i업종중분류));
        }

        [Fact]
        public void SaSpotChart_SendsOnlyTheRequestedSlice_StoppingAtTheEnd()
        {
            현물차트 p = new 현물차트 { 종목명 = "한화에어로스페이스" };
            for (int k = 0; k < 25; k++) p.ls일.Add(_봉(k, $"202501{k:D2}"));
            for (int k = 0; k < 30; k++) p.ls01분.Add(_봉(k, $"20250102{k:D4}"));
            byte[] buf = new byte[1400];

            SaSpotChart.Packet(buf, PacketIds.SA_SPOTCHART_DAY01 + 1, "012450", p, "012450", "일,20,10");
            SaSpotChart sa = new SaSpotChart(buf);
            Assert.Equal(("012450", "한화에어로스페이스"), (sa.단축코드, sa.p현물차트.종목명));
            Assert.Equal(p.ls일.Skip(20).Select(x => x.GetBytes()), sa.p현물차트.ls일.Select(x => x.GetBytes()));
            Assert.Equal((1520, 5000000020L, 260), (sa.p현물차트.ls일[0].i종가, sa.p현물차트.ls일[0].l거래량, sa.p현물차트.ls일[0].i240일선));
            Assert.Empty(sa.p현물차트.ls월);
            Assert.Empty(sa.p현물차트.ls01분);

            // 한 쪽 20개 분봉이 1400 바이트에 든다.
            SaSpotChart.Packet(buf, PacketIds.SA_SPOTCHART_01M01, "012450", p, "012450", "분,0,20");
            sa = new SaSpotChart(buf);
            Assert.Equal(p.ls01분.Take(20).Select(x => x.일자), sa.p현물차트.ls01분.Select(x => x.일자));
            Assert.Empty(sa.p현물차트.ls일);
        }

        [Fact]
        public void SaMarketTop_ReadsAPageOfEight()
        {
            var ls = Enumerable.Range(1, 8).Select(k => new 시가총액
            {
                단축코드 = $"00{k}450", 종목명 = "한화에어로스페이스", 시장 = "코스닥", l시가총액 = 400000000000000L * k, i순위 = k, f시가총액비중 = 1.5f * k,
                i최고가52주 = 900000, i최저가52주 = 1000, f투자심리 = 70, f외국인지분율 = 50.12f, fPBR = 1.1f, fPER = -9.5f, fROE = 9, fROA = 6,
                f유보율 = 44150.5f, l매출액 = 3008709, f매출액증가율 = 16.2f, l영업이익 = 327260, f영업이익증가율 = 398.3f, l순이익 = 344514,
                i주당순이익 = 4950, l배당금 = 1446 + k,
            }).ToList();
            byte[] buf = new byte[1400];
            SaMarketTop.Packet(buf, PacketIds.SA_MARKETTOP02, ls);

            SaMarketTop sa = new SaMarketTop(buf);
            Assert.Equal(ls.Select(p => p.GetBytes()), sa.ls.Select(p => p.GetBytes()));
            시가총액 p8 = sa.ls[7];
            Assert.Equal(("008450", "코스닥", 3200000000000000L, 12f, -9.5f, 1454L), (p8.단축코드, p8.시장, p8.l시가총액, p8.f시가총액비중, p8.fPER, p8.l배당금));
        }

        [Fact]
        public void SaBidAsk_ReadsTheLadderFromTheNearestLevel()
        {
            현물호가 p = new 현물호가();
            for (int k = 1; k <= 10; k++) p.dic[k] = (50000 + 100 * k, 50000 - 100 * k, k, 100 + k);
            byte[] buf = new byte[1400];
            SaBidAsk.Packet(buf, PacketIds.SA_BIDASK_01, "005930", p);

            SaBidAsk sa = new SaBidAsk(buf);
            Assert.Equal("005930", sa.단축코드);
            Assert.Equal(p.dic.OrderBy(kv => kv.Key), sa.p현물호가.dic.OrderBy(kv => kv.Key));
        }

        [Fact]
        public void SaWhoBuySell_ReadsTheRequestedDays()
        {
            투자주체 p = new 투자주체 { 종목명 = "삼성전자" };
            for (int k = 0; k < 30; k++) p.ls일.Add(new 투자주체.수급($"202501{k:D2}", 50000 + k, -k, 11535813L * k, -k, 2, 3, 4, k, 6, 7, -8));
            byte[] buf = new byte[1400];
            SaWhoBuySell.Packet(buf, PacketIds.SA_WHOBUYSELL_01, "005930", p, "005930", "일,0,20");

            SaWhoBuySell sa = new SaWhoBuySell(buf);
            Assert.Equal(("005930", "삼성전자", 20), (sa.단축코드, sa.p투자주체.종목명, sa.p투자주체.ls일.Count));
            Assert.Equal(p.ls일.Take(20).Select(x => x.GetBytes()), sa.p투자주체.ls일.Select(x => x.GetBytes()));

            // 수를 주지 않거나 남은 것보다 많이 달라면 목록 끝까지
            SaWhoBuySell.Packet(buf, PacketIds.SA_WHOBUYSELL_01, "005930", p, "005930", "일,25");
            Assert.Equal(p.ls일.Skip(25).Select(x => x.GetBytes()), new SaWhoBuySell(buf).p투자주체.ls일.Select(x => x.GetBytes()));
        }

        [Fact]
        public void 호가단위_And_조백억_FollowTheKrxUnits()
        {
            int[] ar가격 = { 1999, 2000, 4999, 5000, 19999, 20000, 49999, 50000, 199999, 200000, 499999, 500000 };
            Assert.Equal(new[] { 1, 5, 5, 10, 10, 50, 50, 100, 100, 500, 500, 1000 }, ar가격.Select(시가총액.호가단위));

            Assert.Equal("405조 12백억", 시가총액.조백억(405_129_000_000_000L));
            Assert.Equal("0조 85백억", 시가총액.조백억(859_900_000_000L));
        }
    }
}
