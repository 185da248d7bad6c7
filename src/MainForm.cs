/******************************************************************
 
 파일명 : MainForm.cs
 
 설  명 : 주 화면. 시가총액 탭, 종목정보 탭, 서버 응답 처리
 
*******************************************************************/
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NorlaVik
{
    /// <summary>
    /// Holds the tab control and the client; requests go out through _pGuestTcpClient and each
    /// reply is sorted in _OnSa into the dictionaries below, keyed by 단축코드.
    /// </summary>
    public class MainForm : Form
    {
        protected const int        _iMarketTopCnt = 8  ;  // 시가총액 한 쪽 개수
        /// <summary>
        /// Also used as the count in the 투자주체 request, and as the step that splits longer chart
        /// requests.
        /// </summary>
        protected const int        _iChartCnt     = 20 ;  // 차트 한 쪽 봉 개수

        protected TabControl       _tc            = new TabControl();
        protected BalanceTabPage   _pBalanceTabPage   ;
        protected GuestTcpClient   _pGuestTcpClient   ;

        protected Dictionary<string, SpotMaster> _dicSpotMaster = new Dictionary<string, SpotMaster>();
        protected List<시가총액>                  _ls시가총액    = new List<시가총액>();   // 순위 차례
        /// <summary>
        /// Chart replies for a code not in this map are dropped, and the entry is removed when the
        /// 투자주체 reply arrives.
        /// </summary>
        protected Dictionary<string, 현물차트>    _dic현물차트   = new Dictionary<string, 현물차트>(); // 정보보기 받는 중
        protected Dictionary<string, 현물호가>    _dic현물호가   = new Dictionary<string, 현물호가>();

        public MainForm()
        {
            _pBalanceTabPage      = new BalanceTabPage(_On조회);
            _pBalanceTabPage.Text = "시가총액";
            // 응답은 읽기 스레드에서 오므로 UI 스레드로 넘긴다.
            _pGuestTcpClient      = new GuestTcpClient(p => BeginInvoke(new Action(() => _OnSa(p))));

            _tc.Dock = DockStyle.Fill;
            _tc.TabPages.Add(_pBalanceTabPage);
            Controls.Add(_tc);
            ClientSize = new Size(1880, 1000);
            Text = "NorlaVik";

            // Starting in Load means the window handle already exists, which BeginInvoke in the
            // reply callback needs.
            Load       += (s, e) => _pGuestTcpClient.Start(26504);
            FormClosed += (s, e) => _pGuestTcpClient.Stop();
        }

        // 조회 : 현물마스터, 시가총액 순위
        protected void _On조회(object? sender, EventArgs e)
        {
            // Only the ranking list is cleared; _dicSpotMaster keeps old entries, which the master
            // replies overwrite.
            _ls시가총액.Clear();
            _pGuestTcpClient.Cq현물마스터(PacketIds.CQ_SPOTMASTER_GUEST01);
            _pGuestTcpClient.Cq현물마스터(PacketIds.CQ_SPOTMASTER_GUEST02);
            for (PacketIds id = PacketIds.CQ_MARKETTOP01; id <= PacketIds.CQ_MARKETTOP08; id += 2)
                _pGuestTcpClient.Cq시가총액(id, _iMarketTopCnt);
        }

        // 정보보기 : "종목명(단축코드)" 의 월, 일, 분봉, 호가, 투자주체
        protected string _On정보보기(string s)
        {
            // LastIndexOf lets a name that itself holds parentheses work: "AB(C)(123456)" gives
            // "123456)" and TrimEnd leaves "123456".
            string 단축코드 = s.Substring(s.LastIndexOf('(') + 1).TrimEnd(')');
            _dic현물차트[단축코드] = new 현물차트();
            // 60 monthly bars go out as 3 requests, 130 daily as 7 and 430 one-minute bars as 22,
            // each with its own consecutive id.
            Cq현물차트(PacketIds.CQ_SPOTCHART_MON01, "월", 60);
            Cq현물차트(PacketIds.CQ_SPOTCHART_DAY01, "일", 130);
            Cq현물차트(PacketIds.CQ_SPOTCHART_01M01, "분", 430);
            _pGuestTcpClient.Cq현물호가(PacketIds.CQ_BIDASK_01, 단축코드);
            _pGuestTcpClient.Cq투자주체(PacketIds.CQ_WHOBUYSELL_01, 단축코드, $"일,0,{_iChartCnt}");
            return 단축코드;

            void Cq현물차트(PacketIds id, string s구분, int cnt)
            {
                // For 130 this sends "일,0,20" through "일,120,10": seven requests, the last one
                // clamped by Math.Min to the 10 bars left.
                for (int i = 0; i * _iChartCnt < cnt; i++)
                    _pGuestTcpClient.Cq현물차트(id + i, 단축코드, $"{s구분},{i * _iChartCnt},{Math.Min(_iChartCnt, cnt - i * _iChartCnt)}");
            }
        }

        // 서버 응답 (UI 스레드). 요청한 차례로 온다.
        protected void _OnSa(PacketHeader p)
        {
            switch (p)
            {
                case SaSpotMaster pSa:
                    foreach (var kv in pSa.dic) _dicSpotMaster[kv.Key] = kv.Value;
                    break;
                case SaMarketTop pSa:
                    foreach (시가총액 p시가총액 in pSa.ls)
                    {
                        _ls시가총액.Add(p시가총액);
                        // Each ranked item gets its own chart request for 5 daily and 3 monthly
                        // bars; that reply builds its row in _AddBalanceCtrl.
                        _pGuestTcpClient.Cq시가총액차트(PacketIds.CQ_MARKETTOP_CHART, p시가총액.단축코드, "일,0,5", "월,0,3");
                    }
                    break;
                // This guarded case must stay above the plain SaSpotChart case, or ranking charts
                // would be merged as detail charts.
                case SaSpotChart pSa when pSa.id == PacketIds.SA_MARKETTOP_CHART:
                    _AddBalanceCtrl(pSa.단축코드, pSa.p현물차트);
                    break;
                case SaSpotChart pSa:
                    // The p현물차트 declared here is also used by the SaWhoBuySell case below.
                    if (!_dic현물차트.TryGetValue(pSa.단축코드, out 현물차트 p현물차트)) break;
                    p현물차트.종목명 = pSa.p현물차트.종목명;
                    // Replies come in request order with rising offsets, so appending keeps each
                    // list most recent first.
                    p현물차트.ls월.AddRange(pSa.p현물차트.ls월);
                    p현물차트.ls일.AddRange(pSa.p현물차트.ls일);
                    p현물차트.ls01분.AddRange(pSa.p현물차트.ls01분);
                    break;
                case SaBidAsk pSa:
                    _dic현물호가[pSa.단축코드] = pSa.p현물호가;
                    break;
                case SaWhoBuySell pSa:   // 정보보기의 마지막 응답
                    if (!_dic현물차트.TryGetValue(pSa.단축코드, out p현물차트)) break;
                    // Removed before the page is built, so any chart reply arriving later for this
                    // code is ignored.
                    _dic현물차트.Remove(pSa.단축코드);
                    // A missing 호가 leaves p현물호가 null; the 호가 entry is kept and only replaced by
                    // the next reply for that code.
                    _dic현물호가.TryGetValue(pSa.단축코드, out 현물호가? p현물호가);
                    var page = new StockItemInfoTabPage(pSa.단축코드, p현물차트,
                        _ls시가총액.Find(x => x.단축코드 == pSa.단축코드), p현물호가, pSa.p투자주체);
                    _tc.TabPages.Add(page);
                    _tc.SelectedTab = page;
                    break;
            }
        }

        // 시가총액 한 줄. 라벨은 BalanceTabPage 머리글 차례로 두 개씩.
        protected void _AddBalanceCtrl(string 단축코드, 현물차트 p현물차트)
        {
            // FindIndex gives -1 when the code is no longer ranked, e.g. after 조회 cleared the
            // list, so iRank 0 means skip.
            int iRank = _ls시가총액.FindIndex(x => x.단축코드 == 단축코드) + 1;
            if (iRank == 0) return;
            시가총액 p시가총액 = _ls시가총액[iRank - 1];
            _dicSpotMaster.TryGetValue(단축코드, out SpotMaster? pMaster);

            var ls    = p현물차트.ls일;
            var iIdx  = ls[0].l거래량 != 0 || ls.Count == 1 ? 0 : 1;            // 09시 시작시, 가장 최근 종가는 거래량이 0이다.
            var p     = ls[iIdx];
            // The next older bar sits at iIdx + 1 because the lists hold the newest bar first.
            var iPrev = iIdx + 1 < ls.Count ? ls[iIdx + 1].i종가 : p.i시가;      // 신규 상장은 전일이 없어 시가를 기준으로
            // Colours compare against iPrev: equal is black, higher red, lower blue; each text
            // carries its colour after a '|'.
            string 색(int i가격) => i가격 == iPrev ? "black" : i가격 > iPrev ? "red" : "blue";
            // 업종 stays empty without a master entry; otherwise the code table is picked by the 시장
            // string.
            string 업종 = pMaster is null ? "" : p시가총액.시장 == "코스피" ? SpotMaster.거래소업종코드(pMaster.i업종중분류)
                                                                            : SpotMaster.코스닥업종코드(pMaster.i업종중분류);
            // The rate casts to float before dividing to avoid integer division: close 10,500 and
            // iPrev 10,000 gives 500 / 10000 * 100 = 5.00%.
            List<string> lss = new List<string>
            {
                $"{p시가총액.종목명}({단축코드})",
                $"{p시가총액.시장}({시가총액.호가단위(p.i종가):N0})",
                $"{iPrev:N0}",
                $"{p.i시가:N0}|{색(p.i시가)}",
                $"{p.i고가:N0}|{색(p.i고가)}",
                $"{p.i저가:N0}|{색(p.i저가)}",
                $"{p.i종가:N0}|{색(p.i종가)}",
                $"{p.l거래량:N0}",
                $"{p.i종가 - iPrev:N0}|{색(p.i종가)}",
                $"{(float)(p.i종가 - iPrev) / iPrev * 100:F2}%|{색(p.i종가)}",
                시가총액.조백억(p시가총액.l시가총액),
                $"{p시가총액.f시가총액비중:F2}%",
                $"{p시가총액.f투자심리:F2}",
                $"{p시가총액.f외국인지분율:F2}%",
                $"{p시가총액.fPBR:F2}",
                $"{p시가총액.fPER:F2}",
                업종,
                pMaster?.NXT ?? "",
            };
            _pBalanceTabPage.AddCtrl(new BalanceCtrl(iRank, lss, ls, p현물차트.ls월, _On정보보기));
        }
    }
}
