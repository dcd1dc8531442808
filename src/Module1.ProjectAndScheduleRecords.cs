/*
 * Reads and writes project, mailbox, migration-statistics and job-scheduler records through an MFC
 * CArchive, together with the date, buffer and error helpers those records use. Each record kind
 * has a Store method that writes fields with avd and avc, and a Load method that reads the same
 * fields in the same order with avn and avf. The order itself defines the layout, because a field
 * read out of turn shifts every later one. SerializeProjectDetails and the two element-array
 * routines choose a direction from bit 0 of the archive mode. Allocation and overflow failures go
 * through AtlThrow, which raises an MFC exception instead of returning.
 */
using System;
using System.Runtime.InteropServices;

partial class Module1
{
    #region Class member functions

    /// <summary>
    /// Stores the flag unchanged in m_bMessage; the U1 attribute means native callers pass it as a
    /// single byte.
    /// </summary>
    internal static unsafe void SetDisplayMessage(CFileLarge* d, [MarshalAs(UnmanagedType.U1)] bool bDisplayMessage)
    {
        d->m_bMessage = bDisplayMessage;
    }

    /// <summary>
    /// Writes one mailbox selection. LoadMailboxDetail must visit the same fields in the same
    /// order, using the matching reader for each, or every later field in the archive shifts.
    /// </summary>
    internal static unsafe void StoreMailboxDetail(ST_O365_MAILBOX_DETAIL* d, CArchive* ar)
    {
        avd(ar, &d->strMailBox);
        avd(ar, &d->strDisplayName);
        // The two archive-name fields are passed by value to avc rather than by address to avd, as
        // the dates and numbers below are, so on load they pair with avf, not avn. Keeping each
        // field's writer and reader matched matters as much as keeping its position.
        avc(ar, d->strArchiveName);
        avc(ar, d->strArchiveDisplayName);
        avd(ar, &d->strQueryOption);
        avd(ar, &d->strMailQuery);
        avd(ar, &d->strFolderQuery);
        avd(ar, &d->strMailFolder);
        avd(ar, &d->strAccountType);
        avc(ar, d->StartDate);
        avc(ar, d->EndDate);
        avc(ar, d->iArchieveQuery);
        avc(ar, d->iIncludeSubFolder);
        avc(ar, d->mailSize);
        avc(ar, d->archiveSize);
    }
    /// <summary>
    /// Reads the layout written by StoreMailboxDetail; keep both lists in step when adding or
    /// moving a field.
    /// </summary>
    internal static unsafe void LoadMailboxDetail(ST_O365_MAILBOX_DETAIL* d, CArchive* ar)
    {
        avn(ar, &d->strMailBox);
        avn(ar, &d->strDisplayName);
        avf(ar, &d->strArchiveName);
        avf(ar, &d->strArchiveDisplayName);
        avn(ar, &d->strQueryOption);
        avn(ar, &d->strMailQuery);
        avn(ar, &d->strFolderQuery);
        avn(ar, &d->strMailFolder);
        avn(ar, &d->strAccountType);
        avf(ar, &d->StartDate);
        avf(ar, &d->EndDate);
        avf(ar, &d->iArchieveQuery);
        avf(ar, &d->iIncludeSubFolder);
        avf(ar, &d->mailSize);
        avf(ar, &d->archiveSize);
    }
    internal static unsafe void RemoveAllElements(az* d)
    {
        d->RemoveAll();
    }
    internal static unsafe void RemoveAllElements(ay* d)
    {
        d->RemoveAll();
    }
    /// <summary>
    /// Copies nCount four-byte entries of the array itself between memory and the archive; the
    /// records the entries point at are not written or read here. A zero count does nothing, and a
    /// null array is rejected only when the count is nonzero.
    /// </summary>
    internal static unsafe void SerializeMailboxDetailElements(CArchive* ar, ST_O365_MAILBOX_DETAIL** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        // Bit 0 of m_nMode clear means the archive is storing, so this branch writes; a loading
        // archive falls through to the read loop below.
        if ((ar->m_nMode & 1) == 0)
        {
            uint num3 = default;
            uint num4 = (uint)nCount;
            ST_O365_MAILBOX_DETAIL** ptr2 = pElements;
            for (; num4 > 0; num4 -= num3, ptr2 += num3)
            {
                // Each chunk is capped at 536,870,911 entries so that num3 * 4 stays at most
                // 2,147,483,644 and cannot wrap. For nCount = 600,000,000 the loop writes
                // 536,870,911 entries and then 63,129,089, and for nCount = 3 it writes one
                // 12-byte chunk.
                num3 = ((num4 > 536870911) ? 536870911u : num4);
                ArchiveWriteBytes(ar, ptr2, num3 * 4);
            }

            return;
        }

        uint nMax = (uint)nCount;
        ST_O365_MAILBOX_DETAIL** ptr4 = pElements;
        while (nMax > 0)
        {
            uint num5 = ((nMax > 536870911) ? 536870911u : nMax);
            // A short read means the archive ended early. AfxThrowArchiveException raises
            // endOfFile, so the return after it is not reached in normal flow, and entries copied
            // by earlier chunks stay in the array.
            if (ArchiveReadBytes(ar, ptr4, num5 * 4) != num5 * 4)
            {
                AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                return;
            }

            nMax -= num5;
            // Advancing by num5 elements keeps ptr4 on the first entry not yet filled, in step
            // with the bytes just read.
            ptr4 += num5;
        }
    }

    /// <summary>
    /// Copies every project setting from source into d and returns d. Strings go through
    /// AssignString, and scalars are assigned.
    /// </summary>
    internal static unsafe ST_O365_PROJECT_DETAILS* CopyProjectDetails(ST_O365_PROJECT_DETAILS* d, ST_O365_PROJECT_DETAILS* source)
    {
        // Field order here follows the struct, not the archive layout. Only StoreProjectDetails
        // and its loader must agree on order, so reordering these lines changes nothing in a saved
        // file. Returning d lets callers chain the copy like an assignment.
        AssignString(&d->strProjectName, &source->strProjectName);
        AssignString(&d->strProjectID, &source->strProjectID);
        AssignString(&d->strClientID, &source->strClientID);
        AssignString(&d->strPassword, &source->strPassword);
        AssignString(&d->strTenant, &source->strTenant);
        AssignString(&d->strNativePassword, &source->strNativePassword);
        AssignString(&d->strAppID, &source->strAppID);
        AssignString(&d->strServiceAccount, &source->strServiceAccount);
        AssignString(&d->strDataFolder, &source->strDataFolder);
        d->TotalMailBoxesSuccessfullyMigrated = source->TotalMailBoxesSuccessfullyMigrated;
        d->Percentage = source->Percentage;
        d->bExportAll = source->bExportAll;
        d->bIsReadysample = source->bIsReadysample;
        d->bUploadDetailsInSharePoint = source->bUploadDetailsInSharePoint;
        AssignString(&d->strSiteUrl, &source->strSiteUrl);
        AssignString(&d->strMailServer, &source->strMailServer);
        d->iSharePointEmailType = source->iSharePointEmailType;
        d->iEmailType = source->iEmailType;
        d->iAuthenticationType = source->iAuthenticationType;
        d->iPort = source->iPort;
        d->lMailCount = source->lMailCount;
        d->lArchiveCount = source->lArchiveCount;
        d->dExcutionTime = source->dExcutionTime;
        d->dAverageSpeed = source->dAverageSpeed;
        return d;
    }

    internal static unsafe void RemoveAllElements(bg* d)
    {
        d->RemoveAll();
    }
    /// <summary>
    /// Same chunked raw copy as SerializeMailboxDetailElements, for project detail pointers, with
    /// the same null, zero-count and end-of-file rules.
    /// </summary>
    internal static unsafe void SerializeProjectDetailsElements(CArchive* ar, ST_O365_PROJECT_DETAILS** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        if ((ar->m_nMode & 1) == 0)
        {
            uint num3 = default;
            uint num4 = (uint)nCount;
            ST_O365_PROJECT_DETAILS** ptr2 = pElements;
            // Pointer and remaining count move by the same chunk size, so the loop ends exactly
            // when num4 reaches zero.
            for (; num4 > 0; num4 -= num3, ptr2 += num3)
            {
                num3 = ((num4 > 536870911) ? 536870911u : num4);
                ArchiveWriteBytes(ar, ptr2, num3 * 4);
            }

            return;
        }

        uint nMax = (uint)nCount;
        ST_O365_PROJECT_DETAILS** ptr4 = pElements;
        while (nMax > 0)
        {
            uint num5 = ((nMax > 536870911) ? 536870911u : nMax);
            if (ArchiveReadBytes(ar, ptr4, num5 * 4) != num5 * 4)
            {
                AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                return;
            }

            nMax -= num5;
            ptr4 += num5;
        }
    }
    /// <summary>
    /// Writes one migration statistics row; LoadProjectListDetail must read the same fields in
    /// the same order.
    /// </summary>
    internal static unsafe void StoreProjectListDetail(ST_LIST_O365_PROJECT_DETAILS* d, CArchive* ar)
    {
        avd(ar, &d->strProjectID);
        avd(ar, &d->strEmail);
        avc(ar, d->iTotalMBs);
        avc(ar, d->iMBCompleted);
        avc(ar, d->strFromDate);
        avc(ar, d->strTodate);
        avc(ar, d->iMaxCPU);
        avc(ar, d->iMinCPU);
        avc(ar, d->dExecutionTime);
        avc(ar, d->dRemainingTime);
    }
    /// <summary>
    /// Reads the row written by StoreProjectListDetail. strFromDate and strTodate go through avf to
    /// match their avc writes, even though the other str fields use avn, so a field's reader
    /// follows its writer, not its name.
    /// </summary>
    internal static unsafe void LoadProjectListDetail(ST_LIST_O365_PROJECT_DETAILS* d, CArchive* ar)
    {
        avn(ar, &d->strProjectID);
        avn(ar, &d->strEmail);
        avf(ar, &d->iTotalMBs);
        avf(ar, &d->iMBCompleted);
        avf(ar, &d->strFromDate);
        avf(ar, &d->strTodate);
        avf(ar, &d->iMaxCPU);
        avf(ar, &d->iMinCPU);
        avf(ar, &d->dExecutionTime);
        avf(ar, &d->dRemainingTime);
    }
    /// <summary>
    /// Empty body, so calling this leaves d and anything it references untouched; DestroyException
    /// below behaves the same way.
    /// </summary>
    internal static unsafe void DestroyObject(CObject* d)
    {
    }
    internal static unsafe void DestroyException(CException* d)
    {
    }
    internal static unsafe void FreeObject(void* p)
    {
        delete(p);
    }
    /// <summary>
    /// Writes and reads nothing, so a type that serializes only through this adds no bytes to the
    /// archive and needs no matching read. The two methods after it likewise perform no checks and
    /// send nothing to dc.
    /// </summary>
    internal static unsafe void BaseSerialize(CObject* d, CArchive* ar)
    {
    }
    internal static unsafe void BaseAssertValid(CObject* d)
    {
    }
    internal static unsafe void BaseDump(CObject* d, CDumpContext* dc)
    {
    }
    /// <summary>
    /// Writes a string as its character count followed by its characters at two bytes each, so a
    /// 5-character string writes its count and then 10 bytes. Returning the archive lets calls be
    /// chained.
    /// </summary>
    internal static unsafe CArchive* avd(CArchive* d, ATL.u* str)
    {
        AfxWriteStringLength(d, (uint)GetLength((ATL.ap*)str), 1);
        ArchiveWriteBytes(d, GetString((ATL.ap*)str), (uint)(GetLength((ATL.ap*)str) * 2));
        return d;
    }
    /// <summary>
    /// Writes project settings in file-layout order; strNativePassword and strAppID come before
    /// strTenant. The loading side in SerializeProjectDetails must read them the same way.
    /// </summary>
    internal static unsafe void StoreProjectDetails(ST_O365_PROJECT_DETAILS* d, CArchive* ar)
    {
        avd(ar, &d->strProjectName);
        avd(ar, &d->strProjectID);
        avd(ar, &d->strClientID);
        avd(ar, &d->strPassword);
        avd(ar, &d->strNativePassword);
        avd(ar, &d->strAppID);
        avd(ar, &d->strTenant);
        avd(ar, &d->strServiceAccount);
        avd(ar, &d->strDataFolder);
        avc(ar, d->TotalMailBoxesSuccessfullyMigrated);
        avc(ar, d->Percentage);
        // Each flag becomes an explicit byte of 1 or 0 before writing. StoreJobSchedulerOptions,
        // by contrast, passes its flags to avc unconverted.
        avc(ar, (byte)(d->bExportAll ? 1 : 0));
        avc(ar, (byte)(d->bIsReadysample ? 1 : 0));
        avc(ar, (byte)(d->bUploadDetailsInSharePoint ? 1 : 0));
        avd(ar, &d->strSiteUrl);
        avd(ar, &d->strMailServer);
        avc(ar, d->iSharePointEmailType);
        avc(ar, d->iEmailType);
        avc(ar, d->iAuthenticationType);
        avc(ar, d->iPort);
        avc(ar, d->lMailCount);
        avc(ar, d->lArchiveCount);
        avc(ar, d->dExcutionTime);
        avc(ar, d->dAverageSpeed);
    }
    /// <summary>
    /// Points the buffer at a fresh malloc block of nBytes. A null result raises a memory exception
    /// through AtlThrow, so the stored pointer is never null on return.
    /// </summary>
    internal static unsafe void AllocateHeap(ATL.bn* d, uint nBytes)
    {
        sbyte* pData = (sbyte*)malloc(nBytes);
        if (pData == null)
        {
            AtlThrow(-2147024882);
        }
        *(sbyte**)d = pData;
    }
    internal static unsafe void FreeHeap(ATL.bn* d)
    {
        free(*(void**)d);
    }
    /// <summary>
    /// The stored pointer equals the address 4 bytes into d when the data sits in storage inside
    /// the buffer object itself. That memory was never obtained from malloc and must not reach
    /// free, so only any other pointer is handed to FreeHeap.
    /// </summary>
    internal static unsafe void DestroyTempBuffer(ATL.bn* d)
    {
        if (*(void**)d != (byte*)d + 4)
        {
            FreeHeap(d);
        }
    }
    /// <summary>
    /// Wide-character counterpart of the AllocateHeap above. On success the first pointer slot of d
    /// holds the new block, and on failure AtlThrow raises a memory exception before that slot is
    /// written.
    /// </summary>
    internal static unsafe void AllocateHeap(ATL.bo* d, uint nBytes)
    {
        char* pData = (char*)malloc(nBytes);
        if (pData == null)
        {
            AtlThrow(-2147024882);
        }
        *(char**)d = pData;
    }
    /// <summary>
    /// Multiplies two sizes in 64 bits so overflow can be detected; a product above uint.MaxValue
    /// raises an error through AtlThrow instead of wrapping. For example, 65,535 × 65,537 =
    /// 4,294,967,295 fits, but 65,536 × 65,536 = 4,294,967,296 does not.
    /// </summary>
    internal static uint avk(uint tLeft, uint tRight)
    {
        ulong num = (ulong)tLeft * (ulong)tRight;
        uint result = default;
        if (num <= uint.MaxValue)
        {
            result = (uint)num;
        }
        else
        {
            AtlThrow(-2147024362);
        }

        return result;
    }
    internal static unsafe void FreeHeap(ATL.bo* d)
    {
        free(*(void**)d);
    }
    /// <summary>
    /// Same inline-buffer rule as DestroyTempBuffer, for the wide-character buffer.
    /// </summary>
    internal static unsafe void DestroyTempBuffer(ATL.bo* d)
    {
        if (*(void**)d != (byte*)d + 4)
        {
            FreeHeap(d);
        }
    }
    /// <summary>
    /// Stores through StoreProjectDetails or loads through LoadProjectDetails, depending on the
    /// archive mode; it always returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SerializeProjectDetails(ST_O365_PROJECT_DETAILS* d, CArchive* ar)
    {
        if ((ar->m_nMode & 1) == 0)
        {
            StoreProjectDetails(d, ar);
        }
        else
        {
            LoadProjectDetails(d, ar);
        }

        return false;
    }
    internal static unsafe void FreeHeldPointer(std.ax* d)
    {
        // The first 32-bit slot of d holds the value. cct runs only when that value is nonzero,
        // and the slot is not reset here.
        uint mem = *(uint*)d;
        if (mem != 0)
        {
            cct(mem);
        }
    }
    /// <summary>
    /// Maps the out-of-memory code to an MFC memory exception and every other code to an OLE
    /// exception carrying hr. Both calls throw, so callers never continue past AtlThrow.
    /// </summary>
    internal static void AtlThrow(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }

        AfxThrowOleException(hr);
    }
    /// <summary>
    /// Replaces the scheduler the manager points at. The old one is destroyed and deleted only when
    /// m_bIsAllocted is 1 and the pointer is non-null, and the flag is cleared before destruction.
    /// Nothing here sets the flag to 1, so the new pointer is not marked as allocated unless a
    /// caller sets the flag afterwards.
    /// </summary>
    internal static unsafe void SetJobScheduler(CDravilixSedulerManager* d, ST_MIGRATION_JOB_SCHEDULER* pST_MIGRATION_JOB_SCHEDULER)
    {
        bool num = d->m_bIsAllocted == 1;
        if (num && d->pST_MIGRATION_JOB_SCHEDULER != null)
        {
            ST_MIGRATION_JOB_SCHEDULER* pST_MIGRATION_JOB_SCHEDULER2 = d->pST_MIGRATION_JOB_SCHEDULER;
            d->m_bIsAllocted = 0;
            DestroyJobScheduler(pST_MIGRATION_JOB_SCHEDULER2);
            delete(pST_MIGRATION_JOB_SCHEDULER2, 552u);
            d->pST_MIGRATION_JOB_SCHEDULER = null;
        }

        d->pST_MIGRATION_JOB_SCHEDULER = pST_MIGRATION_JOB_SCHEDULER;
    }
    /// <summary>
    /// Tests whether day iDay of the month is selected. Days 1 to 16 map to bits 0 to 15 of up, and
    /// days from 17 on map to bits of down starting at bit 0. For iDay = 3 the mask is 1 &lt;&lt; 2
    /// = 4 in up, and for iDay = 20 it is 1 &lt;&lt; 3 = 8 in down.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool awy(ST_MIGRATION_MONTHLY_JOB_SCHEDULER* d, int iDay)
    {
        bool result = false;
        if (iDay <= 16)
        {
            if ((1 << iDay - 1 & d->up) != 0)
            {
                result = true;
            }
        }
        else if ((1 << iDay - 17 & d->down) != 0)
        {
            result = true;
        }

        return result;
    }
    /// <summary>
    /// Builds the span as a number of days from its parts. For lDays = 1, nHours = 12, nMins = 30
    /// and nSecs = 0, the span is 1 + 0.5 + 30/1440 = 1.5208333. Negative parts simply subtract.
    /// The status is set to valid first and then to invalid if the total lies outside ±3,615,897
    /// days, while m_dSpan keeps the out-of-range value.
    /// </summary>
    internal static unsafe void axj(ATL.COleDateTimeSpan* d, int lDays, int nHours, int nMins, int nSecs)
    {
        double num = (double)nHours / 24.0 + (double)lDays + (double)nMins / 1440.0 + (double)nSecs / 86400.0;
        d->m_dSpan = num;
        d->m_status = ATL.COleDateTimeSpan.DateTimeSpanStatus.valid;
        if (num < -3.615897E+06 || num > 3.615897E+06)
        {
            d->m_status = ATL.COleDateTimeSpan.DateTimeSpanStatus.invalid;
        }
    }
    /// <summary>
    /// If either date is not valid the result is false. An invalid or null date is therefore
    /// neither less than nor, under DateGreaterThan, greater than anything.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DateLessThan(ATL.COleDateTime* d, ATL.COleDateTime* date)
    {
        if (d->m_status == ATL.COleDateTime.DateTimeStatus.valid && date->m_status == ATL.COleDateTime.DateTimeStatus.valid)
        {
            double num = d->m_dt;
            // OLE dates below zero carry the time of day as a positive fraction, so the value is
            // reflected around its whole-day part before comparing. For -1.25 the ceiling is -1
            // and the fraction -0.25, giving -1 - (-0.25) = -0.75, while -1.75 becomes -0.25 and
            // so sorts after -1.25. Values from -5.787037037037037E-06 up to zero are left as they
            // are.
            double num2 = ((num <= -5.787037037037037E-06) ? (Math.Ceiling(num) - (num - Math.Ceiling(num))) : num);
            double num3 = date->m_dt;
            double num4 = ((num3 <= -5.787037037037037E-06) ? (Math.Ceiling(num3) - (num3 - Math.Ceiling(num3))) : num3);
            return num2 < num4;
        }

        return false;
    }
    /// <summary>
    /// Equality for OLE dates. Valid values match within half a second either way, two null dates
    /// are equal, and differing statuses never are. Unlike DateLessThan and DateGreaterThan, no
    /// negative-date adjustment is made.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DateEquals(ATL.COleDateTime* d, ATL.COleDateTime* date)
    {
        ATL.COleDateTime.DateTimeStatus num = d->m_status;
        if (num == date->m_status)
        {
            if (num == ATL.COleDateTime.DateTimeStatus.valid)
            {
                double dt = d->m_dt;
                double dt2 = date->m_dt;
                // Both bounds are strict. dt = 100.0 and dt2 = 100.000005 differ by 0.000005 and
                // compare equal, while a difference of 0.00001 does not.
                if (dt + 5.787037037037037E-06 > dt2 && dt - 5.787037037037037E-06 < dt2)
                {
                    return true;
                }

                return false;
            }

            // Only matching non-valid statuses reach here. A pair of null dates counts as equal,
            // and two invalid dates compare unequal.
            return num == ATL.COleDateTime.DateTimeStatus.@null;
        }

        return false;
    }
    /// <summary>
    /// Greater-than counterpart of DateLessThan, with the same status and negative-date rules.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DateGreaterThan(ATL.COleDateTime* d, ATL.COleDateTime* date)
    {
        if (d->m_status == ATL.COleDateTime.DateTimeStatus.valid && date->m_status == ATL.COleDateTime.DateTimeStatus.valid)
        {
            double num = d->m_dt;
            double num2 = ((num <= -5.787037037037037E-06) ? (Math.Ceiling(num) - (num - Math.Ceiling(num))) : num);
            double num3 = date->m_dt;
            double num4 = ((num3 <= -5.787037037037037E-06) ? (Math.Ceiling(num3) - (num3 - Math.Ceiling(num3))) : num3);
            return num2 > num4;
        }

        return false;
    }
    /// <summary>
    /// Writes the common job fields with iSchedulerType first, and LoadJobSchedulerOptions must read
    /// every field back in this exact order.
    /// </summary>
    internal static unsafe void StoreJobSchedulerOptions(ST_MIGRATION_JOB_SCHEDULER* d, CArchive* ar)
    {
        avc(ar, d->iSchedulerType);
        avd(ar, &d->strJobName);
        avd(ar, &d->strJobDescription);
        avd(ar, &d->strProjectName);
        avd(ar, &d->strProjectID);
        avd(ar, &d->strClientID);
        avd(ar, &d->strClientSecretValue);
        avc(ar, d->iSharePointEmailType);
        avc(ar, d->iEmailType);
        avc(ar, d->iAuthenticationType);
        avc(ar, d->iPort);
        avc(ar, d->bExportAll);
        avc(ar, d->bIsReadysample);
        avc(ar, d->bUploadDetailsInSharePoint);
        avc(ar, d->CreatedDate);
        avc(ar, d->EditedDate);
        avc(ar, d->dLastRunTime);
        avc(ar, d->dNextRunTime);
        avc(ar, d->dMaxCPU);
        avc(ar, d->dExecutionTime);
    }
    /// <summary>
    /// Mirrors StoreJobSchedulerOptions field for field. The three flags are read straight into
    /// their fields with avf, matching avc calls that received them unconverted.
    /// </summary>
    internal static unsafe void LoadJobSchedulerOptions(ST_MIGRATION_JOB_SCHEDULER* d, CArchive* ar)
    {
        avf(ar, &d->iSchedulerType);
        avn(ar, &d->strJobName);
        avn(ar, &d->strJobDescription);
        avn(ar, &d->strProjectName);
        avn(ar, &d->strProjectID);
        avn(ar, &d->strClientID);
        avn(ar, &d->strClientSecretValue);
        avf(ar, &d->iSharePointEmailType);
        avf(ar, &d->iEmailType);
        avf(ar, &d->iAuthenticationType);
        avf(ar, &d->iPort);
        avf(ar, &d->bExportAll);
        avf(ar, &d->bIsReadysample);
        avf(ar, &d->bUploadDetailsInSharePoint);
        avf(ar, &d->CreatedDate);
        avf(ar, &d->EditedDate);
        avf(ar, &d->dLastRunTime);
        avf(ar, &d->dNextRunTime);
        avf(ar, &d->dMaxCPU);
        avf(ar, &d->dExecutionTime);
    }
    /// <summary>
    /// Each schedule kind (once, daily, weekly, monthly, frequency, duration) has its own
    /// Store/Load pair. The field sets differ between kinds, so a record must be read with the
    /// pair that wrote it.
    /// </summary>
    internal static unsafe void StoreOnceJobScheduler(ST_MIGRATION_ONCE_JOB_SCHEDULER* d, CArchive* ar)
    {
        avc(ar, d->tOnceJobSeduler);
        avd(ar, &d->strStartDate);
        avd(ar, &d->strStratTime);
        avc(ar, d->iMinMailboxSize);
        avc(ar, d->iMaxMailboxSize);
        avc(ar, d->bEnable);
        avc(ar, d->bIsOnline);
        avc(ar, d->ExecutionTime);
        avc(ar, d->lLastExecutionTime);
        avc(ar, d->dMinSpeedTreshHold);
        avc(ar, d->dMaxSpeedTreshHold);
    }
    /// <summary>
    /// Reads the once-kind record in the order StoreOnceJobScheduler wrote it: avn for the two date
    /// and time strings, and avf for every other field.
    /// </summary>
    internal static unsafe void LoadOnceJobScheduler(ST_MIGRATION_ONCE_JOB_SCHEDULER* d, CArchive* ar)
    {
        avf(ar, &d->tOnceJobSeduler);
        avn(ar, &d->strStartDate);
        avn(ar, &d->strStratTime);
        avf(ar, &d->iMinMailboxSize);
        avf(ar, &d->iMaxMailboxSize);
        avf(ar, &d->bEnable);
        avf(ar, &d->bIsOnline);
        avf(ar, &d->ExecutionTime);
        avf(ar, &d->lLastExecutionTime);
        avf(ar, &d->dMinSpeedTreshHold);
        avf(ar, &d->dMaxSpeedTreshHold);
    }
    /// <summary>
    /// Same eleven-field order as the once record apart from the leading tDailyJobSeduler value.
    /// </summary>
    internal static unsafe void StoreDailyJobScheduler(ST_MIGRATION_DAILY_JOB_SCHEDULER* d, CArchive* ar)
    {
        avc(ar, d->tDailyJobSeduler);
        avd(ar, &d->strStartDate);
        avd(ar, &d->strStratTime);
        avc(ar, d->iMinMailboxSize);
        avc(ar, d->iMaxMailboxSize);
        avc(ar, d->bEnable);
        avc(ar, d->bIsOnline);
        avc(ar, d->ExecutionTime);
        avc(ar, d->lLastExecutionTime);
        avc(ar, d->dMinSpeedTreshHold);
        avc(ar, d->dMaxSpeedTreshHold);
    }
    internal static unsafe void LoadDailyJobScheduler(ST_MIGRATION_DAILY_JOB_SCHEDULER* d, CArchive* ar)
    {
        avf(ar, &d->tDailyJobSeduler);
        avn(ar, &d->strStartDate);
        avn(ar, &d->strStratTime);
        avf(ar, &d->iMinMailboxSize);
        avf(ar, &d->iMaxMailboxSize);
        avf(ar, &d->bEnable);
        avf(ar, &d->bIsOnline);
        avf(ar, &d->ExecutionTime);
        avf(ar, &d->lLastExecutionTime);
        avf(ar, &d->dMinSpeedTreshHold);
        avf(ar, &d->dMaxSpeedTreshHold);
    }
    /// <summary>
    /// Weekly adds iExecutionDuration right after the leading value, so its date and time strings
    /// sit one field later than in the daily record.
    /// </summary>
    internal static unsafe void StoreWeeklyJobScheduler(ST_MIGRATION_WEEKLY_JOB_SCHEDULER* d, CArchive* ar)
    {
        avc(ar, d->tWeeklyJobSeduler);
        avc(ar, d->iExecutionDuration);
        avd(ar, &d->strStartDate);
        avd(ar, &d->strStratTime);
        avc(ar, d->iMinMailboxSize);
        avc(ar, d->iMaxMailboxSize);
        avc(ar, d->bEnable);
        avc(ar, d->bIsOnline);
        avc(ar, d->ExecutionTime);
        avc(ar, d->lLastExecutionTime);
        avc(ar, d->dMinSpeedTreshHold);
        avc(ar, d->dMaxSpeedTreshHold);
    }
    internal static unsafe void LoadWeeklyJobScheduler(ST_MIGRATION_WEEKLY_JOB_SCHEDULER* d, CArchive* ar)
    {
        avf(ar, &d->tWeeklyJobSeduler);
        avf(ar, &d->iExecutionDuration);
        avn(ar, &d->strStartDate);
        avn(ar, &d->strStratTime);
        avf(ar, &d->iMinMailboxSize);
        avf(ar, &d->iMaxMailboxSize);
        avf(ar, &d->bEnable);
        avf(ar, &d->bIsOnline);
        avf(ar, &d->ExecutionTime);
        avf(ar, &d->lLastExecutionTime);
        avf(ar, &d->dMinSpeedTreshHold);
        avf(ar, &d->dMaxSpeedTreshHold);
    }
    /// <summary>
    /// Monthly jobs store down before up, and LoadMonthlyJobScheduler reads them in that order.
    /// Swapping them would swap the day halves that IsMonthDaySelected tests.
    /// </summary>
    internal static unsafe void StoreMonthlyJobScheduler(ST_MIGRATION_MONTHLY_JOB_SCHEDULER* d, CArchive* ar)
    {
        avc(ar, d->tMonthlyJobSeduler);
        avc(ar, d->iMethodOfCalculation);
        avc(ar, d->iExecutionDuration);
        // down carries the bits for days from 17 on and up those for days 1 to 16, as awy tests
        // them. DayOrWeek follows the two masks.
        avc(ar, d->down);
        avc(ar, d->up);
        avc(ar, d->DayOrWeek);
        avd(ar, &d->strStartDate);
        avd(ar, &d->strStratTime);
        avc(ar, d->iMinMailboxSize);
        avc(ar, d->iMaxMailboxSize);
        avc(ar, d->bEnable);
        avc(ar, d->bIsOnline);
        avc(ar, d->ExecutionTime);
        avc(ar, d->lLastExecutionTime);
        avc(ar, d->dMinSpeedTreshHold);
        avc(ar, d->dMaxSpeedTreshHold);
    }
    /// <summary>
    /// The three numbers before the masks, then down, up and DayOrWeek, must come back in this
    /// order for awy to see the days that were saved.
    /// </summary>
    internal static unsafe void LoadMonthlyJobScheduler(ST_MIGRATION_MONTHLY_JOB_SCHEDULER* d, CArchive* ar)
    {
        avf(ar, &d->tMonthlyJobSeduler);
        avf(ar, &d->iMethodOfCalculation);
        avf(ar, &d->iExecutionDuration);
        avf(ar, &d->down);
        avf(ar, &d->up);
        avf(ar, &d->DayOrWeek);
        avn(ar, &d->strStartDate);
        avn(ar, &d->strStratTime);
        avf(ar, &d->iMinMailboxSize);
        avf(ar, &d->iMaxMailboxSize);
        avf(ar, &d->bEnable);
        avf(ar, &d->bIsOnline);
        avf(ar, &d->ExecutionTime);
        avf(ar, &d->lLastExecutionTime);
        avf(ar, &d->dMinSpeedTreshHold);
        avf(ar, &d->dMaxSpeedTreshHold);
    }
    /// <summary>
    /// Frequency records carry iHours, iMins and iSeconds ahead of the date, time, size and status
    /// fields that every schedule kind shares.
    /// </summary>
    internal static unsafe void StoreFrequencyJobScheduler(ST_MIGRATION_FREQUENCY_JOB_SCHEDULER* d, CArchive* ar)
    {
        avc(ar, d->tFrequencyJobSch);
        avc(ar, d->iHours);
        avc(ar, d->iMins);
        avc(ar, d->iSeconds);
        avd(ar, &d->strStartDate);
        avd(ar, &d->strStratTime);
        avc(ar, d->iMinMailboxSize);
        avc(ar, d->iMaxMailboxSize);
        avc(ar, d->bEnable);
        avc(ar, d->bIsOnline);
        avc(ar, d->ExecutionTime);
        avc(ar, d->lLastExecutionTime);
        avc(ar, d->dMinSpeedTreshHold);
        avc(ar, d->dMaxSpeedTreshHold);
    }
    internal static unsafe void LoadFrequencyJobScheduler(ST_MIGRATION_FREQUENCY_JOB_SCHEDULER* d, CArchive* ar)
    {
        avf(ar, &d->tFrequencyJobSch);
        avf(ar, &d->iHours);
        avf(ar, &d->iMins);
        avf(ar, &d->iSeconds);
        avn(ar, &d->strStartDate);
        avn(ar, &d->strStratTime);
        avf(ar, &d->iMinMailboxSize);
        avf(ar, &d->iMaxMailboxSize);
        avf(ar, &d->bEnable);
        avf(ar, &d->bIsOnline);
        avf(ar, &d->ExecutionTime);
        avf(ar, &d->lLastExecutionTime);
        avf(ar, &d->dMinSpeedTreshHold);
        avf(ar, &d->dMaxSpeedTreshHold);
    }
    /// <summary>
    /// Duration records carry only iHours and iMins, one field fewer than frequency records.
    /// Reading one kind with the other's loader misaligns every field from iSeconds on.
    /// </summary>
    internal static unsafe void StoreDurationJobScheduler(ST_MIGRATION_DURATION_JOB_SCHEDULER* d, CArchive* ar)
    {
        avc(ar, d->tDurationJobSch);
        avc(ar, d->iHours);
        avc(ar, d->iMins);
        avd(ar, &d->strStartDate);
        avd(ar, &d->strStratTime);
        avc(ar, d->iMinMailboxSize);
        avc(ar, d->iMaxMailboxSize);
        avc(ar, d->bEnable);
        avc(ar, d->bIsOnline);
        avc(ar, d->ExecutionTime);
        avc(ar, d->lLastExecutionTime);
        avc(ar, d->dMinSpeedTreshHold);
        avc(ar, d->dMaxSpeedTreshHold);
    }
    /// <summary>
    /// Reads back the thirteen fields in the order StoreDurationJobScheduler wrote them.
    /// </summary>
    internal static unsafe void LoadDurationJobScheduler(ST_MIGRATION_DURATION_JOB_SCHEDULER* d, CArchive* ar)
    {
        avf(ar, &d->tDurationJobSch);
        avf(ar, &d->iHours);
        avf(ar, &d->iMins);
        avn(ar, &d->strStartDate);
        avn(ar, &d->strStratTime);
        avf(ar, &d->iMinMailboxSize);
        avf(ar, &d->iMaxMailboxSize);
        avf(ar, &d->bEnable);
        avf(ar, &d->bIsOnline);
        avf(ar, &d->ExecutionTime);
        avf(ar, &d->lLastExecutionTime);
        avf(ar, &d->dMinSpeedTreshHold);
        avf(ar, &d->dMaxSpeedTreshHold);
    }

    #endregion
}
