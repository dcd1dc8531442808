/*
 * Builds EWS PropertySet objects that name which extended MAPI properties to request for
 * attachments, contacts, journal entries, notes, e-mail messages and tasks, using the property
 * definitions held by this class. Each method creates or fetches a base set and then adds a fixed
 * list of properties with PropertySet.Add. Two builders, for attachments and for e-mail without
 * MIME content, start from an empty `new PropertySet()`, whose base shape is IdOnly. The contact,
 * journal, note, e-mail and task builders all start from GetDefaultMapiProperty() and append only
 * their type-specific properties on top of it.
 */
using Microsoft.Exchange.WebServices.Data;
namespace EWSEditor.Common; // joined with the property fields declared in CExtendedKnownProperties.cs


internal partial class CExtendedKnownProperties
{

    /// <summary>
    /// Returns a set made of the item's ID plus the PidTag attachment properties, from additional
    /// information and content ID through filename, method, size and transport name; it takes no
    /// base from GetDefaultMapiProperty, so nothing outside this list is requested.
    /// </summary>
    public static PropertySet AttachmentTag()
    {
        // The parameterless constructor gives an IdOnly base set, so only the properties added
        // below are fetched beyond the identifier.
        PropertySet taglist = new PropertySet();
        taglist.Add(PidTagAttachAdditionalInformation);
        taglist.Add(PidTagAttachContentBase);
        taglist.Add(PidTagAttachContentId);
        taglist.Add(PidTagAttachContentLocation);
        // PidTagAttachDataBinary holds the attachment's binary content, so a load with this set
        // can return the full attachment bytes, not just its metadata.
        taglist.Add(PidTagAttachDataBinary);
        taglist.Add(PidTagAttachEncoding);
        taglist.Add(PidTagAttachExtension);
        taglist.Add(PidTagAttachFilename);
        taglist.Add(PidTagAttachFlags);
        taglist.Add(PidTagAttachLongFilename);
        taglist.Add(PidTagAttachLongPathname);
        taglist.Add(PidTagAttachmentContactPhoto);
        taglist.Add(PidTagAttachmentFlags);
        taglist.Add(PidTagAttachmentHidden);
        taglist.Add(PidTagAttachmentLinkId);
        taglist.Add(PidTagAttachMethod);
        taglist.Add(PidTagAttachMimeTag);
        taglist.Add(PidTagAttachNumber);
        taglist.Add(PidTagAttachPathname);
        taglist.Add(PidTagAttachPayloadClass);
        taglist.Add(PidTagAttachPayloadProviderGuidString);
        taglist.Add(PidTagAttachRendering);
        taglist.Add(PidTagAttachSize);
        taglist.Add(PidTagAttachTag);
        taglist.Add(PidTagAttachTransportName);
        // Each call builds a new PropertySet, so callers may add to or change the returned set
        // without affecting later calls.
        return taglist;
    }
    /// <summary>
    /// Builds the contact set on top of whatever GetDefaultMapiProperty returns: the named PidLid
    /// contact properties (address book, e-mail 1 to 3, fax 1 to 3, addresses, file-under, Yomi
    /// names) plus the class's other contact-related definitions.
    /// </summary>
    public static PropertySet GetContactPropertyList()
    {
        // Starting from GetDefaultMapiProperty means any property it already contains is requested
        // together with the contact-specific ones appended below.
        PropertySet propertyList = CExtendedKnownProperties.GetDefaultMapiProperty();
        propertyList.Add(PidLidAddressBookProviderArrayType);
        propertyList.Add(PidLidAddressBookProviderEmailList);
        propertyList.Add(PidLidAnniversaryEventEntryId);
        propertyList.Add(PidLidAutoLog);
        propertyList.Add(PidLidBirthdayEventEntryId);
        propertyList.Add(PidLidBusinessCardCardPicture);
        propertyList.Add(PidLidBusinessCardDisplayDefinition);
        propertyList.Add(PidLidContactCharacterSet);
        propertyList.Add(PidLidContactItemData);
        propertyList.Add(PidLidContactUserField1);
        propertyList.Add(PidLidContactUserField2);
        propertyList.Add(PidLidContactUserField3);
        propertyList.Add(PidLidContactUserField4);
        propertyList.Add(PidLidDepartment);
        propertyList.Add(PidLidDistributionListChecksum);
        propertyList.Add(PidLidDistributionListMembers);
        propertyList.Add(PidLidDistributionListName);
        propertyList.Add(PidLidDistributionListOneOffMembers);
        // The three e-mail slots are each described by a group of properties (address type,
        // display name, address, original display name, original entry ID), and the fax slots
        // follow the same pattern further down.
        propertyList.Add(PidLidEmail1AddressType);
        propertyList.Add(PidLidEmail1DisplayName);
        propertyList.Add(PidLidEmail1EmailAddress);
        propertyList.Add(PidLidEmail1EmailType);
        propertyList.Add(PidLidEmail1OriginalDisplayName);
        propertyList.Add(PidLidEmail1OriginalEntryId);
        propertyList.Add(PidLidEmail2AddressType);
        propertyList.Add(PidLidEmail2DisplayName);
        propertyList.Add(PidLidEmail2EmailAddress);
        propertyList.Add(PidLidEmail2EntryId);
        propertyList.Add(PidLidEmail2OriginalDisplayName);
        propertyList.Add(PidLidEmail2OriginalEntryId);
        propertyList.Add(PidLidEmail3AddressType);
        propertyList.Add(PidLidEmail3DisplayName);
        propertyList.Add(PidLidEmail3EmailAddress);
        propertyList.Add(PidLidEmail3EntryId);
        propertyList.Add(PidLidEmail3OriginalDisplayName);
        propertyList.Add(PidLidEmail3OriginalEntryId);
        propertyList.Add(PidLidEmailList);
        propertyList.Add(PidLidFax1AddressType);
        propertyList.Add(PidLidFax1EmailAddress);
        propertyList.Add(PidLidFax1OriginalDisplayName);
        propertyList.Add(PidLidFax1OriginalEntryId);
        propertyList.Add(PidLidFax2AddressType);
        propertyList.Add(PidLidFax2EmailAddress);
        propertyList.Add(PidLidFax2OriginalDisplayName);
        propertyList.Add(PidLidFax2OriginalEntryId);
        propertyList.Add(PidLidFax3AddressType);
        propertyList.Add(PidLidFax3EmailAddress);
        propertyList.Add(PidLidFax3OriginalDisplayName);
        propertyList.Add(PidLidFax3OriginalEntryId);
        propertyList.Add(PidLidFileUnder);
        propertyList.Add(PidLidFileUnderList);
        propertyList.Add(PidLidFreeBusyLocation);
        propertyList.Add(PidLidHasPicture);
        propertyList.Add(PidLidHomeAddress);
        propertyList.Add(PidLidHomeAddressCountryCode);
        propertyList.Add(PidLidHtml);
        propertyList.Add(PidLidInstantMessagingAddress);
        propertyList.Add(PidLidOtherAddress);
        propertyList.Add(PidLidOtherAddressCountryCode);
        propertyList.Add(PidLidPostalAddressId);
        propertyList.Add(PidLidReferredBy);
        propertyList.Add(PidLidWorkAddress);
        propertyList.Add(PidLidWorkAddressCity);
        propertyList.Add(PidLidWorkAddressCountry);
        propertyList.Add(PidLidWorkAddressCountryCode);
        propertyList.Add(PidLidWorkAddressPostalCode);
        propertyList.Add(PidLidWorkAddressPostOfficeBox);
        propertyList.Add(PidLidWorkAddressState);
        propertyList.Add(PidLidWorkAddressStreet);
        propertyList.Add(PidLidYomiCompanyName);
        propertyList.Add(PidLidYomiFirstName);
        propertyList.Add(PidLidYomiLastName);
        // These entries are not PidLid names; they are further definitions from this class, added
        // in the same way as the rest.
        propertyList.Add(AccountName);
        propertyList.Add(ContactV3SyncVersion);
        propertyList.Add(ContactV3InSync);
        propertyList.Add(DisplayNamePriority);
        propertyList.Add(DisplayNameLastFirst);
        propertyList.Add(DisplayNameFirstLast);
        propertyList.Add(PidLidYomiLastName);
        return propertyList;
    }

    /// <summary>
    /// Returns an IdOnly set with just delivery time, message flags, client submit time and
    /// keywords; no MIME content is requested, because the IdOnly base leaves it out and
    /// MimeContent is never added here.
    /// </summary>
    public static PropertySet GetEmailExceptMimeContentPropertyList()
    {
        // A fresh constructor here, not GetDefaultMapiProperty, keeps the request down to the four
        // properties added below plus the ID.
        PropertySet propertyList = new PropertySet();
        propertyList.Add(PidTagMessageDeliveryTime);
        propertyList.Add(PidTagMessageFlags);
        propertyList.Add(PidTagClientSubmitTime);
        propertyList.Add(PidNameKeywords);
        return propertyList;
    }
    /// <summary>
    /// Journal set: the default MAPI base plus the PidLidLog properties for type, start, end,
    /// duration, description, flags and the document routed, posted, printed and saved markers.
    /// </summary>
    public static PropertySet GetJournalPropertyList()
    {
        // Whatever GetDefaultMapiProperty returns is the base, and the journal properties are
        // appended to it, so a change to that method changes this result too.
        PropertySet propertyList = CExtendedKnownProperties.GetDefaultMapiProperty();
        propertyList.Add(PidLidLogType);
        propertyList.Add(PidLidLogStart);
        propertyList.Add(PidLidLogDuration);
        propertyList.Add(PidLidLogEnd);
        propertyList.Add(PidLidLogDocumentRouted);
        propertyList.Add(PidLidLogDocumentPosted);
        propertyList.Add(PidLidLogTypeDesc);
        propertyList.Add(PidLidLogFlags);
        propertyList.Add(PidLidLogDocumentPrinted);
        propertyList.Add(PidLidLogDocumentSaved);
        return propertyList;
    }
    /// <summary>
    /// Sticky-note set: the default MAPI base plus colour, height, width and X/Y position of the
    /// note.
    /// </summary>
    public static PropertySet GetNotesPropertyList()
    {
        PropertySet propertyList = CExtendedKnownProperties.GetDefaultMapiProperty();
        propertyList.Add(PidLidNoteColor);
        propertyList.Add(PidLidNoteHeight);
        propertyList.Add(PidLidNoteWidth);
        propertyList.Add(PidLidNoteX);
        propertyList.Add(PidLidNoteY);
        return propertyList;
    }
    /// <summary>
    /// Builds the e-mail set as the default MAPI base plus PidName internet-header style
    /// properties, covering addressing, content headers, disposition notifications, NNTP fields,
    /// threading, the X-Sharing family and a few X- header fields.
    /// </summary>
    public static PropertySet GetEmailPropertyList()
    {
        // The e-mail list is appended to the shared default base; when a load uses this set,
        // properties missing from a given message are left out of its ExtendedProperties instead
        // of failing the request.
        PropertySet propertyList = CExtendedKnownProperties.GetDefaultMapiProperty();
        propertyList.Add(PidNameImportance);
        propertyList.Add(PidNameInReplyTo);
        propertyList.Add(PidNameInternetComment);
        propertyList.Add(PidNameInternetKeywords);
        propertyList.Add(PidNameInternetSubject);
        propertyList.Add(PidNameLines);
        propertyList.Add(PidNameMessageId);
        propertyList.Add(PidNameDistribution);
        propertyList.Add(PidNameCc);
        propertyList.Add(PidNameBcc);
        propertyList.Add(PidNameApproved);
        propertyList.Add(PidNameAcceptLanguage);
        propertyList.Add(PidNameMimeVersion);
        propertyList.Add(PidNameExpires);
        propertyList.Add(PidNameCrossReference);
        propertyList.Add(PidNameContentBase);
        propertyList.Add(PidNameContentClass);
        propertyList.Add(PidNameContentDisposition);
        propertyList.Add(PidNameContentID);
        propertyList.Add(PidNameContentLanguage);
        propertyList.Add(PidNameContentLocation);
        propertyList.Add(PidNameContentTransferEncoding);
        propertyList.Add(PidNameContentType);
        propertyList.Add(PidNameControl);
        propertyList.Add(PidNameDisposition);
        propertyList.Add(PidNameDispositionNotificationOptions);
        propertyList.Add(PidNameDispositionNotificationTo);
        propertyList.Add(PidNameExpiryDate);
        propertyList.Add(PidNameFollowupTo);
        // The header-style sender and recipient entries (From, Sender, To, Cc, Bcc, Reply-To) are
        // requested here as extended properties alongside any first-class fields a caller asks for
        // separately.
        propertyList.Add(PidNameFrom);
        propertyList.Add(PidNameNntpPostingUser);
        propertyList.Add(PidNameNewsgroups);
        propertyList.Add(PidNameNntpPostingHost);
        propertyList.Add(PidNameOrganization);
        propertyList.Add(PidNameOriginalRecipient);
        propertyList.Add(PidNamePath);
        propertyList.Add(PidNamePostingVersion);
        propertyList.Add(PidNamePriority);
        propertyList.Add(PidNameReceived);
        propertyList.Add(PidNameReferences);
        propertyList.Add(PidNameRelayVersion);
        propertyList.Add(PidNameReplyBy);
        propertyList.Add(PidNameReplyTo);
        propertyList.Add(PidNameReturnPath);
        propertyList.Add(PidNameReturnReceiptTo);
        propertyList.Add(PidNameSender);
        propertyList.Add(PidNameSensitivity);
        propertyList.Add(PidNameSummary);
        propertyList.Add(PidNameThreadIndex);
        propertyList.Add(PidNameThreadTopic);
        propertyList.Add(PidNameTo);
        propertyList.Add(PidNameXMailer);
        propertyList.Add(PidNameXMessageCompleted);
        propertyList.Add(PidNameXMessageFlag);        
        // The X-Sharing properties are added as a group; a message that carries none of them still
        // loads, just without these values.
        propertyList.Add(PidNameXSharingBrowseUrl);
        propertyList.Add(PidNameXSharingCapabilities);
        propertyList.Add(PidNameXSharingConfigUrl);
        propertyList.Add(PidNameXSharingExendedCaps);
        propertyList.Add(PidNameXSharingFlavor);
        propertyList.Add(PidNameXSharingInstanceGuid);
        propertyList.Add(PidNameXSharingLocalType);
        propertyList.Add(PidNameXSharingProviderGuid);
        propertyList.Add(PidNameXSharingProviderName);
        propertyList.Add(PidNameXSharingProviderUrl);
        propertyList.Add(PidNameXSharingRemoteName);
        propertyList.Add(PidNameXSharingRemotePath);
        propertyList.Add(PidNameXSharingRemoteStoreUid);
        propertyList.Add(PidNameXSharingRemoteType);
        propertyList.Add(PidNameXSharingRemoteUid);
        propertyList.Add(PidNameXUnsent);
        propertyList.Add(PidNameXCallId);        
        return propertyList;
    }
    /// <summary>
    /// Task set: the default MAPI base plus the PidLidTask properties for assignment, dates,
    /// effort, ownership, recurrence, state and status, along with percent complete and team-task.
    /// </summary>
    public static PropertySet GetTaskPropertyList()
    {
        // The same GetDefaultMapiProperty base as the other item types is used, so task items are
        // requested with those common properties before the task-specific ones.
        PropertySet propertyList = CExtendedKnownProperties.GetDefaultMapiProperty();
        propertyList.Add(PidLidLogType);
        propertyList.Add(PidLidPercentComplete);
        propertyList.Add(PidLidTaskAcceptanceState);
        propertyList.Add(PidLidTaskAccepted);
        propertyList.Add(PidLidTaskActualEffort);
        propertyList.Add(PidLidTaskAssigner);
        propertyList.Add(PidLidTaskAssigners);
        propertyList.Add(PidLidTaskComplete);
        propertyList.Add(PidLidTaskDateCompleted);
        propertyList.Add(PidLidTaskDeadOccurrence);
        // Start and due dates, date completed, percent complete and status are all requested
        // together, so one load returns the whole set of progress fields for a task.
        propertyList.Add(PidLidTaskDueDate);
        propertyList.Add(PidLidTaskEstimatedEffort);
        propertyList.Add(PidLidTaskFCreator);
        propertyList.Add(PidLidTaskFFixOffline);
        propertyList.Add(PidLidTaskFRecurring);
        propertyList.Add(PidLidTaskHistory);
        propertyList.Add(PidLidTaskLastDelegate);
        propertyList.Add(PidLidTaskLastUpdate);
        propertyList.Add(PidLidTaskLastUser);
        propertyList.Add(PidLidTaskMultipleRecipients);
        propertyList.Add(PidLidTaskNoCompute);
        propertyList.Add(PidLidTaskOrdinal);
        propertyList.Add(PidLidTaskOwner);
        propertyList.Add(PidLidTaskOwnership);
        propertyList.Add(PidLidTaskRecurrence);
        propertyList.Add(PidLidTaskResetReminder);
        propertyList.Add(PidLidTaskRole);
        propertyList.Add(PidLidTaskStartDate);
        propertyList.Add(PidLidTaskState);
        propertyList.Add(PidLidTaskStatus);
        propertyList.Add(PidLidTaskStatusOnComplete);
        propertyList.Add(PidLidTaskUpdates);
        propertyList.Add(PidLidTaskVersion);
        propertyList.Add(PidLidTeamTask);
        // The set is handed back with every task property added; callers can pass it to EWS Bind
        // or Load calls to fetch these values in one request.
        return propertyList;

    }

}
