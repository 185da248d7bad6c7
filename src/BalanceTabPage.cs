/*
 * Builds a tab page laid out as three stacked rows: a top strip holding one button, a fixed
 * two-row header grid of column titles, and a scrolling body to which callers append row controls.
 * The parameterless constructor fills the header grid first and then assembles all three rows. The
 * handler overload runs that and then wires the button's click to the caller. AddCtrl is the only
 * method here that adds rows to the body; it rebuilds the body's row styles on each call and keeps
 * an empty filler label as the final row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NorlaVik
{
    public class BalanceTabPage : TabPage
    {
        protected Button _bt = new Button();

        protected FlowLayoutPanel _flp = new FlowLayoutPanel();
        protected TableLayoutPanel _tlp01 = new TableLayoutPanel();
        protected TableLayoutPanel _tlp02 = new TableLayoutPanel();
        protected TableLayoutPanel _tlp = new TableLayoutPanel();

        /// <summary>
        /// Filler that occupies the last body row; each AddCtrl removes it and adds it back at the
        /// new last row.
        /// </summary>
        protected Label _lbEmpty = new Label();

        /// <summary>
        /// Number of controls passed to AddCtrl so far; after any call the body has one more row
        /// than this, for the filler label.
        /// </summary>
        protected int _iBalanceCtrlCnt = 0;

        public BalanceTabPage()
        {
            _InitCtrlTlp01();

            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the layout exists before the click handler
        /// is attached.
        /// </summary>
        public BalanceTabPage(EventHandler OnBtClick) : this()
        {
            _bt.Click += OnBtClick;
        }

        /// <summary>
        /// Appends a row to the body. Example: on the first call the count becomes 1, RowCount
        /// becomes 2, both rows get 60-pixel styles, and the filler goes to row 1; the initial
        /// 100-percent row style is dropped by the Clear.
        /// </summary>
        public void AddCtrl(Control ctrl)
        {
            // Layout is suspended so the row changes below are applied together at
            // ResumeLayout(true).
            _tlp02.SuspendLayout();
            _tlp02.Controls.Remove(_lbEmpty);

            _iBalanceCtrlCnt += 1;
            _tlp02.RowCount = _iBalanceCtrlCnt + 1;

            _tlp02.RowStyles.Clear();
            for (int i = 0; i < _iBalanceCtrlCnt; ++i)
            {
                _tlp02.RowStyles.Add(new RowStyle(SizeType.Absolute, 60));
                _tlp02.Controls.Add(ctrl, 0, i);
            }

            _tlp02.RowStyles.Add(new RowStyle(SizeType.Absolute, 60));
            _tlp02.Controls.Add(_lbEmpty, 0, _tlp02.RowCount - 1);

            _tlp02.ResumeLayout(true);
        }

        /// <summary>
        /// Sets up the header grid: ten 106-pixel columns, two 306-pixel columns and a last column
        /// taking the remaining width, over two equal-height rows. Each label is placed by column
        /// and row, and labels given a rowspan cover both rows.
        /// </summary>
        protected void _InitCtrlTlp01()
        {
            _tlp01.SuspendLayout();
            _tlp01.BackColor = System.Drawing.Color.White;
            _tlp01.ColumnCount = 13;
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 306));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 306));
            _tlp01.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _tlp01.RowCount = 2;
            _tlp01.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            _tlp01.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            _tlp01.Dock = DockStyle.Fill;
            _tlp01.Name = "_tlp01";
            _tlp01.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;

            AddHeaderLabel("순위", 20, 0, 0, 2);
            AddHeaderLabel("종목명(단축코드)", 8, 1, 0);
            AddHeaderLabel("시장(호가)", 12, 1, 1);
            AddHeaderLabel("전일종가", 14, 2, 0);
            AddHeaderLabel("시가", 14, 2, 1);
            AddHeaderLabel("고가", 14, 3, 0);
            AddHeaderLabel("저가", 14, 3, 1);
            AddHeaderLabel("현재가", 14, 4, 0);
            AddHeaderLabel("거래량", 14, 4, 1);
            AddHeaderLabel("전일대비", 14, 5, 0);
            AddHeaderLabel("등락률", 14, 5, 1);
            AddHeaderLabel("시가총액", 14, 6, 0);
            AddHeaderLabel("비중", 14, 6, 1);
            AddHeaderLabel("투자심리", 14, 7, 0);
            AddHeaderLabel("외국인 지분율", 8, 7, 1);
            AddHeaderLabel("PBR", 14, 8, 0);
            AddHeaderLabel("PER", 14, 8, 1);
            AddHeaderLabel("업종", 14, 9, 0);
            AddHeaderLabel("NXT", 14, 9, 1);
            AddHeaderLabel("일봉(5일)", 20, 10, 0, 2);
            AddHeaderLabel("월봉(3개월)", 20, 11, 0, 2);
            AddHeaderLabel("종목정보", 20, 12, 0, 2);

            _tlp01.ResumeLayout(false);
        }

        /// <summary>
        /// Stacks the button strip, header grid and body into the outer table as rows of 60 pixels,
        /// 60 pixels and the remaining height; the body scrolls when its 60-pixel rows overflow.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();

            _tlp.SuspendLayout();
            _flp.SuspendLayout();
            _tlp02.SuspendLayout();

            _lbEmpty.Dock = DockStyle.Fill;

            _bt.BackColor = System.Drawing.Color.SteelBlue;
            _bt.ForeColor = System.Drawing.Color.White;
            _bt.Location = new System.Drawing.Point(3, 3);
            _bt.Name = "_bt";
            _bt.Size = new System.Drawing.Size(60, 50);
            _bt.TabIndex = 1;
            _bt.Text = "조회(99)";
            _bt.UseVisualStyleBackColor = false;

            _flp.Controls.Add(_bt);
            _flp.Dock = DockStyle.Fill;
            _flp.FlowDirection = FlowDirection.TopDown;
            _flp.Name = "_flp";
            _flp.BackColor = System.Drawing.Color.White;

            _tlp02.BackColor = System.Drawing.Color.LightGray;
            _tlp02.ColumnCount = 1;
            _tlp02.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _tlp02.RowCount = 1;
            _tlp02.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            _tlp02.Dock = DockStyle.Fill;
            _tlp02.Name = "_tlp02";
            _tlp02.AutoScroll = true;

            _tlp02.Controls.Add(_lbEmpty, 0, 0);

            _tlp.BackColor = System.Drawing.Color.LightGray;
            _tlp.ColumnCount = 1;
            _tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _tlp.RowCount = 3;
            _tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 60));
            _tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 60));
            _tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            _tlp.Dock = DockStyle.Fill;
            _tlp.Name = "_tlp";

            _tlp.Controls.Add(_flp, 0, 0);
            _tlp.Controls.Add(_tlp01, 0, 1);
            _tlp.Controls.Add(_tlp02, 0, 2);

            Controls.Add(_tlp);

            Location = new System.Drawing.Point(4, 24);
            Name = "BalanceTabPage";
            Text = "BalanceTabPage";
            UseVisualStyleBackColor = true;

            _tlp02.ResumeLayout(false);
            _flp.ResumeLayout(false);
            _tlp.ResumeLayout(false);

            ResumeLayout(false);
        }

        /// <summary>
        /// A rowspan above 1 always spans exactly two rows, matching the grid's two rows; the
        /// default of 0 leaves the label in one cell.
        /// </summary>
        private void AddHeaderLabel(string txt, float fontsize, int c, int r, int rowspan=0)
        {
            Label label = new Label();
            label.Text = txt;
            label.Dock = DockStyle.Fill;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label.AutoSize = true;
            label.Font = new System.Drawing.Font("굴림", fontsize + 0.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);

            _tlp01.Controls.Add(label, c, r);

            if (rowspan > 1)
                _tlp01.SetRowSpan(label, 2);
        }
    }
}
