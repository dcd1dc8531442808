/*
 * Adds MAPI items to the folder held in m_CurrentExchangeFolderInfo through the EWS client
 * m_pIEWSClient, and reads single messages back as MapiMessage objects. Reads use a fallback
 * chain. Each fetch method is tried only when the one before it returned null: first as an item,
 * then as a MAPI message, then, for the second reader only, as a MIME mail message converted to
 * MAPI. Failures do not throw to the caller. The base exception's text goes into the caller's
 * CString and the method returns false or null. Disposal closes the session and then disposes the
 * default-folder record.
 */
using System;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using System.Net.Http;

using System.Net.Http.Headers;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Aspose.Email.Mime;
using Newtonsoft.Json.Serialization;
using ATL;
using Aspose.Email.Tools.Search;
using System.Runtime.CompilerServices;

partial class CAsposeEmailOffice365Manager : IDisposable
{
    // The other fields stand, with their first values, in CDravilixOffice365ProjectLoginManager.cs.
    public Aspose.Email.Clients.Exchange.ExchangeFolderInfo m_CurrentFolderInfoForContect;

    /// <summary>
    /// Sets m_bIsAutoRegistrationGetAllMailboxes to 1, and calling it again changes nothing.
    /// </summary>
    public void EnableAutoRegistrationGetAllMailboxes()
    {
        m_bIsAutoRegistrationGetAllMailboxes = 1;
    }

    /// <summary>
    /// Passes the item to AddMapiMessage only when the message, the client and the current folder
    /// are all set; otherwise it returns false and leaves strError untouched, so a false result
    /// with no error text means a precondition failed.
    /// </summary>
    public unsafe Boolean AddMapiContact(MapiMessage objMapiMessage, CString* strError)
    {
        if (objMapiMessage != null && m_pIEWSClient != null && m_CurrentExchangeFolderInfo != null)
        {
            return AddMapiMessage(objMapiMessage, strError);
        }

        return false;
    }
    /// <summary>
    /// Uses the same guard and path as AddMapiContact, so calendar items are appended exactly like
    /// contacts, to whatever folder is current.
    /// </summary>
    public unsafe Boolean AddMapiCalendar(MapiMessage objMapiMessage, CString* strError)
    {
        if (objMapiMessage != null && m_pIEWSClient != null && m_CurrentExchangeFolderInfo != null)
        {
            return AddMapiMessage(objMapiMessage, strError);
        }

        return false;
    }




    // Appends the message to the current folder.
    public unsafe Boolean AddMapiMessage(MapiMessage objMapiMessage, CString* strError)
    {
        try
        {
            // This method has no guard of its own, so a null client or folder here raises an
            // exception that the catch turns into error text and a false result.
            m_pIEWSClient.AppendMessage(m_CurrentExchangeFolderInfo.Uri, objMapiMessage);
            return true;
        }
        catch (Exception ex)
        {
            // GetBaseException returns the innermost exception, so the caller sees the root error
            // rather than a wrapper's message.
            CStr.Set(strError, ex.GetBaseException().Message);
            return false;
        }
    }

    #region "Dispose"
    [HandleProcessCorruptedStateExceptions]

    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] [In] bool disposing)
    {
        if (disposing)
        {
            try
            {
                // The finally block disposes the folder record even when CloseSession throws, and
                // that exception still propagates out of Dispose afterwards.
                CloseSession();
            }
            finally
            {
                m_objST_DEFAULT_FOLDER_MANAGER.Dispose();
            }
        }
    }

    public void Dispose()
    {
        Dispose(true); /* dispose managed and unmanaged resources */
        GC.SuppressFinalize(this);
    }

    #endregion

    #region "Item get process"
    //Get Mapi message for Message
    public unsafe MapiMessage GetNoneMailMessageFromExchangeMessageInfo(ExchangeMessageInfo pExchangeMessageInfo, CString* strError)
    {
        // Returns null without touching strError when the client or the message info is missing.
        if (m_pIEWSClient != null && pExchangeMessageInfo != null)
        {



            // Each fetch writes strError only when it fails, so if the first try fails and the
            // second succeeds, strError still holds the first error; a non-null result, not an
            // empty error, is what marks success.
            MapiMessage pFetchedMapiMessage = GetMapiMessageUsingFetchItems(pExchangeMessageInfo, strError);
            if (pFetchedMapiMessage == null)
            {
                pFetchedMapiMessage = GetMapiMessageUsingFetchMapiMessages(pExchangeMessageInfo, strError);
            }

            return pFetchedMapiMessage;
        }
        return null;
    }


    //Get Mapi message for call and others
    public unsafe MapiMessage GetMAPIMailMessageFromExchangeMessageInfo(ExchangeMessageInfo pExchangeMessageInfo, CString* strError)
    {
        if (m_pIEWSClient != null && pExchangeMessageInfo != null)
        {



            MapiMessage pFetchedMapiMessage = GetMapiMessageUsingFetchItems(pExchangeMessageInfo, strError);
            if (pFetchedMapiMessage == null)
            {
                pFetchedMapiMessage = GetMapiMessageUsingFetchMapiMessages(pExchangeMessageInfo, strError);
                if (pFetchedMapiMessage == null)
                {
                    // The MIME fetch is the last resort here and is not tried by
                    // GetNoneMailMessageFromExchangeMessageInfo.
                    pFetchedMapiMessage = GetMapiMessageUsingFetchMessages(pExchangeMessageInfo, strError);
                }
            }

            return pFetchedMapiMessage;
        }
        return null;
    }


    // The three ways to fetch one message: as an item of its kind, as a MAPI message, as a mail message (MIME).
    public unsafe MapiMessage GetMapiMessageUsingFetchItems(ExchangeMessageInfo pExchangeMessageInfo, CString* strError)
    {
        try
        {
            MapiMessage[] pItems = m_pIEWSClient.FetchItems(new[] { pExchangeMessageInfo.UniqueUri });
            // An empty result array yields null, which the callers treat like a failure and so
            // move on to the next fetch method.
            return pItems.Length > 0 ? pItems[0] : null;
        }
        catch (Exception ex)
        {
            CStr.Set(strError, ex.GetBaseException().Message);
            return null;
        }
    }

    public unsafe MapiMessage GetMapiMessageUsingFetchMapiMessages(ExchangeMessageInfo pExchangeMessageInfo, CString* strError)
    {
        try
        {
            MapiMessage[] pMessages = m_pIEWSClient.FetchMapiMessages(new[] { pExchangeMessageInfo.UniqueUri });
            return pMessages.Length > 0 ? pMessages[0] : null;
        }
        catch (Exception ex)
        {
            CStr.Set(strError, ex.GetBaseException().Message);
            return null;
        }
    }

    public unsafe MapiMessage GetMapiMessageUsingFetchMessages(ExchangeMessageInfo pExchangeMessageInfo, CString* strError)
    {
        try
        {
            MailMessage pMailMessage = m_pIEWSClient.FetchMessage(pExchangeMessageInfo.UniqueUri);
            // FromMailMessage converts the MIME message into a MapiMessage, so all three fetch
            // methods return the same type.
            return pMailMessage == null ? null : MapiMessage.FromMailMessage(pMailMessage);
        }
        catch (Exception ex)
        {
            CStr.Set(strError, ex.GetBaseException().Message);
            return null;
        }
    }

    #endregion
}
