/*
 * Shows a live torque graph. A display timer draws Comms data through Graph onto the picture box
 * bitmap, relabels the axis when the units change, and flushes torque text that the Comms handlers
 * buffer under _trqLock. A second timer rebuilds Comms on the same stream when it reports Broken.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorqueGraph
{
    public partial class GraphControl : UserControl
    {
        private readonly Graph _graph;
        private Bitmap _bm;
        private Comms _comms;
        private int _iLastDraw;
        private string _units;
        /// <summary>
        /// Holds torque text received since the last flush, each value prefixed with a line break.
        /// Comms_NewTrq writes it and UpdateTrqStrings empties it, both under _trqLock.
        /// </summary>
        private string _newTrqText;
        private bool _fClearTrqText;
        private readonly object _trqLock = new object();
        private readonly LorbeTix.TelreTecStream _commsStream;

        public GraphControl(LorbeTix.TelreTecStream commsStream)
        {
            InitializeComponent();
            _commsStream = commsStream;
            // Created after InitializeComponent so GraphPB already has its designer size; Graph
            // receives the field by reference.
            _bm = new Bitmap(GraphPB.Width, GraphPB.Height);
            GraphPB.Image = _bm;
            _graph = new Graph(ref _bm);
            _comms = new Comms(_commsStream);
            InitEventHandlers();
            _fClearTrqText = false;
            _newTrqText = "";
            _iLastDraw = 0;
        }

        public void Close()
        {
            _comms.StopComms();
            if (_commsStream != null)
            {
                _commsStream.Close();
            }
        }

        private void UpdateTrqStrings()
        {
            lock (_trqLock)
            {
                if (_fClearTrqText)
                {
                    // Comms_NewGraph sets this flag and also drops older pending text, so the box
                    // restarts with only the new graph's values.
                    TrqTB.Clear();
                }
                TrqTB.AppendText(_newTrqText);
                _newTrqText = "";
                _fClearTrqText = false;
            }
        }
        private void DisplayTimer_Tick(object sender, EventArgs e)
        {
            if (_comms != null)
            {
                // _iLastDraw goes by reference, so whatever Draw leaves in it is passed back on
                // the next tick.
                _graph.Draw(_comms, ref _iLastDraw);
                GraphPB.Refresh();
                // _units starts null, so the first non-null UnitsText relabels the axis; for
                // example, "Nm" gives "Torque (Nm)".
                if (string.CompareOrdinal(_comms.UnitsText, _units) != 0)
                {
                    _units = _comms.UnitsText;
                    TrqAxisLbl.Text = "Torque (" + _units + ")";
                }
                UpdateTrqStrings();
            }

        }
        private void GraphControl_Resize(object sender, EventArgs e)
        {
            if (Width != 0 && Height != 0 && _graph != null)
            {
                // re draw the graph since the window has changed size.
                Bitmap oldBm = _bm;
                _bm = new Bitmap(GraphPB.Width, GraphPB.Height);
                GraphPB.Image = _bm;
                _graph.Redraw(_bm);
                // The old bitmap is disposed only after GraphPB has been switched to the new one.
                oldBm.Dispose();
                UpdateTrqStrings();
            }
        }
        private void PortRecoveryTimer_Tick(object sender, EventArgs e)
        {
            if (_comms.Broken)
            {
                try
                {
                    // Any exception in these steps is discarded and the current _comms is kept.
                    _comms.StopComms();
                    _commsStream.Close();
                    _commsStream.Open();
                    _comms = new Comms(_commsStream);
                    InitEventHandlers();
                } catch
                {
                }
            }
        }

    }
}
