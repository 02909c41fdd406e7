/*
 * Presents a device with four channels, four inputs per monitoring group and fifteen presets as
 * OcaLib proxy objects, each bound to an ono looked up from m_device. The host program exposes
 * Set, Monitor and Read calls for these objects and receives values through public callback
 * delegates. First select a device with SetDeviceGuid or SetDeviceType, which also copies that
 * device's port into the inherited Port. Then call initOca to build the proxies against the
 * inherited m_ocpManager. Proxy callbacks land in the On_ methods, which forward to whichever
 * delegate the host has assigned. Channel, input and preset numbers are 1-based and
 * bounds-checked, and a proxy whose ono is zero is never built, so calls aimed at it do nothing.
 */
using System;
using Crestron.SimplSharp;

namespace Oca_Dx_Control
{
	/// <summary>
	/// Port and m_ocpManager come from ocaDxConnection. Every proxy created here receives that same
	/// m_ocpManager field by reference, so all of them are tied to the base class's manager.
	/// </summary>
	public class ocaDxDevice : ocaDxConnection
	{   
		/// <summary>
		/// Channel error-text proxies, indexed 0 to 3 for channels 1 to 4 (A to D).
		/// InitChannelErrorTexts builds them, and they stay null when m_device reports a zero ono
		/// for them.
		/// </summary>
		private OcaLib.OcaStringActuator[] m_ocaChannelErrorTexts =	new OcaLib.OcaStringActuator[4];
        /// <summary>
        /// Enable switches for the input-monitoring groups, one per input 1 to 4. Unlike the
        /// channel proxies, these put input+1 in the second setOno position and leave the third at
        /// 0.
        /// </summary>
        private OcaLib.OcaSwitch[] m_ocaInputMonAnalogs = new OcaLib.OcaSwitch[4];
        private OcaLib.OcaSwitch[] m_ocaInputMonDigitals = new OcaLib.OcaSwitch[4];
        private OcaLib.OcaSwitch[] m_ocaInputMonDantes  = new OcaLib.OcaSwitch[4];
        /// <summary>
        /// Per-channel temperature proxies. InitChannelAmpTemperatures wires their callbacks, which
        /// deliver a short to OnChannelTemperaturA to D.
        /// </summary>
        private OcaLib.OcaTemperatureSensor[]		m_chStatus_AmpTemeratures=new OcaLib.OcaTemperatureSensor[4];

        
        //===============================================
        //Handle Devices
        private Oca_Device_Ono.OcaDeviceType m_device;
        /// <summary>
        /// Selects the device by GUID. The first call constructs m_device from the GUID, and later
        /// calls re-select on the same instance, so later ono lookups use the new device. Proxies
        /// already built keep the onos they were given; initOca must run again to rebind them.
        /// </summary>
        public void SetDeviceGuid(uint deviceGuid)
        { 
            if (m_device == null) m_device = new Oca_Device_Ono.OcaDeviceType(deviceGuid);
            else m_device.SetDeviceByGuid(deviceGuid);
            // Port is overwritten with whatever m_device reports after the selection, so any port
            // set earlier through SetDeviceSpecialPort is replaced here.
            Port = m_device.GetDevicePort();
        }
        /// <summary>
        /// Works like SetDeviceGuid but selects by a type string. Both branches end in
        /// SetDeviceByString; the first call only adds construction with the parameterless
        /// constructor.
        /// </summary>
        public void SetDeviceType(String type)
        {
            if (m_device == null)
            {
                // The parameterless constructor is used here because the selection is made by
                // string on the next line, not by GUID.
                m_device = new Oca_Device_Ono.OcaDeviceType();
                m_device.SetDeviceByString(type);
            }
            else m_device.SetDeviceByString(type);
            Port = m_device.GetDevicePort();
        }
        /// <summary>
        /// Requires a prior SetDeviceGuid or SetDeviceType, because m_device is dereferenced with
        /// no null check.
        /// </summary>
        public void SetDeviceSpecialPort(int port)
        {
            m_device.SetDevicePort(port);
            // Port is read back from m_device instead of being assigned the argument, so Port
            // always mirrors what m_device holds after the call.
            Port = m_device.GetDevicePort();
        }
        //===============================================
        
        //Signature
        #region Signature
        // signature
        #region OnPower
        public delegate void signature_OnPower(ushort Dx_Val);
        /// <summary>
        /// The host assigns each delegate property in this region, and any of them may stay null.
        /// The matching On_ method checks for null, so a value reported while no delegate is set is
        /// dropped.
        /// </summary>
        public signature_OnPower OnPower { get; set; }
        /// <summary>
        /// SwitchCallback of m_settings_PwrOn. Like the other On_ methods it passes the value on
        /// unchanged; the exceptions are On_PresetModified, which casts, and the string forwarders,
        /// which convert.
        /// </summary>
        public void On_Power(ushort state)
        {
            if (OnPower != null) OnPower(state);
        }
        #endregion
        #region OnPowerOk
        public delegate void signature_OnPowerOk(ushort Dx_Val);
        public signature_OnPowerOk OnPowerOk { get; set; }
        /// <summary>
        /// BooleanSensorCallback of m_status_PwrOk. The ushort is whatever that sensor hands its
        /// callback.
        /// </summary>
        public void On_PowerOk(ushort state)
        {
            if (OnPowerOk != null) OnPowerOk(state);
        }
        #endregion
        #region OnAmpName
        public delegate void signature_OnAmpName(SimplSharpString Dx_Text);
        public signature_OnAmpName OnAmpName { get; set; }
        /// <summary>
        /// The string argument goes to a delegate that takes SimplSharpString, so this call depends
        /// on the implicit conversion from string that SimplSharpString provides. The same holds
        /// for every string forwarder below.
        /// </summary>
        public void On_AmpName(string text)
        {
            if (OnAmpName != null) OnAmpName(text);
        }
        #endregion
        #region OnGenError
        public delegate void signature_OnGenError(ushort Dx_Val);
        public signature_OnGenError OnGenError { get; set; }
        /// <summary>
        /// Raised through m_error_GnrlErr's BooleanSensorCallback, and only when InitDeviceObjects
        /// found a nonzero general-error ono.
        /// </summary>
        public void On_GenError(ushort state)
        {
            if (OnGenError != null) OnGenError(state);
        }
        #endregion
        #region OnDevError
        public delegate void signature_OnDevError(ushort Dx_Val);
        public signature_OnDevError OnDevError { get; set; }
        /// <summary>
        /// Raised through m_error_DeviceErr. This is separate from the general error above and has
        /// its own ono and its own Monitor and Read calls.
        /// </summary>
        public void On_DevError(ushort state)
        {
            if (OnDevError != null) OnDevError(state);
        }
        #endregion
        #region OnDevErrorText
        public delegate void signature_OnDevErrorText(SimplSharpString Dx_Text);
        public signature_OnDevErrorText OnDevErrorText { get; set; }
        /// <summary>
        /// Fed by m_error_ErrorText, an OcaStringSensor, whereas the per-channel error texts below
        /// come from OcaStringActuator proxies.
        /// </summary>
        public void On_DevErrorText(string text)
        {
            if (OnDevErrorText != null) OnDevErrorText(text);
        }
        #endregion
        #region OnChannelMuteA
        /// <summary>
        /// All four channel mute properties share this delegate type. InitChannelMutes wires array
        /// index 0 to A through index 3 to D, so channel 1 reports on A and channel 4 on D.
        /// </summary>
        public delegate void signature_OnChannelMute(ushort Dx_Val); 
        public signature_OnChannelMute OnChannelMuteA { get; set; }
        public void On_ChannelMuteA(ushort state)
        {
            if (OnChannelMuteA != null) OnChannelMuteA(state);
        }
        #endregion
        #region OnChannelMuteB
        public signature_OnChannelMute OnChannelMuteB { get; set; }
        public void On_ChannelMuteB(ushort state)
        {
            if (OnChannelMuteB != null) OnChannelMuteB(state);
        }
        #endregion
        #region OnChannelMuteC
        public signature_OnChannelMute OnChannelMuteC { get; set; }
        public void On_ChannelMuteC(ushort state)
        {
            if (OnChannelMuteC != null) OnChannelMuteC(state);
        }
        #endregion
        #region OnChannelMuteD
        public signature_OnChannelMute OnChannelMuteD { get; set; }
        public void On_ChannelMuteD(ushort state)
        {
            if (OnChannelMuteD != null) OnChannelMuteD(state);
        }
        #endregion
        #region OnChannelGainA
        /// <summary>
        /// Gain delegates carry a signed short, the same type SetChannelGain writes to the OcaGain
        /// proxy. No scaling is applied anywhere in this class.
        /// </summary>
        public delegate void signature_OnChannelGain(short Dx_Val);
        public signature_OnChannelGain OnChannelGainA { get; set; }
        public void On_ChannelGainA(short value)
        {
            if (OnChannelGainA != null) OnChannelGainA(value);
        }
        #endregion
        #region OnChannelGainB
        public signature_OnChannelGain OnChannelGainB { get; set; }
        public void On_ChannelGainB(short value)
        {
            if (OnChannelGainB != null) OnChannelGainB(value);
        }
        #endregion
        #region OnChannelGainC
        public signature_OnChannelGain OnChannelGainC { get; set; }
        public void On_ChannelGainC(short value)
        {
            if (OnChannelGainC != null) OnChannelGainC(value);
        }
        #endregion
        #region OnChannelGainD
        public signature_OnChannelGain OnChannelGainD { get; set; }
        public void On_ChannelGainD(short value)
        {
            if (OnChannelGainD != null) OnChannelGainD(value);
        }
        #endregion
        #region OnChannelNameA
        /// <summary>
        /// Channel name delegates for A to D. Their values come from the m_ocaChannelNames proxies
        /// that InitChannelNames builds.
        /// </summary>
        public delegate void signature_OnChannelName(SimplSharpString Dx_Text);
        public signature_OnChannelName OnChannelNameA { get; set; }
        public void On_ChannelNameA(string value)
        {
            if (OnChannelNameA != null) OnChannelNameA(value);
        }
        #endregion
        #region OnChannelNameB
        public signature_OnChannelName OnChannelNameB { get; set; }
        public void On_ChannelNameB(string value)
        {
            if (OnChannelNameB != null) OnChannelNameB(value);
        }
        #endregion
        #region OnChannelNameC
        public signature_OnChannelName OnChannelNameC { get; set; }
        public void On_ChannelNameC(string value)
        {
            if (OnChannelNameC != null) OnChannelNameC(value);
        }
        #endregion
        #region OnChannelNameD
        public signature_OnChannelName OnChannelNameD { get; set; }
        public void On_ChannelNameD(string value)
        {
            if (OnChannelNameD != null) OnChannelNameD(value);
        }
        #endregion
        #region OnChannelErrorA
        /// <summary>
        /// Channel error delegates, raised by the m_ocaChannelErrors sensors. Index 0 reports on A,
        /// index 3 on D.
        /// </summary>
        public delegate void signature_OnChannelError(ushort Dx_Val); 
        public signature_OnChannelError OnChannelErrorA { get; set; }
        public void On_ChannelErrorA(ushort state)
        {
            if (OnChannelErrorA != null) OnChannelErrorA(state);
        }
        #endregion
        #region OnChannelErrorB
        public signature_OnChannelError OnChannelErrorB { get; set; }
        public void On_ChannelErrorB(ushort state)
        {
            if (OnChannelErrorB != null) OnChannelErrorB(state);
        }
        #endregion
        #region OnChannelErrorC
        public signature_OnChannelError OnChannelErrorC { get; set; }
        public void On_ChannelErrorC(ushort state)
        {
            if (OnChannelErrorC != null) OnChannelErrorC(state);
        }
        #endregion
        #region OnChannelErrorD
        public signature_OnChannelError OnChannelErrorD { get; set; }
        public void On_ChannelErrorD(ushort state)
        {
            if (OnChannelErrorD != null) OnChannelErrorD(state);
        }
        #endregion
        #region OnChannelErrorTextA
        /// <summary>
        /// Error-text delegates per channel, fed by the m_ocaChannelErrorTexts proxies in the same
        /// A to D order.
        /// </summary>
        public delegate void signature_OnChannelErrorText(SimplSharpString Dx_Text);
        public signature_OnChannelErrorText OnChannelErrorTextA { get; set; }
        public void On_ChannelErrorTextA(string value)
        {
            if (OnChannelErrorTextA != null) OnChannelErrorTextA(value);
        }
        #endregion
        #region OnChannelErrorTextB
        public signature_OnChannelErrorText OnChannelErrorTextB { get; set; }
        public void On_ChannelErrorTextB(string value)
        {
            if (OnChannelErrorTextB != null) OnChannelErrorTextB(value);
        }
        #endregion
        #region OnChannelErrorTextC
        public signature_OnChannelErrorText OnChannelErrorTextC { get; set; }
        public void On_ChannelErrorTextC(string value)
        {
            if (OnChannelErrorTextC != null) OnChannelErrorTextC(value);
        }
        #endregion
        #region OnChannelErrorTextD
        public signature_OnChannelErrorText OnChannelErrorTextD { get; set; }
        public void On_ChannelErrorTextD(string value)
        {
            if (OnChannelErrorTextD != null) OnChannelErrorTextD(value);
        }
        #endregion
        #region OnChannelTemperaturA
        /// <summary>
        /// Temperature values arrive as short from the OcaTemperatureSensor proxies and are
        /// forwarded without conversion.
        /// </summary>
        public delegate void signatur_OnChannelTemperatur(short val);
        public signatur_OnChannelTemperatur OnChannelTemperaturA { get; set; }
        public void On_ChannelTemperaturA(short value)
        {
            if (OnChannelTemperaturA != null) OnChannelTemperaturA(value);
        }
        #endregion
        #region OnChannelTemperaturB
        public signatur_OnChannelTemperatur OnChannelTemperaturB { get; set; }
        public void On_ChannelTemperaturB(short value)
        {
            if (OnChannelTemperaturB != null) OnChannelTemperaturB(value);
        }
        #endregion
        #region OnChannelTemperaturC
        public signatur_OnChannelTemperatur OnChannelTemperaturC { get; set; }
        public void On_ChannelTemperaturC(short value)
        {
            if (OnChannelTemperaturC != null) OnChannelTemperaturC(value);
        }
        #endregion
        #region OnChannelTemperaturD
        public signatur_OnChannelTemperatur OnChannelTemperaturD { get; set; }
        public void On_ChannelTemperaturD(short value)
        {
            if (OnChannelTemperaturD != null) OnChannelTemperaturD(value);
        }
        #endregion
        #region OnEnableLoadMonA
        /// <summary>
        /// Load-monitoring switch delegates, raised by the m_ocaLoadMons switches. EnableLoadMon
        /// writes to those same switches.
        /// </summary>
        public delegate void signature_OnEnableLoadMon(ushort Dx_Val); 
        public signature_OnEnableLoadMon OnEnableLoadMonA { get; set; }
        public void On_EnableLoadMonA(ushort state)
        {
            if (OnEnableLoadMonA != null) OnEnableLoadMonA(state);
        }
        #endregion
        #region OnEnableLoadMonB
        public signature_OnEnableLoadMon OnEnableLoadMonB { get; set; }
        public void On_EnableLoadMonB(ushort state)
        {
            if (OnEnableLoadMonB != null) OnEnableLoadMonB(state);
        }
        #endregion
        #region OnEnableLoadMonC
        public signature_OnEnableLoadMon OnEnableLoadMonC { get; set; }
        public void On_EnableLoadMonC(ushort state)
        {
            if (OnEnableLoadMonC != null) OnEnableLoadMonC(state);
        }
        #endregion
        #region OnEnableLoadMonD
        public signature_OnEnableLoadMon OnEnableLoadMonD { get; set; }
        public void On_EnableLoadMonD(ushort state)
        {
            if (OnEnableLoadMonD != null) OnEnableLoadMonD(state);
        }
        #endregion

        #region OnPresetRcl
        public delegate void signature_OnPresetRcl(int Dx_Val);
        public signature_OnPresetRcl OnPresetRcl { get; set; }
        /// <summary>
        /// m_selectedPreset's Int32SensorCallback lands here. The int is forwarded without range
        /// checking, so the host sees exactly what the sensor reports.
        /// </summary>
        public void	On_PresetRcl(int state) { if (OnPresetRcl!=null)OnPresetRcl(state); }
        #endregion
        #region OnPresetName1
        /// <summary>
        /// Fifteen name delegates numbered 1 to 15 to match preset numbers. InitAmpPresets wires
        /// m_preset_PresetName[0] to OnPresetName1 and so on up to index 14 and OnPresetName15.
        /// </summary>
        public delegate void signature_OnPresetName(SimplSharpString Dx_Text);
        public signature_OnPresetName OnPresetName1 { get; set; }
        public void On_PresetName1(string value)
        {
            if (OnPresetName1 != null) OnPresetName1(value);
        }
        #endregion
        #region OnPresetName2
        public signature_OnPresetName OnPresetName2 { get; set; }
        public void On_PresetName2(string value) { if (OnPresetName2 != null) OnPresetName2(value); }
        #endregion
        #region OnPresetName3
        public signature_OnPresetName OnPresetName3 { get; set; }
        public void On_PresetName3(string value) { if (OnPresetName3!=null)OnPresetName3(value); }
        #endregion
        #region OnPresetName4
        public signature_OnPresetName OnPresetName4 { get; set; }
        public void On_PresetName4(string value) { if (OnPresetName4 != null)OnPresetName4(value); }
        #endregion
        #region OnPresetName5
        public signature_OnPresetName OnPresetName5 { get; set; }
        public void On_PresetName5(string value) { if (OnPresetName5 != null) OnPresetName5(value); }
        #endregion
        #region OnPresetName6
        public signature_OnPresetName OnPresetName6 { get; set; }
        public void On_PresetName6(string value) { if (OnPresetName6 != null)OnPresetName6(value); }
        #endregion
        #region OnPresetName7
        public signature_OnPresetName OnPresetName7 { get; set; }
        public void On_PresetName7(string value) { if (OnPresetName7 != null)OnPresetName7(value); }
        #endregion
        #region OnPresetName8
        public signature_OnPresetName OnPresetName8 { get; set; }
        public void On_PresetName8(string value) { if (OnPresetName8 != null)OnPresetName8(value); }
        #endregion
        #region OnPresetName9
        public signature_OnPresetName OnPresetName9 { get; set; }
        public void On_PresetName9(string value) { if (OnPresetName9 != null)OnPresetName9(value); }
        #endregion
        #region OnPresetName10
        public signature_OnPresetName OnPresetName10 { get; set; }
        public void On_PresetName10(string value) { if (OnPresetName10 != null)OnPresetName10(value); }
        #endregion
        #region OnPresetName11
        public signature_OnPresetName OnPresetName11 { get; set; }
        public void On_PresetName11(string value) { if(OnPresetName11!=null)OnPresetName11(value); }
        #endregion
        #region OnPresetName12
        public signature_OnPresetName OnPresetName12 { get; set; }
        public void On_PresetName12(string value) { if (OnPresetName12 != null)OnPresetName12(value); }
        #endregion
        #region OnPresetName13
        public signature_OnPresetName OnPresetName13 { get; set; }
        public void On_PresetName13(string value) { if (OnPresetName13 != null)OnPresetName13(value); }
        #endregion
        #region OnPresetName14
        public signature_OnPresetName OnPresetName14 { get; set; }
        public void On_PresetName14(string value) { if (OnPresetName14 != null)OnPresetName14(value); }
        #endregion
        #region OnPresetName15
        public signature_OnPresetName OnPresetName15 { get; set; }
        public void On_PresetName15(string value) { if (OnPresetName15 != null)OnPresetName15(value); }
        #endregion
        #region OnPresetValid1
        public delegate void signature_OnPresetValid(ushort Dx_Val);
        /// <summary>
        /// The OnPresetValid delegates are raised by the On_PresetState methods, which are the
        /// callbacks of the m_preset_PresetState sensors. The names differ, but the pairs match by
        /// number.
        /// </summary>
        public signature_OnPresetValid OnPresetValid1 { get; set; }
        public void On_PresetState1(ushort state) { if (OnPresetValid1!=null)OnPresetValid1(state); }
        #endregion
        #region OnPresetValid2
        public signature_OnPresetValid OnPresetValid2 { get; set; }
        public void On_PresetState2(ushort state) { if (OnPresetValid2!=null)OnPresetValid2(state); }
        #endregion
        #region OnPresetValid3
        public signature_OnPresetValid OnPresetValid3 { get; set; }
        public void On_PresetState3(ushort state) { if (OnPresetValid3!=null)OnPresetValid3(state); }
        #endregion
        #region OnPresetValid4
        public signature_OnPresetValid OnPresetValid4 { get; set; }
        public void On_PresetState4(ushort state) { if (OnPresetValid4!=null)OnPresetValid4(state); }
        #endregion
        #region OnPresetValid5
        public signature_OnPresetValid OnPresetValid5 { get; set; }
        public void On_PresetState5(ushort state) { if (OnPresetValid5!=null)OnPresetValid5(state); }
        #endregion
        #region OnPresetValid6
        public signature_OnPresetValid OnPresetValid6 { get; set; }
        public void On_PresetState6(ushort state) { if (OnPresetValid6 != null)OnPresetValid6(state); }
        #endregion
        #region OnPresetValid7
        public signature_OnPresetValid OnPresetValid7 { get; set; }
        public void On_PresetState7(ushort state) { if (OnPresetValid7!=null)OnPresetValid7(state); }
        #endregion
        #region OnPresetValid8
        public signature_OnPresetValid OnPresetValid8 { get; set; }
        public void On_PresetState8(ushort state) { if (OnPresetValid8 != null)OnPresetValid8(state); }
        #endregion
        #region OnPresetValid9
        public signature_OnPresetValid OnPresetValid9 { get; set; }
        public void On_PresetState9(ushort state) { if (OnPresetValid9 != null)OnPresetValid9(state); }
        #endregion
        #region OnPresetValid10
        public signature_OnPresetValid OnPresetValid10 { get; set; }
        public void On_PresetState10(ushort state) { if (OnPresetValid10 != null)OnPresetValid10(state); }
        #endregion
        #region OnPresetValid11
        public signature_OnPresetValid OnPresetValid11 { get; set; }
        public void On_PresetState11(ushort state) { if (OnPresetValid11 != null)OnPresetValid11(state); }
        #endregion
        #region OnPresetValid12
        public signature_OnPresetValid OnPresetValid12 { get; set; }
        public void On_PresetState12(ushort state) { if (OnPresetValid12!=null)OnPresetValid12(state); }
        #endregion
        #region OnPresetValid13
        public signature_OnPresetValid OnPresetValid13 { get; set; }
        public void On_PresetState13(ushort state) { if (OnPresetValid13!=null)OnPresetValid13(state); }
        #endregion
        #region OnPresetValid14
        public signature_OnPresetValid OnPresetValid14 { get; set; }
        public void On_PresetState14(ushort state) { if (OnPresetValid14 != null)OnPresetValid14(state); }
        #endregion
        #region OnPresetValid15
        public signature_OnPresetValid OnPresetValid15 { get; set; }
        public void On_PresetState15(ushort state) { if (OnPresetValid15!=null)OnPresetValid15(state); }
        #endregion
        #region OnPresetModified
        public delegate void signature_OnPresetModified(short Dx_Val);
        public signature_OnPresetModified OnPresetModified { get; set; }
        /// <summary>
        /// The sensor delivers an int but the delegate takes a short, so in the default unchecked
        /// context only the low 16 bits survive. For example, 5 stays 5, 40000 becomes -25536 and
        /// 70000 becomes 4464.
        /// </summary>
        public void	On_PresetModified(int state) { if (OnPresetModified!=null)OnPresetModified((short)state); }
        #endregion

        #region OnInputMonitoringA1
        /// <summary>
        /// Delegates for the analog input-monitoring enable switches, inputs 1 to 4. They are only
        /// raised if InitInputMonitoringAnalogs found a nonzero enable ono.
        /// </summary>
        public delegate void signature_OnInputMonitoringA(ushort Dx_Val);
        public signature_OnInputMonitoringA OnInputMonitoringA1 { get; set; }
        public void On_InputMonitoringA1(ushort state) { if (OnInputMonitoringA1!=null)OnInputMonitoringA1(state); }
        #endregion
        #region OnInputMonitoringA2
        public signature_OnInputMonitoringA OnInputMonitoringA2 { get; set; }
        public void On_InputMonitoringA2(ushort state) { if (OnInputMonitoringA2!=null)OnInputMonitoringA2(state); }
        #endregion
        #region OnInputMonitoringA3
        public signature_OnInputMonitoringA OnInputMonitoringA3 { get; set; }
        public void On_InputMonitoringA3(ushort state) { if (OnInputMonitoringA3!=null)OnInputMonitoringA3(state); }
        #endregion
        #region OnInputMonitoringA4
        public signature_OnInputMonitoringA OnInputMonitoringA4 { get; set; }
        public void On_InputMonitoringA4(ushort state) { if (OnInputMonitoringA4!=null)OnInputMonitoringA4(state); }
        #endregion

        #region OnInputMonitoring_Analog_Err_A1
        /// <summary>
        /// Raised by the analog error sensors. Those sensors exist only when both the analog enable
        /// ono and the analog error ono are nonzero.
        /// </summary>
        public delegate void signatur_OnInputMonitoring_Analog_Err(ushort val);
        public signatur_OnInputMonitoring_Analog_Err OnInputMonitoring_Analog_Err_A1 { get; set; }
        public void On_InputMonitoring_Analog_Err_A1(ushort state)
        {
            if (OnInputMonitoring_Analog_Err_A1 != null) OnInputMonitoring_Analog_Err_A1(state);
        }
        #endregion
        #region OnInputMonitoring_Analog_Err_A2
        public signatur_OnInputMonitoring_Analog_Err OnInputMonitoring_Analog_Err_A2 { get; set; }
        public void On_InputMonitoring_Analog_Err_A2(ushort state)
        {
            if (OnInputMonitoring_Analog_Err_A2 != null) OnInputMonitoring_Analog_Err_A2(state);
        }
        #endregion
        #region OnInputMonitoring_Analog_Err_A3
        public signatur_OnInputMonitoring_Analog_Err OnInputMonitoring_Analog_Err_A3 { get; set; }
        public void On_InputMonitoring_Analog_Err_A3(ushort state)
        {
            if (OnInputMonitoring_Analog_Err_A3 != null) OnInputMonitoring_Analog_Err_A3(state);
        }
        #endregion
        #region OnInputMonitoring_Analog_Err_A4
        public signatur_OnInputMonitoring_Analog_Err OnInputMonitoring_Analog_Err_A4 { get; set; }
        public void On_InputMonitoring_Analog_Err_A4(ushort state)
        {
            if (OnInputMonitoring_Analog_Err_A4 != null) OnInputMonitoring_Analog_Err_A4(state);
        }
        #endregion
        #region OnInputMonitoringD1
        /// <summary>
        /// Delegates for the digital input-monitoring enable switches, numbered by input 1 to 4.
        /// </summary>
        public delegate void signature_OnInputMonitoringD(ushort Dx_Val);
        public signature_OnInputMonitoringD OnInputMonitoringD1 { get; set; }
        public void On_InputMonitoringD1(ushort state) { if (OnInputMonitoringD1!=null)OnInputMonitoringD1(state); }
        #endregion
        #region OnInputMonitoringD2
        public signature_OnInputMonitoringD OnInputMonitoringD2 { get; set; }
        public void On_InputMonitoringD2(ushort state) { if (OnInputMonitoringD2 != null)OnInputMonitoringD2(state); }
        #endregion
        #region OnInputMonitoringD3
        public signature_OnInputMonitoringD OnInputMonitoringD3 { get; set; }
        public void On_InputMonitoringD3(ushort state) { if (OnInputMonitoringD3!=null)OnInputMonitoringD3(state); }
        #endregion
        #region OnInputMonitoringD4
        public signature_OnInputMonitoringD OnInputMonitoringD4 { get; set; }
        public void On_InputMonitoringD4(ushort state) { if (OnInputMonitoringD4!=null)OnInputMonitoringD4(state); }
        #endregion

        #region OnInputMonitoring_Digital_Err_D1
        /// <summary>
        /// Digital error delegates. They follow the same rule as the analog ones: the error sensors
        /// are built only after the digital enable switches exist.
        /// </summary>
        public delegate void signatur_OnInputMonitoring_Digital_Err(ushort val);
        public signatur_OnInputMonitoring_Digital_Err OnInputMonitoring_Digital_Err_D1 { get; set; }
        public void On_InputMonitoring_Digital_Err_D1(ushort state)
        {
            if (OnInputMonitoring_Digital_Err_D1 != null) OnInputMonitoring_Digital_Err_D1(state);
        }
        #endregion
        #region OnInputMonitoring_Digital_Err_D2
        public signatur_OnInputMonitoring_Digital_Err OnInputMonitoring_Digital_Err_D2 { get; set; }
        public void On_InputMonitoring_Digital_Err_D2(ushort state)
        {
            if (OnInputMonitoring_Digital_Err_D2 != null) OnInputMonitoring_Digital_Err_D2(state);
        }
        #endregion
        #region OnInputMonitoring_Digital_Err_D3
        public signatur_OnInputMonitoring_Digital_Err OnInputMonitoring_Digital_Err_D3 { get; set; }
        public void On_InputMonitoring_Digital_Err_D3(ushort state)
        {
            if (OnInputMonitoring_Digital_Err_D3 != null) OnInputMonitoring_Digital_Err_D3(state);
        }
        #endregion
        #region OnInputMonitoring_Digital_Err_D4
        public signatur_OnInputMonitoring_Digital_Err OnInputMonitoring_Digital_Err_D4 { get; set; }
        public void On_InputMonitoring_Digital_Err_D4(ushort state)
        {
            if (OnInputMonitoring_Digital_Err_D4 != null) OnInputMonitoring_Digital_Err_D4(state);
        }
        #endregion

        #region OnInputMonitoringDante1
        /// <summary>
        /// Enable delegates for the Dante-named input-monitoring group, inputs 1 to 4.
        /// </summary>
        public delegate void signature_OnInputMonitoringDante(ushort Dx_Val);
        public signature_OnInputMonitoringDante	OnInputMonitoringDante1 { get; set; }
        public void On_InputMonitoringDante1(ushort state) { if (OnInputMonitoringDante1 != null)OnInputMonitoringDante1(state); }
        #endregion
        #region OnInputMonitoringDante2
        public signature_OnInputMonitoringDante	OnInputMonitoringDante2 { get; set; }
        public void On_InputMonitoringDante2(ushort state) { if (OnInputMonitoringDante2 != null)OnInputMonitoringDante2(state); }
        #endregion
        #region OnInputMonitoringDante3
        public signature_OnInputMonitoringDante	OnInputMonitoringDante3 { get; set; }
        public void On_InputMonitoringDante3(ushort state) { if (OnInputMonitoringDante3!=null)OnInputMonitoringDante3(state); }
        #endregion
        #region OnInputMonitoringDante4
        public signature_OnInputMonitoringDante OnInputMonitoringDante4 { get; set; }
        public void On_InputMonitoringDante4(ushort state) { if (OnInputMonitoringDante4!=null)OnInputMonitoringDante4(state); }
        #endregion
        #region OnInputMonitoring_Dante_Err_Dante1
        /// <summary>
        /// Error delegates for the Dante-named group. They are only raised when both its enable ono
        /// and its error ono are nonzero.
        /// </summary>
        public delegate void signatur_OnInputMonitoring_Dante_Err(ushort val);
        public signatur_OnInputMonitoring_Dante_Err OnInputMonitoring_Dante_Err_Dante1 { get; set; }
        public void On_InputMonitoring_Dante_Err_Dante1(ushort state)
        {
            if (OnInputMonitoring_Dante_Err_Dante1 != null) OnInputMonitoring_Dante_Err_Dante1(state);
        }
        #endregion
        #region OnInputMonitoring_Dante_Err_Dante2
        public signatur_OnInputMonitoring_Dante_Err OnInputMonitoring_Dante_Err_Dante2 { get; set; }
        public void On_InputMonitoring_Dante_Err_Dante2(ushort state)
        {
            if (OnInputMonitoring_Dante_Err_Dante2 != null) OnInputMonitoring_Dante_Err_Dante2(state);
        }
        #endregion
        #region OnInputMonitoring_Dante_Err_Dante3
        public signatur_OnInputMonitoring_Dante_Err OnInputMonitoring_Dante_Err_Dante3 { get; set; }
        public void On_InputMonitoring_Dante_Err_Dante3(ushort state)
        {
            if (OnInputMonitoring_Dante_Err_Dante3 != null) OnInputMonitoring_Dante_Err_Dante3(state);
        }
        #endregion
        #region OnInputMonitoring_Dante_Err_Dante4
        public signatur_OnInputMonitoring_Dante_Err OnInputMonitoring_Dante_Err_Dante4 { get; set; }
        public void On_InputMonitoring_Dante_Err_Dante4(ushort state)
        {
            if (OnInputMonitoring_Dante_Err_Dante4 != null) OnInputMonitoring_Dante_Err_Dante4(state);
        }
        #endregion
        #endregion

        #region fields
        // Amp                      
        private OcaLib.OcaMute[]					m_ocaMutes     =	new OcaLib.OcaMute[4];

		/// <summary>
		/// Gain proxies for channels 1 to 4 at indices 0 to 3. They stay null until
		/// InitChannelGains finds a nonzero PotiLevel ono.
		/// </summary>
		private OcaLib.OcaGain[]					m_ocaGains    =	new OcaLib.OcaGain[4];
		/// <summary>
		/// Channel name proxies. They can both be written with SetChannelName and be monitored or
		/// read.
		/// </summary>
		private OcaLib.OcaStringActuator[]					m_ocaChannelNames=	new OcaLib.OcaStringActuator[4];
		
		/// <summary>
		/// Channel error sensors. No Set method exists for them, only Monitor and Read.
		/// </summary>
		private OcaLib.OcaBooleanSensor[]					m_ocaChannelErrors=	new OcaLib.OcaBooleanSensor[4];

		
		/// <summary>
		/// Load-monitoring switches per channel. EnableLoadMon, MonitorLoadMonitoring and
		/// ReadLoadMonitoring all go through this array.
		/// </summary>
		private OcaLib.OcaSwitch[]					m_ocaLoadMons   =	new OcaLib.OcaSwitch[4];
		private OcaLib.OcaBooleanSensor[]					m_chStatus_ChRdys=	new OcaLib.OcaBooleanSensor[4];
		private OcaLib.OcaBooleanSensor[]					m_chStatus_Clips=	new OcaLib.OcaBooleanSensor[4];
		private OcaLib.OcaBooleanSensor[]					m_chStatus_ClipLims=	new OcaLib.OcaBooleanSensor[4];
		private OcaLib.OcaBooleanSensor[]					m_chStatus_Limits=	new OcaLib.OcaBooleanSensor[4];
		private OcaLib.OcaBooleanSensor[]					m_chStatus_SignalPrsnts=	new OcaLib.OcaBooleanSensor[4];
		private OcaLib.OcaBooleanSensor[]					m_chStatus_Protects=	new OcaLib.OcaBooleanSensor[4];
		private OcaLib.OcaBooleanSensor[]					m_chStatus_Errors=	new OcaLib.OcaBooleanSensor[4];

	    /// <summary>
	    /// Public and sized for presets 1 to 15. InitAmpPresets clears it before building, so an
	    /// entry is null whenever the device lacks the preset or preset-name ono.
	    /// </summary>
	    public OcaLib.OcaStringActuator[]					m_preset_PresetName         =	new OcaLib.OcaStringActuator[15];
        /// <summary>
        /// Preset state sensors, also public and also cleared by InitAmpPresets. Slot c belongs to
        /// preset c+1.
        /// </summary>
        public	OcaLib.OcaBooleanSensor[]					m_preset_PresetState       =	new OcaLib.OcaBooleanSensor[15];
		/// <summary>
		/// Input-monitoring error sensors per group. Each is built only inside the matching
		/// InitInputMonitoring method, and only after that group's enable switches.
		/// </summary>
		private OcaLib.OcaBooleanSensor[]					m_inputMonitoring_Analog_Errs  =	new OcaLib.OcaBooleanSensor[4];
		private OcaLib.OcaBooleanSensor[]					m_inputMonitoring_Digital_Errs =	new OcaLib.OcaBooleanSensor[4];
		private OcaLib.OcaBooleanSensor[]					m_inputMonitoring_Dante_Errs    =	new OcaLib.OcaBooleanSensor[4];

        #endregion

        /// <summary>
        /// The constructor builds nothing. Until a device is selected and initOca has run, every
        /// Set, Monitor and Read call finds a null proxy and does nothing.
        /// </summary>
        public ocaDxDevice()
        {
        }        

		#region Init functions
		/// <summary>
		/// Builds all proxy groups. Each step reads onos from m_device, so a device must be
		/// selected first, or the log call in InitDeviceObjects fails on a null m_device. A later
		/// call creates fresh proxies, and addToMonitoring has not yet been called on those new
		/// instances.
		/// </summary>
		public void	initOca(){
            // Device-wide objects come first. The groups after it each touch only their own
            // fields, so their order relative to one another carries no dependency.
            InitDeviceObjects();
            InitChannelMutes();
            InitChannelGains();
            InitChannelNames();
            InitChannelErrors();
            InitChannelErrorTexts();
            InitLoadMonitoring();
            InitAmpPresets();
            InitInputMonitoringAnalogs();
			InitInputMonitoringDigitals();
			InitInputMonitoringDantes();
            InitChannelAmpTemperatures();
		}

        /// <summary>
        /// Device-wide proxies. Each stays null unless InitDeviceObjects found a nonzero ono for
        /// it, and every method that uses one checks for null first.
        /// </summary>
        OcaLib.OcaSwitch m_settings_PwrOn;
        OcaLib.OcaBooleanSensor m_status_PwrOk;
        OcaLib.OcaStringActuator m_settings_DeviceName;
        OcaLib.OcaBooleanSensor m_error_GnrlErr;
        OcaLib.OcaBooleanSensor m_error_DeviceErr;
        OcaLib.OcaStringSensor m_error_ErrorText;
        /// <summary>
        /// Rebuilds the six device-wide proxies. Each field is nulled before its ono is checked, so
        /// a device without that ono ends with a null field rather than keeping a proxy from an
        /// earlier call. A zero ono is treated as absent.
        /// </summary>
        public void InitDeviceObjects()
        {
            // The log line dereferences m_device, so this method needs SetDeviceGuid or
            // SetDeviceType to have run.
            OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "InitDeviceObjects "+m_device.GetDeviceGuid());
            uint ono = 0;

            m_settings_PwrOn = null;
            ono = m_device.GetOno_Settings_PwrOn();
            if(ono != 0)
            {
                m_settings_PwrOn = new OcaLib.OcaSwitch(ref m_ocpManager);
                // Device-wide proxies pass 1, 0, 0 ahead of the ono. Channel proxies put the
                // channel number in the third position, and input and preset proxies put it in the
                // second.
                m_settings_PwrOn.setOno(1, 0, 0, ono);
                // OcaSwitch reports through SwitchCallback, the same callback the load-monitoring
                // and input-monitoring switches use.
                m_settings_PwrOn.SwitchCallback = On_Power;
            }

            m_status_PwrOk = null;
            ono = m_device.GetOno_Status_PwrOk();
            if (ono != 0)
            {
                m_status_PwrOk = new OcaLib.OcaBooleanSensor(ref m_ocpManager);
                m_status_PwrOk.setOno(1, 0, 0, ono);
                // Boolean sensors report through BooleanSensorCallback, which is a ushort path
                // like the switches.
                m_status_PwrOk.BooleanSensorCallback = On_PowerOk;
            }

            m_settings_DeviceName = null;
            ono = m_device.GetOno_Settings_DeviceName();
            if (ono != 0)
            {
                m_settings_DeviceName = new OcaLib.OcaStringActuator(ref m_ocpManager);
                m_settings_DeviceName.setOno(1, 0, 0, ono);
                // The device name uses an OcaStringActuator, the same proxy type as the channel
                // names, and reports through StringActuatorCallback.
                m_settings_DeviceName.StringActuatorCallback = On_AmpName;
            }

            m_error_GnrlErr = null;
            ono = m_device.GetOno_Error_GnrlErr();
            if (ono != 0)
            {
                m_error_GnrlErr = new OcaLib.OcaBooleanSensor(ref m_ocpManager);
                m_error_GnrlErr.setOno(1, 0, 0, ono);
                m_error_GnrlErr.BooleanSensorCallback = On_GenError;
            }

            m_error_DeviceErr = null;
            ono = m_device.GetOno_Error_DeviceErr();
            if (ono != 0)
            {
                m_error_DeviceErr = new OcaLib.OcaBooleanSensor(ref m_ocpManager);
                m_error_DeviceErr.setOno(1, 0, 0, ono);
                m_error_DeviceErr.BooleanSensorCallback = On_DevError;
            }

            m_error_ErrorText = null;
            ono = m_device.GetOno_Error_ErrorText();
            if (ono != 0)
            {
                m_error_ErrorText = new OcaLib.OcaStringSensor(ref m_ocpManager);
                m_error_ErrorText.setOno(1, 0, 0, ono);
                m_error_ErrorText.StringSensorCallback = On_DevErrorText;
            }
        }

        /// <summary>
        /// Turns monitoring on when onOff is 1, or off for any other value, for all six device-wide
        /// proxies. Each helper skips its proxy if it is absent.
        /// </summary>
        public void MonitorDeviceObjects(ushort onOff)
        {
            MonitorPower(onOff);
            MonitorPowerOk(onOff);
            MonitorDeviceName(onOff);
            MonitorGeneralError(onOff);
            MonitorDeviceError(onOff);
            MonitorDeviceErrorText(onOff);
        }

        /// <summary>
        /// Requests a fresh value from each device-wide proxy. This class has no getters, so
        /// replies reach the host only through the callback delegates.
        /// </summary>
        public void ReadDeviceObjects()
        {
            ReadPower();
            ReadPowerOk();
            ReadDeviceName();
            ReadGeneralError();
            ReadDeviceError();
            ReadDeviceErrorText();
        }

        /// <summary>
        /// Only 0 and 1 are written to the power switch; any other value is silently ignored. The
        /// entry log line is written either way.
        /// </summary>
        public void Power(ushort val)
        {
            OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "Power(ushort val)");
            if (m_settings_PwrOn != null && (val == 1 || val == 0)) m_settings_PwrOn.setValue(val);
        }
        public void MonitorPower(ushort onOff)
        {
            // Passes onOff == 1, so 1 turns monitoring on and every other value, including 2,
            // turns it off.
            if (m_settings_PwrOn != null) m_settings_PwrOn.addToMonitoring(onOff == 1);
        }
        public void ReadPower()
        {
            // beginGetValue is issued and the method returns at once. Any answer arrives through
            // On_Power and then OnPower.
            if (m_settings_PwrOn != null) m_settings_PwrOn.beginGetValue();
        }
        public void MonitorPowerOk(ushort onOff)
        {
            if (m_status_PwrOk != null) m_status_PwrOk.addToMonitoring(onOff == 1);
        }

        public void ReadPowerOk()
        {
            if (m_status_PwrOk != null) m_status_PwrOk.beginGetValue();
        }

        /// <summary>
        /// Unlike InitDeviceObjects, a zero ono leaves m_ocaMutes untouched. On a first run the
        /// entries then stay null, and the mute Set, Monitor and Read calls do nothing.
        /// </summary>
        public void InitChannelMutes()
		{
		    uint ono = 0;

            // Channel mutes use the Config_Mute ono. One ono serves all four channels, and the
            // channel position in setOno tells them apart.
            ono =	m_device.GetOno_Config_Mute();
		   if(ono!=0)
		   {
		       for(int c=0;c<4;c++)
		       {
		           m_ocaMutes[c] = null;
		           m_ocaMutes[c] =new OcaLib.OcaMute(ref m_ocpManager);
                   // Channel c+1 goes into the third setOno position, so index 0 is channel 1 and
                   // index 3 is channel 4.
                   m_ocaMutes[c].setOno(1, 0, (uint)(c + 1), ono);
               }
               
               // Callbacks are wired individually, index 0 to A through index 3 to D. All four
               // entries were just created by the loop, so none is null here.
               m_ocaMutes[0].MuteCallback	=	On_ChannelMuteA;
				m_ocaMutes[1].MuteCallback	=	On_ChannelMuteB;
				m_ocaMutes[2].MuteCallback	=	On_ChannelMuteC;
				m_ocaMutes[3].MuteCallback	=	On_ChannelMuteD;
            
            }
		}

		/// <summary>
		/// chan is 1-based: chan 2 writes m_ocaMutes[1], channel B, and chan 0 or 5 and above are
		/// rejected. val == 1 sends true, and any other value, including 2, sends false.
		/// </summary>
		public void SetChannelMute(ushort chan,ushort val)
		{
		    OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "SetChannelMute(ushort chan,ushort val)");
		    if (chan > 0 && chan < 5)
		    {
                if(m_ocaMutes[chan - 1]!=null)m_ocaMutes[chan - 1].setValue(val==1);
            }
		}

		/// <summary>
		/// Channels outside 1 to 4 skip both the log line and the call. Otherwise monitoring is
		/// switched on only when onOff is exactly 1.
		/// </summary>
		public void MonitorChannelMute(int chan,ushort onOff)
		{           
            if (chan > 0 && chan < 5)
            {
                OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "pollMute "+chan.ToString());
                if (m_ocaMutes[chan - 1] != null) m_ocaMutes[chan - 1].addToMonitoring(onOff == 1);
            }
		}

		/// <summary>
		/// Requests the current mute state of one channel. The result comes back through
		/// OnChannelMuteA to D.
		/// </summary>
		public void ReadChannelMute(int chan)
		{            
            if (chan > 0 && chan < 5)
            {
                OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "pollMute " + chan.ToString());
                if (m_ocaMutes[chan - 1] != null) m_ocaMutes[chan - 1].beginGetValue();
            }
		}

		/// <summary>
		/// Gains use the Config_PotiLevel ono and the same build pattern as mutes. A zero ono
		/// leaves the array as it was.
		/// </summary>
		public void InitChannelGains()
		{
            uint ono = 0;
            ono = m_device.GetOno_Config_PotiLevel();
            if (ono != 0)
            {
                for (int c = 0; c < 4; c++)
                {
                    m_ocaGains[c] = null;
                    m_ocaGains[c] = new OcaLib.OcaGain(ref m_ocpManager);
                    m_ocaGains[c].setOno(1, 0, (uint)(c + 1), ono);
                }

                // Gain callbacks are wired in channel order, A to D.
                m_ocaGains[0].GainCallback = On_ChannelGainA;
                m_ocaGains[1].GainCallback = On_ChannelGainB;
                m_ocaGains[2].GainCallback = On_ChannelGainC;
                m_ocaGains[3].GainCallback = On_ChannelGainD;
            }
        }

		/// <summary>
		/// The short is passed straight to OcaGain.setValue with no range check here. Only chan is
		/// validated, and it must be 1 to 4.
		/// </summary>
		public void SetChannelGain(ushort chan,short val)
		{
		    OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "SetChannelGain(ushort chan,short val)");
		    if (chan > 0 && chan < 5)
		    {
		        if(m_ocaGains[chan - 1]!=null)m_ocaGains[chan - 1].setValue(val);
            }
		}

		/// <summary>
		/// Monitoring and reading a gain follow the same bounds and null checks as the mute calls.
		/// </summary>
		public void MonitorChannelGain(int chan,ushort onOff)
		{            
            if (chan > 0 && chan < 5)
            {
                if (m_ocaGains[chan - 1] != null) m_ocaGains[chan - 1].addToMonitoring(onOff == 1);
            }
		}

		public void ReadChannelGain(int chan)
		{
			if (chan > 0 && chan < 5)
			{
                if (m_ocaGains[chan - 1] != null) m_ocaGains[chan - 1].beginGetValue();
			}
		}

		/// <summary>
		/// The error, error-text and device-name helpers below share the power helpers' pattern: a
		/// null proxy is skipped, and only onOff == 1 enables monitoring.
		/// </summary>
		public void MonitorGeneralError(ushort onOff)
		{
		    if (m_error_GnrlErr != null) m_error_GnrlErr.addToMonitoring(onOff == 1);
		}

		public void ReadGeneralError()
		{
		    if (m_error_GnrlErr != null) m_error_GnrlErr.beginGetValue();
        }

		public void MonitorDeviceError(ushort onOff)
		{
		    if (m_error_DeviceErr != null) m_error_DeviceErr.addToMonitoring(onOff == 1);
        }

		public void ReadDeviceError()
		{
		    if (m_error_DeviceErr != null) m_error_DeviceErr.beginGetValue();
        }

    	public void MonitorDeviceErrorText(ushort onOff)
    	{
    	    if (m_error_ErrorText != null) m_error_ErrorText.addToMonitoring(onOff == 1);
    	}

		public void ReadDeviceErrorText()
		{
		    if (m_error_ErrorText != null) m_error_ErrorText.beginGetValue();
        }

        public void MonitorDeviceName(ushort onOff)
        {
            if (m_settings_DeviceName != null) m_settings_DeviceName.addToMonitoring(onOff == 1);
        }

        public void ReadDeviceName()
        {
            if (m_settings_DeviceName != null) m_settings_DeviceName.beginGetValue();
        }

        /// <summary>
        /// Channel names come from the Config_ChannelName ono, with the channel number in the third
        /// setOno position.
        /// </summary>
        public void InitChannelNames()
		{
		    uint ono = 0;

		    ono = m_device.GetOno_Config_ChannelName();
		    if (ono != 0)
		    {
                for (int c = 0; c < 4; c++)
                {
                    m_ocaChannelNames[c] = null;
                    m_ocaChannelNames[c] = new OcaLib.OcaStringActuator(ref m_ocpManager);
                    m_ocaChannelNames[c].setOno(1, 0, (uint)(c + 1), ono);
                }

                m_ocaChannelNames[0].StringActuatorCallback = On_ChannelNameA;
                m_ocaChannelNames[1].StringActuatorCallback = On_ChannelNameB;
                m_ocaChannelNames[2].StringActuatorCallback = On_ChannelNameC;
                m_ocaChannelNames[3].StringActuatorCallback = On_ChannelNameD;
            }
        }

		/// <summary>
		/// Writes one channel name. val is forwarded as given, including empty strings; only chan
		/// is checked.
		/// </summary>
		public void SetChannelName(ushort chan,string val)
		{
		    OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "SetChannelGain(ushort chan,string val)");
		    if (chan > 0 && chan < 5)
		    {
		        if(m_ocaChannelNames[chan - 1]!=null)m_ocaChannelNames[chan - 1].setValue(val);
            }
		}

		public void MonitorChannelName(int chan,ushort onOff)
		{
		    if (chan > 0 && chan < 5)
		    {
		        if(m_ocaChannelNames[chan - 1]!=null)m_ocaChannelNames[chan - 1].addToMonitoring(onOff == 1);
            }
		}

		public void ReadChannelName(int chan)
		{
		    if (chan > 0 && chan < 5)
		    {
		        if(m_ocaChannelNames[chan - 1]!=null)m_ocaChannelNames[chan - 1].beginGetValue();
            }
		}

		/// <summary>
		/// Channel error sensors come from the ChErr_ChannelErr ono. As sensors they get only
		/// Monitor and Read methods.
		/// </summary>
		public void InitChannelErrors()
		{
		    uint ono = 0;

		    ono = m_device.GetOno_ChErr_ChannelErr();
		    if (ono != 0)
		    {
                for (int c = 0; c < 4; c++)
                {
                    m_ocaChannelErrors[c] = null;
                    m_ocaChannelErrors[c] = new OcaLib.OcaBooleanSensor(ref m_ocpManager);
                    m_ocaChannelErrors[c].setOno(1, 0, (uint)(c + 1), ono);
                }

                m_ocaChannelErrors[0].BooleanSensorCallback = On_ChannelErrorA;
                m_ocaChannelErrors[1].BooleanSensorCallback = On_ChannelErrorB;
                m_ocaChannelErrors[2].BooleanSensorCallback = On_ChannelErrorC;
                m_ocaChannelErrors[3].BooleanSensorCallback = On_ChannelErrorD;
            }
        }

		public void MonitorChannelError(int chan,ushort onOff)
		{
		    if (chan > 0 && chan < 5)
		    {
		        if(m_ocaChannelErrors[chan - 1]!=null)m_ocaChannelErrors[chan - 1].addToMonitoring(onOff == 1);
            }
		}

		public void ReadChannelError(int chan)
		{
		    if (chan > 0 && chan < 5)
		    {
		        if(m_ocaChannelErrors[chan - 1]!=null)m_ocaChannelErrors[chan - 1].beginGetValue();
            }
		}

        /// <summary>
        /// Channel error texts come from the ChErr_ErrorText ono. They are built as
        /// OcaStringActuator proxies like the names, but only Monitor and Read are offered.
        /// </summary>
        public void InitChannelErrorTexts()
		{
            uint ono = 0;
            ono = m_device.GetOno_ChErr_ErrorText();
            if (ono != 0)
            {
                for (int c = 0; c < 4; c++)
                {
                    m_ocaChannelErrorTexts[c] = null;
                    m_ocaChannelErrorTexts[c] = new OcaLib.OcaStringActuator(ref m_ocpManager);
                    m_ocaChannelErrorTexts[c].setOno(1, 0, (uint)(c + 1), ono);
                }

                m_ocaChannelErrorTexts[0].StringActuatorCallback = On_ChannelErrorTextA;
                m_ocaChannelErrorTexts[1].StringActuatorCallback = On_ChannelErrorTextB;
                m_ocaChannelErrorTexts[2].StringActuatorCallback = On_ChannelErrorTextC;
                m_ocaChannelErrorTexts[3].StringActuatorCallback = On_ChannelErrorTextD;
            }
        }

		public void MonitorChannelErrorText(int chan,ushort onOff)
		{
		    if (chan > 0 && chan < 5)
		    {
		        if(m_ocaChannelErrorTexts[chan - 1]!=null)m_ocaChannelErrorTexts[chan - 1].addToMonitoring(onOff == 1);
            }
		}

		public void ReadChannelErrorText(int chan)
		{
		    if (chan > 0 && chan < 5)
		    {
		        if(m_ocaChannelErrorTexts[chan - 1]!=null)m_ocaChannelErrorTexts[chan - 1].beginGetValue();
            }
		}

		/// <summary>
		/// Temperature sensors come from the ChStatus_AmpTemperatures ono. As with the other
		/// channel groups, a zero ono leaves the array unchanged.
		/// </summary>
		public void InitChannelAmpTemperatures()
		{
            uint ono = 0;

            ono = m_device.GetOno_ChStatus_AmpTemperatures();
            if (ono != 0)
            {
                for (int c = 0; c < 4; c++)
                {
                    m_chStatus_AmpTemeratures[c] = null;
                    m_chStatus_AmpTemeratures[c] = new OcaLib.OcaTemperatureSensor(ref m_ocpManager);
                    m_chStatus_AmpTemeratures[c].setOno(1, 0, (uint)(c + 1), ono);
                }

                // Temperature callbacks are wired in index order, so index 0 reports through
                // OnChannelTemperaturA.
                m_chStatus_AmpTemeratures[0].TemperatureSensorCallback = On_ChannelTemperaturA;
                m_chStatus_AmpTemeratures[1].TemperatureSensorCallback = On_ChannelTemperaturB;
                m_chStatus_AmpTemeratures[2].TemperatureSensorCallback = On_ChannelTemperaturC;
                m_chStatus_AmpTemeratures[3].TemperatureSensorCallback = On_ChannelTemperaturD;
            }
        }

		/// <summary>
		/// chan must be 1 to 4 and maps to index chan-1; anything else does nothing.
		/// </summary>
		public void MonitorChannelAmpTemperature(int chan,ushort onOff)
		{
		    if (chan > 0 && chan < 5)
		    {
		        if(m_chStatus_AmpTemeratures[chan - 1]!=null)m_chStatus_AmpTemeratures[chan - 1].addToMonitoring(onOff == 1);
            }
		}

		public void ReadChannelAmpTemperatur(int chan)
		{
		    if (chan > 0 && chan < 5)
		    {
		        if(m_chStatus_AmpTemeratures[chan - 1]!=null)m_chStatus_AmpTemeratures[chan - 1].beginGetValue();
            }
		}

		/// <summary>
		/// Load-monitoring switches come from the En_En_Enabled ono and are addressed per channel
		/// like mutes and gains.
		/// </summary>
		public void InitLoadMonitoring()
		{
            uint ono = 0;

            ono =	m_device.GetOno_En_En_Enabled();
            if (ono != 0)
            {
                for (int c = 0; c < 4; c++)
                {
                    m_ocaLoadMons[c] = null;
                    m_ocaLoadMons[c] = new OcaLib.OcaSwitch(ref m_ocpManager);
                    m_ocaLoadMons[c].setOno(1, 0, (uint)(c + 1), ono);
                }

                m_ocaLoadMons[0].SwitchCallback = On_EnableLoadMonA;
                m_ocaLoadMons[1].SwitchCallback = On_EnableLoadMonB;
                m_ocaLoadMons[2].SwitchCallback = On_EnableLoadMonC;
                m_ocaLoadMons[3].SwitchCallback = On_EnableLoadMonD;
            }
        }

		/// <summary>
		/// Unlike SetChannelMute, val goes to the switch unchanged, so values other than 0 and 1
		/// reach setValue as they are.
		/// </summary>
		public void EnableLoadMon(ushort chan,ushort val)
		{
		    OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "SetLoadMonitoring(ushort chan,ushort val)");
		    if (chan > 0 && chan < 5)
		    {

		        if(m_ocaLoadMons[chan - 1]!=null)m_ocaLoadMons[chan - 1].setValue(val);
            }
		}

		public void MonitorLoadMonitoring(int chan,ushort onOff)
		{
		    if (chan > 0 && chan < 5)
		    {
		        if(m_ocaLoadMons[chan - 1]!=null)m_ocaLoadMons[chan - 1].addToMonitoring(onOff == 1);
            }
		}

		public void ReadLoadMonitoring(int chan)
		{
		    if (chan > 0 && chan < 5)
		    {
		        if(m_ocaLoadMons[chan - 1]!=null)m_ocaLoadMons[chan - 1].beginGetValue();
            }
		}
        /// <summary>
        /// Builds the analog enable switches and then, only if those were built, the analog error
        /// sensors. A device with an error ono but a zero enable ono gets neither.
        /// </summary>
        public void InitInputMonitoringAnalogs()
        {
            uint ono = 0;
            ono = m_device.GetOno_InputMonitoring_Analog_Enable();
            if (ono != 0)
            {
                for (int c = 0; c < 4; c++)
                {
                    m_ocaInputMonAnalogs[c] = null;
                    m_ocaInputMonAnalogs[c] = new OcaLib.OcaSwitch(ref m_ocpManager);
                    // The input number goes in the second setOno position as c+1, and the third
                    // stays 0, the reverse of the channel proxies.
                    m_ocaInputMonAnalogs[c].setOno(1, (uint)(c + 1), 0, ono);
                }

                m_ocaInputMonAnalogs[0].SwitchCallback = On_InputMonitoringA1;
                m_ocaInputMonAnalogs[1].SwitchCallback = On_InputMonitoringA2;
                m_ocaInputMonAnalogs[2].SwitchCallback = On_InputMonitoringA3;
                m_ocaInputMonAnalogs[3].SwitchCallback = On_InputMonitoringA4;

                // The error ono is looked up only inside the enable branch, so it is never queried
                // when the enable ono is zero.
                uint ono_err = m_device.GetOno_InputMonitoring_Analog_Err();
                if (ono_err != 0)
                {
                    for (int c = 0; c < 4; c++)
                    {
                        m_inputMonitoring_Analog_Errs[c] = null;
                        m_inputMonitoring_Analog_Errs[c] = new OcaLib.OcaBooleanSensor(ref m_ocpManager);
                        m_inputMonitoring_Analog_Errs[c].setOno(1, (uint)(c + 1), 0, ono_err);
                    }

                    m_inputMonitoring_Analog_Errs[0].BooleanSensorCallback = On_InputMonitoring_Analog_Err_A1;
                    m_inputMonitoring_Analog_Errs[1].BooleanSensorCallback = On_InputMonitoring_Analog_Err_A2;
                    m_inputMonitoring_Analog_Errs[2].BooleanSensorCallback = On_InputMonitoring_Analog_Err_A3;
                    m_inputMonitoring_Analog_Errs[3].BooleanSensorCallback = On_InputMonitoring_Analog_Err_A4;
                }
            }
        }
		/// <summary>
		/// Same two-stage build as the analog group, using the digital enable and error onos.
		/// </summary>
		public void InitInputMonitoringDigitals()
		{
            uint ono = 0;
            ono = m_device.GetOno_InputMonitoring_Digital_Enable();
            if (ono != 0)
            {
                for (int c = 0; c < 4; c++)
                {
                    m_ocaInputMonDigitals[c] = null;
                    m_ocaInputMonDigitals[c] = new OcaLib.OcaSwitch(ref m_ocpManager);
                    m_ocaInputMonDigitals[c].setOno(1, (uint)(c + 1), 0, ono);
                }

                m_ocaInputMonDigitals[0].SwitchCallback = On_InputMonitoringD1;
                m_ocaInputMonDigitals[1].SwitchCallback = On_InputMonitoringD2;
                m_ocaInputMonDigitals[2].SwitchCallback = On_InputMonitoringD3;
                m_ocaInputMonDigitals[3].SwitchCallback = On_InputMonitoringD4;

                uint ono_err = m_device.GetOno_InputMonitoring_Digital_Err();
                if (ono_err != 0)
                {
                    for (int c = 0; c < 4; c++)
                    {
                        m_inputMonitoring_Digital_Errs[c] = null;
                        m_inputMonitoring_Digital_Errs[c] = new OcaLib.OcaBooleanSensor(ref m_ocpManager);
                        m_inputMonitoring_Digital_Errs[c].setOno(1, (uint)(c + 1), 0, ono_err);
                    }

                    m_inputMonitoring_Digital_Errs[0].BooleanSensorCallback = On_InputMonitoring_Digital_Err_D1;
                    m_inputMonitoring_Digital_Errs[1].BooleanSensorCallback = On_InputMonitoring_Digital_Err_D2;
                    m_inputMonitoring_Digital_Errs[2].BooleanSensorCallback = On_InputMonitoring_Digital_Err_D3;
                    m_inputMonitoring_Digital_Errs[3].BooleanSensorCallback = On_InputMonitoring_Digital_Err_D4;
                }
            }
        }
		/// <summary>
		/// Same two-stage build for the Dante-named group. Its error sensors also depend on the
		/// enable switches being present.
		/// </summary>
		public void InitInputMonitoringDantes()
		{
            uint ono = 0;
            ono = m_device.GetOno_InputMonitoring_Dante_Enable();
            if (ono != 0)
            {
                for (int c = 0; c < 4; c++)
                {
                    m_ocaInputMonDantes[c] = null;
                    m_ocaInputMonDantes[c] = new OcaLib.OcaSwitch(ref m_ocpManager);
                    m_ocaInputMonDantes[c].setOno(1, (uint)(c + 1), 0, ono);
                }

                m_ocaInputMonDantes[0].SwitchCallback = On_InputMonitoringDante1;
                m_ocaInputMonDantes[1].SwitchCallback = On_InputMonitoringDante2;
                m_ocaInputMonDantes[2].SwitchCallback = On_InputMonitoringDante3;
                m_ocaInputMonDantes[3].SwitchCallback = On_InputMonitoringDante4;

                uint ono_err = m_device.GetOno_InputMonitoring_Dante_Err();
                if (ono_err != 0)
                {
                    for (int c = 0; c < 4; c++)
                    {
                        m_inputMonitoring_Dante_Errs[c] = null;
                        m_inputMonitoring_Dante_Errs[c] = new OcaLib.OcaBooleanSensor(ref m_ocpManager);
                        m_inputMonitoring_Dante_Errs[c].setOno(1, (uint)(c + 1), 0, ono_err);
                    }

                    m_inputMonitoring_Dante_Errs[0].BooleanSensorCallback = On_InputMonitoring_Dante_Err_Dante1;
                    m_inputMonitoring_Dante_Errs[1].BooleanSensorCallback = On_InputMonitoring_Dante_Err_Dante2;
                    m_inputMonitoring_Dante_Errs[2].BooleanSensorCallback = On_InputMonitoring_Dante_Err_Dante3;
                    m_inputMonitoring_Dante_Errs[3].BooleanSensorCallback = On_InputMonitoring_Dante_Err_Dante4;
                }
            }
        }
		#endregion

        #region Set Values
		/// <summary>
		/// input is 1-based, 1 to 4. val goes to setValue unchanged, as with EnableLoadMon, and the
		/// log line is written before the bounds check.
		/// </summary>
		public void EnableInputMonitoringA(ushort input,ushort val)
		{
            OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "SetInputMonitoringAnalog(ushort chan,ushort val)");
		    if (input > 0 && input < 5)
		    {
		        if(m_ocaInputMonAnalogs[input - 1]!=null)m_ocaInputMonAnalogs[input - 1].setValue(val);
            }
		}

        /// <summary>
        /// Digital counterpart of EnableInputMonitoringA, with the same bounds and null checks.
        /// </summary>
        public void EnableInputMonitoringD(ushort input, ushort val)
        {
            OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "SetInputMonitoringDigital(ushort chan,ushort val)");
            if (input > 0 && input < 5)
            {
                if (m_ocaInputMonDigitals[input - 1] != null) m_ocaInputMonDigitals[input - 1].setValue(val);
            }
        }

        public void EnableInputMonitoringDante(ushort input, ushort val)
        {
            OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "SetInputMonitoringDante(ushort chan,ushort val)");
            if (input > 0 && input < 5)
            {
                if (m_ocaInputMonDantes[input - 1] != null) m_ocaInputMonDantes[input - 1].setValue(val);
            }
        }

        /// <summary>
        /// The six Monitor methods below share one pattern. An input outside 1 to 4 is ignored, a
        /// null proxy is skipped, and monitoring is on only when onOff is exactly 1.
        /// </summary>
        public void MonitorInputMonitoringAnalog(ushort input, ushort onOff)
        {
            if (input > 0 && input < 5)
            {
                if (m_ocaInputMonAnalogs[input - 1] != null) m_ocaInputMonAnalogs[input - 1].addToMonitoring(onOff == 1);
            }
        }
        public void MonitorInputMonitoringAnalogErr(ushort input, ushort onOff)
        {
            if (input > 0 && input < 5)
            {
                if (m_inputMonitoring_Analog_Errs[input - 1] != null) m_inputMonitoring_Analog_Errs[input - 1].addToMonitoring(onOff == 1);
            }
        }
        public void MonitorInputMonitoringDigital(ushort input, ushort onOff)
        {
            if (input > 0 && input < 5)
            {
                if (m_ocaInputMonDigitals[input - 1] != null) m_ocaInputMonDigitals[input - 1].addToMonitoring(onOff == 1);
            }
        }

        public void MonitorInputMonitoringDigitalErr(ushort input, ushort onOff)
        {
            if (input > 0 && input < 5)
            {
                if (m_inputMonitoring_Digital_Errs[input - 1] != null) m_inputMonitoring_Digital_Errs[input - 1].addToMonitoring(onOff == 1);
            }
        }
        public void MonitorInputMonitoringDante(ushort input, ushort onOff)
        {
            if (input > 0 && input < 5)
            {
                if (m_ocaInputMonDantes[input - 1] != null) m_ocaInputMonDantes[input - 1].addToMonitoring(onOff == 1);
            }
        }
        public void MonitorInputMonitoringDanteErr(ushort input, ushort onOff)
        {
            if (input > 0 && input < 5)
            {
                if (m_inputMonitoring_Dante_Errs[input - 1] != null) m_inputMonitoring_Dante_Errs[input - 1].addToMonitoring(onOff == 1);
            }
        }

        /// <summary>
        /// These Read counterparts each issue beginGetValue and return. Values reach the host
        /// through the delegates wired in the Init methods.
        /// </summary>
        public void ReadInputMonitoringAnalog(ushort input)
        {
            if (input > 0 && input < 5)
            {
                if (m_ocaInputMonAnalogs[input - 1] != null) m_ocaInputMonAnalogs[input - 1].beginGetValue();
            }
        }
        public void ReadInputMonitoringAnalogErr(ushort input)
        {
            if (input > 0 && input < 5)
            {
                if (m_inputMonitoring_Analog_Errs[input - 1] != null) m_inputMonitoring_Analog_Errs[input - 1].beginGetValue();
            }
        }
        public void ReadInputMonitoringDigital(ushort input)
        {
            if (input > 0 && input < 5)
            {
                if (m_ocaInputMonDigitals[input - 1] != null) m_ocaInputMonDigitals[input - 1].beginGetValue();
            }
        }
        public void ReadInputMonitoringDigitalErr(ushort input)
        {
            if (input > 0 && input < 5)
            {
                if (m_inputMonitoring_Digital_Errs[input - 1] != null) m_inputMonitoring_Digital_Errs[input - 1].beginGetValue();
            }
        }

        public void ReadInputMonitoringDante(ushort input)
        {
            if (input > 0 && input < 5)
            {
                if (m_ocaInputMonDantes[input - 1] != null) m_ocaInputMonDantes[input - 1].beginGetValue();
            }
        }
        public void ReadInputMonitoringDanteErr(ushort input)
        {
            if (input > 0 && input < 5)
            {
                if (m_inputMonitoring_Dante_Errs[input - 1] != null) m_inputMonitoring_Dante_Errs[input - 1].beginGetValue();
            }
        }

        #endregion

        #region Amps
        /// <summary>
        /// Preset controller built from the AmpPresets ono. RclPreset and BackupRcl do nothing
        /// while it is null.
        /// </summary>
        OcaLib.LorbelioAmpPreset m_ampPreset;
        /// <summary>
        /// Device-wide int sensor whose callback is On_PresetRcl. It exists only when both the
        /// AmpPresets ono and the SelectedPreset ono are nonzero.
        /// </summary>
        OcaLib.OcaInt32Sensor m_selectedPreset;

        /// <summary>
        /// Rebuilds every preset proxy. Everything is cleared first, so a device without the
        /// AmpPresets ono ends with no preset objects, even if an earlier run built some. The name,
        /// state, selected and modified proxies each also need their own nonzero ono.
        /// </summary>
        public void InitAmpPresets()
        {
            uint ono = 0;
            
            m_ampPreset = null;
            m_selectedPreset = null;
            m_status_PresetModified = null;
            // Array.Clear over all 15 slots sets every entry to null. This is why the public
            // preset arrays never keep proxies from a previous device.
            Array.Clear(m_preset_PresetName, 0, 15);
            Array.Clear(m_preset_PresetState, 0, 15);
            ono = m_device.GetOno_AmpPresets();
            if (ono != 0)
            {
                m_ampPreset = new OcaLib.LorbelioAmpPreset(ref m_ocpManager);
                m_ampPreset.setOno(ono);
                if(m_device.GetOno_Settings_SelectedPreset()!=0)
                {
                    m_selectedPreset = new OcaLib.OcaInt32Sensor(ref m_ocpManager);
                    // The selected-preset sensor is device-wide, so both index positions are 0.
                    m_selectedPreset.setOno(1, 0, 0, m_device.GetOno_Settings_SelectedPreset());
                    m_selectedPreset.Int32SensorCallback = On_PresetRcl;
                }
                if(m_device.GetOno_Preset_PresetName()!=0)
                {
                    for(int c=0;c<15;c++)
                    {
                        m_preset_PresetName[c] = null;
                        m_preset_PresetName[c] = new OcaLib.OcaStringActuator(ref m_ocpManager);
                        // Preset number c+1 goes in the second setOno position, so slot 0 is
                        // preset 1 and slot 14 is preset 15.
                        m_preset_PresetName[c].setOno(1, (uint)(c + 1), 0, m_device.GetOno_Preset_PresetName());
                    }
                    m_preset_PresetName[0].StringActuatorCallback = On_PresetName1;
					m_preset_PresetName[1].StringActuatorCallback = On_PresetName2;
					m_preset_PresetName[2].StringActuatorCallback = On_PresetName3;
					m_preset_PresetName[3].StringActuatorCallback = On_PresetName4;
					m_preset_PresetName[4].StringActuatorCallback = On_PresetName5;
					m_preset_PresetName[5].StringActuatorCallback = On_PresetName6;
					m_preset_PresetName[6].StringActuatorCallback = On_PresetName7;
					m_preset_PresetName[7].StringActuatorCallback = On_PresetName8;
					m_preset_PresetName[8].StringActuatorCallback = On_PresetName9;
					m_preset_PresetName[9].StringActuatorCallback = On_PresetName10;
					m_preset_PresetName[10].StringActuatorCallback = On_PresetName11;
					m_preset_PresetName[11].StringActuatorCallback = On_PresetName12;
					m_preset_PresetName[12].StringActuatorCallback = On_PresetName13;
					m_preset_PresetName[13].StringActuatorCallback = On_PresetName14;
					m_preset_PresetName[14].StringActuatorCallback = On_PresetName15;
                }
                if(m_device.GetOno_Preset_PresetState()!=0)
                {
                    for (int c = 0; c < 15; c++)
                    {
                        m_preset_PresetState[c] = null;
                        m_preset_PresetState[c] = new OcaLib.OcaBooleanSensor(ref m_ocpManager);
                        // State sensors use the same preset numbering as the names, so slot c of
                        // both arrays refers to preset c+1.
                        m_preset_PresetState[c].setOno(1, (uint)(c + 1), 0, m_device.GetOno_Preset_PresetState());
                    }
                    m_preset_PresetState[0].BooleanSensorCallback = On_PresetState1;
					m_preset_PresetState[1].BooleanSensorCallback = On_PresetState2;
					m_preset_PresetState[2].BooleanSensorCallback = On_PresetState3;
					m_preset_PresetState[3].BooleanSensorCallback = On_PresetState4;
					m_preset_PresetState[4].BooleanSensorCallback = On_PresetState5;
					m_preset_PresetState[5].BooleanSensorCallback = On_PresetState6;
					m_preset_PresetState[6].BooleanSensorCallback = On_PresetState7;
					m_preset_PresetState[7].BooleanSensorCallback = On_PresetState8;
					m_preset_PresetState[8].BooleanSensorCallback = On_PresetState9;
					m_preset_PresetState[9].BooleanSensorCallback = On_PresetState10;
					m_preset_PresetState[10].BooleanSensorCallback = On_PresetState11;
					m_preset_PresetState[11].BooleanSensorCallback = On_PresetState12;
					m_preset_PresetState[12].BooleanSensorCallback = On_PresetState13;
					m_preset_PresetState[13].BooleanSensorCallback = On_PresetState14;
					m_preset_PresetState[14].BooleanSensorCallback = On_PresetState15;
                }
                // PresetModified is built only inside the AmpPresets branch, even though it has
                // its own ono. Its int values reach OnPresetModified as a short.
                if (m_device.GetOno_Status_PresetModified() != 0)
                {
                    m_status_PresetModified = null;
                    m_status_PresetModified = new OcaLib.OcaInt32Sensor(ref m_ocpManager);
                    m_status_PresetModified.setOno(1, 0, 0, m_device.GetOno_Status_PresetModified());
                    m_status_PresetModified.Int32SensorCallback = On_PresetModified;
                }
            }

        }

        public void MonitorAmpPresetName(int presetNumber, ushort onOff)
        {
            // presetNumber is 1-based, 1 to 15: 15 maps to slot 14, while 0 and 16 are ignored.
            if (presetNumber > 0 && presetNumber < 16)
            {
                if(m_preset_PresetName[presetNumber - 1]!=null)m_preset_PresetName[presetNumber - 1].addToMonitoring(onOff == 1);
            }
        }

        public void ReadAmpPresetName(int presetNumber)
        {
            if (presetNumber > 0 && presetNumber < 16)
            {
                if(m_preset_PresetName[presetNumber - 1]!=null)m_preset_PresetName[presetNumber - 1].beginGetValue();
            }
        }



        /// <summary>
        /// Public, but assigned only by InitAmpPresets, which nulls it before deciding whether to
        /// build it.
        /// </summary>
        public OcaLib.OcaInt32Sensor m_status_PresetModified;

        public void MonitorPresetModified(ushort onOff)
        {
            if (m_status_PresetModified != null) m_status_PresetModified.addToMonitoring(onOff == 1);
        }

        public void ReadPresetModified()
        {
            if (m_status_PresetModified != null) m_status_PresetModified.beginGetValue();
        }


        public void MonitorAmpPresetState(int presetNumber, ushort onOff)
        {
            // Uses the same 1 to 15 bounds as the name calls and reaches the state sensors, whose
            // callbacks raise OnPresetValid1 to 15.
            if (presetNumber > 0 && presetNumber < 16)
            {
                if(m_preset_PresetState[presetNumber - 1]!=null)m_preset_PresetState[presetNumber - 1].addToMonitoring(onOff == 1);
            }
        }

        public void ReadAmpPresetState(int presetNumber)
        {
            if (presetNumber > 0 && presetNumber < 16)
            {
                if(m_preset_PresetState[presetNumber - 1]!=null)m_preset_PresetState[presetNumber - 1].beginGetValue();
            }
        }

        /// <summary>
        /// Monitoring of the selected preset. Values arrive at OnPresetRcl as an int.
        /// </summary>
        public void MonitorSelectedPreset(ushort onOff)
        {
            if (m_selectedPreset != null) m_selectedPreset.addToMonitoring(onOff == 1);
        }

        public void ReadSelectedPreset()
        {
            if (m_selectedPreset != null) m_selectedPreset.beginGetValue();
        }

        /// <summary>
        /// val is passed to recallPreset with no range check here. Nothing is sent when the device
        /// had no AmpPresets ono.
        /// </summary>
        public void RclPreset(ushort val)
        {
            OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "RclPreset(ushort val)");
            if (m_ampPreset != null) m_ampPreset.recallPreset(val);
        }

        /// <summary>
        /// Passes rcppreset first and bupreset second to backupAndRecallPreset, unchecked. Like
        /// RclPreset, it needs m_ampPreset to have been built by InitAmpPresets.
        /// </summary>
        public void BackupRcl(ushort rcppreset,ushort bupreset)
        {
            OcaLogger.Logger.Log(OcaLogger.LogLevel.Normal, "BackupRcl(ushort rcppreset, ushort bupreset)");
            if (m_ampPreset != null) m_ampPreset.backupAndRecallPreset(rcppreset,bupreset);
        }

        #endregion
    }
}
