/*
 * Builds a landscape Letter-size Telerik report listing bolt log rows from a SQL source whose
 * query is read from the class resources, keeping only rows whose BoltLogCollectionID equals the
 * report parameter. A group header, printed on every page, holds bold captions. Each detail text
 * box takes its caption's Location and Size, so columns line up.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace HMI_DataLogger
{
    public class LogDetail : Telerik.Reporting.Report
    {
        public LogDetail()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogDetail));
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            this.DetailSource = new Telerik.Reporting.SqlDataSource();
            this.labelsGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.boltIDCaptionTextBox = new Telerik.Reporting.TextBox();
            this.timeStampCaptionTextBox = new Telerik.Reporting.TextBox();
            this.nameCaptionTextBox = new Telerik.Reporting.TextBox();
            this.descriptionCaptionTextBox = new Telerik.Reporting.TextBox();
            this.setTorqueCaptionTextBox = new Telerik.Reporting.TextBox();
            this.actualTorqueCaptionTextBox = new Telerik.Reporting.TextBox();
            this.setAngleCaptionTextBox = new Telerik.Reporting.TextBox();
            this.actualAngleCaptionTextBox = new Telerik.Reporting.TextBox();
            this.actualAngleTorqueCaptionTextBox = new Telerik.Reporting.TextBox();
            this.operatorCaptionTextBox = new Telerik.Reporting.TextBox();
            this.HandleSerialNumberCaptionTextBox = new Telerik.Reporting.TextBox();
            this.PullDurationCaptionTextBox = new Telerik.Reporting.TextBox();
            this.TorqueSourceCaptionTextBox = new Telerik.Reporting.TextBox();
            this.motorTorqueCaptionTextBox = new Telerik.Reporting.TextBox();
            this.X2CaptionTextBox = new Telerik.Reporting.TextBox();
            this.X3CaptionTextBox = new Telerik.Reporting.TextBox();
            this.labelsGroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.labelsGroup = new Telerik.Reporting.Group();
            this.detail = new Telerik.Reporting.DetailSection();
            this.boltIDDataTextBox = new Telerik.Reporting.TextBox();
            this.timeStampDataTextBox = new Telerik.Reporting.TextBox();
            this.nameDataTextBox = new Telerik.Reporting.TextBox();
            this.descriptionDataTextBox = new Telerik.Reporting.TextBox();
            this.setTorqueDataTextBox = new Telerik.Reporting.TextBox();
            this.actualTorqueDataTextBox = new Telerik.Reporting.TextBox();
            this.setAngleDataTextBox = new Telerik.Reporting.TextBox();
            this.actualAngleDataTextBox = new Telerik.Reporting.TextBox();
            this.actualAngleTorqueDataTextBox = new Telerik.Reporting.TextBox();
            this.operatorDataTextBox = new Telerik.Reporting.TextBox();
            this.HandleSerialNumberDataTextBox = new Telerik.Reporting.TextBox();
            this.PullDurationDataTextBox = new Telerik.Reporting.TextBox();
            this.TorqueSourceDataTextBox = new Telerik.Reporting.TextBox();
            this.motorTorqueDataTextBox = new Telerik.Reporting.TextBox();
            this.X2DataTextBox = new Telerik.Reporting.TextBox();
            this.X3DataTextBox = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // DetailSource
            //
            this.DetailSource.ConnectionString = "HMI_DataLogger.Properties.Settings.JalreVelDataConnectionString";
            this.DetailSource.Name = "DetailSource";
            this.DetailSource.SelectCommand = resources.GetString("DetailSource.SelectCommand");
            //
            // labelsGroupHeader
            //
            this.labelsGroupHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(0.7641749978065491D);
            this.labelsGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.boltIDCaptionTextBox,
            this.timeStampCaptionTextBox,
            this.nameCaptionTextBox,
            this.descriptionCaptionTextBox,
            this.setTorqueCaptionTextBox,
            this.actualTorqueCaptionTextBox,
            this.setAngleCaptionTextBox,
            this.actualAngleCaptionTextBox,
            this.actualAngleTorqueCaptionTextBox,
            this.operatorCaptionTextBox,
            this.HandleSerialNumberCaptionTextBox,
            this.PullDurationCaptionTextBox,
            this.TorqueSourceCaptionTextBox,
            this.motorTorqueCaptionTextBox,
            this.X2CaptionTextBox,
            this.X3CaptionTextBox});
            this.labelsGroupHeader.Name = "labelsGroupHeader";
            this.labelsGroupHeader.PrintOnEveryPage = true;
            //
            // boltIDCaptionTextBox
            //
            this.boltIDCaptionTextBox.CanGrow = true;
            this.boltIDCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.boltIDCaptionTextBox.Name = "boltIDCaptionTextBox";
            this.boltIDCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.boltIDCaptionTextBox.Style.Font.Bold = true;
            this.boltIDCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.boltIDCaptionTextBox.StyleName = "Caption";
            this.boltIDCaptionTextBox.Value = "ID";
            //
            // timeStampCaptionTextBox
            //
            this.timeStampCaptionTextBox.CanGrow = true;
            this.timeStampCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.timeStampCaptionTextBox.Name = "timeStampCaptionTextBox";
            this.timeStampCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.849999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.timeStampCaptionTextBox.Style.Font.Bold = true;
            this.timeStampCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.timeStampCaptionTextBox.StyleName = "Caption";
            this.timeStampCaptionTextBox.Value = "Time Stamp";
            //
            // nameCaptionTextBox
            //
            this.nameCaptionTextBox.CanGrow = true;
            this.nameCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.849999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.nameCaptionTextBox.Name = "nameCaptionTextBox";
            this.nameCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.100000023841858D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.nameCaptionTextBox.Style.Font.Bold = true;
            this.nameCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.nameCaptionTextBox.StyleName = "Caption";
            this.nameCaptionTextBox.Value = "Units";
            //
            // descriptionCaptionTextBox
            //
            this.descriptionCaptionTextBox.CanGrow = true;
            this.descriptionCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(6.949999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.descriptionCaptionTextBox.Name = "descriptionCaptionTextBox";
            this.descriptionCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.7999999523162842D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.descriptionCaptionTextBox.Style.Font.Bold = true;
            this.descriptionCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.descriptionCaptionTextBox.StyleName = "Caption";
            this.descriptionCaptionTextBox.Value = "Result";
            //
            // setTorqueCaptionTextBox
            //
            this.setTorqueCaptionTextBox.CanGrow = true;
            this.setTorqueCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(8.75D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.setTorqueCaptionTextBox.Name = "setTorqueCaptionTextBox";
            this.setTorqueCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5499999523162842D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.setTorqueCaptionTextBox.Style.Font.Bold = true;
            this.setTorqueCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.setTorqueCaptionTextBox.StyleName = "Caption";
            this.setTorqueCaptionTextBox.Value = "Set Torque";
            //
            // actualTorqueCaptionTextBox
            //
            this.actualTorqueCaptionTextBox.CanGrow = true;
            this.actualTorqueCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.300000190734863D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.actualTorqueCaptionTextBox.Name = "actualTorqueCaptionTextBox";
            this.actualTorqueCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.7000000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.actualTorqueCaptionTextBox.Style.Font.Bold = true;
            this.actualTorqueCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.actualTorqueCaptionTextBox.StyleName = "Caption";
            this.actualTorqueCaptionTextBox.Value = "Actual Torque";
            //
            // setAngleCaptionTextBox
            //
            this.setAngleCaptionTextBox.CanGrow = true;
            this.setAngleCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(13.699999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.setAngleCaptionTextBox.Name = "setAngleCaptionTextBox";
            this.setAngleCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.2999999523162842D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.setAngleCaptionTextBox.Style.Font.Bold = true;
            this.setAngleCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.setAngleCaptionTextBox.StyleName = "Caption";
            this.setAngleCaptionTextBox.Value = "Set Angle";
            //
            // actualAngleCaptionTextBox
            //
            this.actualAngleCaptionTextBox.CanGrow = true;
            this.actualAngleCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(15D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.actualAngleCaptionTextBox.Name = "actualAngleCaptionTextBox";
            this.actualAngleCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.actualAngleCaptionTextBox.Style.Font.Bold = true;
            this.actualAngleCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.actualAngleCaptionTextBox.StyleName = "Caption";
            this.actualAngleCaptionTextBox.Value = "Actual Angle";
            //
            // actualAngleTorqueCaptionTextBox
            //
            this.actualAngleTorqueCaptionTextBox.CanGrow = true;
            this.actualAngleTorqueCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(16.5D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.actualAngleTorqueCaptionTextBox.Name = "actualAngleTorqueCaptionTextBox";
            this.actualAngleTorqueCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.4500000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.actualAngleTorqueCaptionTextBox.Style.Font.Bold = true;
            this.actualAngleTorqueCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.actualAngleTorqueCaptionTextBox.StyleName = "Caption";
            this.actualAngleTorqueCaptionTextBox.Value = "Actual Angle Torque";
            //
            // operatorCaptionTextBox
            //
            this.operatorCaptionTextBox.CanGrow = true;
            this.operatorCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(17.950000762939453D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.operatorCaptionTextBox.Name = "operatorCaptionTextBox";
            this.operatorCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.operatorCaptionTextBox.Style.Font.Bold = true;
            this.operatorCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.operatorCaptionTextBox.StyleName = "Caption";
            this.operatorCaptionTextBox.Value = "Operator";
            //
            // HandleSerialNumberCaptionTextBox
            //
            this.HandleSerialNumberCaptionTextBox.CanGrow = true;
            this.HandleSerialNumberCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(19.950000762939453D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.HandleSerialNumberCaptionTextBox.Name = "HandleSerialNumberCaptionTextBox";
            this.HandleSerialNumberCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.75D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.HandleSerialNumberCaptionTextBox.Style.Font.Bold = true;
            this.HandleSerialNumberCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.HandleSerialNumberCaptionTextBox.StyleName = "Caption";
            this.HandleSerialNumberCaptionTextBox.Value = "Handle Serial Number";
            //
            // PullDurationCaptionTextBox
            //
            this.PullDurationCaptionTextBox.CanGrow = true;
            this.PullDurationCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(21.700000762939453D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.PullDurationCaptionTextBox.Name = "PullDurationCaptionTextBox";
            this.PullDurationCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.7000000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.PullDurationCaptionTextBox.Style.Font.Bold = true;
            this.PullDurationCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.PullDurationCaptionTextBox.StyleName = "Caption";
            this.PullDurationCaptionTextBox.Value = "Pull Duration";
            //
            // TorqueSourceCaptionTextBox
            //
            this.TorqueSourceCaptionTextBox.CanGrow = true;
            this.TorqueSourceCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(23.399999618530273D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.TorqueSourceCaptionTextBox.Name = "TorqueSourceCaptionTextBox";
            this.TorqueSourceCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.2999999523162842D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.TorqueSourceCaptionTextBox.Style.Font.Bold = true;
            this.TorqueSourceCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.TorqueSourceCaptionTextBox.StyleName = "Caption";
            this.TorqueSourceCaptionTextBox.Value = "Torque Source";
            //
            // motorTorqueCaptionTextBox
            //
            this.motorTorqueCaptionTextBox.CanGrow = true;
            this.motorTorqueCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(12D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.motorTorqueCaptionTextBox.Name = "motorTorqueCaptionTextBox";
            this.motorTorqueCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.7000000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.motorTorqueCaptionTextBox.Style.Font.Bold = true;
            this.motorTorqueCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.motorTorqueCaptionTextBox.StyleName = "Caption";
            this.motorTorqueCaptionTextBox.Value = "dbg";
            //
            // X2CaptionTextBox
            //
            this.X2CaptionTextBox.CanGrow = true;
            this.X2CaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(24.700000762939453D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.X2CaptionTextBox.Name = "X2CaptionTextBox";
            this.X2CaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.75D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.X2CaptionTextBox.Style.Font.Bold = true;
            this.X2CaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.X2CaptionTextBox.Style.Visible = false;
            this.X2CaptionTextBox.StyleName = "Caption";
            this.X2CaptionTextBox.Value = "X2";
            //
            // X3CaptionTextBox
            //
            this.X3CaptionTextBox.CanGrow = true;
            this.X3CaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(26.450000762939453D), Telerik.Reporting.Drawing.Unit.Cm(0.05000000074505806D));
            this.X3CaptionTextBox.Name = "X3CaptionTextBox";
            this.X3CaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.75D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.X3CaptionTextBox.Style.Font.Bold = true;
            this.X3CaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.X3CaptionTextBox.Style.Visible = false;
            this.X3CaptionTextBox.StyleName = "Caption";
            this.X3CaptionTextBox.Value = "X3";
            //
            // labelsGroupFooter
            //
            this.labelsGroupFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(0.699999988079071D);
            this.labelsGroupFooter.Name = "labelsGroupFooter";
            this.labelsGroupFooter.Style.Visible = false;
            //
            // labelsGroup
            //
            this.labelsGroup.GroupFooter = this.labelsGroupFooter;
            this.labelsGroup.GroupHeader = this.labelsGroupHeader;
            this.labelsGroup.Name = "labelsGroup";
            //
            // detail
            //
            formattingRule1.Filters.AddRange(new Telerik.Reporting.Filter[] {
            new Telerik.Reporting.Filter("=RowNumber() % 2", Telerik.Reporting.FilterOperator.Equal, "0")});
            formattingRule1.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.detail.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1});
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(0.699999988079071D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.boltIDDataTextBox,
            this.timeStampDataTextBox,
            this.nameDataTextBox,
            this.descriptionDataTextBox,
            this.setTorqueDataTextBox,
            this.actualTorqueDataTextBox,
            this.setAngleDataTextBox,
            this.actualAngleDataTextBox,
            this.actualAngleTorqueDataTextBox,
            this.operatorDataTextBox,
            this.HandleSerialNumberDataTextBox,
            this.PullDurationDataTextBox,
            this.TorqueSourceDataTextBox,
            this.motorTorqueDataTextBox,
            this.X2DataTextBox,
            this.X3DataTextBox});
            this.detail.Name = "detail";
            //
            // boltIDDataTextBox
            //
            this.boltIDDataTextBox.CanGrow = true;
            this.boltIDDataTextBox.Location = this.boltIDCaptionTextBox.Location;
            this.boltIDDataTextBox.Name = "boltIDDataTextBox";
            this.boltIDDataTextBox.Size = this.boltIDCaptionTextBox.Size;
            this.boltIDDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.5D);
            this.boltIDDataTextBox.StyleName = "Data";
            this.boltIDDataTextBox.Value = "= Fields.BoltNum";
            //
            // timeStampDataTextBox
            //
            this.timeStampDataTextBox.CanGrow = true;
            this.timeStampDataTextBox.Format = "{0:F}";
            this.timeStampDataTextBox.Location = this.timeStampCaptionTextBox.Location;
            this.timeStampDataTextBox.Name = "timeStampDataTextBox";
            this.timeStampDataTextBox.Size = this.timeStampCaptionTextBox.Size;
            this.timeStampDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.5D);
            this.timeStampDataTextBox.StyleName = "Data";
            this.timeStampDataTextBox.Value = "=Fields.TimeStamp";
            //
            // nameDataTextBox
            //
            this.nameDataTextBox.CanGrow = true;
            this.nameDataTextBox.Location = this.nameCaptionTextBox.Location;
            this.nameDataTextBox.Name = "nameDataTextBox";
            this.nameDataTextBox.Size = this.nameCaptionTextBox.Size;
            this.nameDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.5D);
            this.nameDataTextBox.StyleName = "Data";
            this.nameDataTextBox.Value = "=Fields.Name";
            //
            // descriptionDataTextBox
            //
            this.descriptionDataTextBox.CanGrow = true;
            this.descriptionDataTextBox.Location = this.descriptionCaptionTextBox.Location;
            this.descriptionDataTextBox.Name = "descriptionDataTextBox";
            this.descriptionDataTextBox.Size = this.descriptionCaptionTextBox.Size;
            this.descriptionDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.5D);
            this.descriptionDataTextBox.StyleName = "Data";
            this.descriptionDataTextBox.Value = "=Fields.Description";
            //
            // setTorqueDataTextBox
            //
            this.setTorqueDataTextBox.CanGrow = true;
            this.setTorqueDataTextBox.Location = this.setTorqueCaptionTextBox.Location;
            this.setTorqueDataTextBox.Name = "setTorqueDataTextBox";
            this.setTorqueDataTextBox.Size = this.setTorqueCaptionTextBox.Size;
            this.setTorqueDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.5D);
            this.setTorqueDataTextBox.StyleName = "Data";
            this.setTorqueDataTextBox.Value = "=Fields.SetTorque";
            //
            // actualTorqueDataTextBox
            //
            this.actualTorqueDataTextBox.CanGrow = true;
            this.actualTorqueDataTextBox.Location = this.actualTorqueCaptionTextBox.Location;
            this.actualTorqueDataTextBox.Name = "actualTorqueDataTextBox";
            this.actualTorqueDataTextBox.Size = this.actualTorqueCaptionTextBox.Size;
            this.actualTorqueDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.5D);
            this.actualTorqueDataTextBox.StyleName = "Data";
            this.actualTorqueDataTextBox.Value = "= Fields.ActualTorque";
            //
            // setAngleDataTextBox
            //
            this.setAngleDataTextBox.CanGrow = true;
            this.setAngleDataTextBox.Location = this.setAngleCaptionTextBox.Location;
            this.setAngleDataTextBox.Name = "setAngleDataTextBox";
            this.setAngleDataTextBox.Size = this.setAngleCaptionTextBox.Size;
            this.setAngleDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.5D);
            this.setAngleDataTextBox.StyleName = "Data";
            this.setAngleDataTextBox.Value = "=Fields.SetAngle";
            //
            // actualAngleDataTextBox
            //
            this.actualAngleDataTextBox.CanGrow = true;
            this.actualAngleDataTextBox.Location = this.actualAngleCaptionTextBox.Location;
            this.actualAngleDataTextBox.Name = "actualAngleDataTextBox";
            this.actualAngleDataTextBox.Size = this.actualAngleCaptionTextBox.Size;
            this.actualAngleDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.5D);
            this.actualAngleDataTextBox.StyleName = "Data";
            this.actualAngleDataTextBox.Value = "=Fields.ActualAngle";
            //
            // actualAngleTorqueDataTextBox
            //
            this.actualAngleTorqueDataTextBox.CanGrow = true;
            this.actualAngleTorqueDataTextBox.Location = this.actualAngleTorqueCaptionTextBox.Location;
            this.actualAngleTorqueDataTextBox.Name = "actualAngleTorqueDataTextBox";
            this.actualAngleTorqueDataTextBox.Size = this.actualAngleTorqueCaptionTextBox.Size;
            this.actualAngleTorqueDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9.5D);
            this.actualAngleTorqueDataTextBox.StyleName = "Data";
            this.actualAngleTorqueDataTextBox.Value = "=Fields.ActualAngleTorque";
            //
            // operatorDataTextBox
            //
            this.operatorDataTextBox.CanGrow = true;
            this.operatorDataTextBox.Location = this.operatorCaptionTextBox.Location;
            this.operatorDataTextBox.Name = "operatorDataTextBox";
            this.operatorDataTextBox.Size = this.operatorCaptionTextBox.Size;
            this.operatorDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.operatorDataTextBox.StyleName = "Data";
            this.operatorDataTextBox.Value = "=Fields.Worker";
            //
            // HandleSerialNumberDataTextBox
            //
            this.HandleSerialNumberDataTextBox.CanGrow = true;
            this.HandleSerialNumberDataTextBox.Location = this.HandleSerialNumberCaptionTextBox.Location;
            this.HandleSerialNumberDataTextBox.Name = "HandleSerialNumberDataTextBox";
            this.HandleSerialNumberDataTextBox.Size = this.HandleSerialNumberCaptionTextBox.Size;
            this.HandleSerialNumberDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.HandleSerialNumberDataTextBox.StyleName = "Data";
            this.HandleSerialNumberDataTextBox.Value = "=Fields.HandleSerialNumber";
            //
            // PullDurationDataTextBox
            //
            this.PullDurationDataTextBox.CanGrow = true;
            this.PullDurationDataTextBox.Location = this.PullDurationCaptionTextBox.Location;
            this.PullDurationDataTextBox.Name = "PullDurationDataTextBox";
            this.PullDurationDataTextBox.Size = this.PullDurationCaptionTextBox.Size;
            this.PullDurationDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.PullDurationDataTextBox.StyleName = "Data";
            this.PullDurationDataTextBox.Value = "=Fields.PullDuration";
            //
            // TorqueSourceDataTextBox
            //
            this.TorqueSourceDataTextBox.CanGrow = true;
            this.TorqueSourceDataTextBox.Location = this.TorqueSourceCaptionTextBox.Location;
            this.TorqueSourceDataTextBox.Name = "TorqueSourceDataTextBox";
            this.TorqueSourceDataTextBox.Size = this.TorqueSourceCaptionTextBox.Size;
            this.TorqueSourceDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.TorqueSourceDataTextBox.StyleName = "Data";
            this.TorqueSourceDataTextBox.Value = "=Fields.TorqueSource";
            //
            // motorTorqueDataTextBox
            //
            this.motorTorqueDataTextBox.CanGrow = true;
            this.motorTorqueDataTextBox.Location = this.motorTorqueCaptionTextBox.Location;
            this.motorTorqueDataTextBox.Name = "motorTorqueDataTextBox";
            this.motorTorqueDataTextBox.Size = this.motorTorqueCaptionTextBox.Size;
            this.motorTorqueDataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.motorTorqueDataTextBox.StyleName = "Data";
            this.motorTorqueDataTextBox.Value = "=Fields.MotorTorque";
            //
            // X2DataTextBox
            //
            this.X2DataTextBox.CanGrow = true;
            this.X2DataTextBox.Location = this.X2CaptionTextBox.Location;
            this.X2DataTextBox.Name = "X2DataTextBox";
            this.X2DataTextBox.Size = this.X2CaptionTextBox.Size;
            this.X2DataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.X2DataTextBox.Style.Visible = false;
            this.X2DataTextBox.StyleName = "Data";
            this.X2DataTextBox.Value = "=Fields.X2";
            //
            // X3DataTextBox
            //
            this.X3DataTextBox.CanGrow = true;
            this.X3DataTextBox.Location = this.X3CaptionTextBox.Location;
            this.X3DataTextBox.Name = "X3DataTextBox";
            this.X3DataTextBox.Size = this.X3CaptionTextBox.Size;
            this.X3DataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.X3DataTextBox.Style.Visible = false;
            this.X3DataTextBox.StyleName = "Data";
            this.X3DataTextBox.Value = "=Fields.X3";
            //
            // LogDetail
            //
            this.DataSource = this.DetailSource;
            this.Filters.AddRange(new Telerik.Reporting.Filter[] {
            new Telerik.Reporting.Filter("=Fields.BoltLogCollectionID", Telerik.Reporting.FilterOperator.Equal, "=Parameters.BoltLogCollectiionId.Value")});
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            this.labelsGroup});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.labelsGroupHeader,
            this.labelsGroupFooter,
            this.detail});
            this.Name = "LogDetail";
            this.PageSettings.Landscape = true;
            this.PageSettings.Margins.Bottom = Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D);
            this.PageSettings.Margins.Left = Telerik.Reporting.Drawing.Unit.Mm(12.699999809265137D);
            this.PageSettings.Margins.Right = Telerik.Reporting.Drawing.Unit.Mm(12.699999809265137D);
            this.PageSettings.Margins.Top = Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Letter;
            reportParameter1.Name = "BoltLogCollectiionId";
            this.ReportParameters.Add(reportParameter1);
            this.Style.BackgroundColor = System.Drawing.Color.White;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Title")});
            styleRule1.Style.Color = System.Drawing.Color.Black;
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Italic = false;
            styleRule1.Style.Font.Name = "Tahoma";
            styleRule1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(20D);
            styleRule1.Style.Font.Strikeout = false;
            styleRule1.Style.Font.Underline = false;
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Caption")});
            styleRule2.Style.Color = System.Drawing.Color.Black;
            styleRule2.Style.Font.Name = "Tahoma";
            styleRule2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            styleRule2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Data")});
            styleRule3.Style.Font.Name = "Tahoma";
            styleRule3.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            styleRule3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("PageInfo")});
            styleRule4.Style.Font.Name = "Tahoma";
            styleRule4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            styleRule4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3,
            styleRule4});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(24.700000762939453D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private Telerik.Reporting.SqlDataSource DetailSource;
        private Telerik.Reporting.GroupHeaderSection labelsGroupHeader;
        private Telerik.Reporting.TextBox boltIDCaptionTextBox;
        private Telerik.Reporting.TextBox timeStampCaptionTextBox;
        private Telerik.Reporting.TextBox nameCaptionTextBox;
        private Telerik.Reporting.TextBox descriptionCaptionTextBox;
        private Telerik.Reporting.TextBox setTorqueCaptionTextBox;
        private Telerik.Reporting.TextBox actualTorqueCaptionTextBox;
        private Telerik.Reporting.TextBox setAngleCaptionTextBox;
        private Telerik.Reporting.TextBox actualAngleCaptionTextBox;
        private Telerik.Reporting.TextBox actualAngleTorqueCaptionTextBox;
        private Telerik.Reporting.GroupFooterSection labelsGroupFooter;
        private Telerik.Reporting.Group labelsGroup;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox boltIDDataTextBox;
        private Telerik.Reporting.TextBox timeStampDataTextBox;
        private Telerik.Reporting.TextBox nameDataTextBox;
        private Telerik.Reporting.TextBox descriptionDataTextBox;
        private Telerik.Reporting.TextBox setTorqueDataTextBox;
        private Telerik.Reporting.TextBox actualTorqueDataTextBox;
        private Telerik.Reporting.TextBox setAngleDataTextBox;
        private Telerik.Reporting.TextBox actualAngleDataTextBox;
        private Telerik.Reporting.TextBox actualAngleTorqueDataTextBox;
        private Telerik.Reporting.TextBox operatorCaptionTextBox;
        private Telerik.Reporting.TextBox operatorDataTextBox;
        private Telerik.Reporting.TextBox HandleSerialNumberCaptionTextBox;
        private Telerik.Reporting.TextBox HandleSerialNumberDataTextBox;
        private Telerik.Reporting.TextBox PullDurationCaptionTextBox;
        private Telerik.Reporting.TextBox PullDurationDataTextBox;
        private Telerik.Reporting.TextBox TorqueSourceCaptionTextBox;
        private Telerik.Reporting.TextBox TorqueSourceDataTextBox;
        private Telerik.Reporting.TextBox motorTorqueCaptionTextBox;
        private Telerik.Reporting.TextBox motorTorqueDataTextBox;
        private Telerik.Reporting.TextBox X2CaptionTextBox;
        private Telerik.Reporting.TextBox X3CaptionTextBox;
        private Telerik.Reporting.TextBox X2DataTextBox;
        private Telerik.Reporting.TextBox X3DataTextBox;
    }
}
