/*
 * Builds the Exchange Web Services property sets used to load e-mail, journal, note and task
 * items, one cached set per kind. Each getter checks its own static field and, when it is still
 * null, creates the set, fills it and stores it there before returning it. Later calls skip the
 * filling and hand back that same stored instance. Four of the five sets start from whatever
 * GetDefaultMapiProperty returns and add kind-specific extended properties plus attachment and
 * body fields. The e-mail set that leaves out MIME content instead starts from an empty
 * PropertySet.
 */
using Microsoft.Exchange.WebServices.Data;

partial class CExtendedKnownProperties
{
    
    /// <summary>
    /// Returns a small set for e-mail without the MIME content, built from a fresh PropertySet
    /// rather than from GetDefaultMapiProperty. It therefore carries only the item identity from
    /// the library's default base plus the four properties added below.
    /// </summary>
    public static PropertySet GetEmailExceptMimeContentPropertyList()
    {
        // Null is the "not built yet" marker. Once the field is set, the same object comes back on
        // every call, so a caller that adds to or removes from the returned set changes what every
        // later caller receives.
        if (m_pEmailExceptMimeContentPropertyPropertySet != null)
        {
            return m_pEmailExceptMimeContentPropertyPropertySet;
        }

        // The field is assigned before the Add calls, so from this point a call that sees the
        // field non-null gets this object even if filling has not finished.
        m_pEmailExceptMimeContentPropertyPropertySet = new PropertySet();
        m_pEmailExceptMimeContentPropertyPropertySet.Add(PidTagMessageDeliveryTime);
        m_pEmailExceptMimeContentPropertyPropertySet.Add(PidTagMessageFlags);
        m_pEmailExceptMimeContentPropertyPropertySet.Add(PidTagClientSubmitTime);
        m_pEmailExceptMimeContentPropertyPropertySet.Add(PidNameKeywords);
        return m_pEmailExceptMimeContentPropertyPropertySet;
    }

    /// <summary>
    /// Builds the journal set on top of the default MAPI set, adding the log properties, attachment
    /// information and the body.
    /// </summary>
    public static PropertySet GetJournalPropertyList()
    {
        if (m_pJournalPropertyPropertySet != null)
        {
            return m_pJournalPropertyPropertySet;
        }

        // Adds go straight into the object GetDefaultMapiProperty returned. That object is then
        // kept as the cached journal set.
        m_pJournalPropertyPropertySet = GetDefaultMapiProperty();
        m_pJournalPropertyPropertySet.Add(PidLidLogType);
        m_pJournalPropertyPropertySet.Add(PidLidLogStart);
        m_pJournalPropertyPropertySet.Add(PidLidLogDuration);
        m_pJournalPropertyPropertySet.Add(PidLidLogEnd);
        m_pJournalPropertyPropertySet.Add(PidLidLogDocumentRouted);
        m_pJournalPropertyPropertySet.Add(PidLidLogDocumentPosted);
        m_pJournalPropertyPropertySet.Add(PidLidLogTypeDesc);
        m_pJournalPropertyPropertySet.Add(PidLidLogFlags);
        m_pJournalPropertyPropertySet.Add(PidLidLogDocumentPrinted);
        m_pJournalPropertyPropertySet.Add(PidLidLogDocumentSaved);
        // HasAttachments, Attachments and Body are EWS schema properties, unlike the extended
        // properties above. Including them makes a load with this set also return the attachment
        // collection and the message body.
        m_pJournalPropertyPropertySet.Add(ItemSchema.HasAttachments);
        m_pJournalPropertyPropertySet.Add(ItemSchema.Attachments);
        m_pJournalPropertyPropertySet.Add(ItemSchema.Body);

        return m_pJournalPropertyPropertySet;
    }

    /// <summary>
    /// Builds the note set from the default MAPI set plus note colour, size and position,
    /// attachments and the body. It is cached the same way as the other sets.
    /// </summary>
    public static PropertySet GetNotesPropertyList()
    {
        if (m_pNotesPropertyPropertySet != null)
        {
            return m_pNotesPropertyPropertySet;
        }

        // Every set built on GetDefaultMapiProperty receives its own additions through this same
        // call, so the default set must be safe to extend once per kind.
        m_pNotesPropertyPropertySet = GetDefaultMapiProperty();
        m_pNotesPropertyPropertySet.Add(PidLidNoteColor);
        m_pNotesPropertyPropertySet.Add(PidLidNoteHeight);
        m_pNotesPropertyPropertySet.Add(PidLidNoteWidth);
        m_pNotesPropertyPropertySet.Add(PidLidNoteX);
        m_pNotesPropertyPropertySet.Add(PidLidNoteY);
        m_pNotesPropertyPropertySet.Add(ItemSchema.Attachments);
        m_pNotesPropertyPropertySet.Add(ItemSchema.HasAttachments);
        m_pNotesPropertyPropertySet.Add(ItemSchema.Body);
        return m_pNotesPropertyPropertySet;
    }

    /// <summary>
    /// Builds the broad e-mail set: the default MAPI set plus the named Internet header properties
    /// and sharing properties. It ends with attachments and the To, Cc and Bcc recipient
    /// collections. Unlike the journal, note and task sets, it does not add ItemSchema.Body.
    /// </summary>
    public static PropertySet GetEmailPropertyList()
    {
        if (m_pEmailPropertyPropertySet != null)
        {
            return m_pEmailPropertyPropertySet;
        }

        // The named properties below follow the default set's contents, so a load with this set
        // returns both.
        m_pEmailPropertyPropertySet = GetDefaultMapiProperty();
        m_pEmailPropertyPropertySet.Add(PidNameImportance);
        m_pEmailPropertyPropertySet.Add(PidNameInReplyTo);
        m_pEmailPropertyPropertySet.Add(PidNameInternetComment);
        m_pEmailPropertyPropertySet.Add(PidNameInternetKeywords);
        m_pEmailPropertyPropertySet.Add(PidNameInternetSubject);
        m_pEmailPropertyPropertySet.Add(PidNameLines);
        m_pEmailPropertyPropertySet.Add(PidNameMessageId);
        m_pEmailPropertyPropertySet.Add(PidNameDistribution);
        m_pEmailPropertyPropertySet.Add(PidNameCc);
        m_pEmailPropertyPropertySet.Add(PidNameBcc);
        m_pEmailPropertyPropertySet.Add(PidNameApproved);
        m_pEmailPropertyPropertySet.Add(PidNameAcceptLanguage);
        m_pEmailPropertyPropertySet.Add(PidNameMimeVersion);
        m_pEmailPropertyPropertySet.Add(PidNameExpires);
        m_pEmailPropertyPropertySet.Add(PidNameCrossReference);
        m_pEmailPropertyPropertySet.Add(PidNameContentBase);
        m_pEmailPropertyPropertySet.Add(PidNameContentClass);
        m_pEmailPropertyPropertySet.Add(PidNameContentDisposition);
        m_pEmailPropertyPropertySet.Add(PidNameContentID);
        m_pEmailPropertyPropertySet.Add(PidNameContentLanguage);
        m_pEmailPropertyPropertySet.Add(PidNameContentLocation);
        m_pEmailPropertyPropertySet.Add(PidNameContentTransferEncoding);
        m_pEmailPropertyPropertySet.Add(PidNameContentType);
        m_pEmailPropertyPropertySet.Add(PidNameControl);
        m_pEmailPropertyPropertySet.Add(PidNameDisposition);
        m_pEmailPropertyPropertySet.Add(PidNameDispositionNotificationOptions);
        m_pEmailPropertyPropertySet.Add(PidNameDispositionNotificationTo);
        m_pEmailPropertyPropertySet.Add(PidNameExpiryDate);
        m_pEmailPropertyPropertySet.Add(PidNameFollowupTo);
        m_pEmailPropertyPropertySet.Add(PidNameFrom);
        m_pEmailPropertyPropertySet.Add(PidNameNntpPostingUser);
        m_pEmailPropertyPropertySet.Add(PidNameNewsgroups);
        m_pEmailPropertyPropertySet.Add(PidNameNntpPostingHost);
        m_pEmailPropertyPropertySet.Add(PidNameOrganization);
        m_pEmailPropertyPropertySet.Add(PidNameOriginalRecipient);
        m_pEmailPropertyPropertySet.Add(PidNamePath);
        m_pEmailPropertyPropertySet.Add(PidNamePostingVersion);
        m_pEmailPropertyPropertySet.Add(PidNamePriority);
        m_pEmailPropertyPropertySet.Add(PidNameReceived);
        m_pEmailPropertyPropertySet.Add(PidNameReferences);
        m_pEmailPropertyPropertySet.Add(PidNameRelayVersion);
        m_pEmailPropertyPropertySet.Add(PidNameReplyBy);
        m_pEmailPropertyPropertySet.Add(PidNameReplyTo);
        m_pEmailPropertyPropertySet.Add(PidNameReturnPath);
        m_pEmailPropertyPropertySet.Add(PidNameReturnReceiptTo);
        m_pEmailPropertyPropertySet.Add(PidNameSender);
        m_pEmailPropertyPropertySet.Add(PidNameSensitivity);
        m_pEmailPropertyPropertySet.Add(PidNameSummary);
        m_pEmailPropertyPropertySet.Add(PidNameThreadIndex);
        m_pEmailPropertyPropertySet.Add(PidNameThreadTopic);
        m_pEmailPropertyPropertySet.Add(PidNameTo);
        m_pEmailPropertyPropertySet.Add(PidNameXMailer);
        m_pEmailPropertyPropertySet.Add(PidNameXMessageCompleted);
        m_pEmailPropertyPropertySet.Add(PidNameXMessageFlag);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingBrowseUrl);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingCapabilities);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingConfigUrl);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingExendedCaps);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingFlavor);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingInstanceGuid);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingLocalType);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingProviderGuid);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingProviderName);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingProviderUrl);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingRemoteName);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingRemotePath);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingRemoteStoreUid);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingRemoteType);
        m_pEmailPropertyPropertySet.Add(PidNameXSharingRemoteUid);
        m_pEmailPropertyPropertySet.Add(PidNameXUnsent);
        m_pEmailPropertyPropertySet.Add(PidNameXCallId);
        // After the named header properties come the strongly typed EWS properties. These return
        // attachments and recipients as collections rather than as raw header text.
        m_pEmailPropertyPropertySet.Add(ItemSchema.Attachments);
        m_pEmailPropertyPropertySet.Add(ItemSchema.HasAttachments);
        // These recipient collections sit alongside the PidNameTo, PidNameCc and PidNameBcc
        // properties added above. A load therefore returns both the typed recipient lists and
        // whatever those named properties hold.
        m_pEmailPropertyPropertySet.Add(EmailMessageSchema.ToRecipients);
        m_pEmailPropertyPropertySet.Add(EmailMessageSchema.BccRecipients);
        m_pEmailPropertyPropertySet.Add(EmailMessageSchema.CcRecipients);
        return m_pEmailPropertyPropertySet;
    }

    /// <summary>
    /// Builds the task set from the default MAPI set plus the task properties covering assignment,
    /// effort, dates, status, recurrence and ownership. It also adds attachments and the body, and
    /// is cached in m_pTaskPropertySet.
    /// </summary>
    public static PropertySet GetTaskPropertyList()
    {
        if (m_pTaskPropertySet != null)
        {
            return m_pTaskPropertySet;
        }
        // The same lazy pattern applies: the field is assigned here and then filled, so callers
        // after this line get this instance.
        m_pTaskPropertySet = GetDefaultMapiProperty();
        m_pTaskPropertySet.Add(PidLidLogType);
        m_pTaskPropertySet.Add(PidLidPercentComplete);
        m_pTaskPropertySet.Add(PidLidTaskAcceptanceState);
        m_pTaskPropertySet.Add(PidLidTaskAccepted);
        m_pTaskPropertySet.Add(PidLidTaskActualEffort);
        m_pTaskPropertySet.Add(PidLidTaskAssigner);
        m_pTaskPropertySet.Add(PidLidTaskAssigners);
        m_pTaskPropertySet.Add(PidLidTaskComplete);
        m_pTaskPropertySet.Add(PidLidTaskDateCompleted);
        m_pTaskPropertySet.Add(PidLidTaskDeadOccurrence);
        m_pTaskPropertySet.Add(PidLidTaskDueDate);
        m_pTaskPropertySet.Add(PidLidTaskEstimatedEffort);
        m_pTaskPropertySet.Add(PidLidTaskFCreator);
        m_pTaskPropertySet.Add(PidLidTaskFFixOffline);
        m_pTaskPropertySet.Add(PidLidTaskFRecurring);
        m_pTaskPropertySet.Add(PidLidTaskHistory);
        m_pTaskPropertySet.Add(PidLidTaskLastDelegate);
        m_pTaskPropertySet.Add(PidLidTaskLastUpdate);
        m_pTaskPropertySet.Add(PidLidTaskLastUser);
        m_pTaskPropertySet.Add(PidLidTaskMultipleRecipients);
        m_pTaskPropertySet.Add(PidLidTaskNoCompute);
        m_pTaskPropertySet.Add(PidLidTaskOrdinal);
        m_pTaskPropertySet.Add(PidLidTaskOwner);
        m_pTaskPropertySet.Add(PidLidTaskOwnership);
        m_pTaskPropertySet.Add(PidLidTaskRecurrence);
        m_pTaskPropertySet.Add(PidLidTaskResetReminder);
        m_pTaskPropertySet.Add(PidLidTaskRole);
        m_pTaskPropertySet.Add(PidLidTaskStartDate);
        m_pTaskPropertySet.Add(PidLidTaskState);
        m_pTaskPropertySet.Add(PidLidTaskStatus);
        m_pTaskPropertySet.Add(PidLidTaskStatusOnComplete);
        m_pTaskPropertySet.Add(PidLidTaskUpdates);
        m_pTaskPropertySet.Add(PidLidTaskVersion);
        m_pTaskPropertySet.Add(PidLidTeamTask);
        // Attachments, attachment presence and body are added after the task properties, as in the
        // journal and note sets.
        m_pTaskPropertySet.Add(ItemSchema.Attachments);
        m_pTaskPropertySet.Add(ItemSchema.HasAttachments);
        m_pTaskPropertySet.Add(ItemSchema.Body);

        return m_pTaskPropertySet;
    }
}
