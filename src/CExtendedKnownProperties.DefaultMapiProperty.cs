/*
 * Builds the default set of extended MAPI property definitions that this program passes to
 * Exchange Web Services to choose which properties come back when it loads or binds an item or
 * folder. GetDefaultMapiProperty creates an empty EWS PropertySet and adds the definitions held in
 * static fields of CExtendedKnownProperties in one fixed sequence. It then hands the filled set to
 * its caller. The static fields are the only shared state, and they are read here and never
 * written. Each call builds and returns its own set, so callers never share one.
 */
using Microsoft.Exchange.WebServices.Data;

internal partial class CExtendedKnownProperties {
    /// <summary>
    /// Private and static, so it can be called only inside CExtendedKnownProperties and needs no
    /// instance. It takes no arguments, so the contents of the result are fixed by the Add calls
    /// below and are the same on every call. A caller may add further definitions to the set it
    /// receives without changing the set another call returns, because nothing here keeps or reuses
    /// the object.
    /// </summary>
    private static PropertySet GetDefaultMapiProperty()
    {
        // The parameterless PropertySet constructor starts from the IdOnly base set, so the server
        // returns the item or folder id plus only what is added below. A set made this way is not
        // read-only, which Add needs, and it is still writable when it reaches the caller.
        PropertySet propertySet1 = new PropertySet();
        // Each argument is cast to PropertyDefinitionBase so the call binds to the Add overload
        // that takes a single definition; this compiles only because each field's type converts to
        // that base class. The fields are read when this method runs. If it is ever called from a
        // static field initializer, every field used here must already be assigned at that point.
        // C# runs static initializers in textual order within each part of a partial class, and
        // the order of the parts is unspecified, so a field not yet initialized would still be
        // null.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCodePageId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInternetCodepage);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageCodepage);
        // PidNameKeywords and the PidLid entries that follow, down to PidLidValidFlagStringProof,
        // are grouped by prefix rather than sorted by name. Check this block, as well as the
        // alphabetical run below, before adding a PidName or PidLid definition.
        propertySet1.Add((PropertyDefinitionBase)CExtendedKnownProperties.PidNameKeywords);
        propertySet1.Add((PropertyDefinitionBase)CExtendedKnownProperties.PidLidReminderDelta);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidLidReminderTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidLidReminderSet);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidLidPrivate);
        // The PidLid entries are not in alphabetical order among themselves, so a name search over
        // the whole block is the way to find one, not a look at where it would sort.
        propertySet1.Add((PropertyDefinitionBase)CExtendedKnownProperties.PidLidAgingDontAgeMe);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidLidSideEffects);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidLidSmartNoAttach);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidLidCommonStart);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidLidCommonEnd);
        propertySet1.Add((PropertyDefinitionBase)CExtendedKnownProperties.PidLidTaskMode);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidLidReminderSignalTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidLidInternetAccountStamp);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidLidInternetAccountName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidLidValidFlagStringProof);
        // CA_x85d7 and CA_x85eb are used here only by name. This method depends on nothing about
        // them except that each is a definition Add accepts.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.CA_x85d7);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.CA_x85eb);
        // From this entry on, the calls mostly run in alphabetical order of field name. This makes
        // an existing entry easy to find by scanning. The order of Add calls only sets each
        // definition's position in the set's list; the set's membership is what decides which
        // properties are requested. The few entries placed outside that order are marked where
        // they occur.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTag7BitDisplayName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAccess);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAccessLevel);
        propertySet1.Add((PropertyDefinitionBase)CExtendedKnownProperties.PidTagAccount);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAddressBookDisplayNamePrintable);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAddressBookMessageId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAddressBookRoomCapacity);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAddressBookRoomDescription);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAddressType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAlternateRecipientAllowed);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAnr);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAssistant);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAssistantTelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAssociated);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAttachTransportName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAttributeHidden);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAttributeReadOnly);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAttributeSystem);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAutoForwarded);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagAutoResponseSuppress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagBirthday);
        propertySet1.Add((PropertyDefinitionBase)CExtendedKnownProperties.PidTagBlockStatus);
        // The body-related definitions are split across the list: PidTagBody sits here in its
        // alphabetical place, while PidTagRtfCompressed, PidTagHtml and PidTagNativeBody are
        // grouped further down.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagBody);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagBodyContentId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagBodyContentLocation);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagBusiness2TelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagBusinessFaxNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagBusinessHomePage);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagBusinessTelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCallbackTelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCallId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCarTelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCdoRecurrenceid);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagChangeKey);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagChangeNotificationGuid);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagChangeNumber);
        // Calls with and without a space after the cast behave the same. Spacing has no effect on
        // which overload is chosen or on the result.
        propertySet1.Add((PropertyDefinitionBase)CExtendedKnownProperties.PidTagChildrensNames);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagClientActions);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagClientSubmitTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCnsetRead);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCnsetSeen);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCnsetSeenFAI);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagComment);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCompanyMainTelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCompanyName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagComputerNetworkName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagConflictItems);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagContainerClass);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagContainerFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagContentCount);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagContentFilterSpamConfidenceLevel);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagContentUnreadCount);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagConversationIndex);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagConversationIndexTracking);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagConversationTopic);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCountry);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCreationTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCreatorName);
        // PR_CREATOR_SID uses a different prefix from its neighbours but sits where "Creator"
        // entries sort, between PidTagCreatorName and PidTagCreatorSimpleDisplayName. Treat it as
        // part of the alphabetical run when inserting near it.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PR_CREATOR_SID);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCreatorSimpleDisplayName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagCustomerId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDamBackPatched);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDefaultPostMessageClass);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDeferredDeliveryTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDeferredSendNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDeferredSendTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDeferredSendUnits);
        propertySet1.Add((PropertyDefinitionBase)CExtendedKnownProperties.PidTagDelegatedByRule);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDelegateFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDelegation);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDeleteAfterSubmit);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDeletedOn);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDepartmentName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDepth);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDisplayBcc);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDisplayCc);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDisplayName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDisplayNamePrefix);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDisplayTo);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDisplayType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagDisplayTypeEx);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagEcWarning);
        // PidTagEmailAddress is a separate field from PidTagSmtpAddress, PidTagPrimarySmtpAddress
        // and the sender and sent-representing SMTP address fields further down. Each is its own
        // definition, and all of them are requested.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagEmailAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagEndDate);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagExceptionEndTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagExceptionReplaceTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagExceptionStartTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagExchangeNTSecurityDescriptor);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagExpiryNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagExpiryTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagExpiryUnits);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagExtendedFolderFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagExtendedRuleMessageActions);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagExtendedRuleMessageCondition);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagExtendedRuleSizeLimit);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFaxNumberOfPages);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFlagCompleteTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFlagStatus);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFlatUrlName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFollowupIcon);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFreeBusyCountMonths);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFreeBusyMessageEmailAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFreeBusyPublishEnd);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFreeBusyPublishStart);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFreeBusyRangeTimestamp);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFtpSite);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagFXDelProp);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagGatewayNeedsToRefresh);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagGender);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagGeneration);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagGivenName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagGovernmentIdNumber);
        // The PidTagHas entries are sorted in with the other PidTag fields rather than kept as a
        // separate group. New entries of that kind belong in this alphabetical slot.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHasAttachments);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHasDeferredActionMessages);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHasNamedProperties);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHasRules);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHierarchyChangeNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHobbies);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHome2TelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHomeAddressCity);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHomeAddressCountry);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHomeAddressPostalCode);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHomeAddressPostOfficeBox);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHomeAddressStateOrProvince);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHomeAddressStreet);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHomeFaxNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHomeTelephoneNumber);
        // PidTagRtfCompressed, PidTagHtml and PidTagNativeBody are grouped here, between the
        // home-address entries and PidTagICalendarEndTime, instead of at their alphabetical
        // places. A search for any of them has to cover the whole list, not just the slot where
        // the name would sort.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRtfCompressed);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagHtml);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagNativeBody);
        propertySet1.Add((PropertyDefinitionBase)CExtendedKnownProperties.PidTagICalendarEndTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagICalendarReminderNextTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagICalendarStartTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagIconIndex);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagIdsetDeleted);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagIdsetExpired);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagIdsetGiven);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagIdsetRead);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagIdsetSoftDeleted);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagIdsetUnread);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagImapCachedMsgsize);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagImportance);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInConflict);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagIncrementalSyncMessagePartial);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagIncrSyncGroupId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInitialDetailsPane);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInitials);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInReplyToId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInstanceKey);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInstanceNum);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInstID);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInternetArticleNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInternetLines);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInternetMailOverrideFormat);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInternetMessageId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInternetReferences);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagInternetReturnPath);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagIsdnNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagItemTemporaryflags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagJunkAddRecipientsToSafeSendersList);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagJunkIncludeContacts);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagJunkPermanentlyDelete);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagJunkPhishingEnableLinks);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagJunkThreshold);
        // PidTagKeyword is a different field from PidNameKeywords near the top of the list. Both
        // are added, and they are distinct definitions, not a repeat of one name.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagKeyword);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagLanguage);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagLastModificationTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagLastModifierName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagLastModifierSimpleDisplayName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagLastVerbExecuted);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagLastVerbExecutionTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagListHelp);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagListSubscribe);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagListUnsubscribe);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagLocalCommitTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagLocaleId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagLocality);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagLocation);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMailboxOwnerName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagManagerName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMappingSignature);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMemberName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMemberRights);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageCcMe);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageClass);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageDeliveryTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageEditorFormat);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageHandlingSystemCommonName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageLocaleId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageRecipientMe);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageStatus);
        // PidTagNonReceiptNotificationRequested sits among the PidTagMessage entries rather than
        // under N. Look here before adding it elsewhere.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagNonReceiptNotificationRequested);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageSubmissionId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageToMe);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMiddleName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMobileTelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMsgFolderTemplateRes13);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagNewFXFolder);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagNextSendAcct);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagNickname);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagNormalizedSubject);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagObjectType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfficeLocation);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfflineAddressBookCompressedSize);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfflineAddressBookContainerGuid);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfflineAddressBookDistinguishedName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfflineAddressBookFileSize);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfflineAddressBookFileType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfflineAddressBookLanguageId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfflineAddressBookMessageClass);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfflineAddressBookName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfflineAddressBookSequence);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfflineAddressBookShaHash);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOfflineAddressBookTruncatedProperties);
        // The alphabetical run continues through the PidTagOriginal, PidTagOther and PidTagP
        // entries. Insertions here should keep to that order so later readers can still find
        // entries by scanning.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOrdinalMost);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOrganizationalIdNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalAuthorName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalDeliveryTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalDisplayBcc);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalDisplayCc);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalDisplayName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalDisplayTo);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalMessageClass);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalSenderAddressType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalSenderEmailAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalSenderName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalSensitivity);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalSentRepresentingAddressType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalSentRepresentingEmailAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalSentRepresentingName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalSubject);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginalSubmitTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginatorDeliveryReportRequested);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOriginatorNonDeliveryReportRequested);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOtherAddressCity);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOtherAddressCountry);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOtherAddressPostalCode);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOtherAddressPostOfficeBox);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOtherAddressStateOrProvince);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOtherAddressStreet);
        propertySet1.Add((PropertyDefinitionBase)CExtendedKnownProperties.PidTagOtherTelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOutOfOfficeState);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagOwnerAppointmentId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPagerTelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPersonalHomePage);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPostalAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPostalCode);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPostOfficeBox);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPredecessorChangeList);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPrimaryFaxNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPrimarySendAccount);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPrimarySmtpAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPrimaryTelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPriority);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagProcessed);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagProfession);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagProhibitReceiveQuota);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagProhibitSendQuota);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagProviderSubmitTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPublicFolderAdministrativeDescription);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPublicFolderProxy);
        // The PidTagR entries that follow form the longest sorted stretch of the list, covering
        // read, received, recipient, reply, report and rule definitions. Insert new ones at their
        // sorted position.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPurportedSenderDomain);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRadioTelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRead);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReadReceiptRequested);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReceivedByAddressType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReceivedByEmailAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReceivedByFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReceivedByName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReceivedRepresentingAddressType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReceivedRepresentingEmailAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReceivedRepresentingFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReceivedRepresentingName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReceivedRepresentingSimpleDisplayName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecipientDisplayName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecipientFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecipientOrder);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecipientProposed);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecipientProposedEndTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecipientProposedStartTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecipientReassignmentProhibited);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecipientResourceState);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecipientTrackStatus);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecipientTrackStatusTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecipientType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRecordKey);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReferredByName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRemoteHeaderLoc);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRenderingPosition);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReplyRecipientEntries);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReplyRecipientNames);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReplyRequested);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReplyTemplateId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReplyTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReportTag);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReportText);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagReportTime);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagResolveMethod);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagResponseRequested);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagResponsibility);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRights);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRoamingDatatypes);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRoamingDictionary);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRoamingXmlStream);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRowid);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRowType);
        // The PidTagRule and PidTagRuleMsg entries are interleaved alphabetically rather than
        // grouped by prefix. PidTagRuleMsgLevel, for example, comes right after
        // PidTagRuleMessageState and before PidTagRuleMsgName.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleActionNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleActions);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleActionType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleCondition);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleError);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleLevel);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleMessageState);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleMsgLevel);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleMsgName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleMsgProvider);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleMsgProviderData);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleMsgSequence);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleMsgState);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleMsgUserFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleProvider);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleProviderData);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleSequence);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleState);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRuleUserFlags);
        // Within the PidTagScheduleInfo block, PidTagScheduleInfoDelegateEntryIds comes after
        // PidTagScheduleInfoDelegateNames, the reverse of their alphabetical order. Search the
        // whole block when checking for one of them.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoAppointmentTombstone);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoAutoAcceptAppointments);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoDelegateNames);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoDelegateEntryIds);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoDelegatorWantsCopy);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoDelegatorWantsInfo);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoDisallowOverlappingAppts);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoDisallowRecurringAppts);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoDontMailDelegates);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoFreeBusy);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoFreeBusyAway);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoFreeBusyBusy);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoFreeBusyMerged);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoFreeBusyTentative);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoMonthsAway);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoMonthsBusy);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoMonthsMerged);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoMonthsTentative);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScheduleInfoResourceType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagScriptData);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSearchKey);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSecureSubmitFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSecurityDescriptor);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSecurityDescriptorAsXml);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSelectable);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSenderAddressType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSenderEmailAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSenderFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSenderIdStatus);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSenderName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSenderSimpleDisplayName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSenderTelephoneNumber);
        // PidTagSenderSmtpAddress follows PidTagSenderTelephoneNumber rather than coming before it
        // as alphabetical order would put it. Look here as well when searching for sender entries.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSenderSmtpAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSendInternetEncoding);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSendRichInfo);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSensitivity);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSentMailSvrEID);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSentRepresentingAddressType);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSentRepresentingEmailAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSentRepresentingFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSentRepresentingName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSentRepresentingSmtpAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSmtpAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSortLocaleId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSpouseName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagStartDate);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagStateOrProvince);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagStreetAddress);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSubject);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSubjectPrefix);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSubmitFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSurname);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSwappedToDoData);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagSwappedToDoStore);
        // The remaining PidTag entries through PidTagWeddingAnniversary follow the alphabetical
        // run. The entries after them are placed by topic rather than sorted.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTelecommunicationsDeviceForDeafTelephoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTelexNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTemplateData);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTemplateid);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTemporaryDefaultDocument);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTextAttachmentCharset);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTitle);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTnefCorrelationKey);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagToDoItemFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTransmittableDisplayName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTransportMessageHeaders);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTrustSender);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagTtyTddPhoneNumber);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagUrlCompName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagUrlCompNameSet);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagUrlName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagUserCertificate);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagUserX509Certificate);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagViewDescriptorBinary);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagViewDescriptorName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagViewDescriptorStrings);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagVoiceMessageAttachmentOrder);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagVoiceMessageDuration);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagVoiceMessageSenderName);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagWeddingAnniversary);
        // PidTagPolicyTag through PidTagArchiveDate form a trailing block outside the alphabetical
        // run, kept together by name. Look in this block, not only at the sorted position, for
        // these definitions.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagPolicyTag);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRetentionDate);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRetentionFlags);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagRetentionPeriod);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagArchiveTag);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagArchivePeriod);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagArchiveDate);
        // pTagIMAPId uses yet another prefix and comes after the retention and archive block. Its
        // place in the sequence affects only its position in the set's list.
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.pTagIMAPId);
        propertySet1.Add((PropertyDefinitionBase) CExtendedKnownProperties.PidTagMessageEditorFormat);
        // Returns the caller's own set, which holds the item or folder id plus every definition
        // added above. An item that lacks one of these properties has no value for it after
        // loading. Code reading the result should test for presence, for example with
        // TryGetProperty, rather than assume every definition came back.
        return propertySet1;
    }
}
