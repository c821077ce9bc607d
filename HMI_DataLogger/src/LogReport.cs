/*
 * Builds the report layout in InitializeComponent. The group header takes the tool and log
 * descriptions from the ToolDescription and LogDescription report parameters, and the serial
 * number and file name from the bound row. The detail section passes the row's BoltLogCollectionID
 * to a LogDetail sub-report.
 */
namespace HMI_DataLogger
{
    /// <summary>
    /// Prints one log: its tool and log descriptions and file details in the header, then its bolts
    /// through the LogDetail sub-report. DataSource is the log's BoltLogCollection row.
    /// </summary>
    public class LogReport : Telerik.Reporting.Report
    {
        public LogReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each header row spans 2 + 12 + 3 + 7.7 = 24.7 cm, the report Width. That fits inside the
        /// 27.94 − 2 × 1.27 = 25.4 cm between the margins of landscape Letter.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            this.logGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.titleTextBox = new Telerik.Reporting.TextBox();
            this.toolCaptionTextBox = new Telerik.Reporting.TextBox();
            this.toolDataTextBox = new Telerik.Reporting.TextBox();
            this.serialCaptionTextBox = new Telerik.Reporting.TextBox();
            this.serialDataTextBox = new Telerik.Reporting.TextBox();
            this.logCaptionTextBox = new Telerik.Reporting.TextBox();
            this.logDataTextBox = new Telerik.Reporting.TextBox();
            this.fileCaptionTextBox = new Telerik.Reporting.TextBox();
            this.fileDataTextBox = new Telerik.Reporting.TextBox();
            this.logGroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.logGroup = new Telerik.Reporting.Group();
            this.detail = new Telerik.Reporting.DetailSection();
            this.logDetailSubReport = new Telerik.Reporting.SubReport();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // logGroupHeader
            //
            this.logGroupHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(2.4D);
            this.logGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.titleTextBox,
            this.toolCaptionTextBox,
            this.toolDataTextBox,
            this.serialCaptionTextBox,
            this.serialDataTextBox,
            this.logCaptionTextBox,
            this.logDataTextBox,
            this.fileCaptionTextBox,
            this.fileDataTextBox});
            this.logGroupHeader.Name = "logGroupHeader";
            //
            // titleTextBox
            //
            this.titleTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(24.7D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            this.titleTextBox.Style.Font.Bold = true;
            this.titleTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(20D);
            this.titleTextBox.Value = "Bolt Log";
            //
            // toolCaptionTextBox
            //
            this.toolCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            this.toolCaptionTextBox.Name = "toolCaptionTextBox";
            this.toolCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2D), Telerik.Reporting.Drawing.Unit.Cm(0.6D));
            this.toolCaptionTextBox.Style.Font.Bold = true;
            this.toolCaptionTextBox.Value = "Tool:";
            //
            // toolDataTextBox
            //
            this.toolDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            this.toolDataTextBox.Name = "toolDataTextBox";
            this.toolDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(12D), Telerik.Reporting.Drawing.Unit.Cm(0.6D));
            this.toolDataTextBox.Value = "=Parameters.ToolDescription.Value";
            //
            // serialCaptionTextBox
            //
            this.serialCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(14D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            this.serialCaptionTextBox.Name = "serialCaptionTextBox";
            this.serialCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3D), Telerik.Reporting.Drawing.Unit.Cm(0.6D));
            this.serialCaptionTextBox.Style.Font.Bold = true;
            this.serialCaptionTextBox.Value = "Serial Number:";
            //
            // serialDataTextBox
            //
            this.serialDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(17D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            this.serialDataTextBox.Name = "serialDataTextBox";
            this.serialDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.7D), Telerik.Reporting.Drawing.Unit.Cm(0.6D));
            this.serialDataTextBox.Value = "=Fields.ToolSerialNumber";
            //
            // logCaptionTextBox
            //
            this.logCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(1.6D));
            this.logCaptionTextBox.Name = "logCaptionTextBox";
            this.logCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2D), Telerik.Reporting.Drawing.Unit.Cm(0.6D));
            this.logCaptionTextBox.Style.Font.Bold = true;
            this.logCaptionTextBox.Value = "Log:";
            //
            // logDataTextBox
            //
            this.logDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2D), Telerik.Reporting.Drawing.Unit.Cm(1.6D));
            this.logDataTextBox.Name = "logDataTextBox";
            this.logDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(12D), Telerik.Reporting.Drawing.Unit.Cm(0.6D));
            this.logDataTextBox.Value = "=Parameters.LogDescription.Value";
            //
            // fileCaptionTextBox
            //
            this.fileCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(14D), Telerik.Reporting.Drawing.Unit.Cm(1.6D));
            this.fileCaptionTextBox.Name = "fileCaptionTextBox";
            this.fileCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3D), Telerik.Reporting.Drawing.Unit.Cm(0.6D));
            this.fileCaptionTextBox.Style.Font.Bold = true;
            this.fileCaptionTextBox.Value = "Log File:";
            //
            // fileDataTextBox
            //
            this.fileDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(17D), Telerik.Reporting.Drawing.Unit.Cm(1.6D));
            this.fileDataTextBox.Name = "fileDataTextBox";
            this.fileDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.7D), Telerik.Reporting.Drawing.Unit.Cm(0.6D));
            this.fileDataTextBox.Value = "=Fields.LogFileName";
            //
            // logGroupFooter
            //
            this.logGroupFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(0.5D);
            this.logGroupFooter.Name = "logGroupFooter";
            this.logGroupFooter.Style.Visible = false;
            //
            // logGroup
            //
            this.logGroup.GroupFooter = this.logGroupFooter;
            this.logGroup.GroupHeader = this.logGroupHeader;
            this.logGroup.Name = "logGroup";
            //
            // detail
            //
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(1.5D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.logDetailSubReport});
            this.detail.Name = "detail";
            //
            // logDetailSubReport: the log's bolts, chosen by the parameter name LogDetail declares
            //
            this.logDetailSubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.logDetailSubReport.Name = "logDetailSubReport";
            this.logDetailSubReport.Parameters.Add(new Telerik.Reporting.Parameter("BoltLogCollectiionId", "=Fields.BoltLogCollectionID"));
            this.logDetailSubReport.ReportSource = new HMI_DataLogger.LogDetail();
            this.logDetailSubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(24.7D), Telerik.Reporting.Drawing.Unit.Cm(1.5D));
            //
            // LogReport
            //
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            this.logGroup});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.logGroupHeader,
            this.logGroupFooter,
            this.detail});
            this.Name = "LogReport";
            this.PageSettings.Landscape = true;
            this.PageSettings.Margins.Bottom = Telerik.Reporting.Drawing.Unit.Mm(25.4D);
            this.PageSettings.Margins.Left = Telerik.Reporting.Drawing.Unit.Mm(12.7D);
            this.PageSettings.Margins.Right = Telerik.Reporting.Drawing.Unit.Mm(12.7D);
            this.PageSettings.Margins.Top = Telerik.Reporting.Drawing.Unit.Mm(25.4D);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Letter;
            reportParameter1.Name = "ToolDescription";
            reportParameter2.Name = "LogDescription";
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(24.7D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private Telerik.Reporting.GroupHeaderSection logGroupHeader;
        private Telerik.Reporting.TextBox titleTextBox;
        private Telerik.Reporting.TextBox toolCaptionTextBox;
        private Telerik.Reporting.TextBox toolDataTextBox;
        private Telerik.Reporting.TextBox serialCaptionTextBox;
        private Telerik.Reporting.TextBox serialDataTextBox;
        private Telerik.Reporting.TextBox logCaptionTextBox;
        private Telerik.Reporting.TextBox logDataTextBox;
        private Telerik.Reporting.TextBox fileCaptionTextBox;
        private Telerik.Reporting.TextBox fileDataTextBox;
        private Telerik.Reporting.GroupFooterSection logGroupFooter;
        private Telerik.Reporting.Group logGroup;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.SubReport logDetailSubReport;
    }
}
