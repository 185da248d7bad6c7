using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NorlaVik.MarketServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorlaVik.Tests
{
    // 세 가지 일 : 시작, 시가총액 조회, 종목정보. 시세 서버 대역을 따로 띄우고 MainForm 을 Program 처럼 쓴다.
    public class JobTests
    {
        static readonly string _dir = AppDomain.CurrentDomain.BaseDirectory;

        static IEnumerable<Control> _All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(_All(x)));

        static bool _Wait(Func<bool> until, double seconds = 30)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!until() && sw.Elapsed.TotalSeconds < seconds) { Application.DoEvents(); Thread.Sleep(20); }
            return until();
        }

        static void _Click(Control c, string text) => _All(c).OfType<Button>().First(b => b.Text == text).PerformClick();

        static List<BalanceCtrl> _Rows(MainForm f) => _All(f).OfType<BalanceCtrl>().ToList();

        // 서버를 띄우고 MainForm 을 열어 job 을 한다.
        static void _WithServer(Action<MainForm, List<종목>> job)
        {
            Process ps = Process.Start(new ProcessStartInfo("mono", Path.Combine(_dir, "MarketServer.exe"))
                                       { UseShellExecute = false, RedirectStandardOutput = true });
            MainForm f = new MainForm();
            try
            {
                Assert.StartsWith("MarketServer", ps.StandardOutput.ReadLine());
                f.Show();
                job(f, MarketServer.MarketServer.Load(Path.Combine(_dir, "stocks.txt")));
            }
            finally
            {
                f.Close();
                if (!ps.HasExited) ps.Kill();
            }
        }

        [Fact]
        public void Start_OpensMarketCapTab_AndWithoutServer조회DoesNothing()
        {
            MainForm f = new MainForm();
            f.Show();
            try
            {
                TabControl tc = _All(f).OfType<TabControl>().Single();
                Assert.IsType<BalanceTabPage>(tc.TabPages[0]);
                Assert.Equal("시가총액", tc.TabPages[0].Text);

                _Click(f, "조회(99)");
                _Wait(() => false, 1);
                Assert.Empty(_Rows(f));
            }
            finally { f.Close(); }
        }

        [Fact]
        public void GuestTcpClient_OnTheGivenPort_ReadsASplitAnswerWhole_AndEndsWhenTheServerCloses()
        {
            TcpListener pListener = new TcpListener(IPAddress.Loopback, 0);
            pListener.Start();
            List<PacketHeader> ls = new List<PacketHeader>();
            GuestTcpClient pClient = new GuestTcpClient(p => { lock (ls) ls.Add(p); });
            try
            {
                pClient.Start(((IPEndPoint)pListener.LocalEndpoint).Port);
                Assert.True(pListener.Pending());
                using (TcpClient pServer = pListener.AcceptTcpClient())
                {
                    현물호가 p = new 현물호가();
                    for (int k = 1; k <= 10; k++) p.dic[k] = (50000 + 100 * k, 50000 - 100 * k, k, 100 + k);
                    byte[] arSa = new byte[1400];
                    SaBidAsk.Packet(arSa, PacketIds.SA_BIDASK_01, "005930", p);
                    pServer.GetStream().Write(arSa, 0, 100);     // 한 응답이 두 번에 나뉘어 온다.
                    Thread.Sleep(300);
                    pServer.GetStream().Write(arSa, 100, 1300);
                    _Wait(() => false, 1);
                    lock (ls) Assert.Equal(p.dic.OrderBy(kv => kv.Key), Assert.IsType<SaBidAsk>(Assert.Single(ls)).p현물호가.dic.OrderBy(kv => kv.Key));
                }
                _Wait(() => false, 1);
                Assert.False(pClient.Stop());      // 서버가 끊자 읽기를 마쳤다.
            }
            finally { pClient.Stop(); pListener.Stop(); }
        }

        [Fact]
        public void 조회_AddsOneRowPerStock_InMarketCapOrder()
        {
            _WithServer((f, ls종목) =>
            {
                _Click(f, "조회(99)");
                Assert.True(_Wait(() => _Rows(f).Count == ls종목.Count), $"{_Rows(f).Count} rows");

                var lsExpected = ls종목.OrderByDescending(p => p.p시가총액.l시가총액).ToList();
                for (int i = 0; i < lsExpected.Count; i++)
                {
                    종목 p = lsExpected[i];
                    string[] lsText = _Rows(f)[i].Controls.OfType<Label>().Select(lb => lb.Text).ToArray();
                    Assert.Equal($"{i + 1:D2}", lsText[0]);
                    Assert.Equal($"{p.p시가총액.종목명}({p.단축코드})", lsText[1]);
                    Assert.Equal($"{p.p현물차트.ls일[1].i종가:N0}", lsText[3]);
                    Assert.Equal(시가총액.조백억(p.p시가총액.l시가총액), lsText[11]);
                }

                // 일봉이 없어도 월봉은 그리고, 빈 생성자도 차트 둘과 버튼을 둔다.
                BalanceCtrl p월봉만 = new BalanceCtrl(1, new List<string>(), null!, ls종목[0].p현물차트.ls월.Take(3).ToList(), null);
                Assert.Equal(3, p월봉만.Controls.OfType<Chart>().Single(c => c.Name == "ChartMonth").Series[0].Points.Count);
                BalanceCtrl p빈 = new BalanceCtrl();
                Assert.Equal((2, 1), (p빈.Controls.OfType<Chart>().Count(), p빈.Controls.OfType<Button>().Count()));
            });
        }

        [Fact]
        public void 정보보기_OpensStockTab_WithChartsLadderAndInvestors()
        {
            _WithServer((f, ls종목) =>
            {
                _Click(f, "조회(99)");
                Assert.True(_Wait(() => _Rows(f).Count == ls종목.Count));
                _Click(_Rows(f)[0], "정보보기");
                Assert.True(_Wait(() => _All(f).OfType<StockItemInfoTabPage>().Any()));

                종목 p = ls종목.OrderByDescending(x => x.p시가총액.l시가총액).First();
                StockItemInfoTabPage page = _All(f).OfType<StockItemInfoTabPage>().Single();
                Assert.Equal($"{p.p시가총액.종목명}({p.단축코드})", page.Text);

                Chart 일봉 = _All(page).OfType<Chart>().Single(c => c.Name == "ChartDay");
                Assert.Equal(130, 일봉.Series[0].Points.Count);
                Assert.Equal(p.p현물차트.ls일[0].일자, 일봉.Series[0].Points[0].XValue);
                Assert.Equal(p.p현물차트.ls일[129].일자, 일봉.Series[0].Points[129].XValue);
                Assert.Equal(Math.Min(60, p.p현물차트.ls월.Count), _All(page).OfType<Chart>().Single(c => c.Name == "ChartMonth").Series[0].Points.Count);
                Assert.Equal(430, _All(page).OfType<Chart>().Single(c => c.Name == "ChartMinute").Series[0].Points.Count);

                Assert.Equal(20, _All(page).OfType<ListView>().Single(lv => lv.Name == "_lvBidAsk").Items.Count);
                ListView lv투자주체 = _All(page).OfType<ListView>().Single(lv => lv.Name == "투자주체");
                Assert.Equal(20, lv투자주체.Items.Count);
                Assert.Equal($"{p.p투자주체.ls일[0].i외국인순매수:N0}", lv투자주체.Items[0].SubItems[4].Text);

                // 신규 상장 : 일봉이 하나뿐이면 (거래량이 있든 없든) 그 시가를 전일종가 삼아 연다.
                foreach (long l거래량 in new[] { 100L, 0L })
                {
                    현물차트 p신규 = new 현물차트 { 종목명 = "신규" };
                    p신규.ls일.Add(new 차트인포 { 일자 = "20261211", i시가 = 10000, i고가 = 10500, i저가 = 9900, i종가 = 10200, l거래량 = l거래량 });
                    page = new StockItemInfoTabPage("999999", p신규, p.p시가총액, p.p현물호가, new 투자주체());
                    Assert.Equal("10,000", _All(page).OfType<ListView>().Single(lv => lv.Name == "LvInfo1").Items[0].SubItems[1].Text);
                    Assert.Equal(20, _All(page).OfType<ListView>().Single(lv => lv.Name == "_lvBidAsk").Items.Count);
                }
            });
        }
    }
}
