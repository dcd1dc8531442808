/*
 * Plain records that Newtonsoft.Json fills from OData-style user and group responses. Each list
 * collection holds one page of results in Value, and its next-link field, when present, marks that
 * further pages remain.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

// The program uses the global namespace's copies of these Graph records; this copy stands apart in a
// namespace of its own.
namespace Graph;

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
    /// True whenever the response carried a next link, however that link is then used.
    /// </summary>
    public bool HasNextPage()
    {
        return ODataNextLink != null;
    }
}

public class Group
{
    public string id;
    /// <summary>
    /// Left at DateTime.MinValue when the JSON omits the value.
    /// </summary>
    public DateTime createdDateTime;
    /// <summary>
    /// Lists start empty, so they stay non-null when the JSON leaves them out.
    /// </summary>
    public List<string> creationOptions = new List<string>();
    public string description;
    public string displayName;
    public List<string> groupTypes = new List<string>();
    public string mail;
    public bool mailEnabled;
    public string mailNickname;
    public List<string> proxyAddresses = new List<string>();
    public DateTime renewedDateTime;
    public List<string> resourceBehaviorOptions = new List<string>();
    public List<string> resourceProvisioningOptions = new List<string>();
    public bool securityEnabled;
    public string securityIdentifier;
    public string visibility;
}

/// <summary>
/// Pages through groups the same way UserListCollection pages through users.
/// </summary>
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
