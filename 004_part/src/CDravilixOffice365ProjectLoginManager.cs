using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Microsoft.Identity.Client;
using System;
using System.Runtime.ExceptionServices;

partial class CDravilixOffice365ProjectLoginManager : IDisposable
{
    public string m_sAutoAcsessToken = null;

    public int m_bIsAutoRegistrationGetAllMailboxes = 0;

    private string m_sAccessTokenFilePath = "";

    string m_sAccountId = "";
    private string m_sAutoClientID = "";

    private string m_sAutoClientSecrateID = "";

    private string m_sAutoTenentID = "";
    private string m_sLoginUserName = "";

    string m_sGroupMailboxName = "";

    string m_sImpersonateUserName = "";
    ExchangeFolderInfo m_objExchangeRootFolderInfo = null;

    private bool m_bIsImpersonateUser = false;

    public void EnableAutoRegistrationGetAllMailboxes()
    {
        m_bIsAutoRegistrationGetAllMailboxes = 1;
    }

    public IEWSClient m_pIEWSClient = null;

    public ExchangeFolderInfo m_CurrentExchangeFolderInfo = null;

    public string m_stringDirPath = "";

    public readonly ST_DEFAULT_FOLDER_MANAGER m_objST_DEFAULT_FOLDER_MANAGER = null;

    public IPublicClientApplication m_pPublicClientApp = null;

    public int m_bAccsessTokanWriteFalse = 1;

    public Aspose.Email.Calendar.TaskCollection m_pTaskCollection = null;

    private void ReleaseSession()
    {
        CloseSession();
    }

    public bool GetFolderHandele(string strFolderName, string strContainerClass, ref string strError)
    {
        bool bIsCall;

        int m_nSeparatorIndex;

        int m_nSeparatorIndex1;

        string sSearchStringContainerClass;

        string sSearchStringFolderName;

        int nLen;

        if (m_objExchangeRootFolderInfo == null)
        {
            return false;
        }
        else
        {
            m_CurrentExchangeFolderInfo = m_objExchangeRootFolderInfo;
        }

        sSearchStringFolderName = strFolderName;

        sSearchStringContainerClass = strContainerClass;

        string strSeparatorString = "<<DravilixTagX12>>";

        nLen = strSeparatorString.Length;

        m_nSeparatorIndex = strFolderName.IndexOf(strSeparatorString);

        m_nSeparatorIndex1 = strContainerClass.IndexOf(strSeparatorString);

        if (m_nSeparatorIndex != -1)
        {
            do
            {
                if (m_nSeparatorIndex != -1 && m_nSeparatorIndex1 != -1)
                {
                    sSearchStringFolderName = strFolderName.Substring(0, m_nSeparatorIndex);

                    strFolderName = strFolderName.Substring(m_nSeparatorIndex + nLen);

                    sSearchStringContainerClass = strContainerClass.Substring(0, m_nSeparatorIndex1);

                    strContainerClass = strContainerClass.Substring(m_nSeparatorIndex1 + nLen);
                }

                if (sSearchStringFolderName != "")
                {
                    m_CurrentExchangeFolderInfo = CreateFolder(m_CurrentExchangeFolderInfo, sSearchStringFolderName, sSearchStringContainerClass, ref strError);
                }

                m_nSeparatorIndex = strFolderName.IndexOf(strSeparatorString);

                m_nSeparatorIndex1 = strContainerClass.IndexOf(strSeparatorString);

            } while (m_nSeparatorIndex != -1);
        }

        if (strFolderName != "")
        {
            m_CurrentExchangeFolderInfo = CreateFolder(m_CurrentExchangeFolderInfo, strFolderName, sSearchStringContainerClass, ref strError);
        }

        if (m_CurrentExchangeFolderInfo != null)
        {
            bIsCall = true;
        }

        else
        {
            bIsCall = false;
        }


        return bIsCall;
    }


    public bool GetPublicFolderHandele(string strFolderName, string strContainerClass, ref string strError)
    {
        bool bIsCall;

        int m_nSeparatorIndex;

        int m_nSeparatorIndex1;

        string sSearchStringContainerClass;

        string sSearchStringFolderName;

        int nLen;

        if (m_objExchangeRootFolderInfo == null)
        {
            return false;
        }
        else
        {
            m_CurrentExchangeFolderInfo = null;
        }

        sSearchStringFolderName = strFolderName;

        sSearchStringContainerClass = strContainerClass;

        string strSeparatorString = "<<DravilixTagX12>>";

        nLen = strSeparatorString.Length;

        m_nSeparatorIndex = strFolderName.IndexOf(strSeparatorString);

        m_nSeparatorIndex1 = strContainerClass.IndexOf(strSeparatorString);

        if (m_nSeparatorIndex != -1)
        {
            do
            {
                if (m_nSeparatorIndex != -1 && m_nSeparatorIndex1 != -1)
                {
                    sSearchStringFolderName = strFolderName.Substring(0, m_nSeparatorIndex);

                    strFolderName = strFolderName.Substring(m_nSeparatorIndex + nLen);

                    sSearchStringContainerClass = strContainerClass.Substring(0, m_nSeparatorIndex1);

                    strContainerClass = strContainerClass.Substring(m_nSeparatorIndex1 + nLen);
                }

                if (sSearchStringFolderName != "")
                {
                    if (sSearchStringContainerClass == "")
                    {
                        sSearchStringContainerClass = "IPF.Note";
                    }

                    sSearchStringContainerClass = sSearchStringContainerClass.Replace("IPM.", "IPF.");

                    m_CurrentExchangeFolderInfo = CreatePublicFolder(m_CurrentExchangeFolderInfo, sSearchStringFolderName, sSearchStringContainerClass, ref strError);
                }

                m_nSeparatorIndex = strFolderName.IndexOf(strSeparatorString);

                m_nSeparatorIndex1 = strContainerClass.IndexOf(strSeparatorString);

            } while (m_nSeparatorIndex != -1);
        }

        if (strFolderName != "")
        {
            if (sSearchStringContainerClass == "")
            {
                sSearchStringContainerClass = "IPF.Note";
            }

            sSearchStringContainerClass = sSearchStringContainerClass.Replace("IPM.", "IPF.");

            m_CurrentExchangeFolderInfo = CreatePublicFolder(m_CurrentExchangeFolderInfo, strFolderName, sSearchStringContainerClass, ref strError);
        }

        if (m_CurrentExchangeFolderInfo != null)
        {
            bIsCall = true;
        }

        else
        {
            bIsCall = false;
        }

        return bIsCall;
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                ReleaseSession();
                return;
            }
            finally
            {
                m_objST_DEFAULT_FOLDER_MANAGER.Dispose();
            }
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
