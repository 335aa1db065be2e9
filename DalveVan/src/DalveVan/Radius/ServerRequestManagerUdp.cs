/*
 * Runs a UDP RADIUS listener. ServerStart loads the XML configuration, starts a file watcher and
 * sets process-wide HTTP options. It then starts ListenForClients on its own thread and polls once
 * a second until ServerStop raises the shared _shutdown flag. The listener binds one IPv4 socket,
 * copies each datagram and hands it to a thread-pool worker; the worker checks the sender's IP
 * against the client whitelist and passes the request and that client's secret to RadiusServer.
 * LoadConfiguration fills _serverparms and _clientCollection under _configReloadLock, at startup
 * and again 500 ms after the last watcher event. ServerStart must load before starting the
 * watcher, because the load resolves the path the watcher needs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DalveVan.Radius
{
    /// <summary>
    /// ServerStart blocks its caller until shutdown or failure, so ServerStop has to be called from
    /// another thread.
    /// </summary>
    public class ServerRequestManagerUdp
    {
        /// <summary>
        /// Time-to-live for datagrams sent on the listening socket. Workers reply on that same
        /// socket, so their replies use it too.
        /// </summary>
        private const int UdpTtl = 60;
        /// <summary>
        /// Quiet period after the last watcher event before a reload runs, so a burst of events
        /// during one save produces a single reload.
        /// </summary>
        private const int ConfigReloadDebounceMs = 500;

        private string _configFilePath;
        /// <summary>
        /// Volatile because ServerStop or a failed bind writes it while loops on other threads read
        /// it. Nothing sets it back to false, so an instance cannot be started again after a
        /// shutdown.
        /// </summary>
        private volatile bool _shutdown;
        /// <summary>
        /// ServerStart sets this true as soon as it starts the thread, the listener sets it again
        /// after binding, and the listener clears it when its loop exits. ServerStart starts a new
        /// listener whenever it reads false.
        /// </summary>
        private volatile bool _listenerStarted;
        private volatile bool _configReloadNeeded;
        private Thread _udplistenThread;
        private FileSystemWatcher _configWatcher;
        private Timer _configReloadTimer;
        /// <summary>
        /// Whitelist keyed by client IP text, with lookups that ignore case. It is cleared and
        /// refilled only inside _configReloadLock, and GetClientInfo reads it under the same lock.
        /// </summary>
        private readonly Dictionary<string, ClientInfo> _clientCollection = new Dictionary<string, ClientInfo>(StringComparer.OrdinalIgnoreCase);
        private readonly object _configReloadLock = new object();
        private readonly object _listenerLock = new object();
        /// <summary>
        /// One settings object shared by the listener, every worker and every reload. A reload
        /// writes into it in place rather than swapping in a new one, so workers read whatever
        /// values are current at the time.
        /// </summary>
        private readonly RadiusServerParams _serverparms = new RadiusServerParams();
        /// <summary>
        /// Starts true and is overwritten by each timed reload. While it is false, the listener
        /// drops every datagram even when the server is enabled.
        /// </summary>
        private volatile bool _configIsValid = true;

        /// <summary>
        /// Only raises the flag and stops the file watch. The listener notices the flag when its
        /// blocking ReceiveFrom returns, either on a datagram or on the receive timeout;
        /// ServerStart's poll loop then returns after its 5-second wait. A receive timeout of zero
        /// makes the socket wait indefinitely, so shutdown then waits for the next datagram.
        /// </summary>
        public int ServerStop()
        {
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                     "Radius Service-Getting Shutdown Request",
                                     EventLogEntryType.Information,
                                     2,
                                     1);
            _shutdown = true;
            DisposeConfigWatcher();
            return 0;
        }

        private void DisposeConfigWatcher()
        {
            try
            {
                // The timer is disposed first, so a reload that is scheduled but has not yet fired
                // is dropped.
                if (_configReloadTimer != null)
                {
                    _configReloadTimer.Dispose();
                    _configReloadTimer = null;
                }
                if (_configWatcher != null)
                {
                    // Events are switched off before Dispose, so no further change events arrive
                    // while the watcher is torn down.
                    _configWatcher.EnableRaisingEvents = false;
                    _configWatcher.Dispose();
                    _configWatcher = null;
                }
            }
            catch (Exception ex)
            {
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                         $"Radius Service-Error disposing config watcher: {ex.Message}",
                                         EventLogEntryType.Warning,
                                         2,
                                         1);
            }
        }

        /// <summary>
        /// Returns -1 when the first load fails, when a listener thread cannot be started, or when
        /// a restart is needed after five starts. Returns 0 after a shutdown request, including the
        /// one a failed bind raises.
        /// </summary>
        public int ServerStart(string configFileOverride)
        {
            // Counts listener thread starts over the whole run and is never reset. After five
            // starts in total, the first included, the next restart ends the server with -1.
            int threadRetryCount = 0;

            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                     "Radius Service-" + RadiusUtils.GetBuildText(),
                                     EventLogEntryType.Information,
                                     2,
                                     1);
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                     "Radius Service-Getting Startup Parameters",
                                     EventLogEntryType.Information,
                                     2,
                                     1);

            // Set config file path from parameter if provided
            if (!string.IsNullOrEmpty(configFileOverride))
                _configFilePath = configFileOverride;

            // Load configuration with validation
            if (LoadConfiguration(true) == false)
            { 
                // LoadConfiguration also returns false for a disabled server, after storing
                // IsServerEnabled, so this flag tells the two cases apart. When the file itself
                // fails to load, the flag still holds the value it had before the call.
                if (_serverparms.IsServerEnabled == false)
                {
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),"Radius Service-Radius Server Is DISABLED and will not allow any connections. Use Configuration Manager to re-enable the Radius server.",EventLogEntryType.Error,2,1);
                }
                else
                {
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),"Radius Service-Error reading configuration file. See previous messages.",EventLogEntryType.Error,2,1);
                }
                return -1;
            }

            // Initialize file system watcher for config file changes
            InitializeConfigWatcher();

            // Use TLS 1.2/1.3 for all http calls
            try
            {
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Setting Tls", EventLogEntryType.Information, 2, 1);
                // This setting is process-wide, not per request. If the runtime rejects Tls13, the
                // exception also skips the connection-limit lines below, leaving
                // DefaultConnectionLimit unchanged.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls13 | SecurityProtocolType.Tls12;
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Setting OutboundHttpConnections", EventLogEntryType.Information, 2, 1);
                // Zero means not configured, so the runtime's current limit is taken, and the
                // floor below raises it if it is under 10. Example: config 0 with a runtime limit
                // of 2 gives 2, then 10; config 4 gives 10; config 50 stays 50.
                if (_serverparms.OutboundHttpConnections == 0)
                    _serverparms.OutboundHttpConnections = ServicePointManager.DefaultConnectionLimit;
                if (_serverparms.OutboundHttpConnections < 10)
                {
                    _serverparms.OutboundHttpConnections = 10;
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                             $"Radius Service-OutboundHttpConnections is too low. Changing to PelreZa default {_serverparms.OutboundHttpConnections}",
                                             EventLogEntryType.Information,
                                             2,
                                             1);
                }
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                         $"Radius Service-ServicePointManager.DefaultConnectionLimit set to {_serverparms.OutboundHttpConnections}",
                                         EventLogEntryType.Information,
                                         2,
                                         1);
                // Applied once at startup. A later reload changes OutboundHttpConnections in
                // _serverparms, but this line does not run again.
                ServicePointManager.DefaultConnectionLimit = _serverparms.OutboundHttpConnections;
            }
            catch (Exception e)
            {
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Setting Tls Failed " + e.Message, EventLogEntryType.Information, 2, 1);
            }
            // Start up the listener loop
            while (true)
            {
                // Each pass acts only when no listener is marked running. A listener that stopped
                // clears _listenerStarted, and the next pass starts a fresh thread.
                if (_shutdown == false)
                {
                    if (_listenerStarted == false)
                    {
                        // Start the listener thread and wait for connections
                        try
                        {
                            if (threadRetryCount >= 5)
                            {
                                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                                         "Radius Service-Listener Exception - Max number of listener retries has been exceeded. Shutting down.",
                                                         EventLogEntryType.Error,
                                                         2,
                                                         1);
                                return -1;
                            }

                            // The flag is set right after Start rather than left to the thread.
                            // Otherwise the next poll could start a second listener before the new
                            // one binds.
                            _udplistenThread = new Thread(ListenForClients);
                            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                                     "Radius Service-Starting Listener",
                                                     EventLogEntryType.Information,
                                                     2,
                                                     1);
                            _udplistenThread.Start();
                            SetListenerRunning(true);
                            threadRetryCount++;
                        }
                        catch (Exception e)
                        {
                            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                                     "Radius Service-Listener Exception - " + e.Message + ". Shutting down.",
                                                     EventLogEntryType.Error,
                                                     2,
                                                     1);
                            return -1;
                        }
                    }
                }
                else
                {
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                             "Radius Service-Server Ending On Shutdown Request. Waiting for sockets to clean up.",
                                             EventLogEntryType.Error,
                                             2,
                                             1);
                    // Gives the listener thread time to leave its receive and close the socket.
                    // The thread is not joined, so this fixed wait is the only grace period.
                    Thread.Sleep(5000);
                    break;
                }

                Thread.Sleep(1000);
            }

            return 0;
        }

        private bool IsListenerRunning()
        {
            return _listenerStarted; // Check a flag or status
        }

        private void SetListenerRunning(bool running)
        {
            lock (_listenerLock)
            {
                _listenerStarted = running;
            }
        }

        // Initialize FileSystemWatcher to monitor config file changes
        private void InitializeConfigWatcher()
        {
            try
            {
                // With no watcher, edits to the file take effect only after a restart.
                if (string.IsNullOrEmpty(_configFilePath) || !File.Exists(_configFilePath))
                {
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                             "Radius Service-Config file path not set or file does not exist. FileSystemWatcher not initialized.",
                                             EventLogEntryType.Warning,
                                             2,
                                             1);
                    return;
                }

                string directory = Path.GetDirectoryName(_configFilePath);
                string fileName = Path.GetFileName(_configFilePath);

                if (string.IsNullOrEmpty(directory))
                {
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                             "Radius Service-Could not determine config file directory. FileSystemWatcher not initialized.",
                                             EventLogEntryType.Warning,
                                             2,
                                             1);
                    return;
                }

                // Watches only this one file name in its folder. Size, LastWrite and CreationTime
                // cover in-place edits and a file created anew under that name.
                _configWatcher = new FileSystemWatcher(directory, fileName)
                {
                    NotifyFilter = NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime
                };

                // Changed and Created share one handler because a single save can raise several of
                // each, and the handler debounces them.
                _configWatcher.Changed += OnConfigFileChanged;
                _configWatcher.Created += OnConfigFileChanged;
                _configWatcher.Error += OnConfigWatcherError;
                _configWatcher.EnableRaisingEvents = true;

                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                         $"Radius Service-FileSystemWatcher initialized for: {_configFilePath}",
                                         EventLogEntryType.Information,
                                         2,
                                         1);
            }
            catch (Exception ex)
            {
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                         $"Radius Service-Error initializing FileSystemWatcher: {ex.Message}. Falling back to polling.",
                                         EventLogEntryType.Warning,
                                         2,
                                         1);
            }
        }

        // Handler for config file changes with de-bounce mechanism
        private void OnConfigFileChanged(object sender, FileSystemEventArgs e)
        {
            _configReloadNeeded = true;

            // Runs on a watcher thread once per event. Each event cancels the pending timer and
            // starts a new one-shot timer (period Infinite), so the reload fires once, 500 ms
            // after the last event. Example: events at 0, 100 and 300 ms give one reload at 800
            // ms.
            RadiusUtils.WriteTraceFile($"Radius Service-Config file change detected: {e.ChangeType}. Scheduling reload.");

            // Dispose existing timer if one is already pending
            _configReloadTimer?.Dispose();

            // Create a new timer for debouncing.
            _configReloadTimer = new Timer(OnConfigReloadTimerElapsed, null, ConfigReloadDebounceMs, Timeout.Infinite);
        }

        // Called when de-bounce timer elapses - reload config
        private void OnConfigReloadTimerElapsed(object state)
        {
            // A reload already scheduled when ServerStop ran does nothing.
            if (_shutdown)
            {
                return;
            }

            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                     "Radius Service-Reloading configuration due to file change.",
                                     EventLogEntryType.Information,
                                     2,
                                     1);

            // Runs on a timer thread. LoadConfiguration holds _configReloadLock for the whole
            // load, so whitelist lookups wait until it finishes.
            bool result = LoadConfiguration(true);
            // A failed reload stops request handling: the listener drops every datagram until a
            // later change reloads successfully. A disabled server also counts as a failure here.
            _configIsValid = result;

            if (result == false)
            {
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                         "Radius Service-Configuration reload failed. Server will continue with previous configuration until valid config is provided.",
                                         EventLogEntryType.Error,
                                         2,
                                         1);
            }
            else
            {
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                         "Radius Service-Configuration reloaded successfully.",
                                         EventLogEntryType.Information,
                                         2,
                                         1);
            }

            _configReloadNeeded = false;
        }

        // Handler for FileSystemWatcher errors
        private void OnConfigWatcherError(object sender, ErrorEventArgs e)
        {
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                     $"Radius Service-FileSystemWatcher error: {e.GetException()?.Message}. Attempting to reinitialize.",
                                     EventLogEntryType.Error,
                                     2,
                                     1);
            // Disposing also drops any pending reload timer. The one-second pause runs on the
            // thread that raised the error, then a new watcher is built for the same path.
            DisposeConfigWatcher();
            Thread.Sleep(1000);
            InitializeConfigWatcher();
        }

        private void SimulateListenerFailure(Socket sock)
        {
            try
            {
                sock.Close();
            }
            catch (Exception e)
            {
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Thread Socket CloseException: " + e.Message, EventLogEntryType.Error, 2, 1);
            }

            throw new Exception("simulating listener failure");
        }

        // Thread signal - Listen for clients and create a thread when one comes in.
        private void ListenForClients()
        {
            byte[] inboundData = new byte[4096]; // Pick a big number - we will make sure it is the right data.
            // Counts datagrams received and is used only in trace messages.
            int loopCount = 0;
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Listener starting ", EventLogEntryType.Error, 2, 1);
            // The outer loop always makes one pass and leaves through the break at its end, so one
            // thread binds one socket. Any restart comes from ServerStart starting a new thread.
            while (_shutdown == false)
            {
                // In this mode, the listener waits around forever until someone connects. If the word comes down to shutdown, the
                // status will stop we will break out of the loop and try again. When there is "no listener", likely that requests will just
                // be queued up until someone wakes up and tries again.
                Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // Timeouts, TTL and the port are read once per socket. Reloading these values
                // takes effect only when a new listener socket is created.
                sock.SendTimeout = _serverparms.RadiusSendTimeOut; // in milliseconds - let's not spend too much time in sending
                sock.Ttl = UdpTtl;
                sock.ReceiveTimeout = _serverparms.RadiusReceiveTimeOut;// in milliseconds

                try
                {
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Creating new socket ", EventLogEntryType.Error, 2, 1);
                    // IPAddress.Any binds all local IPv4 interfaces on the configured port.
                    IPEndPoint ipep = new IPEndPoint(IPAddress.Any, _serverparms.Port);
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), $"Radius Service-Binding to socket port[{_serverparms.Port}].... ", EventLogEntryType.Error, 2, 1);
                    sock.Bind(ipep);
                    SetListenerRunning(true);
                }
                catch (Exception e)
                {
                    if (_shutdown)
                        RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Bind Thread Exception. Shutdown requested.  Exception performing requested shut down. Killing thread. Error=" + e.Message, EventLogEntryType.Error, 2, 1);
                    else
                        RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), $"Radius Service-Bind Thread Exception. Could not bind to socket port[{_serverparms.Port}]. Killing thread and shutting down. Error={e.Message}", EventLogEntryType.Error, 2, 1);

                    // A bind failure, such as the port already being in use, is fatal. Raising
                    // _shutdown makes ServerStart end its poll loop instead of starting another
                    // listener.
                    _shutdown = true;
                    sock.Close();

                    return;
                }

                while (_shutdown == false)
                {
                    try
                    {
                        // ReceiveFrom needs an endpoint of the socket's address family to fill in.
                        // This any-address placeholder is overwritten with the sender's address.
                        EndPoint clientEndPoint = new IPEndPoint(IPAddress.Any, 0);

                        if (_serverparms.RadiusTrace) RadiusUtils.WriteTraceFile($"Radius Service-Listener waiting on receive port[{_serverparms.Port}].....");
                        int receivedBytes = sock.ReceiveFrom(inboundData, ref clientEndPoint); // This is the blocking wait
                        loopCount++;
                        RadiusUtils.WriteTraceFile($"Radius Service-Message received from {clientEndPoint}. Starting Thread. Request {loopCount}");
                        // Clone copies the whole 4096-byte buffer, so the next receive cannot
                        // overwrite data a worker is still reading. BufferLength says how many of
                        // those bytes belong to the datagram. Every worker gets the same socket,
                        // so replies leave from the listening port.
                        var udpSocketParams = new ServerUdpSocketParams
                        {
                            ClientEndPoint = clientEndPoint,
                            Sock = sock,
                            InboundData = (byte[])inboundData.Clone(),
                            BufferLength = receivedBytes
                        };
                        // Both flags are checked for each datagram, so a reload takes effect from
                        // the next request. A rejected datagram gets no reply.
                        if (!_serverparms.IsServerEnabled || !_configIsValid)
                        {
                            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                                      !_serverparms.IsServerEnabled
                                                          ? $"Radius Service-Radius Server Is DISABLED and will not allow any new connections. Use Configuration Manager to re-enable the Radius server."
                                                          : $"Radius Service-Configuration is invalid. See previous messages",
                                                      EventLogEntryType.Error,
                                                      2,
                                                      1);
                            RadiusUtils.WriteTraceFile($"Radius Service-Connection Request From IP={clientEndPoint} has been rejected.");
                        }
                        else
                        {
                            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                                      "Radius Service-Radius Server. Creating a RadiusUdpThread in threadpool.",
                                                      EventLogEntryType.Information,
                                                      2,
                                                      1);
                            // These happen in order, so we are processing radius/active directory operations asynchronously
                            ThreadPool.QueueUserWorkItem(RadiusUdpThread, udpSocketParams);
                        }
                    }
                    catch (SocketException se)
                    {
                        // TimedOut is the normal result when ReceiveTimeout expires with no
                        // traffic. Continuing returns to the while check, which is how an idle
                        // server notices a shutdown.
                        if (se.SocketErrorCode == SocketError.TimedOut)
                        {
                            if (_serverparms.RadiusTrace) RadiusUtils.WriteTraceFile("Radius Service-Socket receive timed out waiting for a request. Continuing to listen for a new request...");
                            continue;
                        }

                        // Any other socket error is logged, and the loop keeps receiving on the
                        // same socket.
                        RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), $"Radius Service-Thread Exception: {se.Message} (ErrorCode: {se.ErrorCode}). Was this port just closed by a firewall? Is the radius port open?", EventLogEntryType.Error, 2, 1);
                        RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Thread Exception: " + se.Message + ". We will not stop listener thread in this build.", EventLogEntryType.Error, 2, 1);
                    }
                    catch (Exception e)
                    {
                        RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Thread Exception: " + e.Message + ". We will not stop listener thread in this build.", EventLogEntryType.Error, 2, 1);
                    }
                }

                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Listener Is Stopping", EventLogEntryType.Information, 2, 1);
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Listener is closing socket", EventLogEntryType.Information, 2, 1);

                try
                {
                    sock.Close();
                    sock.Dispose();
                }
                catch (Exception e)
                {
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Thread Socket CloseException: " + e.Message, EventLogEntryType.Error, 2, 1);
                }

                // By this point _shutdown is true, because the inner loop exits only then.
                // Clearing the flag therefore leads ServerStart to end rather than restart the
                // listener.
                SetListenerRunning(false);
                break;
            }
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-I will try to create another listener socket after resting for a second.", EventLogEntryType.Error, 2, 1);
            Thread.Sleep(1000); // A second of safe after we lose the listener thread.
        }

        // ---------------------------------- Thread on Request ---------------------------------------------------------------------
        private void RadiusUdpThread(Object startInfo)
        {
            // Runs on a thread-pool thread for each accepted datagram. The catch keeps an
            // exception from escaping the work item, which under .NET would end the process.
            var startServerUdpSocketParams = (ServerUdpSocketParams)startInfo;

            try
            {
                // A null result means the sender's IP is not on the whitelist, and the datagram is
                // then dropped without a reply.
                var clientInfo = GetClientInfo(startServerUdpSocketParams.ClientEndPoint); // Splits the passed endpoint into ip and port info

                if (clientInfo != null)
                {
                    RadiusUtils.WriteTraceFile($"Accept Request From IP={startServerUdpSocketParams.ClientEndPoint}");
                    // A new RadiusServer is created per request. The shared objects passed to it
                    // are the listening socket and _serverparms.
                    var radiusserver = new RadiusServer();
                    radiusserver.ProcessClientRequest(startServerUdpSocketParams.Sock,
                                                      startServerUdpSocketParams.InboundData,
                                                      startServerUdpSocketParams.BufferLength,
                                                      startServerUdpSocketParams.ClientEndPoint,
                                                      clientInfo.Secret,
                                                      _serverparms);
                }
                else
                {
                    RadiusUtils.WriteTraceFile($"Rejected Request From IP={startServerUdpSocketParams.ClientEndPoint}");
                }
            }
            catch (Exception e)
            {
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Exception in thread=" + e.Message, EventLogEntryType.Information, 2, 1);
            }
        }

        private ClientInfo GetClientInfo(EndPoint clientEndPoint)
        {
            string[] clientInfoArray = clientEndPoint.ToString().Split(':');
            // A reload clears and refills the whitelist under the same lock.
            lock (_configReloadLock)
                return _clientCollection.TryGetValue(clientInfoArray[0], out ClientInfo clientInfo) ? clientInfo : null;
        }

        // --------------------------------------Xml Stuff ------------------------------------------------------------------------------

        // Load all configuration settings from XML file
        // Uses ConfigurationReader for central config loading
        private bool LoadConfiguration(bool forceReload = false)
        {
            // The whole load, file read included, runs under this lock, so every GetClientInfo
            // call blocks until the load finishes.
            lock (_configReloadLock)
            {
                // Use configured or default config file path
                if (string.IsNullOrEmpty(_configFilePath))
                {
                    // Resolved only when no path is set yet. Once stored, every later reload and
                    // the watcher use this same path.
                    _configFilePath = ConfigurationReader.ResolveConfigFilePath(null, true);
                }

                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                         "Radius Service-Loading config file:" + _configFilePath,
                                         EventLogEntryType.Information,
                                         2,
                                         1);

                var config = ConfigurationReader.LoadConfiguration(_configFilePath, true);

                if (!config.LoadedSuccessfully)
                {
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                             "Radius Service-Error loading " + _configFilePath + ": " + config.ErrorMessage,
                                             EventLogEntryType.Error,
                                             2,
                                             1);
                    RadiusUtils.WriteTraceFile("Error loading " + _configFilePath + " Error= " + config.ErrorMessage);
                    // Returning here leaves every current setting and the whitelist as they were.
                    return false;
                }

                // If the server is disabled, stop and let the caller handle the invalid configuration.
                _serverparms.IsServerEnabled = config.IsServerEnabled;
                // A disabled server returns before anything else is copied, so the remaining
                // settings keep their previous values.
                if (!_serverparms.IsServerEnabled) return false;

                // Apply loaded configuration to server parameters
                _serverparms.SyleLioEndPoint = config.SyleLioEndPoint;
                _serverparms.LoginName = config.LoginName;
                _serverparms.LoginPw = config.LoginPw;
                _serverparms.SyleLioEndPointBinding = config.SyleLioEndPointBinding;
                _serverparms.RadiusProxyIp = config.RadiusProxyIp;
                _serverparms.RadiusProxySecret = config.RadiusProxySecret;
                _serverparms.RadiusProxyPort = config.RadiusProxyPort;
                _serverparms.OutboundHttpConnections = config.OutboundHttpConnections;

                // Push authentication fields - only override if explicitly set in config
                if (!string.IsNullOrEmpty(config.PushRelyingParty))
                    _serverparms.PushRelyingParty = config.PushRelyingParty;
                if (!string.IsNullOrEmpty(config.PushAction))
                    _serverparms.PushAction = config.PushAction;
                if (!string.IsNullOrEmpty(config.PushAppName))
                    _serverparms.PushAppName = config.PushAppName;
                _serverparms.AutoSendPushAuth = config.AutoSendPushAuth;

                // Security group fields
                _serverparms.RdGatewayMode = config.RdGatewayMode;
                _serverparms.UseSecurityGroups = config.UseSecurityGroups;
                _serverparms.MfaSecurityGroup = config.MfaSecurityGroup;
                _serverparms.SfaSecurityGroup = config.SfaSecurityGroup;

                _serverparms.AllowSingleFactor = config.AllowSingleFactor;
                _serverparms.EnforceLocalPolicies = config.EnforceLocalPolicies;
                _serverparms.UseOldStylePasswordOtp = config.UseOldStylePasswordOtp;
                _serverparms.SendServiceTypeAdministrativeStateOnAccessAccept = config.SendServiceTypeAdministrativeStateOnAccessAccept;

                // Message Authenticator validation options
                _serverparms.ValidateMessageAuthenticatorOption =
                    ConfigurationReader.ParseMessageAuthenticatorOption(config.ValidateMessageAuthenticatorOption);

                _serverparms.SetMessageAuthenticator = config.SetMessageAuthenticator;
                _serverparms.RadiusUseUpn = config.UseUpn;
                _serverparms.PasswordResetAllowed = config.PasswordResetAllowed;
                _serverparms.SyleLioUseVerifyMethods = config.SyleLioUseVerifyMethods;
                _serverparms.AllowOtp = config.AllowOtp;
                _serverparms.AllowCall = config.AllowCall;
                _serverparms.AllowEmail = config.AllowEmail;
                _serverparms.AllowPushApp = config.AllowPushApp;
                _serverparms.AllowPushVoice = config.AllowPushVoice;
                _serverparms.AllowSms = config.AllowSms;
                _serverparms.AllowPushSms = config.AllowPushSms;
                _serverparms.Port = config.Port;
                // The checks run after earlier fields are already assigned. A failing port or
                // client check therefore leaves a mix: the fields above hold new values, while the
                // fields below and the whitelist keep their old ones.
                if (_serverparms.Port <= 0)
                {
                    string strMessage = "ERROR: Invalid Port. The port is not specified in the configuration file. Server not accepting requests. Use Configuration Manager to set a port. The usual port for Radius is 1812. Correct and restart the service.";
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), strMessage, EventLogEntryType.Error, 2, 1);
                    return false;
                }
                _serverparms.RadiusSendTimeOut = config.SendTimeout;
                _serverparms.RadiusReceiveTimeOut = config.ReceiveTimeout;
                _serverparms.RadiusTrace = config.Trace;

                // Active Directory configuration
                _serverparms.DirAuthType = ConfigurationReader.ParseDirectoryAuthType(config.ADEnable);
                _serverparms.AdLocalDomain = ConfigurationReader.GetEffectiveAdDomain(config);

                // Client IP whitelist
                RadiusUtils.WriteTraceFile("Reading Parameter: Client IP Whitelist");
                // The empty check comes before Clear, so a config with no clients fails without
                // wiping the whitelist already loaded.
                if (config.Clients == null || config.Clients.Count == 0)
                {
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                                             "Radius Service-No clients defined in configuration file. Server not accepting requests.",
                                             EventLogEntryType.Error,
                                             2,
                                             1);
                    return false;
                }

                // The whitelist is rebuilt from scratch, so removed clients stop being accepted.
                // Entries with an empty IP are skipped, and for duplicate IPs, compared ignoring
                // case, the first entry wins.
                _clientCollection.Clear();
                foreach (var client in config.Clients)
                {
                    if (!string.IsNullOrEmpty(client.Ip) && !_clientCollection.ContainsKey(client.Ip))
                    {
                        _clientCollection.Add(client.Ip, client);
                    }
                }
                // Assigned last, so it is updated only when the whitelist was rebuilt.
                _serverparms.CustomAttributes = config.CustomAttributes;
            }
            return true;
        }
    }

    /// <summary>
    /// Carries one datagram from the listener to a pool worker: the sender, its own copy of the
    /// data, the count of valid bytes and the shared socket used for the reply.
    /// </summary>
    internal class ServerUdpSocketParams
    {
        public EndPoint ClientEndPoint;
        public int BufferLength;
        public byte[] InboundData;
        public Socket Sock;
    }
}
