/*
 * Builds the property set used to load an appointment's calendar and meeting data through the EWS
 * Managed API. The single method takes the base set from GetDefaultMapiProperty and appends the
 * PidLid extended property definitions of this class in two runs. It then returns the combined
 * set, so loading an item with it asks the server for the base properties and every
 * appointment-specific value in one request.
 */
using Microsoft.Exchange.WebServices.Data;
namespace EWSEditor.Common; // joined with the property fields declared in CExtendedKnownProperties.cs

partial class CExtendedKnownProperties
{
    /// <summary>
    /// The caller gets back the same PropertySet object that GetDefaultMapiProperty produced, with
    /// the appointment definitions appended after its own entries; nothing already in it is removed
    /// or reordered.
    /// </summary>
    public static PropertySet GetAppointmentPropertyList()
    {
        // Starting from the default set rather than an empty one means a load with this list
        // returns those base MAPI properties as well as the appointment properties below.
        PropertySet propertyaset = GetDefaultMapiProperty();

        propertyaset.Add(PidLidAllAttendeesString);
        propertyaset.Add(PidLidAllowExternalCheck);
        propertyaset.Add(PidLidAppointmentAuxiliaryFlags);
        propertyaset.Add(PidLidAppointmentColor);
        propertyaset.Add(PidLidAppointmentCounterProposal);
        propertyaset.Add(PidLidAppointmentDuration);
        propertyaset.Add(PidLidAppointmentEndDate);
        propertyaset.Add(PidLidAppointmentEndTime);
        propertyaset.Add(PidLidAppointmentEndWhole);
        propertyaset.Add(PidLidAppointmentLastSequence);
        propertyaset.Add(PidLidAppointmentNotAllowPropose);
        propertyaset.Add(PidLidAppointmentProposalNumber);
        propertyaset.Add(PidLidAppointmentProposedDuration);
        propertyaset.Add(PidLidAppointmentProposedEndWhole);
        propertyaset.Add(PidLidAppointmentProposedStartWhole);
        propertyaset.Add(PidLidAppointmentRecur);
        propertyaset.Add(PidLidAppointmentReplyName);
        propertyaset.Add(PidLidAppointmentReplyTime);
        propertyaset.Add(PidLidAppointmentSequence);
        propertyaset.Add(PidLidAppointmentSequenceTime);
        propertyaset.Add(PidLidAppointmentStartDate);
        propertyaset.Add(PidLidAppointmentStartTime);
        propertyaset.Add(PidLidAppointmentStartWhole);
        propertyaset.Add(PidLidAppointmentStateFlags);
        propertyaset.Add(PidLidAppointmentSubType);
        propertyaset.Add(PidLidAppointmentTimeZoneDefinitionEndDisplay);
        propertyaset.Add(PidLidAppointmentTimeZoneDefinitionRecur);
        propertyaset.Add(PidLidAppointmentTimeZoneDefinitionStartDisplay);
        propertyaset.Add(PidLidAppointmentUnsendableRecipients);
        propertyaset.Add(PidLidAppointmentUpdateTime);
        propertyaset.Add(PidLidAutoFillLocation);
        propertyaset.Add(PidLidAutoStartWhen);
        propertyaset.Add(PidLidAutoStartCheck);
        propertyaset.Add(PidLidBusyStatus);
        propertyaset.Add(PidLidCcAttendeesString);
        propertyaset.Add(PidLidChangeHighlight);
        propertyaset.Add(PidLidClipEnd);
        propertyaset.Add(PidLidClipStart);
        propertyaset.Add(PidLidCollaborateDoc);
        propertyaset.Add(PidLidConferencingType);
        propertyaset.Add(PidLidDirectory);
        propertyaset.Add(PidLidConferencingCheck);
        propertyaset.Add(PidLidExceptionReplaceTime);
        propertyaset.Add(PidLidFExceptionalAttendees);
        propertyaset.Add(PidLidFExceptionalBody);
        propertyaset.Add(PidLidFInvited);
        propertyaset.Add(PidLidFOthersAppointment);
        propertyaset.Add(PidLidForwardInstance);
        propertyaset.Add(PidLidLinkedTaskItems);
        propertyaset.Add(PidLidLocation);
        propertyaset.Add(PidLidMeetingWorkspaceUrl);
        propertyaset.Add(PidLidNetShowUrl);
        propertyaset.Add(PidLidOnlinePassword);
        propertyaset.Add(PidLidOrganizerAlias);
        propertyaset.Add(PidLidOwnerName);
        propertyaset.Add(PidLidTimeZoneDescription);
        propertyaset.Add(PidLidTimeZoneStruct);
        propertyaset.Add(PidLidToAttendeesString);
        propertyaset.Add(PidLidResponseStatus);
        propertyaset.Add(PidLidSendMeetingAsIcal);
        propertyaset.Add(PidLidRecurrencePattern);
        propertyaset.Add(PidLidRecurrenceType);
        propertyaset.Add(PidLidRecurring);

        // The second run adds 31 more definitions to the same set in the same way: attendee lists,
        // global object IDs, recurrence intervals and masks, and the old location and time values.
        // The blank line above only groups them, so the two runs together add 94 definitions.
        propertyaset.Add(PidLidAllAttendeesList);
        propertyaset.Add(PidLidAttendeeCriticalChange);
        propertyaset.Add(PidLidAppointmentMessageClass);
        propertyaset.Add(PidLidCalendarType);
        propertyaset.Add(PidLidCleanGlobalObjectId);
        propertyaset.Add(PidLidDayInterval);
        propertyaset.Add(PidLidDelegateMail);
        propertyaset.Add(PidLidEndRecurrenceDate);
        propertyaset.Add(PidLidEndRecurrenceTime);
        propertyaset.Add(PidLidGlobalObjectId);
        propertyaset.Add(PidLidIsException);
        propertyaset.Add(PidLidIsRecurring);
        propertyaset.Add(PidLidIsSilent);
        propertyaset.Add(PidLidMeetingType);
        propertyaset.Add(PidLidMonthInterval);
        propertyaset.Add(PidLidMonthOfYearMask);
        propertyaset.Add(PidLidOldLocation);
        propertyaset.Add(PidLidOldRecurrenceType);
        propertyaset.Add(PidLidOldWhenEndWhole);
        propertyaset.Add(PidLidOldWhenStartWhole);
        propertyaset.Add(PidLidOptionalAttendees);
        propertyaset.Add(PidLidOwnerCriticalChange);
        propertyaset.Add(PidLidRequiredAttendees);
        propertyaset.Add(PidLidResourceAttendees);
        propertyaset.Add(PidLidSingleInvite);
        propertyaset.Add(PidLidStartRecurrenceDate);
        propertyaset.Add(PidLidStartRecurrenceTime);
        propertyaset.Add(PidLidWeekInterval);
        propertyaset.Add(PidLidWhere);
        propertyaset.Add(PidLidYearInterval);
        propertyaset.Add(PidLidTimeZone);

        // The returned set holds the default properties followed by the 94 appointment
        // definitions, in the order the Add calls ran.
        return propertyaset;
    }
}
