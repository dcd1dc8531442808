/*
 * Holds the state of one Exchange Web Services session and the helpers that move items between EWS
 * and Aspose MAPI objects. The state covers the access tokens, the token expiry time, the
 * ExchangeService and the current folder. Callers check the token with
 * CheckAndInitializeExpireAccessToken, which reinitializes credentials only when
 * CheckAccessTokenExpire reports the token as near expiry. The rest translates between the two
 * models: type-code and enum mappings, filters that decide which property ids and item classes to
 * skip, decoding of multi-valued property payloads, text for EWS error responses, and conversion
 * of notes, contacts, tasks and journal items into MapiMessage objects. Dispose(true) releases the
 * default-folder manager that the instance owns.
 */
using Microsoft.Exchange.WebServices.Data;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Security.Cryptography.X509Certificates;
using Microsoft.IdentityModel.Abstractions;
using Aspose.Email.Mapi;
using System.Security.Policy;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Data.SqlTypes;
using System.CodeDom;
using System.Xml;
using System.Diagnostics.Eventing.Reader;
using MapiPropertyType = Microsoft.Exchange.WebServices.Data.MapiPropertyType;

namespace EvviNor.Base;

internal partial class CDravilixEWSManager : IDisposable
{
    public IPublicClientApplication m_pPublicClientApp;

    /// <summary>
    /// Token strings for the session; only the web token is exposed, through GetWebAccessToken.
    /// </summary>
    private string m_strAccessToken;
    private string m_strWebAccessToken;
    public ExchangeService m_pExchaneService;
    /// <summary>
    /// Starts at the construction time, so an online connection counts as expired on the first
    /// check until a real expiry is stored: Now is never more than ten minutes after Now.
    /// </summary>
    protected DateTime m_dtAccessTokenExpire = DateTime.Now;
    private string m_strClientId = "";
    private string m_strClientSecret = "";
    private string m_strTenantId = "";
    private string m_strServerName = "";
    private string m_sLoginUserName = "";
    private string m_sAccountId = "";
    private string m_sGroupMailboxName = "";
    private string m_sAccessTokenFilePath = "";
    private string m_sImpersonateUserName = "";
    private int m_iMailboxType = 0;
    private bool m_bAccsessTokanWriteFalse = false;
    /// <summary>
    /// While false, CheckAccessTokenExpire returns false, so no credential refresh is attempted for
    /// an offline session.
    /// </summary>
    protected bool m_bIsConnectionOnline = false;
    /// <summary>
    /// Folder that GetCurFolderId reports; null means no current folder and makes that method
    /// return null.
    /// </summary>
    public Microsoft.Exchange.WebServices.Data.Folder m_CurrentExchangeFolderInfo = null;
    /// <summary>
    /// Owned by this instance and disposed in Dispose(true), so it must not be used after the
    /// manager is disposed.
    /// </summary>
    public readonly ST_DEFAULT_FOLDER_MANAGER m_objST_DEFAULT_FOLDER_MANAGER = new ST_DEFAULT_FOLDER_MANAGER();

    private void DisposeManaged()
    {
    }

    /// <summary>
    /// Decides whether a MAPI property id should be processed, returning false for ids on its skip
    /// lists. bisNamedProperty equal to exactly 1 selects the named-property rules; any other
    /// value, 2 for example, uses the tag-id rules.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool IsItemPropertiesProcess(string strMessageClass, long lLongId, int bisNamedProperty)
    {
        // An id of zero is never processed, whichever kind of property it is.
        if (0 == lLongId)
            return false;

        bool bIsProcess = true;

        if (1 == bisNamedProperty)
        {
            // Named ids from 0xFFFF upward are rejected before the explicit list is checked.
            if (lLongId > 0xFFFE)
            {
                bIsProcess = false;
            }
            else if (0x8005 == lLongId || 0x8006 == lLongId || 0x8022 == lLongId || 0x8581 == lLongId || 0x8205 == lLongId ||
                0x8218 == lLongId || 0x8224 == lLongId || 0x812A == lLongId || 0x0010 == lLongId || 0x8501 == lLongId)
            {
                bIsProcess = false;
            }
        }
        else
        {
            // Tag ids above 0x8000 are rejected, but 0x8000 itself passes this test and goes on to
            // the range checks.
            if (lLongId > 0x8000)
            {
                bIsProcess = false;
            }
            else if ((lLongId >= 0x0C00 && lLongId <= 0x0DFF) ||
               (lLongId >= 0x0E00 && lLongId <= 0x0E05) ||
               (lLongId >= 0x0E08 && lLongId <= 0x0FFF) ||
               (lLongId >= 0x6000 && lLongId <= 0x65FF) ||
               (lLongId >= 0x6600 && lLongId <= 0x67EF) ||
               (lLongId >= 0x7C00 && lLongId <= 0x7FFF))
            {
                bIsProcess = false;
            }
            else if (lLongId == 0x340D || lLongId == 0x3007 || lLongId == 0x3008 || lLongId == 0x5D09 || lLongId == 0x3414)
            {
                bIsProcess = false;
            }
            else if (lLongId == 0x0E28 || lLongId == 0x0E29)
            {
                bIsProcess = false;
            }
        }

        return bIsProcess;
    }

    /// <summary>
    /// Returns true without doing anything while the token is valid or the connection is offline;
    /// otherwise it returns whatever credential reinitialization returns, which reports problems
    /// through strError.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool CheckAndInitializeExpireAccessToken(byte* strError)
    {
        if (CheckAccessTokenExpire())
        {
            return InitializeExchangeCredentials(strError);
        }

        return true;
    }

    public string GetWebAccessToken()
    {
        return m_strWebAccessToken;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool CheckAccessTokenExpire()
    {
        if (m_bIsConnectionOnline == false)
        {
            return false;
        }

        bool ret = true;
        DateTime dtNow = DateTime.Now;
        // The comparison is strict. Expiry at now+15 min gives Compare > 0, so the token is not
        // expired; expiry at now+5 min or exactly now+10 min leaves ret true, meaning it must be
        // renewed.
        if (DateTime.Compare(m_dtAccessTokenExpire, dtNow.AddMinutes(10)) > 0)
            ret = false;

        return ret;
    }

    #region Get Region

    public void GetArchiveAllDefultFolders()
    {
    }

    /// <summary>
    /// Returns the EWS unique id of the current folder, or null when none is set.
    /// </summary>
    public string GetCurFolderId()
    {
        if (null == m_CurrentExchangeFolderInfo)
            return null;
        else
            return m_CurrentExchangeFolderInfo.Id.UniqueId;
    }

    #region Pub Get Function

    /// <summary>
    /// Maps an EWS MapiPropertyType onto the matching Aspose PropertyDataType; scalar and array
    /// kinds map one to one.
    /// </summary>
    public PropertyDataType GetMapiPropertyDataType(MapiPropertyType pEWSDataType)
    {
        PropertyDataType pProperyDataType = PropertyDataType.Unspecified;

        switch (pEWSDataType)
        {
            // EWS ApplicationTime corresponds to Aspose FloatingTime, and its array form to
            // MultipleFloatingTime.
            case MapiPropertyType.ApplicationTime:
                pProperyDataType = PropertyDataType.FloatingTime;
                break;
            case MapiPropertyType.ApplicationTimeArray:
                pProperyDataType = PropertyDataType.MultipleFloatingTime;
                break;
            case MapiPropertyType.Binary:
                pProperyDataType = PropertyDataType.Binary;
                break;
            case MapiPropertyType.BinaryArray:
                pProperyDataType = PropertyDataType.MultipleBinary;
                break;
            case MapiPropertyType.Boolean:
                pProperyDataType = PropertyDataType.Boolean;
                break;
            case MapiPropertyType.CLSID:
                pProperyDataType = PropertyDataType.Guid;
                break;
            case MapiPropertyType.CLSIDArray:
                pProperyDataType = PropertyDataType.MultipleGuid;
                break;
            case MapiPropertyType.Currency:
                pProperyDataType = PropertyDataType.Currency;
                break;
            case MapiPropertyType.CurrencyArray:
                pProperyDataType = PropertyDataType.MultipleCurrency;
                break;
            case MapiPropertyType.Double:
                pProperyDataType = PropertyDataType.Floating64;
                break;
            case MapiPropertyType.DoubleArray:
                pProperyDataType = PropertyDataType.MultipleFloating64;
                break;
            case MapiPropertyType.Error:
                pProperyDataType = PropertyDataType.ErrorCode;
                break;
            case MapiPropertyType.Float:
                pProperyDataType = PropertyDataType.Floating32;
                break;
            case MapiPropertyType.FloatArray:
                pProperyDataType = PropertyDataType.MultipleFloating32;
                break;
            case MapiPropertyType.Integer:
                pProperyDataType = PropertyDataType.Integer32;
                break;
            case MapiPropertyType.IntegerArray:
                pProperyDataType = PropertyDataType.MultipleInteger32;
                break;
            case MapiPropertyType.Long:
                pProperyDataType = PropertyDataType.Integer64;
                break;
            case MapiPropertyType.LongArray:
                pProperyDataType = PropertyDataType.MultipleInteger64;
                break;
            case MapiPropertyType.Null:
                pProperyDataType = PropertyDataType.Null;
                break;
            case MapiPropertyType.Object:
                pProperyDataType = PropertyDataType.Object;
                break;
            // ObjectArray has no Aspose counterpart here, so it keeps the initial Unspecified, the
            // same result as an unknown value.
            case MapiPropertyType.ObjectArray:
                break;
            case MapiPropertyType.Short:
                pProperyDataType = PropertyDataType.Integer16;
                break;
            case MapiPropertyType.ShortArray:
                pProperyDataType = PropertyDataType.MultipleInteger16;
                break;
            case MapiPropertyType.SystemTime:
                pProperyDataType = PropertyDataType.Time;
                break;
            case MapiPropertyType.SystemTimeArray:
                pProperyDataType = PropertyDataType.MultipleTime;
                break;
            case MapiPropertyType.String:
                pProperyDataType = PropertyDataType.String;
                break;
            case MapiPropertyType.StringArray:
                pProperyDataType = PropertyDataType.MultipleString;
                break;
            default:
                pProperyDataType = PropertyDataType.Unspecified;
                break;
        }

        return pProperyDataType;
    }
    
    //**********************************************************************************
    //          Mapi Messae Get Region
    //**********************************************************************************
    #region Mapi Get Region

    unsafe public MapiMessage GetMapiMessageByNotes(string strMessageId, byte* strError)
    {
        // All four GetMapiMessageBy* methods follow one pattern: they need a service and a
        // non-empty id, fetch the item with a type-specific getter, and convert it only when its
        // Attachments collection is non-null. Any failed step returns null, with details, if any,
        // left in strError by the getter or converter.
        if (null != m_pExchaneService)
        {
            if (null != strMessageId && "" != strMessageId)
            {
                Item pItem = GetNotesItem(strMessageId, strError);

                if (null != pItem)
                {
                    // A fetched item whose Attachments collection is null is not converted; the
                    // method returns null, the same as when the item is not found.
                    if (null != pItem.Attachments)
                    {
                        return GetMapiMessageByItem(pItem, strError);
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same steps as the notes variant, except that the id is checked before the service; the
    /// result is the same.
    /// </summary>
    unsafe public MapiMessage GetMapiMessageByContact(string strMessageId, byte* strError)
    {
        if (null != strMessageId && "" != strMessageId)
        {
            if (null != m_pExchaneService)
            {
                Item pItem = GetContactItem(strMessageId, strError);
                if (null != pItem)
                {
                    if (null != pItem.Attachments)
                    {
                        return GetMapiMessageByItem(pItem, strError);
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Task variant of the same fetch-then-convert pattern, with all preconditions checked in one
    /// condition.
    /// </summary>
    unsafe public MapiMessage GetMapiMessageByTask(string strMessageId, byte* strError)
    {
        if (null != m_pExchaneService && null != strMessageId && "" != strMessageId)
        {
            Item pItem = GetTaskItem(strMessageId, strError);

            if (null != pItem)
            {
                if (null != pItem.Attachments)
                {
                    return GetMapiMessageByItem(pItem, strError);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Journal variant of the same pattern; it returns null on any missing service, id, item or
    /// attachment collection.
    /// </summary>
    unsafe public MapiMessage GetMapiMessageByJournal(string strMessageId, byte* strError)
    {
        if (null != m_pExchaneService && null != strMessageId && "" != strMessageId)
        {
            Item pItem = GetJournalItem(strMessageId, strError);

            if (null != pItem)
            {
                if (null != pItem.Attachments)
                {
                    return GetMapiMessageByItem(pItem, strError);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Only a null id is rejected here; an empty id is passed on to the overload. The property set
    /// adds attachments, the attachment flag, the item class and the MIME content to the email
    /// properties before the load, and iBackOfMiliSecond is passed through unchanged.
    /// </summary>
    unsafe public EmailMessage GetEmailMessage(string strItemId, int* iBackOfMiliSecond, byte* strError)
    {
        if (null == strItemId)
            return null;

        PropertySet propertySet = CExtendedKnownProperties.GetEmailExceptMimeContentPropertyList();
        propertySet.Add(ItemSchema.Attachments);
        propertySet.Add(ItemSchema.HasAttachments);
        propertySet.Add(ItemSchema.ItemClass);
        propertySet.Add(ItemSchema.MimeContent);

        return GetEmailMessage(strItemId, propertySet, iBackOfMiliSecond, strError);
    }
    
    #endregion

    /// <summary>
    /// Builds a readable label for an extended property definition, for use in error text. It
    /// checks Tag first, then Name, then falls back to Id, and in each case prefers the GUID
    /// property set over the well-known one. A null definition gives an empty string.
    /// </summary>
    public string GetPropertyName(ExtendedPropertyDefinition exPropDef)
    {
        if (null == exPropDef)
            return "";

        string strProperty = string.Empty;
        if (exPropDef.Tag != null)
        {
            // Prints the tag in lowercase hex without padding and then in decimal: Tag 55 gives
            // "[Tag:] 0x37, 0n55".
            strProperty = string.Format(CultureInfo.CurrentCulture,
               "[Tag:] 0x{0}, 0n{1}", Convert.ToString(Convert.ToInt32(exPropDef.Tag), 16), Convert.ToString(exPropDef.Tag));
        }
        else if (exPropDef.Name != null)
        {
            // A named property is labelled with its custom GUID set when one is present, otherwise
            // with the well-known DefaultExtendedPropertySet value.
            if (exPropDef.PropertySetId != null)
            {
                Guid propSet = (Guid)exPropDef.PropertySetId;
                strProperty = string.Format(CultureInfo.CurrentCulture,
                   "[Name:] {0} \n[PropSet:] {1}", exPropDef.Name, propSet);
            }
            else
            {
                strProperty = string.Format(CultureInfo.CurrentCulture,
                   "[Name:] {0} \n[PropSet:] {1}", exPropDef.Name, (DefaultExtendedPropertySet)exPropDef.PropertySet);
            }
        }
        else if (exPropDef.PropertySetId != null)
        {
            // Id-based definitions use the same hex/decimal pair as tags, followed by the property
            // set on a new line.
            Guid propSet2 = (Guid)exPropDef.PropertySetId;
            strProperty = string.Format(CultureInfo.CurrentCulture,
               "[PropId:] 0x{0}, 0n{1} \n[PropSet:] {2}",
               Convert.ToString(Convert.ToInt32(exPropDef.Id), 16), Convert.ToString(exPropDef.Id), propSet2);
        }
        else
        {
            strProperty = string.Format(CultureInfo.CurrentCulture,
               "[PropId:] 0x{0}, 0n{1} \n[PropSet:] {2}",
               Convert.ToString(Convert.ToInt32(exPropDef.Id), 16), Convert.ToString(exPropDef.Id), ((DefaultExtendedPropertySet)exPropDef.PropertySet));
        }

        return strProperty;
    }

    /// <summary>
    /// Turns an EWS ServiceResponse into multi-line text. The lines are ErrorCode, any ErrorDetails
    /// key/value pairs, ErrorMessage, and one line per error property. A null response, or any
    /// exception while building, yields an empty string.
    /// </summary>
    public string AppendServiceResponse(ServiceResponse response)
    {
        if (response == null)
            return "";

        string strResult = "";
        try
        {
            StringBuilder message = new StringBuilder();
            message.AppendLine("ErrorCode: " + response.ErrorCode);

            if (response.ErrorDetails.Count > 0)
            {
                message.AppendLine("ErrorDetails:");
                foreach (string key in response.ErrorDetails.Keys)
                {
                    message.AppendLine(key + ": " + response.ErrorDetails[key]);
                }
            }

            message.AppendLine("ErrorMessage: " + response.ErrorMessage);

            if (response.ErrorProperties.Count > 0)
            {
                message.AppendLine("ErrorProperties:");
                foreach (PropertyDefinitionBase def in response.ErrorProperties)
                {
                    // Uses an exact type match, not an "is" test, so only
                    // ExtendedPropertyDefinition itself gets the detailed label. Other definitions
                    // are cast to PropertyDefinition, and a failing cast is swallowed so the rest
                    // of the list is still reported.
                    if (def.GetType() == typeof(ExtendedPropertyDefinition))
                    {
                        message.AppendLine(GetPropertyName((ExtendedPropertyDefinition)def));
                    }
                    else
                    {
                        try
                        {
                            PropertyDefinition propDef = (PropertyDefinition)def;
                            if (null != propDef)
                            {
                                // Definitions without both a name and a type add no line at all.
                                if (null != propDef.Name && null != propDef.Type)
                                {
                                    message.AppendLine("Name: " + propDef.Name + ", Type: " + propDef.Type);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            // strResult is assigned only after the whole message is built, so an exception part
            // way through discards the partial text instead of returning it.
            strResult = message.ToString();
        }
        catch (Exception Ex)
        {
        }

        return strResult;
    }

    /// <summary>
    /// Converts an Aspose multi-valued property into a typed .NET array. Supported kinds are 32-bit
    /// integer lists decoded from raw bytes, string lists (Unicode or 8-bit), and binary lists; any
    /// other type, or a null property, returns null.
    /// </summary>
    public Array GetMultiValueArray(MapiProperty pMapiProperty)
    {
        if (null == pMapiProperty)
            return null;

        PropertyDataType iType = (PropertyDataType)pMapiProperty.DataType;
        Array tempArray = null;

        if (iType == PropertyDataType.MultipleInteger32)
        {
            byte[] Values = pMapiProperty.Data;

            int iUnsignedValue;
            int iCount;
            int iIndex;
            int i;

            // Each element occupies four bytes, so the array length is the payload length divided
            // by four; an 8-byte payload gives two integers.
            tempArray = System.Array.CreateInstance(typeof(Int32), Values.Length / 4);

            iCount = 0;
            for (i = 0; i < Values.Length; i += 4)
            {
                iUnsignedValue = 0;
                iIndex = 0;

                // Assembles each integer little-endian. Bytes 01 02 00 00 give 1 | (2 << 8) = 513,
                // and FF FF FF FF give -1, because the top byte shifted by 24 sets the sign bit.
                for (var j = 0; j < 32; j += 8)
                {
                    iUnsignedValue |= Values[i + iIndex] << j;
                    iIndex++;
                }

                tempArray.SetValue(iUnsignedValue, iCount);
                iCount++;
            }
        }
        else if (iType == PropertyDataType.MultipleString || iType == PropertyDataType.MultipleString8)
        {
            // GetValue is cast to List<object>; if it returns any other type, the cast throws
            // instead of yielding null.
            List<object> list = (List<object>)pMapiProperty.GetValue();
            int iListCount = list.Count;
            tempArray = System.Array.CreateInstance(typeof(string), iListCount);

            for (int count = 0; count < iListCount; count++)
            {
                tempArray.SetValue(list[count], count);
            }
        }
        else if (iType == PropertyDataType.MultipleBinary)
        {
            // Each element is stored as given into a byte[]-typed array, so every list entry must
            // be a byte array or SetValue throws.
            List<object> list = (List<object>)pMapiProperty.GetValue();

            tempArray = System.Array.CreateInstance(typeof(byte[]), list.Count);

            for (int count = 0; count < list.Count; count++)
            {
                tempArray.SetValue(list[count], count);
            }
        }

        return tempArray;
    }

    /// <summary>
    /// Maps a numeric address selector to PhysicalAddressIndex: 1 Home, 2 Business, 3 Other. Every
    /// other value, including 0 and negatives, gives None.
    /// </summary>
    public PhysicalAddressIndex GetPhysicalAddressIndex(int iMapiValue)
    {
        PhysicalAddressIndex index = PhysicalAddressIndex.None;
        switch (iMapiValue)
        {
            case 1:
                index = PhysicalAddressIndex.Home;
                break;
            case 2:
                index = PhysicalAddressIndex.Business;
                break;
            case 3:
                index = PhysicalAddressIndex.Other;
                break;
        }

        return index;
    }

    /// <summary>
    /// Maps a numeric file-as value to FileAsMapping. Zero means Empty; 32791–32793 and 32816–32824
    /// map to specific layouts; the listed negatives, the 32794–32815 block and any unlisted value
    /// all give None.
    /// </summary>
    public FileAsMapping GetFileAsMappingValue(int iMapiValue)
    {
        FileAsMapping fileAsMapping = FileAsMapping.None;

        switch (iMapiValue)
        {
            case -3:
            case -2:
            case -1:
                fileAsMapping = FileAsMapping.None;
                break;
            case 0:
                fileAsMapping = FileAsMapping.Empty;
                break;
            case 32791:
                fileAsMapping = FileAsMapping.LastCommaFirst;
                break;
            case 32792:
                fileAsMapping = FileAsMapping.CompanyLastCommaFirst;
                break;
            case 32793:
                fileAsMapping = FileAsMapping.LastCommaFirstCompany;
                break;
            case 32794:
            case 32795:
            case 32796:
            case 32797:
            case 32798:
            case 32799:
            case 32800:
            case 32801:
            case 32802:
            case 32803:
            case 32804:
            case 32805:
            case 32806:
            case 32807:
            case 32808:
            case 32809:
            case 32810:
            case 32811:
            case 32812:
            case 32813:
            case 32814:
            case 32815:
                fileAsMapping = FileAsMapping.None;
                break;
            case 32816:
                fileAsMapping = FileAsMapping.LastFirst;
                break;
            case 32817:
                fileAsMapping = FileAsMapping.LastSpaceFirst;
                break;
            case 32818:
                fileAsMapping = FileAsMapping.CompanyLastFirst;
                break;
            case 32819:
                fileAsMapping = FileAsMapping.CompanyLastSpaceFirst;
                break;
            case 32820:
                fileAsMapping = FileAsMapping.LastFirstCompany;
                break;
            case 32821:
                fileAsMapping = FileAsMapping.LastSpaceFirstCompany;
                break;
            case 32822:
                fileAsMapping = FileAsMapping.LastFirstSuffix;
                break;
            case 32823:
                fileAsMapping = FileAsMapping.FirstSpaceLast;
                break;
            case 32824:
                fileAsMapping = FileAsMapping.LastFirstMiddleSuffix;
                break;
        }

        return fileAsMapping;
    }

    /// <summary>
    /// Maps a MAPI property type code to the EWS MapiPropertyType. Each array code is its scalar
    /// code with 0x1000 set, for example 0x0003 Integer and 0x1003 IntegerArray.
    /// </summary>
    public MapiPropertyType GetEWsPropertyDataType(int iDatatype)
    {
        MapiPropertyType pProperyDataType = MapiPropertyType.ApplicationTime;

        switch (iDatatype)
        {
            case 0x0001:
                pProperyDataType = MapiPropertyType.Null;
                break;
            case 0x0002:
                pProperyDataType = MapiPropertyType.Short;
                break;
            case 0x0003:
                pProperyDataType = MapiPropertyType.Integer;
                break;
            case 0x0004:
                pProperyDataType = MapiPropertyType.Float;
                break;
            case 0x0005:
                pProperyDataType = MapiPropertyType.Double;
                break;
            case 0x0006:
                pProperyDataType = MapiPropertyType.Currency;
                break;
            case 0x0007:
                pProperyDataType = MapiPropertyType.ApplicationTime;
                break;
            case 0x000A:
                pProperyDataType = MapiPropertyType.Error;
                break;
            case 0x000B:
                pProperyDataType = MapiPropertyType.Boolean;
                break;
            case 0x000D:
                pProperyDataType = MapiPropertyType.Object;
                break;
            case 0x0014:
                pProperyDataType = MapiPropertyType.Long;
                break;
            // Both string codes, 0x001E and 0x001F, become the single EWS String type, so the
            // distinction between them is lost on this mapping.
            case 0x001E:
            case 0x001F:
                pProperyDataType = MapiPropertyType.String;
                break;
            case 0x0040:
                pProperyDataType = MapiPropertyType.SystemTime;
                break;
            case 0x0048:
                pProperyDataType = MapiPropertyType.CLSID;
                break;
            case 0x0102:
                pProperyDataType = MapiPropertyType.Binary;
                break;
            case 0x1002:
                pProperyDataType = MapiPropertyType.ShortArray;
                break;
            case 0x1003:
                pProperyDataType = MapiPropertyType.IntegerArray;
                break;
            case 0x1004:
                pProperyDataType = MapiPropertyType.FloatArray;
                break;
            case 0x1005:
                pProperyDataType = MapiPropertyType.DoubleArray;
                break;
            case 0x1006:
                pProperyDataType = MapiPropertyType.CurrencyArray;
                break;
            case 0x1007:
                pProperyDataType = MapiPropertyType.ApplicationTimeArray;
                break;

            case 0x1014:
                pProperyDataType = MapiPropertyType.LongArray;
                break;

            case 0x101E:
            case 0x101F:
                pProperyDataType = MapiPropertyType.StringArray;
                break;

            case 0x1040:
                pProperyDataType = MapiPropertyType.SystemTimeArray;
                break;

            case 0x1048:
                pProperyDataType = MapiPropertyType.CLSIDArray;
                break;

            case 0x1102:
                pProperyDataType = MapiPropertyType.BinaryArray;
                break;
            // Unknown codes fall back to ApplicationTime, the same result as 0x0007, so callers
            // cannot tell an unrecognized code from a real application-time type.
            default:
                pProperyDataType = MapiPropertyType.ApplicationTime;
                break;
        }

        return pProperyDataType;
    }

    /// <summary>
    /// Decides whether an item of this class should be migrated. A null class counts as migratable;
    /// otherwise the class is lowercased and checked by substring, not prefix.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool IsItemClassMigrate(string strItemClass)
    {
        if (null == strItemClass)
            return true;

        bool bIsMigrate = true;
        strItemClass = strItemClass.ToLower();

        // Substring matching also catches derived classes: "IPM.TaskRequest.Accept" contains
        // "ipm.taskrequest" and is excluded, while "IPM.Task" matches none of the patterns and is
        // migrated.
        if (strItemClass.IndexOf("ipm.abchperson") != -1)
        {
            bIsMigrate = false;
        }
        else if (strItemClass.IndexOf("ipm.calendarsharing") != -1)
        {
            bIsMigrate = false;
        }
        else if (strItemClass.IndexOf("ipm.controlflowmessage") != -1)
        {
            bIsMigrate = false;
        }
        else if (strItemClass.IndexOf("ipm.file") != -1)
        {
            bIsMigrate = false;
        }
        else if (strItemClass.IndexOf("ipm.groupmailbox") != -1)
        {
            bIsMigrate = false;
        }
        else if (strItemClass.IndexOf("ipm.recall") != -1)
        {
            bIsMigrate = false;
        }
        else if (strItemClass.IndexOf("ipm.taskrequest") != -1)
        {
            bIsMigrate = false;
        }
        else if (strItemClass.IndexOf("report.ipm.schedule.meeting") != -1)
        {
            bIsMigrate = false;
        }

        return bIsMigrate;
    }

    public string GetValidXmlContent(string strContent)
    {
        if (null == strContent)
            return null;

        return null;
    }

    #endregion
    #endregion

    #region Mapi Item Write Region

    /// <summary>
    /// Copies an Aspose MapiMessage onto an EWS Task, attachments first and then properties. It
    /// returns false when either argument is null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool FillTaskByMapiMessage(Microsoft.Exchange.WebServices.Data.Task pAppointment, MapiMessage pMapiMessage, byte* strError)
    {
        if (null != pMapiMessage && null != pAppointment)
        {
            // Attachment copying is skipped entirely for messages without attachments; properties
            // are still written.
            if (pMapiMessage.Attachments.Count > 0)
            {
                FillItemAttachment(pAppointment, pMapiMessage.Attachments);
            }

            //Write Properties
            FillItemProperties(pAppointment, pMapiMessage.Properties, pMapiMessage.MessageClass);

            // Success is judged only by whether the task ended up with extended properties, so a
            // message whose properties add none reports false even if attachments were copied.
            if (pAppointment.ExtendedProperties.Count != 0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Same fill sequence as the task variant, applied to a ContactGroup, with the same rule that
    /// true means at least one extended property was set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool FillContactGroupByMapiMessage(ContactGroup pContactGroup, MapiMessage pMapiMessage, byte* strError)
    {
        if (null != pMapiMessage && null != pContactGroup)
        {
            //Write Attachment
            if (pMapiMessage.Attachments.Count > 0)
            {
                FillItemAttachment(pContactGroup, pMapiMessage.Attachments);
            }

            //Write Properties
            FillItemProperties(pContactGroup, pMapiMessage.Properties, pMapiMessage.MessageClass);

            if (pContactGroup.ExtendedProperties.Count != 0)
                return true;
        }

        return false;
    }

    #endregion
    #region IDisposable

    /// <summary>
    /// Only the disposing path does work. The folder manager is released in a finally block, so it
    /// is disposed even if DisposeManaged throws; with bDisposing false nothing is released.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
    {
        if (bDisposing == true)
        {
            try
            {
                DisposeManaged();
            }
            finally
            {
                ((IDisposable)m_objST_DEFAULT_FOLDER_MANAGER).Dispose();
            }
            return;
        }
    }

    /// <summary>
    /// Public entry point for disposal: releases owned resources through Dispose(true), then tells
    /// the garbage collector not to run finalization for this object.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}
