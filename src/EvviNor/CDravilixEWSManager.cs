/*
 * Wraps an Exchange Web Services connection and the state around it: credentials and access-token
 * data, cached item and folder views, the last item search results and the root and current folder
 * handles. It also maps property types and enum codes between EWS, raw MAPI codes and Aspose MAPI.
 * The item fetch helpers build a property set, load one item by id and pass it to
 * GetMapiMessageByItem. The Fill*ByMapiMessage methods copy attachments and then properties back
 * onto an EWS item. The throttling waits sleep in 500 ms slices and poll the shared job status and
 * token expiry, so a stop request or a token near expiry ends the wait early.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using System.Runtime.ExceptionServices;
using ATL;
using System.Threading;
using System.Globalization;
using Aspose.Email.Mapi;
using Aspose.Email;
using System.Runtime.InteropServices;

namespace EvviNor
{
    internal partial class CDravilixEWSManager : IDisposable
    {
        /// <summary>
        /// Value of g_dwJobRunningStatus that means the job was asked to stop. Every wait loop
        /// below compares against it after each sleep so it can end early.
        /// </summary>
        private const uint JOB_STOPPED_STATUS = 1;

        /// <summary>
        /// True once InitializeFolderPropertySet has built m_pItemView and m_pFolderView for the
        /// current m_bIsExchange2013OrUpper. Setting it false makes the next
        /// InitializeFolderPropertySet call rebuild both views.
        /// </summary>
        public bool m_bIsInitializeFolderPropertySet;
        /// <summary>
        /// Teardown order matters: the views are dropped first, then ReleseAllData clears the
        /// search results, folder handles, the default folder manager's data, the service objects
        /// and every credential string.
        /// </summary>
        private void DestroyData()
        {
            UnInitializeAllPropertySet();
            ReleseAllData();
        }

        private string m_strAccessToken;       
        private string m_strWebAccessToken;


        /// <summary>
        /// Clears m_bIsInitializeFolderPropertySet only when the version flag really changes. Views
        /// built for the old server version are then rebuilt on the next
        /// InitializeFolderPropertySet, and a repeated call with the same value keeps the cached
        /// views.
        /// </summary>
        public void SetIsExchange2013OrUpper([MarshalAs(UnmanagedType.U1)] bool bIsExchange2013OrUpper)
        {
            if (this.m_bIsExchange2013OrUpper != bIsExchange2013OrUpper)
            {
                this.m_bIsInitializeFolderPropertySet = false;
                this.m_bIsExchange2013OrUpper = bIsExchange2013OrUpper;
            }
            return;
        }

        private string m_strClientId;
        private string m_strClientSecret;
        private string m_strTenantId;
        private string m_strServerName;
        private string m_sLoginUserName;
        private string m_sAccountId;
        private string m_sGroupMailboxName;
        private string m_sAccessTokenFilePath;
        private string m_sImpersonateUserName;

        /// <summary>
        /// Mailbox type code as an int; its meaning is set by the code that assigns it.
        /// </summary>
        private int m_iMailboxType;

        /// <summary>
        /// Selects the Exchange 2013-or-later property lists in CExtendedKnownProperties when the
        /// views are built. Change it through SetIsExchange2013OrUpper or
        /// InitializeFolderPropertySet so the initialized flag stays consistent.
        /// </summary>
        public bool m_bIsExchange2013OrUpper;

        private bool m_bAccsessTokanWriteFalse;

        public ItemView m_pItemView;
        public FolderView m_pFolderView;
        /// <summary>
        /// Page size used to build both views. InitializeFolderPropertySet and
        /// UnInitializeAllPropertySet both reset it to 1000.
        /// </summary>
        public int m_iPageSize;

        private Folder m_pRootExchangeFolderInfo;


        public int m_iServerReadAttamptCount;
        public int m_iServerSleepTime;
        public int m_iServerTimeOut;

        /// <summary>
        /// Back-off currently in progress, in milliseconds. EWSBusyBackOfMiliSecond raises it while
        /// it sleeps and resets it to 0 at the end. WaitBusyBackOfMiliSecond polls it to let other
        /// callers wait until it drops to 0 or below.
        /// </summary>
        public int m_iBackOfMiliSecond;

        /// <summary>
        /// Chooses how early a token counts as expiring during back-off: 1 minute when true, 10
        /// minutes otherwise.
        /// </summary>
        public bool m_bIsFromThread;

        /// <summary>
        /// Error text paired with m_pItemCollection; ReleseItemCollectionData clears both together.
        /// </summary>
        public string m_pStrItemCollectionError;
        public FindItemsResults<Item> m_pItemCollection;

        //Release all allocated memmory pointer
        public void ReleseItemCollectionData()
        {
            // The error is cleared even when there is no collection, so a stale message never
            // outlives its results.
            this.m_pStrItemCollectionError = (string)null;

            if (this.m_pItemCollection != null)
            {
                if (this.m_pItemCollection.Items != null)
                {
                    int i;
                    // Items are removed from the end towards the start. Each RemoveAt then never
                    // shifts the elements still to be visited, and Clear afterwards empties
                    // anything left.
                    for (i = this.m_pItemCollection.Items.Count - 1; i >= 0; i--)
                    {
                        this.m_pItemCollection.Items.RemoveAt(i);
                    }
                    this.m_pItemCollection.Items.Clear();
                }

                {
                    // Highlight terms from the same search result are emptied the same way before
                    // the reference is dropped.
                    int i;
                    System.Collections.ObjectModel.Collection<HighlightTerm> pHightlightList = null;
                    if (this.m_pItemCollection != null)
                        pHightlightList = this.m_pItemCollection.HighlightTerms;

                    if (pHightlightList != null)
                    {
                        for (i = pHightlightList.Count - 1; i >= 0; i--)
                        {
                            pHightlightList.RemoveAt(i);
                        }
                        pHightlightList.Clear();
                    }
                }

                // Dropping the reference makes later readers see null instead of an emptied result
                // set.
                this.m_pItemCollection = null;
            }
            return;
        }

        /// <summary>
        /// Empties the caller's folder result list in place and leaves the caller's reference to
        /// the results object untouched. A null argument or a null Folders list is ignored.
        /// </summary>
        public void ReleseFolderCollectionData(FindFoldersResults pFolderList)
        {
            if (pFolderList != null)
            {
                System.Collections.ObjectModel.Collection<Folder> pObjList = pFolderList.Folders;

                if (pObjList != null)
                {
                    int i;
                    for (i = pObjList.Count - 1; i >= 0; i--)
                    {
                        pObjList.RemoveAt(i);
                    }
                }

                if (pFolderList.Folders != null)
                {
                    pFolderList.Folders.Clear();
                }
            }

            return;
        }

        /// <summary>
        /// Resets the connection to a blank state. After this, m_pExchaneService is null, so the
        /// GetMapiMessageBy* methods return null until credentials are set up again.
        /// </summary>
        public void ReleseAllData()
        {
            ReleseItemCollectionData();

            if (this.m_pCurrentExchangeFolderInfo != null)
            {
                this.m_pCurrentExchangeFolderInfo = null;
            }

            if (this.m_pRootExchangeFolderInfo != null)
            {
                this.m_pRootExchangeFolderInfo = null;
            }            

            // This runs on each call, so m_objST_DEFAULT_FOLDER_MANAGER must already exist
            // whenever ReleseAllData runs, including from Dispose and DestroyData.
            this.m_objST_DEFAULT_FOLDER_MANAGER.ReleseAllData();

            if (this.m_pPublicClientApp != null)
            {
                this.m_pPublicClientApp = null;
            }

            if (this.m_pExchaneService != null)
            {
                this.m_pExchaneService = null;
            }

            // Tokens, client id, secret, tenant, server and user names are all cleared. A
            // reconnect therefore needs the full credential set supplied again, not just a token
            // refresh.
            m_strAccessToken = null;
            m_strWebAccessToken = null;
            m_strClientId = null;
            m_strClientSecret = null;
            m_strTenantId = null;
            m_strServerName = null;
            m_sLoginUserName = null;
            m_sAccountId = null;
            m_sGroupMailboxName = null;
            m_sAccessTokenFilePath = null;
            m_sImpersonateUserName = null;
            return;
        }

        /// <summary>
        /// Returns the EWS unique id of the current folder, or null when no folder is selected.
        /// </summary>
        public string GetCurFolderId()
        {
            if (this.m_pCurrentExchangeFolderInfo != null)
                return this.m_pCurrentExchangeFolderInfo.Id.UniqueId;

            return null;
        }

        public string GetRootFolderId()
        {
            if (this.m_pRootExchangeFolderInfo != null)
                return this.m_pRootExchangeFolderInfo.Id.UniqueId;

            return null;
        }

        /// <summary>
        /// Maps an EWS MAPI property type to the matching Aspose data type. Example:
        /// MapiPropertyType.ApplicationTime becomes PropertyDataType.FloatingTime. ObjectArray and
        /// any unlisted value fall through to Unspecified.
        /// </summary>
        public PropertyDataType GetMapiPropertyDataType(MapiPropertyType pEWSDataType)
        {
            PropertyDataType mapiDataType = PropertyDataType.Unspecified;

             
            switch (pEWSDataType)
            {
                case MapiPropertyType.ApplicationTime:
                    mapiDataType = PropertyDataType.FloatingTime;
                    break;
                case MapiPropertyType.ApplicationTimeArray:
                    mapiDataType = PropertyDataType.MultipleFloatingTime;
                    break;
                case MapiPropertyType.Binary:
                    mapiDataType = PropertyDataType.Binary;
                    break;
                case MapiPropertyType.BinaryArray:
                    mapiDataType = PropertyDataType.MultipleBinary;
                    break;
                case MapiPropertyType.Boolean:
                    mapiDataType = PropertyDataType.Boolean;
                    break;
                case MapiPropertyType.CLSID:
                    mapiDataType = PropertyDataType.Guid;
                    break;
                case MapiPropertyType.CLSIDArray:
                    mapiDataType = PropertyDataType.MultipleGuid;
                    break;
                case MapiPropertyType.Currency:
                    mapiDataType = PropertyDataType.Currency;
                    break;
                case MapiPropertyType.CurrencyArray:
                    mapiDataType = PropertyDataType.MultipleCurrency;
                    break;
                case MapiPropertyType.Double:
                    mapiDataType = PropertyDataType.Floating64;
                    break;
                case MapiPropertyType.DoubleArray:
                    mapiDataType = PropertyDataType.MultipleFloating64;
                    break;
                case MapiPropertyType.Error:
                    mapiDataType = PropertyDataType.ErrorCode;
                    break;
                case MapiPropertyType.Float:
                    mapiDataType = PropertyDataType.Floating32;
                    break;
                case MapiPropertyType.FloatArray:
                    mapiDataType = PropertyDataType.MultipleFloating32;
                    break;
                case MapiPropertyType.Integer:
                    mapiDataType = PropertyDataType.Integer32;
                    break;
                case MapiPropertyType.IntegerArray:
                    mapiDataType = PropertyDataType.MultipleInteger32;
                    break;
                case MapiPropertyType.Long:
                    mapiDataType = PropertyDataType.Integer64;
                    break;
                case MapiPropertyType.LongArray:
                    mapiDataType = PropertyDataType.MultipleInteger64;
                    break;
                case MapiPropertyType.Null:
                    mapiDataType = PropertyDataType.Null;
                    break;
                case MapiPropertyType.Object:
                    mapiDataType = PropertyDataType.Object;
                    break;
                case MapiPropertyType.ObjectArray:
                    // ObjectArray has no mapping here and keeps the initial Unspecified.
                    break;
                case MapiPropertyType.Short:
                    mapiDataType = PropertyDataType.Integer16;
                    break;
                case MapiPropertyType.ShortArray:
                    mapiDataType = PropertyDataType.MultipleInteger16;
                    break;
                case MapiPropertyType.SystemTime:
                    mapiDataType = PropertyDataType.Time;
                    break;
                case MapiPropertyType.SystemTimeArray:
                    mapiDataType = PropertyDataType.MultipleTime;
                    break;
                case MapiPropertyType.String:
                    mapiDataType = PropertyDataType.String;
                    break;
                case MapiPropertyType.StringArray:
                    mapiDataType = PropertyDataType.MultipleString;
                    break;
                default:
                    mapiDataType = PropertyDataType.Unspecified;
                    break;
            }

            return mapiDataType;
        }
        /// <summary>
        /// Decides whether a property id should be copied. Id 0 is always skipped. For named
        /// properties (flag 1), ids above 0xFFFE and a fixed list of ids are skipped. For tagged
        /// properties, ids above 0x8000 and several reserved ranges and single ids are skipped. The
        /// result is marshalled as a one-byte bool for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsItemPropertiesProcess(string strMessageClass, long lLongId, int bisNamedProperty)
        {
            if (lLongId == 0)
                return false;

            bool bIsProcess = true;

            if (bisNamedProperty == 1)
            {
                if (lLongId > 0x0000FFFE)
                {
                    bIsProcess = false;
                }
                else if (lLongId == 0x8005 || lLongId == 0x8006 || lLongId == 0x8022 || lLongId == 0x8581 || lLongId == 0x8205 || lLongId == 0x8218 || lLongId == 0x8224 || lLongId == 0x812A || lLongId == 0x0010 || lLongId == 0x8501)
                {
                    bIsProcess = false;
                }
            }
            else
            {
                // Example: tag 0x0E07 falls between the 0x0E00–0x0E05 and 0x0E08–0x0FFF ranges and
                // is not in the single-id lists, so it returns true. Tag 0x0E06 falls in no range
                // and no list either, so it also returns true.
                if (lLongId > 0x00008000)
                {
                    bIsProcess = false;
                }
                else if ((lLongId >= 0x0C00 && lLongId <= 0x0DFF) || (lLongId >= 0x0E00 && lLongId <= 0x0E05) ||
                     (lLongId >= 0x0E08 && lLongId <= 0x0FFF) || (lLongId >= 0x6000 && lLongId <= 0x65FF) ||
                     (lLongId >= 0x6600 && lLongId <= 0x67EF) || (lLongId >= 0x7C00 && lLongId <= 0x7FFF))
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
        /// Loads an email with the standard property list plus attachments, the attachment flag,
        /// the item class and the raw MIME content. The overload called here fills the back-off and
        /// error outputs; a null id returns null before any server call.
        /// </summary>
        public unsafe EmailMessage GetEmailMessage(string strItemId, 
            int* iBackOfMiliSecond, 
            ATL.w* strError)
        {           
            if (strItemId == null)
            {
                return null;
            }

            // The list comes from CExtendedKnownProperties and excludes MIME content, so
            // MimeContent is added explicitly along with the attachment fields.
            PropertySet pPropertySet = CExtendedKnownProperties.GetEmailExceptMimeContentPropertyList();
            pPropertySet.Add(ItemSchema.Attachments);
            pPropertySet.Add(ItemSchema.HasAttachments);
            pPropertySet.Add(ItemSchema.ItemClass);
            pPropertySet.Add(ItemSchema.MimeContent);

            EmailMessage pMessage = GetEmailMessage(strItemId, pPropertySet, iBackOfMiliSecond, strError);
            return pMessage;
        }

        /// <summary>
        /// Same pattern as GetEmailMessage, but without MIME content and without a back-off output.
        /// </summary>
        public unsafe PostItem GetPostItem(string strItemId,
            ATL.w* strError)
        {
            if (strItemId == null)
            {
                return null;
            }

            PropertySet pPropertySet = CExtendedKnownProperties.GetEmailPropertyList();
            pPropertySet.Add(ItemSchema.Attachments);
            pPropertySet.Add(ItemSchema.HasAttachments);
            pPropertySet.Add(ItemSchema.ItemClass);

            PostItem pMessage = GetPostItem(strItemId, pPropertySet, strError); 
            return pMessage;
        }

        /// <summary>
        /// Converts a post item to an Aspose MapiMessage. Null is returned when there is no
        /// service, the id is null or empty, the fetch fails, or the item's Attachments collection
        /// is null.
        /// </summary>
        public unsafe MapiMessage GetMapiMessageByPostItem(string strMessageId,
            ATL.w* strError)
        {
            if (this.m_pExchaneService == null || strMessageId == null || strMessageId == "")
            {
                return null;
            }

            Item pExEmailMsg = GetPostItem(strMessageId, strError);
            if (pExEmailMsg == null)
            {
                return null;
            }

            if (pExEmailMsg.Attachments == null)
            {
                return null;
            }

            return GetMapiMessageByItem(pExEmailMsg, strError);
        }

        /// <summary>
        /// Refreshes credentials when the token expires within 10 minutes and returns the refresh
        /// result. Otherwise it returns true without contacting the server. Offline,
        /// CheckAccessTokenExpire reports false, so no refresh is attempted.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckAndInitializeExpireAccessToken(ATL.w* strError)
        {
            bool bResult;
            if (CheckAccessTokenExpire(10))
            {
                bResult = InitializeExchangeCredentials(strError);
            }
            else
            {
                bResult = true;
            }
            return bResult;
        }

        public string GetWebAccessToken()
        {
            return m_strWebAccessToken;
        }


        /// <summary>
        /// Returns true when the token expires at or before now plus iMiut minutes. Example: with
        /// the expiry at 10:05, now 10:00 and iMiut 10, the compare time is 10:10, so the token
        /// counts as expiring. When the connection is offline it always returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CheckAccessTokenExpire(int iMiut)
        {
            if (!m_bIsConnectionOnline)
            {
                return false;
            }

            bool bReturn = true;
            
            DateTime compareTime = DateTime.Now.AddMinutes(iMiut);
            bReturn = m_dtAccessTokenExpire > compareTime ? false : true;

            return bReturn;
        }

        /// <summary>
        /// Stores the version flag and, when the views are not yet built for it, pushes the flag
        /// into CExtendedKnownProperties and rebuilds both views with a page size of 1000. The flag
        /// must be pushed first so the new views pick up the right property lists.
        /// </summary>
        public void InitializeFolderPropertySet([MarshalAs(UnmanagedType.U1)] bool bIsExchange2013OrUpper)
        {
            bool bRes = true;

            if(this.m_bIsExchange2013OrUpper != bIsExchange2013OrUpper)
            {
                this.m_bIsInitializeFolderPropertySet = false;
            }
            this.m_bIsExchange2013OrUpper = bIsExchange2013OrUpper;

            // bRes is always true, so this branch runs only while the views are not initialized.
            if (m_bIsInitializeFolderPropertySet != bRes)
            {
                CExtendedKnownProperties.SetExchange2013OrUpper(bIsExchange2013OrUpper);

                this.m_pItemView = null;
                this.m_pFolderView = null;
                this.m_iPageSize = 1000;

                this.m_pItemView = CExtendedKnownProperties.GetItemView(this.m_iPageSize);
                this.m_pFolderView = CExtendedKnownProperties.GetFolderView(this.m_iPageSize);

                this.m_bIsInitializeFolderPropertySet = true;
            }

            return;
        }

        /// <summary>
        /// Drops both views and restores the default page size.
        /// </summary>
        public void UnInitializeAllPropertySet()
        {
            this.m_pItemView = null;
            this.m_pFolderView = null;
            this.m_iPageSize = 1000;
            return;
        }

        /// <summary>
        /// Sleeps for a server-requested back-off and returns whether the caller should retry. It
        /// returns false at once if another back-off is already pending or the request is zero or
        /// negative. It also returns false when the job stops or the token nears expiry during the
        /// wait. Example with 2000 ms: 200 ms, then three 500 ms slices leave 500, then an extra
        /// 2000 ms, about 3700 ms in all. m_iBackOfMiliSecond is reset to 0 at the end.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool EWSBusyBackOfMiliSecond(int iBackOfMiliSecond)
        {
            bool bReturn = true;

            // A positive value means another back-off is running, so this caller does not add a
            // second wait.
            if (this.m_iBackOfMiliSecond > 0)
            {
                return false;
            }

            // Publishes the requested wait so WaitBusyBackOfMiliSecond callers block until this
            // one finishes.
            if (this.m_iBackOfMiliSecond < iBackOfMiliSecond)
            {
                this.m_iBackOfMiliSecond = iBackOfMiliSecond;
            }

            if (iBackOfMiliSecond <= 0)
            {
                return false;
            }

            // A short initial pause for requests above 200 ms, before the sliced wait.
            if (iBackOfMiliSecond > 200)
            {
                Thread.Sleep(200);
            }

            bReturn = true;

            if (g_dwJobRunningStatus != JOB_STOPPED_STATUS)
            {
                while (true)
                {
                    Thread.Sleep(500);

                    iBackOfMiliSecond -= 500;
                    // The loop leaves once 500 ms or less remains. Expiry and stop checks run only
                    // for the slices before that, so a request of 1000 ms or less never reaches
                    // them.
                    if (iBackOfMiliSecond <= 500)
                    {
                        break;
                    }

                    // A thread caller uses a 1-minute window and others a 10-minute window. Either
                    // way, a token close to expiry ends the wait so the caller can refresh before
                    // retrying.
                    if (this.m_bIsFromThread == true)
                    {
                        if (CheckAccessTokenExpire(1))
                        {
                            bReturn = false;
                            break;
                        }
                    }
                    else
                    {
                        if (CheckAccessTokenExpire(10))
                        {
                            bReturn = false;
                            break;
                        }
                    }

                    if (g_dwJobRunningStatus == JOB_STOPPED_STATUS)
                    {
                        bReturn = false;
                        break;
                    }
                }

                // Remaining time of 500 ms or less means the loop finished normally. A fixed 2000
                // ms settle time is added, and the loop is never cut short by an expiry or stop
                // check in this case.
                if (iBackOfMiliSecond <= 500)
                {
                    Thread.Sleep(2000);
                }
            }
            else
            {
                bReturn = false;
            }

            // A final expiry check runs when the count is still positive, so a token that crossed
            // the window during the long sleeps still forces a false return.
            if (iBackOfMiliSecond > 0 && g_dwJobRunningStatus != JOB_STOPPED_STATUS)
            {
                if (this.m_bIsFromThread == true)
                {
                    if (CheckAccessTokenExpire(1))
                        bReturn = false;
                }
                else
                {
                    if (CheckAccessTokenExpire(10))
                        bReturn = false;
                }
            }

            // Clearing the marker releases any thread blocked in WaitBusyBackOfMiliSecond.
            this.m_iBackOfMiliSecond = 0;

            return bReturn;
        }

        /// <summary>
        /// Waits before a retry using m_iServerSleepTime, or 6000 ms when that is not positive. It
        /// returns false if the job is stopped before or during the wait. Example with 6000: eleven
        /// 500 ms slices bring the count down to 500, then 2000 ms more, 7500 ms in all.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RetrySleepTime()
        {
            int iSleepTime = this.m_iServerSleepTime;
            iSleepTime = iSleepTime > 0 ? iSleepTime : 6000;

            bool bReturn = true;

            if (g_dwJobRunningStatus != JOB_STOPPED_STATUS)
            {
                while (true)
                {
                    Thread.Sleep(500);

                    iSleepTime -= 500;
                    if (iSleepTime <= 500)
                    {
                        break;
                    }

                    if (g_dwJobRunningStatus != JOB_STOPPED_STATUS)
                    {
                        continue;
                    }

                    bReturn = false;

                    break;
                }

                // The extra 2000 ms only follows a wait that was not cut short by a stop.
                if (bReturn == true)
                {
                    Thread.Sleep(2000);
                }
            }
            else
            {
                bReturn = false;
            }

            return bReturn;
        }

        /// <summary>
        /// Blocks while another caller's back-off is active. Sleeps grow 500, 1000, … 6000 ms and
        /// then wrap back to 500. The marker is checked after each sleep and the job status before
        /// each sleep, so the wait ends when the back-off clears or the job stops.
        /// </summary>
        public void WaitBusyBackOfMiliSecond()
        {
            if (this.m_iBackOfMiliSecond > 0)
            {
                int iSleepTime = 500;

                while (g_dwJobRunningStatus != JOB_STOPPED_STATUS)
                {
                    Thread.Sleep(iSleepTime);

                    iSleepTime += 500;
                    iSleepTime = iSleepTime <= 6000 ? iSleepTime : 500;

                    if (this.m_iBackOfMiliSecond <= 0)
                    {
                        break;
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Returns the cached access token and writes its expiry to the caller's pointer as a
        /// Windows file time, converted from local time to UTC ticks by ToFileTime.
        /// </summary>
        public unsafe string GetAccessToken(long* dtAccessTokenExpire)
        {
            *dtAccessTokenExpire = this.m_dtAccessTokenExpire.ToFileTime();
            return this.m_strAccessToken;
        }

        /// <summary>
        /// Copies a MAPI message onto an EWS task, attachments first and then properties filtered
        /// by message class. It returns true only if the task ends up with at least one extended
        /// property, so a message whose properties were all filtered out reports false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FillTaskByMapiMessage(Task pAppointment, 
            MapiMessage pMapiMessage, 
            ATL.w* strError)
        {
            if (pMapiMessage == null || pAppointment == null)
            {
                return false;
            }

            if (pMapiMessage.Attachments.Count > 0)
            {
                FillItemAttachment(pAppointment, pMapiMessage.Attachments);
            }

            FillItemProperties(pAppointment, pMapiMessage.Properties, pMapiMessage.MessageClass);

            if (pAppointment.ExtendedProperties.Count != 0)
                return true;

            return false;
        }

        /// <summary>
        /// Builds a readable label for an extended property, used in error text. Tag-based
        /// definitions print the tag in hex and decimal, for example tag 4096 gives "[Tag:] 0x1000,
        /// 0n4096". Named and id-based definitions add the property set, shown as its GUID when
        /// present and otherwise as the default set name. Null gives an empty string.
        /// </summary>
        public string GetPropertyName(ExtendedPropertyDefinition exPropDef)
        {
            if (exPropDef == null)
            {
                return("");
            }

            string strPropertyName = string.Empty;

            if (exPropDef.Tag != null)
            {
                // Convert.ToString with base 16 yields lowercase hex without padding; for example
                // 0x0E1D prints as "e1d".
                strPropertyName = String.Format(CultureInfo.CurrentCulture,
                   "[Tag:] 0x{0}, 0n{1}",
                   Convert.ToString((Convert.ToInt32(exPropDef.Tag, CultureInfo.InvariantCulture)), 16), //%x
                   Convert.ToString(exPropDef.Tag));
            }
            else if (exPropDef.Name != null)
            {
                if (exPropDef.PropertySetId != null)
                {
                    strPropertyName = String.Format(CultureInfo.CurrentCulture,
                       "[Name:] {0} \n[PropSet:] {1}",
                       exPropDef.Name, ((Guid)exPropDef.PropertySetId));
                }
                else
                {
                    strPropertyName = String.Format(CultureInfo.CurrentCulture,
                       "[Name:] {0} \n[PropSet:] {1}",
                       exPropDef.Name, ((Microsoft.Exchange.WebServices.Data.DefaultExtendedPropertySet)(exPropDef.PropertySet)));
                }
            }
            else
            {
                if (exPropDef.PropertySetId != null)
                {
                    strPropertyName = String.Format(CultureInfo.CurrentCulture,
                       "[PropId:] 0x{0}, 0n{1} \n[PropSet:] {2}",
                       Convert.ToString((int)(Convert.ToInt32(exPropDef.Id, CultureInfo.InvariantCulture)), 16), //%x
                       Convert.ToString(exPropDef.Id),
                       ((Guid)exPropDef.PropertySetId));
                }
                else
                {
                    strPropertyName = String.Format(CultureInfo.CurrentCulture,
                       "[PropId:] 0x{0}, 0n{1} \n[PropSet:] {2}",
                       Convert.ToString((int)(Convert.ToInt32(exPropDef.Id, CultureInfo.InvariantCulture)), 16), //%x
                       Convert.ToString(exPropDef.Id),
                       ((Microsoft.Exchange.WebServices.Data.DefaultExtendedPropertySet)(exPropDef.PropertySet)));
                }             

            }
            return strPropertyName;

        }

        /// <summary>
        /// Formats a failed EWS response as lines: the error code, any detail key/value pairs, the
        /// message and any offending properties. strError is assigned only at the end, so any
        /// exception while building returns an empty string instead of partial text.
        /// </summary>
        public string AppendServiceResponse(ServiceResponse response)
        {
            if (response == null)
            {
                return ("");
            }

            string strError = "";
            try
            {
                StringBuilder error = new StringBuilder();
                error.AppendLine("ErrorCode: " + response.ErrorCode);

                if (response.ErrorDetails.Count > 0)
                {
                    error.AppendLine("ErrorDetails:");
                    foreach (string item in response.ErrorDetails.Keys)
                    {
                        error.AppendLine(item + ": " + response.ErrorDetails[item]);
                    }
                }
                error.AppendLine("ErrorMessage: " + response.ErrorMessage);

                if (response.ErrorProperties.Count > 0)
                {
                    error.AppendLine("ErrorProperties:");
                    foreach (PropertyDefinitionBase item in response.ErrorProperties)
                    {
                        // Extended definitions get the full label from GetPropertyName. Other
                        // definitions print their name and type when the cast succeeds and are
                        // silently skipped when it throws.
                        if (item.GetType() == typeof(Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition))
                        {
                            Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition PropDef = (Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition)item;
                            error.AppendLine(GetPropertyName(PropDef));
                        }
                        else
                        {
                            try
                            {
                                PropertyDefinition prop = (PropertyDefinition)item;
                                if (prop != null && prop.Name != null && prop.Type != null)
                                {
                                    string strTemp = "Name: " + prop.Name + ", Type: " + prop.Type;
                                    error.AppendLine(strTemp);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                strError = error.ToString();
            }
            catch (Exception)
            {
            }

            return (strError);
        }

        /// <summary>
        /// Same guard-fetch-convert sequence as GetMapiMessageByPostItem, applied to a notes item.
        /// </summary>
        public unsafe Aspose.Email.Mapi.MapiMessage GetMapiMessageByNotes(string strMessageId,
            ATL.w* strError)
        {
            if (this.m_pExchaneService == null || strMessageId == null || strMessageId == "")
            {
                return null;
            }

            Item pExMessage = GetNotesItem(strMessageId, strError);
            if (pExMessage == null)
            {
                return null;
            }

            if (pExMessage.Attachments == null)
            {
                return null;
            }

            return GetMapiMessageByItem(pExMessage, strError);
        }

        /// <summary>
        /// Contact variant of the same pattern: null on a null or empty id, no service, a failed
        /// fetch or a null Attachments collection.
        /// </summary>
        public unsafe Aspose.Email.Mapi.MapiMessage GetMapiMessageByContact(string strMessageId,
            ATL.w* strError)
        {
            if (strMessageId == null || strMessageId == "" || this.m_pExchaneService == null)
            {
                return null;
            }

            Item pExMessage = GetContactItem(strMessageId, strError);
            if (pExMessage == null)
            {
                return null;
            }

            if (pExMessage.Attachments == null)
            {
                return null;
            }

            return GetMapiMessageByItem(pExMessage, strError);
        }

        /// <summary>
        /// Task variant of the same fetch-and-convert pattern.
        /// </summary>
        public unsafe Aspose.Email.Mapi.MapiMessage GetMapiMessageByTask(string strMessageId,
            ATL.w* strError)
        {
            if (this.m_pExchaneService == null || strMessageId == null || strMessageId == "")
            {
                return null;
            }

            Item pExMessage = GetTaskItem(strMessageId, strError);
            if (pExMessage == null)
            {
                return null;
            }

            if (pExMessage.Attachments == null)
            {
                return null;
            }

            return GetMapiMessageByItem(pExMessage, strError);
        }

        /// <summary>
        /// Journal variant of the same fetch-and-convert pattern.
        /// </summary>
        public unsafe Aspose.Email.Mapi.MapiMessage GetMapiMessageByJournal(string strMessageId,
            ATL.w* strError)
        {
            if (this.m_pExchaneService == null || strMessageId == null || strMessageId == "")
            {
                return null;
            }

            Item pExMessage = GetJournalItem(strMessageId, strError);
            if (pExMessage == null)
            {
                return null;
            }

            if (pExMessage.Attachments == null)
            {
                return null;
            }

            return GetMapiMessageByItem(pExMessage, strError);
        }

        /// <summary>
        /// Same as FillTaskByMapiMessage but for a contact group: attachments, then filtered
        /// properties, then true only if extended properties were set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FillContactGroupByMapiMessage(ContactGroup pContactGroup, MapiMessage pMapiMessage, ATL.w* strError)
        {
            if (pMapiMessage == null || pContactGroup == null)
            {
                return false;
            }

            if (pMapiMessage.Attachments.Count > 0)
            {
                FillItemAttachment(pContactGroup, pMapiMessage.Attachments);
            }

            FillItemProperties(pContactGroup, pMapiMessage.Properties, pMapiMessage.MessageClass);

            if (pContactGroup.ExtendedProperties.Count != 0)
                return true;

            return false;
        }

        /// <summary>
        /// Maps a MAPI postal-address selector to the EWS index: 1 is Home, 2 is Business and 3 is
        /// Other. Any other value, including 0, gives None.
        /// </summary>
        public PhysicalAddressIndex GetPhysicalAddressIndex(int iMapiValue)
        {
            PhysicalAddressIndex pExPhyAddIndex = PhysicalAddressIndex.None;
            switch (iMapiValue)
            {
                case 1:
                    pExPhyAddIndex = PhysicalAddressIndex.Home;
                    break;
                case 2:
                    pExPhyAddIndex = PhysicalAddressIndex.Business;
                    break;
                case 3:
                    pExPhyAddIndex = PhysicalAddressIndex.Other;
                    break;
                default:
                    pExPhyAddIndex = PhysicalAddressIndex.None;
                    break;
            }

            return pExPhyAddIndex;
        }

        /// <summary>
        /// Maps a MAPI file-as code to the EWS enum. 0 gives Empty; -1, -2, -3 and any unlisted
        /// code give None. Example: 0x8017 gives LastCommaFirst.
        /// </summary>
        public FileAsMapping GetFileAsMappingValue(int iMapiValue)
        {
            FileAsMapping pExFileAsMapping = FileAsMapping.None;
            switch (iMapiValue)
            {
                case -3:
                    pExFileAsMapping = FileAsMapping.None;
                    break;
                case -2:
                    pExFileAsMapping = FileAsMapping.None;
                    break;
                case -1:
                    pExFileAsMapping = FileAsMapping.None;
                    break;
                case 0:
                    pExFileAsMapping = FileAsMapping.Empty;
                    break;
                case 0x8017:
                    pExFileAsMapping = FileAsMapping.LastCommaFirst;
                    break;
                case 0x8018:
                    pExFileAsMapping = FileAsMapping.CompanyLastCommaFirst;
                    break;
                case 0x8019:
                    pExFileAsMapping = FileAsMapping.LastCommaFirstCompany;
                    break;
                case 0x8030:
                    pExFileAsMapping = FileAsMapping.LastFirst;
                    break;
                case 0x8031:
                    pExFileAsMapping = FileAsMapping.LastSpaceFirst;
                    break;
                case 0x8032:
                    pExFileAsMapping = FileAsMapping.CompanyLastFirst;
                    break;
                case 0x8033:
                    pExFileAsMapping = FileAsMapping.CompanyLastSpaceFirst;
                    break;
                case 0x8034:
                    pExFileAsMapping = FileAsMapping.LastFirstCompany;
                    break;
                case 0x8035:
                    pExFileAsMapping = FileAsMapping.LastSpaceFirstCompany;
                    break;
                case 0x8036:
                    pExFileAsMapping = FileAsMapping.LastFirstSuffix;
                    break;
                case 0x8037:
                    pExFileAsMapping = FileAsMapping.FirstSpaceLast;
                    break;
                case 0x8038:
                    pExFileAsMapping = FileAsMapping.LastFirstMiddleSuffix;
                    break;
                default:
                    pExFileAsMapping = FileAsMapping.None;
                    break;
            }

            return pExFileAsMapping;
        }

        /// <summary>
        /// Maps a raw MAPI property type code to the EWS type. The decimal cases 20, 30, 31 and 64
        /// equal 0x14, 0x1E, 0x1F and 0x40. Each array type is its base code plus 0x1000, so 0x1003
        /// is IntegerArray. Both 8-bit and Unicode strings map to String. Any unlisted code returns
        /// ApplicationTime, the initial value.
        /// </summary>
        public MapiPropertyType GetEWsPropertyDataType(int iDatatype)
        {
            MapiPropertyType pExMapiDataType = MapiPropertyType.ApplicationTime;
            switch (iDatatype)
            {
                case 1:  /*0x0001*/
                    pExMapiDataType = MapiPropertyType.Null;
                    break;
                case 2:  /*0x0002*/
                    pExMapiDataType = MapiPropertyType.Short;
                    break;
                case 3:  /*0x0003*/
                    pExMapiDataType = MapiPropertyType.Integer;
                    break;
                case 4:  /*0x0004*/
                    pExMapiDataType = MapiPropertyType.Float;
                    break;
                case 5:  /*0x0005*/
                    pExMapiDataType = MapiPropertyType.Double;
                    break;
                case 6:  /*0x0006*/
                    pExMapiDataType = MapiPropertyType.Currency;
                    break;
                case 7:  /*0x0007*/
                    pExMapiDataType = MapiPropertyType.ApplicationTime;
                    break;
                case 10:  /*0x000A*/
                    pExMapiDataType = MapiPropertyType.Error;
                    break;
                case 11:  /*0x000B*/
                    pExMapiDataType = MapiPropertyType.Boolean;
                    break;
                case 0xD:
                    pExMapiDataType = MapiPropertyType.Object;
                    break;
                case 20:
                    pExMapiDataType = MapiPropertyType.Long;
                    break;
                case 30:
                    pExMapiDataType = MapiPropertyType.String;
                    break;
                case 31:
                    pExMapiDataType = MapiPropertyType.String;
                    break;
                case 64:
                    pExMapiDataType = MapiPropertyType.SystemTime;
                    break;
                case 72:  /*0x0048*/
                    pExMapiDataType = MapiPropertyType.CLSID;
                    break;
                case 0x0102:
                    pExMapiDataType = MapiPropertyType.Binary;
                    break;
                case 0x1002:
                    pExMapiDataType = MapiPropertyType.ShortArray;
                    break;
                case 0x1003:
                    pExMapiDataType = MapiPropertyType.IntegerArray;
                    break;
                case 0x1004:
                    pExMapiDataType = MapiPropertyType.FloatArray;
                    break;
                case 0x1005:
                    pExMapiDataType = MapiPropertyType.DoubleArray;
                    break;
                case 0x1006:
                    pExMapiDataType = MapiPropertyType.CurrencyArray;
                    break;
                case 0x1007:
                    pExMapiDataType = MapiPropertyType.ApplicationTimeArray;
                    break;
                case 0x1014:
                    pExMapiDataType = MapiPropertyType.LongArray;
                    break;
                case 0x101E:  /*0x101E*/
                    pExMapiDataType = MapiPropertyType.StringArray;
                    break;
                case 0x101F:  /*0x101F*/
                    pExMapiDataType = MapiPropertyType.StringArray;
                    break;
                case 0x1040:  /*0x1040*/
                    pExMapiDataType = MapiPropertyType.SystemTimeArray;
                    break;
                case 0x1048:
                    pExMapiDataType = MapiPropertyType.CLSIDArray;
                    break;
                case 0x1102:
                    pExMapiDataType = MapiPropertyType.BinaryArray;
                    break;
                default:
                    break;
            }

            return pExMapiDataType;
        }

        /// <summary>
        /// Converts an Aspose multi-valued property into a typed array: int[] for 32-bit integers,
        /// string[] for either string kind and byte[][] for binary. Any other type, or a null
        /// property, returns null.
        /// </summary>
        public Array GetMultiValueArray(MapiProperty pMapiProperty)
        {
            Array pResult = null;
            string strVaue = null;

            if (pMapiProperty == null)
            {
                return null;
            }

            PropertyDataType eType = pMapiProperty.DataType;

            pResult = null;

            if (eType == PropertyDataType.MultipleInteger32)
            {
                int i;
                byte[] pArray = pMapiProperty.Data;
                // Integers are decoded from the raw byte buffer, four bytes per value in
                // little-endian order. Example: bytes 01 00 00 00 02 01 00 00 give 1 and 258.
                pResult = Array.CreateInstance(typeof(int), (pArray.Length / sizeof(int)));
                int iIndex = 0;
                for (i = 0; i < pArray.Length; i = i + sizeof(int))
                {
                    int iValue = 0;
                    int j;
                    for (j = 0; j < sizeof(int); j++)
                    {
                        iValue = iValue | (pArray[i + j] << (j * 8));
                    }
                    pResult.SetValue(iValue, iIndex);
                    iIndex++;
                }
            }
            else if (eType == PropertyDataType.MultipleString ||
                eType == PropertyDataType.MultipleString8)
            {
                int i;
                // String and binary values come from GetValue, which this code expects to return a
                // List<Object> with one entry per value.
                List<Object> value = (List<Object>)pMapiProperty.GetValue();
                int iCount = value.Count;
                pResult = Array.CreateInstance(typeof(string), iCount);
                for (i = 0; i < iCount; i++)
                {
                    strVaue = (string)value[i];
                    pResult.SetValue(strVaue, i);
                }
            }
            else if (eType == PropertyDataType.MultipleBinary)
            {
                int i;
                List<Object> value = (List<Object>)pMapiProperty.GetValue();
                int iCount = value.Count;
                pResult = Array.CreateInstance(typeof(byte[]), iCount);
                for (i = 0; i < iCount; i++)
                {
                    Object pObject = value[i];
                    pResult.SetValue(pObject, i);
                }
            }

            return pResult;
        }

        #region IDisposable
        /// <summary>
        /// Dispose the object.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // Managed cleanup runs only on an explicit Dispose. The finally block still disposes
            // the default folder manager if releasing the views or data throws.
            if (bDisposing)
            {
                try
                {
                    this.UnInitializeAllPropertySet();
                    this.ReleseAllData();
                }
                finally
                {
                    ((IDisposable)this.m_objST_DEFAULT_FOLDER_MANAGER).Dispose();
                }
            }

            return;
        }

        /// <summary>
        /// Standard dispose pattern: clean up, then skip finalization for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

       
        #endregion

        /// <summary>
        /// Returns false for item classes that are excluded from processing and true otherwise,
        /// including for null. Matching is a case-insensitive substring test. For example,
        /// "IPM.TaskRequest.Accept" lowercases to contain "ipm.taskrequest" and is excluded, and
        /// "REPORT.IPM.Schedule.Meeting.Resp.Pos" is excluded by its prefix.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsItemClassMigrate(string strItemClass)
        {
            if (strItemClass == null)
            {
                return true;
            }

            bool bProcess = true;
            strItemClass = strItemClass.ToLower();

            if (strItemClass.IndexOf("ipm.abchperson") != -1)
            {
                bProcess = false;
            }
            else if (strItemClass.IndexOf("ipm.calendarsharing") != -1)
            {
                bProcess = false;
            }
            else if (strItemClass.IndexOf("ipm.controlflowmessage") != -1)
            {
                bProcess = false;
            }
            else if (strItemClass.IndexOf("ipm.file") != -1)
            {
                bProcess = false;
            }
            else if (strItemClass.IndexOf("ipm.groupmailbox") != -1)
            {
                bProcess = false;
            }
            else if (strItemClass.IndexOf("ipm.recall") != -1)
            {
                bProcess = false;
            }
            else if (strItemClass.IndexOf("ipm.taskrequest") != -1)
            {
                bProcess = false;
            }
            else if (strItemClass.IndexOf("report.ipm.schedule.meeting") != -1)
            {
                bProcess = false;
            }

            return bProcess;
        }
    }    
}
