/*
 * Builds three property lists for an Exchange Web Services migration (appointments, attachments
 * and contacts) and keeps each one in a static field after the first call. Each method checks its
 * field, and on a first call creates the set and fills it with Add calls. It stores the set in the
 * field before filling it. After that, the same instance is returned to every caller. The
 * appointment and contact sets start from what GetDefaultMapiProperty returns, and each adds a few
 * EWS schema properties at the end. The attachment set starts from an empty PropertySet and holds
 * only PidTag fields. No method takes a lock.
 */
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;

internal partial class CExtendedKnownProperties {
    /// <summary>Gets a predefined list of properties for migrating appointments.</summary>
    /// <returns>An instance of the PropertySet class that can be used to request the list of properties for a migrated appointment.</returns>
    public static PropertySet GetAppointmentPropertyList() {
        // The set is built only once. Any later call returns the same PropertySet object, so
        // changes a caller makes to it are seen by every other caller of this method.
        if (m_pAppointmentSet != null) {
            return (m_pAppointmentSet);
        }

        // The field is assigned before the Add calls. This means the set can be read through the
        // field while it is still being filled. Two threads that both see null here would each
        // build a set, and the second assignment would replace the first.
        m_pAppointmentSet = GetDefaultMapiProperty();
        // List all properties we need for appointment migration
        m_pAppointmentSet.Add(PidLidAllAttendeesString);
        m_pAppointmentSet.Add(PidLidAllowExternalCheck);
        m_pAppointmentSet.Add(PidLidAppointmentAuxiliaryFlags);
        m_pAppointmentSet.Add(PidLidAppointmentColor);
        m_pAppointmentSet.Add(PidLidAppointmentCounterProposal);
        // The order of these Add calls has no effect on which properties are requested. Only the
        // contents of the set matter. New properties can be inserted anywhere in the list.
        m_pAppointmentSet.Add(PidLidAppointmentDuration);
        m_pAppointmentSet.Add(PidLidAppointmentEndDate);
        m_pAppointmentSet.Add(PidLidAppointmentEndTime);
        m_pAppointmentSet.Add(PidLidAppointmentEndWhole);
        m_pAppointmentSet.Add(PidLidAppointmentLastSequence);
        m_pAppointmentSet.Add(PidLidAppointmentNotAllowPropose);
        m_pAppointmentSet.Add(PidLidAppointmentProposalNumber);
        m_pAppointmentSet.Add(PidLidAppointmentProposedDuration);
        m_pAppointmentSet.Add(PidLidAppointmentProposedEndWhole);
        m_pAppointmentSet.Add(PidLidAppointmentProposedStartWhole);
        m_pAppointmentSet.Add(PidLidAppointmentRecur);
        m_pAppointmentSet.Add(PidLidAppointmentReplyName);
        m_pAppointmentSet.Add(PidLidAppointmentReplyTime);
        m_pAppointmentSet.Add(PidLidAppointmentSequence);
        m_pAppointmentSet.Add(PidLidAppointmentSequenceTime);
        m_pAppointmentSet.Add(PidLidAppointmentStartDate);
        m_pAppointmentSet.Add(PidLidAppointmentStartTime);
        m_pAppointmentSet.Add(PidLidAppointmentStartWhole);
        m_pAppointmentSet.Add(PidLidAppointmentStateFlags);
        m_pAppointmentSet.Add(PidLidAppointmentSubType);
        m_pAppointmentSet.Add(PidLidAppointmentTimeZoneDefinitionEndDisplay);
        m_pAppointmentSet.Add(PidLidAppointmentTimeZoneDefinitionRecur);
        m_pAppointmentSet.Add(PidLidAppointmentTimeZoneDefinitionStartDisplay);
        m_pAppointmentSet.Add(PidLidAppointmentUnsendableRecipients);
        m_pAppointmentSet.Add(PidLidAppointmentUpdateTime);
        m_pAppointmentSet.Add(PidLidAutoFillLocation);
        m_pAppointmentSet.Add(PidLidAutoStartWhen);
        m_pAppointmentSet.Add(PidLidAutoStartCheck);
        m_pAppointmentSet.Add(PidLidBusyStatus);
        m_pAppointmentSet.Add(PidLidCcAttendeesString);
        m_pAppointmentSet.Add(PidLidChangeHighlight);
        m_pAppointmentSet.Add(PidLidClipEnd);
        m_pAppointmentSet.Add(PidLidClipStart);
        m_pAppointmentSet.Add(PidLidCollaborateDoc);
        m_pAppointmentSet.Add(PidLidConferencingType);
        m_pAppointmentSet.Add(PidLidDirectory);
        m_pAppointmentSet.Add(PidLidConferencingCheck);
        m_pAppointmentSet.Add(PidLidExceptionReplaceTime);
        m_pAppointmentSet.Add(PidLidFExceptionalAttendees);
        m_pAppointmentSet.Add(PidLidFExceptionalBody);
        m_pAppointmentSet.Add(PidLidFInvited);
        m_pAppointmentSet.Add(PidLidFOthersAppointment);
        m_pAppointmentSet.Add(PidLidForwardInstance);
        m_pAppointmentSet.Add(PidLidLinkedTaskItems);
        m_pAppointmentSet.Add(PidLidLocation);
        m_pAppointmentSet.Add(PidLidMeetingWorkspaceUrl);
        m_pAppointmentSet.Add(PidLidNetShowUrl);
        m_pAppointmentSet.Add(PidLidOnlinePassword);
        m_pAppointmentSet.Add(PidLidOrganizerAlias);
        m_pAppointmentSet.Add(PidLidOwnerName);
        m_pAppointmentSet.Add(PidLidTimeZoneDescription);
        m_pAppointmentSet.Add(PidLidTimeZoneStruct);
        m_pAppointmentSet.Add(PidLidToAttendeesString);
        m_pAppointmentSet.Add(PidLidResponseStatus);
        m_pAppointmentSet.Add(PidLidSendMeetingAsIcal);
        m_pAppointmentSet.Add(PidLidRecurrencePattern);
        m_pAppointmentSet.Add(PidLidRecurrenceType);
        m_pAppointmentSet.Add(PidLidRecurring);
        m_pAppointmentSet.Add(PidLidAllAttendeesList);
        m_pAppointmentSet.Add(PidLidAttendeeCriticalChange);
        m_pAppointmentSet.Add(PidLidAppointmentMessageClass);
        m_pAppointmentSet.Add(PidLidCalendarType);
        m_pAppointmentSet.Add(PidLidCleanGlobalObjectId);
        m_pAppointmentSet.Add(PidLidDayInterval);
        m_pAppointmentSet.Add(PidLidDelegateMail);
        m_pAppointmentSet.Add(PidLidEndRecurrenceDate);
        m_pAppointmentSet.Add(PidLidEndRecurrenceTime);
        m_pAppointmentSet.Add(PidLidGlobalObjectId);
        m_pAppointmentSet.Add(PidLidIsException);
        m_pAppointmentSet.Add(PidLidIsRecurring);
        m_pAppointmentSet.Add(PidLidIsSilent);
        m_pAppointmentSet.Add(PidLidMeetingType);
        m_pAppointmentSet.Add(PidLidMonthInterval);
        m_pAppointmentSet.Add(PidLidMonthOfYearMask);
        m_pAppointmentSet.Add(PidLidOldLocation);
        m_pAppointmentSet.Add(PidLidOldRecurrenceType);
        m_pAppointmentSet.Add(PidLidOldWhenEndWhole);
        m_pAppointmentSet.Add(PidLidOldWhenStartWhole);
        m_pAppointmentSet.Add(PidLidOptionalAttendees);
        m_pAppointmentSet.Add(PidLidOwnerCriticalChange);
        m_pAppointmentSet.Add(PidLidRequiredAttendees);
        m_pAppointmentSet.Add(PidLidResourceAttendees);
        m_pAppointmentSet.Add(PidLidSingleInvite);
        m_pAppointmentSet.Add(PidLidStartRecurrenceDate);
        m_pAppointmentSet.Add(PidLidStartRecurrenceTime);
        m_pAppointmentSet.Add(PidLidWeekInterval);
        m_pAppointmentSet.Add(PidLidWhere);
        m_pAppointmentSet.Add(PidLidYearInterval);
        m_pAppointmentSet.Add(PidLidTimeZone);

        // These entries are EWS schema property definitions, not the extended fields added above.
        // A single PropertySet can mix both kinds, so one request returns the attachments, the
        // attachment flag, the required attendees, the meeting flag and the body together with the
        // extended values.
        m_pAppointmentSet.Add(ItemSchema.Attachments);
        m_pAppointmentSet.Add(ItemSchema.HasAttachments);
        m_pAppointmentSet.Add(AppointmentSchema.RequiredAttendees);
        m_pAppointmentSet.Add(AppointmentSchema.IsMeeting);
        m_pAppointmentSet.Add(ItemSchema.Body);
        // On the first call, the set returned here is the same object now stored in
        // m_pAppointmentSet. Every later call takes the early return at the top of the method
        // instead.
        return (m_pAppointmentSet);
    }

    /// <summary>Gets a predefined list of properties for migrating attachments.</summary>  
    /// <returns>An instance of the PropertySet class that can be used to request a list of properties for a migrated attachment.</returns>  
    public static PropertySet AttachmentTag() {
        // This uses the same lazy caching as the appointment list. The first call fills
        // m_pAttachmentTagPropertySet, and every later call returns that same instance.
        if (m_pAttachmentTagPropertySet != null) {
            return (m_pAttachmentTagPropertySet);
        }

        // Unlike the other two lists, this one does not start from GetDefaultMapiProperty. In the
        // EWS Managed API, a parameterless PropertySet uses the IdOnly base shape, so the request
        // returns only the item id plus the PidTag properties added below.
        m_pAttachmentTagPropertySet = new PropertySet();
        // List all properties we need for attachment migration
        m_pAttachmentTagPropertySet.Add(PidTagAttachAdditionalInformation);
        m_pAttachmentTagPropertySet.Add(PidTagAttachContentBase);
        m_pAttachmentTagPropertySet.Add(PidTagAttachContentId);
        m_pAttachmentTagPropertySet.Add(PidTagAttachContentLocation);
        m_pAttachmentTagPropertySet.Add(PidTagAttachDataBinary);
        m_pAttachmentTagPropertySet.Add(PidTagAttachEncoding);
        m_pAttachmentTagPropertySet.Add(PidTagAttachExtension);
        m_pAttachmentTagPropertySet.Add(PidTagAttachFilename);
        m_pAttachmentTagPropertySet.Add(PidTagAttachFlags);
        m_pAttachmentTagPropertySet.Add(PidTagAttachLongFilename);
        m_pAttachmentTagPropertySet.Add(PidTagAttachLongPathname);
        m_pAttachmentTagPropertySet.Add(PidTagAttachmentContactPhoto);
        m_pAttachmentTagPropertySet.Add(PidTagAttachmentFlags);
        m_pAttachmentTagPropertySet.Add(PidTagAttachmentHidden);
        m_pAttachmentTagPropertySet.Add(PidTagAttachmentLinkId);
        m_pAttachmentTagPropertySet.Add(PidTagAttachMethod);
        m_pAttachmentTagPropertySet.Add(PidTagAttachMimeTag);
        m_pAttachmentTagPropertySet.Add(PidTagAttachNumber);
        m_pAttachmentTagPropertySet.Add(PidTagAttachPathname);
        m_pAttachmentTagPropertySet.Add(PidTagAttachPayloadClass);
        m_pAttachmentTagPropertySet.Add(PidTagAttachPayloadProviderGuidString);
        m_pAttachmentTagPropertySet.Add(PidTagAttachRendering);
        m_pAttachmentTagPropertySet.Add(PidTagAttachSize);
        m_pAttachmentTagPropertySet.Add(PidTagAttachTag);
        m_pAttachmentTagPropertySet.Add(PidTagAttachTransportName);
        // The set holds only attachment PidTag fields and no schema properties. Whatever else a
        // caller needs must be added to a different set.
        return (m_pAttachmentTagPropertySet);
    }

    /// <summary>Gets a predefined list of properties for migrating contacts.</summary>
    /// <returns>An instance of the PropertySet class that can be used to request the list of properties for a migrated contact.</returns>
    public static PropertySet GetContactPropertyList() {
        // The contact list is cached separately from the appointment list. Building one does not
        // build or change the other, even though both start from GetDefaultMapiProperty.
        if (m_pContactPropertySet != null) {
            return (m_pContactPropertySet);
        }

        // All contact properties are added to the object returned here. The field is assigned
        // before it is filled, so the same visibility and thread behaviour described for the
        // appointment list applies.
        m_pContactPropertySet = GetDefaultMapiProperty();
        // List all properties we need for contact migration
        m_pContactPropertySet.Add(PidLidAddressBookProviderArrayType);
        m_pContactPropertySet.Add(PidLidAddressBookProviderEmailList);
        m_pContactPropertySet.Add(PidLidAnniversaryEventEntryId);
        m_pContactPropertySet.Add(PidLidAutoLog);
        m_pContactPropertySet.Add(PidLidBirthdayEventEntryId);
        m_pContactPropertySet.Add(PidLidBusinessCardCardPicture);
        m_pContactPropertySet.Add(PidLidBusinessCardDisplayDefinition);
        m_pContactPropertySet.Add(PidLidContactCharacterSet);
        m_pContactPropertySet.Add(PidLidContactItemData);
        m_pContactPropertySet.Add(PidLidContactUserField1);
        m_pContactPropertySet.Add(PidLidContactUserField2);
        m_pContactPropertySet.Add(PidLidContactUserField3);
        m_pContactPropertySet.Add(PidLidContactUserField4);
        m_pContactPropertySet.Add(PidLidDepartment);
        m_pContactPropertySet.Add(PidLidDistributionListChecksum);
        m_pContactPropertySet.Add(PidLidDistributionListMembers);
        m_pContactPropertySet.Add(PidLidDistributionListName);
        m_pContactPropertySet.Add(PidLidDistributionListOneOffMembers);
        m_pContactPropertySet.Add(PidLidEmail1AddressType);
        m_pContactPropertySet.Add(PidLidEmail1DisplayName);
        m_pContactPropertySet.Add(PidLidEmail1EmailAddress);
        m_pContactPropertySet.Add(PidLidEmail1EmailType);
        m_pContactPropertySet.Add(PidLidEmail1OriginalDisplayName);
        m_pContactPropertySet.Add(PidLidEmail1OriginalEntryId);
        m_pContactPropertySet.Add(PidLidEmail2AddressType);
        m_pContactPropertySet.Add(PidLidEmail2DisplayName);
        m_pContactPropertySet.Add(PidLidEmail2EmailAddress);
        m_pContactPropertySet.Add(PidLidEmail2EntryId);
        m_pContactPropertySet.Add(PidLidEmail2OriginalDisplayName);
        m_pContactPropertySet.Add(PidLidEmail2OriginalEntryId);
        m_pContactPropertySet.Add(PidLidEmail3AddressType);
        m_pContactPropertySet.Add(PidLidEmail3DisplayName);
        m_pContactPropertySet.Add(PidLidEmail3EmailAddress);
        m_pContactPropertySet.Add(PidLidEmail3EntryId);
        m_pContactPropertySet.Add(PidLidEmail3OriginalDisplayName);
        m_pContactPropertySet.Add(PidLidEmail3OriginalEntryId);
        m_pContactPropertySet.Add(PidLidEmailList);
        m_pContactPropertySet.Add(PidLidFax1AddressType);
        m_pContactPropertySet.Add(PidLidFax1EmailAddress);
        m_pContactPropertySet.Add(PidLidFax1OriginalDisplayName);
        m_pContactPropertySet.Add(PidLidFax1OriginalEntryId);
        m_pContactPropertySet.Add(PidLidFax2AddressType);
        m_pContactPropertySet.Add(PidLidFax2EmailAddress);
        m_pContactPropertySet.Add(PidLidFax2OriginalDisplayName);
        m_pContactPropertySet.Add(PidLidFax2OriginalEntryId);
        m_pContactPropertySet.Add(PidLidFax3AddressType);
        m_pContactPropertySet.Add(PidLidFax3EmailAddress);
        m_pContactPropertySet.Add(PidLidFax3OriginalDisplayName);
        m_pContactPropertySet.Add(PidLidFax3OriginalEntryId);
        m_pContactPropertySet.Add(PidLidFileUnder);
        m_pContactPropertySet.Add(PidLidFileUnderList);
        m_pContactPropertySet.Add(PidLidFreeBusyLocation);
        m_pContactPropertySet.Add(PidLidHasPicture);
        m_pContactPropertySet.Add(PidLidHomeAddress);
        m_pContactPropertySet.Add(PidLidHomeAddressCountryCode);
        m_pContactPropertySet.Add(PidLidHtml);
        m_pContactPropertySet.Add(PidLidInstantMessagingAddress);
        m_pContactPropertySet.Add(PidLidOtherAddress);
        m_pContactPropertySet.Add(PidLidOtherAddressCountryCode);
        m_pContactPropertySet.Add(PidLidPostalAddressId);
        m_pContactPropertySet.Add(PidLidReferredBy);
        m_pContactPropertySet.Add(PidLidWorkAddress);
        m_pContactPropertySet.Add(PidLidWorkAddressCity);
        m_pContactPropertySet.Add(PidLidWorkAddressCountry);
        m_pContactPropertySet.Add(PidLidWorkAddressCountryCode);
        m_pContactPropertySet.Add(PidLidWorkAddressPostalCode);
        m_pContactPropertySet.Add(PidLidWorkAddressPostOfficeBox);
        m_pContactPropertySet.Add(PidLidWorkAddressState);
        m_pContactPropertySet.Add(PidLidWorkAddressStreet);
        m_pContactPropertySet.Add(PidLidYomiCompanyName);
        m_pContactPropertySet.Add(PidLidYomiFirstName);
        m_pContactPropertySet.Add(PidLidYomiLastName);
        // These five fields are added to the same set as the PidLid fields. To the EWS request
        // they are just more extended properties in this PropertySet.
        m_pContactPropertySet.Add(AccountName);
        m_pContactPropertySet.Add(ContactV3InSync);
        m_pContactPropertySet.Add(DisplayNamePriority);
        m_pContactPropertySet.Add(DisplayNameLastFirst);
        m_pContactPropertySet.Add(DisplayNameFirstLast);
        m_pContactPropertySet.Add(PidLidYomiLastName);
        // As with appointments, the attachment collection, the attachment flag and the body come
        // from EWS schema definitions. The contact list has no AppointmentSchema entries, so
        // meeting-specific schema data is not requested here.
        m_pContactPropertySet.Add(ItemSchema.Attachments);
        m_pContactPropertySet.Add(ItemSchema.HasAttachments);
        m_pContactPropertySet.Add(ItemSchema.Body);

        // Every call after the first returns this same cached m_pContactPropertySet instance,
        // including any changes callers have made to it.
        return (m_pContactPropertySet);
    }
}
