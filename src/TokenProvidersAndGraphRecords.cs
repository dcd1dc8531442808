/*
 * Supplies OAuth access tokens to Aspose.Email clients through two ITokenProvider classes and
 * defines the records that Newtonsoft.Json fills from token and directory responses.
 * AzureROPCTokenProvider posts an app's client id and secret to the tenant's token endpoint, while
 * PublicClientTokenProvider asks an MSAL public client for a cached account's token without
 * prompting. Each provider keeps its last token and hands it back until it expires, unless the
 * caller asks to ignore it. The list classes carry one page of users or groups plus the link to
 * the next page. A folder-name record maps common folder type codes to PST and IMAP codes, and two
 * structs bundle paging and folder-bind arguments.
 */
using System;
using System.Collections.Generic;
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
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using Aspose.Email.Mime;
using Newtonsoft.Json.Serialization;
using ATL;
using Aspose.Email.Tools.Search;
using System.Runtime.CompilerServices;

#region "Dateails"

partial class AzureROPCTokenProvider : ITokenProvider
{
    /// <summary>
    /// These connection settings are fixed at construction, and pOAuthToken is the cached token,
    /// null until the first successful request.
    /// </summary>
    string server_Name;
    string tenant;
    string client_id;
    string client_secret;
    OAuthToken pOAuthToken;

    public AzureROPCTokenProvider(string strServerName, string strTenant, string strClientId, string strClientSecret)
    {
        server_Name = strServerName;
        tenant = strTenant;
        client_id = strClientId;
        client_secret = strClientSecret;
    }

    /// <summary>
    /// Returns the cached token while it is still valid.
    /// </summary>
    public virtual OAuthToken GetAccessToken()
    {
        return GetAccessToken(false);
    }

    // Asks the token endpoint for the server's scope with the app's tenant, id and secret; the kept token serves until it expires.
    public virtual OAuthToken GetAccessToken(bool ignoreExistingToken)
    {
        if (!ignoreExistingToken && pOAuthToken != null && !pOAuthToken.Expired)
        {
            return pOAuthToken;
        }
        string strScope = (server_Name.Contains("://") ? server_Name : "https://" + server_Name).TrimEnd('/') + "/.default";
        // The HttpClient lives only for this request; .Result blocks the calling thread until the
        // response arrives, and a transport failure surfaces wrapped in an AggregateException.
        using (HttpClient pHttpClient = new HttpClient())
        {
            FormUrlEncodedContent pContent = new FormUrlEncodedContent(new Dictionary<string, string> {
                { "client_id", client_id }, { "client_secret", client_secret }, { "scope", strScope }, { "grant_type", "client_credentials" } });
            HttpResponseMessage pResponse = pHttpClient.PostAsync(SignInStandIn.SignIn.TokenEndpoint(tenant), pContent).Result;
            string strJson = pResponse.Content.ReadAsStringAsync().Result;
            // On an error status the body is read as an error object; if it lacks the "error" or
            // "error_description" key, the dictionary indexer throws KeyNotFoundException instead
            // of the HttpRequestException.
            if (!pResponse.IsSuccessStatusCode)
            {
                Dictionary<string, object> pError = JsonConvert.DeserializeObject<Dictionary<string, object>>(strJson);
                throw new HttpRequestException(pError["error"] + ": " + pError["error_description"]);
            }
            AzureTokenResponse pTokenResponse = JsonConvert.DeserializeObject<AzureTokenResponse>(strJson);
            // Expiry is the local time now plus expires_in seconds, so a value of 3599 gives a
            // token good for just under an hour; a response without expires_in leaves it at 0,
            // which makes the expiry the current moment.
            pOAuthToken = new OAuthToken(pTokenResponse.access_token, DateTime.Now.AddSeconds(pTokenResponse.expires_in));
        }
        return pOAuthToken;
    }

    #region "Dispose"
    /// <summary>
    /// Has nothing to release, since the HttpClient is disposed inside each request.
    /// </summary>
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)][In] bool disposing)
    {
    }
    public void Dispose()
    {
        Dispose(true); /* dispose managed and unmanaged resources */
        GC.SuppressFinalize(this);
    }
    #endregion
}

partial class PublicClientTokenProvider : ITokenProvider
{
    /// <summary>
    /// m_strAccountId may be either an account's home id or its user name, and m_pOAuthToken caches
    /// the last token.
    /// </summary>
    string m_strTenant;
    string m_strAccountId;
    IPublicClientApplication m_pPublicClientApp;
    OAuthToken m_pOAuthToken;

    public PublicClientTokenProvider(string strTenant, string strAccountId, IPublicClientApplication pPublicClientApp)
    {
        m_strTenant = strTenant;
        m_strAccountId = strAccountId;
        m_pPublicClientApp = pPublicClientApp;
    }

    public virtual OAuthToken GetAccessToken()
    {
        return GetAccessToken(false);
    }

    // Gets the account's token silently through MSAL (its token cache, refreshed at the token endpoint when due).
    public virtual OAuthToken GetAccessToken(bool ignoreExistingToken)
    {
        if (!ignoreExistingToken && m_pOAuthToken != null && !m_pOAuthToken.Expired)
        {
            return m_pOAuthToken;
        }
        IAccount pAccount = null;
        // Scans every cached account without stopping, so if several match, the last one in MSAL's
        // list wins; the home id must match exactly, while the user name is compared ignoring
        // case.
        foreach (IAccount pCachedAccount in m_pPublicClientApp.GetAccountsAsync().Result)
        {
            if (pCachedAccount.HomeAccountId.Identifier == m_strAccountId || string.Equals(pCachedAccount.Username, m_strAccountId, StringComparison.OrdinalIgnoreCase))
            {
                pAccount = pCachedAccount;
            }
        }
        if (pAccount == null)
        {
            throw new InvalidOperationException("The account " + m_strAccountId + " is not in the token cache; sign in first.");
        }
        // Asks silently for the EWS access-as-user scope; when ignoreExistingToken is true,
        // WithForceRefresh also bypasses MSAL's own cache. If MSAL needs the user to sign in
        // again, this call fails with MsalUiRequiredException, which .Result wraps in an
        // AggregateException.
        Microsoft.Identity.Client.AuthenticationResult pResult = m_pPublicClientApp.AcquireTokenSilent(new[] { "https://outlook.office365.com/EWS.AccessAsUser.All" }, pAccount)
            .WithForceRefresh(ignoreExistingToken).ExecuteAsync().Result;
        // ExpiresOn is converted to local time, so this provider stores expiry the same way the
        // client-secret provider does.
        m_pOAuthToken = new OAuthToken(pResult.AccessToken, pResult.ExpiresOn.LocalDateTime);
        return m_pOAuthToken;
    }

    #region "Dispose"
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)][In] bool disposing)
    {
    }
    public void Dispose()
    {
        Dispose(true); /* dispose managed and unmanaged resources */
        GC.SuppressFinalize(this);
    }
    #endregion

}

/// <summary>
/// Field names match the token endpoint's JSON keys, so Newtonsoft.Json maps them by name; any key
/// absent from a response keeps the constructor's null or 0.
/// </summary>
class AzureTokenResponse
{
    public string access_token;
    public string token_type; 
    public int expires_in;
    public int ext_expires_in;
    public int expires_on;
    public string resource;
    public string scope;
    public string id_token;
    public string refresh_token;

    public AzureTokenResponse()
    {
        access_token = null;
        token_type = null;
        refresh_token = null;
        resource = null;
        scope = null;
        id_token = null;
        expires_in = 0;
        ext_expires_in = 0;
        expires_on = 0;
    }
}
/// <summary>
/// Newtonsoft.Json matches JSON keys to these fields ignoring case, so camelCase keys such as
/// displayName fill DisplayName.
/// </summary>
public class UserDetail
{
    public List<string> BusinessPhones;

    public string DisplayName;

    public string GivenName;

    public string JobTitle;

    public string Mail;

    public string MobilePhone;

    public string OfficeLocation;

    public string PreferredLanguage;

    public string Surname;

    public string UserPrincipalName;

    public string Id;
}

public class UserListCollection
{
    [JsonProperty("@odata.context")]
    public string ODataContext;

    [JsonProperty("@odata.nextLink")]
    public string ODataNextLink;

    public List<UserDetail> Value;

    /// <summary>
    /// A next link is present when more pages exist; the caller requests that link and deserializes
    /// again until the link comes back null.
    /// </summary>
    public bool HasNextPage() { return ODataNextLink != null; }
}
/// <summary>
/// Field names are the lowercase JSON keys themselves, and the DateTime fields stay at
/// DateTime.MinValue when the response omits them.
/// </summary>
public class Group
{
    public string id;
    public DateTime createdDateTime;
    public List<string> creationOptions;
    public string description;
    public string displayName;
    public List<string> groupTypes;
    public string mail;
    public bool mailEnabled;
    public string mailNickname;

    public List<string> proxyAddresses;
    public DateTime renewedDateTime;
    public List<string> resourceBehaviorOptions;
    public List<string> resourceProvisioningOptions;
    public bool securityEnabled;
    public string securityIdentifier;
    public string visibility;
    /// <summary>
    /// The lists start empty, so a group whose response lacks one of these array keys ends up with
    /// an empty list rather than null.
    /// </summary>
    public Group()
    {
        creationOptions = new List<string>();
        groupTypes = new List<string>();
        proxyAddresses = new List<string>();
        resourceBehaviorOptions = new List<string>();
        resourceProvisioningOptions = new List<string>();
    }
}

public class GroupListCollection
{
    [JsonProperty("@odata.context")]
    public string ODataContext;

    [JsonProperty("@odata.nextLink")]
    public string ODataNextLink;

    public List<Group> Value;

    public bool HasNextPage()
    {
        return ODataNextLink != null;
    }
}

/// <summary>
/// Holds one string per default folder, all null until they are set.
/// </summary>
class ST_DEFAULT_FOLDER_MANAGER : IDisposable
{
    public string m_strAppointments;
    public string m_strContacts;
    public string m_strDeletedItems;
    public string m_strDrafts;
    public string m_strInbox;
    public string m_strJournal;
    public string m_strJunkEmail;
    public string m_strNotes;
    public string m_strOutbox;
    public string m_strSentItems;
    public string m_strSyncIssues;
    public string m_strTasks;

    public ST_DEFAULT_FOLDER_MANAGER()
    {
        m_strAppointments = null;
        m_strContacts = null;
        m_strDeletedItems = null;
        m_strDrafts = null;
        m_strInbox = null;
        m_strJournal = null;
        m_strJunkEmail = null;
        m_strNotes = null;
        m_strOutbox = null;
        m_strSentItems = null;
        m_strSyncIssues = null;
        m_strTasks = null;
    }

    /// <summary>
    /// Sets every folder string back to null; the null checks give the same outcome as plain
    /// assignment.
    /// </summary>
    public void ReleseAllData()
    {
        if (m_strAppointments != null)
        {
            m_strAppointments = null;
        }
        if (m_strContacts != null)
        {
            m_strContacts = null;
        }
        if (m_strDeletedItems != null)
        {
            m_strDeletedItems = null;
        }
        if (m_strDrafts != null)
        {
            m_strDrafts = null;
        }
        if (m_strInbox != null)
        {
            m_strInbox = null;
        }
        if (m_strJournal != null)
        {
            m_strJournal = null;
        }
        if (m_strJunkEmail != null)
        {
            m_strJunkEmail = null;
        }
        if (m_strNotes != null)
        {
            m_strNotes = null;
        }
        if (m_strOutbox != null)
        {
            m_strOutbox = null;
        }
        if (m_strSentItems != null)
        {
            m_strSentItems = null;
        }
        if (m_strSyncIssues != null)
        {
            m_strSyncIssues = null;
        }
        if (m_strTasks != null)
        {
            m_strTasks = null;
        }
    }


    /// <summary>
    /// Maps a common folder type code to a PST code: 0→0, 61→6, 111→11, 31→3 and 11→1, while any
    /// other input, negative values included, returns 181.
    /// </summary>
    public int GetPSTDefultFolderType(int iCommonFolderType)
    {
        int iFolderTypeNumber = 181;
        if (iCommonFolderType == 0)
        {
            iFolderTypeNumber = 0;
        }
        else if (iCommonFolderType == 61)
        {
            iFolderTypeNumber = 6;
        }
        else if (iCommonFolderType == 111)
        {
            iFolderTypeNumber = 11;
        }
        else if (iCommonFolderType == 31)
        {
            iFolderTypeNumber = 3;
        }
        else if (iCommonFolderType == 11)
        {
            iFolderTypeNumber = 1;
        }

        return iFolderTypeNumber;
    }

    /// <summary>
    /// Takes the same input codes as GetPSTDefultFolderType but returns different outputs: 0→9,
    /// 61→3, 111→5, 31→6 and 11→7; anything else gives 181, so both maps share that fallback.
    /// </summary>
    public int GetIMAPDefultFolderType(int iCommonFolderType)
    {
        int iFolderTypeNumber = 181;
        if (iCommonFolderType == 0)
        {
            iFolderTypeNumber = 9;
        }
        else if (iCommonFolderType == 61)
        {
            iFolderTypeNumber = 3;
        }
        else if (iCommonFolderType == 111)
        {
            iFolderTypeNumber = 5;
        }
        else if (iCommonFolderType == 31)
        {
            iFolderTypeNumber = 6;
        }
        else if (iCommonFolderType == 11)
        {
            iFolderTypeNumber = 7;
        }

        return iFolderTypeNumber;
    }


    #region "Dispose"
    /// <summary>
    /// Disposal only clears the folder strings.
    /// </summary>
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)][In] bool disposing)
    {
        if (disposing)
        {
            ReleseAllData();
        }
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}

#endregion

/// <summary>
/// Carries the page size and offset for one paged bind, with iPointerClass holding a 64-bit value
/// passed along with them.
/// </summary>
public struct ST_THREAD_ITEM_BIND_PROCESS
{
    public int iPageSize;
    public int iOffSet;
    public long iPointerClass;

    public ST_THREAD_ITEM_BIND_PROCESS(int valuePageSize, int valueOffSet, long valuePointerClass)
    {
        iPageSize = valuePageSize;
        iOffSet = valueOffSet;
        iPointerClass = valuePointerClass;
    }
};

public struct ST_THREAD_FOLDER_ITEM_BIND_PROCESS
{
    public int iWellKnownFolderName;
    public long iFolderID;
    public long iFolderView;
    public long iSearchFilter;
    public long iReturnFolder;
    public long iPointerClass;

    /// <summary>
    /// The constructor takes no folder-view argument and always sets iFolderView to 0.
    /// </summary>
    public ST_THREAD_FOLDER_ITEM_BIND_PROCESS(int valueWellKnownFolderName, long valueFolderID, long valueSearchFilter, long valueReturnFolder, long valuePointerClass)
    {
        iWellKnownFolderName = valueWellKnownFolderName;
        iFolderID = valueFolderID;
        iFolderView = 0;
        iSearchFilter = valueSearchFilter;
        iReturnFolder = valueReturnFolder;
        iPointerClass = valuePointerClass;
    }
};
