/*
 * Maps two configuration sections onto Modbus registers: a list of event rules stored as 17-word
 * records, and an 11-word HMI settings record. Reading calls ProtocolModBus.ReadOperation from
 * m_Address and decodes the words into the section object held in m_serviceValue. Both
 * UpdateServiceValue overrides are empty, so decoding happens only inside the read methods.
 * Writing runs the other way: it encodes the object into the same word layout, calls
 * UnlockRegister, writes with ProtocolModBus.Write, and calls SaveRegister only after a successful
 * write. Names take five words and 32-bit values take two, converted by
 * DirisValueCommonUtilityFunctions helpers.
 */
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Driver;

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

using System.Runtime.CompilerServices;
using log4net;


namespace Rennetix.DirisDevice
{
/// <summary>
/// Classe de la valeur des événements de l'ECI
/// </summary>
public class DirisValueECIEventsConfiguration : DirisValueECIConfiguration
{
    /// <summary>
    /// Words per event record: five for the name, eight single-word fields, and two two-word values
    /// (5 + 8 + 4 = 17).
    /// </summary>
    private const ushort WORDSIZEOFEVENTS = 17; 
    /// <summary>
    /// Words read in the first block; 85 = 5 × 17, so the block holds five event records.
    /// </summary>
    private const ushort DATASIZEOFEVENTS1 = 85; 
    /// <summary>
    /// Words read in the second block, which starts right after the first, at m_Address + 85; it
    /// also holds five records.
    /// </summary>
    private const ushort DATASIZEOFEVENTS2 = 85; 
        
    public DirisValueECIEventsConfiguration(XElement xml_node_param) : base(xml_node_param)
    {
        // The protocol value is a list of register blocks, because events are read in two separate
        // requests instead of one.
        m_protoValue = new ModBusValueList();
        m_serviceValue = new CSectionContentEventsECI();
    }

    /// <summary>
    /// Deliberately empty: ReadServiceForced decodes the registers itself by calling ReadForced.
    /// </summary>
    protected override void UpdateServiceValue(object cacheParam = null) { }

    public override ICmdResult ReadServiceForced(string s_dev_name, object param)
    {
        ICmdResult statusCode;

        ProtocolModBus.ProtocolModBus protocolModBus = (object)Protocol as ProtocolModBus.ProtocolModBus;
            
        ModBusValueList modBusValue = (object)m_protoValue as ModBusValueList;
        // A fresh list drops blocks left from an earlier read, so ReadForced decodes only this
        // call's data.
        modBusValue.ValueAsRegisters = new List<ushort[]>();

        // If the first block fails, the second block is never requested and the call returns error
        // -4. ReadForced then is not called, so the previous Events list stays in the service
        // value.
        ushort[] serviceData = protocolModBus.ReadOperation(m_Address, DATASIZEOFEVENTS1, null);
        if (serviceData != null)
        {
            modBusValue.ValueAsRegisters.Add(serviceData);
            // The second block starts where the first ended. For example, with m_Address = 1000 it
            // starts at 1085, so the two requests cover 170 contiguous registers.
            serviceData = protocolModBus.ReadOperation((ushort)(m_Address + DATASIZEOFEVENTS1), DATASIZEOFEVENTS2, null);
            if (serviceData != null)
            {
                modBusValue.ValueAsRegisters.Add(serviceData);
                // Both blocks are in ValueAsRegisters by now, and ReadForced turns them into event
                // objects and the OK result.
                statusCode = ReadForced(s_dev_name, base.Cfg, protocolModBus);
            }
            else statusCode = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", Array.Empty<object>()));
        }
        else statusCode = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", Array.Empty<object>()));
        
        // The error message passes through string.Format with no arguments, so it is returned
        // unchanged.
        return statusCode;
    }

    /// <summary>
    /// Decodes the register blocks already stored in m_protoValue into m_serviceValue.Events,
    /// replacing that list. It makes no device request, so it depends on ReadServiceForced having
    /// filled ValueAsRegisters first.
    /// </summary>
    public ICmdResult ReadForced(string s_dev_name, Protocol.ServiceCfg Cfg, ProtocolModBus.ProtocolModBus protocolModBus)
    {
        ICmdResult statusCode;
        CSectionContentEventsECI sectionContentEvents = (object)m_serviceValue as CSectionContentEventsECI;
        ModBusValueList modBusValue = (object)m_protoValue as ModBusValueList;

        // The list is replaced before decoding, so a null ValueAsRegisters gives an empty Events
        // list and still an OK result.
        sectionContentEvents.Events = new List<CSectionContentEventECI>();
        if (modBusValue.ValueAsRegisters != null)
            foreach (ushort[] eventData in modBusValue.ValueAsRegisters)
                for (int cpt = 0; cpt < eventData.Count(); cpt += WORDSIZEOFEVENTS)
                {
                    CSectionContentEventECI cSectionContentEvent = new CSectionContentEventECI();

                    ushort[] wordsName = new ushort[5];
                    // The first five words of the record hold the name, packed as characters and
                    // decoded by the shared helper.
                    Array.Copy(eventData, cpt, wordsName, 0, 5);
                    cSectionContentEvent.Name = DirisValueCommonUtilityFunctions.GetStringFromFiveWordsValue(wordsName);

                    // Words 5 to 11 are cast straight to their enums, so a device code with no
                    // matching enum member is kept as an unnamed numeric value.
                    cSectionContentEvent.Mode = (EventMode)eventData[cpt + 5];
                    cSectionContentEvent.Operand1 = (EventOperand)eventData[cpt + 6];
                    cSectionContentEvent.Operand2 = (EventOperand)eventData[cpt + 7];
                    cSectionContentEvent.Severity = (EventSeverity)eventData[cpt + 8];
                    cSectionContentEvent.LogicalMode = (EventLogicalMode)eventData[cpt + 9];
                    cSectionContentEvent.CombinationMode = (EventCombinationMode)eventData[cpt + 10];
                    cSectionContentEvent.AnalogicalValueComparisonType = (EventAnalogicalValueComparisonType)eventData[cpt + 11];
                    // The hysteresis is one raw word (0 to 65535), with no scaling.
                    cSectionContentEvent.AnalogicalValueHyst = eventData[cpt + 12];
                    // Words 13–14 and 15–16 form 32-bit values through TwoWordsModBusValue. Its
                    // DoubleValue is cast to int, so any fractional part is truncated toward zero.
                    cSectionContentEvent.AnalogicalValueLow = (int)new TwoWordsModBusValue(eventData[cpt + 13], eventData[cpt + 14]).DoubleValue;
                    cSectionContentEvent.AnalogicalValueHigh = (int)new TwoWordsModBusValue(eventData[cpt + 15], eventData[cpt + 16]).DoubleValue;

                    sectionContentEvents.Events.Add(cSectionContentEvent);
                }

        // The result carries ServiceValue, which holds the Events list just rebuilt.
        statusCode = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
        return statusCode;
    }

    /// <summary>
    /// Writes every rule in the list, one 17-register write per rule. Writes happen only after the
    /// registers are unlocked, and a save is issued only if every write succeeded.
    /// </summary>
    public override ICmdResult WriteServiceForced(string s_dev_name,ServiceCfg service,CValue value,Protocol.Protocol protocol)
    {
        // Stays null only if the value is not an events section; every other path assigns it
        // before returning.
        ICmdResult statusCode = null;
        ushort[] regs;

        ProtocolModBus.ProtocolModBus protocolModBus = (object)protocol as ProtocolModBus.ProtocolModBus;
        // ProtocolModBus.Write needs the Modbus-specific configuration, so the generic ServiceCfg
        // is cast here.
        ServiceModBusCfg serviceModbus = (object)service as ServiceModBusCfg;
        CSectionContentEventsECI serviceValue = (object)value as CSectionContentEventsECI;
        if (serviceValue != null)
        {
            int cpt = 0;

            // Writes are attempted only after the unlock succeeds; a failed unlock result is
            // returned as is.
            statusCode = UnlockRegister(s_dev_name, service, value, protocol);
            if (statusCode != null && statusCode.Success)
            {
                // Counts the rules written so far and gives each rule its register slot: rule n
                // starts at m_Address + n × 17.
                int cpt2 = 0;
                foreach (CSectionContentEventECI cSectionEvents in serviceValue.Events)
                {
                    // cpt stays 0, so cpt * WORDSIZEOFEVENTS is 0 and every index below is just
                    // the field's offset within this 17-word buffer.
                    cpt = 0;
                    ushort[] valueToWrite = new ushort[WORDSIZEOFEVENTS];

                    // The name is packed into exactly five words, the same layout ReadForced
                    // decodes from words 0–4.
                    regs = DirisValueCommonUtilityFunctions.GetFiveWordsValueFromString(cSectionEvents.Name);

                    for (int cpt1 = 0; cpt1 < 5; cpt1++) valueToWrite[cpt * WORDSIZEOFEVENTS + cpt1] = regs[cpt1];

                    // Words 5 to 12 mirror the read layout, and each enum is written as its
                    // numeric code.
                    valueToWrite[cpt*WORDSIZEOFEVENTS + 5] = (ushort)cSectionEvents.Mode;
                    valueToWrite[cpt*WORDSIZEOFEVENTS + 6] = (ushort)cSectionEvents.Operand1;
                    valueToWrite[cpt*WORDSIZEOFEVENTS + 7] = (ushort)cSectionEvents.Operand2;
                    valueToWrite[cpt*WORDSIZEOFEVENTS + 8] = (ushort)cSectionEvents.Severity;
                    valueToWrite[cpt*WORDSIZEOFEVENTS + 9] = (ushort)cSectionEvents.LogicalMode;
                    valueToWrite[cpt*WORDSIZEOFEVENTS + 10] = (ushort)cSectionEvents.CombinationMode;
                    valueToWrite[cpt*WORDSIZEOFEVENTS + 11] = (ushort)cSectionEvents.AnalogicalValueComparisonType;
                    // The cast keeps only the low 16 bits of the hysteresis, so for example -1 is
                    // written as 65535.
                    valueToWrite[cpt*WORDSIZEOFEVENTS + 12] = (ushort)cSectionEvents.AnalogicalValueHyst;

                    // Each 32-bit threshold is split into two words and placed in the order
                    // ReadForced rebuilds them from: low at 13–14, high at 15–16.
                    regs = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(cSectionEvents.AnalogicalValueLow);

                    valueToWrite[cpt*WORDSIZEOFEVENTS + 13] = regs[0];
                    valueToWrite[cpt*WORDSIZEOFEVENTS + 14] = regs[1];

                    regs = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(cSectionEvents.AnalogicalValueHigh);

                    valueToWrite[cpt*WORDSIZEOFEVENTS + 15] = regs[0];
                    valueToWrite[cpt*WORDSIZEOFEVENTS + 16] = regs[1];

                    // One write per rule. With m_Address = 1000, rules 0, 1 and 2 go to 1000, 1017
                    // and 1034; cpt2++ advances the slot after the address is computed.
                    statusCode = protocolModBus.Write(s_dev_name, serviceModbus, (ushort)(m_Address + cpt2++ *WORDSIZEOFEVENTS), valueToWrite);
                    // A null or failed write result stops the loop, so later rules are not
                    // written.
                    if (statusCode == null || !statusCode.Success) break;
                }
                // The loop stops at the first failed write, so statusCode holds that failure or
                // the status of the last successful write.
                if (statusCode != null && statusCode.Success)
                    statusCode = SaveRegister(s_dev_name, serviceModbus, value, protocol);
            }
        }
        else statusCode = new CmdResult(s_dev_name, service.ServiceName, -2);
        
        return statusCode;
    }
    }

    /// <summary>
    /// Classe qui représente les valeurs du menu HMI
    /// </summary>
public class DirisValueECIHMIConfiguration : DirisValueECIConfiguration
{
    /// <summary>
    /// Prefix for the string ids of menu choices. Concatenating an enum gives its name, so
    /// ssMyscreens becomes "HMIDefaultMenu_ssMyscreens".
    /// </summary>
    protected const string DEFAULT_MENU = "HMIDefaultMenu_";
    /// <summary>
    /// Prefix for the string ids of language choices, for example "DisplayLanguage_English".
    /// </summary>
    public const string DISPLAY_LANGUAGE_STR = "DisplayLanguage_";
        
    public DirisValueECIHMIConfiguration(XElement xml_node_param) : base(xml_node_param)
    {
        // A list-type protocol value is created here too, but the HMI read decodes straight from
        // the returned array and does not store blocks in it.
        m_protoValue = new ModBusValueList();
        m_serviceValue = new CSectionContentHMIECI();
    }

    /// <summary>
    /// Deliberately empty: ReadServiceForced decodes the registers directly into the HMI section.
    /// </summary>
    protected override void UpdateServiceValue(object cacheParam = null) { }
        
    public override ICmdResult ReadServiceForced(string s_dev_name, object param)
    {
        ICmdResult statusCode;

        ProtocolModBus.ProtocolModBus protocolModBus = (object)Protocol as ProtocolModBus.ProtocolModBus;
        CSectionContentHMIECI sectionContentHMI = (object)m_serviceValue as CSectionContentHMIECI;
        // The version is read before the HMI block, because it decides below whether the language
        // choices are filled in.
        double jBUSVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrion(base.Cfg, Protocol);

        // The menu choices are filled even if the read below fails.
        AssingAvailableDefaultMenuType();

        // Reads m_Length words, and the decoding below indexes words 0 to 10, so the configured
        // length has to cover at least 11 words.
        ushort[] serviceData = protocolModBus.ReadOperation(m_Address, m_Length, null);
        if (serviceData != null)
        {
            ushort[] wordsName = serviceData.Take(5).ToArray();
            sectionContentHMI.Name = DirisValueCommonUtilityFunctions.GetStringFromFiveWordsValue(wordsName);
            // Below JBUS version 2 the language list is left as it was, so a caller may see a list
            // from an earlier read or none at all.
            if (jBUSVersion >= 2d)
                sectionContentHMI.AvailableLanguages = GetAvailableLanguageForJBusVersionTwo();
            // Language codes are mapped through GetHMILanguage, which turns any code outside 0–3
            // into English.
            sectionContentHMI.Language = GetHMILanguage(serviceData[5]);
            sectionContentHMI.Contrast = (int)serviceData[6];
            // Backlight intensity and timeout pass through OneWordModBusValue, while contrast uses
            // the raw word.
            sectionContentHMI.BackLigthIntensity = (int)new OneWordModBusValue(serviceData[7]).IntValue;
            sectionContentHMI.BackLightTimeOut = (int)new OneWordModBusValue(serviceData[8]).IntValue;
            // The menu code is cast straight to HMIDefaultMenu, so a code with no matching member
            // is kept as a bare number.
            sectionContentHMI.DefaultMenu = (HMIDefaultMenu)serviceData[9];
            // A screen code means something only within its menu, so both words are needed. For
            // example, menu 3 with screen 2 gives Energy_Rct_Energy, while menu 0 with screen 2
            // gives ssMyscreens_AdditionalView_2.
            sectionContentHMI.DefaultScreen = GetDefaultScreen(serviceData[9], serviceData[10]);

            statusCode = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, ServiceValue);
        }
        else statusCode = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", Array.Empty<object>()));
        
        return statusCode;
    }

    /// <summary>
    /// Turns the device's language code into DisplayLanguage, and SetDisplayLanguage is its
    /// reverse. Any code other than 0–3 becomes English, so such codes do not survive a
    /// read-then-write round trip.
    /// </summary>
    private DisplayLanguage GetHMILanguage(ushort language)
    {
        switch (language)
        {
            case 0: return DisplayLanguage.English;
            case 1: return DisplayLanguage.Francais;
            case 2: return DisplayLanguage.Peninsular_Espanola;
            case 3: return DisplayLanguage.Italiano;
            default: return DisplayLanguage.English;
        }
    }

    /// <summary>
    /// Builds the four language choices with their string ids. A temporary section object only
    /// holds the list, and only the list is returned.
    /// </summary>
    private IList<EnumValue> GetAvailableLanguageForJBusVersionTwo()
    {
        CSectionContentHMIECI availableLanguages = new CSectionContentHMIECI();
        availableLanguages.AvailableLanguages = new List<EnumValue>();
        availableLanguages.AvailableLanguages.Add(new EnumValue { Value = (int)DisplayLanguage.English, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.English });
        availableLanguages.AvailableLanguages.Add(new EnumValue { Value = (int)DisplayLanguage.Francais, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Francais });
        availableLanguages.AvailableLanguages.Add(new EnumValue { Value = (int)DisplayLanguage.Peninsular_Espanola, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Peninsular_Espanola });
        availableLanguages.AvailableLanguages.Add(new EnumValue { Value = (int)DisplayLanguage.Italiano, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Italiano });

        return availableLanguages.AvailableLanguages;
    }

    /// <summary>
    /// Decodes the screen word for a given menu word. An unknown screen code falls back to the
    /// menu's first screen, except under menu 2, where it gives ssMyscreens_MainView. An unknown
    /// menu code also gives ssMyscreens_MainView.
    /// </summary>
    private HMIDefaultScreen GetDefaultScreen(ushort menu, ushort screen)
    {
        switch (menu)
        {
            // The ssMyscreens menu has 35 screens: code 0 is the main view and codes 1–34 are the
            // additional views with the same number.
            case 0: //default screen associates with HMI menu 0 => ssMyscreens
                switch (screen)
                {
                    case 0: return HMIDefaultScreen.ssMyscreens_MainView;
                    case 1: return HMIDefaultScreen.ssMyscreens_AdditionalView_1;
                    case 2: return HMIDefaultScreen.ssMyscreens_AdditionalView_2;
                    case 3: return HMIDefaultScreen.ssMyscreens_AdditionalView_3;
                    case 4: return HMIDefaultScreen.ssMyscreens_AdditionalView_4;
                    case 5: return HMIDefaultScreen.ssMyscreens_AdditionalView_5;
                    case 6: return HMIDefaultScreen.ssMyscreens_AdditionalView_6;
                    case 7: return HMIDefaultScreen.ssMyscreens_AdditionalView_7;
                    case 8: return HMIDefaultScreen.ssMyscreens_AdditionalView_8;
                    case 9: return HMIDefaultScreen.ssMyscreens_AdditionalView_9;
                    case 10: return HMIDefaultScreen.ssMyscreens_AdditionalView_10;
                    case 11: return HMIDefaultScreen.ssMyscreens_AdditionalView_11;
                    case 12: return HMIDefaultScreen.ssMyscreens_AdditionalView_12;
                    case 13: return HMIDefaultScreen.ssMyscreens_AdditionalView_13;
                    case 14: return HMIDefaultScreen.ssMyscreens_AdditionalView_14;
                    case 15: return HMIDefaultScreen.ssMyscreens_AdditionalView_15;
                    case 16: return HMIDefaultScreen.ssMyscreens_AdditionalView_16;
                    case 17: return HMIDefaultScreen.ssMyscreens_AdditionalView_17;
                    case 18: return HMIDefaultScreen.ssMyscreens_AdditionalView_18;
                    case 19: return HMIDefaultScreen.ssMyscreens_AdditionalView_19;
                    case 20: return HMIDefaultScreen.ssMyscreens_AdditionalView_20;
                    case 21: return HMIDefaultScreen.ssMyscreens_AdditionalView_21;
                    case 22: return HMIDefaultScreen.ssMyscreens_AdditionalView_22;
                    case 23: return HMIDefaultScreen.ssMyscreens_AdditionalView_23;
                    case 24: return HMIDefaultScreen.ssMyscreens_AdditionalView_24;
                    case 25: return HMIDefaultScreen.ssMyscreens_AdditionalView_25;
                    case 26: return HMIDefaultScreen.ssMyscreens_AdditionalView_26;
                    case 27: return HMIDefaultScreen.ssMyscreens_AdditionalView_27;
                    case 28: return HMIDefaultScreen.ssMyscreens_AdditionalView_28;
                    case 29: return HMIDefaultScreen.ssMyscreens_AdditionalView_29;
                    case 30: return HMIDefaultScreen.ssMyscreens_AdditionalView_30;
                    case 31: return HMIDefaultScreen.ssMyscreens_AdditionalView_31;
                    case 32: return HMIDefaultScreen.ssMyscreens_AdditionalView_32;
                    case 33: return HMIDefaultScreen.ssMyscreens_AdditionalView_33;
                    case 34: return HMIDefaultScreen.ssMyscreens_AdditionalView_34;
                    default: return HMIDefaultScreen.ssMyscreens_MainView;
                }
            // The PQSummary menu has nine screens, codes 0–8.
            case 1://default screen associates with HMI menu 1 => PQSummary
                switch (screen)
                {
                    case 0: return HMIDefaultScreen.PQSummary_UIIHnNP;
                    case 1: return HMIDefaultScreen.PQSummary_Ua_Va_Vb_Vc_;
                    case 2: return HMIDefaultScreen.PQSummary_I1_I2_I3;
                    case 3: return HMIDefaultScreen.PQSummary_Va1_Pa_PFa;
                    case 4: return HMIDefaultScreen.PQSummary_Vb1_Pb_PFb;
                    case 5: return HMIDefaultScreen.PQSummary_Vc1_Pc_PFc;
                    case 6: return HMIDefaultScreen.PQSummary_P_Q_S;
                    case 7: return HMIDefaultScreen.PQSummary_PF_THDUa_THDUb;
                    case 8: return HMIDefaultScreen.PQSummary_THDUc_THDVa1_THDVb1;
                    default: return HMIDefaultScreen.PQSummary_UIIHnNP;
                }
            // The Power menu has two screens: code 0 for P and code 1 for Q.
            case 2://default screen associates with HMI menu 2 => Power
                switch (screen)
                {
                    case 0: return HMIDefaultScreen.Power_Par_phases_P;
                    case 1: return HMIDefaultScreen.Power_Par_phases_Q;
                    default: return HMIDefaultScreen.ssMyscreens_MainView;
                }
            // The Energy menu has ten screens, codes 0–9.
            case 3://default screen associates with HMI menu 3 => Energy
                switch (screen)
                {
                    case 0: return HMIDefaultScreen.Energy_Act_Energy;
                    case 1: return HMIDefaultScreen.Energy_App_Energy;
                    case 2: return HMIDefaultScreen.Energy_Rct_Energy;
                    case 3: return HMIDefaultScreen.Energy_Rcp_Energy;
                    case 4: return HMIDefaultScreen.Energy_Tot_Sum_of_phases_P;
                    case 5: return HMIDefaultScreen.Energy_Tot_Sum_of_phases_Q;
                    case 6: return HMIDefaultScreen.Energy_Tot_Sum_of_phases_N;
                    case 7: return HMIDefaultScreen.Energy_Partial_Energy_P;
                    case 8: return HMIDefaultScreen.Energy_Partial_Energy_Q;
                    case 9: return HMIDefaultScreen.Energy_Partial_Energy_N;
                    default: return HMIDefaultScreen.Energy_Act_Energy;
                }
            // The Fundamental menu has three screens, codes 0–2.
            case 4://default screen associates with HMI menu 4 => Fundamental
                switch (screen)
                {
                    case 0: return HMIDefaultScreen.Fundamental_Voltage_Ua1_Fundamental;
                    case 1: return HMIDefaultScreen.Fundamental_Power_P1_Q1_N1;
                    case 2: return HMIDefaultScreen.Fundamental_Power_PF1_PF1_Angles;
                    default: return HMIDefaultScreen.Fundamental_Voltage_Ua1_Fundamental;
                }
            default: return HMIDefaultScreen.ssMyscreens_MainView;
        }
    }

    /// <summary>
    /// Fills the menu choices offered to callers: ssMyscreens, PQSummary, Energy and Fundamental,
    /// each with a "HMIDefaultMenu_" string id. It is virtual, so a derived class can offer a
    /// different list.
    /// </summary>
    protected virtual void AssingAvailableDefaultMenuType()
    {
        // Writes into the shared service value, so the list is part of what the next read returns.
        CSectionContentHMIECI availableDefaultMenuType = (object)m_serviceValue as CSectionContentHMIECI;
        availableDefaultMenuType.AvailableDefaultMenuType = new List<EnumValue>();
        availableDefaultMenuType.AvailableDefaultMenuType.Add(new EnumValue { Value = (int)HMIDefaultMenu.ssMyscreens, EnumStringId = DEFAULT_MENU + HMIDefaultMenu.ssMyscreens });
        availableDefaultMenuType.AvailableDefaultMenuType.Add(new EnumValue { Value = (int)HMIDefaultMenu.PQSummary, EnumStringId = DEFAULT_MENU + HMIDefaultMenu.PQSummary });
        availableDefaultMenuType.AvailableDefaultMenuType.Add(new EnumValue { Value = (int)HMIDefaultMenu.Energy, EnumStringId = DEFAULT_MENU + HMIDefaultMenu.Energy });
        availableDefaultMenuType.AvailableDefaultMenuType.Add(new EnumValue { Value = (int)HMIDefaultMenu.Fundamental, EnumStringId = DEFAULT_MENU + HMIDefaultMenu.Fundamental });
    }

    /// <summary>
    /// Encodes the HMI section into one 11-word record and writes it in a single request. The
    /// device is unlocked first, and SaveRegister is called only if that write succeeded.
    /// </summary>
    public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
    {
        ICmdResult statusCode = null;

        ProtocolModBus.ProtocolModBus protocolModBus = (object)protocol as ProtocolModBus.ProtocolModBus;
        ServiceModBusCfg serviceModbus = (object)service as ServiceModBusCfg;
        CSectionContentHMIECI serviceValue = (object)value as CSectionContentHMIECI;
        if (serviceValue != null)
        {
            statusCode = UnlockRegister(s_dev_name, service, value, protocol);
            if (statusCode != null && statusCode.Success)
            {

                // The layout matches ReadServiceForced: name in words 0–4, then language,
                // contrast, backlight intensity, backlight timeout, menu and screen in words 5 to
                // 10.
                ushort[] valueToWrite = new ushort[11];

                ushort[] regs = DirisValueCommonUtilityFunctions.GetFiveWordsValueFromString(serviceValue.Name);
                for (int cpt = 0; cpt < 5; cpt++) valueToWrite[cpt] = regs[cpt];
                // The language is mapped back to its device code, with any language outside the
                // four known ones written as 0.
                valueToWrite[5] = SetDisplayLanguage(serviceValue.Language);
                // Each int is cast to ushort, which keeps only its low 16 bits, so for example -1
                // becomes 65535.
                valueToWrite[6] = (ushort)serviceValue.Contrast;
                valueToWrite[7] = (ushort)serviceValue.BackLigthIntensity;
                valueToWrite[8] = (ushort)serviceValue.BackLightTimeOut;
                valueToWrite[9] = (ushort)serviceValue.DefaultMenu;
                // The screen code depends on the menu chosen in word 9, so both values go to
                // SetDefaultScreen.
                valueToWrite[10] = SetDefaultScreen(serviceValue.DefaultMenu, serviceValue.DefaultScreen);

                statusCode = protocolModBus.Write(s_dev_name, serviceModbus, m_Address, valueToWrite);
                // Save is skipped when the write fails, and that failure is returned instead.
                if (statusCode != null && statusCode.Success)
                    statusCode = SaveRegister(s_dev_name, serviceModbus, value, protocol);

            }
        }
        else statusCode = new CmdResult(s_dev_name, service.ServiceName, -2);
        
        return statusCode;
    }

    /// <summary>
    /// Reverse of GetHMILanguage: English, Francais, Peninsular_Espanola and Italiano give 0 to 3,
    /// and any other value gives 0.
    /// </summary>
    private ushort SetDisplayLanguage(DisplayLanguage displayLanguage)
        {
            switch (displayLanguage)
            {
                case DisplayLanguage.English: return 0;
                case DisplayLanguage.Francais: return 1;
                case DisplayLanguage.Peninsular_Espanola: return 2;
                case DisplayLanguage.Italiano: return 3;
                default: return 0;
            }
        }

    /// <summary>
    /// Reverse of GetDefaultScreen. A screen that does not belong to the chosen menu is written as
    /// 0. For example, menu Energy with screen PQSummary_P_Q_S writes 0, which reads back as
    /// Energy_Act_Energy.
    /// </summary>
    private ushort SetDefaultScreen(HMIDefaultMenu hmiDefaultMenu, HMIDefaultScreen hmiDefaultScreen)
    {
        switch (hmiDefaultMenu)
        {
            case HMIDefaultMenu.ssMyscreens://default screen associates with HMI menu 0 => ssMyscreens
                switch (hmiDefaultScreen)
                {
                    // The numbering matches GetDefaultScreen: the main view is 0 and additional
                    // view n is n.
                    case HMIDefaultScreen.ssMyscreens_MainView: return 0;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_1: return 1;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_2: return 2;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_3: return 3;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_4: return 4;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_5: return 5;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_6: return 6;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_7: return 7;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_8: return 8;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_9: return 9;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_10: return 10;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_11: return 11;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_12: return 12;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_13: return 13;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_14: return 14;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_15: return 15;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_16: return 16;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_17: return 17;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_18: return 18;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_19: return 19;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_20: return 20;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_21: return 21;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_22: return 22;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_23: return 23;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_24: return 24;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_25: return 25;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_26: return 26;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_27: return 27;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_28: return 28;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_29: return 29;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_30: return 30;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_31: return 31;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_32: return 32;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_33: return 33;
                    case HMIDefaultScreen.ssMyscreens_AdditionalView_34: return 34;
                    default: return 0;
                }
            // These codes must stay in step with the PQSummary branch of GetDefaultScreen for
            // values to survive a round trip.
            case HMIDefaultMenu.PQSummary://default screen associates with HMI menu 1 => PQSummary
                switch (hmiDefaultScreen)
                {
                    case HMIDefaultScreen.PQSummary_UIIHnNP: return 0;
                    case HMIDefaultScreen.PQSummary_Ua_Va_Vb_Vc_: return 1;
                    case HMIDefaultScreen.PQSummary_I1_I2_I3: return 2;
                    case HMIDefaultScreen.PQSummary_Va1_Pa_PFa: return 3;
                    case HMIDefaultScreen.PQSummary_Vb1_Pb_PFb: return 4;
                    case HMIDefaultScreen.PQSummary_Vc1_Pc_PFc: return 5;
                    case HMIDefaultScreen.PQSummary_P_Q_S: return 6;
                    case HMIDefaultScreen.PQSummary_PF_THDUa_THDUb: return 7;
                    case HMIDefaultScreen.PQSummary_THDUc_THDVa1_THDVb1: return 8;
                    default: return 0;
                }
            // Power screens P and Q are 0 and 1; anything else is written as 0.
            case HMIDefaultMenu.Power://default screen associates with HMI menu 2 => Power
                switch (hmiDefaultScreen)
                {
                    case HMIDefaultScreen.Power_Par_phases_P: return 0;
                    case HMIDefaultScreen.Power_Par_phases_Q: return 1;
                    default: return 0;
                }
            // Energy screens are numbered 0–9, in the same order as the read mapping.
            case HMIDefaultMenu.Energy://default screen associates with HMI menu 3 => Energy
                switch (hmiDefaultScreen)
                {
                    case HMIDefaultScreen.Energy_Act_Energy: return 0;
                    case HMIDefaultScreen.Energy_App_Energy: return 1;
                    case HMIDefaultScreen.Energy_Rct_Energy: return 2;
                    case HMIDefaultScreen.Energy_Rcp_Energy: return 3;
                    case HMIDefaultScreen.Energy_Tot_Sum_of_phases_P: return 4;
                    case HMIDefaultScreen.Energy_Tot_Sum_of_phases_Q: return 5;
                    case HMIDefaultScreen.Energy_Tot_Sum_of_phases_N: return 6;
                    case HMIDefaultScreen.Energy_Partial_Energy_P: return 7;
                    case HMIDefaultScreen.Energy_Partial_Energy_Q: return 8;
                    case HMIDefaultScreen.Energy_Partial_Energy_N: return 9;
                    default: return 0;
                }
            // Fundamental screens are numbered 0–2, in the same order as the read mapping.
            case HMIDefaultMenu.Fundamental://default screen associates with HMI menu 4 => Fundamental
                switch (hmiDefaultScreen)
                {
                    case HMIDefaultScreen.Fundamental_Voltage_Ua1_Fundamental: return 0;
                    case HMIDefaultScreen.Fundamental_Power_P1_Q1_N1: return 1;
                    case HMIDefaultScreen.Fundamental_Power_PF1_PF1_Angles: return 2;
                    default: return 0;
                }
            // A menu outside the five handled ones gets screen code 0.
            default: return 0;
        }
    }
}
}
