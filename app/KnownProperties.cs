using System;
using System.IO;
using System.Reflection;
using Microsoft.Exchange.WebServices.Data;

// The list builders of both CExtendedKnownProperties classes on the one set of property definitions.
internal partial class CExtendedKnownProperties : EWSEditor.Common.CExtendedKnownProperties
{
}

namespace EWSEditor.Common
{
    internal partial class CExtendedKnownProperties
    {
        public static ExtendedPropertyDefinition ContactV3SyncVersion;
        public static ExtendedPropertyDefinition PidTagViewDescriptorVersion;

        // Each definition from KnownProperties.txt ([MS-OXPROPS]), one a line:
        //   name 0xTAG type | name SET 0xLID type | name SET string-name type
        // SET is a property set's GUID or its PSETID_/PS_ short name below; '#' starts a comment.
        static CExtendedKnownProperties()
        {
            using (Stream pStream = typeof(CExtendedKnownProperties).Assembly.GetManifestResourceStream("KnownProperties.txt"))
            using (StreamReader pReader = new StreamReader(pStream))
            {
                string strLine;
                while ((strLine = pReader.ReadLine()) != null)
                {
                    string[] pParts = strLine.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (pParts.Length == 0)
                        continue;
                    FieldInfo pField = typeof(CExtendedKnownProperties).GetField(pParts[0], BindingFlags.Static | BindingFlags.Public)
                        ?? throw new InvalidDataException("KnownProperties.txt: no field " + pParts[0]);
                    MapiPropertyType eType = (MapiPropertyType)Enum.Parse(typeof(MapiPropertyType), pParts[pParts.Length - 1]);
                    ExtendedPropertyDefinition pDef;
                    if (pParts.Length == 3)
                        pDef = new ExtendedPropertyDefinition(Number(pParts[1]), eType);
                    else if (pParts[2].StartsWith("0x"))
                        pDef = new ExtendedPropertyDefinition(SetGuid(pParts[1]), Number(pParts[2]), eType);
                    else
                        pDef = new ExtendedPropertyDefinition(SetGuid(pParts[1]), pParts[2], eType);
                    pField.SetValue(null, pDef);
                }
            }
        }

        private static int Number(string strValue) => Convert.ToInt32(strValue, 16);

        private static Guid SetGuid(string strName)
        {
            switch (strName)
            {
                case "PSETID_Common": return new Guid("00062008-0000-0000-C000-000000000046");
                case "PSETID_Address": return new Guid("00062004-0000-0000-C000-000000000046");
                case "PSETID_Appointment": return new Guid("00062002-0000-0000-C000-000000000046");
                case "PSETID_Task": return new Guid("00062003-0000-0000-C000-000000000046");
                case "PSETID_Log": return new Guid("0006200A-0000-0000-C000-000000000046");
                case "PSETID_Note": return new Guid("0006200E-0000-0000-C000-000000000046");
                case "PSETID_Meeting": return new Guid("6ED8DA90-450B-101B-98DA-00AA003F1305");
                case "PSETID_Sharing": return new Guid("00062040-0000-0000-C000-000000000046");
                case "PSETID_PostRss": return new Guid("00062041-0000-0000-C000-000000000046");
                case "PSETID_Report": return new Guid("00062013-0000-0000-C000-000000000046");
                case "PSETID_Remote": return new Guid("00062014-0000-0000-C000-000000000046");
                case "PSETID_UnifiedMessaging": return new Guid("4442858E-A9E3-4E80-B900-317A210CC15B");
                case "PSETID_AirSync": return new Guid("71035549-0739-4DCB-9163-00F0580DBBDF");
                case "PSETID_Attachment": return new Guid("96357F7F-59E1-47D0-99A7-46515C183B54");
                case "PSETID_CalendarAssistant": return new Guid("11000E07-B51B-40D6-AF21-CAA85EDAB1D0");
                case "PSETID_Messaging": return new Guid("41F28F13-83F4-4114-A584-EEDB5A6B0BFF");
                case "PSETID_XmlExtractedEntities": return new Guid("23239608-685D-4732-9C55-4C95CB4E8E33");
                case "PS_PUBLIC_STRINGS": return new Guid("00020329-0000-0000-C000-000000000046");
                case "PS_INTERNET_HEADERS": return new Guid("00020386-0000-0000-C000-000000000046");
                case "PS_MAPI": return new Guid("00020328-0000-0000-C000-000000000046");
                default: return new Guid(strName);
            }
        }
    }
}
