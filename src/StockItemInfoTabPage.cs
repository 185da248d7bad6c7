/*
 * Builds a WinForms tab page for one stock, with three candlestick-and-volume charts on the left
 * and four stacked information panels on the right. The constructor stores the code and name
 * first, because InitializeComponent reads them for the tab title. It then lays out the empty
 * grids and fills each area from the data objects passed in. Each fill step returns early when its
 * data is missing, which leaves that area as an empty cell. The summary and order-book panels both
 * take their reference bar and previous close from the same 일 list by the same rule. Throughout,
 * red marks a value above its reference, blue one below it, and black no change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace NorlaVik
{
    /// <summary>
    /// A TabPage whose whole content is built in code. The data constructor fills the charts and
    /// panels; the parameterless one gives only the empty grid skeleton.
    /// </summary>
    public class StockItemInfoTabPage : TabPage
    {
        /// <summary>
        /// Used in the tab title, in the summary label and as the switch key that picks the text
        /// panel's paragraphs.
        /// </summary>
        protected string _단축코드;
        /// <summary>
        /// Comes from 현물차트 and stays null when that argument is null. String concatenation treats
        /// null as empty, so the tab title is then just "(code)".
        /// </summary>
        protected string _종목명;

        /// <summary>
        /// The month chart's parts, in the same order as the tuple returned by the five-argument
        /// _CreateChart. _dtMonth is that chart's DataSource, and _DataBind clears and refills it.
        /// </summary>
        protected ChartArea _pChartAreaMonth;
        protected ChartArea _pChartAreaMonthVolume;
        protected Series _pChartSeriesMonth;
        protected Series _pChartSeriesMonthVolume;
        protected Chart _pChartMonth;
        protected DataTable _dtMonth;

        /// <summary>
        /// The day chart's parts, arranged like the month set. They are capped at 130 rows when
        /// bound.
        /// </summary>
        protected ChartArea _pChartAreaDay;
        protected ChartArea _pChartAreaDayVolume;
        protected Series _pChartSeriesDay;
        protected Series _pChartSeriesDayVolume;
        protected Chart _pChartDay;
        protected DataTable _dtDay;

        /// <summary>
        /// The minute chart's parts, arranged like the month set. They are capped at 430 rows when
        /// bound.
        /// </summary>
        protected ChartArea _pChartAreaMinute;
        protected ChartArea _pChartAreaMinuteVolume;
        protected Series _pChartSeriesMinute;
        protected Series _pChartSeriesMinuteVolume;
        protected Chart _pChartMinute;
        protected DataTable _dtMinute;


        /// <summary>
        /// Root grid with two equal columns: _tlpL holds the charts and _tlpR holds the four
        /// information panels.
        /// </summary>
        protected TableLayoutPanel _tlp = new();                            // 상위 기준
        protected TableLayoutPanel _tlpL = new();                           // 좌측 1
        protected TableLayoutPanel _tlpR = new();                           // 우측 1

        // 우측 1 기준
        protected Label _lbTlpR01 = new();

        /// <summary>
        /// Five list views, created and filled by _InitCtrlTlpR1. The index of each view decides
        /// which column of _tlpR0101 it lands in.
        /// </summary>
        protected List<ListView> _lsLvInfos = new();
        protected TableLayoutPanel _tlpR0101 = new();

        /// <summary>
        /// Row 0 of _tlpR, which is 200 pixels high. It holds the summary label above the _tlpR0101
        /// grid.
        /// </summary>
        protected TableLayoutPanel _tlpR01 = new();

        // 우측 2 기준
        protected Label _lbTlpR02 = new();

        /// <summary>
        /// Row 1 of _tlpR, which is 120 pixels high. It holds the text label built by
        /// _InitCtrlTlpR2.
        /// </summary>
        protected TableLayoutPanel _tlpR02 = new();

        // 우측 3 기준
        protected ListView _lvBidAsk = new();
        /// <summary>
        /// Row 2 of _tlpR, which is 360 pixels high. It holds the order-book list _lvBidAsk.
        /// </summary>
        protected TableLayoutPanel _tlpR03 = new();

        // 우측 4 기준
        protected Label _lbTlpR04 = new();
        /// <summary>
        /// Receives one row per entry of 투자주체.ls일 from _Init투자주체.
        /// </summary>
        protected ListView _lvWhoBuySell = new();
        /// <summary>
        /// Last row of _tlpR. Its 100 percent style gives it whatever height remains below the
        /// three fixed rows.
        /// </summary>
        protected TableLayoutPanel _tlpR04 = new();

        protected Button _bt = new();

        /// <summary>
        /// Builds only the layout. No panel is filled, and both name fields are still null, so the
        /// tab title becomes "()".
        /// </summary>
        public StockItemInfoTabPage()
        {
            InitializeComponent();
        }

        public StockItemInfoTabPage(
            string 단축코드,
            현물차트 p현물차트,
            시가총액 p시가총액,
            현물호가 p현물호가,
            투자주체 p투자주체)
        {
            // These fields must be set before InitializeComponent runs, because it builds the tab
            // Text from them.
            _단축코드 = 단축코드;
            if(p현물차트 != null) _종목명 = p현물차트.종목명;

            InitializeComponent();
            // With a null 현물차트 no chart is created or added, so the left column stays empty.
            if (p현물차트 != null) _InitChart(p현물차트.ls월, p현물차트.ls일, p현물차트.ls01분);

            // The ?. operator passes null for ls일 when 현물차트 is null. That makes the summary panel
            // return before styling and the order-book panel do the same; the text and investor
            // panels still run.
            _InitCtrlTlpR1(p시가총액, p현물차트?.ls일);
            _InitCtrlTlpR2();
            _InitCtrlTlpR3(p현물호가, p현물차트?.ls일);
            _InitCtrlTlpR4(p투자주체);
        }

        /// <summary>
        /// Builds the fixed skeleton: a root grid with two half-width columns, a left column of
        /// three chart rows, and a right column with rows of 200, 120 and 360 pixels plus one
        /// filling row. Chart rows use 100 / RowCount, which is integer division and gives 33 each;
        /// equal percent values still split the height evenly. The four right-hand panels are
        /// placed into _tlpR here while unconfigured and are styled later.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            _tlp.SuspendLayout();
            _tlpL.SuspendLayout();
            _tlpR.SuspendLayout();

            // Bt
            _bt.BackColor = Color.SteelBlue;
            _bt.ForeColor = Color.White;
            _bt.Location = new Point(3, 3);
            _bt.Name = "_bt";
            _bt.Size = new Size(60, 40);
            _bt.TabIndex = 1;
            _bt.Text = "조회(99)";
            _bt.UseVisualStyleBackColor = false;
            _bt.Dock = DockStyle.Fill;


            // _tlpL : 차트 (월, 일, 분)
            _tlpL.BackColor = Color.White;
            _tlpL.ColumnCount = 1;
            _tlpL.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            _tlpL.RowCount = 3;
            _tlpL.RowStyles.Add(new RowStyle(SizeType.Percent, 100/ _tlpL.RowCount));
            _tlpL.RowStyles.Add(new RowStyle(SizeType.Percent, 100 / _tlpL.RowCount));
            _tlpL.RowStyles.Add(new RowStyle(SizeType.Percent, 100 / _tlpL.RowCount));

            _tlpL.Dock = DockStyle.Fill;
            _tlpL.Name = "_tlpL";

            // _tlpR
            _tlpR.BackColor = Color.White;
            _tlpR.ColumnCount = 1;
            _tlpR.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            _tlpR.RowCount = 4; 
            _tlpR.RowStyles.Add(new RowStyle(SizeType.Absolute, 200));
            _tlpR.RowStyles.Add(new RowStyle(SizeType.Absolute, 120));
            _tlpR.RowStyles.Add(new RowStyle(SizeType.Absolute, 360));
            _tlpR.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            _tlpR.Dock = DockStyle.Fill;
            _tlpR.Name = "_tlpR";

            _tlpR.Controls.Add(_tlpR01, 0, 0);
            _tlpR.Controls.Add(_tlpR02, 0, 1);
            _tlpR.Controls.Add(_tlpR03, 0, 2);
            _tlpR.Controls.Add(_tlpR04, 0, 3);

            // _tlp
            _tlp.BackColor = Color.LightGray;
            _tlp.ColumnCount = 2;
            _tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));

            _tlp.RowCount = 1;
            _tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            _tlp.Controls.Add(_tlpL, 0, 0);
            _tlp.Controls.Add(_tlpR, 1, 0);

            _tlp.Dock = DockStyle.Fill;
            _tlp.Name = "_tlp";


            // TabPage
            Location = new Point(4, 24);
            Name = "StockItemInfoTabPage";
            Text = _종목명 + "(" + _단축코드 + ")";
            Controls.Add(_tlp);
            UseVisualStyleBackColor = true;

            _tlpR.ResumeLayout(false);
            _tlpL.ResumeLayout(false);
            _tlp.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Creates all three charts unconditionally, then binds each one only when its list is
        /// non-null, so an unbound chart still shows as an empty bordered frame. Each
        /// deconstruction must follow the tuple order of the five-argument _CreateChart; reordering
        /// either side silently swaps areas, series or tables between fields.
        /// </summary>
        protected void _InitChart(
            List<차트인포> lsmon,
            List<차트인포> lsday,       // 일봉
            List<차트인포> lsmin)       // 분봉
        {
            (_pChartMonth, _pChartAreaMonth, _pChartAreaMonthVolume, _pChartSeriesMonth, _pChartSeriesMonthVolume, _dtMonth) = _CreateChart(
                "ChartMonth",
                "ChartAreaMonth",
                "ChartAreaMonthVolume",
                "ChartSeriesMonth",
                "ChartSeriesMonthVolume");
            // At most 60 entries are used for the month chart. _DataBind lowers this cap to the
            // list length when the list is shorter.
            if(lsmon != null) _DataBind(
                lsmon, _dtMonth, 60, _pChartMonth, _pChartSeriesMonth, _pChartSeriesMonthVolume);


            (_pChartDay, _pChartAreaDay, _pChartAreaDayVolume, _pChartSeriesDay, _pChartSeriesDayVolume, _dtDay) = _CreateChart(
                "ChartDay",
                "ChartAreaDay",
                "ChartAreaDayVolume",
                "ChartSeriesDay",
                "ChartSeriesDayVolume");
            if(lsday != null)_DataBind(
                lsday, _dtDay, 130, _pChartDay, _pChartSeriesDay, _pChartSeriesDayVolume);


            (_pChartMinute, _pChartAreaMinute, _pChartAreaMinuteVolume, _pChartSeriesMinute, _pChartSeriesMinuteVolume, _dtMinute) = _CreateChart(
                "ChartMinute",
                "ChartAreaMinute",
                "ChartAreaMinuteVolume",
                "ChartSeriesMinute",
                "ChartSeriesMinuteVolume");
            if(lsmin != null) _DataBind(
                lsmin, _dtMinute, 430, _pChartMinute, _pChartSeriesMinute, _pChartSeriesMinuteVolume);


            // Chart rows are fixed: month on top, day in the middle, minute at the bottom.
            _tlpL.Controls.Add(_pChartMonth, 0, 0);
            _tlpL.Controls.Add(_pChartDay, 0, 1);
            _tlpL.Controls.Add(_pChartMinute, 0, 2);
        }

        /// <summary>
        /// Single-area variant. It has one candlestick series with both axes hidden and no volume
        /// area or volume series, and it returns four parts instead of six. Its table columns match
        /// the five-argument version.
        /// </summary>
        protected (Chart, ChartArea, Series, DataTable) _CreateChart(string chartname, string areaname, string seriesname)
        {
            // ChartArea
            ChartArea pChartArea = new();
            pChartArea.Name = areaname;
            // A reversed X axis draws values from right to left.
            pChartArea.AxisX.IsReversed = true;
            pChartArea.AxisX.Enabled = AxisEnabled.False;
            pChartArea.AxisY.Enabled = AxisEnabled.False;
            // When false, the Y range follows the data instead of being forced down to zero, so
            // candles are not flattened against a zero baseline.
            pChartArea.AxisY.IsStartedFromZero = false;

            // Series
            Series pSeries = new();
            pSeries.ChartArea = areaname;
            pSeries.Name = seriesname;
            pSeries.ChartType = SeriesChartType.Candlestick;
            pSeries.CustomProperties = "PriceDownColor = Blue, PriceUpColor = Red";
            pSeries.XValueType = ChartValueType.DateTime;
            pSeries.XValueMember = "일자";
            pSeries.YValueType = ChartValueType.Int32;
            pSeries.YValueMembers = "저가, 고가, 시가, 종가";

            // Chart
            Chart pChart = new();
            pChart.BeginInit();
            pChart.Dock = DockStyle.Fill;
            pChart.Name = chartname;
            pChart.ChartAreas.Add(pChartArea);
            pChart.Series.Add(pSeries);

            // DataTable
            DataTable dt = new();
            dt.Columns.Add("시가", typeof(int));
            dt.Columns.Add("고가", typeof(int));
            dt.Columns.Add("저가", typeof(int));
            dt.Columns.Add("종가", typeof(int));
            dt.Columns.Add("거래량", typeof(long));
            // 일자 is added without a type, which makes it a string column. Unique means a second
            // row with the same 일자 throws a ConstraintException.
            dt.Columns.Add("일자").Unique = true;

            pChart.DataSource = dt;
            // Binding to the empty table at creation lets later refills only add rows and call
            // DataBind again.
            pChart.DataBind();

            pChart.EndInit();

            return (pChart, pChartArea, pSeries, dt);
        }

        /// <summary>
        /// Builds one chart with two areas that share the 일자 X member: candles in the first area
        /// and volume columns in the second. The chart is bound to a new empty table and wrapped in
        /// BeginInit/EndInit while it is configured.
        /// </summary>
        protected (Chart, ChartArea, ChartArea, Series, Series, DataTable) _CreateChart(
            string chartname, string areaname, string areavolumename, string seriesname, string seriesvolumename)
        {
            // ChartArea
            ChartArea pChartArea = new();
            pChartArea.Name = areaname;
            // Both areas reverse their X axis, so a candle and its volume bar sit in the same
            // horizontal position.
            pChartArea.AxisX.IsReversed = true;
            pChartArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            pChartArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            // Lets the price axis fit the range of the data, for example 70,000 to 72,000, instead
            // of starting at zero.
            pChartArea.AxisY.IsStartedFromZero = false;

            ChartArea pChartAreaVolume = new();
            pChartAreaVolume.Name = areavolumename;
            pChartAreaVolume.AxisX.IsReversed = true;
            // The volume area hides its vertical X grid lines. The dot style set on the next line
            // only applies if the grid is turned back on.
            pChartAreaVolume.AxisX.MajorGrid.Enabled = false;
            pChartAreaVolume.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            pChartAreaVolume.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            pChartAreaVolume.AxisY.IsStartedFromZero = false;

            // Series
            Series pSeries = new();
            pSeries.ChartArea = areaname;
            pSeries.Name = seriesname;
            pSeries.ChartType = SeriesChartType.Candlestick;
            // Rising candles are red and falling ones blue, the same convention the panels use for
            // text colors.
            pSeries.CustomProperties = "PriceDownColor = Blue, PriceUpColor = Red";
            pSeries.XValueType = ChartValueType.Date;
            pSeries.XValueMember = "일자";
            pSeries.YValueType = ChartValueType.Int32;
            // The order of these names fixes YValues indexes 0 to 3 as 고가, 저가, 시가, 종가. _DataBind
            // reads indexes 2 and 3 back to color the volume bars.
            pSeries.YValueMembers = "고가, 저가, 시가, 종가";

            Series pSeriesVolume = new();
            pSeriesVolume.ChartArea = areavolumename;
            pSeriesVolume.Name = seriesvolumename;
            pSeriesVolume.ChartType = SeriesChartType.Column;
            pSeriesVolume.XValueMember = "일자";
            // The volume series reads the 거래량 column and no other Y value.
            pSeriesVolume.YValueMembers = "거래량";

            // Chart
            Chart pChart = new();
            pChart.BeginInit();
            pChart.Dock = DockStyle.Fill;
            pChart.Name = chartname;
            pChart.ChartAreas.Add(pChartArea);
            pChart.ChartAreas.Add(pChartAreaVolume);
            pChart.Series.Add(pSeries);
            pChart.Series.Add(pSeriesVolume);
            // A solid black border outlines each chart, so it is visible even when no data is
            // bound.
            pChart.BorderlineColor = Color.Black;
            pChart.BorderlineDashStyle = ChartDashStyle.Solid;

            // DataTable
            DataTable dt = new();
            dt.Columns.Add("시가", typeof(int));
            dt.Columns.Add("고가", typeof(int));
            dt.Columns.Add("저가", typeof(int));
            dt.Columns.Add("종가", typeof(int));
            dt.Columns.Add("거래량", typeof(long));
            // Same as the single-area table: a string 일자 column that must be unique across rows.
            dt.Columns.Add("일자").Unique = true;

            pChart.DataSource = dt;
            pChart.DataBind();

            pChart.EndInit();

            return (pChart, pChartArea, pChartAreaVolume, pSeries, pSeriesVolume, dt);
        }

        /// <summary>
        /// Replaces the table contents with the first cnt entries of ls, rebinds the chart, then
        /// sets a tooltip on each candle and a color on each volume bar. If any of the five
        /// references is null, nothing changes, and the old rows are not even cleared.
        /// </summary>
        protected void _DataBind(
            List<차트인포> ls, DataTable dt, int cnt,
            Chart pChart, Series pSeries, Series pSeriesVolume)
        {
            if (ls == null || dt == null || pChart == null || pSeries == null || pSeriesVolume == null) return;

            // Clearing first makes each call show only the list it is given, instead of adding to
            // earlier rows.
            dt.Rows.Clear();

            // Clamps cnt to the list length. For example, cnt 130 with 80 entries copies 80 rows,
            // and an empty list leaves the table empty.
            cnt = cnt > ls.Count ? ls.Count : cnt;

            // Rows keep the list order, starting at ls[0].
            for (int i = 0; i < cnt; i++)
            {
                차트인포 p = ls[i];
                // A duplicate 일자 among the copied entries throws when that row is added, because
                // the column is unique. Rows added before it stay in the table.
                DataRow dr = dt.NewRow();

                dr["시가"] = p.i시가;
                dr["고가"] = p.i고가;
                dr["저가"] = p.i저가;
                dr["종가"] = p.i종가;
                dr["거래량"] = p.l거래량;
                dr["일자"] = p.일자;

                dt.Rows.Add(dr);
            }

            // DataBind rebuilds both series from the same table, so they hold the same number of
            // points. The loop below relies on this when it indexes the volume series with the
            // candle index.
            pChart.DataBind();

            for (int i = 0; i < pSeries.Points.Count; i++)
            {
                var pt = pSeries.Points[i];
                pt.ToolTip = pt.ToString();
                // Compares 종가 (index 3) with 시가 (index 2). A close of 10,200 over an open of
                // 10,000 gives a red bar; an equal or lower close gives a blue bar.
                pSeriesVolume.Points[i].Color = pt.YValues[3] > pt.YValues[2] ? Color.Red : Color.Blue;
            }
        }

        /// <summary>
        /// Fills the summary panel: a title label above five list views. The first two views come
        /// from a chosen 일 bar and the entry after it, the third from that bar's moving-average
        /// fields, and the last two from 시가총액. The method returns before any styling when either
        /// input is null or the list is empty, because ls[0] is read unconditionally.
        /// </summary>
        protected void _InitCtrlTlpR1(시가총액 p시가총액, List<차트인포> ls)
        {
            if (p시가총액 == null || ls == null || ls.Count == 0) return;
            _tlpR01.SuspendLayout();
            _tlpR0101.SuspendLayout();

            _tlpR01.BackColor = Color.White;
            _tlpR01.ColumnCount = 1;
            _tlpR01.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            _tlpR01.RowCount = 2;
            // A 30-pixel title row, with the list views taking the rest of the 200-pixel cell.
            _tlpR01.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            _tlpR01.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            _tlpR01.Dock = DockStyle.Fill;
            _tlpR01.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            _tlpR01.Name = "_tlpR01";


            _tlpR0101.BackColor = Color.White;
            _tlpR0101.ColumnCount = 5;
            // Fixed widths of 180, 180, 120 and 180 pixels; the fifth column takes the remaining
            // width.
            _tlpR0101.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180));
            _tlpR0101.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180));
            _tlpR0101.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            _tlpR0101.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180));
            _tlpR0101.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            _tlpR0101.RowCount = 1;
            _tlpR0101.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            _tlpR0101.Dock = DockStyle.Fill;
            _tlpR0101.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            _tlpR0101.Name = "_tlpR0101";

            // The total market value goes through the 시가총액.조백억 helper before it is put into the
            // label text.
            var strTotal = 시가총액.조백억(p시가총액.l시가총액);
            _lbTlpR01.Text = $"{_종목명}({_단축코드}) : {p시가총액.시장} {p시가총액.i순위}위, 시총 : {strTotal}({p시가총액.f시가총액비중}% 비중)";
            _lbTlpR01.Dock = DockStyle.Fill;
            _lbTlpR01.AutoSize = true;
            _lbTlpR01.Font = new Font("굴림", 20.25F, FontStyle.Bold, GraphicsUnit.Point, 129);

            // Adds five new views on each call. Indexes 0 to 4 below refer to these views only
            // because _lsLvInfos starts empty when this runs from the constructor.
            for (int i = 0; i < 5; i++)
            {
                var lv = new ListView();
                lv.Columns.Add("01");
                lv.Columns.Add("02");
                _lsLvInfos.Add(lv);
            }

            // Chooses the reference bar: index 0, unless ls[0] has zero volume and another entry
            // exists. For example, ls[0].l거래량 of 0 with 5 entries gives 1, and a single
            // zero-volume entry still gives 0.
            var iIdx = ls[0].l거래량 != 0 || ls.Count == 1 ? 0 : 1;            // 09시 시작시, 가장 최근 종가는 거래량이 0이다.

            var p = ls[iIdx];
            // The previous close is the entry after the reference bar. With 2 entries and iIdx 1
            // there is no such entry, so the bar's own 시가 is used; on that path lVolumePrev is 0.
            var iPrev = iIdx + 1 < ls.Count ? ls[iIdx + 1].i종가 : p.i시가;           // 신규 상장은 전일이 없어 시가를 기준으로
            var lVolumePrev = iIdx + 1 < ls.Count ? ls[iIdx + 1].l거래량 : 0;
            var iVariance종가 = p.i종가 - iPrev;
            // Only a positive change gets an explicit "+". A negative value already prints its own
            // minus sign, and zero gets no sign.
            string strV = iVariance종가 == 0 ? "" : iVariance종가 > 0 ? "+" : "";
            // For example, 종가 10,500 against a previous close of 10,000 gives "+5.00%" shown in
            // red. If the previous close is 0, _ChangeRate returns infinity or NaN and that is
            // what gets printed.
            string strChangeRate = $"{strV}{_ChangeRate(p.i종가, iPrev):F2}%";
            Color c = iVariance종가 == 0 ? Color.Black : iVariance종가 > 0 ? Color.Red : Color.Blue;
            _lsLvInfos[0].AddItem("현재가", $"{p.i종가:N0}({strChangeRate})", c);
            _lsLvInfos[0].AddItem("전일대비", $"{(iVariance종가 == 0 ? "" : iVariance종가 > 0 ? "▲" : "▼")} {strV}{iVariance종가:N0}", c);
            _lsLvInfos[0].AddItem("등락율", strChangeRate, c);
            // The same sign and color rule is applied to 시가, 고가 and 저가, each compared with the
            // same previous close rather than with 종가.
            strV = p.i시가 == iPrev ? "" : p.i시가 > iPrev ? "+" : "";
            c = p.i시가 == iPrev ? Color.Black : p.i시가 > iPrev ? Color.Red : Color.Blue;
            _lsLvInfos[0].AddItem("시가", $"{p.i시가:N0}({strV}{_ChangeRate(p.i시가, iPrev):F2}%)", c);
            strV = p.i고가 == iPrev ? "" : p.i고가 > iPrev ? "+" : "";
            c = p.i고가 == iPrev ? Color.Black : p.i고가 > iPrev ? Color.Red : Color.Blue;
            _lsLvInfos[0].AddItem("고가", $"{p.i고가:N0}({strV}{_ChangeRate(p.i고가, iPrev):F2}%)", c);
            strV = p.i저가 == iPrev ? "" : p.i저가 > iPrev ? "+" : "";
            c = p.i저가 == iPrev ? Color.Black : p.i저가 > iPrev ? Color.Red : Color.Blue;
            _lsLvInfos[0].AddItem("저가", $"{p.i저가:N0}({strV}{_ChangeRate(p.i저가, iPrev):F2}%)", c);
            _lsLvInfos[0].AddItem("거래량", $"{p.l거래량:N0}");
            _lsLvInfos[0].AddItem("");

            // The previous close and previous volume here are the fallback values when no earlier
            // entry exists: 시가 and 0.
            _lsLvInfos[1].AddItem("전일종가", $"{iPrev:N0}");
            _lsLvInfos[1].AddItem("전일거래량", $"{lVolumePrev:N0}");
            _lsLvInfos[1].AddItem("");
            _lsLvInfos[1].AddItem("52주 최고가", $"{p시가총액.i최고가52주:N0}");
            _lsLvInfos[1].AddItem("52주 최저가", $"{p시가총액.i최저가52주:N0}");

            // The moving-average values are read from the reference bar itself, not from ls[0].
            _lsLvInfos[2].AddItem("3일선", $"{p.i3일선:N0}");
            _lsLvInfos[2].AddItem("5일선", $"{p.i5일선:N0}");
            _lsLvInfos[2].AddItem("20일선", $"{p.i20일선:N0}");
            _lsLvInfos[2].AddItem("60일선", $"{p.i60일선:N0}");
            _lsLvInfos[2].AddItem("120일선", $"{p.i120일선:N0}");
            _lsLvInfos[2].AddItem("240일선", $"{p.i240일선:N0}");

            // The remaining two views come only from 시가총액, formatted with two decimals or
            // thousands separators.
            _lsLvInfos[3].AddItem("투자심리", $"{p시가총액.f투자심리:F2}");
            _lsLvInfos[3].AddItem("외국인 지분율", $"{p시가총액.f외국인지분율:F2}%");
            _lsLvInfos[3].AddItem("");
            _lsLvInfos[3].AddItem("PBR", $"{p시가총액.fPBR:F2}");
            _lsLvInfos[3].AddItem("PER", $"{p시가총액.fPER:F2}");
            _lsLvInfos[3].AddItem("ROE", $"{p시가총액.fROE:F2}");
            _lsLvInfos[3].AddItem("ROA", $"{p시가총액.fROA:F2}");
            _lsLvInfos[3].AddItem("유보율", $"{p시가총액.f유보율:F2}%");

            _lsLvInfos[4].AddItem("매출액", $"{p시가총액.l매출액:N0}");
            _lsLvInfos[4].AddItem("매출액 증가율", $"{p시가총액.f매출액증가율:F2}%");
            _lsLvInfos[4].AddItem("영업이익", $"{p시가총액.l영업이익:N0}");
            _lsLvInfos[4].AddItem("영업이익 증가율", $"{p시가총액.f영업이익증가율:F2}%");
            _lsLvInfos[4].AddItem("순이익", $"{p시가총액.l순이익:N0}");
            _lsLvInfos[4].AddItem("주당 순이익", $"{p시가총액.i주당순이익:N0}");
            _lsLvInfos[4].AddItem("배당금", $"{p시가총액.l배당금:N0}");

            // Styling is applied after the items are added. View i goes to column i, so the list
            // order sets the left-to-right order.
            for (int i = 0; i < 5; i++)
            {
                _lsLvInfos[i].Name = string.Format("LvInfo{0}", i);
                _lsLvInfos[i].Dock = DockStyle.Fill;
                _lsLvInfos[i].View = View.Details;

                _lsLvInfos[i].GridLines = true;
                _lsLvInfos[i].HeaderStyle = ColumnHeaderStyle.None;
                _lsLvInfos[i].AutoResizeContent();

                _tlpR0101.Controls.Add(_lsLvInfos[i], i, 0);
            }

            // The label takes the 30-pixel row and the grid of views takes the remaining row.
            _tlpR01.Controls.Add(_lbTlpR01, 0, 0);
            _tlpR01.Controls.Add(_tlpR0101, 0, 1);


            _tlpR0101.ResumeLayout(false);
            _tlpR01.ResumeLayout(false);
        }

        /// <summary>
        /// Fills the text panel with a fixed header followed by hard-coded paragraphs chosen by
        /// _단축코드. It does not depend on any data argument, so it always runs, and a code with no
        /// matching case shows only the header.
        /// </summary>
        protected void _InitCtrlTlpR2()
        {
            _tlpR02.SuspendLayout();

            _tlpR02.BackColor = Color.LightGray;
            _tlpR02.ColumnCount = 1;
            _tlpR02.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            _tlpR02.RowCount = 1;
            _tlpR02.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            _tlpR02.Dock = DockStyle.Fill;
            _tlpR02.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            _tlpR02.Name = "_tlpR02";

            // The header starts with a line break. Each case appends its paragraphs after it,
            // separated by blank lines.
            var 기업개요 = new StringBuilder("\r\n[기업개요]\r\n\n");

            // Matching is exact string equality, so the code must equal a case label character for
            // character. A null code matches no case.
            switch (_단축코드)
            {
                // Two codes share one text by falling through to the same statements.
                case "005930":          // 삼성전자
                case "005935":          // 삼성전자
                    기업개요.Append("동사는 1969년 설립되어 TV, 냉장고 등을 생산하는 DX 부문과 DRAM, NAND Flash 등을 생산하는 DS 부문을 운영하고 있음.\r\n\r\n");
                    기업개요.Append("한국 본사를 중심으로 DX 부문 해외 9개, DS 부문 해외 5개 지역의 생산·판매 법인 및 SDC, Harman 산하 228개 종속기업을 운영 중임.\r\n\r\n");
                    기업개요.Append("업계 최고 수준의 R&D 역량으로 기술 혁신과 미래 준비를 통해 고객에게 새로운 가치를 제공하고 있음.");
                    break;
                case "000660":          // SK하이닉스
                    기업개요.Append("동사는 1949년 설립되어 경기도 이천시에 본사를 두고 4개의 생산기지와 3개의 연구개발법인을 운영하는 글로벌 반도체 기업임.\r\n\r\n");
                    기업개요.Append("DRAM 및 NAND 중심의 메모리 반도체와 파운드리 사업을 영위하며, 2025년 CIS 사업부문을 AI 메모리 분야로 전환 예정임.\r\n\r\n");
                    기업개요.Append("생산기술 고도화를 통한 투자 절감과 제품 부가가치 증대를 위해 선행기술 개발과 메모리 컨트롤러·펌웨어가 결합된 응용복합제품 개발을 추진하고 있음.");
                    break;
                case "373220":          // LG에너지솔루션
                    기업개요.Append("동사는 2020년 LG화학에서 분할된 2차전지 제조기업으로 생산, 판매, R&D 네트워크를 국내외에 구축하고 있음.\r\n\r\n");
                    기업개요.Append("EV, ESS, IT기기, 전동공구, LEV 등에 적용되는 전지 관련 제품의 연구개발, 제조, 판매를 주력으로 하며 에너지솔루션 단일 사업부로 구성됨.\r\n\r\n");
                    기업개요.Append("ESS 시스템 통합 분야 진출로 SI 통합 솔루션 역량을 확보하고 BaaS, EaaS, 배터리 Recycle/Reuse 등 신규 사업을 모색하고 있음.");
                    break;
                case "207940":          // 삼성바이오로직스
                    기업개요.Append("동사는 2011년 설립되어 CDMO 부문과 바이오의약품 개발 및 상업화 부문을 영위하고 있음.\r\n\r\n");
                    기업개요.Append("송도 인천경제자유구역 내 상업용 78만L, 임상용 4천L 등 총 78.4만L 생산설비를 보유하며 바이오의약품 위탁생산 및 세포주/공정 개발 서비스를 제공함.\r\n\r\n");
                    기업개요.Append("차세대 바이오의약품으로 mRNA, ADC, 세포/유전자 치료제 등으로 영역을 확대하고 있으며, 2025년 ADC 생산시설 완공 및 GMP Ready를 완료하고 있음.");
                    break;
                case "105560":          // KB금융
                    기업개요.Append("동사는 2008년 9월 금융지주회사로 설립되어 KB국민은행, KB증권, KB손해보험, KB국민카드 등 11개 주요 계열사를 보유한 국내 대표 금융그룹임.\r\n\r\n");
                    기업개요.Append("은행, 금융투자, 보험, 여신전문, 저축은행 등 다양한 금융 사업을 영위하고 있으며, 계열사간 시너지 창출을 통해 종합 금융서비스를 제공하고 있음.\r\n\r\n");
                    기업개요.Append("AI 기술을 신속히 도입하고 고객 경험 혁신과 업무 효율성 향상을 위해 AI Agent 중심의 디지털 역량 강화에 집중하고 있음.");
                    break;
                case "005380":          // 현대차
                    기업개요.Append("동사는 1967년 설립되어 자동차와 자동차부품 제조·판매, 차량정비의 차량부문, 차량할부금융과 결제대행의 금융부문, 철도차량 제작의 기타부문으로 구성됨.\r\n\r\n");
                    기업개요.Append("2025년 1분기 차량부문 매출 35조원을 기록하며 글로벌 3위 제조사로 성장함.\r\n\r\n");
                    기업개요.Append("2030 전략을 통해 스마트 모빌리티 솔루션 프로바이더로 전환을 목표로\r\n\r\n");
                    기업개요.Append("모빌리티 게임 체인저, 에너지 모빌라이저, 현대 다이내믹 케이퍼빌리티를 중심으로 수익성을 제고하고 있음.");
                    break;
                case "034020":          // 두산에너빌리티
                    기업개요.Append("동사는 1962년 현대양행으로 설립되어 1980년 한국중공업으로 변경 후 2001년 두산그룹 인수로 두산중공업을 거쳐 2022년 두산에너빌리티로 사명을 변경함.\r\n\r\n");
                    기업개요.Append("발전플랜트 EPC, 주요 발전 기자재 설계 및 제작과 서비스 산업을 영위하며, 원자력설비, 복합화력설비, 해상풍력발전기를 생산하고 있음.\r\n\r\n");
                    기업개요.Append("탄소중립을 위한 전기화와 데이터센터 구축 등 전력수요 성장에 대응하여 수소발전, 원자력 등 다양한 무탄소전원 확대를 추진하고 있음.");
                    break;
                case "012450":          // 한화에어로스페이스
                    기업개요.Append("동사는 1977년 삼성정밀공업으로 설립되어 2015년 한화그룹 편입 후 2018년 한화에어로스페이스로 사명을 변경함.\r\n\r\n");
                    기업개요.Append("항공기 가스터빈 엔진, 자주포, 장갑차, 조선·해양 제품, 우주발사체, 위성시스템 등의 생산과 IT기술 서비스를 주요 사업으로 영위하고 있음.\r\n\r\n");
                    기업개요.Append("2024년 시큐리티, 칩마운터, 반도체장비 사업부문을 인적분할하고 한화오션을 연결회사로 편입해 해양 사업부문을 추가하며 포트폴리오를 재편하고 있음.");
                    break;
                case "035420":          // NAVER
                    기업개요.Append("동사는 1999년 설립, 2002년 코스닥 상장 후 2008년 유가증권시장에 상장하였으며, 2013년 네이버로 분할 유지됨.\r\n\r\n");
                    기업개요.Append("국내 1위 네이버 포털 기반으로 광고, 커머스, 핀테크 등 사업을 운영하고, 최대 IDC 보유 기업으로 클라우드와 기업용 솔루션 등 IT 인프라 확장 중임.\r\n\r\n");
                    기업개요.Append("인공지능, 로보틱스 등 미래 기술 개발을 통해 기술 플랫폼 혁신을 추구, 세계 각국 이용자와 파트너의 동반 성장을 도모하고 있음.");
                    break;
                case "000270":          // 기아
                    기업개요.Append("동사는 1944년 설립되었으며, 차량과 부품의 제조 및 판매, 차량 정비를 주요 사업으로 함. 24개의 비상장 종속회사를 보유함.\r\n\r\n");
                    기업개요.Append("승용차종 모닝, K3, K5, K8, K9와 RV 차종 니로, 셀토스, 스포티지, 쏘렌토, 카니발, EV6, EV9, 상용차종 봉고 트럭, 대형 버스 등을 생산함.\r\n\r\n");
                    기업개요.Append("국내 생산공장은 광명, 화성, 광주, 서산에 있고 해외는 미국, 슬로바키아, 멕시코, 인도, 중국에 글로벌 생산체제를 구축하고 있음.");
                    break;
                case "068270":          // 셀트리온
                    기업개요.Append("동사는 1991년 설립 후 2005년 코스닥 상장, 2018년 유가증권시장 이전함.\r\n\r\n");
                    기업개요.Append("동사는 생명공학기술 및 동물세포대량배양기술 기반으로 종양 및 자가면역질환 치료용 항체의약품 개발·생산하는 바이오제약 기업으로\r\n");
                    기업개요.Append("램시마 등 6건의 바이오시밀러와 신약 짐펜트라 보유함.\r\n\r\n");
                    기업개요.Append("동사는 바이오시밀러 산업 선도기업으로 다양한 후속 바이오시밀러 파이프라인을 확보하며 글로벌 종합제약회사로 성장하고 있음.");
                    break;
                case "329180":          // HD현대중공업
                    기업개요.Append("동사는 2019년 에이치디한국조선해양에서 물적분할되어 선박과 해양구조물, 플랜트 및 엔진의 제조, 판매를 주 사업목적으로 설립됨.\r\n\r\n");
                    기업개요.Append("조선사업은 일반상선, 고부가가치 가스선, 해양관련 선박, 최신예 함정을 건조하며, 해양플랜트사업은 원유 생산·저장설비를,\r\n");
                    기업개요.Append("엔진기계사업은 대형엔진과 육상용 엔진발전설비를 공급함.\r\n\r\n");
                    기업개요.Append("수소·암모니아 추진운반선 개발과 친환경 제품 자체개발을 통해 미래 성장동력을 확보하고 있음.");
                    break;
                case "055550":          // 신한지주
                    기업개요.Append("동사는 2001년 9월 신한은행, 신한증권, 신한캐피탈, 신한비엔피파리바자산운용의 주주로부터 주식이전 방식으로 설립된 금융지주회사임.\r\n\r\n");
                    기업개요.Append("국내외 경기 변동성 심화의 어려운 환경에서도 은행의 견조한 실적과 함께 증권 및 자산신탁 등 비은행 자회사의 정상화에 노력을 기울이고 있음.\r\n\r\n");
                    기업개요.Append("이자이익은 시장금리 하락에도 이자자산 성장으로 증가했으나, 비이자이익은 카드 고객 확보 비용 증가와 증권수탁수수료 감소로 전년 대비 감소하고 있음.");
                    break;
                case "028260":          // 삼성물산
                    기업개요.Append("동사는 1963년 설립되어 2015년 합병을 통해 현재의 삼성물산이 됨.\r\n\r\n");
                    기업개요.Append("건설, 상사, 패션, 리조트, 급식/식자재, 바이오 산업을 영위하고 있으며\r\n,");
                    기업개요.Append("건설 44.3%, 상사 30.9%, 패션 4.8%, 리조트 1.8%, 급식/식자재 7.4%, 바이오 10.8% 매출비중을 차지함.\r\n\r\n");
                    기업개요.Append("비전 아래 태양광, 그린수소, SMR 등 친환경 사업을 확장하며, CVC펀드 벤처투자로 미래기술 및 솔루션을 확보하고 있음.");
                    break;
                case "012330":          // 현대모비스
                    기업개요.Append("동사는 1977년 설립된 현대자동차그룹 자동차부품 전문기업으로 자동차 모듈 및 부품제조 사업과 A/S 부품사업을 영위하고 있음.\r\n\r\n");
                    기업개요.Append("국내외 생산거점 30곳, 물류거점 23곳, 연구소 5곳 운영하며, 자동차 3대핵심모듈인 샤시모듈, 칵핏모듈, FEM을 생산해 현대차와 기아에 직서열 공급하고있음.\r\n\r\n");
                    기업개요.Append("미래 모빌리티 산업 생태계에서 핵심 경쟁력 강화와 신사업 기회 확보 위해 자율주행, 전동화 등 미래기술 분야 특허를 조기 발굴하고 있음.");
                    break;
                case "086790":          // 하나금융지주
                    기업개요.Append("동사는 2005년 금융지주회사법에 근거해 설립되어 은행, 증권, 카드 등 금융사업을 영위하고 있음.\r\n\r\n");
                    기업개요.Append("2025년 기준 하나은행 등 14개 자회사와 29개 손자회사, 1개 증손회사 보유, 전세계 26개 지역에 203개 글로벌 네트워크 구축하고 있음.\r\n\r\n");
                    기업개요.Append("'Big Step for Tomorrow' 비전 아래 신뢰를 바탕으로 변혁과 혁신 추구하며 기업 성장, 손님 행복, 사회 희망을 키우고 있음.");
                    break;
                case "035720":          // 카카오
                    기업개요.Append("동사는 1995년 다음커뮤니케이션으로 설립되어 2014년 카카오와 합병 후 현재의 사명으로 변경되었으며, 2018년 카카오엠과 합병함.\r\n\r\n");
                    기업개요.Append("국내 1위 메신저 카카오톡을 중심으로 광고, 커머스, 모빌리티, 페이, 게임, 뮤직, 스토리 분야에서 수익을 창출하고, 연결기준 플랫폼과 콘텐츠부문으로 나뉨.\r\n\r\n");
                    기업개요.Append("카카오페이, 카카오모빌리티의 플랫폼과 카카오엔터테인먼트, 카카오픽코마, 에스엠엔터테인먼트를 통해 콘텐츠 사업 역량을 강화하고 있음.");
                    break;
                case "032830":          // 삼성생명
                    기업개요.Append("동사는 1957년 설립되어 보장성 보험상품과 노후대비 연금/저축성 보험상품을 제공하는 생명보험회사임.\r\n\r\n");
                    기업개요.Append("생존보험, 사망보험, 생사혼합보험, 단체보험을 주력으로 하며 FY2024 기준 사망보험 49.10%, 퇴직연금 32.71%, 생존보험 15.46% 등의 실적을 보임.\r\n\r\n");
                    기업개요.Append("자산운용업을 핵심사업으로 육성하기 위해 글로벌 자산운용사 지분투자를 확대하고 태국, 중국 외 아시아 지역에서 새로운 성장기회를 모색하고 있음.");
                    break;
                case "005490":          // POSCO홀딩스
                    기업개요.Append("동사는 1968년 포항종합제철주식회사로 설립되어 2022년 지주회사로 전환하였으며, 193개의 연결대상 종속회사를 보유하고 있음.\r\n\r\n");
                    기업개요.Append("철강, 인프라(무역, 건설, 물류), 에너지소재, 기타부문으로 사업을 영위하며, 그룹 성장 전략 수립과 미래 사업 테마 발굴, M&A 등 신사업을 추진하고 있음.\r\n\r\n");
                    기업개요.Append("탄소저감 제품 및 에너지 연구개발 투자를 통해 탈탄소화 기술 개발과 경제적 청정수소 생산을 위한 연구개발에 집중하고 있음.");
                    break;
                case "011200":          // HMM
                    기업개요.Append("동사는 1976년 설립, 1995년 유가증권시장 상장된 종합해운물류기업으로 컨테이너, 벌크, 터미널 사업을 영위하고 있음.\r\n\r\n");
                    기업개요.Append("동사는 일반화물, 냉동화물, 특수화물 운반과 원자재, 원유, 플랜트 등 벌크화물 물류 서비스를 제공하며, 다양한 선대와 글로벌 항로망을 보유하고 있음.\r\n\r\n");
                    기업개요.Append("친환경 경쟁력 확보를 위해 메탄올 연료 추진 9,000TEU급 컨테이너선 발주, 바이오 선박유 시범 운항, 친환경 연료유 벙커링 협약 추진하고 있음.");
                    break;
                case "042660":          // 한화오션
                    기업개요.Append("동사는 2000년 대우중공업에서 분할 설립되어 2001년 상장되었으며, 2024년 한화로부터 플랜트 및 풍력 사업을 인수함.\r\n\r\n");
                    기업개요.Append("LNG·원유·컨테이너·LPG운반선, 잠수함, 구축함 등 특수선을 건조하는 조선해양 전문회사로 석유화학, 정유, 발전/담수 플랜트를 설계·시공하고 있음.\r\n\r\n");
                    기업개요.Append("친환경 솔루션 기술 개발에 집중하며 화석 연료 기반 기계식 추진에서 무탄소 연료 전동화로 전환하여 미래 해양산업을 주도하고 있음.");
                    break;
                case "015760":          // 한국전력
                    기업개요.Append("동사는 1898년 한성전기회사를 시작으로 1961년 한국전력주식회사를 거쳐 1982년 한국전력공사로 설립되어\r\n");
                    기업개요.Append("전력자원 개발, 발전, 송전, 변전, 배전 및 관련 영업을 수행함.\r\n\r\n");
                    기업개요.Append("전기판매, 원자력발전, 화력발전, 기타사업부문으로 구성되어 있으며, 전기판매부문이 매출의 96.1%를 차지함.\r\n\r\n");
                    기업개요.Append("에너지 전환 정책에 따라 해외 원자력발전사업, 신기술·신사업, 수소·암모니아사업을 적극 추진하고 있음.");
                    break;
                case "402340":          // SK스퀘어
                    기업개요.Append("동사는 2021년 SK텔레콤으로부터 인적분할 설립된 지주회사로, 반도체 중심의 포트폴리오를 보유하고 있음.\r\n\r\n");
                    기업개요.Append("투자, 커머스, 플랫폼, 모빌리티, 기타 부문으로 구분되어 각 부문은 독립된 서비스 및 상품을 제공하는 법률적 실체로 운영됨.\r\n\r\n");
                    기업개요.Append("사업 특성에 맞는 신속하고 전문적인 의사결정 체제 확립 및 사업 역량 집중을 통해 기업 경쟁력 강화 및 주주가치 증대를 도모하고 있음.");
                    break;
                case "009540":          // HD한국조선해양
                    기업개요.Append("동사는 1973년 설립되어 독점규제 및 공정거래법에 따른 지주회사로서 25개 종속기업을 보유하고 있음.\r\n\r\n");
                    기업개요.Append("조선사업은 일반상선, 고부가가치 가스선, 해양관련 선박, 최신예 함정 등을 건조하며,\r\n");
                    기업개요.Append("해양플랜트사업은 원유 생산·저장설비 공사를 수행하고, 엔진기계사업은 대형엔진, 중형엔진, 육상용 엔진발전 설비 등을 공급함.\r\n\r\n");
                    기업개요.Append("친환경 제품 자체 개발과 수소·암모니아 추진운반선 개발을 통해 미래 기술 선도를 추진하고 있음.");
                    break;
                case "000810":          // 삼성화재
                    기업개요.Append("동사는 1952년 한국안보화재해상재보험주식회사로 설립되어 국내 최대 규모의 손해보험사로 성장함.\r\n\r\n");
                    기업개요.Append("손해보험업과 제3보험업을 핵심사업으로 영위하며, 개인연금, 퇴직연금, 신탁 등 금융상품을 판매하고 있고,\r\n");
                    기업개요.Append("일반보험 15.2%, 장기보험 51.8%, 자동차보험 33.0%의 수익 구조를 보임.\r\n\r\n");
                    기업개요.Append("S&P로부터 AA- 등급을, A.M.Best로부터 최고등급인 A++를 획득하며 우수한 재무건전성을 인정받고 있음.");
                    break;
                case "064350":          // 현대로템
                    기업개요.Append("1977년 설립돼 글로벌 종합 기계업을 영위. 디펜스솔루션, 레일솔루션, 에코플랜트 등 사업부에서 전차, 무인체계, 고속차량, 수소, AGV 등 첨단 사업 전개.\r\n\r\n");
                    기업개요.Append("디펜스솔루션 56%, 레일솔루션 34%, 에코플랜트 10%의 매출 비중을 보이며, 수주잔고 211,187억원을 확보하고 있음.\r\n\r\n");
                    기업개요.Append("전세계 6대륙 40개국으로 철도차량, 핵심 전장품, E&M 시스템과 운영 및 유지보수 사업을 수주하며 글로벌 시장 확대에 주력하고 있음.");
                    break;
                case "138040":          // 메리츠금융지주
                    기업개요.Append("동사는 2011년 국내 최초의 보험지주회사로 설립되어 손해보험업, 금융투자업, 여신전문금융업을 영위하고 있음.\r\n\r\n");
                    기업개요.Append("메리츠화재해상보험, 메리츠증권, 메리츠캐피탈을 자회사로 두고 있으며, 각 자회사는 보험업법, 자본시장법, 여신전문금융업법에 따른 업무를 수행하고 있음.\r\n\r\n");
                    기업개요.Append("수익성 경영 정착, 경영효율화 지속 실천, 리스크관리 역량 강화를 통해 장기적 관점에서 안정적 성장과 가치 창출을 추구하고 있음.");
                    break;
                case "316140":          // 우리금융지주
                    기업개요.Append("동사는 2019년 설립된 금융지주회사로 우리은행, 우리카드, 우리금융캐피탈, 우리투자증권, 우리자산신탁 등 주요 자회사를 보유함.\r\n\r\n");
                    기업개요.Append("자회사에 대한 사업목표 부여, 계획 승인, 경영성과평가, 경영지배구조 결정 등 경영관리업무와 자금지원, 출자 업무를 수행함.\r\n\r\n");
                    기업개요.Append("24개국의 글로벌 네트워크를 바탕으로 해외 시장을 적극 개척하며 대한민국을 대표하는 초우량 글로벌 금융그룹으로 성장하고 있음.");
                    break;
                case "051910":          // LG화학
                    기업개요.Append("동사는 2001년 LG화학에서 분할 설립되어 석유화학, 첨단소재, 생명과학, LG에너지솔루션 사업을 영위하고 있음.\r\n\r\n");
                    기업개요.Append("석유화학은 에틸렌, PE, PVC 등 기초유분과 합성수지를, 첨단소재는 양극재, 분리막 등 전지재료와 OLED재료를,\r\n");
                    기업개요.Append("생명과학은 당뇨신약과 백신, LG에너지솔루션은 EV, ESS용 배터리를 생산함.\r\n\r\n");
                    기업개요.Append("친환경 기술 개발을 경영 전략의 핵심으로 삼아 지속가능성과 기업 경쟁력을 함께 견인하고 있음.");
                    break;
                case "196170":          // 알테오젠
                    기업개요.Append("동사는 2008년 바이오의약품 연구개발 및 판매를 목적으로 설립된 코스닥 상장 바이오벤처기업임.\r\n\r\n");
                    기업개요.Append("정맥주사를 피하주사로 전환하는 히알루로니다제 단백질 공학 기술, 지속형 바이오의약품 기술 NexP™ 융합,\r\n");
                    기업개요.Append("차세대 항체-항암치료제 기술 NexMab™ ADC 등의 플랫폼 기술을 보유하고 있음.\r\n\r\n");
                    기업개요.Append("MSD 등 글로벌 제약사들과 플랫폼 기술 개발 및 상업화 라이선스 계약을 체결하여 기술이전 수익과 제품매출 및 로열티 수익을 창출하고 있음.");
                    break;
                case "247540":          // 에코프로비엠
                    기업개요.Append("동사는 2016년 에코프로의 2차전지소재 사업부문이 물적분할되어 설립되었으며, 2024년 상호출자제한기업집단으로 지정된 대기업임.\r\n\r\n");
                    기업개요.Append("이차전지 핵심소재인 양극소재를 제조·판매하며, 하이니켈계 NCA·NCM 양극활물질을 전기차, 전동공구, ESS 등에 공급하고 있음.\r\n\r\n");
                    기업개요.Append("글로벌 양극소재 시장점유율 2년 연속 1위를 달성하였으며, 단결정 적용 고전압 미드니켈, OLO, LFP, Sodium 등 제품 포트폴리오를 확대하고 있음.");
                    break;
                case "028300":          // HLB
                    기업개요.Append("동사는 1985년 설립 후 1996년 코스닥시장에 상장되었으며, 체외진단 의료기기와 의약외품 등을 제조·판매하는 헬스케어사업부와\r\n");
                    기업개요.Append("해외 종속회사를 통한 신약개발을 영위하고 있음.\r\n\r\n");
                    기업개요.Append("2023년 선박사업부문을 물적분할하여 설립된 종속회사 HLB이엔지는 특수선박 및 GRP/GRE PIPE 등을 제조·판매하고 있음.\r\n\r\n");
                    기업개요.Append("인류의 생명연장과 삶의 질 개선을 목표로 성장하며, 다양한 항암 신약물질을 바탕으로 글로벌 제약기업으로 거듭나고 있음.");
                    break;
                case "214450":          // 파마리서치
                    기업개요.Append("2001년 의약품·의료기기 개발 및 등록 컨설팅 회사로 설립되어 현재 의약품, 의료기기, 화장품의 연구·제조·판매를 영위하는 재생 바이오 전문 제약회사임.\r\n\r\n");
                    기업개요.Append("주요 제품으로는 리쥬란, 콘쥬란, 리엔톡스, PDRN의약품 등이 있으며, 2024년 리엔톡주100단위의 국내 품목허가를 취득함.\r\n\r\n");
                    기업개요.Append("PDRN/PN 관련 기술을 핵심 역량으로 보유하고 있으며, 이를 기반으로 제품을 제조하고 글로벌 시장 진출을 확대하고 있음.");
                    break;
                case "086520":          // 에코프로
                    기업개요.Append("동사는 1998년 코리아제오륨으로 설립되어 2001년 에코프로로 사명을 변경하고 2007년 코스닥 시장에 상장함.\r\n\r\n");
                    기업개요.Append("2016년 이차전지용 하이니켈 양극재 제조 사업을 물적분할하여 에코프로비엠을 설립하고,\r\n");
                    기업개요.Append("2021년 환경사업을 인적분할하여 에코프로에이치엔을 설립하며 지주회사 체제를 구축함.\r\n\r\n");
                    기업개요.Append("투명한 지배구조를 바탕으로 ESG 경영체계 확립과 안정적인 자금조달을 통한 자회사들의 미래전략 수립 및 신성장동력 발굴 역할에 집중하고 있음.");
                    break;
                case "277810":          // 레인보우로보틱스
                    기업개요.Append("동사는 2011년 한국과학기술원 휴머노이드로봇연구센터 연구원들이 설립한 벤처기업으로, 2025년 최대주주가 삼성전자로 변경됨.\r\n\r\n");
                    기업개요.Append("협동로봇, 초정밀지향마운트, 보행로봇플랫폼을 주력 사업으로 하고 있으며, 각각 산업용 로봇, 관측장치, 험지·계단 이동용으로 활용됨.\r\n\r\n");
                    기업개요.Append("자체 개발 부품과 소프트웨어, 제어 알고리즘으로 원가경쟁력을 확보하여 시장 변화와 고객 요구에 신속히 대응하고 있음.");
                    break;
                case "087010":          // 펩트론
                    기업개요.Append("동사는 1997년 생명공학 첨단기술 소재 제조 및 의약품연구 개발사업을 목적으로 대전에 설립되어 2015년 코스닥 상장함.\r\n\r\n");
                    기업개요.Append("펩타이드 공학 및 약효지속화 원천 기술을 기반으로 약효지속성 스마트 의약품 설계·제조, 펩타이드 신약 개발을 수행하며,\r\n");
                    기업개요.Append("GMP 대량생산 시설로 임상시험·상업화 제품 생산이 가능함.\r\n\r\n");
                    기업개요.Append("SmartDepot 기술을 적용한 신규 파이프라인 후보 및 신약 후보물질의 탐색과 연구개발을 지속하고 있음.");
                    break;
                case "141080":          // 리가켐바이오
                    기업개요.Append("동사는 2006년 합성신약 연구개발 목적으로 설립되어 2013년 코스닥시장에 상장된 연구중심형 제약회사임.\r\n\r\n");
                    기업개요.Append("의약화학 기반의 차세대 ADC 원천기술과 오픈이노베이션 전략으로 ADC항암제를 연구개발하며, 기술이전을 통한 글로벌 사업화와 의료기기 판매사업을 영위.\r\n\r\n");
                    기업개요.Append("Beyond ADC와 이중항체 ADC, 면역항암제 AIC/ADIC 및 병용치료제 개발에 집중하며 차별화된 노하우로 연구개발을 진행하고 있음.");
                    break;
                case "145020":          // 휴젤
                    기업개요.Append("동사는 2001년 생물의학관련 제품의 개발, 제조, 판매를 목적으로 설립되어 2015년 코스닥시장에 상장됨.\r\n\r\n");
                    기업개요.Append("클로스트리디움 보툴리눔 기반의 A형 보툴리눔 톡신 바이오의약품과 히알루론산 필러를 연구개발하며, 보툴렉스, 더채움, 웰라쥬 등의 제품을 판매하고 있음.\r\n\r\n");
                    기업개요.Append("메디컬 에스테틱 기업으로서 스킨부스터, 리도카인 함유 액상 보툴리눔 톡신, 국소지방분해제제 등 신제품 개발을 추진하고 있음.");
                    break;
                case "214150":          // 클래시스
                    기업개요.Append("동사는 2007년 미용목적 의료기기 사업을 위해 설립되어 2017년 케이티비스팩2호와 합병해 코스닥 시장에 상장됨.\r\n\r\n");
                    기업개요.Append("주요 제품으로 슈링크, 볼뉴머, 시크릿 RF를 판매하며, 2024년 이루다와 합병해 마이크로니들 RF 및 레이저 분야 기술 경쟁력을 확보함.\r\n\r\n");
                    기업개요.Append("80여 개국에 제품 공급, R&D 투자로 우수 제품 개발과 SNS 활동, Key Doctor 활용 임상·학회 참여로 기술력과 인지도 강화하고 있음.");
                    break;
                case "000250":          // 삼천당
                    기업개요.Append("동사는 1943년 의약용 약제품 제조 및 판매를 위해 설립되었고, 2000년 코스닥에 상장, 경기도 화성시 향남제약단지에 KGMP공장을 보유함.\r\n\r\n");
                    기업개요.Append("항생제, 순환기질환치료제, 소화기질환치료제 및 안약류 등 전문의약품을 생산하며,\r\n");
                    기업개요.Append("2013년 국내 일회용 점안제 1위 업체 옵투스제약을 인수하여 안과용 치료제 전문기업으로 성장함.\r\n\r\n");
                    기업개요.Append("바이오의약품 분야에서 황반변성치료제 바이오시밀러 개발과 글로벌 시장 진출을 위한 판매권 계약을 확대하고 있음.");
                    break;
                case "058470":          // 리노공업
                    기업개요.Append("동사는 1978년 창업 후 1996년 법인전환을 하였으며, 2001년 코스닥시장에 상장한 중견기업임.\r\n\r\n");
                    기업개요.Append("검사용 프로브와 반도체 검사용 소켓을 자체브랜드로 개발·제조하고, 초음파 진단기 등 의료기기 부품을 제조·판매하는 사업을 영위하고 있음.\r\n\r\n");
                    기업개요.Append("40년 이상의 업력과 노하우로 다품종·단납기 생산시스템을 구축하여 안정적 품질유지, 원가 경쟁력, 짧은 리드타임 측면에서 우위를 확보하고 있음.");
                    break;
                case "950160":          // 코오롱티슈진
                    기업개요.Append("동사는 1999년 인대손상치료, 연골재생촉진제 연구개발을 목적으로 설립된 델라웨어 주법 기반 회사임.\r\n\r\n");
                    기업개요.Append("골관절염 세계 최초 세포 유전자 치료제 TG-C를 주력으로 미국 임상을 진행 중이며, Health & Beauty 사업과 와인 전문 소매사업을 영위하고 있음.\r\n\r\n");
                    기업개요.Append("TG-C Platform 기술로 신약개발에 주력하며, TGF-β1 유전자치료 미국 특허를 획득하고 무릎 및 고관절 골관절염 임상을 진행하고 있음.");
                    break;
                case "257720":          // 실리콘투스
                    기업개요.Append("동사는 2002년 설립되어 'Stylekorean.com'을 통해 160여개 국가에 K-Beauty 브랜드 E-Commerce 역직구 판매와 기업 고객 수출을 진행함.\r\n\r\n");
                    기업개요.Append("AGV 물류로봇 시스템 기반의 물류 서비스를 제공하며, Retail/Wholesale 플랫폼을 운영하고 있음.\r\n\r\n");
                    기업개요.Append("해외 진출을 원하는 중소기업과 영세 브랜드를 지원하기 위해 지분 투자, SNS 마케팅 등을 제공하고 있음.");
                    break;
                case "298380":          // 에이비엘바이오
                    기업개요.Append("동사는 2016년 설립되어 2018년 코스닥시장에 상장된 바이오의약품 연구개발 전문기업임.\r\n\r\n");
                    기업개요.Append("이중항체 기술 기반으로 항체치료제를 연구개발하며, 면역관문 조절, 항암 신규 타깃 발굴, 퇴행성뇌질환 치료제, 항체-약물 접합체 개발을 진행하고 있음.\r\n\r\n");
                    기업개요.Append("엄격한 의사결정 검토 체계로 가치 상승 한계 기술은 조기 개발중단을 단행하고 총 개발비용 대비 높은 가치 창출을 추구하고 있음.");
                    break;
                case "041510":          // 에스엠
                    기업개요.Append("동사는 1995년 설립, 2000년 코스닥 상장, 현재 카카오 기업집단 소속 종합 엔터테인먼트 그룹임.\r\n\r\n");
                    기업개요.Append("Culture Technology 기반으로 K-Pop 아티스트 배출하며 음악 콘텐츠 기획·제작·유통, 아티스트 매니지먼트, 공연·MD·IP 라이선싱을 영위함.\r\n\r\n");
                    기업개요.Append("SM 3.0 전략 하에 멀티프로덕션과 아티스트 IP 중심 사업을 확장하며, AI·IP 기반 차세대 엔터테인먼트 세계관 SMCU로 글로벌 콘텐츠 산업을 선도하고 있음.");
                    break;
                case "263750":          // 펄어비스
                    기업개요.Append("동사는 2010년 온라인게임 개발·판매를 목적으로 설립되어 CCP ehf. 등과 함께 게임소프트웨어 개발 및 게임 서비스를 제공하고 있음.\r\n\r\n");
                    기업개요.Append("주요 매출은 '검은사막' 및 'EVE' IP의 PC, 콘솔, 모바일 게임 글로벌 서비스로 구성되며, 게임사업부가 전체 매출의 99.8%를 차지함.\r\n\r\n");
                    기업개요.Append("'검은사막' IP의 서비스 지역 확장과 신작 3종 개발을 통해 IP 확장과 포트폴리오 다변화를 추진하고 있음.");
                    break;
                case "035900":          // JYP Ent.
                    기업개요.Append("동사는 1996년 종합 엔터테인먼트 기업으로 설립돼 코스닥 상장되었으며, JYP Entertainment Japan Inc.를 종속회사로 보유함.\r\n\r\n");
                    기업개요.Append("소속 아티스트의 엔터테인먼트 활동, 음반 제작 및 판매, 공연 사업을 영위하며 IP 라이센싱 사업도 전개 중임.\r\n\r\n");
                    기업개요.Append("레이블 시스템을 통해 다수의 아티스트를 보유하며, 신규 보이그룹 KickFlip의 2025년 데뷔 등 아티스트 라인업 확대로 성장을 도모하고 있음.");
                    break;
                case "082270":          // 젬백스
                    기업개요.Append("동사는 1998년 반도체·디스플레이용 Coating Resin과 필터 제조·판매업체로 설립 후 2005년 코스닥에 상장했음.\r\n\r\n");
                    기업개요.Append("환경오염제어사업은 반도체·디스플레이 제조용 필터와 대기오염 방지설비를, 바이오사업은 텔로머라제 GV1001로 알츠하이머병 치료제를 개발하고 있음.\r\n\r\n");
                    기업개요.Append("반도체 공정용 Chemical Filter 국산화를 통해 고부가가치 환경사업에 진출하고, 국내외 대학과 차세대 펩타이드 약물 개발을 추진 중임.");
                    break;
                case "068760":          // 셀트리온제약
                    기업개요.Append("동사는 2000년 설립되어 2006년 코스닥시장에 상장된 의약품 제조 및 판매 기업임.\r\n\r\n");
                    기업개요.Append("KGMP, 미국 cGMP, 유럽 EU-GMP 적격업체로서 충청북도 진천과 오창에 생산시설을 갖추고 전문의약품과 PFS 생산라인을 통한 바이오의약품을 생산하고 있음.\r\n\r\n");
                    기업개요.Append("대표품목 간장용제 치료제 '고덱스'를 포함한 케미컬의약품과 모회사 셀트리온의 바이오의약품 국내 독점판매권을 보유하여\r\n");
                    기업개요.Append("자가면역질환 치료제, 항암제 등 11개 제품을 판매하고 있음.");
                    break;
                case "039030":          // 이오테크닉스
                    기업개요.Append("동사는 1989년 설립, 2000년 코스닥 상장된 레이저 응용기기 전문기업임.\r\n\r\n");
                    기업개요.Append("반도체 레이저마커, 레이저응용기기 제조·판매를 주력으로 하며, 반도체, PCB, Display, 휴대폰 산업의 주요 생산 장비를 국내외 공급하고 있음.\r\n\r\n");
                    기업개요.Append("레이저 제어기술 노하우로 Laser Marker, Driller, Cutter, Trimmer 등 다양한 응용장비를 개발하여 정보통신, PCB, LCD, OLED 등 산업에 공급하고 있음.");
                    break;
                case "403870":          // HPSP
                    기업개요.Append("동사는 2017년 설립되어 고압 수소 어닐링 반도체 장비 제조를 주요사업으로 영위하며, 2022년 코스닥 시장에 상장함.\r\n\r\n");
                    기업개요.Append("반도체 소자 계면의 문제점 개선을 위해 개발한 전공정 장비 GENI-SYS를 글로벌 메이저 반도체 업체 양산 Fab에 공급하고 있음.\r\n\r\n");
                    기업개요.Append("28/32㎚ 이하 공정에 필수 적용이 권장되는 기술을 보유하여 글로벌 반도체 업체들의 공정 미세화로 인한 수혜가 예상되고 있음.");
                    break;
                case "310210":          // 보로노이
                    기업개요.Append("동사는 2015년 의약 및 약학 연구개발을 목적으로 설립된 신약개발 전문 벤처기업으로 미국 비상장사 VORONOI USA를 100% 자회사로 보유하고 있음.\r\n\r\n");
                    기업개요.Append("자체 보유한 의약화학연구소, 바이오연구소, 실험동물센터, AI연구소를 통해 폐암 및 유방암 등 항암제 분야 표적치료제 개발에 집중하고 있음.\r\n\r\n");
                    기업개요.Append("자체 개발한 후보물질을 이용해 초기 임상을 직접 수행하여 인체 약효를 검증하고 글로벌 기술이전하는 사업 모델을 추구하고 있음.");
                    break;
                case "140860":          // 파크시스템스
                    기업개요.Append("동사는 1997년 원자현미경 개발·생산 기술벤처로 설립되었으며, 2025년 스위스 Lyncee tec SA 인수로 광학 계측 기술을 강화함.\r\n\r\n");
                    기업개요.Append("원자현미경은 나노계측장비로 시료의 3차원 형상을 정량 측정할 수 있으며, 연구용과 산업용 제품을 주력으로 생산하고 있음.\r\n\r\n");
                    기업개요.Append("30년간 기술 노하우와 창의적 기법으로 비접촉식 모드와 유연힌지 가이드 스캔 시스템 등 독자 기술을 개발하여 경쟁사와 기술력 격차를 확대하고 있음.");
                    break;
                case "214370":          // 케어젠
                    기업개요.Append("동사는 2001년 8월 설립되어 2015년 코스닥시장에 상장된 바이오 기업임.\r\n\r\n");
                    기업개요.Append("펩타이드와 성장인자 단백질에 대한 연구개발을 기반으로 의약품, 건강기능식품, 의료기기, 화장품 제품을 개발하여 전 세계 130개국에 판매하며,\r\n");
                    기업개요.Append("국내외 760여건의 특허를 포함한 대규모 펩타이드 라이브러리를 보유함.\r\n\r\n");
                    기업개요.Append("황반변성 치료제, 당뇨병 치료제, 탈모 치료제 등 다양한 적응증의 신약 파이프라인 개발에 역량을 집중하고 있음.");
                    break;
                case "065350":          // 신성델타테크
                    기업개요.Append("동사는 1987년 플라스틱 사출 제품 생산·판매로 설립되어 2004년 코스닥 상장했으며, 현재 17개 종속회사를 보유한 중견기업임.\r\n\r\n");
                    기업개요.Append("HA, BA, SVC, 금융 4개 사업부문을 운영하며, 프리미엄 세탁기 등 가전제품 OEM과 전기차, ESS용 2차전지 기능품을 생산함.\r\n\r\n");
                    기업개요.Append("미래 신성장 동력으로 로봇사업에 R&D 역량을 집중하여 2025년 CES 혁신상 수상한 실버케어로봇 Lemmy로 혁신과 성장을 추구하고 있음.");
                    break;
                case "007390":          // 네이처셀
                    기업개요.Append("동사는 1971년 설립, 1992년 코스닥 상장 후 2013년 주식회사 네이처셀로 사명을 변경함.\r\n\r\n");
                    기업개요.Append("줄기세포 사업은 자가지방유래 줄기세포를 이용한 희귀 난치질환 치료제 연구개발 및 해외 임상시험 상용화를 추진하고,\r\n");
                    기업개요.Append("식품사업은 건강친화적 비건 음료를 제조 판매하고 있음.\r\n\r\n");
                    기업개요.Append("고령화 사회의 퇴행성 질환, 면역질환 치료 수요에 대응하기 위해 성체줄기세포 기반 재생의료 기술 개발과 상용화에 주력하고 있음.");
                    break;
                case "096530":          // 씨젠
                    기업개요.Append("동사는 2000년 유전자 분석 기술 및 시약 개발을 위해 설립되어 분자진단 시약의 개발, 제조 및 공급을 주력으로 하고 있음.\r\n\r\n");
                    기업개요.Append("멀티플렉스 유전자 증폭 시약 및 분석 소프트웨어의 원천 기술을 보유하여 100여개 국가에서 글로벌 판매망을 확대하고 있음.\r\n\r\n");
                    기업개요.Append("독자적 기술력 기반 신드로믹 정량 PCR 기술을 보유하고 있으며, Microsoft와의 협업으로 AI 기술을 활용한 시약 개발 자동화를 추진하고 있음.");
                    break;
                case "237690":          // 에스티팜
                    기업개요.Append("동사는 2008년 유켐으로 설립되어 2010년 삼천리제약 흡수합병으로 에스티팜으로 상호를 변경하였고, 2016년 코스닥 상장함.\r\n\r\n");
                    기업개요.Append("신약 원료의약품과 제네릭 원료의약품을 주력으로 하며, 올리고핵산치료제 및 small molecule 원료의약품 CDMO와 mRNA CDMO 사업을 영위하고 있음.\r\n\r\n");
                    기업개요.Append("올리고 생산능력을 6.4mol로 확대하였고, 2025년 제2 올리고동 생산 시작으로 연간 8mol 이상 규모로 확장할 계획을 추진하고 있음.");
                    break;
                case "122870":          // 와이지엔터테인먼트
                    기업개요.Append("동사는 1998년 음악 출판과 아티스트 육성 및 매니지먼트를 목적으로 설립되어 2011년 코스닥 상장함.\r\n\r\n");
                    기업개요.Append("전 세계에서 매출이 발생하는 글로벌 엔터테인먼트 기업으로 음반·음원, 공연, 매니지먼트, 광고 사업을 영위하고 있음.\r\n\r\n");
                    기업개요.Append("소속 아티스트 활용 콘텐츠와 관련 상품 판매를 종속회사로 전개하며, 체계적 트레이닝과 인하우스 프로듀싱 시스템으로 글로벌 시장을 선도하고 있음.");
                    break;
            }

            // The label fills the panel's single cell. AutoSize is not set here, so long text is
            // kept within the cell.
            _lbTlpR02.Text = 기업개요.ToString();
            _lbTlpR02.Dock = DockStyle.Fill;
            _tlpR02.Controls.Add(_lbTlpR02, 0, 0);

            _tlpR02.ResumeLayout(false);
        }

        /// <summary>
        /// Builds the order-book list: ask levels above bid levels. Each row shows a count, a
        /// marker, the price, and the rate against the previous close. It needs both the quote
        /// object and a non-empty 일 list, because the reference bar and previous close are chosen
        /// from the list exactly as in the summary panel.
        /// </summary>
        protected void _InitCtrlTlpR3(현물호가 p현물호가, List<차트인포> ls)
        {
            if (p현물호가 == null || ls == null || ls.Count == 0) return;
            _tlpR03.SuspendLayout();

            _tlpR03.BackColor = Color.White;
            _tlpR03.ColumnCount = 1;
            _tlpR03.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            _tlpR03.RowCount = 2;
            _tlpR03.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            _tlpR03.Dock = DockStyle.Fill;
            _tlpR03.Name = "_tlpR03";

            // Five columns. The blank-headed second column receives the marker text from 종가호가.
            string[] lsVar = { "매도호가수량", "", "현재가", "등락률", "매수호가수량" };

            for(int i=0; i< lsVar.Length;i++)
            {
                var ch = _lvBidAsk.Columns.Add(lsVar[i]);
                ch.TextAlign = HorizontalAlignment.Right;
            }

            // Same reference-bar rule as the summary panel, so both panels compare against the
            // same previous close.
            var iIdx = ls[0].l거래량 != 0 || ls.Count == 1 ? 0 : 1;            // 09시 시작시, 가장 최근 종가는 거래량이 0이다.

            var p = ls[iIdx];
            // With no entry after the reference bar, the bar's own 시가 serves as the previous
            // close.
            var i전일종가 = iIdx + 1 < ls.Count ? ls[iIdx + 1].i종가 : p.i시가;      // 신규 상장은 전일이 없어 시가를 기준으로

            // 매도호가
            for (int i = p현물호가.dic.Count; i >= 1; i--)
            {
                // Ask levels are read with keys from dic.Count down to 1, so the level-1 ask sits
                // just above the bid block. For example, a Count of 10 gives asks 10 to 1 and then
                // bids 1 to 10, twenty rows in total.
                var (매도호가, 매수호가, 매도호가건수, 매수호가건수) = p현물호가.dic[i];

                // The first cell holds the ask count, shown in blue.
                ListViewItem lvi1 = _lvBidAsk.AddItem($"{매도호가건수:N0}", false);
                lvi1.ForeColor = Color.Blue;
                // 종가호가 must run before the price subitem, so its marker takes column 2 and the
                // price lands in column 3.
                Color c1 = 종가호가(매도호가, lvi1);

                // The price is colored by comparison with the previous close: equal is black,
                // above is red, below is blue.
                Color c2 = i전일종가 == 매도호가 ? Color.Black : 매도호가 > i전일종가 ? Color.Red : Color.Blue ;
                lvi1.AddSubItem($"{매도호가:N0}", c2, c1);
                lvi1.AddSubItem($"{_ChangeRate(매도호가, i전일종가):F2}%", c2);
                // An empty fifth cell keeps the bid-count column blank on ask rows.
                lvi1.AddSubItem("");
            }

            // 매수호가
            for (int i = 1; i <= p현물호가.dic.Count; i++)
            {
                // Bids read the same keys in ascending order, 1 up to dic.Count.
                var (매도호가, 매수호가, 매도호가건수, 매수호가건수) = p현물호가.dic[i];

                // An empty first cell keeps the ask-count column blank on bid rows.
                ListViewItem lvi1 = _lvBidAsk.AddItem("", false);
                Color c1 = 종가호가(매수호가, lvi1);

                Color c2 = i전일종가 == 매수호가 ? Color.Black : 매수호가 > i전일종가 ? Color.Red : Color.Blue;
                lvi1.AddSubItem($"{매수호가:N0}", c2, c1);
                lvi1.AddSubItem($"{_ChangeRate(매수호가, i전일종가):F2}%", c2);
                // The bid count fills the last column in red.
                lvi1.AddSubItem($"{매수호가건수:N0}", Color.Red);
            }

            _lvBidAsk.Name = "_lvBidAsk";
            _lvBidAsk.Dock = DockStyle.Fill;
            _lvBidAsk.View = View.Details;
            _lvBidAsk.GridLines = true;
            _lvBidAsk.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _lvBidAsk.AutoResizeContent();

            // The list fills the single cell of _tlpR03.
            _tlpR03.Controls.Add(_lvBidAsk, 0, 0);

            _tlpR03.ResumeLayout(false);

            // Adds the marker cell for a price and returns a color, which is passed along with the
            // price cell. The checks run in a fixed order, so a price that matches several
            // references gets only the first label. For example, if 전일종가 and 종가 are both 10,000,
            // the row shows "(전종)". It captures p and i전일종가 from the enclosing method.
            Color 종가호가(int i호가, ListViewItem lvi)
            {
                var c1 = Color.White;
                if (i호가 == i전일종가)
                {
                    lvi.AddSubItem("(전종)");
                    c1 = Color.Yellow;
                }
                else if (i호가 == p.i종가)
                {
                    lvi.AddSubItem("(종가)");
                    c1 = Color.Black;
                }
                else if (i호가 == p.i고가)
                {
                    lvi.AddSubItem("(고가)");
                    c1 = Color.Orange;
                }
                else if (i호가 == p.i저가)
                {
                    lvi.AddSubItem("(저가)");
                    c1 = Color.LimeGreen;
                }
                else lvi.AddSubItem("");

                return c1;
            }
        }

        /// <summary>
        /// Always styles the investor panel and places the title label and _lvWhoBuySell, even when
        /// 투자주체 is null. In that case the list stays with no columns and no rows.
        /// </summary>
        protected void _InitCtrlTlpR4(투자주체 p투자주체)
        {
            _tlpR04.SuspendLayout();

            _tlpR04.BackColor = Color.LightGray;
            _tlpR04.ColumnCount = 1;
            _tlpR04.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            _tlpR04.RowCount = 2;
            // A 20-pixel title row, with the list taking the rest of the panel.
            _tlpR04.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
            _tlpR04.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            _tlpR04.Dock = DockStyle.Fill;
            _tlpR04.Name = "_tlpR04";

            _lbTlpR04.Text = "[투자주체]";
            _lbTlpR04.AutoSize = true;
            _lbTlpR04.Font = new Font("굴림", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 129);

            _Init투자주체(p투자주체);

            _tlpR04.Controls.Add(_lbTlpR04, 0, 0);
            _tlpR04.Controls.Add(_lvWhoBuySell, 0, 1);

            _tlpR04.ResumeLayout(false);
        }
        
        /// <summary>
        /// Adds the twelve column headers and one row per entry of ls일, in list order. It returns
        /// before adding anything when 투자주체 is null, so column headers appear only when data
        /// exists.
        /// </summary>
        protected void _Init투자주체(투자주체 p투자주체)
        {
            if (p투자주체 == null) return;

            // Each row adds the date item plus eleven subitems, one per header, in the same order
            // as these headers.
            string[] lsVar = { "일자", "종가", "전일대비", "거래량", "외국인", "기관", "프로그램", "기금", "개인", "금투", "투신", "사모펀드"
            };

            for (int i = 0; i < lsVar.Length; i++)
            {
                var ch = _lvWhoBuySell.Columns.Add(lsVar[i]);
                // The date column is centered and every numeric column is right-aligned.
                if (i == 0) ch.TextAlign = HorizontalAlignment.Center;
                else ch.TextAlign = HorizontalAlignment.Right;
            }

            foreach (var p in p투자주체.ls일)
            {
                // 일자
                var iR = int.Parse(p.YMD);
                // Splits the parsed YMD integer by arithmetic: 12345678 gives 1234, then 5678 /
                // 100 = 56, then 78, producing "1234/56/78". int.Parse throws when YMD is not
                // numeric.
                string dt = $"{iR / 10000}/{iR % 10000 / 100:D2}/{iR % 10000 % 100:D2}";
                var lvi = _lvWhoBuySell.AddItem(dt, false);

                // One color, set by the sign of 전일대비, is shared by the 종가 and 전일대비 cells.
                var c1 = p.i전일대비 == 0 ? Color.Black : p.i전일대비 > 0 ? Color.Red : Color.Blue;
                lvi.AddSubItem($"{p.i종가:N0}", c1);
                // A sign arrow precedes the number. For example, -300 gives "▼ -300", and zero
                // shows only "0".
                var strPrev = $"{(p.i전일대비 == 0 ? "" : p.i전일대비 > 0 ? "▲ " : "▼ ")}{p.i전일대비:N0}";
                lvi.AddSubItem(strPrev, c1);
                lvi.AddSubItem($"{p.l거래량:N0}");

                // Each net-buy cell is colored by its own sign: positive red, negative blue, zero
                // black.
                c1 = p.i외국인순매수 == 0 ? Color.Black : p.i외국인순매수 > 0 ? Color.Red : Color.Blue;
                lvi.AddSubItem($"{p.i외국인순매수:N0}", c1);

                c1 = p.i기관순매수 == 0 ? Color.Black : p.i기관순매수 > 0 ? Color.Red : Color.Blue;
                lvi.AddSubItem($"{p.i기관순매수:N0}", c1);

                c1 = p.i프로그램순매수 == 0 ? Color.Black : p.i프로그램순매수 > 0 ? Color.Red : Color.Blue;
                lvi.AddSubItem($"{p.i프로그램순매수:N0}", c1);

                c1 = p.i기금순매수 == 0 ? Color.Black : p.i기금순매수 > 0 ? Color.Red : Color.Blue;
                lvi.AddSubItem($"{p.i기금순매수:N0}", c1);

                c1 = p.i개인순매수 == 0 ? Color.Black : p.i개인순매수 > 0 ? Color.Red : Color.Blue;
                lvi.AddSubItem($"{p.i개인순매수:N0}", c1);

                c1 = p.i금투순매수 == 0 ? Color.Black : p.i금투순매수 > 0 ? Color.Red : Color.Blue;
                lvi.AddSubItem($"{p.i금투순매수:N0}", c1);

                c1 = p.i투신순매수 == 0 ? Color.Black : p.i투신순매수 > 0 ? Color.Red : Color.Blue;
                lvi.AddSubItem($"{p.i투신순매수:N0}", c1);

                c1 = p.i사모순매수 == 0 ? Color.Black : p.i사모순매수 > 0 ? Color.Red : Color.Blue;
                lvi.AddSubItem($"{p.i사모순매수:N0}", c1);
            }

            // The list gets its name and styling only after the rows are added.
            _lvWhoBuySell.Name = "투자주체";
            _lvWhoBuySell.Dock = DockStyle.Fill;
            _lvWhoBuySell.View = View.Details;
            _lvWhoBuySell.GridLines = true;
            _lvWhoBuySell.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _lvWhoBuySell.AutoResizeContent();
        }

        /// <summary>
        /// Percent change from o to n. For example, (10,500 − 10,000) / 10,000 × 100 = 5. The int
        /// subtraction happens before the cast and the division is done in float, so an o of 0
        /// gives infinity or NaN instead of throwing.
        /// </summary>
        protected float _ChangeRate(int n, int o) // n : New, o : Old
        {
            var f = (float)(n - o) / o;
            return f * 100;
        }
    }
}
