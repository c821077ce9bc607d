/*
 * Runs the main logger window: it finds JALREVEL devices over serial or TCP/IP, starts background
 * retriever jobs that read or change a device's logs, files and clock, and shows stored logs from
 * a local dataset for viewing, printing or export. Events from the retriever and the finder only
 * set flags such as RetrievalComplete, UpdateErads and _devicesNeedUpdate. timer1_Tick, raised by
 * StatusUpdateTimer on the UI thread, reads those flags and updates labels, menus and the grid.
 * Commands pass OKToStart, switch the form with SetCommsRunning and start a job. The chosen device
 * is saved on closing and rebuilt at start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SolroVia;
using HMI_DataLogger.Database;
using System.Reflection;
using Microsoft.Win32;
using AlvoTra;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading;
using System.Diagnostics;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using System.Drawing.Printing;

namespace HMI_DataLogger
{
    public partial class DataLogger : MainScreen
    {

        #region "Declarations"

        /// <summary>
        /// Indicates if the window is completely setup
        /// </summary>
        private Boolean _windowSetup = false;

        /// <summary>
        /// Indicates if the Retrieval thread has completed.
        /// </summary>
        private bool RetrievalComplete { get; set; }

        /// <summary>
        /// Indicates if the Retrieval thread was successful.
        /// </summary>
        private bool RetrievalResult { get; set; }

        /// <summary>
        /// Used for handling mouse up, mouse button requests.
        /// </summary>
        private Boolean MovingWindow = false;

        /// <summary>
        /// Used for setting windows loaction after the mouse down event.
        /// </summary>
        private Point InitialCoords;

        /// <summary>
        /// Device finder class
        /// </summary>
        private NormeTecFinder _finder;



        /// <summary>
        /// The com port connection class
        /// </summary>
        private CP210xDeviceConnection _cp210xCon;
        
        /// <summary>
        /// Indicates if the device list needs to be updated.
        /// </summary>
        bool UpdateErads { get; set; }

        /// <summary>
        /// Collection of computer's Eth and active serial ports 
        /// </summary>
        private LorbeTix.TelreTecStreamCollection _commsStreams = null;

        /// <summary>
        /// Devices last reported by the finder; SelectJALREVELItem indexes it by UniqueID.
        /// DevicesUpdatedHandler replaces the whole collection from the finder's side, so loops
        /// that must see a stable list lock ThreadLock, which is handed on to each replacement.
        /// </summary>
        private NormeTecCollection _erads = null;

        /// <summary>
        /// Set by DevicesNeedUpdateHandler and consumed by timer1_Tick, which clears it and starts
        /// a new connected-device search from the UI thread instead of inside the finder's event.
        /// </summary>
        private bool _devicesNeedUpdate;

        /// <summary>
        /// Indicates that the connection status needs to be shown.
        /// </summary>
        private bool connection_status;

        /// <summary>
        /// Indicates that the file names were downloaded.
        /// </summary>
        private bool GetFileNames_status;

        /// <summary>
        /// Indicates that the single file was downloaded.
        /// </summary>
        private bool DownloadOneFile_status;


        #endregion


        #region "Window Setup"

        /// <summary>
        /// Setup the window so it looks nice.
        /// </summary>
        public DataLogger()
            : base("", "", true, true)
        {

            // Are we in the designer?
            if (Assembly.GetEntryAssembly() != null)
            {
                // Not in designer.
                Version appVersion = Assembly.GetEntryAssembly().GetName().Version;
                this.TitleLabel.Text = String.Format("{0}{1}.{2}", "JALREVEL Touch DataLogger v", appVersion.Major, appVersion.Minor);
            }

            // Setup storage directories
            Properties.Settings.Default.AppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Properties.Settings.Default.AppDataFolder);
            // CreateDirectory does nothing when the folder already exists, so no existence check
            // is needed on later starts. The folder must exist before NormeTecFinder is given this
            // path below.
            Directory.CreateDirectory(Properties.Settings.Default.AppDataPath);
            // The temp path is only computed and stored here; no folder is created for it.
            Properties.Settings.Default.TempPath = Path.Combine(Path.GetTempPath(), Properties.Settings.Default.AppDataFolder);
            // Persists both derived paths at once, so other code reading the settings sees them
            // from the first start onward.
            Properties.Settings.Default.Save();

            // Our AppLocal subdirectory now contains the data path.
            AppDomain.CurrentDomain.SetData("DataDirectory", Properties.Settings.Default.AppDataPath);

            // The general deisgner
            InitializeComponent();

            // Our Comm Streams must be setup
            this._commsStreams = new LorbeTix.TelreTecStreamCollection()
                {
                    new LorbeTix.SerialStream(),
                    new LorbeTix.TcpIpStream()
                };

            // Create the collecions
            _erads = new NormeTecCollection();

            //=============================
            //      Start of E-JALREVELHost Code
            //=============================

            this.JalreVelDataRetriever = new JALREVELThreadedWrapper(_commsStreams);
            // The port setting is narrowed to ushort before it is handed to the retriever.
            this.JalreVelDataRetriever.TargetIPPort = (ushort)Properties.Settings.Default.TargetIPPort;

            // Serial baud rate for the retriever; scanAllDevicesToolStripMenuItem_Click copies
            // this same value into each scanner it builds.
            this.JalreVelDataRetriever.Baudrate = 57600;
            // Puts back the address text that SaveSettings stored from this box when the form last
            // closed.
            tbIPAddr.Text = Properties.Settings.Default.TargetIPAddr;
            // A null sender to RadioSelect unchecks every item under "Select JALREVEL Manually",
            // so neither Com Port nor TcpIp starts checked.
            this.RadioSelect(null, this.selectJALREVELManuallyToolStripMenuItem);

            // Populate the combobox with the available serial port connections
            this.PopulateComPorts();


            // The device saved at the last close is restored here, so updateJalreVelList can reselect
            // it when the finder reports devices.
            this.JalreVelDataRetriever.Device = new NormeTec()
            {
                ConnectionString = Properties.Settings.Default.JalreVelConString,
                UniqueID = Properties.Settings.Default.JalreVelID
            };
            // The handler only records Success and sets RetrievalComplete; the UI work for a
            // finished job happens later in timer1_Tick when it sees that flag.
            this.JalreVelDataRetriever.CompletedEvent += JalreVelDataRetriever_CompletedEvent;

            //=============================
            //      Start of new Device awareness code
            //=============================

            // Create the com port connections
            this._cp210xCon = new CP210xDeviceConnection(this, new Regex(@"cp210x\s.*JalreVel\s\d+\.\d+", RegexOptions.IgnoreCase));
            // No device refresh is pending at start; DevicesNeedUpdateHandler raises this when the
            // finder asks for one.
            this._devicesNeedUpdate = false;

            // Working on the serial connection
            SerialDeviceConnection serCon = new SerialDeviceConnection(_cp210xCon);

            // Working on the ethernet connection
            TcpIpConnection ethCon = new TcpIpConnection();
        
            // Setup the finder to use the jsonpath
            _finder = new NormeTecFinder(Properties.Settings.Default.AppDataPath);

            // The CP210x connection is registered on its own and is also wrapped by serCon, so the
            // finder is given three connections.
            _finder.RegisterConnection(_cp210xCon);
            // Serial connection built around the CP210x connection.
            _finder.RegisterConnection(serCon);
            // Ethernet connection; with the two above it makes up the set the finder searches.
            _finder.RegisterConnection(ethCon);

            // Register our handler for the DevicesUpdated event.
            _finder.DevicesUpdated += DevicesUpdatedHandler;
            // Like DevicesUpdated, this handler only sets a flag; timer1_Tick starts the actual
            // search.
            _finder.DevicesNeedUpdate += DevicesNeedUpdateHandler;
            // The retriever shares this same finder instance, so both see one device search state.
            JalreVelDataRetriever.Finder = _finder;

            
            // Makes the first tick that reaches the connection branch of timer1_Tick fill in the
            // connection label and status text from the retriever's status.
            connection_status = true;

            // Register our connection handler
            _cp210xCon.DevicesConnected += DevicesConnectedHandler;

            //=================== 
            // End Device Awarness stuff


            //=============================
            //      End of E-JALREVELHost Code
            //=============================

            StatusUpdateTimer.Start();
            // Cleared so timer1_Tick does not run its completion branch before any job has
            // finished.
            RetrievalComplete = false;

            // Set last: WndProc forwards messages to _cp210xCon only once this is true, so
            // messages that arrive while the constructor is still running never reach a field that
            // is not yet assigned.
            _windowSetup = true;
        }

        /// <summary>
        /// A new jalreVel device was selected.  Make it so.
        /// </summary>
        /// <param name="jalrevel"></param>
        private void SelectJALREVELItem(ToolStripMenuItem jalrevel)
        {
            // Selecting a device from the list clears the manual choice: every item under the
            // manual submenu is unchecked.
            this.RadioSelect(null, this.selectJALREVELManuallyToolStripMenuItem);
            // Unchecks every com port entry, including any temporary one added by SelectComPort.
            this.RadioSelect(null, comPortToolStripMenuItem);
            // Checks only the chosen device entry. The device is then looked up in _erads by the
            // item's Name, and RestoreOldSelections is called with its SerialNum as the tool
            // serial and -1 as the log ID. That selects the matching tool row and then falls back
            // to its first log.
            RadioSelect(jalrevel, jalreVelToolStripMenuItem);
            // The menu item's Name is the device's UniqueID, as set when updateJalreVelList created
            // it.
            JalreVelDataRetriever.Device = _erads[jalrevel.Name];

            // Reset the selection lists
            this.RestoreOldSelections(JalreVelDataRetriever.Device.SerialNum, -1);
        }

        /// <summary>
        /// build the JALREVEL device list
        /// </summary>
        private void updateJalreVelList()
        {
            // Rebuilds the JALREVEL drop-down. It clears the menu, makes sure a device with a
            // non-empty UniqueID from an earlier selection is in _erads, and adds one checkable
            // item per device whose Match is DeviceMatch.Match. It then selects the remembered or
            // connection-matching device, or else the first item, and re-appends the fixed scan,
            // manual and graph entries at the end.
            bool jalrevelFromAPreviousSession = false;
            // Becomes true when an item is selected inside the loop; otherwise the first item is
            // picked after it.
            bool deviceFound = false;

            // Clear also removes the fixed entries. They are added back at the end, so any device
            // items come first and DropDownItems[0] is a device item when any matched.
            jalreVelToolStripMenuItem.DropDownItems.Clear();

            // One handler instance is shared by every device item created below.
            EventHandler onsel = new EventHandler(device_Click);

            // A non-empty UniqueID comes from the saved settings, from port_OnClick or from the IP
            // address handlers after a "Ready" connection.
            if (JalreVelDataRetriever.Device.UniqueID != "")
            {
                jalrevelFromAPreviousSession = true;
                bool jalrevelAlreadyOnMenu = false;
                // Same lock object that DevicesUpdatedHandler holds while it swaps the list, so
                // the list cannot be replaced during this check-and-add.
                lock (_erads.ThreadLock)
                {
                    // Compares against d.ToString(), so the remembered device counts as present
                    // only where a listed device's ToString equals the stored UniqueID.
                    foreach (NormeTec d in _erads)
                    {
                        if (JalreVelDataRetriever.Device.UniqueID == d.ToString())
                        {
                            // The loop keeps going after a hit; a single hit is enough to skip the
                            // add below.
                            jalrevelAlreadyOnMenu = true;
                        }
                    }

                    // Adds the remembered device to the list if it is not already there.
                    if (!jalrevelAlreadyOnMenu)
                    {
                        // The remembered device gets a menu item in the next loop only if its
                        // Match is DeviceMatch.Match.
                        _erads.Add(JalreVelDataRetriever.Device);
                    }
                }
            }
            // Held for the whole menu build, because SelectJALREVELItem below indexes _erads by
            // name.
            lock (_erads.ThreadLock)
            {
                foreach (NormeTec d in _erads)
                {
                    // Devices not marked Match stay in _erads but get no menu item.
                    if (d.Match == NormeTec.DeviceMatch.Match)
                    {
                        // The item's Name holds the UniqueID, which SelectJALREVELItem uses to look
                        // the device up.
                        var newJALREVEL = new ToolStripMenuItem(d.ToString(), null, onsel, d.UniqueID);
                        // CheckOnClick toggles the tick on click; SelectJALREVELItem then
                        // re-applies it through RadioSelect so only one device stays checked.
                        newJALREVEL.CheckOnClick = true;
                        jalreVelToolStripMenuItem.DropDownItems.Add(newJALREVEL);

                        // Show the ipaddr
                        if ((d.ConnectionType == "TcpIp") && (d.ConnectionString != ""))
                        {
                            // The address box shows the connection string of a listed TcpIp
                            // device; when several qualify, the last one in the loop wins.
                            tbIPAddr.Text = d.ConnectionString;
                        }

                        // With a remembered UniqueID, devices are matched by ToString. Without
                        // one, they are matched by connection string. If several devices match,
                        // each is selected in turn and the last stays selected.
                        if (jalrevelFromAPreviousSession)
                        {
                            // if previous session device found in database.
                            if (JalreVelDataRetriever.Device.UniqueID == d.ToString())
                            {
                                // look for a name match
                                SelectJALREVELItem(newJALREVEL);
                                // Stops the first-item fallback below.
                                deviceFound = true;
                            }
                        }
                        else
                        {
                            // match connection strings.
                            if (JalreVelDataRetriever.Device.ConnectionString == d.ConnectionString)
                            {
                                // look for a name match
                                SelectJALREVELItem(newJALREVEL);
                                // Same as above, for a match made by connection string.
                                deviceFound = true;
                            }
                        }
                    }
                } //foreach
            }

            // pick the first one if current device not found.
            if (!deviceFound && jalreVelToolStripMenuItem.DropDownItems.Count >= 1)
            {
                // The as-cast skips a non-menu item; since only device items have been added after
                // the Clear, index 0 is a device item whenever the count is at least one.
                if (jalreVelToolStripMenuItem.DropDownItems[0] as ToolStripMenuItem != null)
                    SelectJALREVELItem((ToolStripMenuItem)jalreVelToolStripMenuItem.DropDownItems[0]);
            }

            // Re-adds the fixed entries after the devices, in their designer order.
            jalreVelToolStripMenuItem.DropDownItems.Add(sepJalreVelScan);
            // Scan entry, handled by scanAllDevicesToolStripMenuItem_Click.
            jalreVelToolStripMenuItem.DropDownItems.Add(scanAllDevicesToolStripMenuItem);
            // Separator before the manual-selection submenu.
            jalreVelToolStripMenuItem.DropDownItems.Add(sepJALREVELManual);
            // The manual submenu keeps its Com Port and TcpIp children and their check state,
            // because only the submenu item itself was removed and re-added.
            jalreVelToolStripMenuItem.DropDownItems.Add(selectJALREVELManuallyToolStripMenuItem);

            // Keeps whatever Visible state it had; the designer starts it hidden.
            jalreVelToolStripMenuItem.DropDownItems.Add(this.sepGraphs);
            // Graph entry, also hidden by the designer until Visible is changed.
            jalreVelToolStripMenuItem.DropDownItems.Add(this.torqueGraphsToolStripMenuItem);
        }


        /// <summary>
        /// Handle the DevicesUpdated event.
        /// We cannot update the gui from within this event, as it 
        /// is executed in a different thread. We need to use invoke.
        /// Since we are populating _eRads within a different 
        /// thread, we need to lock down _eRads before copying in the
        /// contents of the event arg.
        /// </summary>
        /// <param name="e"></param>
        private void DevicesUpdatedHandler(object sender, NewDeviceArgs e)
        {
            
            // Do the copy
            // The new list takes over the lock object, so every thread keeps locking the same one.
            lock (_erads.ThreadLock)
            {
                // The swap is made while the old lock is held, so a locked loop over _erads on the
                // UI thread finishes on the old list before the reference changes.
                e.Devices.ThreadLock = _erads.ThreadLock;
                // The event's collection becomes the live list; the old one is dropped, not
                // merged.
                _erads = e.Devices;
            }

            // Set up an update the the GUI
            UpdateErads = true;
            
            


        }
        
        /// <summary>
        /// Mark all the devices as out of date
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DevicesNeedUpdateHandler(object sender, EventArgs e)
        {
            // Only a flag; the next tick with no retriever or finder work running clears it and
            // starts the search.
            _devicesNeedUpdate = true;
        }

        /// <summary>
        /// Handler for connected devices stuff
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DevicesConnectedHandler(object sender, EventArgs e)
        {
            // Unlike DevicesNeedUpdate, this starts the finder's search straight away from within
            // the connection's event.
            this._finder.StartGetConnectedDevices();
        }


        /// <summary>
        /// handle when the JalreVelDevice is selected from the list item 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void device_Click(object sender, System.EventArgs e)
        {
            // The handler is shared by every device item built in updateJalreVelList; other
            // senders are ignored.
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

            if (tsmi != null)
            {
                // Checks the item, sets the retriever's Device from _erads and restores the
                // matching tool and log view.
                SelectJALREVELItem(tsmi);
                // Sets a status that DeviceConnectedStatus replaces with "Please Wait:
                // Connecting..." before it asks the retriever for the connection state.
                JalreVelDataRetriever.Status = "Ready to connect";
                // Shows the PC-mode prompt through OKToStart, asks the retriever for the
                // connection state and sets connection_status so the next tick updates the labels.
                DeviceConnectedStatus();
            }
        }
        
        /// <summary>
        /// Updates the list of available 4646 eRads.
        /// 
        /// </summary>
        private void UpdateNotifier_USBDevicesChanged(object sender, LorbeTix.CP210x.USBDeviceEventArgs e)
        {
            // Rebuilds the device menu from the current _erads.
            updateJalreVelList();
        }

        /// <summary>
        /// Called every time the window receives a message.  
        /// Check the message that we received.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Before construction finishes, _cp210xCon may not exist yet, so messages are not
            // forwarded then.
            if (_windowSetup)
            {
                // Lets the CP210x connection inspect every window message; its DevicesConnected
                // event, handled above, starts a finder search.
                _cp210xCon.ProcessWindowMessage(ref m);
            }
            
            // The base form still receives every message, so forwarding does not swallow any.
            base.WndProc(ref m);
        }

        //================================
        //      End of Events from New Device Awareness
        //================================


        #endregion

        #region Comm

        /// <summary>
        /// Selects a tcp/ip port from the drop down menu according to the known ip addr of the jalreVel device
        /// or if "" no device is selected.
        /// 
        /// </summary>
        /// <param name="name">The name of the ip to find.</param>
        private void SelectTCPIPPort(String name)
        {
            // The designer gives this submenu only the address text box, so an empty list means
            // there is nothing to mark.
            if (tcpIpToolStripMenuItem.DropDownItems.Count == 0)   // if no tcpip entry - do nothing.
            {
                // Leaves the TcpIp tick as it was.
                return;
            }
            // Find the match
           
            foreach (ToolStripTextBox tbox in tcpIpToolStripMenuItem.DropDownItems)
            {
                // The foreach casts every child to ToolStripTextBox. The tick is set when the box
                // has text and the current device uses TcpIp.
                if (tbox.Text != "" && (this.JalreVelDataRetriever.Device.ConnectionType == "TcpIp"))
                {
                    // This method only sets the tick; clearing it is left to RadioSelect calls in
                    // the selection handlers.
                    tcpIpToolStripMenuItem.Checked = true;
                }
            }
        }

        /// <summary>
        /// Selects an item from the drop down menu according to what was passed in.  if "" no device is selected.
        /// </summary>
        /// <param name="name"></param>
        private void SelectComPort(String name)
        {
            // An empty name leaves every port unchecked and adds no temporary entry.
            if (name == "")
                return;

            // Find the match
            foreach (ToolStripMenuItem tsmi in comPortToolStripMenuItem.DropDownItems)
            {
                // ToolStripItem.ToString returns the item's Text, and the compare ignores case, so
                // "com3" checks an entry shown as "COM3".
                if (String.Compare(tsmi.ToString(), name, true) == 0)
                {
                    // Only the first matching entry is checked; the others keep their current
                    // state.
                    tsmi.Checked = true;
                    // A match means no temporary entry is needed.
                    return;
                }
            }

            // No match.. create a temporary one.
            ToolStripMenuItem cb = new ToolStripMenuItem(name.ToUpper());
            // The temporary entry uses the same click handler as the discovered ports.
            cb.Click += port_OnClick;
            // Greyed out, so a remembered port the system no longer lists (a saved "com7", say)
            // appears as a disabled, checked "COM7".
            cb.Enabled = false;
            // Checked, so the remembered port still shows as the current choice.
            cb.Checked = true;

            // Appended after the sorted discovered ports.
            comPortToolStripMenuItem.DropDownItems.Add(cb);
        }

        /// <summary>
        /// Populate the port connections menu.
        /// 
        /// </summary>
        private void PopulateComPorts()
        {
            // Collects port names such as "COM3" from the registry, or from
            // SerialPort.GetPortNames when the key is missing.
            List<String> portList = new List<String>();

            // get the com ( Silab + VCP) ports by looking into the registry key "Hardware\\DeviceMap\\SerialComm" instead of GetPortNames() function. The bluetooth COM port can be excluded by this method.
            String selcomport = "";
            RegistryKey Key;
            String capturecomport;

            // Opened read-only; a null result sends the code to the GetPortNames fallback below.
            Key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
            // The key exists: use its value names to pick drivers.
            if (Key != null)
            {
                // Each value name identifies a driver device; the value data is the port name.
                foreach (String valueName in Key.GetValueNames())
                {
                    // The cast assumes string data; a null result is checked before use below.
                    capturecomport = (String)Key.GetValue(valueName);

                    // unused  
                    Key.GetValueKind(valueName);

                    //	Port Bluetooth 	(\Device\BthModem0) excluded 
                    if (!valueName.ToLowerInvariant().Contains("bthmodem"))
                    {
                        //	Port USB 	eg.(\Device\Silab_CP210x_USB_to_UART_Bridge_Controller_0C375D68)
                        if (valueName.ToLowerInvariant().Contains("silab"))
                        {
                            // Only CP210x-driver entries whose data starts with "COM" in any case
                            // are kept.
                            if (capturecomport != null && capturecomport.StartsWith("COM", StringComparison.OrdinalIgnoreCase))  /* Silab driver */
                            {
                                // Adds the port name exactly as stored in the registry.
                                portList.Add(capturecomport);
                            }
                        }

                        //	Port Serial 	(\Device\VCP0)
                        else if (valueName.ToLowerInvariant().Contains("vcp"))
                        {
                            // Same rule for virtual COM port driver entries; any other driver name
                            // is skipped.
                            if (capturecomport != null && capturecomport.StartsWith("COM", StringComparison.OrdinalIgnoreCase))  /* Serial driver */
                            {
                                // Adds the port name exactly as stored in the registry.
                                portList.Add(capturecomport);
                            }
                        }
                        else
                            continue;
                    }
                    else
                        continue;
                }
            }
            else	//old OS, eg win98
            {
                // Fallback list: every port name the framework reports, with no driver filtering.
                string[] portsInUse = System.IO.Ports.SerialPort.GetPortNames();
                // Copies each name into the shared list unchanged.
                foreach (String port in portsInUse)
                {
                    // No filtering is done on this path.
                    portList.Add(port);
                }
            }
            // Default string sort, not numeric: "COM10" comes before "COM2".
            portList.Sort();

            // There is an instance  that we need to restore the
            // correct instance.  // Find out which port is selected
            // If a current jalrevel is set - use it.
            if (this.JalreVelDataRetriever.Device != null)
            {
                // A throwaway stream used only to test whether the device's connection string is a
                // serial one.
                LorbeTix.SerialStream ss = new LorbeTix.SerialStream();
                // If the string is not accepted, selcomport stays empty and SelectComPort below
                // checks nothing.
                if (ss.IsValidConnectionString(this.JalreVelDataRetriever.Device.ConnectionString))
                {
                    // The current device's port becomes the one to re-check after the rebuild.
                    selcomport = this.JalreVelDataRetriever.Device.ConnectionString;

                }
            }
            else
            {
                // If a menu item is checked we use it.
                foreach (ToolStripMenuItem tsmi in comPortToolStripMenuItem.DropDownItems)
                {
                    // Reached only when Device is null. It reads the checked item before the list
                    // is cleared below, so the user's last choice survives the rebuild.
                    if (tsmi.Checked)
                    {
                        // The checked item's text is carried over the rebuild.
                        selcomport = tsmi.Text;
                        // The first checked item wins.
                        break;
                    }
                }
            }

            // Clear out the drop down
            comPortToolStripMenuItem.DropDownItems.Clear();

            // Populate the drop down with the discovered comm ports
            foreach (string s in portList)
            {
                // Each discovered port becomes a clickable item wired to port_OnClick; the text
                // doubles as the port name.
                comPortToolStripMenuItem.DropDownItems.Add(s, null, port_OnClick);
            }


            // Check the selected port
            SelectComPort(selcomport);
        }

        /// <summary>
        /// Handle when the user selects a com device from the drop down menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void port_OnClick(object sender, System.EventArgs e)
        {
            // The handler is attached only to menu items' Click, temporary ports included, so
            // sender is always a menu item.
            ToolStripMenuItem clickedItem = (ToolStripMenuItem)sender;

            // Marks Com Port as the manual choice and unchecks its TcpIp sibling.
            this.RadioSelect(this.comPortToolStripMenuItem, this.selectJALREVELManuallyToolStripMenuItem);
            // Checks only the clicked port.
            this.RadioSelect(clickedItem, this.comPortToolStripMenuItem);
            // Unchecks every device-list entry, since a manual port now defines the device.
            this.RadioSelect(null, this.jalreVelToolStripMenuItem);
            // The item text is the port name, such as "COM3".
            String portName = clickedItem.ToString();

            // Stays null if no known device uses this port.
            NormeTec device = null;

            // Find out if the NormeTec exists.
            foreach (NormeTec d in this._erads)
            {
                // Case-insensitive, so a device found on "com3" is reused for the menu item
                // "COM3".
                if (String.Compare(d.ConnectionString, portName, true) == 0)
                {
                    // Reuses the known device and its recorded details.
                    device = d;
                    // The first matching device wins.
                    break;
                }
            }

            // No known device uses this port.
            if (device == null)
            {
                // A bare serial device with no UniqueID, so timer1_Tick reports it as not
                // connected until a connection fills in its details.
                device = new NormeTec() { ConnectionString = portName, ConnectionType = "Serial" };
            }


            // Any later job uses this device.
            this.JalreVelDataRetriever.Device = device;

            // DeviceConnectedStatus sets this same text again before asking the retriever.
            this.JalreVelDataRetriever.Status = "Please Wait: Connecting...";
                            // Runs the connection check before Status is read on the next line.
                            DeviceConnectedStatus();

            // Only a "Ready" result gives the device an identity and a place in the menu.
            if (this.JalreVelDataRetriever.Status == "Ready")
            {
                // Set the device UID to a FullMatch.
                this.JalreVelDataRetriever.Device.UniqueID = String.Format("SN: {0} Ver: {1} Port: {2}",
                    JalreVelDataRetriever.Device.SerialNum, JalreVelDataRetriever.Device.Version, JalreVelDataRetriever.Device.ConnectionString.ToUpper());
                // Marks it as matched so updateJalreVelList lists it. Because UniqueID is now
                // non-empty, that rebuild adds it to _erads if it is missing and tries to select
                // it. For SerialNum 1234, Version 1.2 and port com3, the UniqueID is "SN: 1234
                // Ver: 1.2 Port: COM3".
                this.JalreVelDataRetriever.Device.Match = NormeTec.DeviceMatch.Match;
                
                // Have to do this to show the selection
                this.updateJalreVelList();

            }
        }


        #endregion

        /// <summary>
        /// Called when the retrieval thread has completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JalreVelDataRetriever_CompletedEvent(object sender, ThreadCompletedEventArgs e)
        {
            // Read by the completion branch of timer1_Tick to choose between the failure and the
            // error-list message.
            RetrievalResult = e.Success;
            // Set after RetrievalResult, so a tick that sees this flag also sees the result.
            RetrievalComplete = true;
        }

        // Starts the retrieval and writing to database.
        private void LogUpdateButton_Click(object sender, EventArgs e)
        {
            // Also wired to the "Download Logs to Database" menu item. OKToStart shows the PC-mode
            // prompt or the reason it refused.
            if (OKToStart())
            {
                // Buttons and menus are switched to running state before the job starts; the
                // completion branch of timer1_Tick switches them back.
                SetCommsRunning(true);
                // Runs the retriever's default job; its finishing status picks the branch in
                // timer1_Tick.
                JalreVelDataRetriever.Start();
            }
        }


        /// <summary>
        /// Stops the retrieval and writing to database.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopButton_Click(object sender, EventArgs e)
        {
            // Stops a running retriever job.
            if (JalreVelDataRetriever.IsRunning)
            {
                // A stopped job can still end through the completion event.
                JalreVelDataRetriever.Stop();
            }

            // The finder is only asked to stop through StopThreads; this does not wait for it to
            // end.
            if (this._finder.IsRunning)
            {
                // The finder's own threads are expected to read this flag.
                this._finder.StopThreads = true;
            }
        }

        /// <summary>
        /// Updates the status screen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {

            // Runs from StatusUpdateTimer, whose designer interval is 10, and is also called
            // directly by WaitResult. Only one branch of this else-if chain runs per call, in this
            // order: retriever running, finder running, pending device refresh, new device list,
            // connection status. The completion check further down runs on every call.
            if (JalreVelDataRetriever.IsRunning)
            {
                // Mirrors the retriever's text while it works.
                this.DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;
                // Progress goes straight into the bar, whose default range is 0 to 100.
                this.DataLoggerProgressBar.Value = JalreVelDataRetriever.Progress;
            }
            else if (this._finder.IsRunning)
            {
                // Shows the finder's status text while it works.
                this.DataLoggerStatusLabel.Text = this._finder.Status;
                // A finder Progress of 105 is written back to the finder as 100 before display,
                // keeping it inside the bar's default range.
                if (this._finder.Progress > 100)
                    this._finder.Progress = 100;
                // The clamped value is shown in the bar.
                this.DataLoggerProgressBar.Value = this._finder.Progress;
            }
            else if (this._devicesNeedUpdate)
            {
                
                // Cleared before the search starts, so one request starts one search.
                this._devicesNeedUpdate = false;
                // Disables the comms commands during the search; the UpdateErads branch re-enables
                // them after the finder reports.
                this.SetCommsRunning(true);
                // Started from the UI thread. Its results return through DevicesUpdatedHandler and
                // the UpdateErads branch.
                this._finder.StartGetConnectedDevices();
                
            }
            // If updating the JalreVel list.
            else if (UpdateErads)
            {
                // Runs on the UI thread, which is why the finder's event only set a flag.
                updateJalreVelList();
                // Cleared after the rebuild, so the list is rebuilt once per update.
                UpdateErads = false;
                // The retriever's Status now carries the finder's closing text, which the
                // connection branch and later checks read.
                JalreVelDataRetriever.Status = _finder.Status;   //Get Connected Devices Complete
                // Re-enables the commands disabled when the search or scan started.
                SetCommsRunning(false);
            }
            // If the device connect is in progress.
            else if (connection_status)
            {
                // Cleared first, so each request updates the labels once. The retriever's status
                // text then picks the label and status-bar wording.
                connection_status = false;
                // Statuses for a chosen but not yet tried device.
                if (JalreVelDataRetriever.Status == "Ready to connect" || JalreVelDataRetriever.Status == "Get Active Transducers Cancelled")
                {
                    // Placeholder until a connection result arrives.
                    this.lblConnected.Text = "...";
                    // The trailing "..." marks the state as waiting.
                    this.DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status + "...";
                }
                else if (JalreVelDataRetriever.Status == "Please Wait: Connecting...")
                {
                    // Still connecting: placeholder label and the status text unchanged.
                    this.lblConnected.Text = "...";
                    // Shows the connecting text as it is.
                    this.DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;
                }
                else if (JalreVelDataRetriever.Status == "Device not found")
                {
                    // A failed lookup always shows "Not Connected".
                    this.lblConnected.Text = "Not Connected";
                    // Names the connection string when there is one, such as "Failed to Connect
                    // to: COM3".
                    if (JalreVelDataRetriever.Device.ConnectionString != "")
                        this.DataLoggerStatusLabel.Text = "Failed to Connect to: " + JalreVelDataRetriever.Device.ConnectionString;
                    else

                        this.DataLoggerStatusLabel.Text = "Not connected to JALREVEL";
                }
                else if (JalreVelDataRetriever.Status == "No Active Transducers Found")
                {
                    // A device without a UniqueID or serial number counts as not connected, even
                    // though this status came from a finished lookup.
                    if (JalreVelDataRetriever.Device == null || string.IsNullOrEmpty(JalreVelDataRetriever.Device.UniqueID) || JalreVelDataRetriever.Device.SerialNum == "")
                    {
                        // Not connected: the raw status is shown.
                        lblConnected.Text = "Not Connected";
                        // The raw status text explains why.
                        DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;
                    }
                    else
                    {
                        // Connected but no transducers: the label still shows the serial number.
                        lblConnected.Text = "Connected to SN: " + JalreVelDataRetriever.Device.SerialNum;
                        // The status bar shows the device's UniqueID.
                        DataLoggerStatusLabel.Text = "Connected to " + JalreVelDataRetriever.Device.UniqueID;
                    }
                }
                else if (JalreVelDataRetriever.Status == "Ready" || JalreVelDataRetriever.Status == "Get Active Transducers Complete")
                {
                    // Success statuses are assumed to come with a device; no null check is made
                    // here.
                    this.lblConnected.Text = "Connected to SN: " + JalreVelDataRetriever.Device.SerialNum;
                    // String concatenation uses the device's ToString.
                    this.DataLoggerStatusLabel.Text = "Connected to " + JalreVelDataRetriever.Device;
                }
                else
                {
                    // Any other status: the connection label depends on the device details, and
                    // the raw status is always shown.
                    if (JalreVelDataRetriever.Device == null || string.IsNullOrEmpty(JalreVelDataRetriever.Device.UniqueID) || JalreVelDataRetriever.Device.SerialNum == "")
                    {
                        // No identity yet: not connected.
                        lblConnected.Text = "Not Connected";
                        // The raw status is shown.
                        DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;
                    }
                    else
                    {
                        // Device identified: connected by serial number.
                        lblConnected.Text = "Connected to SN: " + JalreVelDataRetriever.Device.SerialNum;
                        // The raw status is shown.
                        DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;
                    }
                }
            }


            // Check to see if the log is complete.
            if (RetrievalComplete == true)
            {
                // Every branch below follows the same steps: show the status, remember the tool
                // and log choice, refill ToolTable, restore the choice, clear RetrievalComplete,
                // re-enable the commands, reset and repaint the bar, then report a failure or any
                // collected errors. They differ only in the messages and in the flags some of them
                // set.
                string oldTool;
                // A log ID of -1 means none was selected.
                int oldLog;
                // Finished clock update.
                if (JalreVelDataRetriever.Status == "RTC Set Successfully")
                {
                    // Shows the success text before the reload.
                    this.DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;
                    // Captured before the refill, because re-binding the refilled table can change
                    // the combo selections.
                    RememberOldSelections(out oldTool, out oldLog);
                    // The designer sets ClearBeforeFill, so this replaces the tool rows instead of
                    // adding to them.
                    toolTableTableAdapter.Fill(this.jalreVelDataSet.ToolTable);
                    // Puts the same tool and log back, matched by serial number and log ID.
                    RestoreOldSelections(oldTool, oldLog);
                    // Cleared before any message box, so later ticks do not repeat this branch for
                    // the same job.
                    RetrievalComplete = false;
                    // Re-enables the comms commands.
                    SetCommsRunning(false);
                    // The bar is reset for the next job.
                    this.DataLoggerProgressBar.Value = 0;
                    // Repaints at once, before any message box appears.
                    this.Refresh();

                    // A failed job shows the status text; a successful one shows the error list
                    // only when it is not empty.
                    if (RetrievalResult == false)
                    {
                        // Failure message with the status text.
                        SolroVia.MsgBox.Show("Update Failed!\n" + this.DataLoggerStatusLabel.Text, MessageBoxButtons.OK);
                    }
                    else if (JalreVelDataRetriever.Errors != "")
                    {
                        // Success with errors: the list is trimmed of outer whitespace.
                        SolroVia.MsgBox.Show("Errors occured during update:\n\n" + JalreVelDataRetriever.Errors.Trim(), MessageBoxButtons.OK);
                    }
                }
                else if (JalreVelDataRetriever.Status == "Logs closed successfully")
                {
                    // Finished log closing, from closeLogToolStripMenuItem_Click or
                    // CloseAllLogs_Click.
                    this.DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;
                    // Same capture before the refill.
                    RememberOldSelections(out oldTool, out oldLog);
                    // Refills the tool rows after the logs were closed.
                    toolTableTableAdapter.Fill(this.jalreVelDataSet.ToolTable);
                    // The log view is reloaded, so the closed state can be seen.
                    RestoreOldSelections(oldTool, oldLog);
                    // Cleared before any message box.
                    RetrievalComplete = false;
                    // Re-enables the comms commands.
                    SetCommsRunning(false);
                    // The bar is reset for the next job.
                    this.DataLoggerProgressBar.Value = 0;
                    // Repaints at once.
                    this.Refresh();

                    // Same failure and error handling as the branch above.
                    if (RetrievalResult == false)
                    {
                        // Failure message with the status text.
                        SolroVia.MsgBox.Show("Update Failed!\n" + this.DataLoggerStatusLabel.Text, MessageBoxButtons.OK);
                    }
                    else if (JalreVelDataRetriever.Errors != "")
                    {
                        // Success with errors: the trimmed error list.
                        SolroVia.MsgBox.Show("Errors occured during update:\n\n" + JalreVelDataRetriever.Errors.Trim(), MessageBoxButtons.OK);
                    }
                }
                else if (JalreVelDataRetriever.Status == "Log Files Stored Successfully")
                {
                    // Finished log download into the database.
                    this.DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;
                    // Capture before the refill.
                    RememberOldSelections(out oldTool, out oldLog);
                    // New tools and logs from the download appear after this refill.
                    toolTableTableAdapter.Fill(this.jalreVelDataSet.ToolTable);
                    // The earlier choice is restored if that tool still exists.
                    RestoreOldSelections(oldTool, oldLog);
                    // Cleared before any message box.
                    RetrievalComplete = false;
                    // Re-enables the comms commands.
                    SetCommsRunning(false);                    
                    // The bar is reset for the next job.
                    this.DataLoggerProgressBar.Value = 0;
                    // Repaints at once.
                    this.Refresh();

                    // Same failure and error handling.
                    if (RetrievalResult == false)
                    {
                        // Failure message with the status text.
                        SolroVia.MsgBox.Show("Update Failed!\n" + this.DataLoggerStatusLabel.Text, MessageBoxButtons.OK);
                    }
                    else if (JalreVelDataRetriever.Errors != "")
                    {
                        // Success with errors: the trimmed error list.
                        SolroVia.MsgBox.Show("Errors occured during update:\n\n" + JalreVelDataRetriever.Errors.Trim(), MessageBoxButtons.OK);
                    }
                }
                 else if (JalreVelDataRetriever.Status == "Files transferred successfully")
                {
                    // Finished upload from uploadFilesToolStripMenuItem_Click.
                    this.DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;
                    // Capture before the refill.
                    RememberOldSelections(out oldTool, out oldLog);
                    // Refills the tool rows as in the other branches.
                    toolTableTableAdapter.Fill(this.jalreVelDataSet.ToolTable);
                    // Restores the earlier choice.
                    RestoreOldSelections(oldTool, oldLog);
                    // Cleared before any message box.
                    RetrievalComplete = false;
                    // Re-enables the comms commands.
                    SetCommsRunning(false);                    
                    // The bar is reset for the next job.
                    this.DataLoggerProgressBar.Value = 0;
                    // Repaints at once.
                    this.Refresh();

                    // Same failure and error handling.
                    if (RetrievalResult == false)
                    {
                        // Failure message with the status text.
                        SolroVia.MsgBox.Show("Update Failed!\n" + this.DataLoggerStatusLabel.Text, MessageBoxButtons.OK);
                    }
                    else if (JalreVelDataRetriever.Errors != "")
                    {
                        // Success with errors: the trimmed error list.
                        SolroVia.MsgBox.Show("Errors occured during update:\n\n" + JalreVelDataRetriever.Errors.Trim(), MessageBoxButtons.OK);
                    }
                }
                else if (JalreVelDataRetriever.Status == "Filenames downloaded successfully")
                {
                    // Read by downloadFilesToPCToolStripMenuItem_Click after WaitResult returns.
                    // It is set on reaching this status, whatever RetrievalResult says.
                    this.GetFileNames_status = true;
                    // Shows the success text.
                    this.DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;
                    // Capture before the refill.
                    RememberOldSelections(out oldTool, out oldLog);
                    // Refills the tool rows.
                    toolTableTableAdapter.Fill(this.jalreVelDataSet.ToolTable);
                    // Restores the earlier choice.
                    RestoreOldSelections(oldTool, oldLog);
                    // Cleared here. This also ends WaitResult's second loop, whose condition needs
                    // this flag to stay true.
                    RetrievalComplete = false;
                    // Re-enables the comms commands, including in the middle of the download flow.
                    SetCommsRunning(false);
                    // The bar is reset.
                    this.DataLoggerProgressBar.Value = 0;
                    // Repaints at once.
                    this.Refresh();

                    // Messages here name the filename download.
                    if (RetrievalResult == false)
                    {
                        // Failure message for the filename list.
                        SolroVia.MsgBox.Show("Filenames download Failed!\n" + this.DataLoggerStatusLabel.Text, MessageBoxButtons.OK);
                    }
                    else if (JalreVelDataRetriever.Errors != "")
                    {
                        // Errors from the filename list.
                        SolroVia.MsgBox.Show("Errors occured during Filenames download:\n\n" + JalreVelDataRetriever.Errors.Trim(), MessageBoxButtons.OK);
                    }
                }
                else if (JalreVelDataRetriever.Status == "File downloaded successfully")
                {
                    // Set on reaching this status for a single-file download.
                    this.DownloadOneFile_status = true;
                    // Shows the success text.
                    this.DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;
                    // Capture before the refill.
                    RememberOldSelections(out oldTool, out oldLog);
                    // Refills the tool rows.
                    toolTableTableAdapter.Fill(this.jalreVelDataSet.ToolTable);
                    // Restores the earlier choice.
                    RestoreOldSelections(oldTool, oldLog);
                    // Cleared before any message box.
                    RetrievalComplete = false;
                    // Re-enables the comms commands.
                    SetCommsRunning(false);
                    // The bar is reset.
                    this.DataLoggerProgressBar.Value = 0;
                    // Repaints at once.
                    this.Refresh();

                    // A clean finish with no errors opens the destination folder instead of
                    // showing a message.
                    if (RetrievalResult == false)
                    {
                        // Failure message for the single file.
                        SolroVia.MsgBox.Show("One File download Failed!\n" + this.DataLoggerStatusLabel.Text, MessageBoxButtons.OK);
                    }
                    else if (JalreVelDataRetriever.Errors != "")
                    {
                        // Errors from the single-file download.
                        SolroVia.MsgBox.Show("Errors occured during One File download:\n\n" + JalreVelDataRetriever.Errors.Trim(), MessageBoxButtons.OK);
                    }
                    else
                    {
                        // FilePath was set to the chosen folder before the download started.
                        // Starting a process with a folder path opens it in the shell.
                        Process.Start(Properties.Settings.Default.FilePath);
                    }
                }
                else
                {
                    // Any other finishing status, including one set by WaitResult after a timeout,
                    // gets generic wording.
                    this.DataLoggerStatusLabel.Text = JalreVelDataRetriever.Status;

                    // Capture before the refill.
                    RememberOldSelections(out oldTool, out oldLog);
                    // Refills the tool rows.
                    toolTableTableAdapter.Fill(this.jalreVelDataSet.ToolTable);
                    // Restores the earlier choice.
                    RestoreOldSelections(oldTool, oldLog);
                    // Cleared before any message box.
                    RetrievalComplete = false;
                    // Re-enables the comms commands.
                    SetCommsRunning(false);
                    // The bar is reset.
                    this.DataLoggerProgressBar.Value = 0;
                    // Repaints at once.
                    this.Refresh();

                    // Generic failure and error messages.
                    if (RetrievalResult == false)
                    {
                        // Failure message with the status text.
                        SolroVia.MsgBox.Show("Operation Failed!\n" + this.DataLoggerStatusLabel.Text, MessageBoxButtons.OK);
                    }
                    else if (JalreVelDataRetriever.Errors != "")
                    {
                        // Errors from the operation, trimmed.
                        SolroVia.MsgBox.Show("Errors occured during Operation:\n\n" + JalreVelDataRetriever.Errors.Trim(), MessageBoxButtons.OK);
                    }

                }
            }
        }

        /// <summary>
        /// Captures the current tool serial and log ID so RestoreOldSelections can find the same
        /// rows after a refill. oldTool is null when no tool is selected. oldLog is -1 when either
        /// combo is empty, because a log is only read when a tool exists.
        /// </summary>
        private void RememberOldSelections(out String oldTool, out int oldLog)
        {
            // Both combos are bound to BindingSources over the dataset, so their items are
            // DataRowView rows or null.
            DataRowView ov = (DataRowView)this.toolTableComboBox.SelectedItem;
            // Read now, but used only if a tool is selected.
            DataRowView ol = (DataRowView)this.boltLogCollectionComboBox.SelectedItem;

            // Defaults for the no-tool case.
            oldTool = null;
            // -1 marks no log.
            oldLog = -1;

            // Without a tool, the log selection is ignored.
            if (ov != null)
            {
                // The serial number is the tool's stable key; the list position can change after a
                // refill.
                oldTool = (string)ov["SerialNumber"];
                // Only a selected log gives an ID.
                if (ol != null)
                {
                    // The log's primary key is what the restore matches on.
                    oldLog = (int)ol["BoltLogCollectionID"];
                } // if log
            } // if tool
        }

        /// <summary>
        /// Re-selects a tool by serial number and a log by ID. Each handler is called directly,
        /// because assigning the same index does not raise SelectedIndexChanged and the dependent
        /// tables would not be refilled.
        /// </summary>
        private void RestoreOldSelections(String oldTool, int oldLog)
        {
            // Any failure lands in the catch below, which clears both selections.
            try
            {
                // A null tool means there is nothing to look for.
                if (oldTool != null)
                {
                    // Linear search over the bound tool rows.
                    foreach (object i in this.toolTableComboBox.Items)
                    {
                        // Each item is a bound row.
                        DataRowView iv = (DataRowView)i;
                        // A DBNull serial number fails this cast with InvalidCastException and
                        // sends control to the catch.
                        if ((string)iv["SerialNumber"] == oldTool)
                        {
                            // Selects the matching row.
                            this.toolTableComboBox.SelectedItem = iv;
                            // Refills BoltLogCollection for this tool, so the loop below searches
                            // that tool's logs.
                            this.toolTableComboBox_SelectedIndexChanged(this, null);
                            // Searches the logs just loaded for this tool.
                            foreach (object j in this.boltLogCollectionComboBox.Items)
                            {
                                // Each log item is a bound row.
                                DataRowView jv = (DataRowView)j;
                                // When oldLog is -1 (for example from SelectJALREVELItem), no ID
                                // is expected to match and the code falls through to the first
                                // log.
                                if ((int)jv["BoltLogCollectionID"] == oldLog)
                                {
                                    // Selects the matching log.
                                    this.boltLogCollectionComboBox.SelectedItem = jv;
                                    // Reloads the grid and labels for it even if the index did not
                                    // change.
                                    this.boltLogCollectionComboBox_SelectedIndexChanged(this, null);
                                    // Both selections are restored.
                                    return;
                                }
                            }
                            // Select 0 if not found (a tool with no logs keeps an empty list)
                            if (this.boltLogCollectionComboBox.Items.Count > 0)
                                this.boltLogCollectionComboBox.SelectedIndex = 0;
                            // Called even when the log list is empty; then SelectedItem is null
                            // and the handler clears the description, the batch label and the
                            // grid.
                            this.boltLogCollectionComboBox_SelectedIndexChanged(this, null);
                            // The tool was found, so the not-found path below is skipped.
                            return;
                        }  // if tool found
                    } // foreach

                    // Not found, select nothing.
                    this.toolTableComboBox.SelectedIndex = -1;
                    // With no tool selected, the tool handler does nothing.
                    this.toolTableComboBox_SelectedIndexChanged(this, null);
                    // No log is selected.
                    this.boltLogCollectionComboBox.SelectedIndex = -1;
                    // The handler then clears the description, the batch label and the grid's data
                    // source.
                    this.boltLogCollectionComboBox_SelectedIndexChanged(this, null);

                } // if oldTool not null
                else
                {
                    // No tool was remembered: the views are refreshed for whatever selection the
                    // refill left.
                    this.toolTableComboBox_SelectedIndexChanged(this, null);
                    // Refreshes the log view for that selection.
                    this.boltLogCollectionComboBox_SelectedIndexChanged(this, null);
                }
            } // try
            catch (Exception)
            {
                // by request, select nothing.
                boltLogCollectionComboBox.SelectedIndex = -1;
                // Clears the tool as well after a failure.
                toolTableComboBox.SelectedIndex = -1;
                // With no tool selected the handler does nothing, so the log view keeps its last
                // contents.
                this.toolTableComboBox_SelectedIndexChanged(this, null);
            }
        } // function

        /// <summary>
        /// Do some init here.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataLogger_Load(object sender, EventArgs e)
        {
            // Widths are applied before any data is bound.
            SetColumnWidths();

            // restore last window size and position
            if (Properties.Settings.Default.FormMaximized)
            {
               // Maximized windows get their saved bounds as well.
               WindowState = FormWindowState.Maximized;

			   // The saved values came from RestoreBounds in SaveSettings.
			   Location = Properties.Settings.Default.FormLocation;
			   // Size from the same saved bounds.
			   Size = Properties.Settings.Default.FormSize;
            }
            else if (Properties.Settings.Default.FormMinimized)
            {
                // Minimized state is restored the same way.
                WindowState = FormWindowState.Minimized;

                // Saved location from RestoreBounds.
                Location = Properties.Settings.Default.FormLocation;
                // Saved size from RestoreBounds.
                Size = Properties.Settings.Default.FormSize;
            }
            else
            {
                // Normal state: location and size from the form itself.
                this.Location = Properties.Settings.Default.FormLocation;
                // Size is restored together with location.
                this.Size = Properties.Settings.Default.FormSize;
            }

            // Fill our grid views
            try
            {
                // A failure here, such as a missing database, is shown to the user instead of
                // stopping the form from opening.
                this.toolTableTableAdapter.Fill(this.jalreVelDataSet.ToolTable);
                // Called directly, so the logs for the tool shown after the fill are loaded
                // whether or not the index changed.
                this.toolTableComboBox_SelectedIndexChanged(sender, null);
            }
            catch (Exception ex)
            {
                // Shows the error text in a message box.
                SolroVia.MsgBox.Show("Error during database load - " + ex.Message);
            }

            try
            {
                // Indexes are restored by position, not by key. If the saved index no longer fits
                // (5 saved, 3 rows now), the setter throws ArgumentOutOfRangeException, which is
                // ignored. A changed index raises the tool handler, which loads that tool's logs
                // before the next line runs.
                toolTableComboBox.SelectedIndex = Properties.Settings.Default.LastTool;
                // Applied after the tool's logs are loaded, so it picks a position in that tool's
                // list.
                boltLogCollectionComboBox.SelectedIndex = Properties.Settings.Default.LastLog;
            }
            catch (Exception)
            {
                // don't care
            }
        }

        /// <summary>
        /// Adjusts the positions of the close, hide, and maximize buttons based on the window size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataLogger_Resize(object sender, EventArgs e)
        {
            // Any failure while positioning is ignored.
            try
            {
                // Right-aligns the window buttons: a width of 1389 puts Close at x 1341.
                CloseButton.Location = new System.Drawing.Point(this.Size.Width - 48, 3);
                // Maximize sits 22 pixels left of Close (1319 in that example).
                MaximizeButton.Location = new System.Drawing.Point(CloseButton.Location.X - 22, 3);
                // Minimize sits 44 pixels left of Close (1297 in that example).
                MinimizeButton.Location = new System.Drawing.Point(CloseButton.Location.X - 44, 3);
            }
            catch (Exception)
            {
                // don't care
            }
        }

        /// <summary>
        /// Change the database view when the selection changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolTableComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Fill our grid views
            try
            {
                // A null item (no tool selected) leaves the log table as it was.
                DataRowView drv = (DataRowView)toolTableComboBox.SelectedItem;

                // A tool is selected.
                if (drv != null)
                {
                    // ClearBeforeFill is set, so this replaces the log rows with only this tool's
                    // logs.
                    this.boltLogCollectionTableAdapter.FillByToolSerialNumber(this.jalreVelDataSet.BoltLogCollection, (String)drv["SerialNumber"]);
                    // Called directly, because the refill may leave the same index selected and
                    // raise no change event.
                    this.boltLogCollectionComboBox_SelectedIndexChanged(sender, null);
                }
            }
            catch (Exception ex)
            {
                // Eat it!
                string Err = ex.Message;
            }
        }

        /// <summary>
        /// Handler for when the selection in the BoltLogSelect Combo box changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void boltLogCollectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            //Fill our grid views
            try
            {
                // A null item means no log: the else branch clears the view.
                DataRowView drv = (DataRowView)this.boltLogCollectionComboBox.SelectedItem;

                // A log is selected.
                if (drv != null)
                {
                    // Shown while the results load; reset both inside the block and after the try.
                    this.Cursor = Cursors.WaitCursor;
                    // Inner try, so a failed result load still lets the description and batch
                    // labels update.
                    try
                    {
                        // Replaces the grid's rows with this log's torque results.
                        this.torque_ResultTableAdapter.FillByBoltLogCollectionID(this.jalreVelDataSet.Torque_Result, (int)drv["BoltLogCollectionID"]);
                    }
                    catch (Exception ex)
                    {
                        // Eat it!
                        string Err = ex.Message;
                    }
                    // ToString turns a DBNull description into an empty string.
                    this.LogDescriptionTextBox.Text = drv["Description"].ToString();

                    // Both flags are cast straight to bool; a DBNull value throws and lands in the
                    // outer catch.
                    if ((bool)drv["IsBatch"])
                    {
                        // Batch logs show whether the batch finished.
                        if ((bool)drv["BatchComplete"])
                        {
                            // Batch finished.
                            BatchCompleteLabel.Text = "Batch Complete";
                        }
                        else
                        {
                            // Batch not finished.
                            BatchCompleteLabel.Text = "Batch Incomplete";
                        }
                        // The label is shown only for batch logs.
                        this.BatchCompleteLabel.Visible = true;
                        // The column named boltNum is bound to ActualBoltNum and shown only for
                        // batch logs.
                        this.LogDataView.Columns["boltNum"].Visible = true;
                    }
                    else
                    {
                        // Not a batch: the label is hidden.
                        this.BatchCompleteLabel.Visible = false;
                        // The bolt column is hidden as well.
                        this.LogDataView.Columns["boltNum"].Visible = false;
                    }
                    // The no-log branch below detaches the grid, so it is re-attached here when a
                    // log is chosen again.
                    if (this.LogDataView.DataSource == null)
                    {
                        // Re-binds the grid to the torque results.
                        this.LogDataView.DataSource = this.torque_ResultBindingSource;
                    }

                    // Ends the wait cursor.
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    // No log selected: the batch label is hidden.
                    this.BatchCompleteLabel.Visible = false;
                    // The description is cleared.
                    this.LogDescriptionTextBox.Text = "";
                    // Detaching the grid hides the previous log's rows without clearing the table.
                    this.LogDataView.DataSource = null;
                }
            }
            catch (Exception ex)
            {
                // Eat it!
                string Err = ex.Message;
            }
            // Also reached after a caught exception, so the wait cursor never stays on.
            this.Cursor = Cursors.Default;
        }

        //Exit Button
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Calls the base form's Exit.
            Exit();
        }

        // Close Log Button
        private void closeLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closes the selected log on the device when the local record says it is still open.
            DataRowView vs = (DataRowView)this.toolTableComboBox.SelectedItem;
            // The selected log row.
            DataRowView cs = (DataRowView)this.boltLogCollectionComboBox.SelectedItem;

            // Both a tool and a log must be selected; otherwise nothing happens.
            if (vs == null || cs == null)
                return;

            // The tool's serial number goes to the retriever.
            String serial = (String)vs["SerialNumber"];
            // The log is named to the device by its file name.
            String log = (String)cs["LogFileName"];

            // Uses the Closed flag stored in the local database.
            if (!(bool)cs["Closed"])
            {
                // StartCloseLog takes a collection, which CloseAllLogs_Click also uses; here it
                // holds one name.
                System.Collections.Specialized.StringCollection logs = new System.Collections.Specialized.StringCollection();
                // The single log to close.
                logs.Add(log);

                // OKToStart shows the PC-mode prompt or the reason it refused.
                if (OKToStart())
                {
                    // The outcome arrives through timer1_Tick's completion branch.
                    this.JalreVelDataRetriever.StartCloseLog(serial, logs);
                }
            }
            else
            {
                // No device call is made for a log the database already marks closed.
                SolroVia.MsgBox.Show("Log file already closed", MessageBoxButtons.OK);
            }

        } // closeLogToolStripMenuItem_Click

        /// <summary>
        /// Same action as the Exit menu item.
        /// </summary>
        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Calls the base form's Exit.
            this.Exit();
        }

        /// <summary>
        /// The designer wires these three handlers to the title label, so dragging the title moves
        /// the window.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Grab point in the label's own coordinates.
            InitialCoords = new Point(e.X, e.Y);
            // Drag starts here.
            MovingWindow = true;
        }

        /// <summary>
        /// Ends the drag.
        /// </summary>
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            // Later moves no longer move the form.
            MovingWindow = false;
        }

        /// <summary>
        /// Moves the form by the pointer's offset from the grab point.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            // Only while the button is held.
            if (MovingWindow == true)
            {
                // Starts from the form's current position.
                Point CurrentLocation = this.Location;
                // Subtracts the grab point.
                CurrentLocation.X -= InitialCoords.X;
                // Subtracts the grab point's Y.
                CurrentLocation.Y -= InitialCoords.Y;
                // Grabbed at (100, 10) with the pointer now at (130, 5), the form moves 30 right
                // and 5 up.
                CurrentLocation.X += e.X;
                // Adds the pointer's current Y.
                CurrentLocation.Y += e.Y;
                // The label moves with the form, so the grab point stays under the pointer on the
                // next move.
                this.Location = CurrentLocation;
            }
        }

        /// <summary>
        /// Builds contact text and a database line and shows them in a modal about box.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passed unchanged to the about box.
            String companyInfo = "\r\nToll Free: 1-800-555-0100\r\nFax: 555-555-0101\r\nEmail: support@vendor.example\r\nWeb: www.vendor.example\r\nTechnical Support: 1-800-555-0100 (Ext. 227)";
            // The second argument is shown as the database line.
            SolroVia.AboutBox about = new SolroVia.AboutBox(companyInfo,"Database: SQLite Verson 1.0.66.0");
            // Modal, so the main form waits until it closes.
            about.ShowDialog();
        }

        /// <summary>
        /// Opening the TcpIp submenu refreshes its tick from the current device.
        /// </summary>
        private void tcpIpPortToolStripMenuItem_DropDownOpening(object sender, System.EventArgs e)
        {
            // The argument is not used to pick an entry.
            this.SelectTCPIPPort("");
        }

        /// <summary>
        /// Opening the Com Port submenu re-reads the system's ports, so newly plugged ports appear.
        /// </summary>
        private void comPortToolStripMenuItem_DropDownOpening(object sender, System.EventArgs e)
        {
            // Rebuilds the list and re-checks the current port.
            this.PopulateComPorts();
        }

        /// <summary>
        /// Strict form: requires CommsSetUp on the retriever.
        /// </summary>
        private bool OKToStart()
        {
            // Does not allow a missing com port.
            return OKToStart(false);
        }

        /// <summary>
        /// Checks if the device is started and the comms is running.
        /// 
        /// </summary>
        /// <returns></returns>
        private bool OKToStart(bool fAllowNoComport)
        {
            // Returns true only when the retriever is idle and either the flag is set or comms are
            // set up. Each refusal shows its reason in a message box.
            if (!JalreVelDataRetriever.IsRunning)
            {
                // If the user is trying to close all logs or set the RTC, give them the choice to strt the retriever
                // without setting up the comm port.  This may happen if a user is trying to select a logfile to close
                // without having closed the logs before, or they may be doing it through the port options.
                if (fAllowNoComport || this.JalreVelDataRetriever.CommsSetUp)
                {
                    // Success still shows a prompt, so every caller, including
                    // DeviceConnectedStatus, shows the PC-mode box before it proceeds.
                    this.DataLoggerStatusLabel.Text = "";
                    // The prompt asks the user to put the device in PC Mode.
                    SolroVia.MsgBox.Show("Please ensure that the JALREVEL\r\nis in PC Mode", MessageBoxButtons.OK);
                    // Allowed to start.
                    return true;
                }
                else
                {
                    // Com port not selected.
                    this.DataLoggerStatusLabel.Text = "ERROR: JALREVEL not selected";
                    // No device chosen.
                    SolroVia.MsgBox.Show("Operation Failed\r\n" + this.DataLoggerStatusLabel.Text, MessageBoxButtons.OK);
                }
            }
            else
            {
                // A job is already running.
                SolroVia.MsgBox.Show("The JALREVEL is busy, try again later", MessageBoxButtons.OK);
            }
            // Refused.
            return false;
        }

        /// <summary>
        /// Sends the PC's local clock time to the device.
        /// </summary>
        private void setRTCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Needs a selected device.
            if (OKToStart())
            {
                // The "RTC Set Successfully" branch of timer1_Tick handles the result.
                this.JalreVelDataRetriever.StartUpdateRTC( DateTime.Now);
            }
        }

        /// <summary>
        /// Sends the files chosen in the multi-select dialog to the device.
        /// </summary>
        private void uploadFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The PC-mode prompt comes before the file dialog.
            if (OKToStart())
            {
                // Cancelling the dialog starts nothing.
                if (this.UploadFilesDialog.ShowDialog() == DialogResult.OK)
                {
                    // The retriever takes a collection of paths.
                    System.Collections.Specialized.StringCollection filenames = new System.Collections.Specialized.StringCollection();
                    // Every selected path is added.
                    filenames.AddRange(this.UploadFilesDialog.FileNames);
                    // The "Files transferred successfully" branch of timer1_Tick re-enables the
                    // commands.
                    SetCommsRunning(true);
				    	 
                    // Starts the upload.
                    this.JalreVelDataRetriever.UploadFiles(filenames);
                }
            }
        }
        /// <summary>
        /// Two-step download. It fetches the device's bitmap file names while blocking through
        /// WaitResult, lets the user pick one and a folder in FilePicker, then starts the
        /// single-file download, which finishes through timer1_Tick.
        /// </summary>
        private void downloadFilesToPCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only .bmp names are requested.
            string extensionName = "*.bmp";
            // Filled from the picker.
            string filename = "";
    
            // Needs a selected, idle device.
            if (OKToStart())
            {
                // Disables the commands for the name fetch.
                SetCommsRunning(true);
                // Cleared first, so only a finish seen during WaitResult can set it.
                GetFileNames_status = false;
                // Asks the device for matching file names.
                JalreVelDataRetriever.StartGetFileNames(extensionName);

                // Blocks here, running timer1_Tick by hand, until the name fetch finishes.
                WaitResult("GetFileNames");
                                
                // Set by the "Filenames downloaded successfully" branch while WaitResult was
                // running.
                if (GetFileNames_status)  
                {
                    // Files holds the names returned by the fetch.
                    if (JalreVelDataRetriever.Files.Count > 0)  
                    {
                        // Starts the picker at the last used folder.
                        string destDir = Properties.Settings.Default.FilePath;
                        // Offers the names and the folder.
                        FilePicker fp = new FilePicker(JalreVelDataRetriever.Files,destDir);
                        // Cancelling ends the flow here.
                        if (fp.ShowDialog() == DialogResult.OK)
                        {
                            // The folder the user chose.
                            destDir = fp.DestinationFolder;
                            // The file the user chose.
                            filename = fp.Filename;

                            // Shows where the file will go.
                            DataLoggerStatusLabel.Text = "Dest Dir: " + destDir + " " + filename;
                            // Kept in memory now and written to disk by Settings.Save when the
                            // form closes. The completion branch opens this folder.
                            Properties.Settings.Default.FilePath = destDir;

                            // Disables the commands for the download.
                            SetCommsRunning(true);
                            // Cleared before the download starts.
                            DownloadOneFile_status = false;
                            // Not waited on: the "File downloaded successfully" branch of
                            // timer1_Tick reports the result later.
                            JalreVelDataRetriever.StartDownloadOneFile(destDir, filename);
                        }
                    }
                    else
                    {
                        // The fetch worked but found no bitmap files.
                        SolroVia.MsgBox.Show("The JALREVEL does not have any bitmap files", MessageBoxButtons.OK);
                    }
				}
            }
        }

		/// <summary>
		/// Blocks the UI thread and calls timer1_Tick by hand while a job runs, because the form's
		/// timer cannot tick during this loop. The first loop has no limit. The second loop runs
		/// only while RetrievalComplete stays true, which the completion branch clears, so it
		/// usually ends at once. The SimpleTimer value only caps that second loop.
		/// </summary>
		private void WaitResult(string waitCondition)
        {
            // Created fresh for each wait.
            SimpleTimer waitLimitTimer;
            // Wait for a file-name fetch.
            if (waitCondition == "GetFileNames")
            {
                // Limit passed to SimpleTimer for the second loop.
                waitLimitTimer = new SimpleTimer(5000);
                // Runs until the retriever stops.
                while (JalreVelDataRetriever.IsRunning)  
                {
                    // Handles progress and, once the job ends, the completion branch.
                    this.timer1_Tick(null, null);
                    // Sleep takes milliseconds: a 10 ms pause between polls.
                    Thread.Sleep(10);
                }
                // Waits for the completion branch if it has not run yet.
                while (RetrievalComplete && !waitLimitTimer.Expired)  
                {
                    // Polls the timer handler by hand.
                    this.timer1_Tick(null, null);
                    // 10 ms between polls.
                    Thread.Sleep(10);
                }
                // Without the success flag the fetch counts as failed.
                if ( !GetFileNames_status)
                {
                    // Marks the fetch as failed.
                    RetrievalResult = false;
  		            // RetrievalComplete is already false here, so this status is shown only when
  		            // something later displays Status.
  		            JalreVelDataRetriever.Status = "Getting files from JALREVEL failed after timed out";
                }  
            }
            else if (waitCondition == "DownloadOneFile")
            {
                // Same pattern for a single-file download, with a larger limit.
                waitLimitTimer = new SimpleTimer(120000);
                // Runs until the retriever stops.
                while (JalreVelDataRetriever.IsRunning)  
                {
                    // Polls the timer handler by hand.
                    this.timer1_Tick(null, null);
                    // Sleep takes milliseconds: 1000 ms between polls here.
                    Thread.Sleep(1000);
                }
                // Waits for the completion branch if it has not run yet.
                while (RetrievalComplete && !waitLimitTimer.Expired)  
                {
                    // Polls the timer handler by hand.
                    this.timer1_Tick(null, null);
                    // 10 ms between polls.
                    Thread.Sleep(10);
                }
                // Without the success flag the download counts as failed.
                if (!DownloadOneFile_status)
                {
                    // Marks the download as failed.
                    RetrievalResult = false;
                    // Status text recorded for the failed download.
                    JalreVelDataRetriever.Status = "Getting one file from JALREVEL failed after timed out";
                }  
            }
        }

        /// <summary>
        /// Builds a LogReport for the selected log and either prints or views it. It needs torque
        /// rows in the dataset; otherwise it only shows a "Nothing to print" message.
        /// </summary>
        private void ProcessReport(ReportAction action)
        {
            // Rows in Torque_Result mean a log is loaded in the grid.
            if (jalreVelDataSet != null && jalreVelDataSet.Torque_Result.Count > 0)
            {
                // Separate adapters, so the report's reads do not refill the tables bound to the
                // form.
                var taBoltLogCollection = new HMI_DataLogger.Database.JalreVelDataSetTableAdapters.BoltLogCollectionTableAdapter();
                // Tool adapter for the same reason.
                var taToolTable = new HMI_DataLogger.Database.JalreVelDataSetTableAdapters.ToolTableTableAdapter();

                // Pass data to report
                var report = new LogReport();

                // The selected log supplies the ID and the title.
                DataRowView drv = (DataRowView)this.boltLogCollectionComboBox.SelectedItem;

                // Reads this log's collection row fresh from the database.
                var dtBLC = taBoltLogCollection.GetDataById((int)drv["BoltLogCollectionID"]);
                // An ID with no row produces no report and no message.
                if (dtBLC != null && dtBLC.Rows.Count > 0)
                {
                    // Looks the tool up by the serial number stored on the log.
                    var dtTT = taToolTable.GetDataBySerial(dtBLC[0].ToolSerialNumber);
                    // The report is bound to the log collection table read above.
                    report.DataSource = dtBLC;
                    // Tool description from the first matching tool row.
                    report.ReportParameters["ToolDescription"].Value = dtTT[0].Description;
                    // Log description for the report header.
                    report.ReportParameters["LogDescription"].Value = dtBLC[0].Description;

                    // Chooses the output.
                    switch (action)
                    {
                        // Print to the default printer.
                        case ReportAction.Print:
                            // Sends the report to the printer.
                            PrintReport(report);
                            break;
                        // Open in a viewer window.
                        case ReportAction.View:
                            // The log's file name becomes the viewer's title.
                            ViewReport(report, (String)drv["LogFileName"]);
                            break;
                    }
                }


            }
            else
                SolroVia.MsgBox.Show("Nothing to print.  Please select a log and try again.", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Prints to the default printer without a print dialog.
        /// </summary>
        private void PrintReport(LogReport report)
        {
            // A new PrinterSettings object names the default printer; an empty name means none is
            // set.
            PrinterSettings ps = new PrinterSettings();
            // Processor that runs the print.
            var reportProcessor = new ReportProcessor();
            // StandardPrintController prints without a progress dialog.
            reportProcessor.PrintController = new StandardPrintController();

            // Checked before anything is sent.
            if (ps.PrinterName.Length == 0)
            {
                // No printer: the user is told and nothing is printed.
                SolroVia.MsgBox.Show("No printers defined.  Please install a printer and try again.", MessageBoxButtons.OK);
                // Nothing is printed.
                return;
            }
            else
            {
                // Goes to the default printer named above.
                reportProcessor.PrintReport(report, ps);
                // Confirms the printer name after sending.
                SolroVia.MsgBox.Show(string.Format("Log printed to {0}",ps.PrinterName), MessageBoxButtons.OK);
            }
        }
 
        /// <summary>
        /// Opens a separate, non-modal viewer.
        /// </summary>
        private void ViewReport(LogReport report, string Title)
        {
            // A new viewer each time.
            Viewer rv = new Viewer();
            // Shown before it is given the report.
            rv.Show();
            // Given the report and the title.
            rv.initialise(report, Title);
        }

        /// <summary>
        /// Print menu item.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Prints the selected log.
            ProcessReport(ReportAction.Print);
        }

        /// <summary>
        /// "Export DataLog" opens the viewer rather than writing a file here.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the selected log in the viewer.
            ProcessReport(ReportAction.View);
        }

        /// <summary>
        /// Start the get applications option of the menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editApplicationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Set from the saved folder and updated from the form.
            string destDir;

            // Allowed without a set-up com port.
            if (OKToStart(true))
            {
                // Last used folder.
                destDir = Properties.Settings.Default.FilePath;
                // Hands the retriever and the shared streams to the applications form.
                ApplicationsForm appfrm = new ApplicationsForm(JalreVelDataRetriever,this._commsStreams, destDir);
                // Only OK keeps a newly chosen folder.
                if (appfrm.ShowDialog() == DialogResult.OK)
                {
                    // Folder chosen in the form.
                    destDir = appfrm.DestinationFolder;
                    // Saved to disk when the form closes.
                    Properties.Settings.Default.FilePath = destDir;				  		
                }
            }
        }


        /// <summary>
        /// Empties the device history file after the user confirms.
        /// </summary>
        private void ClearDeviceCacheToolStripMenuItem_click(object sender, EventArgs e)
        {
            // Confirmation text that names the scan command.
            string warningStr = "This option flushes the cache from device history list. Use this option if the Scan for more ERADs menu scans many devices.\r\n\r\nPress OK to clear the device cache, or cancel";
            // Only OK does anything.
            switch (SolroVia.MsgBox.Show(warningStr, MessageBoxButtons.OKCancel))
            {
                // Confirmed.
                case DialogResult.OK:
                // The cache file is looked for in the app data folder.
                string cacheFileName = "DeviceCache.xml";

                // Same folder the finder was created with in the constructor.
                string fn = Path.Combine(Properties.Settings.Default.AppDataPath, cacheFileName);
                // A missing file is left missing.
                if (File.Exists(fn))
                {
                    // FileMode.Create truncates an existing file to zero length, so the file stays
                    // but is empty.
                    FileStream fs = new System.IO.FileStream(fn, System.IO.FileMode.Create);
                    // The stream is closed at once.
                    if (fs != null)
                        fs.Close();
                }

                // Tells the user the change takes effect at the next start.
                warningStr = "This device cache is flushed. The action will take effect at the next program start-up.";
                // Shows that notice.
                SolroVia.MsgBox.Show(warningStr, MessageBoxButtons.OK);
                    // Done.
                    break;
                // Cancelled: nothing changes.
                case DialogResult.Cancel:
                    // Nothing to do.
                    break;
            }
        }

        //Close ALL Logs Button
        private void CloseAllLogs_Click(object sender, EventArgs e)
        {
            // Closes every still-open log of the selected tool on the device.
            DataRowView drvV = (DataRowView)this.toolTableComboBox.SelectedItem;

            // Return if no tool
            if (drvV == null)
                return;

            // Asks before checking the device.
            if (SolroVia.MsgBox.Show("This will delete all logs from the tool, but leave copies in your database. Are you sure you wish to continue?", System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Needs a selected, idle device.
                if (OKToStart())
                {
                    // The selected tool's serial.
                    String serial;

                    // Collects the file names to close.
                    System.Collections.Specialized.StringCollection logs = new System.Collections.Specialized.StringCollection();

                    // Serial of the selected tool.
                    serial = (String)drvV["SerialNumber"];
                    // The log combo holds only the selected tool's logs, as loaded by the tool
                    // handler.
                    foreach (DataRowView drvL in this.boltLogCollectionComboBox.Items)
                    {
                        // Logs already marked closed are skipped. If none remain, the collection
                        // is empty but is still passed on.
                        if (!(bool)drvL["Closed"])
                        {
                            // File name of an open log.
                            logs.Add((string)drvL["LogFileName"]);
                        }
                    }

                    // The outcome arrives through timer1_Tick's completion branch.
                    this.JalreVelDataRetriever.StartCloseLog(serial, logs);
                } // if running
            } // if yes
        } // CloseAllLogs_Click

        //Detects when the window is attempting to be closed.
        //Saves the device and window settings before exiting.
        private void DataLogger_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops any running job before settings are saved.
            this.JalreVelDataRetriever.Stop();

            // Without a device, the previously saved device settings are left as they were.
            if (this.JalreVelDataRetriever.Device != null)
            {
                // These two values are reloaded in the constructor to rebuild the last device, and
                // updateJalreVelList matches on the saved UniqueID.
                Properties.Settings.Default.JalreVelConString = JalreVelDataRetriever.Device.ConnectionString;
                // UniqueID saved for the next session.
                Properties.Settings.Default.JalreVelID = JalreVelDataRetriever.Device.UniqueID;
            }
            // SaveSettings only changes values in memory; the next line writes them to disk.
            SaveSettings();
            // Also writes FilePath and any other settings changed during the session.
            Properties.Settings.Default.Save();
            // Calls the base form's Exit.
            this.Exit();
        }

        /// <summary>
        /// Records grid, selection, window and address state in the settings. Any exception is
        /// ignored, which can leave only part of them updated.
        /// </summary>
        private void SaveSettings()
        {
            //save window settings
            try
            {
                // Creates the width list on first use.
                if (Properties.Settings.Default.ColumnWidths == null)
                {
                    // An empty list.
                    Properties.Settings.Default.ColumnWidths = new System.Collections.Specialized.StringCollection();
                }

                // Rewritten in full: one width per grid column, in column order, which
                // SetColumnWidths reads back by index.
                Properties.Settings.Default.ColumnWidths.Clear();
                // Every column, hidden ones included.
                for (int i = 0; i < LogDataView.Columns.Count; i++)
                {
                    // Stored as text.
                    Properties.Settings.Default.ColumnWidths.Add(LogDataView.Columns[i].Width.ToString());
                } // for

                // Positions, not keys; DataLogger_Load re-applies them and ignores ones that no
                // longer fit.
                Properties.Settings.Default.LastTool = toolTableComboBox.SelectedIndex;
                // Log position within the selected tool's list.
                Properties.Settings.Default.LastLog = boltLogCollectionComboBox.SelectedIndex;

                //save form position and size
                if (WindowState == FormWindowState.Maximized)
                {
                    // RestoreBounds holds the normal-state bounds, so a maximized window reopens
                    // at its normal size.
                    Properties.Settings.Default.FormLocation = this.RestoreBounds.Location;
                    // Size from the same normal-state bounds.
                    Properties.Settings.Default.FormSize = this.RestoreBounds.Size;
                    // Load maximizes again.
                    Properties.Settings.Default.FormMaximized = true;
                    // Not minimized.
                    Properties.Settings.Default.FormMinimized = false;
                }
                else if (WindowState == FormWindowState.Minimized)
                {
                    // Same for a minimized window.
                    Properties.Settings.Default.FormLocation = this.RestoreBounds.Location;
                    // Normal-state size.
                    Properties.Settings.Default.FormSize = this.RestoreBounds.Size;
                    // Not maximized.
                    Properties.Settings.Default.FormMaximized = false;
                    // Load minimizes again.
                    Properties.Settings.Default.FormMinimized = true;
                }
                else
                {
                    // Normal state: current bounds.
                    Properties.Settings.Default.FormLocation = this.Location;
                    // Current size.
                    Properties.Settings.Default.FormSize = this.Size;
                    // Neither flag set.
                    Properties.Settings.Default.FormMaximized = false;
                    // Neither flag set.
                    Properties.Settings.Default.FormMinimized = false;
                }

                // Whatever text is in the box, including the placeholder prompt.
                Properties.Settings.Default.TargetIPAddr = tbIPAddr.Text;
            }
            catch (Exception)
            {
                // don't care
            }
        } // SaveSettings

        /// <summary>
        /// Applies saved widths by column index.
        /// </summary>
        private void SetColumnWidths()
        {
            // Failures are ignored, and columns already set keep their new widths.
            try
            {
                // No saved list: designer widths stay.
                if (Properties.Settings.Default.ColumnWidths != null)
                {
                    // Applied only when there is at least one saved width per column: 17 columns
                    // and 16 saved widths change nothing.
                    if (Properties.Settings.Default.ColumnWidths.Count >= LogDataView.Columns.Count)
                    {
                        // Walks every column.
                        for (int i = 0; i < LogDataView.Columns.Count; i++)
                        {
                            // A non-numeric entry makes int.Parse throw, ending the loop with
                            // earlier columns already resized.
                            LogDataView.Columns[i].Width = int.Parse(Properties.Settings.Default.ColumnWidths[i]);
                        } // for
                    }  // if Count
                } // if null
            } // try
            catch (Exception)
            {
                // don't care
            }
        } // SetColumnWidths

        /// <summary>
        /// Handles selecting one menu and disabling the rest.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="parent"></param>
        private void RadioSelect(ToolStripMenuItem sender, ToolStripMenuItem parent)
        {
            // Checks sender and unchecks every other menu item under parent. A null sender
            // unchecks all of them; separators and the text box are skipped by the as-cast.
            foreach (Object o in parent.DropDownItems)
            {
                // Non-menu items give null.
                ToolStripMenuItem tsmi = o as ToolStripMenuItem;
                // Only menu items are touched.
                if (tsmi != null)
                {
                    // The chosen item.
                    if (tsmi == sender)
                    {
                        // Chosen: ticked.
                        tsmi.Checked = true;
                    }
                    else
                    {
                        // Others: unticked.
                        tsmi.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the changing of the form appearance to show communication is running.
        /// </summary>
        /// <param name="running"></param>
        private void SetCommsRunning(bool running)
        {
            // Enabled state is the opposite of running, except for the Stop button.
            editApplicationsToolStripMenuItem.Enabled = !running;
            // Download button locked while running.
            LogUpdateButton.Enabled = !running;
            // The whole JALREVEL menu is disabled, so no device change or scan can start during a
            // job.
            jalreVelToolStripMenuItem.Enabled = !running;
            // Stop is usable only while running.
            StopButton.Enabled = running;
            // The bar is shown only while running.
            DataLoggerProgressBar.Visible = running;
            

            // Forces an immediate repaint, which matters when WaitResult then blocks the UI
            // thread.
            this.Refresh();
        }

        /// <summary>
        /// Sets the retriever's device from the address box and marks TcpIp as the manual choice.
        /// It is called by the Enter and double-click handlers.
        /// </summary>
        private void tbIPAddr_TextChanged(object sender, EventArgs e)
        {
            // The address text is used as the connection string.
            String portName = tbIPAddr.Text;

            // Stays null when no known device has this address.
            NormeTec device = null;

            // Find out if the NormeTec exists.
            foreach (NormeTec d in this._erads)
            {
                // Case-sensitive here, unlike the port match in port_OnClick.
                if (String.Compare(d.ConnectionString, portName) == 0)
                {
                    // Reuses the known device.
                    device = d;
                    // First match wins.
                    break;
                }
            }

            // No known device with this address.
            if (device == null)
            {
                // A bare TcpIp device with no UniqueID.
                device = new NormeTec() { ConnectionString = portName, ConnectionType = "TcpIp" };
            }

            // Any later job uses this device.
            this.JalreVelDataRetriever.Device = device;
            // Unchecks every device-list entry.
            RadioSelect(null, jalreVelToolStripMenuItem);
            // Unchecks every com port.
            RadioSelect(null, comPortToolStripMenuItem);            
            // Ticks TcpIp under the manual submenu.
            RadioSelect(tcpIpToolStripMenuItem, selectJALREVELManuallyToolStripMenuItem);

        }


        /// <summary>
        /// Mark drop down text as white
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_DropDownClosing(object sender, EventArgs e)
        {
            // Wired to the File, Options, JALREVEL and Help menus; the text turns back to white
            // when the drop-down closes.
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            // Ignores senders that are not menu items.
            if (tsmi != null)
            { tsmi.ForeColor = Color.White; }
        }

        /// <summary>
        /// Mark text when dropdown opened
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Same four menus: the text turns black while the drop-down is open.
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            // Ignores senders that are not menu items.
            if (tsmi != null)
            { tsmi.ForeColor = Color.Black; }
        }

        /// <summary>
        /// the scan menu item callback 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scanAllDevicesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Allowed without a set-up com port, since the scan looks for devices.
            if (OKToStart(true))
            {
                // The scanner uses the same stream collection as the retriever.
                JalreVelScanner scanner = new JalreVelScanner(this._commsStreams);
                // Port number given to the scanner.
                scanner.Port = 4646;
                // Same baud rate as the retriever.
                scanner.Baudrate = this.JalreVelDataRetriever.Baudrate;


                // The current device is blanked to an empty serial device while the scan runs. The
                // finder's result replaces it through updateJalreVelList.
                this.JalreVelDataRetriever.Device = new NormeTec() { ConnectionString = "" , ConnectionType="Serial"};


                // The connection branch of timer1_Tick runs once the finder has stopped and the
                // UpdateErads branch has rebuilt the list.
                this.connection_status = true;
                // Results come back through DevicesUpdatedHandler. The UpdateErads branch then
                // rebuilds the menu and re-enables the commands.
                this._finder.StartScanAll(scanner);
                // Disables the comms commands for the scan.
                this.SetCommsRunning(true);
            } // if OK to start
        }// On Scan Menu Click function

        /// <summary>
        /// Handle tcp address text-box 'exit name' event;
        /// check if the tcpip address is IPv4 address format;
        /// create a new member in jalrevel's combobox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbIPAddr_dblClick(object sender, EventArgs e)
        {
            // Same flow as pressing Enter in tbIPAddr_KeyPress.
            String portName = tbIPAddr.Text;
            // Rejects text that is not four decimal parts from 0 to 255.
            if (!IsIPv4(portName))
            {
                // Names the rejected text.
                SolroVia.MsgBox.Show(portName + " not valid IP Address\r\n", MessageBoxButtons.OK);
                // Nothing changes.
                return;
            }
            // Selects or builds a TcpIp device and ticks TcpIp.
            tbIPAddr_TextChanged(sender, e);
            // Each Escape closes one open menu level, so the JALREVEL, Select Manually and TcpIp
            // drop-downs all close after a valid address.
            SendKeys.Send("{ESC}"); //undo 'drop down menu opening'
            // Second Escape.
            SendKeys.Send("{ESC}"); //undo 'drop down menu opening'
            // Third Escape.
            SendKeys.Send("{ESC}"); //undo 'drop down menu opening'
            // Fourth Escape.
            SendKeys.Send("{ESC}"); //undo 'drop down menu opening'
            // Fifth Escape.
            SendKeys.Send("{ESC}"); //undo 'drop down menu opening'
 
            // Reports that the address was accepted.
            this.DataLoggerStatusLabel.Text = "User Entered valid IP";


            // Replaces the device that tbIPAddr_TextChanged chose with a fresh one, so a known
            // device with this address is not reused here.
            this.JalreVelDataRetriever.Device = new NormeTec() { ConnectionString = portName, ConnectionType = "TcpIp" };


            // DeviceConnectedStatus sets this again before asking the retriever.
            this.JalreVelDataRetriever.Status = "Please Wait: Connecting...";
                            // Runs the connection check before Status is read on the next line.
                            DeviceConnectedStatus();

            // Only "Ready" gives the device an identity and a menu entry.
            if (this.JalreVelDataRetriever.Status == "Ready")
            {
                // Unlike port_OnClick, the address is not upper-cased: SerialNum 1234, Version 1.2
                // and this address give "SN: 1234 Ver: 1.2 Port: " followed by the address as
                // typed.
                this.JalreVelDataRetriever.Device.UniqueID = String.Format("SN: {0} Ver: {1} Port: {2}",
                    JalreVelDataRetriever.Device.SerialNum, JalreVelDataRetriever.Device.Version, JalreVelDataRetriever.Device.ConnectionString);
                // Marks the device as matched.
                this.JalreVelDataRetriever.Device.Match = NormeTec.DeviceMatch.Match;
                // Adds it to _erads if missing and selects it in the menu.
                this.updateJalreVelList();
            }
        }

        /// <summary>
        /// automatic to select all Text when text-box clicked once
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbIPAddr_Click(object sender, EventArgs e)
        {
            // Also wired to Leave, so the whole address is selected whenever the box is clicked or
            // left.
            tbIPAddr.SelectionStart = 0;
            // Selects from the first to the last character.
            tbIPAddr.SelectionLength = tbIPAddr.Text.Length;
        } // function

        /// <summary>
        /// Handle shortcut keys
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbIPAddr_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter acts; other keys are typed into the box as usual.
            if (e.KeyChar == '\r')
            {
                // Same steps as tbIPAddr_dblClick.
                String portName = tbIPAddr.Text;
                // Validation is done first.
                if (!IsIPv4(portName))
                {
                    // Names the rejected text.
                    SolroVia.MsgBox.Show(portName + " not valid IP Address\r\n", MessageBoxButtons.OK);
                    // Nothing changes.
                    return;
                }
                // Chooses the device and ticks TcpIp.
                tbIPAddr_TextChanged(sender, e);
                // First Escape.
                SendKeys.Send("{ESC}"); //undo 'drop down menu opening'
                // Second Escape.
                SendKeys.Send("{ESC}"); //undo 'drop down menu opening'
                // Third Escape.
                SendKeys.Send("{ESC}"); //undo 'drop down menu opening'
                // Fourth Escape.
                SendKeys.Send("{ESC}"); //undo 'drop down menu opening'
                // Fifth Escape.
                SendKeys.Send("{ESC}"); //undo 'drop down menu opening'
 
                // Reports that the address was accepted.
                this.DataLoggerStatusLabel.Text = "User Entered valid IP";
                // Fresh device with no UniqueID, replacing the one set just above.
                this.JalreVelDataRetriever.Device = new NormeTec() { ConnectionString = portName, ConnectionType = "TcpIp" };

                // DeviceConnectedStatus sets this again.
                this.JalreVelDataRetriever.Status = "Please Wait: Connecting...";
                // Runs the connection check.
                DeviceConnectedStatus();

                // If we are ready
                if (this.JalreVelDataRetriever.Status == "Ready")
                {
                    // Identity built from the connection result; the address is kept as typed.
                    this.JalreVelDataRetriever.Device.UniqueID = String.Format("SN: {0} Ver: {1} Port: {2}",
                        JalreVelDataRetriever.Device.SerialNum, JalreVelDataRetriever.Device.Version, JalreVelDataRetriever.Device.ConnectionString);
                    // Marks the device as matched.
                    this.JalreVelDataRetriever.Device.Match = NormeTec.DeviceMatch.Match;
                    
                    // Adds it to _erads if missing and selects it in the menu.
                    this.updateJalreVelList();
                }
            }
        }
        /// <summary>
        /// Check the IP Address is valid.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsIPv4(string value)
        {
            // Needs exactly four dot-separated parts; three parts, or a trailing dot that makes a
            // fifth empty part, fail.
            string[] splitValues = value.Split('.');
            // Wrong number of parts.
            if (splitValues.Length != 4)
                return false;

            // Check each octet.
            int o;
            // Each part must parse and must round-trip to the same length. A part written "01" or
            // "+1" parses to 1, whose text is one character instead of two, so it fails. A value
            // of 256 fails the range check.
            foreach (String octet in splitValues)
            {
                // Parse, round-trip and range check in one condition.
                if (int.TryParse(octet, out o) &&
                    (o.ToString().Length.Equals(octet.Length) && ((o >= 0) && (o <= 255))))
                    continue;
                // First bad part ends the check.
                return false;
            }
            // All four parts passed.
            return true;
        }

        /// <summary>
        /// Attempts a connection to the current device and sets connection_status so the next tick
        /// shows the result. Callers read Status straight after it returns to see whether it became
        /// "Ready".
        /// </summary>
        private void DeviceConnectedStatus()
        {
            // Shows the PC-mode prompt or the reason it refused; on refusal nothing below runs.
            if (OKToStart())
            {
                // Message returned by the retriever.
                string statusMessage = "";
                // Stops a retriever job if one is running.
                if (this.JalreVelDataRetriever.IsRunning)
                {
                    // Stops the retriever.
                    this.JalreVelDataRetriever.Stop();
                } // if

                // The finder is asked to stop and is not waited for.
                if (this._finder.IsRunning)
                {
                    // The finder's threads read this flag.
                    this._finder.StopThreads = true;
                }

                // Shown while GetConnectionStatus runs.
                this.JalreVelDataRetriever.Status = "Please Wait: Connecting...";
                // Shows the connecting text.
                this.DataLoggerStatusLabel.Text = this.JalreVelDataRetriever.Status;
                // Placeholder in the connection label.
                this.lblConnected.Text = "...";

                // The call returns before the following lines run, and Status is read after it; an
                // empty string means nothing needs telling.
                statusMessage = this.JalreVelDataRetriever.GetConnectionStatus();

                // Only a non-empty message is shown.
                if (statusMessage != "")
                {
                    // Shows the retriever's message.
                    SolroVia.MsgBox.Show(statusMessage);
                }
                // The connection branch of timer1_Tick then updates the labels from Status.
                this.connection_status = true;
            }
        }

        /// <summary>
        /// handle manual menu item; give a pdf file by default
        /// windows application does not work in tablet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Errors opening the file are shown, not thrown.
            try
            {
                // The relative path is resolved against the process's current directory, and the
                // file opens in its associated program; a missing file or viewer raises an
                // exception caught below.
                System.Diagnostics.Process.Start(".\\Manual.pdf");
            }
            catch (Exception ex)
            {
                // Shows the error text.
                SolroVia.MsgBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the torque graph window on the current device's stream and saves its size and
        /// maximized state afterwards. Unlike OKToStart, these checks show no PC-mode prompt.
        /// </summary>
        private void torqueGraphsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // The checks run only when the retriever is idle.
            if (!this.JalreVelDataRetriever.IsRunning)
            {
                // No device chosen.
                if (!this.JalreVelDataRetriever.CommsSetUp)
                {
                    // Com port not selected.
                    this.DataLoggerStatusLabel.Text = "ERROR: JALREVEL not selected";
                    // Shows the reason and stops.
                    SolroVia.MsgBox.Show("Operation Failed\r\n" + this.DataLoggerStatusLabel.Text, MessageBoxButtons.OK);
                    // Nothing opens.
                    return;
                }
            }
            else
            {
                // A job is running.
                SolroVia.MsgBox.Show("The JALREVEL is busy, try again later", MessageBoxButtons.OK);
                // Nothing opens.
                return;
            }

            // Errors from opening or running the window are shown, not thrown.
            try
            {
                // Start our new form.
                LorbeTix.TelreTecStream streamForRetriever = this._commsStreams.GetStreamForConnectionString(this.JalreVelDataRetriever.Device.ConnectionString);

                // The window is given the stream that matches the device's connection string.
                TrqGraphWindow trqGraphForm = new TrqGraphWindow(streamForRetriever);
                // Restores the saved height.
                trqGraphForm.Height = Properties.Settings.Default.GraphHeight;
                // Restores the saved width.
                trqGraphForm.Width = Properties.Settings.Default.GraphWidth;
                // Reopens maximized if it was maximized last time.
                if (Properties.Settings.Default.GraphFS)
                {
                    // Maximized.
                    trqGraphForm.WindowState = FormWindowState.Maximized;
                }
                // Modal with this form as owner, so the code below runs after the window closes.
                trqGraphForm.ShowDialog(this);
                // The state on closing decides what is saved.
                if (trqGraphForm.WindowState == FormWindowState.Maximized)
                {
                    // Maximized: the size is left unsaved.
                    Properties.Settings.Default.GraphFS = true;
                }
                else
                {
                    // Not maximized.
                    Properties.Settings.Default.GraphFS = false;
                    // Do not save if too small
                    if (trqGraphForm.Height > 200)
                        Properties.Settings.Default.GraphHeight = trqGraphForm.Height;
                    // Sizes of 200 or less are not kept: closing at height 150 keeps the earlier
                    // saved height.
                    if (trqGraphForm.Width > 200)
                        Properties.Settings.Default.GraphWidth = trqGraphForm.Width;
                }
                // Written straight away instead of waiting for the form to close.
                Properties.Settings.Default.Save();
            }
            catch (Exception ee)
            {
                // Shows the error text.
                SolroVia.MsgBox.Show(ee.Message);
            }
        }

        #region EventHandlers

        /// <summary>
        /// What to do with a report.
        /// </summary>
        private enum ReportAction
        {
            /// <summary>
            /// Handled by PrintReport.
            /// </summary>
            Print,
            /// <summary>
            /// Handled by ViewReport.
            /// </summary>
            View
        }

        #endregion
    } // public partial class DataLogger:

} // namespace HMI_DataLogger
