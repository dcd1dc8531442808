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
    public Aspose.Email.Clients.Exchange.WebService.IEWSClient m_pIEWSClient;
    public Aspose.Email.Clients.Exchange.ExchangeFolderInfo m_CurrentFolderInfoForContect;
    public Aspose.Email.Clients.Exchange.ExchangeFolderInfo m_CurrentExchangeFolderInfo;
    public string m_sAutoAcsessToken;
    Aspose.Email.Clients.Exchange.ExchangeFolderInfo m_objExchangeRootFolderInfo;

    public string m_stringDirPath;
    public readonly ST_DEFAULT_FOLDER_MANAGER m_objST_DEFAULT_FOLDER_MANAGER;

    public IPublicClientApplication m_pPublicClientApp;
    public int m_bAccsessTokanWriteFalse;

    public int m_bIsAutoRegistrationGetAllMailboxes;

    #region Private Variable

    string m_sAccessTokenFilePath;
    string m_sAccountId;
    string m_sAutoClientID;
    string m_sAutoClientSecrateID;
    string m_sAutoTenentID;
    string m_sLoginUserName;
    string m_sGroupMailboxName;
    string m_sImpersonateUserName;
    public Aspose.Email.Calendar.TaskCollection m_pTaskCollection;
    private bool m_bIsImpersonateUser;
    #endregion
    public void EnableAutoRegistrationGetAllMailboxes()
    {
        m_bIsAutoRegistrationGetAllMailboxes = 1;
    }

    public unsafe Boolean AddMapiContact(MapiMessage objMapiMessage, CString* strError)
    {
        if (objMapiMessage != null && m_pIEWSClient != null && m_CurrentExchangeFolderInfo != null)
        {
            return AddMapiMessage(objMapiMessage, strError);
        }

        return false;
    }
    public unsafe Boolean AddMapiCalendar(MapiMessage objMapiMessage, CString* strError)
    {
        if (objMapiMessage != null && m_pIEWSClient != null && m_CurrentExchangeFolderInfo != null)
        {
            return AddMapiMessage(objMapiMessage, strError);
        }

        return false;
    }




    #region "Dispose"
    [HandleProcessCorruptedStateExceptions]

    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] [In] bool bol1)
    {
        if (bol1)
        {
            try
            {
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
        if (m_pIEWSClient != null && pExchangeMessageInfo != null)
        {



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
                    pFetchedMapiMessage = GetMapiMessageUsingFetchMessages(pExchangeMessageInfo, strError);
                }
            }

            return pFetchedMapiMessage;
        }
        return null;
    }

    #endregion
}
