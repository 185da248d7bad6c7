/*******************************************************************
 
 파일명 : BalanceCtrl.cs
 
 설  명 : 현물 시가총액 . 일별 월별 차트
 
*******************************************************************/
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;

namespace NorlaVik
{
    /// <summary>
    /// A TableLayoutPanel that lays out one row of a rank cell, text labels stacked two high, a
    /// daily and a monthly candlestick chart and a button. Every constructor builds the labels, the
    /// charts and the button before InitializeComponent, because the layout reads the label count
    /// and places all of those controls.
    /// </summary>
    public class BalanceCtrl : TableLayoutPanel
    {
        // 외부에서 전달
        protected Func<string, string>? _OnBtClick                   ;
        
        protected Button                   _bt                       ;

        // generate code area.
        protected ChartArea                _pChartAreaDay            ; // 차트 영역
        protected Legend                   _pChartlegendDay          ; // 서브 설명서 (여러개 해도 됨)
        protected Series                   _pChartSeriesDay          ; // 차트 데이터를 담고 있음.
        protected Chart                    _pChartDay                ;

        // exceldb data .         
        protected System.Data.DataTable    _dtDay                    ;

        // generate code area.    
        protected ChartArea                _pChartAreaMonth          ; // 차트 영역
        protected Legend                   _pChartlegendMonth        ; // 서브 설명서 (여러개 해도 됨)
        protected Series                   _pChartSeriesMonth        ; // 차트 데이터를 담고 있음.
        protected Chart                    _pChartMonth              ;

        // exceldb data .
       protected System.Data.DataTable    _dtMonth                  ;

       // TableLayoutPanel            
       protected int                      _iColumnCnt = 7           ;
       /// <summary>
       /// InitializeComponent overwrites the starting column count of 7 using the label count. The
       /// row count stays 2 because the labels alternate between the two rows.
       /// </summary>
       protected int                      _iRowCnt    = 2           ;
       /// <summary>
       /// Every constructor places this label in column 0, spanning both rows, but only the rank
       /// constructor gives it text and a font, so the others leave that cell blank.
       /// </summary>
       protected Label                    _lbRank   = new Label()   ;
       /// <summary>
       /// Holds only the labels built from usable entries. Index 0 supplies the text the button
       /// hands to the callback.
       /// </summary>
       protected List<Label>              _lsLbs    = new List<Label>();

        public BalanceCtrl() : this(null!, null!) { }

        public BalanceCtrl(List<차트인포> lsd, List<차트인포> lsm, params object[] arg)
        {
           _InitChart(lsd, lsm);
           _InitLbs(arg);
           _InitBT();
            // InitializeComponent sets the column count to labels/2 + 4 and puts label i at column
            // (i+2)/2, row i%2. With 6 labels they fill columns 1–3, the charts go in 4 and 5 and
            // the button in 6, for 7 columns.
            InitializeComponent();
        }

        /// <summary>
        /// Same build as the previous constructor, except that the given callback is also
        /// subscribed for button clicks.
        /// </summary>
        public BalanceCtrl(List<차트인포> lsd, List<차트인포> lsm, Func<string, string>? OnBtClick, params object[] arg)
        {
           _InitChart(lsd, lsm);
           _InitLbs(arg);
           _InitBT();
            InitializeComponent();
            if (null != OnBtClick) _OnBtClick += OnBtClick;
        }
        /// <summary>
        /// This constructor builds the labels before the charts. Either order works because both
        /// are done before InitializeComponent runs.
        /// </summary>
        public BalanceCtrl(int rank, List<string> lss, List<차트인포> lsd, 
            List<차트인포> lsm, Func<string, string>? OnBtClick)
        {
            // D2 pads to at least two digits: rank 7 shows as "07" and rank 123 stays "123".
            _lbRank.Text = $"{rank:D2}";
            _lbRank.Dock = DockStyle.Fill;
            _lbRank.TextAlign = ContentAlignment.MiddleCenter;
            _lbRank.Font = new Font(@"굴림", 20.25F, FontStyle.Bold, GraphicsUnit.Point, 129);
           _InitLbs(lss);
           _InitChart(lsd, lsm);
           _InitBT();
            InitializeComponent();
            if (null != OnBtClick) _OnBtClick += OnBtClick;
        }

        // UI 배치
        private void InitializeComponent()
        {
            SuspendLayout();
            BackColor = Color.White;
            CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            Dock = DockStyle.Fill;
            Location = new Point(0, 0);
            Name = "BalanceCtrl";
            RowCount    = _iRowCnt;
            for (int i = 0; i < _iRowCnt; i++)
                RowStyles.Add(new RowStyle(SizeType.Percent, 100F / _iRowCnt));
            _iColumnCnt = _lsLbs.Count / 2; // column 으로 배치함. 두 줄 배치.
            _iColumnCnt += 4;
            ColumnCount = _iColumnCnt;
            for(int i=0; i< _iColumnCnt; i++)
                ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            this.Controls.Add(_lbRank, 0, 0);
            this.SetRowSpan(_lbRank, 2);

            int colidx = 0;
            for (int i = 0; i < _lsLbs.Count; i++)
            {
                colidx = (i + 2) / 2;
                this.Controls.Add(_lsLbs[i], colidx, i % 2);
            }

            this.Controls.Add(_pChartDay, ++colidx, 0);
            this.SetRowSpan(_pChartDay, 2);
            this.Controls.Add(_pChartMonth, ++colidx, 0);
            this.SetRowSpan(_pChartMonth, 2);
            this.Controls.Add(_bt, ++colidx, 0);
            this.SetRowSpan(_bt, 2);
            ResumeLayout(false);
        }

        /// <summary>
        /// Each entry has the form "text|color". A null entry is skipped entirely, so it adds no
        /// label and the later labels move up one position.
        /// </summary>
        protected void _InitLbs(List<string> ls)
        {
            for (int i = 0; i < ls.Count; i++)
            {
                Label lb = new Label();
                lb.Dock = DockStyle.Fill;
                lb.TextAlign = ContentAlignment.MiddleCenter;
                string? s = ls[i];
                if (s is null) continue;
                string[] s2 = s.Split('|');
                lb.Text = s2[0] is null ? "" : s2[0];
                // The second part picks the color: "black" gives Black, "red" gives Red, and any
                // other word gives Blue. With no '|' the default color stays, and parts after the
                // second are ignored; "1,200|red" shows "1,200" in red.
                if (2 <= s2.Length)
                    lb.ForeColor = s2[1].Equals("black") ? Color.Black
                                 : s2[1].Equals("red")   ? Color.Red
                                                         : Color.Blue ; 
                _lsLbs.Add(lb);
            }
        }
        /// <summary>
        /// Same parsing as the list overload, applied to the params array. Entries that are not
        /// strings are skipped and produce no label.
        /// </summary>
        protected void _InitLbs(params object[] arg)
        {
            for (int i = 0; i < arg.Length; i++)
            {
                Label lb = new Label();
                lb.Dock = DockStyle.Fill;
                lb.TextAlign = ContentAlignment.MiddleCenter;
                object op = arg[i];
                if(op is not string s) continue;
                string[] s2 = s.Split('|');
                lb.Text = s2[0] is null ? "" : s2[0];
                if (2 <= s2.Length)
                    lb.ForeColor = s2[1].Equals("black") ? Color.Black
                                 : s2[1].Equals("red")   ? Color.Red
                                                         : Color.Blue ; 
                _lsLbs.Add(lb);
            }
        }


        // chart 도화지에 그리기.
        protected void _InitChart(List<차트인포> lsd, List<차트인포> lsm)
        {
           (_pChartDay     , _pChartAreaDay     , _pChartSeriesDay     , _dtDay     )  = _CreateChart("ChartDay", "ChartAreaDay", "ChartSeriesDay");
            lsd ??= new List<차트인포>();   // 일봉이 없어도 월봉 차트는 만든다.
            _dtDay.Rows.Clear();
            foreach (차트인포 p in lsd)
            {
                // The 일자 column is unique, so a second row with the same date makes Rows.Add throw
                // ConstraintException.
                System.Data.DataRow dr = _dtDay.NewRow();
                dr["시가"] = p.i시가;
                dr["고가"] = p.i고가;
                dr["저가"] = p.i저가;
                dr["종가"] = p.i종가;
                dr["거래량"] = p.l거래량;
                dr["일자"]    = p.일자;
                _dtDay.Rows.Add(dr);
            }
            // _CreateChart bound the empty table. Binding again after filling is what turns these
            // rows into candles.
            _pChartDay.DataBind();

            (_pChartMonth   , _pChartAreaMonth   , _pChartSeriesMonth   , _dtMonth   )  = _CreateChart("ChartMonth", "ChartAreaMonth", "ChartSeriesMonth");
            // With a null monthly list the month chart still exists, empty, so InitializeComponent
            // can place it. The day chart is already filled by this point.
            if(lsm is null) return;
            _dtMonth.Rows.Clear();
            foreach (차트인포 p in lsm)
            {
                System.Data.DataRow dr = _dtMonth.NewRow();
                dr["시가"] = p.i시가;
                dr["고가"] = p.i고가;
                dr["저가"] = p.i저가;
                dr["종가"] = p.i종가;
                dr["거래량"] = p.l거래량;
                dr["일자"]    = p.일자;
                _dtMonth.Rows.Add(dr);
            }

            _pChartMonth.DataBind();
        }

        /// <summary>
        /// Builds a chart, its area, its series and an empty backing table, and returns all four so
        /// _InitChart can keep them in fields and fill the table.
        /// </summary>
        protected (Chart, ChartArea, Series, System.Data.DataTable) _CreateChart(string chartname, string areaname, string seriesname)
        {
            ChartArea chartArea = new ChartArea();
            chartArea.Name = areaname;      // ChartArea 이름
            // The X axis runs reversed and both axes are hidden, so only the candles are drawn.
            chartArea.AxisX.IsReversed = true;
            chartArea.AxisX.Enabled = AxisEnabled.False;
            chartArea.AxisY.Enabled = AxisEnabled.False;
            // The Y axis is not pinned to zero, so the candles fill the range between the lowest
            // and highest prices.
            chartArea.AxisY.IsStartedFromZero = false;


            Series series = new Series();
            series.ChartArea = areaname;    // chartArea 연결
            series.Name = seriesname;       // series 이름
            series.ChartType = SeriesChartType.Candlestick;
            // Candles that close lower are blue and candles that close higher are red.
            series.CustomProperties = "PriceDownColor = Blue, PriceUpColor = Red";
            series.XValueType = ChartValueType.DateTime;
            series.XValueMember = "일자";
            series.YValueType = ChartValueType.Int32;
            // These four table columns feed the candle's four Y values in this order, and 일자
            // supplies the X value.
            series.YValueMembers = "저가, 고가, 시가, 종가";

            Chart chart = new Chart();
            chart.BeginInit();
            chart.Dock = DockStyle.Fill;
            chart.Name = chartname;  // chart 이름
            chart.ChartAreas.Add(chartArea);
            chart.Series.Add(series);

            // excel db.
            System.Data.DataTable dataTable = new System.Data.DataTable();
            dataTable.Columns.Add("시가", typeof(Int32));
            dataTable.Columns.Add("고가", typeof(Int32));
            dataTable.Columns.Add("저가", typeof(Int32));
            dataTable.Columns.Add("종가", typeof(Int32));
            dataTable.Columns.Add("거래량", typeof(Int64));
            // 일자 is added without a type, so it holds strings.
            dataTable.Columns.Add("일자").Unique = true;
            chart.DataSource = dataTable;
            chart.DataBind();

            chart.EndInit();

            return (chart, chartArea, series, dataTable);
        }

        // 버튼 초기화
        protected void _InitBT()
        {
            // Each call creates a fresh button and hooks the click handler once on it.
            _bt = new Button();
            _bt.Text = "정보보기";
            _bt.Dock = DockStyle.Fill;
            _bt.Click += _BtClick;
        }

        protected void _BtClick(object? sender, EventArgs e)
        {

            // Hands over the first label's text and ignores the returned string. It expects at
            // least one label, and with no callback a click does nothing.
            if(null != _OnBtClick)   _OnBtClick(_lsLbs[0].Text);

        }
    }
}
