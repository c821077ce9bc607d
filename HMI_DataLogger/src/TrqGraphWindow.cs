using System;
using System.Drawing;
using System.Windows.Forms;

namespace HMI_DataLogger {
  /// <summary>
  /// Resizable window showing the live torque graph on a device's link.
  /// </summary>
  public class TrqGraphWindow : Form {
    private readonly TorqueGraph.GraphControl _graph;

    public TrqGraphWindow(LorbeTix.TelreTecStream stream) {
      Text = "Torque Graphs";
      // The graph draws white axes on a transparent bitmap.
      BackColor = Color.Black;
      _graph = new TorqueGraph.GraphControl(stream);
      _graph.Dock = DockStyle.Fill;
      Controls.Add(_graph);
    }

    protected override void OnFormClosed(FormClosedEventArgs e) {
      // The Comms thread is a foreground thread, so it must end before the program can exit;
      // disposing stops the recovery timer from reopening the link afterwards.
      _graph.Close();
      _graph.Dispose();
      base.OnFormClosed(e);
    }
  }
}
