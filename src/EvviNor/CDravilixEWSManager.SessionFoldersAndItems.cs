using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using Microsoft.Exchange.WebServices.Data;
using Aspose.Email.Mapi;
using Newtonsoft.Json.Linq;
using SignInStandIn;

namespace EvviNor
{
    // Joined with the base class: what only the base holds is inherited, the members here win.
    internal partial class CDravilixEWSManager : Base.CDravilixEWSManager
    {
        // The job's running status; JOB_STOPPED_STATUS (1) ends back-off waits and retries.
        public static uint g_dwJobRunningStatus;

        private Folder m_pCurrentExchangeFolderInfo { get => m_CurrentExchangeFolderInfo; set => m_CurrentExchangeFolderInfo = value; }

        private static unsafe void SetError(ATL.w* strError, string strMessage)
        {
            if (strError != null)
                CStr.Set(strError, strMessage);
        }

        public void SetLoginDetails(string strServerName, string strTenantId, string strClientId, string strClientSecret,
            string sLoginUserName, string sImpersonateUserName, int iMailboxType)
        {
            m_strServerName = strServerName;
            m_strTenantId = strTenantId;
            m_strClientId = strClientId;
            m_strClientSecret = strClientSecret;
            m_sLoginUserName = sLoginUserName;
            m_sImpersonateUserName = sImpersonateUserName;
            m_iMailboxType = iMailboxType;
        }

        // Gets an app token for the server from the token endpoint and (re)builds the service on it.
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InitializeExchangeCredentials(ATL.w* strError)
        {
            try
            {
                Uri pUrl = m_strServerName.Contains("://") ? new Uri(m_strServerName) : new Uri("https://" + m_strServerName + "/EWS/Exchange.asmx");
                string strScope = (pUrl.IsFile ? "https://outlook.office365.com" : "https://" + pUrl.Host) + "/.default";
                JObject pToken;
                using (HttpClient pClient = new HttpClient())
                {
                    var pForm = new FormUrlEncodedContent(new Dictionary<string, string> { { "client_id", m_strClientId },
                        { "client_secret", m_strClientSecret }, { "scope", strScope }, { "grant_type", "client_credentials" } });
                    pToken = JObject.Parse(pClient.PostAsync(SignIn.TokenEndpoint(m_strTenantId), pForm).Result.Content.ReadAsStringAsync().Result);
                }
                if (pToken["access_token"] == null)
                {
                    SetError(strError, (string)pToken["error"] + ": " + (string)pToken["error_description"]);
                    return false;
                }
                m_strAccessToken = (string)pToken["access_token"];
                m_dtAccessTokenExpire = DateTime.Now.AddSeconds((int)pToken["expires_in"]);

                if (m_pExchaneService == null)
                    m_pExchaneService = new ExchangeService(m_bIsExchange2013OrUpper ? ExchangeVersion.Exchange2013_SP1 : ExchangeVersion.Exchange2010_SP2);
                m_pExchaneService.Url = pUrl;
                m_pExchaneService.Credentials = new OAuthCredentials(m_strAccessToken);
                if (!string.IsNullOrEmpty(m_sImpersonateUserName))
                {
                    m_pExchaneService.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, m_sImpersonateUserName);
                    m_pExchaneService.HttpHeaders["X-AnchorMailbox"] = m_sImpersonateUserName;
                }
                m_bIsConnectionOnline = true;
                InitializeFolderPropertySet(m_bIsExchange2013OrUpper);
                return true;
            }
            catch (Exception ex)
            {
                SetError(strError, (ex as AggregateException)?.InnerException?.Message ?? ex.Message);
                return false;
            }
        }

        // Opens the mailbox's top of information store as the root and current folder.
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool OpenRootFolder(ATL.w* strError)
        {
            if (!CheckAndInitializeExpireAccessToken(strError))
                return false;
            try
            {
                m_pRootExchangeFolderInfo = Folder.Bind(m_pExchaneService, WellKnownFolderName.MsgFolderRoot, CExtendedKnownProperties.GetFolderNodePropertySet());
                m_pCurrentExchangeFolderInfo = m_pRootExchangeFolderInfo;
                return true;
            }
            catch (Exception ex)
            {
                SetError(strError, ex is ServiceResponseException se ? AppendServiceResponse(se.Response) : ex.Message);
                return false;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool OpenFolder(string strFolderId, ATL.w* strError)
        {
            if (!CheckAndInitializeExpireAccessToken(strError))
                return false;
            try
            {
                m_pCurrentExchangeFolderInfo = Folder.Bind(m_pExchaneService, new FolderId(strFolderId), CExtendedKnownProperties.GetFolderNodePropertySet());
                return true;
            }
            catch (Exception ex)
            {
                SetError(strError, ex is ServiceResponseException se ? AppendServiceResponse(se.Response) : ex.Message);
                return false;
            }
        }

        public unsafe FindFoldersResults GetChildFolders(string strFolderId, int iOffset, ATL.w* strError)
        {
            if (!CheckAndInitializeExpireAccessToken(strError))
                return null;
            try
            {
                this.m_pFolderView.Offset = iOffset;
                return m_pExchaneService.FindFolders(new FolderId(strFolderId), this.m_pFolderView);
            }
            catch (Exception ex)
            {
                SetError(strError, ex is ServiceResponseException se ? AppendServiceResponse(se.Response) : ex.Message);
                return null;
            }
        }

        // One page (m_iPageSize items from iOffset) of the current folder into m_pItemCollection.
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FillItemCollection(int iOffset, ATL.w* strError)
        {
            ReleseItemCollectionData();
            if (!CheckAndInitializeExpireAccessToken(strError) || this.m_pCurrentExchangeFolderInfo == null)
                return false;
            try
            {
                this.m_pItemView.PageSize = this.m_iPageSize;
                this.m_pItemView.Offset = iOffset;
                this.m_pItemCollection = this.m_pExchaneService.FindItems(this.m_pCurrentExchangeFolderInfo.Id, this.m_pItemView);
                return true;
            }
            catch (Exception ex)
            {
                this.m_pStrItemCollectionError = ex is ServiceResponseException se ? AppendServiceResponse(se.Response) : ex.Message;
                SetError(strError, this.m_pStrItemCollectionError);
                return false;
            }
        }

        private unsafe T BindItem<T>(Func<T> pBind, ATL.w* strError) where T : Item
        {
            if (!CheckAndInitializeExpireAccessToken(strError))
                return null;
            try
            {
                return pBind();
            }
            catch (ServiceResponseException ex)
            {
                SetError(strError, AppendServiceResponse(ex.Response));
            }
            catch (Exception ex)
            {
                SetError(strError, ex.Message);
            }
            return null;
        }

        private static PropertySet WithItemParts(PropertySet pPropertySet)
        {
            pPropertySet.Add(ItemSchema.Attachments);
            pPropertySet.Add(ItemSchema.HasAttachments);
            pPropertySet.Add(ItemSchema.ItemClass);
            return pPropertySet;
        }

        public unsafe EmailMessage GetEmailMessage(string strItemId, PropertySet pPropertySet, int* iBackOfMiliSecond, ATL.w* strError)
        {
            if (!CheckAndInitializeExpireAccessToken(strError))
                return null;
            try
            {
                return EmailMessage.Bind(m_pExchaneService, new ItemId(strItemId), pPropertySet);
            }
            catch (ServerBusyException ex)
            {
                if (iBackOfMiliSecond != null)
                    *iBackOfMiliSecond = ex.BackOffMilliseconds;
                SetError(strError, AppendServiceResponse(ex.Response));
            }
            catch (ServiceResponseException ex)
            {
                SetError(strError, AppendServiceResponse(ex.Response));
            }
            catch (Exception ex)
            {
                SetError(strError, ex.Message);
            }
            return null;
        }

        public unsafe PostItem GetPostItem(string strItemId, PropertySet pPropertySet, ATL.w* strError) =>
            BindItem(() => PostItem.Bind(m_pExchaneService, new ItemId(strItemId), pPropertySet), strError);

        public unsafe Item GetNotesItem(string strItemId, ATL.w* strError) =>
            BindItem(() => Item.Bind(m_pExchaneService, new ItemId(strItemId), WithItemParts(CExtendedKnownProperties.GetNotesPropertyList())), strError);

        public unsafe Item GetAppointmentItem(string strItemId, ATL.w* strError) =>
            BindItem(() => Item.Bind(m_pExchaneService, new ItemId(strItemId), WithItemParts(CExtendedKnownProperties.GetAppointmentPropertyList())), strError);

        // Contacts and distribution lists alike.
        public unsafe Item GetContactItem(string strItemId, ATL.w* strError) =>
            BindItem(() => Item.Bind(m_pExchaneService, new ItemId(strItemId), WithItemParts(CExtendedKnownProperties.GetContactPropertyList())), strError);

        public unsafe Item GetTaskItem(string strItemId, ATL.w* strError) =>
            BindItem(() => Task.Bind(m_pExchaneService, new ItemId(strItemId), WithItemParts(CExtendedKnownProperties.GetTaskPropertyList())), strError);

        public unsafe Item GetJournalItem(string strItemId, ATL.w* strError) =>
            BindItem(() => Item.Bind(m_pExchaneService, new ItemId(strItemId), WithItemParts(CExtendedKnownProperties.GetJournalPropertyList())), strError);

        // The item's loaded extended properties and attachments as a MAPI message.
        public unsafe MapiMessage GetMapiMessageByItem(Item pItem, ATL.w* strError)
        {
            if (pItem == null)
                return null;
            try
            {
                MapiMessage pMapiMessage = new MapiMessage();
                if (pItem.TryGetProperty(ItemSchema.ItemClass, out string strItemClass))
                    pMapiMessage.MessageClass = strItemClass;
                foreach (ExtendedProperty pProperty in pItem.ExtendedProperties)
                {
                    ExtendedPropertyDefinition pDef = pProperty.PropertyDefinition;
                    PropertyDataType eType = GetMapiPropertyDataType(pDef.MapiType);
                    if (eType == PropertyDataType.Unspecified || pProperty.Value == null)
                        continue;
                    if (pDef.Tag != null)
                        pMapiMessage.SetProperty(new MapiProperty(((long)pDef.Tag.Value << 16) | (long)eType, pProperty.Value));
                    else
                        pMapiMessage.Properties.SetNamed(pDef.PropertySetId.Value, pDef.Id ?? 0, pDef.Name, eType, pProperty.Value);
                }
                if (pItem.TryGetProperty(ItemSchema.MimeContent, out MimeContent pMime) && pMime.Content != null)
                    FillFromMime(pMapiMessage, System.Text.Encoding.UTF8.GetString(pMime.Content));
                if (pItem.TryGetProperty(ItemSchema.Attachments, out AttachmentCollection pAttachments))
                {
                    foreach (Attachment pAttachment in pAttachments)
                    {
                        pAttachment.Load();
                        MapiAttachment pMapiAttachment = new MapiAttachment { LongFileName = pAttachment.Name, MimeTag = pAttachment.ContentType };
                        if (pAttachment is FileAttachment pFile)
                            pMapiAttachment.BinaryData = pFile.Content;
                        else
                            pMapiAttachment.EmbeddedMessage = GetMapiMessageByItem(((ItemAttachment)pAttachment).Item, strError);
                        pMapiMessage.Attachments.Add(pMapiAttachment);
                    }
                }
                return pMapiMessage;
            }
            catch (Exception ex)
            {
                SetError(strError, ex.Message);
                return null;
            }
        }

        // A mail's envelope, importance and bodies (text, and HTML as 0x1013) come in its MIME content:
        // each one the message lacks as its property.
        private static void FillFromMime(MapiMessage pMapiMessage, string strMime)
        {
            Dictionary<string, string> pHeaders = ReadMimeHeaders(strMime, out string strBody);
            var pTags = new Dictionary<string, int> { { "subject", 0x0037 }, { "from", 0x0C1A }, { "to", 0x0E04 }, { "cc", 0x0E03 }, { "message-id", 0x1035 } };
            foreach (KeyValuePair<string, string> pHeader in pHeaders)
                if (pTags.TryGetValue(pHeader.Key, out int iTag) && pMapiMessage.Properties.Find(iTag) == null)
                    pMapiMessage.SetProperty(new MapiProperty(((long)iTag << 16) | (long)PropertyDataType.String, pHeader.Value));
            if (pHeaders.TryGetValue("importance", out string strImportance) && pMapiMessage.Properties.Find(0x0017) == null)
                pMapiMessage.SetProperty(new MapiProperty((0x0017L << 16) | (long)PropertyDataType.Integer32,
                    strImportance.ToLowerInvariant() == "low" ? 0 : strImportance.ToLowerInvariant() == "high" ? 2 : 1));
            if (strBody == null)
                return;
            pHeaders.TryGetValue("content-type", out string strType);
            int iBoundary = (strType ?? "").IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (iBoundary < 0)
            {
                SetMimeBody(pMapiMessage, strType, strBody);
                return;
            }
            string strBoundary = "--" + strType.Substring(iBoundary + 9).Split(';')[0].Trim().Trim('"');
            foreach (string strPart in strBody.Split(new[] { strBoundary }, StringSplitOptions.None).Skip(1).Where(p => !p.StartsWith("--")))
            {
                string strText = strPart.StartsWith("\r\n") ? strPart.Substring(2) : strPart;
                Dictionary<string, string> pPartHeaders = ReadMimeHeaders(strText.EndsWith("\r\n") ? strText.Substring(0, strText.Length - 2) : strText, out string strPartBody);
                pPartHeaders.TryGetValue("content-type", out string strPartType);
                if (strPartBody != null)
                    SetMimeBody(pMapiMessage, strPartType, strPartBody);
            }
        }

        // The headers (by lower-case name, unfolded, the first of each) and the body after them.
        private static Dictionary<string, string> ReadMimeHeaders(string strMime, out string strBody)
        {
            int iBody = strMime.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            strBody = iBody < 0 ? null : strMime.Substring(iBody + 4);
            var pHeaders = new Dictionary<string, string>();
            foreach (string strLine in (iBody < 0 ? strMime : strMime.Substring(0, iBody)).Replace("\r\n ", " ").Replace("\r\n\t", " ").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int iColon = strLine.IndexOf(':');
                if (iColon > 0 && !pHeaders.ContainsKey(strLine.Substring(0, iColon).Trim().ToLowerInvariant()))
                    pHeaders[strLine.Substring(0, iColon).Trim().ToLowerInvariant()] = strLine.Substring(iColon + 1).Trim();
            }
            return pHeaders;
        }

        // A text part is the body (0x1000), an HTML part the HTML body (0x1013); other parts are not bodies.
        private static void SetMimeBody(MapiMessage pMapiMessage, string strType, string strBody)
        {
            string strMediaType = (strType ?? "text/plain").Split(';')[0].Trim().ToLowerInvariant();
            int iTag = strMediaType == "text/plain" ? 0x1000 : strMediaType == "text/html" ? 0x1013 : 0;
            if (iTag != 0 && pMapiMessage.Properties.Find(iTag) == null)
                pMapiMessage.SetProperty(new MapiProperty(((long)iTag << 16) | (long)PropertyDataType.String, strBody));
        }

        public override void FillItemAttachment(Item pItem, MapiAttachmentCollection pAttachments)
        {
            foreach (MapiAttachment pAttachment in pAttachments)
            {
                if (pAttachment.EmbeddedMessage != null)
                {
                    ItemAttachment<Item> pItemAttachment = pItem.Attachments.AddItemAttachment<Item>();
                    pItemAttachment.Name = pAttachment.LongFileName ?? pAttachment.EmbeddedMessage.Subject;
                    FillItemProperties(pItemAttachment.Item, pAttachment.EmbeddedMessage.Properties, pAttachment.EmbeddedMessage.MessageClass);
                    FillItemAttachment(pItemAttachment.Item, pAttachment.EmbeddedMessage.Attachments);
                }
                else
                {
                    pItem.Attachments.AddFileAttachment(pAttachment.LongFileName ?? "Attachment", pAttachment.BinaryData ?? new byte[0]).ContentType = pAttachment.MimeTag;
                }
            }
        }

        // Each MAPI property the server lets a client write, as an extended property of the item.
        public override void FillItemProperties(Item pItem, MapiPropertyCollection pProperties, string strMessageClass)
        {
            foreach (MapiProperty pProperty in pProperties.Values)
            {
                int iType = (int)(pProperty.Tag & 0xFFFF);
                MapiNamedProperty pNamed = pProperty as MapiNamedProperty;
                long lLongId = pNamed == null ? (pProperty.Tag >> 16) & 0xFFFF : pNamed.NameString == null ? pNamed.NameId : pProperty.Id;
                if (!IsItemPropertiesProcess(strMessageClass, lLongId, pNamed != null ? 1 : 0))
                    continue;

                MapiPropertyType eType = GetEWsPropertyDataType(iType);
                if (eType == MapiPropertyType.Null || eType == MapiPropertyType.Object || eType == MapiPropertyType.Error)
                    continue;
                object pValue = (iType & 0x1000) != 0 ? GetMultiValueArray(pProperty) : pProperty.GetValue();
                if (pValue == null)
                    continue;

                ExtendedPropertyDefinition pDef = pNamed == null ? new ExtendedPropertyDefinition((int)lLongId, eType)
                    : pNamed.NameString != null ? new ExtendedPropertyDefinition(pNamed.PropertySet, pNamed.NameString, eType)
                    : new ExtendedPropertyDefinition(pNamed.PropertySet, (int)pNamed.NameId, eType);
                pItem.SetExtendedProperty(pDef, pValue);
            }
        }

        // The base class's forms of the members above (its error string is the same CString slot).
        public override unsafe bool InitializeExchangeCredentials(byte* strError) => InitializeExchangeCredentials((ATL.w*)strError);
        public override unsafe EmailMessage GetEmailMessage(string strItemId, PropertySet pPropertySet, int* iBackOfMiliSecond, byte* strError) =>
            GetEmailMessage(strItemId, pPropertySet, iBackOfMiliSecond, (ATL.w*)strError);
        public override unsafe Item GetNotesItem(string strItemId, byte* strError) => GetNotesItem(strItemId, (ATL.w*)strError);
        public override unsafe Item GetContactItem(string strItemId, byte* strError) => GetContactItem(strItemId, (ATL.w*)strError);
        public override unsafe Item GetTaskItem(string strItemId, byte* strError) => GetTaskItem(strItemId, (ATL.w*)strError);
        public override unsafe Item GetJournalItem(string strItemId, byte* strError) => GetJournalItem(strItemId, (ATL.w*)strError);
        public override unsafe MapiMessage GetMapiMessageByItem(Item pItem, byte* strError) => GetMapiMessageByItem(pItem, (ATL.w*)strError);
    }
}

// The name the export dialog's native half (Module1) holds the manager under.
internal class CDravilixEWSManager : EvviNor.CDravilixEWSManager
{
}
