/*
 * Connects the joins of a Crestron SIMPL+ module to an ocaDxDevice client. Panel presses and
 * analog changes become DXCLIENT commands, and DXCLIENT delegate callbacks become digital, analog
 * and serial feedback. LogosSimplSharpInitialize creates the client. LogosSplusInitialize builds
 * and numbers every signal and attaches the input handlers. FunctionMain then sets the model, IP
 * and logging, assigns the SP_ callbacks and runs the Init calls chosen by the ENABLE_ parameters.
 * Once SP_ONCONNECT reports a link, PROCESS_ON_CONNECT_FB reads and subscribes to the same feature
 * groups, and on loss it schedules a reconnect while CONNECT is held; preset names are cached so a
 * preset number can be shown with its name.
 */
using System;
using Crestron;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using Oca_Dx_Control;

namespace UserModule_GALRIDOR
{
    /// <summary>
    /// SplusObject subclass. The base class supplies the signal lists, CreateWait, Print, Divide
    /// and Mod, and the thread start and finally handlers that every entry point here wraps its
    /// work in.
    /// </summary>
    public class UserModuleClass_GALRIDOR : SplusObject
    {
        // Button inputs
        private const uint CONNECT__DigitalInput__ = 0u;
        private const uint POWER__DigitalInput__ = 1u;
        /// <summary>
        /// Join numbers are relative to this module. An array takes consecutive numbers from its
        /// base, so MUTE uses 2 to 5, INPUTMONANALOG 6 to 9, INPUTMONDIGITAL 10 to 13, LOADMON 14
        /// to 17, AMPPRESETLOAD 18 to 32, AMPPRESETBACKUPLOAD 33 to 47 and AMPPRESETLOADSELECTED 48
        /// and 49. Resizing one array means moving every base after it.
        /// </summary>
        private const uint MUTE__DigitalInput__ = 2u;
        private const uint INPUTMONANALOG__DigitalInput__ = 6u;
        private const uint INPUTMONDIGITAL__DigitalInput__ = 10u;
        private const uint LOADMON__DigitalInput__ = 14u;
        private const uint AMPPRESETLOAD__DigitalInput__ = 18u;
        private const uint AMPPRESETBACKUPLOAD__DigitalInput__ = 33u;
        private const uint AMPPRESETLOADSELECTED__DigitalInput__ = 48u;

        // Analog inputs
        private const uint AMPPRESETSELECT__AnalogSerialInput__ = 0u;
        /// <summary>
        /// GAIN takes analog inputs 3 to 6, right after the three AMPPRESETSELECT inputs 0 to 2.
        /// </summary>
        private const uint GAIN__AnalogSerialInput__ = 3u;

        // Button outputs
        private const uint CONNECT_FB__DigitalOutput__ = 0u;
        private const uint ISCONNECTED_FB__DigitalOutput__ = 1u;
        private const uint GENERALERROR_FB__DigitalOutput__ = 2u;
        private const uint DEVICEERROR_FB__DigitalOutput__ = 3u;
        private const uint AMPPRESETMODIFIED_FB__DigitalOutput__ = 4u;
        private const uint KEEPALIVE_FB__DigitalOutput__ = 5u;
        private const uint POWER_FB__DigitalOutput__ = 6u;
        private const uint POWEROK_FB__DigitalOutput__ = 7u;
        /// <summary>
        /// The single digital outputs fill 0 to 7. The four-wide arrays follow in steps of four
        /// from 8 (MUTE_FB 8 to 11 up to LOADMON_FB 32 to 35), and PRESETVALID_FB takes the fifteen
        /// numbers 36 to 50.
        /// </summary>
        private const uint MUTE_FB__DigitalOutput__ = 8u;
        private const uint CHANNELERROR_FB__DigitalOutput__ = 12u;
        private const uint INPUTMONANALOG_FB__DigitalOutput__ = 16u;
        private const uint INPUTMONDIGITAL_FB__DigitalOutput__ = 20u;
        private const uint INPUTMONITORINGANALOGERR_FB__DigitalOutput__ = 24u;
        private const uint INPUTMONITORINGDIGITALERR_FB__DigitalOutput__ = 28u;
        private const uint LOADMON_FB__DigitalOutput__ = 32u;
        private const uint PRESETVALID_FB__DigitalOutput__ = 36u;

        // Serial and analog outputs
        private const uint DEVICENAME__DOLLAR___FB__AnalogSerialOutput__ = 0u;
        private const uint DEVICEERRORTEXT__DOLLAR___FB__AnalogSerialOutput__ = 1u;
        private const uint IP_TEXT__DOLLAR___FB__AnalogSerialOutput__ = 2u;
        private const uint DEBUG__DOLLAR___FB__AnalogSerialOutput__ = 3u;
        /// <summary>
        /// Analog and serial outputs share one number space, so the gaps leave room for the arrays.
        /// CHANNELERRORTEXT uses 4 to 7, CHANNELNAMETEXT 8 to 11, AMPPRESETSELECTEDNAME 12 to 14,
        /// AMPPRESETSELECTED_FB 15 to 17, AMPPRESETNAME 18 to 32, GAIN_FB 33 to 36, GAINTEXT_FB 37
        /// to 40 and CHANNELTEMPERATUR_FB 41 to 44.
        /// </summary>
        private const uint CHANNELERRORTEXT__DOLLAR___FB__AnalogSerialOutput__ = 4u;
        private const uint CHANNELNAMETEXT__DOLLAR___FB__AnalogSerialOutput__ = 8u;
        private const uint AMPPRESETSELECTEDNAME__DOLLAR___FB__AnalogSerialOutput__ = 12u;
        private const uint AMPPRESETSELECTED_FB__AnalogSerialOutput__ = 15u;
        private const uint AMPPRESETNAME__DOLLAR___FB__AnalogSerialOutput__ = 18u;
        private const uint GAIN_FB__AnalogSerialOutput__ = 33u;
        private const uint GAINTEXT_FB__AnalogSerialOutput__ = 37u;
        private const uint CHANNELTEMPERATUR_FB__AnalogSerialOutput__ = 41u;

        // Parameters
        private const uint ENABLE_CHANNELCONTROL__Parameter__ = 10u;
        /// <summary>
        /// Parameter numbers run from 10 to 18. The flags at 10 to 14 gate which feature groups
        /// FunctionMain initializes and which PROCESS_ON_CONNECT_FB reads and monitors, so both
        /// places must stay in step.
        /// </summary>
        private const uint ENABLE_LOAD_MONITORING__Parameter__ = 11u;
        private const uint ENABLE_PRESETS__Parameter__ = 12u;
        private const uint ENABLE_INPUT_MONITORING__Parameter__ = 13u;
        private const uint ENABLE_KEEPALIVE__Parameter__ = 14u;
        private const uint ENABLE_LOGGING__Parameter__ = 15u;
        private const uint LOGGINGLEVEL__Parameter__ = 16u;
        private const uint IP_ADDRESS__Parameter__ = 17u;
        private const uint AMPLIFIER_MODEL__Parameter__ = 18u;

        // Button Inputs
        private DigitalInput CONNECT;
        private DigitalInput POWER;
        /// <summary>
        /// InOutArray elements are 1-based. Handlers index them with GetLastModifiedArrayIndex,
        /// which yields 1 for the first element, and element 1 of each channel array is the channel
        /// the A callbacks update.
        /// </summary>
        private InOutArray<DigitalInput> MUTE;
        private InOutArray<DigitalInput> INPUTMONANALOG;
        private InOutArray<DigitalInput> INPUTMONDIGITAL;
        private InOutArray<DigitalInput> LOADMON;
        /// <summary>
        /// One input per preset number 1 to 15. The pressed element's index goes straight to
        /// RclPreset, so element 7 recalls preset 7.
        /// </summary>
        private InOutArray<DigitalInput> AMPPRESETLOAD;
        /// <summary>
        /// One input per preset number 1 to 15. Each press sends the index to BackupRcl with a
        /// fixed second argument.
        /// </summary>
        private InOutArray<DigitalInput> AMPPRESETBACKUPLOAD;
        /// <summary>
        /// Two inputs. Element 1 recalls the preset staged in AMPPRESETSELECTED_FB[2], and element
        /// 2 calls BackupRcl with that value and AMPPRESETSELECTED_FB[3].
        /// </summary>
        private InOutArray<DigitalInput> AMPPRESETLOADSELECTED;

        // Analog Inputs
        private InOutArray<AnalogInput> AMPPRESETSELECT;
        /// <summary>
        /// Read as signed shorts. Each change is rounded to a multiple of 5 before it is echoed and
        /// sent.
        /// </summary>
        private InOutArray<AnalogInput> GAIN;

        // Button Outputs
        private DigitalOutput CONNECT_FB;
        /// <summary>
        /// CONNECT_FB follows the CONNECT input and decides whether a lost link is retried.
        /// ISCONNECTED_FB holds the link state DXCLIENT reports through SP_ONCONNECT.
        /// </summary>
        private DigitalOutput ISCONNECTED_FB;
        private DigitalOutput GENERALERROR_FB;
        private DigitalOutput DEVICEERROR_FB;
        private DigitalOutput AMPPRESETMODIFIED_FB;
        /// <summary>
        /// Works as a pulse. Each keepalive callback sets it, and the second wait clears it 250
        /// ticks later.
        /// </summary>
        private DigitalOutput KEEPALIVE_FB;
        /// <summary>
        /// Written both by the POWER toggle and by SP_ONPOWER. The toggle reads its current value
        /// to choose the next state, so device feedback keeps the next press correct.
        /// </summary>
        private DigitalOutput POWER_FB;
        private DigitalOutput POWEROK_FB;
        /// <summary>
        /// Toggled locally by MUTE presses and overwritten by the per-channel mute callbacks when
        /// the device reports.
        /// </summary>
        private InOutArray<DigitalOutput> MUTE_FB;
        private InOutArray<DigitalOutput> CHANNELERROR_FB;
        private InOutArray<DigitalOutput> INPUTMONANALOG_FB;
        private InOutArray<DigitalOutput> INPUTMONDIGITAL_FB;
        private InOutArray<DigitalOutput> INPUTMONITORINGANALOGERR_FB;
        private InOutArray<DigitalOutput> INPUTMONITORINGDIGITALERR_FB;
        private InOutArray<DigitalOutput> LOADMON_FB;
        /// <summary>
        /// Fifteen outputs, one per preset, driven only by the SP_ONPRESETVALID callbacks.
        /// </summary>
        private InOutArray<DigitalOutput> PRESETVALID_FB;

        // Serial Outputs
        private StringOutput DEVICENAME__DOLLAR___FB;
        private StringOutput DEVICEERRORTEXT__DOLLAR___FB;
        private StringOutput IP_TEXT__DOLLAR___FB;
        private StringOutput DEBUG__DOLLAR___FB;
        private InOutArray<StringOutput> CHANNELERRORTEXT__DOLLAR___FB;
        private InOutArray<StringOutput> CHANNELNAMETEXT__DOLLAR___FB;
        /// <summary>
        /// Element 1 names the preset last recalled or reported. Elements 2 and 3 name whatever
        /// AMPPRESETSELECT inputs 2 and 3 currently hold.
        /// </summary>
        private InOutArray<StringOutput> AMPPRESETSELECTEDNAME__DOLLAR___FB;
        /// <summary>
        /// Element 1 is the active preset number. Elements 2 and 3 are staged values written by
        /// AMPPRESETSELECT and read back by AMPPRESETLOADSELECTED, so this output array also serves
        /// as state.
        /// </summary>
        private InOutArray<AnalogOutput> AMPPRESETSELECTED_FB;
        private InOutArray<StringOutput> AMPPRESETNAME__DOLLAR___FB;
        /// <summary>
        /// Holds the signed gain with its bits reinterpreted as ushort. A gain of -120 is stored as
        /// 65416 and reads back as -120 when taken as signed.
        /// </summary>
        private InOutArray<AnalogOutput> GAIN_FB;
        /// <summary>
        /// Text form of the same gain, built by PROCESS_GAIN_FB.
        /// </summary>
        private InOutArray<StringOutput> GAINTEXT_FB;
        /// <summary>
        /// Signed temperature values from the device, cast to ushort the same way as GAIN_FB.
        /// </summary>
        private InOutArray<AnalogOutput> CHANNELTEMPERATUR_FB;

        // Parameters
        private UShortParameter ENABLE_CHANNELCONTROL;
        private UShortParameter ENABLE_LOAD_MONITORING;
        private UShortParameter ENABLE_PRESETS;
        private UShortParameter ENABLE_INPUT_MONITORING;
        private UShortParameter ENABLE_KEEPALIVE;
        private UShortParameter ENABLE_LOGGING;
        private UShortParameter LOGGINGLEVEL;
        /// <summary>
        /// Copied into DXCLIENT.IpAddress and echoed to IP_TEXT in FunctionMain.
        /// </summary>
        private StringParameter IP_ADDRESS;
        /// <summary>
        /// Passed to DXCLIENT.SetDeviceGuid before the client is initialized.
        /// </summary>
        private UIntParameter AMPLIFIER_MODEL;

        // Local variables
        private ushort ENABLE_CHANNEL_NUMBER;
        /// <summary>
        /// Preset names indexed by preset number. With 16 slots, numbers 1 to 15 index directly;
        /// slot 0 is never written by a name callback and keeps its initial contents, which is what
        /// a selected value of 0 shows.
        /// </summary>
        private CrestronString[] INTERN_PRESET_NAME__DOLLAR__;
        /// <summary>
        /// The single device client every command and subscription goes through. It is created in
        /// LogosSimplSharpInitialize and configured in FunctionMain.
        /// </summary>
        private ocaDxDevice DXCLIENT;

        /// <summary>
        /// Delegates built in LogosSplusInitialize and handed to CreateWait. Label 0 performs the
        /// delayed reconnect and label 1 ends the keepalive pulse.
        /// </summary>
        private SplusObject.WaitFunction __SPLS_TMPVAR__WAITLABEL_0___Callback;
        private SplusObject.WaitFunction __SPLS_TMPVAR__WAITLABEL_1___Callback;
        /// <summary>
        /// Assigned to the base NVRAM property at the end of LogosSplusInitialize.
        /// </summary>
        private SplusNVRAM _SplusNVRAM;

        /// <summary>
        /// Snaps a gain to a multiple of 5 by integer division and multiplication. C# division
        /// truncates toward zero, so 123 becomes 24 and then 120, while -7 becomes -1 and then -5;
        /// both signs move toward zero.
        /// </summary>
        private short GRANULATE(SplusExecutionContext __context__, short VAL)
        {
            short sVal = 0;
            sVal = (short)(VAL / 5);
            return (short)(sVal * 5);
        }

        /// <summary>
        /// Publishes a channel gain. When FUNC is nonzero it also writes the raw value to GAIN_FB,
        /// and it always writes the text to GAINTEXT_FB. Device callbacks pass 1; GAIN_OnChange
        /// passes 0 because it has already set GAIN_FB itself.
        /// </summary>
        private void PROCESS_GAIN_FB(SplusExecutionContext __context__, ushort CHAN, short GAIN_UNSCALED, ushort FUNC)
        {
            // Update gain from feedback
            if (FUNC != 0)
            {
                // The cast keeps the bit pattern, so -120 lands on the output as 65416.
                GAIN_FB[CHAN].Value = (ushort)GAIN_UNSCALED;
            }

            // Update gain text in dB
            if (GAIN_UNSCALED < 0)
            {
                // The magnitude is used for the digits because Divide and Mod on a negative value
                // would put signs into both parts. The sign is written separately as the prefix.
                GAIN_UNSCALED = (short)(GAIN_UNSCALED * -1);
                // The value is read as tenths of a dB. -123 becomes magnitude 123, then 12 and 3,
                // giving "-12.3 dB". The return skips the positive branch below.
                GAINTEXT_FB[CHAN].UpdateValue("-" + Functions.ItoA(Divide(GAIN_UNSCALED, 10)) + "." + Functions.ItoA(Mod(GAIN_UNSCALED, 10)) + " dB");
                return;
            }

            // Zero and positive values get a plus sign: 45 gives "+4.5 dB" and 0 gives "+0.0 dB".
            GAINTEXT_FB[CHAN].UpdateValue("+" + Functions.ItoA(Divide(GAIN_UNSCALED, 10)) + "." + Functions.ItoA(Mod(GAIN_UNSCALED, 10)) + " dB");
        }

        /// <summary>
        /// For each of the 15 presets, asks for the current name and state and subscribes to later
        /// changes, then does the same for the modified flag and the selected preset. It runs only
        /// from the connect path and only when ENABLE_PRESETS is set.
        /// </summary>
        private void ENABLEREADANDMONITORINGAMPPRESETS(SplusExecutionContext __context__)
        {
            // Fifteen matches the fifteen OnPresetName and OnPresetValid callbacks and the 15-wide
            // preset signal arrays.
            for (ushort i = 1; i <= 15; i++)
            {
                Print("Monitoring AmpPresets  {0:d}\r\n", i);

                // Each Read is paired with a Monitor call passing 1. The Read fetches the current
                // value now, and the Monitor subscribes to future changes.
                DXCLIENT.ReadAmpPresetName(i);
                DXCLIENT.MonitorAmpPresetName(i, 1);
                DXCLIENT.ReadAmpPresetState(i);
                DXCLIENT.MonitorAmpPresetState(i, 1);
            }

            // Preset modified and selected preset are device-wide, so they are handled once,
            // outside the per-preset loop.
            DXCLIENT.ReadPresetModified();
            DXCLIENT.MonitorPresetModified(1);

            DXCLIENT.ReadSelectedPreset();
            DXCLIENT.MonitorSelectedPreset(1);
        }

        /// <summary>
        /// Runs for every link change DXCLIENT reports. On a nonzero value it waits, reads and
        /// subscribes to each enabled feature group for channels 1 to ENABLE_CHANNEL_NUMBER, and
        /// starts keepalive if enabled. On zero it stops keepalive and, if CONNECT is still held,
        /// schedules a reconnect.
        /// </summary>
        private void PROCESS_ON_CONNECT_FB(SplusExecutionContext __context__, ushort VAL)
        {
            // Set feedback
            ISCONNECTED_FB.Value = VAL;

            // Connected
            if (ISCONNECTED_FB.Value != 0)
            {
                // Wait 2 s for synchronisation
                Functions.Delay(200);

                // Get Amplifier informations
                DXCLIENT.ReadDeviceObjects();
                // Device objects are read and monitored on every connection, whatever the ENABLE_
                // flags say.
                DXCLIENT.MonitorDeviceObjects(1);

                // Enable Ampreset monitoring
                if (ENABLE_PRESETS.Value != 0)
                {
                    // Presets are set up before the channel loop.
                    ENABLEREADANDMONITORINGAMPPRESETS(__context__);
                }

                // ENABLE_CHANNEL_NUMBER is set to 4 in FunctionMain. Before that it is 0 and the
                // loop body never runs.
                for (ushort i = 1; i <= ENABLE_CHANNEL_NUMBER; i++)
                {
                    Print("Monitoring Enable   {0:d}\r\n", i);

                    // Enable ChannelControl
                    if (ENABLE_CHANNELCONTROL.Value != 0)
                    {
                        // Channel control covers six values per channel, each read once and then
                        // monitored. Their callbacks feed MUTE_FB, GAIN_FB and GAINTEXT_FB,
                        // CHANNELNAMETEXT, CHANNELERROR_FB, CHANNELERRORTEXT and
                        // CHANNELTEMPERATUR_FB.
                        DXCLIENT.ReadChannelMute(i);
                        DXCLIENT.MonitorChannelMute(i, 1);

                        DXCLIENT.ReadChannelGain(i);
                        DXCLIENT.MonitorChannelGain(i, 1);

                        DXCLIENT.ReadChannelName(i);
                        DXCLIENT.MonitorChannelName(i, 1);

                        DXCLIENT.ReadChannelError(i);
                        DXCLIENT.MonitorChannelError(i, 1);

                        DXCLIENT.ReadChannelErrorText(i);
                        DXCLIENT.MonitorChannelErrorText(i, 1);

                        DXCLIENT.ReadChannelAmpTemperatur(i);
                        DXCLIENT.MonitorChannelAmpTemperature(i, 1);
                    }

                    // Enable Load Monitoring
                    if (ENABLE_LOAD_MONITORING.Value != 0)
                    {
                        // Load monitoring state comes back through the OnEnableLoadMon callbacks
                        // into LOADMON_FB.
                        DXCLIENT.ReadLoadMonitoring(i);
                        DXCLIENT.MonitorLoadMonitoring(i, 1);
                    }

                    // Enable Input Monitoring
                    if (ENABLE_INPUT_MONITORING.Value != 0)
                    {
                        // Analog
                        DXCLIENT.ReadInputMonitoringAnalog(i);
                        // The analog, digital and error subscriptions for each channel feed the
                        // four input monitoring output arrays through their matching SP_
                        // callbacks.
                        DXCLIENT.MonitorInputMonitoringAnalog(i, 1);
                        // Digital
                        DXCLIENT.ReadInputMonitoringDigital(i);
                        DXCLIENT.MonitorInputMonitoringDigital(i, 1);

                        // Analog Errors
                        DXCLIENT.ReadInputMonitoringAnalogErr(i);
                        DXCLIENT.MonitorInputMonitoringAnalogErr(i, 1);
                        // Digital
                        DXCLIENT.ReadInputMonitoringDigitalErr(i);
                        DXCLIENT.MonitorInputMonitoringDigitalErr(i, 1);
                    }
                }

                // Enable Keepalive
                if (ENABLE_KEEPALIVE.Value != 0)
                {
                    // Keepalive starts only after all subscriptions are in place. Its callbacks
                    // pulse KEEPALIVE_FB through PROCESS_KEEPALIVE.
                    DXCLIENT.KeepAlive(1);
                }

                // The early return keeps the disconnect steps below from running after a
                // successful connect.
                Print("Monitoring on  \r\n");
                return;
            }

            // Disable Keepalive
            if (ENABLE_KEEPALIVE.Value != 0)
            {
                // On disconnect, keepalive is turned off when the parameter enables it.
                DXCLIENT.KeepAlive(0);
            }

            // Reconnect when disconnected from server
            if (CONNECT_FB.Value != 0)
            {
                // The reconnect fires after 500 ticks of the same unit as the 200-tick delay
                // above, so 5 s. Releasing CONNECT clears CONNECT_FB before it disconnects, so a
                // deliberate disconnect never lands here with CONNECT_FB set. If the retry fails
                // and DXCLIENT reports 0 again, this path schedules another attempt.
                CreateWait("__SPLS_TMPVAR__WAITLABEL_0__", 500, __SPLS_TMPVAR__WAITLABEL_0___Callback);
            }
        }

        /// <summary>
        /// Body of the reconnect wait scheduled by PROCESS_ON_CONNECT_FB. It re-enters the module
        /// context from the wait's state object, removes the wait from the list and asks DXCLIENT
        /// to connect.
        /// </summary>
        public void __SPLS_TMPVAR__WAITLABEL_0___CallbackFn(object stateInfo)
        {
            try
            {
                try
                {
                    // The state object is the Wait that CreateWait scheduled. It supplies the
                    // execution context and is removed from the wait list once it has fired.
                    Wait wait = (Wait)stateInfo;
                    SplusExecutionContext __context__ = SplusThreadStartCode(wait);
                    wait.RemoveFromList();

                    // Same call the CONNECT press makes. A successful link comes back through
                    // SP_ONCONNECT and PROCESS_ON_CONNECT_FB, which reads and monitors everything
                    // again.
                    DXCLIENT.TcpConnect(1);
                    Print("Reconnecting on  \r\n");
                }
                catch (Exception e)
                {
                    // Exceptions are handed to the base handler rather than escaping the wait
                    // thread. The finally block runs either way.
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        /// <summary>
        /// Applies a recalled preset number reported by the device to selection slot 1 and shows
        /// its cached name. The name shown depends on the matching SP_ONPRESETNAME callback having
        /// filled that slot of INTERN_PRESET_NAME__DOLLAR__ earlier.
        /// </summary>
        private void PROCESS_ONPRESETRCL(SplusExecutionContext __context__, ushort VAL)
        {
            // Set AmpPreset
            AMPPRESETSELECTED_FB[1].Value = VAL;
            // VAL indexes the 16-slot name cache directly, so preset 5 shows the text last stored
            // by SP_ONPRESETNAME5.
            AMPPRESETSELECTEDNAME__DOLLAR___FB[1].UpdateValue(INTERN_PRESET_NAME__DOLLAR__[VAL]);
        }

        /// <summary>
        /// Turns each keepalive callback into a pulse on KEEPALIVE_FB. The value is written now,
        /// and the wait forces it back to 0 after 250 ticks (2.5 s, at the 200-ticks-for-2-s scale
        /// the connect path uses).
        /// </summary>
        private void PROCESS_KEEPALIVE(SplusExecutionContext __context__, ushort VAL)
        {
            KEEPALIVE_FB.Value = VAL;

            // Without this wait, a callback carrying 1 would leave KEEPALIVE_FB high with no
            // visible change on later callbacks.
            CreateWait("__SPLS_TMPVAR__WAITLABEL_1__", 250, __SPLS_TMPVAR__WAITLABEL_1___Callback);
        }

        /// <summary>
        /// Ends the keepalive pulse. It runs in the wait's own context, like the reconnect wait
        /// body.
        /// </summary>
        public void __SPLS_TMPVAR__WAITLABEL_1___CallbackFn(object stateInfo)
        {
            try
            {
                try
                {
                    Wait wait = (Wait)stateInfo;
                    SplusExecutionContext __context__ = SplusThreadStartCode(wait);
                    wait.RemoveFromList();

                    // Cleared unconditionally, so the output ends low even if the callback that
                    // started the pulse carried 0.
                    KEEPALIVE_FB.Value = 0;
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        /// <summary>
        /// DXCLIENT.OnConnect target. SplusSimplSharpDelegateThreadStartCode prepares the module
        /// context for a call arriving from the client's side. With no catch here, an exception
        /// goes back to DXCLIENT after ObjectFinallyHandler runs.
        /// </summary>
        public void SP_ONCONNECT(ushort VAL)
        {
            try
            {
                // Each SP_ method below starts the same way before touching any signal, and each
                // ends in the same finally block.
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PROCESS_ON_CONNECT_FB(__context__, VAL);
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        /// <summary>
        /// OnPower target. It overwrites POWER_FB, so the next POWER press toggles from the
        /// device's reported state.
        /// </summary>
        public void SP_ONPOWER(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                POWER_FB.Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        /// <summary>
        /// OnGenError target, copied straight to GENERALERROR_FB.
        /// </summary>
        public void SP_ONGENERROR(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                GENERALERROR_FB.Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        /// <summary>
        /// OnDevError target, copied straight to DEVICEERROR_FB. Its text arrives separately
        /// through SP_ONDEVERRORTEXT.
        /// </summary>
        public void SP_ONDEVERROR(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                DEVICEERROR_FB.Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        /// <summary>
        /// OnDevErrorText target. The SimplSharpString is converted to string for the serial
        /// output.
        /// </summary>
        public void SP_ONDEVERRORTEXT(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                DEVICEERRORTEXT__DOLLAR___FB.UpdateValue(DX_TEXT.ToString());
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        /// <summary>
        /// OnAmpName target, feeding DEVICENAME.
        /// </summary>
        public void SP_ONAMPNAME(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                DEVICENAME__DOLLAR___FB.UpdateValue(DX_TEXT.ToString());
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        // Channel
        public void SP_ONCHANNELGAINA(short VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Channel letters map to indices A=1, B=2, C=3, D=4. FUNC 1 makes PROCESS_GAIN_FB
                // write GAIN_FB as well as the text.
                PROCESS_GAIN_FB(__context__, 1, VAL, 1);
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELGAINB(short VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Channel B gain feedback lands in element 2.
                PROCESS_GAIN_FB(__context__, 2, VAL, 1);
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELGAINC(short VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Channel C gain feedback lands in element 3.
                PROCESS_GAIN_FB(__context__, 3, VAL, 1);
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELGAIND(short VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Channel D gain feedback lands in element 4.
                PROCESS_GAIN_FB(__context__, 4, VAL, 1);
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELMUTEA(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Device mute state overwrites whatever the MUTE toggle last set, so the next
                // press toggles from the reported value.
                MUTE_FB[1].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELMUTEB(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Channel B mute lands in element 2.
                MUTE_FB[2].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELMUTEC(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Channel C mute lands in element 3.
                MUTE_FB[3].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELMUTED(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Channel D mute lands in element 4.
                MUTE_FB[4].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELNAMEA(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Channel names come only from the device; no input sets them.
                CHANNELNAMETEXT__DOLLAR___FB[1].UpdateValue(DX_TEXT.ToString());
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELNAMEB(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELNAMETEXT__DOLLAR___FB[2].UpdateValue(DX_TEXT.ToString());
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELNAMEC(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELNAMETEXT__DOLLAR___FB[3].UpdateValue(DX_TEXT.ToString());
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELNAMED(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELNAMETEXT__DOLLAR___FB[4].UpdateValue(DX_TEXT.ToString());
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        /// <summary>
        /// OnChannelErrorA target. The flag goes to CHANNELERROR_FB and the matching text arrives
        /// separately through the error text callbacks.
        /// </summary>
        public void SP_ONCHANNELERRORA(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELERROR_FB[1].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELERRORB(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELERROR_FB[2].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELERRORC(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELERROR_FB[3].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELERRORD(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELERROR_FB[4].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELERRORTEXTA(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Error text for channel A, kept apart from the flag so each updates when the
                // device reports it.
                CHANNELERRORTEXT__DOLLAR___FB[1].UpdateValue(DX_TEXT.ToString());
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELERRORTEXTB(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELERRORTEXT__DOLLAR___FB[2].UpdateValue(DX_TEXT.ToString());
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELERRORTEXTC(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELERRORTEXT__DOLLAR___FB[3].UpdateValue(DX_TEXT.ToString());
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELERRORTEXTD(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELERRORTEXT__DOLLAR___FB[4].UpdateValue(DX_TEXT.ToString());
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONENABLELOADMONA(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Load monitoring state reported by the device. It also corrects the local toggle
                // made by LOADMON presses.
                LOADMON_FB[1].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONENABLELOADMONB(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                LOADMON_FB[2].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONENABLELOADMONC(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                LOADMON_FB[3].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONENABLELOADMOND(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                LOADMON_FB[4].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        // Ampreset
        public void SP_ONPRESETRCL(int VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // LowWord keeps the low 16 bits of the int reinterpreted as uint. 5 stays 5, 65537
                // becomes 1 and -1 becomes 65535.
                PROCESS_ONPRESETRCL(__context__, Functions.LowWord((uint)VAL));
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        /// <summary>
        /// Each preset name callback does two things: it shows the name on its AMPPRESETNAME output
        /// and caches it for selection feedback.
        /// </summary>
        public void SP_ONPRESETNAME1(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[1].UpdateValue(DX_TEXT.ToString());
                // Cached by preset number so PROCESS_ONPRESETRCL, AMPPRESETLOAD and both selection
                // handlers can look up a name from a number.
                INTERN_PRESET_NAME__DOLLAR__[1] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME2(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[2].UpdateValue(DX_TEXT.ToString());
                // Same pairing for preset 2. Output element and cache slot always share the preset
                // number.
                INTERN_PRESET_NAME__DOLLAR__[2] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME3(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[3].UpdateValue(DX_TEXT.ToString());
                // Preset 3.
                INTERN_PRESET_NAME__DOLLAR__[3] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME4(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[4].UpdateValue(DX_TEXT.ToString());
                // Preset 4.
                INTERN_PRESET_NAME__DOLLAR__[4] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME5(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[5].UpdateValue(DX_TEXT.ToString());
                // Preset 5.
                INTERN_PRESET_NAME__DOLLAR__[5] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME6(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[6].UpdateValue(DX_TEXT.ToString());
                // Preset 6.
                INTERN_PRESET_NAME__DOLLAR__[6] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME7(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[7].UpdateValue(DX_TEXT.ToString());
                // Preset 7.
                INTERN_PRESET_NAME__DOLLAR__[7] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME8(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[8].UpdateValue(DX_TEXT.ToString());
                // Preset 8.
                INTERN_PRESET_NAME__DOLLAR__[8] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME9(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[9].UpdateValue(DX_TEXT.ToString());
                // Preset 9.
                INTERN_PRESET_NAME__DOLLAR__[9] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME10(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[10].UpdateValue(DX_TEXT.ToString());
                // Preset 10.
                INTERN_PRESET_NAME__DOLLAR__[10] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME11(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[11].UpdateValue(DX_TEXT.ToString());
                // Preset 11.
                INTERN_PRESET_NAME__DOLLAR__[11] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME12(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[12].UpdateValue(DX_TEXT.ToString());
                // Preset 12.
                INTERN_PRESET_NAME__DOLLAR__[12] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME13(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[13].UpdateValue(DX_TEXT.ToString());
                // Preset 13.
                INTERN_PRESET_NAME__DOLLAR__[13] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME14(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[14].UpdateValue(DX_TEXT.ToString());
                // Preset 14.
                INTERN_PRESET_NAME__DOLLAR__[14] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETNAME15(SimplSharpString DX_TEXT)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                AMPPRESETNAME__DOLLAR___FB[15].UpdateValue(DX_TEXT.ToString());
                // Preset 15, the last slot the callbacks fill.
                INTERN_PRESET_NAME__DOLLAR__[15] = (CrestronString)DX_TEXT.ToString();
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID1(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Preset validity comes only from the device. Element n follows callback n, for
                // presets 1 to 15.
                PRESETVALID_FB[1].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID2(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[2].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID3(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[3].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID4(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[4].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID5(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[5].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID6(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[6].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID7(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[7].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID8(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[8].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID9(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[9].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID10(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[10].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID11(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[11].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID12(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[12].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID13(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[13].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID14(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[14].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETVALID15(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                PRESETVALID_FB[15].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONPRESETMODIFIED(short VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // The short is cast to ushort for the digital output, keeping its bit pattern.
                AMPPRESETMODIFIED_FB.Value = (ushort)VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        // Input Monitoring
        public void SP_ONINPUTMONITORINGA1(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Analog input monitoring state for channel 1. It also corrects the local toggle
                // made by INPUTMONANALOG presses.
                INPUTMONANALOG_FB[1].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORINGA2(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONANALOG_FB[2].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORINGA3(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONANALOG_FB[3].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORINGA4(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONANALOG_FB[4].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORINGD1(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Digital input monitoring state for channel 1, overwriting the INPUTMONDIGITAL
                // toggle.
                INPUTMONDIGITAL_FB[1].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORINGD2(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONDIGITAL_FB[2].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORINGD3(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONDIGITAL_FB[3].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORINGD4(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONDIGITAL_FB[4].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        // PowerOk
        public void SP_ONPOWEROK(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // OnPowerOk target. It is separate from POWER_FB and no input sets it.
                POWEROK_FB.Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        // Analog Error
        public void SP_ONINPUTMONITORING_ANALOG_ERR_A1(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Analog input monitoring error flags, one element per channel, set only by the
                // device.
                INPUTMONITORINGANALOGERR_FB[1].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORING_ANALOG_ERR_A2(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONITORINGANALOGERR_FB[2].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORING_ANALOG_ERR_A3(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONITORINGANALOGERR_FB[3].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORING_ANALOG_ERR_A4(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONITORINGANALOGERR_FB[4].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        // Digital Error
        public void SP_ONINPUTMONITORING_DIGITAL_ERR_D1(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Digital input monitoring error flags, one element per channel, set only by the
                // device.
                INPUTMONITORINGDIGITALERR_FB[1].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORING_DIGITAL_ERR_D2(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONITORINGDIGITALERR_FB[2].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORING_DIGITAL_ERR_D3(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONITORINGDIGITALERR_FB[3].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONINPUTMONITORING_DIGITAL_ERR_D4(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                INPUTMONITORINGDIGITALERR_FB[4].Value = VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONKEEPALIVE(ushort VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // Routed through PROCESS_KEEPALIVE so each callback also schedules the clearing
                // wait.
                PROCESS_KEEPALIVE(__context__, VAL);
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELTEMPERATURA(short VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                // The signed temperature is cast to ushort. A negative reading such as -5 appears
                // as 65531 and reads back as -5 when taken as signed.
                CHANNELTEMPERATUR_FB[1].Value = (ushort)VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELTEMPERATURB(short VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELTEMPERATUR_FB[2].Value = (ushort)VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELTEMPERATURC(short VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELTEMPERATUR_FB[3].Value = (ushort)VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        public void SP_ONCHANNELTEMPERATURD(short VAL)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                CHANNELTEMPERATUR_FB[4].Value = (ushort)VAL;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        // Event handling

        private object CONNECT_OnPush_0(object __EventInfo__)
        {
            // Press of CONNECT. It marks reconnects as wanted and opens the link, and the result
            // arrives later through SP_ONCONNECT. Like every input handler, it starts the context
            // from the event args, hands errors to the base handler and finishes in
            // ObjectFinallyHandler(args).
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    // CONNECT_FB is set before connecting, so a link lost any time after this
                    // press triggers the 5 s retry.
                    CONNECT_FB.Value = 1;
                    DXCLIENT.TcpConnect(1);
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            // Input handlers return the module object to the wrapper that called them.
            return this;
        }

        /// <summary>
        /// Release of CONNECT. It withdraws the wish to stay connected and then closes the link.
        /// </summary>
        private object CONNECT_OnRelease_1(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    // This must come before TcpConnect(0). If the disconnect reports 0 through
                    // SP_ONCONNECT, PROCESS_ON_CONNECT_FB then sees CONNECT_FB low and does not
                    // reconnect.
                    CONNECT_FB.Value = 0;
                    DXCLIENT.TcpConnect(0);
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Each POWER press flips the power state and sends the new value. It starts from the last
        /// state either set here or reported by SP_ONPOWER.
        /// </summary>
        private object POWER_OnPush_2(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    // XOR with 1 flips the feedback, 0 to 1 or 1 to 0. The flipped value is what
                    // goes to the device.
                    POWER_FB.Value = (ushort)(POWER_FB.Value ^ 1);
                    DXCLIENT.Power(POWER_FB.Value);
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Toggles mute on the pressed channel. Feedback changes at once and is later confirmed or
        /// corrected by the SP_ONCHANNELMUTE callbacks.
        /// </summary>
        private object MUTE_OnPush_3(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    ushort i = 0;
                    // Index 1 to 4 of the pressed MUTE element, used both for the feedback element
                    // and as the channel number sent to DXCLIENT.
                    i = Functions.GetLastModifiedArrayIndex(args);

                    // Flipped before the call so the device receives the new state. Pressing
                    // channel 3 while MUTE_FB[3] is 0 sends SetChannelMute(3, 1).
                    MUTE_FB[i].Value = (ushort)(MUTE_FB[i].Value ^ 1);
                    DXCLIENT.SetChannelMute(i, MUTE_FB[i].Value);
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Handles a change on any GAIN input. The value is snapped to a multiple of 5, written to
        /// both gain outputs and sent to the channel.
        /// </summary>
        private object GAIN_OnChange_4(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    ushort i = 0;
                    ushort g = 0;
                    i = Functions.GetLastModifiedArrayIndex(args);

                    // Example: GAIN[2] at -123 gives -120, which becomes 65416 as ushort.
                    g = (ushort)GRANULATE(__context__, GAIN[i].ShortValue);

                    // Raw feedback is written here, which is why PROCESS_GAIN_FB is called below
                    // with FUNC 0.
                    GAIN_FB[i].Value = g;

                    // Casting back to short restores the sign, so 65416 is -120 again and the text
                    // reads "-12.0 dB".
                    PROCESS_GAIN_FB(__context__, i, (short)g, 0);

                    // The snapped value goes to the device, not the raw input. Feedback echoes
                    // through SP_ONCHANNELGAIN once the device reports.
                    DXCLIENT.SetChannelGain(i, (short)g);
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Toggles analog input monitoring on the pressed channel. The pattern matches MUTE: flip
        /// feedback, then send the flipped value.
        /// </summary>
        private object INPUTMONANALOG_OnPush_5(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    ushort i = 0;
                    i = Functions.GetLastModifiedArrayIndex(args);

                    // The XOR result is what EnableInputMonitoringA receives. Later device
                    // feedback through SP_ONINPUTMONITORINGA overwrites it.
                    INPUTMONANALOG_FB[i].Value = (ushort)(INPUTMONANALOG_FB[i].Value ^ 1);
                    DXCLIENT.EnableInputMonitoringA(i, INPUTMONANALOG_FB[i].Value);
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Same toggle for digital input monitoring, sent with EnableInputMonitoringD.
        /// </summary>
        private object INPUTMONDIGITAL_OnPush_6(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    ushort i = 0;
                    i = Functions.GetLastModifiedArrayIndex(args);

                    INPUTMONDIGITAL_FB[i].Value = (ushort)(INPUTMONDIGITAL_FB[i].Value ^ 1);
                    DXCLIENT.EnableInputMonitoringD(i, INPUTMONDIGITAL_FB[i].Value);
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Same toggle for load monitoring. The device's reply comes back through the
        /// SP_ONENABLELOADMON callbacks.
        /// </summary>
        private object LOADMON_OnPush_7(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    ushort i = 0;
                    i = Functions.GetLastModifiedArrayIndex(args);

                    LOADMON_FB[i].Value = (ushort)(LOADMON_FB[i].Value ^ 1);
                    DXCLIENT.EnableLoadMon(i, LOADMON_FB[i].Value);
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Recalls the preset matching the pressed element. It then sets selection slot 1 and its
        /// name at once, without waiting for SP_ONPRESETRCL.
        /// </summary>
        private object AMPPRESETLOAD_OnPush_8(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    ushort i = 0;
                    i = Functions.GetLastModifiedArrayIndex(args);

                    // The element index 1 to 15 is the preset number.
                    DXCLIENT.RclPreset(i);

                    // Prepare selected indicator for rcl-select
                    AMPPRESETSELECTED_FB[1].Value = i;
                    // The name comes from the cache. If SP_ONPRESETNAME for this preset has not
                    // arrived yet, the slot still holds whatever it held before.
                    AMPPRESETSELECTEDNAME__DOLLAR___FB[1].UpdateValue(INTERN_PRESET_NAME__DOLLAR__[i]);
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Calls BackupRcl for the pressed preset number. No feedback is written here.
        /// </summary>
        private object AMPPRESETBACKUPLOAD_OnPush_9(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    ushort i = 0;
                    i = Functions.GetLastModifiedArrayIndex(args);

                    // The second argument is a fixed value here. AMPPRESETLOADSELECTED passes
                    // AMPPRESETSELECTED_FB[3] in the same position.
                    DXCLIENT.BackupRcl(i, 13);
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Acts on the preset staged through AMPPRESETSELECT input 2. Either input first promotes
        /// that staged number to selection slot 1 and shows its name, then element 1 recalls it and
        /// element 2 runs BackupRcl with slot 3 as the second argument.
        /// </summary>
        private object AMPPRESETLOADSELECTED_OnPush_10(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    ushort i = 0;
                    i = Functions.GetLastModifiedArrayIndex(args);

                    // Example: AMPPRESETSELECT[2] set to 7 earlier left 7 in slot 2. This copies 7
                    // into slot 1, and the next line shows the cached name of preset 7.
                    AMPPRESETSELECTED_FB[1].Value = AMPPRESETSELECTED_FB[2].Value;
                    AMPPRESETSELECTEDNAME__DOLLAR___FB[1].UpdateValue(INTERN_PRESET_NAME__DOLLAR__[AMPPRESETSELECTED_FB[1].Value]);

                    // Only elements 1 and 2 exist, so these two cases cover every press; the
                    // promotion above happens for both.
                    switch (i)
                    {
                        case 1:
                            DXCLIENT.RclPreset(AMPPRESETSELECTED_FB[1].Value);
                            break;
                        case 2:
                            DXCLIENT.BackupRcl(AMPPRESETSELECTED_FB[1].Value, AMPPRESETSELECTED_FB[3].Value);
                            break;
                    }
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Handles changes on the three AMPPRESETSELECT inputs. Each writes its own selected slot
        /// and name. Only input 1 recalls right away; inputs 2 and 3 just stage values for
        /// AMPPRESETLOADSELECTED.
        /// </summary>
        private object AMPPRESETSELECT_OnChange_11(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext __context__ = SplusThreadStartCode(args);
                    ushort i = 0;
                    i = Functions.GetLastModifiedArrayIndex(args);

                    // The new value is stored in the matching AMPPRESETSELECTED_FB element, and
                    // that stored value then indexes the name cache.
                    AMPPRESETSELECTED_FB[i].Value = AMPPRESETSELECT[i].UshortValue;
                    AMPPRESETSELECTEDNAME__DOLLAR___FB[i].UpdateValue(INTERN_PRESET_NAME__DOLLAR__[AMPPRESETSELECTED_FB[i].Value]);

                    // Example: input 3 changing to 4 sets slot 3 to 4 and shows preset 4's name on
                    // name output 3, and nothing is sent to the device.
                    switch (i)
                    {
                        case 1:
                            DXCLIENT.RclPreset(AMPPRESETSELECT[1].UshortValue);
                            break;
                    }
                }
                catch (Exception e)
                {
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        // Main program
        public override object FunctionMain(object __obj__)
        {
            try
            {
                try
                {
                    // Main start-up. It runs once after the signals exist, configures DXCLIENT
                    // from the parameters, assigns the callbacks, then initializes the client and
                    // the enabled feature groups.
                    SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                    // Blocks until the base reports that initialization is complete, so the
                    // parameter values read below are set.
                    WaitForInitializationComplete();

                    // Not initialized as a parameter
                    ENABLE_CHANNEL_NUMBER = 4;

                    // Set Device GUID
                    DXCLIENT.SetDeviceGuid(AMPLIFIER_MODEL.Value);

                    // Set Device IP
                    DXCLIENT.IpAddress = IP_ADDRESS.ToString();
                    // The IP parameter is also echoed to a serial output so it can be shown.
                    IP_TEXT__DOLLAR___FB.UpdateValue((CrestronString)IP_ADDRESS);

                    // Enable Logging
                    if (ENABLE_LOGGING.Value != 0)
                    {
                        // The logging level is applied only when logging is enabled. Otherwise
                        // LOGGINGLEVEL is ignored.
                        DXCLIENT.LoggerEnable();
                        DXCLIENT.LoggerSetLogLevel(LOGGINGLEVEL.Value);
                    }

                    // Register function callback set - FEEDBACK Parameter
                    DXCLIENT.OnConnect = SP_ONCONNECT;               // Feedback for connected state
                    // All delegate assignments come before initialize() and the Init calls below,
                    // so every SP_ handler is already attached when the client starts producing
                    // feedback.
                    DXCLIENT.OnPower = SP_ONPOWER;                   // Feedback for power state

                    DXCLIENT.OnGenError = SP_ONGENERROR;             // Feedback for general error
                    DXCLIENT.OnDevError = SP_ONDEVERROR;             // Feedback for device error
                    DXCLIENT.OnDevErrorText = SP_ONDEVERRORTEXT;     // Feedback for device error text

                    DXCLIENT.OnAmpName = SP_ONAMPNAME;               // Feedback for amplifier name

                    // Channel
                    DXCLIENT.OnChannelGainA = SP_ONCHANNELGAINA;     // Feedback for gain of channel A
                    DXCLIENT.OnChannelGainB = SP_ONCHANNELGAINB;     // Feedback for gain of channel B
                    DXCLIENT.OnChannelGainC = SP_ONCHANNELGAINC;     // Feedback for gain of channel C
                    DXCLIENT.OnChannelGainD = SP_ONCHANNELGAIND;     // Feedback for gain of channel D

                    DXCLIENT.OnChannelMuteA = SP_ONCHANNELMUTEA;     // Feedback for mute of channel A
                    DXCLIENT.OnChannelMuteB = SP_ONCHANNELMUTEB;     // Feedback for mute of channel B
                    DXCLIENT.OnChannelMuteC = SP_ONCHANNELMUTEC;     // Feedback for mute of channel C
                    DXCLIENT.OnChannelMuteD = SP_ONCHANNELMUTED;     // Feedback for mute of channel D

                    DXCLIENT.OnChannelNameA = SP_ONCHANNELNAMEA;     // Feedback for name of channel A
                    DXCLIENT.OnChannelNameB = SP_ONCHANNELNAMEB;     // Feedback for name of channel B
                    DXCLIENT.OnChannelNameC = SP_ONCHANNELNAMEC;     // Feedback for name of channel C
                    DXCLIENT.OnChannelNameD = SP_ONCHANNELNAMED;     // Feedback for name of channel D

                    DXCLIENT.OnChannelErrorA = SP_ONCHANNELERRORA;   // Feedback for errors of channel A
                    DXCLIENT.OnChannelErrorB = SP_ONCHANNELERRORB;   // Feedback for errors of channel B
                    DXCLIENT.OnChannelErrorC = SP_ONCHANNELERRORC;   // Feedback for errors of channel C
                    DXCLIENT.OnChannelErrorD = SP_ONCHANNELERRORD;   // Feedback for errors of channel D

                    DXCLIENT.OnChannelErrorTextA = SP_ONCHANNELERRORTEXTA;   // Feedback for error text of channel A
                    DXCLIENT.OnChannelErrorTextB = SP_ONCHANNELERRORTEXTB;   // Feedback for error text of channel B
                    DXCLIENT.OnChannelErrorTextC = SP_ONCHANNELERRORTEXTC;   // Feedback for error text of channel C
                    DXCLIENT.OnChannelErrorTextD = SP_ONCHANNELERRORTEXTD;   // Feedback for error text of channel D

                    // LoadMonitoring
                    DXCLIENT.OnEnableLoadMonA = SP_ONENABLELOADMONA;
                    DXCLIENT.OnEnableLoadMonB = SP_ONENABLELOADMONB;
                    DXCLIENT.OnEnableLoadMonC = SP_ONENABLELOADMONC;
                    DXCLIENT.OnEnableLoadMonD = SP_ONENABLELOADMOND;

                    // Presets
                    DXCLIENT.OnPresetRcl = SP_ONPRESETRCL;           // Feedback for function call rcl (1 to 15)

                    // The number in each delegate name picks both the AMPPRESETNAME element and
                    // the cache slot its handler writes.
                    DXCLIENT.OnPresetName1 = SP_ONPRESETNAME1;       // Feedback for preset names (1 to 15)
                    DXCLIENT.OnPresetName2 = SP_ONPRESETNAME2;
                    DXCLIENT.OnPresetName3 = SP_ONPRESETNAME3;
                    DXCLIENT.OnPresetName4 = SP_ONPRESETNAME4;
                    DXCLIENT.OnPresetName5 = SP_ONPRESETNAME5;
                    DXCLIENT.OnPresetName6 = SP_ONPRESETNAME6;
                    DXCLIENT.OnPresetName7 = SP_ONPRESETNAME7;
                    DXCLIENT.OnPresetName8 = SP_ONPRESETNAME8;
                    DXCLIENT.OnPresetName9 = SP_ONPRESETNAME9;
                    DXCLIENT.OnPresetName10 = SP_ONPRESETNAME10;
                    DXCLIENT.OnPresetName11 = SP_ONPRESETNAME11;
                    DXCLIENT.OnPresetName12 = SP_ONPRESETNAME12;
                    DXCLIENT.OnPresetName13 = SP_ONPRESETNAME13;
                    DXCLIENT.OnPresetName14 = SP_ONPRESETNAME14;
                    DXCLIENT.OnPresetName15 = SP_ONPRESETNAME15;

                    // Validity callbacks 1 to 15 map one to one onto PRESETVALID_FB elements.
                    DXCLIENT.OnPresetValid1 = SP_ONPRESETVALID1;     // Feedback for valid preset (1 to 15)
                    DXCLIENT.OnPresetValid2 = SP_ONPRESETVALID2;
                    DXCLIENT.OnPresetValid3 = SP_ONPRESETVALID3;
                    DXCLIENT.OnPresetValid4 = SP_ONPRESETVALID4;
                    DXCLIENT.OnPresetValid5 = SP_ONPRESETVALID5;
                    DXCLIENT.OnPresetValid6 = SP_ONPRESETVALID6;
                    DXCLIENT.OnPresetValid7 = SP_ONPRESETVALID7;
                    DXCLIENT.OnPresetValid8 = SP_ONPRESETVALID8;
                    DXCLIENT.OnPresetValid9 = SP_ONPRESETVALID9;
                    DXCLIENT.OnPresetValid10 = SP_ONPRESETVALID10;
                    DXCLIENT.OnPresetValid11 = SP_ONPRESETVALID11;
                    DXCLIENT.OnPresetValid12 = SP_ONPRESETVALID12;
                    DXCLIENT.OnPresetValid13 = SP_ONPRESETVALID13;
                    DXCLIENT.OnPresetValid14 = SP_ONPRESETVALID14;
                    DXCLIENT.OnPresetValid15 = SP_ONPRESETVALID15;

                    // Reported as a short and passed to the digital output through a cast.
                    DXCLIENT.OnPresetModified = SP_ONPRESETMODIFIED; // Feedback for preset modified

                    // Input Monitoring
                    DXCLIENT.OnInputMonitoringA1 = SP_ONINPUTMONITORINGA1;
                    DXCLIENT.OnInputMonitoringA2 = SP_ONINPUTMONITORINGA2;
                    DXCLIENT.OnInputMonitoringA3 = SP_ONINPUTMONITORINGA3;
                    DXCLIENT.OnInputMonitoringA4 = SP_ONINPUTMONITORINGA4;

                    DXCLIENT.OnInputMonitoringD1 = SP_ONINPUTMONITORINGD1;
                    DXCLIENT.OnInputMonitoringD2 = SP_ONINPUTMONITORINGD2;
                    DXCLIENT.OnInputMonitoringD3 = SP_ONINPUTMONITORINGD3;
                    DXCLIENT.OnInputMonitoringD4 = SP_ONINPUTMONITORINGD4;

                    // PowerOk
                    DXCLIENT.OnPowerOk = SP_ONPOWEROK;

                    // Analog Input Error
                    DXCLIENT.OnInputMonitoring_Analog_Err_A1 = SP_ONINPUTMONITORING_ANALOG_ERR_A1;
                    DXCLIENT.OnInputMonitoring_Analog_Err_A2 = SP_ONINPUTMONITORING_ANALOG_ERR_A2;
                    DXCLIENT.OnInputMonitoring_Analog_Err_A3 = SP_ONINPUTMONITORING_ANALOG_ERR_A3;
                    DXCLIENT.OnInputMonitoring_Analog_Err_A4 = SP_ONINPUTMONITORING_ANALOG_ERR_A4;

                    // Digital Input Error
                    DXCLIENT.OnInputMonitoring_Digital_Err_D1 = SP_ONINPUTMONITORING_DIGITAL_ERR_D1;
                    DXCLIENT.OnInputMonitoring_Digital_Err_D2 = SP_ONINPUTMONITORING_DIGITAL_ERR_D2;
                    DXCLIENT.OnInputMonitoring_Digital_Err_D3 = SP_ONINPUTMONITORING_DIGITAL_ERR_D3;
                    DXCLIENT.OnInputMonitoring_Digital_Err_D4 = SP_ONINPUTMONITORING_DIGITAL_ERR_D4;

                    // Keep alive feature
                    DXCLIENT.OnKeepAllive = SP_ONKEEPALIVE;

                    // Channel Temperatur
                    DXCLIENT.OnChannelTemperaturA = SP_ONCHANNELTEMPERATURA;
                    // Temperature callbacks for channels B to D follow the same A=1 to D=4 mapping
                    // as the other channel callbacks.
                    DXCLIENT.OnChannelTemperaturB = SP_ONCHANNELTEMPERATURB;
                    DXCLIENT.OnChannelTemperaturC = SP_ONCHANNELTEMPERATURC;
                    DXCLIENT.OnChannelTemperaturD = SP_ONCHANNELTEMPERATURD;

                    // Initialize of device class
                    DXCLIENT.initialize();

                    // Get Amplifier informations such as model, serialnumber
                    DXCLIENT.InitDeviceObjects();

                    // Enable Channelcontrols
                    if (ENABLE_CHANNELCONTROL.Value != 0)
                    {
                        // These Init groups are gated by the same ENABLE_ flags that
                        // PROCESS_ON_CONNECT_FB uses for its Read and Monitor calls. A group left
                        // out here is left out on connect as well.
                        DXCLIENT.InitChannelMutes();
                        DXCLIENT.InitChannelGains();
                        DXCLIENT.InitChannelNames();
                        DXCLIENT.InitChannelErrors();
                        DXCLIENT.InitChannelErrorTexts();
                        DXCLIENT.InitChannelAmpTemperatures();
                    }

                    // Enable Load Control
                    if (ENABLE_LOAD_MONITORING.Value != 0)
                    {
                        // Load monitoring is initialized only when its parameter is set.
                        DXCLIENT.InitLoadMonitoring();
                    }

                    // Enable Ampresets
                    if (ENABLE_PRESETS.Value != 0)
                    {
                        // Presets are initialized only when ENABLE_PRESETS is set; the connect
                        // path uses the same flag to read and monitor all 15.
                        DXCLIENT.InitAmpPresets();
                    }

                    // Enable Input Monitoring
                    if (ENABLE_INPUT_MONITORING.Value != 0)
                    {
                        // Analog and digital input monitoring are both initialized under the one
                        // flag.
                        DXCLIENT.InitInputMonitoringAnalogs();
                        DXCLIENT.InitInputMonitoringDigitals();
                    }
                }
                catch (Exception e)
                {
                    // An exception anywhere above goes to the base handler, so steps after the
                    // failing one in this method do not run.
                    ObjectCatchHandler(e);
                }
            }
            finally
            {
                ObjectFinallyHandler();
            }
            // The incoming object is returned unchanged.
            return __obj__;
        }

        /// <summary>
        /// Builds the module's signals in memory. Each signal is created with its join number,
        /// registered in the base list for its kind, and array elements are stored 1-based. Input
        /// handlers are attached at the end, once every signal they touch exists.
        /// </summary>
        public override void LogosSplusInitialize()
        {
            // Created first and assigned to NVRAM only after the signal setup is complete.
            _SplusNVRAM = new SplusNVRAM(this);

            // Sixteen ASCII strings of capacity 30, so index 0 exists as well as preset numbers 1
            // to 15.
            INTERN_PRESET_NAME__DOLLAR__ = new CrestronString[16];
            for (uint i = 0; i < 16; i++)
            {
                INTERN_PRESET_NAME__DOLLAR__[i] = new CrestronString(CrestronStringEncoding.eEncodingASCII, 30, this);
            }

            // Button Inputs
            CONNECT = new DigitalInput(CONNECT__DigitalInput__, this);
            // Single inputs are registered under their own join number.
            m_DigitalInputList.Add(CONNECT__DigitalInput__, CONNECT);

            POWER = new DigitalInput(POWER__DigitalInput__, this);
            m_DigitalInputList.Add(POWER__DigitalInput__, POWER);

            MUTE = new InOutArray<DigitalInput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                // Element i + 1 gets join base + i; for example MUTE element 1 is join 2 and
                // element 4 is join 5. The base is also passed, tying the element to its array.
                MUTE[i + 1] = new DigitalInput(MUTE__DigitalInput__ + i, MUTE__DigitalInput__, this);
                m_DigitalInputList.Add(MUTE__DigitalInput__ + i, MUTE[i + 1]);
            }

            INPUTMONANALOG = new InOutArray<DigitalInput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                INPUTMONANALOG[i + 1] = new DigitalInput(INPUTMONANALOG__DigitalInput__ + i, INPUTMONANALOG__DigitalInput__, this);
                m_DigitalInputList.Add(INPUTMONANALOG__DigitalInput__ + i, INPUTMONANALOG[i + 1]);
            }

            INPUTMONDIGITAL = new InOutArray<DigitalInput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                INPUTMONDIGITAL[i + 1] = new DigitalInput(INPUTMONDIGITAL__DigitalInput__ + i, INPUTMONDIGITAL__DigitalInput__, this);
                m_DigitalInputList.Add(INPUTMONDIGITAL__DigitalInput__ + i, INPUTMONDIGITAL[i + 1]);
            }

            LOADMON = new InOutArray<DigitalInput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                LOADMON[i + 1] = new DigitalInput(LOADMON__DigitalInput__ + i, LOADMON__DigitalInput__, this);
                m_DigitalInputList.Add(LOADMON__DigitalInput__ + i, LOADMON[i + 1]);
            }

            // Fifteen presets give joins 18 to 32, which is why AMPPRESETBACKUPLOAD starts at 33.
            AMPPRESETLOAD = new InOutArray<DigitalInput>(15, this);
            for (uint i = 0; i < 15; i++)
            {
                AMPPRESETLOAD[i + 1] = new DigitalInput(AMPPRESETLOAD__DigitalInput__ + i, AMPPRESETLOAD__DigitalInput__, this);
                m_DigitalInputList.Add(AMPPRESETLOAD__DigitalInput__ + i, AMPPRESETLOAD[i + 1]);
            }

            AMPPRESETBACKUPLOAD = new InOutArray<DigitalInput>(15, this);
            for (uint i = 0; i < 15; i++)
            {
                AMPPRESETBACKUPLOAD[i + 1] = new DigitalInput(AMPPRESETBACKUPLOAD__DigitalInput__ + i, AMPPRESETBACKUPLOAD__DigitalInput__, this);
                m_DigitalInputList.Add(AMPPRESETBACKUPLOAD__DigitalInput__ + i, AMPPRESETBACKUPLOAD[i + 1]);
            }

            // Two elements at joins 48 and 49, matching the two cases in
            // AMPPRESETLOADSELECTED_OnPush_10.
            AMPPRESETLOADSELECTED = new InOutArray<DigitalInput>(2, this);
            for (uint i = 0; i < 2; i++)
            {
                AMPPRESETLOADSELECTED[i + 1] = new DigitalInput(AMPPRESETLOADSELECTED__DigitalInput__ + i, AMPPRESETLOADSELECTED__DigitalInput__, this);
                m_DigitalInputList.Add(AMPPRESETLOADSELECTED__DigitalInput__ + i, AMPPRESETLOADSELECTED[i + 1]);
            }

            // Button Outputs
            CONNECT_FB = new DigitalOutput(CONNECT_FB__DigitalOutput__, this);
            m_DigitalOutputList.Add(CONNECT_FB__DigitalOutput__, CONNECT_FB);

            ISCONNECTED_FB = new DigitalOutput(ISCONNECTED_FB__DigitalOutput__, this);
            m_DigitalOutputList.Add(ISCONNECTED_FB__DigitalOutput__, ISCONNECTED_FB);

            GENERALERROR_FB = new DigitalOutput(GENERALERROR_FB__DigitalOutput__, this);
            m_DigitalOutputList.Add(GENERALERROR_FB__DigitalOutput__, GENERALERROR_FB);

            DEVICEERROR_FB = new DigitalOutput(DEVICEERROR_FB__DigitalOutput__, this);
            m_DigitalOutputList.Add(DEVICEERROR_FB__DigitalOutput__, DEVICEERROR_FB);

            AMPPRESETMODIFIED_FB = new DigitalOutput(AMPPRESETMODIFIED_FB__DigitalOutput__, this);
            m_DigitalOutputList.Add(AMPPRESETMODIFIED_FB__DigitalOutput__, AMPPRESETMODIFIED_FB);

            KEEPALIVE_FB = new DigitalOutput(KEEPALIVE_FB__DigitalOutput__, this);
            m_DigitalOutputList.Add(KEEPALIVE_FB__DigitalOutput__, KEEPALIVE_FB);

            POWER_FB = new DigitalOutput(POWER_FB__DigitalOutput__, this);
            m_DigitalOutputList.Add(POWER_FB__DigitalOutput__, POWER_FB);

            POWEROK_FB = new DigitalOutput(POWEROK_FB__DigitalOutput__, this);
            m_DigitalOutputList.Add(POWEROK_FB__DigitalOutput__, POWEROK_FB);

            MUTE_FB = new InOutArray<DigitalOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                // Output elements take only their own join number: base plus offset, 8 to 11 here.
                MUTE_FB[i + 1] = new DigitalOutput(MUTE_FB__DigitalOutput__ + i, this);
                m_DigitalOutputList.Add(MUTE_FB__DigitalOutput__ + i, MUTE_FB[i + 1]);
            }

            CHANNELERROR_FB = new InOutArray<DigitalOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                CHANNELERROR_FB[i + 1] = new DigitalOutput(CHANNELERROR_FB__DigitalOutput__ + i, this);
                m_DigitalOutputList.Add(CHANNELERROR_FB__DigitalOutput__ + i, CHANNELERROR_FB[i + 1]);
            }

            INPUTMONANALOG_FB = new InOutArray<DigitalOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                INPUTMONANALOG_FB[i + 1] = new DigitalOutput(INPUTMONANALOG_FB__DigitalOutput__ + i, this);
                m_DigitalOutputList.Add(INPUTMONANALOG_FB__DigitalOutput__ + i, INPUTMONANALOG_FB[i + 1]);
            }

            INPUTMONDIGITAL_FB = new InOutArray<DigitalOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                INPUTMONDIGITAL_FB[i + 1] = new DigitalOutput(INPUTMONDIGITAL_FB__DigitalOutput__ + i, this);
                m_DigitalOutputList.Add(INPUTMONDIGITAL_FB__DigitalOutput__ + i, INPUTMONDIGITAL_FB[i + 1]);
            }

            INPUTMONITORINGANALOGERR_FB = new InOutArray<DigitalOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                INPUTMONITORINGANALOGERR_FB[i + 1] = new DigitalOutput(INPUTMONITORINGANALOGERR_FB__DigitalOutput__ + i, this);
                m_DigitalOutputList.Add(INPUTMONITORINGANALOGERR_FB__DigitalOutput__ + i, INPUTMONITORINGANALOGERR_FB[i + 1]);
            }

            INPUTMONITORINGDIGITALERR_FB = new InOutArray<DigitalOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                INPUTMONITORINGDIGITALERR_FB[i + 1] = new DigitalOutput(INPUTMONITORINGDIGITALERR_FB__DigitalOutput__ + i, this);
                m_DigitalOutputList.Add(INPUTMONITORINGDIGITALERR_FB__DigitalOutput__ + i, INPUTMONITORINGDIGITALERR_FB[i + 1]);
            }

            LOADMON_FB = new InOutArray<DigitalOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                LOADMON_FB[i + 1] = new DigitalOutput(LOADMON_FB__DigitalOutput__ + i, this);
                m_DigitalOutputList.Add(LOADMON_FB__DigitalOutput__ + i, LOADMON_FB[i + 1]);
            }

            // Fifteen outputs from join 36, matching the fifteen validity callbacks.
            PRESETVALID_FB = new InOutArray<DigitalOutput>(15, this);
            for (uint i = 0; i < 15; i++)
            {
                PRESETVALID_FB[i + 1] = new DigitalOutput(PRESETVALID_FB__DigitalOutput__ + i, this);
                m_DigitalOutputList.Add(PRESETVALID_FB__DigitalOutput__ + i, PRESETVALID_FB[i + 1]);
            }

            // Analog Inputs
            AMPPRESETSELECT = new InOutArray<AnalogInput>(3, this);
            for (uint i = 0; i < 3; i++)
            {
                // Three select inputs at joins 0 to 2. Element index i + 1 is the value
                // GetLastModifiedArrayIndex later reports.
                AMPPRESETSELECT[i + 1] = new AnalogInput(AMPPRESETSELECT__AnalogSerialInput__ + i, AMPPRESETSELECT__AnalogSerialInput__, this);
                m_AnalogInputList.Add(AMPPRESETSELECT__AnalogSerialInput__ + i, AMPPRESETSELECT[i + 1]);
            }

            GAIN = new InOutArray<AnalogInput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                GAIN[i + 1] = new AnalogInput(GAIN__AnalogSerialInput__ + i, GAIN__AnalogSerialInput__, this);
                m_AnalogInputList.Add(GAIN__AnalogSerialInput__ + i, GAIN[i + 1]);
            }

            // Analog Outputs
            AMPPRESETSELECTED_FB = new InOutArray<AnalogOutput>(3, this);
            for (uint i = 0; i < 3; i++)
            {
                // Three selected-preset outputs at 15 to 17. Element 1 is the active preset;
                // elements 2 and 3 are staged values.
                AMPPRESETSELECTED_FB[i + 1] = new AnalogOutput(AMPPRESETSELECTED_FB__AnalogSerialOutput__ + i, this);
                m_AnalogOutputList.Add(AMPPRESETSELECTED_FB__AnalogSerialOutput__ + i, AMPPRESETSELECTED_FB[i + 1]);
            }

            GAIN_FB = new InOutArray<AnalogOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                GAIN_FB[i + 1] = new AnalogOutput(GAIN_FB__AnalogSerialOutput__ + i, this);
                m_AnalogOutputList.Add(GAIN_FB__AnalogSerialOutput__ + i, GAIN_FB[i + 1]);
            }

            CHANNELTEMPERATUR_FB = new InOutArray<AnalogOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                CHANNELTEMPERATUR_FB[i + 1] = new AnalogOutput(CHANNELTEMPERATUR_FB__AnalogSerialOutput__ + i, this);
                m_AnalogOutputList.Add(CHANNELTEMPERATUR_FB__AnalogSerialOutput__ + i, CHANNELTEMPERATUR_FB[i + 1]);
            }

            // Serial Outputs
            DEVICENAME__DOLLAR___FB = new StringOutput(DEVICENAME__DOLLAR___FB__AnalogSerialOutput__, this);
            m_StringOutputList.Add(DEVICENAME__DOLLAR___FB__AnalogSerialOutput__, DEVICENAME__DOLLAR___FB);

            DEVICEERRORTEXT__DOLLAR___FB = new StringOutput(DEVICEERRORTEXT__DOLLAR___FB__AnalogSerialOutput__, this);
            m_StringOutputList.Add(DEVICEERRORTEXT__DOLLAR___FB__AnalogSerialOutput__, DEVICEERRORTEXT__DOLLAR___FB);

            IP_TEXT__DOLLAR___FB = new StringOutput(IP_TEXT__DOLLAR___FB__AnalogSerialOutput__, this);
            m_StringOutputList.Add(IP_TEXT__DOLLAR___FB__AnalogSerialOutput__, IP_TEXT__DOLLAR___FB);

            DEBUG__DOLLAR___FB = new StringOutput(DEBUG__DOLLAR___FB__AnalogSerialOutput__, this);
            m_StringOutputList.Add(DEBUG__DOLLAR___FB__AnalogSerialOutput__, DEBUG__DOLLAR___FB);

            CHANNELERRORTEXT__DOLLAR___FB = new InOutArray<StringOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                CHANNELERRORTEXT__DOLLAR___FB[i + 1] = new StringOutput(CHANNELERRORTEXT__DOLLAR___FB__AnalogSerialOutput__ + i, this);
                m_StringOutputList.Add(CHANNELERRORTEXT__DOLLAR___FB__AnalogSerialOutput__ + i, CHANNELERRORTEXT__DOLLAR___FB[i + 1]);
            }

            CHANNELNAMETEXT__DOLLAR___FB = new InOutArray<StringOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                CHANNELNAMETEXT__DOLLAR___FB[i + 1] = new StringOutput(CHANNELNAMETEXT__DOLLAR___FB__AnalogSerialOutput__ + i, this);
                m_StringOutputList.Add(CHANNELNAMETEXT__DOLLAR___FB__AnalogSerialOutput__ + i, CHANNELNAMETEXT__DOLLAR___FB[i + 1]);
            }

            // Three name outputs, parallel to the three AMPPRESETSELECTED_FB elements.
            AMPPRESETSELECTEDNAME__DOLLAR___FB = new InOutArray<StringOutput>(3, this);
            for (uint i = 0; i < 3; i++)
            {
                AMPPRESETSELECTEDNAME__DOLLAR___FB[i + 1] = new StringOutput(AMPPRESETSELECTEDNAME__DOLLAR___FB__AnalogSerialOutput__ + i, this);
                m_StringOutputList.Add(AMPPRESETSELECTEDNAME__DOLLAR___FB__AnalogSerialOutput__ + i, AMPPRESETSELECTEDNAME__DOLLAR___FB[i + 1]);
            }

            // Fifteen name outputs at 18 to 32, written by the preset name callbacks.
            AMPPRESETNAME__DOLLAR___FB = new InOutArray<StringOutput>(15, this);
            for (uint i = 0; i < 15; i++)
            {
                AMPPRESETNAME__DOLLAR___FB[i + 1] = new StringOutput(AMPPRESETNAME__DOLLAR___FB__AnalogSerialOutput__ + i, this);
                m_StringOutputList.Add(AMPPRESETNAME__DOLLAR___FB__AnalogSerialOutput__ + i, AMPPRESETNAME__DOLLAR___FB[i + 1]);
            }

            GAINTEXT_FB = new InOutArray<StringOutput>(4, this);
            for (uint i = 0; i < 4; i++)
            {
                GAINTEXT_FB[i + 1] = new StringOutput(GAINTEXT_FB__AnalogSerialOutput__ + i, this);
                m_StringOutputList.Add(GAINTEXT_FB__AnalogSerialOutput__ + i, GAINTEXT_FB[i + 1]);
            }

            // Parameters
            ENABLE_CHANNELCONTROL = new UShortParameter(ENABLE_CHANNELCONTROL__Parameter__, this);
            // Parameters are registered like signals, keyed by their parameter number.
            m_ParameterList.Add(ENABLE_CHANNELCONTROL__Parameter__, ENABLE_CHANNELCONTROL);

            ENABLE_LOAD_MONITORING = new UShortParameter(ENABLE_LOAD_MONITORING__Parameter__, this);
            m_ParameterList.Add(ENABLE_LOAD_MONITORING__Parameter__, ENABLE_LOAD_MONITORING);

            ENABLE_PRESETS = new UShortParameter(ENABLE_PRESETS__Parameter__, this);
            m_ParameterList.Add(ENABLE_PRESETS__Parameter__, ENABLE_PRESETS);

            ENABLE_INPUT_MONITORING = new UShortParameter(ENABLE_INPUT_MONITORING__Parameter__, this);
            m_ParameterList.Add(ENABLE_INPUT_MONITORING__Parameter__, ENABLE_INPUT_MONITORING);

            ENABLE_KEEPALIVE = new UShortParameter(ENABLE_KEEPALIVE__Parameter__, this);
            m_ParameterList.Add(ENABLE_KEEPALIVE__Parameter__, ENABLE_KEEPALIVE);

            ENABLE_LOGGING = new UShortParameter(ENABLE_LOGGING__Parameter__, this);
            m_ParameterList.Add(ENABLE_LOGGING__Parameter__, ENABLE_LOGGING);

            LOGGINGLEVEL = new UShortParameter(LOGGINGLEVEL__Parameter__, this);
            m_ParameterList.Add(LOGGINGLEVEL__Parameter__, LOGGINGLEVEL);

            // A UIntParameter, since its value goes to SetDeviceGuid rather than acting as a flag.
            AMPLIFIER_MODEL = new UIntParameter(AMPLIFIER_MODEL__Parameter__, this);
            m_ParameterList.Add(AMPLIFIER_MODEL__Parameter__, AMPLIFIER_MODEL);

            // The only string parameter; FunctionMain reads it as text for the client and the IP
            // output.
            IP_ADDRESS = new StringParameter(IP_ADDRESS__Parameter__, this);
            m_ParameterList.Add(IP_ADDRESS__Parameter__, IP_ADDRESS);

            // Waits
            __SPLS_TMPVAR__WAITLABEL_0___Callback = new WaitFunction(__SPLS_TMPVAR__WAITLABEL_0___CallbackFn);
            // Both wait delegates exist before any handler that could schedule them is attached
            // below.
            __SPLS_TMPVAR__WAITLABEL_1___Callback = new WaitFunction(__SPLS_TMPVAR__WAITLABEL_1___CallbackFn);

            // Event handlers
            CONNECT.OnDigitalPush.Add(new InputChangeHandlerWrapper(CONNECT_OnPush_0, false));
            // CONNECT is the only input with a release handler; releasing it disconnects.
            CONNECT.OnDigitalRelease.Add(new InputChangeHandlerWrapper(CONNECT_OnRelease_1, false));
            POWER.OnDigitalPush.Add(new InputChangeHandlerWrapper(POWER_OnPush_2, false));

            for (uint i = 0; i < 4; i++)
            {
                // All four elements share one handler, which finds the pressed channel through
                // GetLastModifiedArrayIndex.
                MUTE[i + 1].OnDigitalPush.Add(new InputChangeHandlerWrapper(MUTE_OnPush_3, false));
            }

            for (uint i = 0; i < 4; i++)
            {
                // Gain reacts to analog change rather than push, so every value change is snapped
                // and sent.
                GAIN[i + 1].OnAnalogChange.Add(new InputChangeHandlerWrapper(GAIN_OnChange_4, false));
            }

            for (uint i = 0; i < 4; i++)
            {
                INPUTMONANALOG[i + 1].OnDigitalPush.Add(new InputChangeHandlerWrapper(INPUTMONANALOG_OnPush_5, false));
            }

            for (uint i = 0; i < 4; i++)
            {
                INPUTMONDIGITAL[i + 1].OnDigitalPush.Add(new InputChangeHandlerWrapper(INPUTMONDIGITAL_OnPush_6, false));
            }

            for (uint i = 0; i < 4; i++)
            {
                LOADMON[i + 1].OnDigitalPush.Add(new InputChangeHandlerWrapper(LOADMON_OnPush_7, false));
            }

            // The fifteen preset load inputs share AMPPRESETLOAD_OnPush_8, which takes the preset
            // number from the element index.
            for (uint i = 0; i < 15; i++)
            {
                AMPPRESETLOAD[i + 1].OnDigitalPush.Add(new InputChangeHandlerWrapper(AMPPRESETLOAD_OnPush_8, false));
            }

            for (uint i = 0; i < 15; i++)
            {
                AMPPRESETBACKUPLOAD[i + 1].OnDigitalPush.Add(new InputChangeHandlerWrapper(AMPPRESETBACKUPLOAD_OnPush_9, false));
            }

            for (uint i = 0; i < 2; i++)
            {
                AMPPRESETLOADSELECTED[i + 1].OnDigitalPush.Add(new InputChangeHandlerWrapper(AMPPRESETLOADSELECTED_OnPush_10, false));
            }

            // All three select inputs share one handler; it decides by index whether to recall
            // immediately.
            for (uint i = 0; i < 3; i++)
            {
                AMPPRESETSELECT[i + 1].OnAnalogChange.Add(new InputChangeHandlerWrapper(AMPPRESETSELECT_OnChange_11, false));
            }

            // SplusNVRAM declares no fields, so this populates an empty attribute list.
            _SplusNVRAM.PopulateCustomAttributeList(true);

            // Handed to the base property after population.
            NVRAM = _SplusNVRAM;
        }

        /// <summary>
        /// Creates the device client that FunctionMain configures and every handler and callback
        /// uses.
        /// </summary>
        public override void LogosSimplSharpInitialize()
        {
            // A new client per module instance, so separate instances never share device state.
            DXCLIENT = new ocaDxDevice();
        }

        /// <summary>
        /// Passes its arguments to the SplusObject base; all setup happens in the initialize
        /// overrides and FunctionMain.
        /// </summary>
        public UserModuleClass_GALRIDOR(string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType)
            : base(InstanceName, ReferenceID, nEncodingType)
        {
        }

        /// <summary>
        /// Returns 1 for null and 0 otherwise, as an int.
        /// </summary>
        public int IsNull(object obj)
        {
            return (obj == null) ? 1 : 0;
        }

        /// <summary>
        /// Static, so one lock object is shared by every instance of this module in the process.
        /// </summary>
        private static CCriticalSection g_criticalSection = new CCriticalSection();

        /// <summary>
        /// Declares no members. It exists so the base NVRAM property has an object to hold.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
            public SplusNVRAM(SplusObject __caller__) : base(__caller__)
            {
            }
        }

        /// <summary>
        /// Wraps CEvent so each bool result becomes an int, 1 for true and 0 for false.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__()
            {
            }

            /// <summary>
            /// Passes straight through to the base.
            /// </summary>
            public void Close()
            {
                base.Close();
            }

            public int Reset()
            {
                // true maps to 1 and false to 0; the same rule holds for Set and Wait.
                return base.Reset() ? 1 : 0;
            }

            public int Set()
            {
                return base.Set() ? 1 : 0;
            }

            /// <summary>
            /// The timeout goes to the base unchanged; a false result, whatever its cause, comes
            /// back as 0.
            /// </summary>
            public int Wait(int timeOutInMs)
            {
                return base.Wait(timeOutInMs) ? 1 : 0;
            }
        }

        /// <summary>
        /// Wraps CMutex in the same way: bool results become 1 or 0.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__()
            {
            }

            public void Close()
            {
                base.Close();
            }

            public void ReleaseMutex()
            {
                base.ReleaseMutex();
            }

            public int WaitForMutex()
            {
                // 1 when the base wait reports success, 0 otherwise.
                return base.WaitForMutex() ? 1 : 0;
            }
        }
    }
}
