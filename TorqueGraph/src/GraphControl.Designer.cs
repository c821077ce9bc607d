using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorqueGraph
{
    partial class GraphControl
    {
        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.GraphPB = new System.Windows.Forms.PictureBox();
            this.DisplayTimer = new System.Windows.Forms.Timer(this.components);
            this.TimeLbl = new Label();
            this.PortRecoveryTimer = new System.Windows.Forms.Timer(this.components);
            this.TrqAxisLbl = new VerticalLabel();
            this.TrqTB = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.GraphPB)).BeginInit();
            this.SuspendLayout();
            this.GraphPB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GraphPB.Location = new System.Drawing.Point(33, 10);
            this.GraphPB.Name = "GraphPB";
            this.GraphPB.Size = new System.Drawing.Size(560, 309);
            this.GraphPB.TabIndex = 0;
            this.GraphPB.TabStop = false;
            this.DisplayTimer.Enabled = true;
            this.DisplayTimer.Tick += new System.EventHandler(this.DisplayTimer_Tick);
            // 
            // TimeLbl
            // 
            this.TimeLbl.Dock = DockStyle.Bottom;
            this.TimeLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TimeLbl.ForeColor = System.Drawing.Color.White;
            this.TimeLbl.Location = new System.Drawing.Point(33, 319);
            this.TimeLbl.Name = "TimeLbl";
            this.TimeLbl.Size = new System.Drawing.Size(560, 22);
            this.TimeLbl.TabIndex = 2;
            this.TimeLbl.Text = "Time (s)";
            this.TimeLbl.TextAlign = ContentAlignment.MiddleCenter;
            this.PortRecoveryTimer.Enabled = true;
            this.PortRecoveryTimer.Tick += new System.EventHandler(this.PortRecoveryTimer_Tick);
            // 
            // TrqAxisLbl
            // 
            this.TrqAxisLbl.Dock = System.Windows.Forms.DockStyle.Left;
            this.TrqAxisLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TrqAxisLbl.ForeColor = System.Drawing.Color.White;
            this.TrqAxisLbl.Location = new System.Drawing.Point(10, 10);
            this.TrqAxisLbl.Name = "TrqAxisLbl";
            this.TrqAxisLbl.Size = new System.Drawing.Size(23, 427);
            this.TrqAxisLbl.TabIndex = 1;
            this.TrqAxisLbl.Text = "Torque (Units)";
            this.TrqAxisLbl.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // TrqTB
            // 
            this.TrqTB.Dock = DockStyle.Bottom;
            this.TrqTB.Location = new System.Drawing.Point(33, 341);
            this.TrqTB.Name = "TrqTB";
            this.TrqTB.ReadOnly = true;
            this.TrqTB.Size = new Size(560, 96);
            this.TrqTB.TabIndex = 4;
            this.TrqTB.Text = "";
            // 
            // GraphControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GraphPB);
            this.Controls.Add(this.TimeLbl);
            this.Controls.Add(this.TrqTB);
            this.Controls.Add(this.TrqAxisLbl);
            this.Name = "GraphControl";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(603, 447);
            this.Resize += new EventHandler(GraphControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.GraphPB)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.PictureBox GraphPB;
        private System.Windows.Forms.Timer DisplayTimer;
        private VerticalLabel TrqAxisLbl;
        private System.Windows.Forms.Label TimeLbl;
        private System.Windows.Forms.Timer PortRecoveryTimer;
        private System.Windows.Forms.RichTextBox TrqTB;

        private void InitEventHandlers()
        {
            _comms.NewGraph += new EventHandler<EventArgs>(Comms_NewGraph);
            _comms.NewTrq += new EventHandler<TrqEventArgs>(Comms_NewTrq);
        }

        private void Comms_NewTrq(object sender, TrqEventArgs e)
        {
            lock (_trqLock)
            {
                _newTrqText += "\r\n" + e.Trq;
            }
        }

        private void Comms_NewGraph(object sender, EventArgs e)
        {
            lock (_trqLock)
            {
                _newTrqText = "";
                _fClearTrqText = true;
            }
        }
    }
}
