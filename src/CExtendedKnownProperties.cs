/*
 * Builds and caches the Exchange Web Services property sets and paged views that the rest of the
 * class uses to read folders and items. Most getters create their object on the first call, store
 * it in a static field and return that same instance afterwards, so every caller shares it.
 * InitialyzeNullPropertySet clears the cache fields it lists and resets the server flag.
 * SetExchange2013OrUpper then sets the flag and drops the cached folder set, and
 * InitialyzeAllPropertySet fills the caches; in that order the flag reaches the folder properties.
 * GetItemView and GetFolderView build fresh objects on each call instead.
 */
using Microsoft.Exchange.WebServices.Data;
using System.Runtime.InteropServices;

internal partial class CExtendedKnownProperties
{

    /// <summary>
    /// 【Microsoft Exchange Web Service】联机版 Exchange邮箱属性表
    /// </summary>
    public static void SetExchange2013OrUpper([MarshalAs(UnmanagedType.U1)] bool bIsExchange2013OrUpper)
    {
        // Among the cached getters, only the folder node set reads the flag, so it is dropped here
        // and rebuilt on its next request; a set built earlier under the old flag would otherwise
        // stay in use.
        m_pFolderNodePropertySet = null;
        m_bIsExchange2013OrUpper = bIsExchange2013OrUpper;
    }

    /// <summary>
    /// 初始化所有属性集,在第一次进行迁移时,初始化所有属性集
    /// </summary>
    public static void InitialyzeNullPropertySet()
    {
        // Resetting the flag to false means SetExchange2013OrUpper has to be called afterwards for
        // WellKnownFolderName to be requested; calling this method after that setter undoes its
        // effect.
        m_bIsExchange2013OrUpper = false;//【Microsoft Exchange Web Service】联机版 Exchange邮箱属性表

        // Each cleared field makes its getter rebuild on the next call; callers still holding an
        // instance returned earlier keep the old object.
        m_pEmailMIMEPropertySet = null;
        m_pItemClassPropertySet = null;
        m_pMIMEPropertySet = null;
        m_pFolderNodePropertySet = null;

        m_pNormalFolderView = null;
        m_pItemInfoPropertySet = null;

        m_pContactPropertySet = null;
        m_pAppointmentSet = null;
        m_pAttachmentTagPropertySet = null;

        m_pJournalPropertyPropertySet = null;
        m_pEmailExceptMimeContentPropertyPropertySet = null;

        m_pNotesPropertyPropertySet = null;
        m_pEmailPropertyPropertySet = null;
        m_pEmailPropertyWithoutAttachPropertySet = null;
        m_pTaskPropertySet = null;
    }

    /// <summary>
    /// 静态初始化类.
    /// </summary>
    public static void InitialyzeAllPropertySet()
    {
        //初始化列表
        GetAppointmentPropertyList();
        // These calls, like the ones around them, discard their return values and run only so that
        // each static cache field is filled and later requests return at once.
        AttachmentTag();

        GetContactPropertyList();
        GetEmailExceptMimeContentPropertyList();
        GetJournalPropertyList();

        GetNotesPropertyList();
        GetEmailPropertyList();
        GetEmailPropertyWithoutAttachList();

        GetTaskPropertyList();

        //属性集
        GetItemClassPropertySet();
        GetEmailMIMEPropertySet();
        GetItemInfoPropertySet();
        GetMIMEPropertySet();
        // The folder node set takes the current value of m_bIsExchange2013OrUpper at this point,
        // so the flag must be set before this method runs, or the cached set lacks
        // WellKnownFolderName until SetExchange2013OrUpper clears it.
        GetFolderNodePropertySet();
        GetAppointmentSchemaPropertySet();

        //视图
        GetFolderNormalView(1000);
    }

    /// <summary>
    /// Returns a shared set that asks only for the item class; the first call after the field is
    /// null creates it, and later calls return that same instance.
    /// </summary>
    public static PropertySet GetItemClassPropertySet()
    {
        //缓存查询
        if (null != m_pItemClassPropertySet)
        {
            return m_pItemClassPropertySet;
        }

        //初始化
        m_pItemClassPropertySet = new PropertySet(ItemSchema.ItemClass);

        return m_pItemClassPropertySet;
    }

    /// <summary>
    /// 获取邮件MIME属性集
    /// </summary>
    /// <returns>邮件MIME属性集</returns>
    public static PropertySet GetEmailMIMEPropertySet()
    {
        //缓存查询
        if (null != m_pEmailMIMEPropertySet)
        {
            return m_pEmailMIMEPropertySet;
        }

        // Holds only MimeContent; GetMIMEPropertySet builds an equal set in a separate field, so
        // the two are distinct instances that are cached and cleared independently.
        m_pEmailMIMEPropertySet = new PropertySet(ItemSchema.MimeContent);
        return m_pEmailMIMEPropertySet;
    }

    /// <summary>
    /// 获取文件夹条目属性集
    /// </summary>
    public static PropertySet GetItemInfoPropertySet()
    {
        //缓存查询
        if (null != m_pItemInfoPropertySet)
        {
            return m_pItemInfoPropertySet;
        }

        //初始化
        m_pItemInfoPropertySet = new PropertySet
        {
            ItemSchema.Subject,
            ItemSchema.Id,
            ItemSchema.DateTimeCreated,
            ItemSchema.LastModifiedTime,
            ItemSchema.ItemClass,
            ItemSchema.Size,
            new ExtendedPropertyDefinition(0x1035, MapiPropertyType.String) //internet Msg id
        };

        // GetItemView rebuilds the same seven properties, in the same order, on every call rather
        // than reusing this cached set.
        return m_pItemInfoPropertySet;
    }

    /// <summary>
    /// 获取MIME属性集
    /// </summary>
    /// <returns>MIME属性集</returns>
    public static PropertySet GetMIMEPropertySet()
    {
        //缓存查询
        if (null != m_pMIMEPropertySet)
        {
            return m_pMIMEPropertySet;
        }

        //初始化
        m_pMIMEPropertySet = new PropertySet(ItemSchema.MimeContent);

        return m_pMIMEPropertySet;
    }

    /// <summary>
    /// 获取文件夹条目属性集
    /// </summary>
    public static PropertySet GetFolderNodePropertySet()
    {
        //缓存查询
        if (null != m_pFolderNodePropertySet)
        {
            return m_pFolderNodePropertySet;
        }

        //初始化
        m_pFolderNodePropertySet = new PropertySet
        {
            FolderSchema.Id,
            FolderSchema.DisplayName,
        };

        //【Microsoft Exchange Web Service】联机版 Exchange邮箱属性表
        if (true == m_bIsExchange2013OrUpper)
        {
            // With the flag set the finished set has five properties (Id, DisplayName,
            // WellKnownFolderName, FolderClass, TotalCount); without it, four.
            m_pFolderNodePropertySet.Add(FolderSchema.WellKnownFolderName);
        }

        // FolderClass and TotalCount follow the optional entry whatever the flag says, so the
        // relative order of the other properties stays the same.
        m_pFolderNodePropertySet.Add(FolderSchema.FolderClass);
        m_pFolderNodePropertySet.Add(FolderSchema.TotalCount);
        return m_pFolderNodePropertySet;
    }

    /// <summary>
    /// 获取约会条目属性集
    /// </summary>
    /// <returns>约会条目属性集</returns>
    public static PropertySet GetAppointmentSchemaPropertySet()
    {
        //缓存查询
        if (null != m_pAppointmentSchemaPropertySet)
        {
            return m_pAppointmentSchemaPropertySet;
        }

        //初始化
        m_pAppointmentSchemaPropertySet = new PropertySet
        {
            ItemSchema.Attachments,
            ItemSchema.HasAttachments,
            ItemSchema.MimeContent,
            AppointmentSchema.IsMeeting,
            ItemSchema.Body
        };

        // Unlike the smaller cached sets, this one requests attachments, MIME content and body
        // together with IsMeeting; InitialyzeNullPropertySet does not null its field, so a built
        // instance stays cached across that reset.
        return m_pAppointmentSchemaPropertySet;
    }

    /// <summary>
    /// 返回文件夹的视图数据
    /// </summary>
    public static ItemView GetItemView(int iPageSize)
    {
        // A new PropertySet is built on each call, so changes a caller makes to the returned view
        // do not reach m_pItemInfoPropertySet or any other view.
        var pItemPropertySet = new PropertySet
        {
            ItemSchema.Subject,
            ItemSchema.Id,
            ItemSchema.DateTimeCreated,
            ItemSchema.LastModifiedTime,
            ItemSchema.ItemClass,
            ItemSchema.Size,
            new ExtendedPropertyDefinition(0x1035, MapiPropertyType.String)
        };

        // iPageSize sets how many items the view asks for per request, and the property set above
        // replaces the view's default.
        var pItemView = new ItemView(iPageSize)
        {
            PropertySet = pItemPropertySet
        };

        return pItemView;
    }

    /// <summary>
    /// 返回文件夹视图，文件夹视图的PropertySet中只能有Folder和二进制格式的属性,其他类型的属性可能会引发异常
    /// 异常原因：Only property definitions of type 'Folder' or 'Binary' can be requested on Folders or Items.（要求的属性类型错误）
    /// </summary>
    public static FolderView GetFolderView(int iPageSize)
    {
        new FolderView(iPageSize);

        // These are the same folder properties as GetFolderNodePropertySet, but they are built
        // anew here, so the flag is read on every call and never cached.
        var pFolderPropertySet = new PropertySet
        {
            FolderSchema.Id,
            FolderSchema.DisplayName,
        };

        //【Microsoft Exchange Web Service】联机版 Exchange邮箱属性表
        if (true == m_bIsExchange2013OrUpper)
        {
            pFolderPropertySet.Add(FolderSchema.WellKnownFolderName);
        }

        pFolderPropertySet.Add(FolderSchema.FolderClass);
        pFolderPropertySet.Add(FolderSchema.TotalCount);

        var pFolderView = new FolderView(iPageSize)
        {
            PropertySet = pFolderPropertySet
        };

        // pFolderView.PropertySet is the same object as pFolderPropertySet, so this extended
        // property is appended to it; with the flag set the view ends up with six properties, and
        // without it five.
        pFolderView.PropertySet.Add(new ExtendedPropertyDefinition(0x10F4, MapiPropertyType.Boolean));

        return pFolderView;
    }

    /// <summary>
    /// Caches the first view it builds, so iPageSize only takes effect on that call. For example,
    /// after InitialyzeAllPropertySet calls it with 1000, a later GetFolderNormalView(50) still
    /// returns the 1000-item view until InitialyzeNullPropertySet clears the field. The view gets
    /// no explicit PropertySet here.
    /// </summary>
    public static FolderView GetFolderNormalView(int iPageSize)
    {
        //缓存查询
        if (null != m_pNormalFolderView)
        {
            return m_pNormalFolderView;
        }

        //初始化
        m_pNormalFolderView = new FolderView(iPageSize);

        return m_pNormalFolderView;
    }

    /// <summary>
    /// Extends the set returned by GetDefaultMapiProperty with named extended properties and the
    /// three recipient collections, then caches the result; every later caller receives that same
    /// instance.
    /// </summary>
    public static PropertySet GetEmailPropertyWithoutAttachList()
    {
        //缓存查询
        if (null != m_pEmailPropertyWithoutAttachPropertySet)
        {
            return m_pEmailPropertyWithoutAttachPropertySet;
        }

        //初始化
        m_pEmailPropertyWithoutAttachPropertySet = GetDefaultMapiProperty();

        #region 自定义扩展属性
        // Each Add appends one definition to the cached set in a fixed sequence; because the
        // instance is shared, any later change to it is seen by all callers of this method.
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameImportance);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameInReplyTo);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameInternetComment);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameInternetKeywords);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameInternetSubject);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameLines);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameMessageId);

        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameDistribution);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameCc);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameBcc);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameApproved);

        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameAcceptLanguage);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameMimeVersion);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameExpires);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameCrossReference);

        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameContentBase);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameContentClass);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameContentDisposition);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameContentID);

        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameContentLanguage);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameContentLocation);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameContentTransferEncoding);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameContentType);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameControl);

        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameDisposition);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameDispositionNotificationOptions);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameDispositionNotificationTo);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameExpiryDate);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameFollowupTo);

        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameFrom);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameNntpPostingUser);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameNewsgroups);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameNntpPostingHost);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameOrganization);

        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameOriginalRecipient);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNamePath);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNamePostingVersion);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNamePriority);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameReceived);

        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameReferences);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameRelayVersion);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameReplyBy);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameReplyTo);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameReturnPath);

        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameReturnReceiptTo);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameSender);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameSensitivity);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameSummary);

        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameThreadIndex);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameThreadTopic);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameTo);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXMailer);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXMessageCompleted);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXMessageFlag);

        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingBrowseUrl);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingCapabilities);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingConfigUrl);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingExendedCaps);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingFlavor);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingInstanceGuid);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingLocalType);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingProviderGuid);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingProviderName);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingProviderUrl);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingRemoteName);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingRemotePath);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingRemoteStoreUid);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingRemoteType);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXSharingRemoteUid);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXUnsent);
        m_pEmailPropertyWithoutAttachPropertySet.Add(PidNameXCallId);

        //扩展属性：邮件条目邮件相关人
        m_pEmailPropertyWithoutAttachPropertySet.Add(EmailMessageSchema.ToRecipients);
        // The recipient collections come from the EWS schema rather than from the PidName fields,
        // so the finished set mixes schema properties and extended property definitions.
        m_pEmailPropertyWithoutAttachPropertySet.Add(EmailMessageSchema.BccRecipients);
        m_pEmailPropertyWithoutAttachPropertySet.Add(EmailMessageSchema.CcRecipients);
        #endregion

        // Execution reaches this return only on the first call after the field was null; later
        // calls leave at the early return above.
        return m_pEmailPropertyWithoutAttachPropertySet;
    }
}
