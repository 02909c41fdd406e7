/*
 * Maps a numeric device identifier to one of seven amplifier families, and from that family to a
 * TCP port and to numeric codes for settings, status, error, preset and input-monitoring items.
 * The identifier is set through the first constructor, SetDeviceByGuid or SetDeviceByString, and
 * each of these calls SetDevicePortAuto for a nonzero identifier so the port follows the family.
 * The family tests look only at the low byte of the identifier. Every GetOno_ method branches on
 * those tests and returns 0 when no family matches or when the matched family has no entry for
 * that item. SetDevicePort can override the chosen port.
 */
using System;

namespace Oca_Device_Ono
{
    public class OcaDeviceType
    {
        /// <summary>
        /// Raw identifier as stored; GetDeviceString compares the whole value, while the Is...
        /// tests first mask it with m_deviceGuidFilter.
        /// </summary>
        protected UInt32 m_deviceGuid;
        /// <summary>
        /// Stays 0 until SetDevicePortAuto or SetDevicePort assigns it, and keeps its old value
        /// when a later identifier matches no family.
        /// </summary>
        protected int m_devicePort;
        /// <summary>
        /// Keeps only the low byte for family tests: 0x10A masked gives 0x0A, so Is10D is true for
        /// it while GetDeviceString still returns "Error".
        /// </summary>
        private UInt32 m_deviceGuidFilter = 0xFF;

        /// <summary>
        /// A zero identifier skips port selection, which leaves the port at 0.
        /// </summary>
        public OcaDeviceType(UInt32 deviceGuid)
        {
            m_deviceGuid = deviceGuid;
            if (m_deviceGuid != 0)
            {
                SetDevicePortAuto();
            }
        }

        /// <summary>
        /// Leaves the identifier and the port at 0, so every GetOno_ method returns 0 until an
        /// identifier is set.
        /// </summary>
        public OcaDeviceType()
        {
        }

        public UInt32 GetDeviceGuid()
        {
            return m_deviceGuid;
        }

        /// <summary>
        /// Stores the value even when it is 0. Returns true for any nonzero value, even one that
        /// matches no family; in that case the port is left unchanged. For example, 5 returns true
        /// and keeps the previous port.
        /// </summary>
        public Boolean SetDeviceByGuid(UInt32 deviceGuid)
        {
            m_deviceGuid = deviceGuid;
            if (m_deviceGuid != 0)
            {
                SetDevicePortAuto();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches the seven names exactly and case-sensitively. Any other string, null included,
        /// falls to default: it clears the identifier to 0 and returns false, and the port stays as
        /// it was.
        /// </summary>
        public Boolean SetDeviceByString(String deviceType)
        {
            switch (deviceType)
            {
                case "10D": 
                    m_deviceGuid = 10;
                    break;
                case "30D":
                    m_deviceGuid = 11;
                    break;
                case "D20":
                    m_deviceGuid = 9;
                    break;
                case "D80":
                    m_deviceGuid = 7;
                    break;
                case "40D":
                    m_deviceGuid = 19;
                    break;
                case "D40":
                    m_deviceGuid = 18;
                    break;
                case "5D":
                    m_deviceGuid = 224;
                    break;
                default:
                    m_deviceGuid = 0;
                    break;
            }
            if (m_deviceGuid != 0)
            {
                SetDevicePortAuto();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reverses SetDeviceByString for the seven exact identifiers. Any other value gives
        /// "Error", including one whose low byte matches a family but which has higher bits set.
        /// </summary>
        public String GetDeviceString()
        {
            switch (m_deviceGuid)
            {
                case 10:
                    return "10D";
                case 11:
                    return "30D";
                case 9:
                    return "D20";
                case 7:
                    return "D80";
                case 19:
                    return "40D";
                case 18:
                    return "D40";
                case 224:
                    return "5D";
                default:
                    return "Error";
            }
        }

        /// <summary>
        /// Returns 0 if SetDevicePort was never called and no identifier that matches a family has
        /// been set.
        /// </summary>
        public int GetDevicePort()
        {
            return m_devicePort;
        }

        /// <summary>
        /// Overrides the automatic port until a later successful SetDeviceByGuid or
        /// SetDeviceByString replaces it.
        /// </summary>
        public void SetDevicePort(int port)
        {
            m_devicePort = port;
        }

        /// <summary>
        /// Picks 30013 for 10D, 30D, D20 and D80, and 50014 for 40D, D40 and 5D. The masked values
        /// are all different, so at most one branch assigns; with no match the port keeps its
        /// current value.
        /// </summary>
        private void SetDevicePortAuto()
        {
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                m_devicePort = 30013;
            } else if (Is40D() || IsD40())
            {
                m_devicePort = 50014;
            }
            if (Is5D())
            {
                m_devicePort = 50014;
            }
        }

        /// <summary>
        /// Clears the identifier to 0 when its low byte matches none of the seven families, which
        /// makes GetDeviceString return "Error" and every GetOno_ method return 0.
        /// </summary>
        private void verifyDeviceGuid()
        {
            if (!Is10D() && !Is30D() && !IsD20() && !IsD80() && !IsD40() && !Is40D() && !Is5D())
            {
                m_deviceGuid = 0;
            }
        }

        /// <summary>
        /// Each Is... test compares only the masked low byte, so identifiers that differ only above
        /// bit 7 fall into the same family.
        /// </summary>
        private Boolean Is10D()
        {
            return ((m_deviceGuid & m_deviceGuidFilter) == 10);
        }

        private Boolean Is30D()
        {
            return ((m_deviceGuid & m_deviceGuidFilter) == 11);
        }

        private Boolean IsD20()
        {
            return ((m_deviceGuid & m_deviceGuidFilter) == 9);
        }

        private Boolean IsD80()
        {
            return ((m_deviceGuid & m_deviceGuidFilter) == 7);
        }

        private Boolean Is40D()
        {
            return ((m_deviceGuid & m_deviceGuidFilter) == 19);
        }

        private Boolean IsD40()
        {
            return ((m_deviceGuid & m_deviceGuidFilter) == 18);
        }

        private Boolean Is5D()
        {
            // 0xE0 is 224, the value SetDeviceByString assigns for "5D".
            return ((m_deviceGuid & m_deviceGuidFilter) == 0xE0);
        }

        /// <summary>
        /// Like the other GetOno_ methods, this tests the 10D group first, then the 40D group, then
        /// 5D, and returns 0 when none matches. It is the only one that also logs its result at
        /// Debug level, with the device name appended right after the number.
        /// </summary>
        public UInt32 GetOno_Settings_PwrOn()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0100;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0100;
            }
            else if (Is5D())
            {
                obj = 0x0101;
            }

            OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "GetOno_Settings_PwrOn " + obj + GetDeviceString());

            return obj;
        }

        public UInt32 GetOno_Status_PwrOk()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0300;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0300;
            }
            else if (Is5D())
            {
                obj = 0x0301;
            }
            return obj;
        }

        public UInt32 GetOno_Error_GnrlErr()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0500;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0500;
            }
            else if (Is5D())
            {
                obj = 0x0501;
            }
            return obj;
        }

        /// <summary>
        /// Returns a different code for each of the three groups, so the identifier must be set
        /// before this is read.
        /// </summary>
        public UInt32 GetOno_Error_DeviceErr()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0515;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0514;
            }
            else if (Is5D())
            {
                obj = 0x0508;
            }
            return obj;
        }

        public UInt32 GetOno_Error_ErrorText()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0502;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0502;
            }
            else if (Is5D())
            {
                obj = 0x0503;
            }
            return obj;
        }

        public UInt32 GetOno_ChErr_ChannelErr()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0600;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0600;
            }
            else if (Is5D())
            {
                obj = 0x0601;
            }
            return obj;
        }

        public UInt32 GetOno_ChErr_ErrorText()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0602;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0602;
            }
            else if (Is5D())
            {
                obj = 0x0603;
            }
            return obj;
        }

        public UInt32 GetOno_Settings_DeviceName()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x010D;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x010C;
            }
            else if (Is5D())
            {
                obj = 0x0108;
            }
            return obj;
        }

        public UInt32 GetOno_Config_ChannelName()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0215;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0213;
            }
            else if (Is5D())
            {
                obj = 0x0204;
            }
            return obj;
        }

        /// <summary>
        /// Returns the same code for all three groups; only an unmatched identifier gives 0.
        /// </summary>
        public UInt32 GetOno_Config_Mute()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0205;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0205;
            }
            else if (Is5D())
            {
                obj = 0x0205;
            }
            return obj;
        }

        /// <summary>
        /// As with Mute, all three groups share the code, and the result is 0 only when no family
        /// matches.
        /// </summary>
        public UInt32 GetOno_Config_PotiLevel()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0206;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0206;
            }
            else if (Is5D())
            {
                obj = 0x0206;
            }
            return obj;
        }

        /// <summary>
        /// Has no 5D branch, so a 5D identifier returns 0, the same as an unknown one; a 0 result
        /// cannot tell the two apart.
        /// </summary>
        public UInt32 GetOno_Settings_SelectedPreset()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0120;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0114;
            }
            return obj;
        }

        /// <summary>
        /// Also has no 5D branch and returns 0 for 5D.
        /// </summary>
        public UInt32 GetOno_Status_PresetModified()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0314;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0311;
            }
            return obj;
        }

        /// <summary>
        /// The preset codes differ between the 10D and 40D groups and are 0 for 5D.
        /// </summary>
        public UInt32 GetOno_Preset_PresetName()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x1000;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x1400;
            }
            return obj;
        }

        public UInt32 GetOno_Preset_PresetState()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x1001;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x1401;
            }
            return obj;
        }

        /// <summary>
        /// Returns the same code for the 10D and 40D groups, and 0 for 5D or an unmatched
        /// identifier.
        /// </summary>
        public UInt32 GetOno_AmpPresets()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x2713;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x2713;
            }
            return obj;
        }

        public UInt32 GetOno_ChStatus_AmpTemperatures()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0417;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0414;
            }
            else if (Is5D())
            {
                obj = 0x0409;
            }
            return obj;
        }

        public UInt32 GetOno_En_En_Enabled()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0900;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x0900;
            }
            else if (Is5D())
            {
                obj = 0x0901;
            }
            return obj;
        }

        /// <summary>
        /// All three groups have an analog code here, and each group's code is different.
        /// </summary>
        public UInt32 GetOno_InputMonitoring_Analog_Enable()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0F00;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x1100;
            }
            else if (Is5D())
            {
                obj = 0x0E01;
            }
            return obj;
        }

        /// <summary>
        /// Only the 10D and 40D groups have a digital code; 5D returns 0 here and has a Dante entry
        /// instead.
        /// </summary>
        public UInt32 GetOno_InputMonitoring_Digital_Enable()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0F0A;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x1200;
            }
            return obj;
        }

        /// <summary>
        /// Only 5D has a code here; every other family returns 0.
        /// </summary>
        public UInt32 GetOno_InputMonitoring_Dante_Enable()
        {
            UInt32 obj = 0;
            if (Is5D())
            {
                obj = 0x0F01;
            }
            return obj;
        }

        public UInt32 GetOno_InputMonitoring_Analog_Err()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0F09;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x1109;
            }
            else if (Is5D())
            {
                obj = 0x0E0A;
            }
            return obj;
        }

        /// <summary>
        /// Returns 0 for 5D, matching GetOno_InputMonitoring_Digital_Enable.
        /// </summary>
        public UInt32 GetOno_InputMonitoring_Digital_Err()
        {
            UInt32 obj = 0;
            if (Is10D() || Is30D() || IsD20() || IsD80())
            {
                obj = 0x0F13;
            }
            else if (Is40D() || IsD40())
            {
                obj = 0x1209;
            }
            return obj;
        }

        /// <summary>
        /// Is nonzero only for 5D, matching GetOno_InputMonitoring_Dante_Enable.
        /// </summary>
        public UInt32 GetOno_InputMonitoring_Dante_Err()
        {
            UInt32 obj = 0;
            if (Is5D())
            {
                obj = 0x0F0A;
            }
            return obj;
        }
    }
}
