/*
 * Loads a beacon scanner type from iBeaconScanDll.dll at run time through reflection, creates one
 * instance of it inside a process-wide singleton, and re-raises its events as typed .NET events.
 * The constructor does this setup only when WindowsUtil.IsWindows10OrGreater is true.
 * StartBeaconScan and StopBeaconScan then invoke cached MethodInfo handles on that scanner object.
 * Scanner events arrive at two public static handlers, which read the payload by property name and
 * raise BeaconDetected, BluetoothIsRunning or BluetoothTurnedOff on the singleton, so subscribers
 * must attach through Instance().
 */
using System;
using System.Linq;
using RealPresenceContent.Utilities;
using System.Reflection;

namespace RealPresenceContent.ServiceEngine
{
    public class BeaconEngine : IBeaconEngine
    {
        /// <summary>
        /// Created when the type is first used, so the constructor and any DLL loading run at that
        /// moment.
        /// </summary>
        private static BeaconEngine _engine = new BeaconEngine();
        /// <summary>
        /// Scanner instance created by reflection; it stays null when setup is skipped or fails,
        /// and Start/StopBeaconScan then log a NullReferenceException and return false.
        /// </summary>
        private object _iBeaconScannerClassObj = null;
        private MethodInfo _Initialize = null;
        private MethodInfo _StartScanAsync = null;
        private MethodInfo _StopScanAsync = null;
        private MethodInfo _IsRunning = null;
        private EventInfo _iBeaconDetected = null;
        private EventInfo _bluetoothTurnedOff = null;

        //////////////////////////////////
        /// Events from scanner
        //////////////////////////////////
        public event EventHandler<BeaconDetectedEventArgs> BeaconDetected;
        public event EventHandler<EventArgs> BluetoothTurnedOff;
        /// <summary>
        /// Raised on every scanner detection callback, after BeaconDetected, even when
        /// BeaconDetected has no subscribers.
        /// </summary>
        public event EventHandler<EventArgs> BluetoothIsRunning;

        //////////////////////////////////
        /// Singleton
        //////////////////////////////////
        public static BeaconEngine Instance()
        {
            return _engine;
        }
        private BeaconEngine()
        {
            // On older Windows no scanner is created and every reflection field stays null.
            if (WindowsUtil.IsWindows10OrGreater)
            {
                Initialize();
            }
        }

        /// <summary>
        /// Loads the assembly, caches the scanner's methods and events, and binds the two static
        /// handlers before calling the scanner's own Initialize. Any failure, such as a missing
        /// DLL, type or member, is logged and returns false, leaving the fields set so far as they
        /// are.
        /// </summary>
        private bool Initialize()
        {
            try
            {
                // LoadFrom resolves the relative file name against the process's current
                // directory.
                Type iBeaconScannerClass = Assembly.LoadFrom("iBeaconScanDll.dll").GetType("iBeaconScanDll.iBeaconScanner");
                _iBeaconScannerClassObj = Activator.CreateInstance(iBeaconScannerClass);
                _StartScanAsync = iBeaconScannerClass.GetMethod("StartScanAsync");
                _StopScanAsync = iBeaconScannerClass.GetMethod("StopScanAsync");
                _Initialize = iBeaconScannerClass.GetMethod("Initialize");
                _IsRunning = iBeaconScannerClass.GetMethod("IsRunning");
                _iBeaconDetected = iBeaconScannerClass.GetEvent("iBeaconDetected");

                // Both handler lookups use this (object, EventArgs) signature, so
                // Scanner_iBeaconDetected and Bluetooth_TurnedOff must keep exactly these
                // parameter types.
                Type[] parameters = new Type[2];
                parameters[0] = typeof(object);
                parameters[1] = typeof(EventArgs);
                // GetMethod with a name and parameter types finds public methods only, which is
                // why the handlers are public.
                MethodInfo iBeaconDetectedMethod = (GetType()).GetMethod("Scanner_iBeaconDetected", parameters);
                // A null target binds the static method. CreateDelegate throws if the method
                // cannot bind to the event's delegate type, which ends setup through the catch.
                Delegate dIBeaconDetected = Delegate.CreateDelegate(_iBeaconDetected.EventHandlerType, null, iBeaconDetectedMethod);
                _iBeaconDetected.AddEventHandler(_iBeaconScannerClassObj, dIBeaconDetected);

                _bluetoothTurnedOff = iBeaconScannerClass.GetEvent("BluetoothTurnedOff");
                MethodInfo bluetoothTurnedOffMethod = (GetType()).GetMethod("Bluetooth_TurnedOff", parameters);
                Delegate dBluetoothTurnedOff = Delegate.CreateDelegate(_bluetoothTurnedOff.EventHandlerType, null, bluetoothTurnedOffMethod);
                _bluetoothTurnedOff.AddEventHandler(_iBeaconScannerClassObj, dBluetoothTurnedOff);

                // Invoked after both handlers are attached, so events the scanner raises from here
                // on reach this class.
                _Initialize.Invoke(_iBeaconScannerClassObj, null);

                return true;
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Start beancon scan
        /// </summary>
        /// <returns></returns>
        public bool StartBeaconScan()
        {
            LogManager.DebugMethodEnter();

            bool bRet = false;
            try
            {
                // Success means only that the invocation returned without throwing; the value
                // returned by StartScanAsync is not examined.
                _StartScanAsync.Invoke(_iBeaconScannerClassObj, null);
                bRet = true;
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            LogManager.DebugMethodExit();
            return bRet;
        }

        /// <summary>
        /// Stop beacon scan
        /// </summary>
        /// <returns></returns>
        public bool StopBeaconScan()
        {
            LogManager.DebugMethodEnter();

            bool bRet = false;
            try
            {
                _StopScanAsync.Invoke(_iBeaconScannerClassObj, null);
                bRet = true;
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            LogManager.DebugMethodExit();

            return bRet;
        }

        /// <summary>
        /// Static because it is bound with a null target; it forwards to the singleton in _engine.
        /// Reflection and cast failures are caught and logged, and then no event is raised.
        /// </summary>
        public static void Scanner_iBeaconDetected(object sender, EventArgs args)
        {
            try
            {
                if (_engine.BeaconDetected != null)
                {
                    string name = Convert.ToString(args.GetType().GetProperty("Name").GetValue(args, null));
                    // The unboxing cast succeeds only if the scanner's Rssi property holds a boxed
                    // Int16.
                    short rssi = (short)args.GetType().GetProperty("Rssi").GetValue(args, null);
                    byte[] data = (byte[])args.GetType().GetProperty("PayloadData").GetValue(args, null);

                    BeaconDetectedEventArgs e = new BeaconDetectedEventArgs(name, rssi, data);
                    _engine.BeaconDetected(_engine, e);
                }

                if (_engine.BluetoothIsRunning != null)
                {
                    _engine.BluetoothIsRunning(_engine, new EventArgs());
                }                
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }

        public static void Bluetooth_TurnedOff(object sender, EventArgs args)
        {
            if (_engine.BluetoothTurnedOff != null)
            {
                _engine.BluetoothTurnedOff(_engine, new EventArgs());
            }
        }
    }

    //////////////////////////////////////////////
    ///// BeaconDetected Event parameters class
    //////////////////////////////////////////////
    public class BeaconDetectedEventArgs : EventArgs
    {
        public string Name
        {
            get;
            set;
        }

        public Int16 Rssi
        {
            get;
            set;
        }

        public Byte[] PayloadData
        {
            get;
            set;
        }

        /// <summary>
        /// Copies the payload so later changes to the scanner's array do not reach subscribers. A
        /// null data throws on data.Length.
        /// </summary>
        public BeaconDetectedEventArgs(string name, Int16 rssi, Byte[] data)
        {
            Name = name;
            Rssi = rssi;
            PayloadData = new Byte[data.Length];
            for (int i = 0; i < PayloadData.Length; i++)
            {
                PayloadData[i] = data[i];
            }
        }
    }
}
