// Plain stand-in for the Crystal Reports runtime, for this project only. The viewer is a plain
// UserControl that shows, as text, what its report was given.
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public enum ToolPanelViewType
    {
        None
    }

    public class CrystalReportViewer : UserControl
    {
        private readonly TextBox _text = new TextBox
        {
            Multiline = true,
            ReadOnly = true,
            WordWrap = false,
            ScrollBars = ScrollBars.Both,
            Dock = DockStyle.Fill
        };
        private object _reportSource;

        public CrystalReportViewer()
        {
            Controls.Add(_text);
        }

        public object ReportSource
        {
            get => _reportSource;
            set
            {
                _reportSource = value;
                _text.Text = value is ReportDocument report && report.IsLoaded ? report.Describe(null) : "";
            }
        }

        public int ActiveViewIndex { get; set; }
        public bool DisplayStatusBar { get; set; }
        public bool ShowParameterPanelButton { get; set; }
        public string ViewTimeSelectionFormula { get; set; } = "";
        public ToolPanelViewType ToolPanelView { get; set; }
        public bool ShowLogo { get; set; }
        public bool EnableDrillDown { get; set; }
        public bool EnableToolTips { get; set; }
        public bool EnableRefresh { get; set; }
        public bool EnterpriseLogon { get; set; }
        public bool ShowGroupTreeButton { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowPrintButton { get; set; }
        public bool ShowExportButton { get; set; }
        public int AllowedExportFormats { get; set; }
        internal int ZoomLevel { get; private set; } = 100;

        /// <summary>
        /// Only records the level in ZoomLevel, while the Crystal Reports viewer rescales the
        /// displayed report.
        /// </summary>
        public void Zoom(int zoomLevel)
        {
            ZoomLevel = zoomLevel;
        }
    }
}
