/*
 * Signs in to an Exchange server over EWS and resolves mailbox and public folder paths, creating
 * any level that is missing. OpenSession first closes any earlier session, picks a token provider
 * (an app secret, or a public client app whose token cache lives in a file), builds the EWS client
 * and caches the root folder and the well-known folder URIs; CloseSession undoes this. The two
 * handle methods need an open session. They split a path and a parallel list of container classes
 * on a separator tag, then call CreateFolder or CreatePublicFolder level by level, each level
 * starting from the folder the previous one returned, and leave the end in
 * m_CurrentExchangeFolderInfo.
 */
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Microsoft.Identity.Client;
using System;
using System.Runtime.ExceptionServices;

// One class under two names: CAsposeEmailOffice365Manager, which Module1 holds, is this login manager.
class CDravilixOffice365ProjectLoginManager : CAsposeEmailOffice365Manager { }

partial class CAsposeEmailOffice365Manager : IDisposable
{
    /// <summary>
    /// Bearer token fetched by OpenSession; CloseSession sets it back to null.
    /// </summary>
    public string m_sAutoAcsessToken = null;

    public int m_bIsAutoRegistrationGetAllMailboxes = 0;

    /// <summary>
    /// MSAL token cache file for the secretless sign-in; OpenSession keeps the previous path when
    /// it is given null.
    /// </summary>
    private string m_sAccessTokenFilePath = "";

    /// <summary>
    /// Login name handed to PublicClientTokenProvider in the secretless path.
    /// </summary>
    string m_sAccountId = "";
    private string m_sAutoClientID = "";

    /// <summary>
    /// A non-empty secret selects the app sign-in path in OpenSession and, together with a mailbox,
    /// turns on impersonation.
    /// </summary>
    private string m_sAutoClientSecrateID = "";

    private string m_sAutoTenentID = "";
    private string m_sLoginUserName = "";

    string m_sGroupMailboxName = "";

    string m_sImpersonateUserName = "";
    /// <summary>
    /// Mailbox root ("msgfolderroot"); null means no session is open, and both handle methods then
    /// return false at once.
    /// </summary>
    ExchangeFolderInfo m_objExchangeRootFolderInfo = null;

    private bool m_bIsImpersonateUser = false;

    public IEWSClient m_pIEWSClient = null;

    /// <summary>
    /// Folder reached by the last handle call; OpenSession resets it to the root and CloseSession
    /// to null.
    /// </summary>
    public ExchangeFolderInfo m_CurrentExchangeFolderInfo = null;

    public string m_stringDirPath = "";

    /// <summary>
    /// Readonly, so it is refilled and emptied in place rather than replaced; OpenSession stores
    /// the well-known folder URIs here.
    /// </summary>
    public readonly ST_DEFAULT_FOLDER_MANAGER m_objST_DEFAULT_FOLDER_MANAGER = new ST_DEFAULT_FOLDER_MANAGER();

    /// <summary>
    /// Built only in the secretless path of OpenSession; CloseSession leaves it as it is.
    /// </summary>
    public IPublicClientApplication m_pPublicClientApp = null;

    /// <summary>
    /// Only 0 lets the token cache be written back to m_sAccessTokenFilePath after a change; with
    /// the default 1 the file is only read.
    /// </summary>
    public int m_bAccsessTokanWriteFalse = 1;

    public Aspose.Email.Calendar.TaskCollection m_pTaskCollection = null;

    private void ReleaseSession()
    {
        CloseSession();
    }

    /// <summary>
    /// Walks from the mailbox root, finding or creating one folder per tag-separated level. For
    /// example, "A", tag, "B" with classes "IPF.Note", tag, "IPF.Task" gives CreateFolder(root,
    /// "A", "IPF.Note") in the loop, then CreateFolder(A, "B", "IPF.Task") after it. CreateFolder
    /// returns null for a null parent, so once one level fails every later level is null and the
    /// method returns false.
    /// </summary>
    public bool GetFolderHandele(string strFolderName, string strContainerClass, ref string strError)
    {
        bool bIsCall;

        int nFolderSeparatorIndex;

        int nClassSeparatorIndex;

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

        nFolderSeparatorIndex = strFolderName.IndexOf(strSeparatorString);

        nClassSeparatorIndex = strContainerClass.IndexOf(strSeparatorString);

        if (nFolderSeparatorIndex != -1)
        {
            do
            {
                if (nFolderSeparatorIndex != -1) // a level past the last class separator takes the remaining class
                {
                    sSearchStringFolderName = strFolderName.Substring(0, nFolderSeparatorIndex);

                    // Keeping only the text after the tag lets the next IndexOf find the next
                    // level.
                    strFolderName = strFolderName.Substring(nFolderSeparatorIndex + nLen);

                    sSearchStringContainerClass = nClassSeparatorIndex != -1 ? strContainerClass.Substring(0, nClassSeparatorIndex) : strContainerClass;

                    // With no class tag left, Substring(0) keeps the whole remaining class, so
                    // every deeper level reuses it.
                    strContainerClass = strContainerClass.Substring(nClassSeparatorIndex != -1 ? nClassSeparatorIndex + nLen : 0);
                }

                // An empty segment, from a leading or doubled tag, is skipped, so the walk stays
                // at the current folder.
                if (sSearchStringFolderName != "")
                {
                    m_CurrentExchangeFolderInfo = CreateFolder(m_CurrentExchangeFolderInfo, sSearchStringFolderName, sSearchStringContainerClass, ref strError);
                }

                nFolderSeparatorIndex = strFolderName.IndexOf(strSeparatorString);

                nClassSeparatorIndex = strContainerClass.IndexOf(strSeparatorString);

            } while (nFolderSeparatorIndex != -1);
        }

        if (strFolderName != "")
        {
            sSearchStringContainerClass = strContainerClass; // the last level's own class, not its parent's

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

        int nFolderSeparatorIndex;

        int nClassSeparatorIndex;

        string sSearchStringContainerClass;

        string sSearchStringFolderName;

        int nLen;

        if (m_objExchangeRootFolderInfo == null)
        {
            return false;
        }
        else
        {
            // A null current folder makes the first CreatePublicFolder start at the public
            // folders' root; the mailbox root test above only checks that a session is open.
            m_CurrentExchangeFolderInfo = null;
        }

        sSearchStringFolderName = strFolderName;

        sSearchStringContainerClass = strContainerClass;

        string strSeparatorString = "<<DravilixTagX12>>";

        nLen = strSeparatorString.Length;

        nFolderSeparatorIndex = strFolderName.IndexOf(strSeparatorString);

        nClassSeparatorIndex = strContainerClass.IndexOf(strSeparatorString);

        if (nFolderSeparatorIndex != -1)
        {
            do
            {
                if (nFolderSeparatorIndex != -1) // a level past the last class separator takes the remaining class
                {
                    sSearchStringFolderName = strFolderName.Substring(0, nFolderSeparatorIndex);

                    strFolderName = strFolderName.Substring(nFolderSeparatorIndex + nLen);

                    sSearchStringContainerClass = nClassSeparatorIndex != -1 ? strContainerClass.Substring(0, nClassSeparatorIndex) : strContainerClass;

                    strContainerClass = strContainerClass.Substring(nClassSeparatorIndex != -1 ? nClassSeparatorIndex + nLen : 0);
                }

                if (sSearchStringFolderName != "")
                {
                    // A level with no class becomes a mail folder.
                    if (sSearchStringContainerClass == "")
                    {
                        sSearchStringContainerClass = "IPF.Note";
                    }

                    // Item classes are turned into folder classes, so "IPM.Contact" becomes
                    // "IPF.Contact".
                    sSearchStringContainerClass = sSearchStringContainerClass.Replace("IPM.", "IPF.");

                    m_CurrentExchangeFolderInfo = CreatePublicFolder(m_CurrentExchangeFolderInfo, sSearchStringFolderName, sSearchStringContainerClass, ref strError);
                }

                nFolderSeparatorIndex = strFolderName.IndexOf(strSeparatorString);

                nClassSeparatorIndex = strContainerClass.IndexOf(strSeparatorString);

            } while (nFolderSeparatorIndex != -1);
        }

        if (strFolderName != "")
        {
            sSearchStringContainerClass = strContainerClass; // the last level's own class, not its parent's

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

    // Opens the session: signs in with the app's id and secret (without a secret, silently for the account in the
    // token cache file m_sAccessTokenFilePath), makes the EWS client on the server, impersonating the mailbox where
    // an app signs in, and finds the root and the default folders.
    public bool OpenSession(string strServerName, string strTenantId, string strClientId, string strClientSecret, string strMailbox, ref string strError, string strAccessTokenFilePath = null)
    {
        CloseSession();
        m_sAccessTokenFilePath = strAccessTokenFilePath ?? m_sAccessTokenFilePath;
        m_sAutoTenentID = strTenantId ?? "";
        m_sAutoClientID = strClientId ?? "";
        m_sAutoClientSecrateID = strClientSecret ?? "";
        m_sLoginUserName = strMailbox ?? "";
        // Impersonation needs both an app secret and a mailbox; with a secret but no mailbox the
        // client acts as the signed-in identity.
        m_bIsImpersonateUser = m_sAutoClientSecrateID != "" && m_sLoginUserName != "";
        m_sImpersonateUserName = m_bIsImpersonateUser ? m_sLoginUserName : "";
        ITokenProvider pTokenProvider = null;
        try
        {
            if (m_sAutoClientSecrateID != "")
            {
                pTokenProvider = new AzureROPCTokenProvider(strServerName, m_sAutoTenentID, m_sAutoClientID, m_sAutoClientSecrateID);
            }
            else
            {
                m_sAccountId = m_sLoginUserName;
                PublicClientApplicationBuilder pBuilder = PublicClientApplicationBuilder.Create(m_sAutoClientID).WithAuthority(SignInStandIn.MsalRedirect.RealAuthority + "/" + m_sAutoTenentID);
                m_pPublicClientApp = (SignInStandIn.SignIn.Authority == SignInStandIn.MsalRedirect.RealAuthority ? pBuilder : pBuilder.WithHttpClientFactory(new SignInStandIn.MsalRedirect())).Build();
                // Before each cache access the file, if present, is loaded into the MSAL cache.
                m_pPublicClientApp.UserTokenCache.SetBeforeAccess(pArgs => { if (System.IO.File.Exists(m_sAccessTokenFilePath)) pArgs.TokenCache.DeserializeMsalV3(System.IO.File.ReadAllBytes(m_sAccessTokenFilePath)); });
                m_pPublicClientApp.UserTokenCache.SetAfterAccess(pArgs => { if (pArgs.HasStateChanged && m_bAccsessTokanWriteFalse == 0) System.IO.File.WriteAllBytes(m_sAccessTokenFilePath, pArgs.TokenCache.SerializeMsalV3()); });
                pTokenProvider = new PublicClientTokenProvider(m_sAutoTenentID, m_sAccountId, m_pPublicClientApp);
            }
            // Fetching a token here makes sign-in failures surface in the catch below, before any
            // EWS call is made.
            m_sAutoAcsessToken = pTokenProvider.GetAccessToken().Token;
            m_pIEWSClient = EWSClient.GetEWSClient(strServerName.Contains("://") ? strServerName : "https://" + strServerName + "/EWS/Exchange.asmx", pTokenProvider);
            if (m_bIsImpersonateUser)
            {
                m_pIEWSClient.ImpersonateUser(m_sImpersonateUserName);
            }
            // Impersonation is set before this call, so the root and the well-known folders belong
            // to the impersonated mailbox.
            m_objExchangeRootFolderInfo = m_pIEWSClient.GetFolderInfo("msgfolderroot");
            m_CurrentExchangeFolderInfo = m_objExchangeRootFolderInfo;
            m_objST_DEFAULT_FOLDER_MANAGER.m_strAppointments = m_pIEWSClient.GetWellKnownFolderUri("calendar");
            m_objST_DEFAULT_FOLDER_MANAGER.m_strContacts = m_pIEWSClient.GetWellKnownFolderUri("contacts");
            m_objST_DEFAULT_FOLDER_MANAGER.m_strDeletedItems = m_pIEWSClient.GetWellKnownFolderUri("deleteditems");
            m_objST_DEFAULT_FOLDER_MANAGER.m_strDrafts = m_pIEWSClient.GetWellKnownFolderUri("drafts");
            m_objST_DEFAULT_FOLDER_MANAGER.m_strInbox = m_pIEWSClient.GetWellKnownFolderUri("inbox");
            m_objST_DEFAULT_FOLDER_MANAGER.m_strJournal = m_pIEWSClient.GetWellKnownFolderUri("journal");
            m_objST_DEFAULT_FOLDER_MANAGER.m_strJunkEmail = m_pIEWSClient.GetWellKnownFolderUri("junkemail");
            m_objST_DEFAULT_FOLDER_MANAGER.m_strNotes = m_pIEWSClient.GetWellKnownFolderUri("notes");
            m_objST_DEFAULT_FOLDER_MANAGER.m_strOutbox = m_pIEWSClient.GetWellKnownFolderUri("outbox");
            m_objST_DEFAULT_FOLDER_MANAGER.m_strSentItems = m_pIEWSClient.GetWellKnownFolderUri("sentitems");
            m_objST_DEFAULT_FOLDER_MANAGER.m_strSyncIssues = m_pIEWSClient.GetWellKnownFolderUri("syncissues");
            m_objST_DEFAULT_FOLDER_MANAGER.m_strTasks = m_pIEWSClient.GetWellKnownFolderUri("tasks");
            return true;
        }
        catch (Exception ex)
        {
            // The innermost exception's message is reported, since wrapped MSAL or EWS errors
            // often carry the useful text there.
            strError = ex.GetBaseException().Message;
            CloseSession();
            // The provider is disposed only on failure; on success the EWS client keeps using it.
            pTokenProvider?.Dispose();
            return false;
        }
    }

    /// <summary>
    /// Can be called with no open session; it then only clears the fields. OpenSession calls it
    /// both before signing in and after a failure.
    /// </summary>
    public void CloseSession()
    {
        if (m_pIEWSClient != null)
        {
            m_pIEWSClient.Dispose();
            m_pIEWSClient = null;
        }
        m_objExchangeRootFolderInfo = null;
        m_CurrentExchangeFolderInfo = null;
        m_CurrentFolderInfoForContect = null;
        m_sAutoAcsessToken = null;
        // Empties the cached well-known folder URIs so nothing from an old mailbox survives into
        // the next session.
        m_objST_DEFAULT_FOLDER_MANAGER.ReleseAllData();
    }

    // The child of that name under the parent, else a new one with the container class.
    public ExchangeFolderInfo CreateFolder(ExchangeFolderInfo pParentFolder, string strFolderName, string strContainerClass, ref string strError)
    {
        if (pParentFolder == null || m_pIEWSClient == null)
        {
            return null;
        }
        try
        {
            // Only direct children are searched, names are compared without regard to case, and
            // the first match in list order wins.
            foreach (ExchangeFolderInfo pChild in m_pIEWSClient.ListSubFolders(pParentFolder.Uri))
            {
                if (string.Equals(pChild.DisplayName, strFolderName, StringComparison.OrdinalIgnoreCase))
                {
                    return pChild;
                }
            }
            // Reached only when no child matched, so repeating a path reuses the folders instead
            // of creating duplicates.
            return m_pIEWSClient.CreateFolder(pParentFolder.Uri, strFolderName, strContainerClass);
        }
        catch (Exception ex)
        {
            // strError is written only on an exception; a null return for a missing parent or
            // client leaves it unchanged.
            strError = ex.GetBaseException().Message;
            return null;
        }
    }

    // As CreateFolder, with no parent standing for the public folders' root.
    public ExchangeFolderInfo CreatePublicFolder(ExchangeFolderInfo pParentFolder, string strFolderName, string strContainerClass, ref string strError)
    {
        try
        {
            // GetPublicFolderRoot is called only when there is no parent, so each level after the
            // first goes through the same path as a mailbox folder.
            return CreateFolder(pParentFolder ?? m_pIEWSClient.GetPublicFolderRoot(), strFolderName, strContainerClass, ref strError);
        }
        catch (Exception ex)
        {
            strError = ex.GetBaseException().Message;
            return null;
        }
    }
}
