/*
 * Provides the MFC glue for a set of migration dialogs, property pages, a checkbox grid and the
 * application object. Most dialogs get a runtime-class getter, a message-map getter and a
 * DoDataExchange that binds control IDs to member objects at fixed byte offsets from the object
 * pointer. The enable, focus and combo-box helpers later reach those same members by the same
 * offsets, so every offset must match the native object layout. In the filter dialogs, each
 * parameterless toggle handler flips a flag byte and passes the new value to an UpdateControl
 * helper that enables or disables a group of controls. Separate helpers compare grid rows so that
 * checked rows come first, serialize an item pointer array through a CArchive, reset a linked item
 * list, and copy a thread-count struct field by field.
 */
using System.Runtime.InteropServices;
internal partial class Module1
{
    /// <summary>
    /// When the byte at offset 7296 is zero, the grid's normal comparison decides alone. Otherwise
    /// a row with check state 1 sorts before a row with state 0. Pairs with equal states, or with
    /// any state other than 0 or 1, fall through to the base comparison.
    /// </summary>
    internal static unsafe int OnCompareItems(CCheckBoxBCGPGridCtrl* @this, CBCGPGridRow* pRow1, CBCGPGridRow* pRow2)
    {
        if (*((byte*)@this + 7296) == 0L)
        {
            return BaseCompareItems((CBCGPGridCtrl*)@this, pRow1, pRow2);
        }
        int num = RowGetCheckState(pRow1);
        int num2 = RowGetCheckState(pRow2);
        // Example: row1 has state 1 and row2 has state 0, so the result is -1 and row1 is placed
        // first. Swapping the two rows gives 1.
        if (num == 1 && num2 == 0)
        {
            return -1;
        }
        if (num == 0 && num2 == 1)
        {
            return 1;
        }
        return BaseCompareItems((CBCGPGridCtrl*)@this, pRow1, pRow2);
    }
    /// <summary>
    /// The mailbox selection, source type, filter, job and map dialogs resolve to the BCGP dialog
    /// class. The project, scheduler and EditJobTmp dialogs resolve to the plain dialog class.
    /// </summary>
    internal static unsafe CRuntimeClass* GetMailboxSelectionBaseClass()
    {
        return GetBcgDialogClass();
    }
    internal static unsafe void DoDataExchange(CDefultMailboxSelection* @this, CDataExchange* pDX)
    {
        // Controls 1098 to 1101 are bound to member windows. The later handlers find these members
        // by the same offsets, so IDs and offsets must stay in step with the layout.
        DDX_Control(pDX, 1101, (CWnd*)((byte*)@this + 4160));
        DDX_Control(pDX, 1098, (CWnd*)((byte*)@this + 4632));
        DDX_Control(pDX, 1099, (CWnd*)((byte*)@this + 7496));
        DDX_Control(pDX, 1100, (CWnd*)((byte*)@this + 10360));
        // DDX_Radio treats 1098 as the first button of a group. It stores the zero-based index of
        // the checked button, or -1 when none is checked, in the int at 13224.
        DDX_Radio(pDX, 1098, (int*)((byte*)@this + 13224));
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDefultMailboxSelection* @this)
    {
        return GetMailboxSelectionMessageMap();
    }
    internal static unsafe void ShowControlBarCBPCGtrl(CDefultMailboxSelection* @this)
    {
        // UpdateData(1) copies the control state, including the radio index, into the members
        // before the base OK handler runs.
        UpdateData((CWnd*)@this, 1);
        BaseOnOk((CBCGPDialog*)@this);
        return;
    }
    internal static unsafe void ShowControlBarTab(CDefultMailboxSelection* @this)
    {
        // The cancel path also runs UpdateData(1) first, so the radio index at 13224 reflects the
        // controls even after a cancel.
        UpdateData((CWnd*)@this, 1);
        BaseOnCancel((CBCGPDialog*)@this);
        return;
    }
    internal static unsafe CRuntimeClass* GetSourceTypeBaseClass()
    {
        return GetBcgDialogClass();
    }
    internal static unsafe void DoDataExchange(CDlgDefultMigrationSourceTpye* @this, CDataExchange* pDX)
    {
        // The members for 1049 to 1052 lie 2864 bytes apart, and those for 1101/1102 and 1105/1106
        // lie 472 bytes apart. A field inserted among them shifts every later offset.
        DDX_Control(pDX, 1101, (CWnd*)((byte*)@this + 4160));
        DDX_Control(pDX, 1102, (CWnd*)((byte*)@this + 4632));
        DDX_Control(pDX, 1049, (CWnd*)((byte*)@this + 5104));
        DDX_Control(pDX, 1050, (CWnd*)((byte*)@this + 7968));
        DDX_Control(pDX, 1051, (CWnd*)((byte*)@this + 10832));
        DDX_Control(pDX, 1052, (CWnd*)((byte*)@this + 13696));
        DDX_Control(pDX, 1105, (CWnd*)((byte*)@this + 16568));
        DDX_Control(pDX, 1106, (CWnd*)((byte*)@this + 17040));
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDlgDefultMigrationSourceTpye* @this)
    {
        return GetSourceTypeMessageMap();
    }
    internal static unsafe void ShowControlBarCBPCGtrl(CDlgDefultMigrationSourceTpye* @this)
    {
        UpdateData((CWnd*)@this, 1);
        BaseOnOk((CBCGPDialog*)@this);
        return;
    }
    internal static unsafe void ShowControlBarTab(CDlgDefultMigrationSourceTpye* @this)
    {
        // As in the mailbox selection dialog, cancel saves the control values before closing.
        UpdateData((CWnd*)@this, 1);
        BaseOnCancel((CBCGPDialog*)@this);
        return;
    }
    internal static unsafe CRuntimeClass* GetProjectBaseClass()
    {
        return GetDialogClass();
    }
    /// <summary>
    /// Exchanges nothing, because no controls of this dialog are bound to members.
    /// </summary>
    internal static unsafe void DoDataExchange(CDlgOpenCreateEditO365Project* @this, CDataExchange* pDX)
    {
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDlgOpenCreateEditO365Project* @this)
    {
        return GetProjectMessageMap();
    }
    internal static unsafe void ShowControlBarCBPCGtrl(CDlgOpenCreateEditO365Project* @this)
    {
        return;
    }
    internal static unsafe void ShowControlBarTab(CDlgOpenCreateEditO365Project* @this)
    {
        return;
    }
    /// <summary>
    /// Default processing runs first, so it still sees the unmodified WINDOWPOS. Only afterwards is
    /// the 32-bit word 24 bytes into the structure altered.
    /// </summary>
    internal static unsafe void OnWindowPosChanged(CDlgOpenCreateEditO365Project* @this, tagWINDOWPOS* lpwndpos)
    {
        CallDefault((CWnd*)@this);
        // A null lpwndpos skips the masking. The mask -65 is the complement of 64, so only that
        // bit is cleared; for example, 0x43 becomes 0x03.
        if (lpwndpos != null)
        {
            *((int*)lpwndpos + 6) &= -65;
        }
        return;
    }
    /// <summary>
    /// Narrows the template ID to 16 bits before calling the ushort overload. IDs above 65535 lose
    /// their high bits, so 70000 becomes 4464.
    /// </summary>
    internal static unsafe int Create(CDialog* @this, uint nIDTemplate, CWnd* pParentWnd)
    {
        return Create(@this, (ushort)nIDTemplate, pParentWnd);
    }
    internal static unsafe void ShowControlBarCBPCGtrl(ST_OPEN_CREATE_EDIT_O365_PROJECT* @this)
    {
        return;
    }
    internal static unsafe void ShowControlBarTab(ST_OPEN_CREATE_EDIT_O365_PROJECT_GUI_THEME* @this)
    {
        return;
    }
    /// <summary>
    /// Only forwards to default processing, without the bit masking done for the project and
    /// scheduler dialogs.
    /// </summary>
    internal static unsafe void OnWindowPosChanged(CWnd* @this, tagWINDOWPOS* lpwndpos)
    {
        CallDefault(@this);
        return;
    }
    internal static unsafe CRuntimeClass* GetSchedulerBaseClass()
    {
        return GetDialogClass();
    }
    internal static unsafe void DoDataExchange(CDlgOpenJobScheduler* @this, CDataExchange* pDX)
    {
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDlgOpenJobScheduler* @this)
    {
        return GetSchedulerMessageMap();
    }
    internal static unsafe int OnAfterCreate(CDlgOpenJobScheduler* @this, uint wParam, int lParam)
    {
        Sleep(300U);
        CloseDialog((CDialog*)@this);
        return 0;
    }
    internal static unsafe void ShowControlBarCBPCGtrl(CDlgOpenJobScheduler* @this)
    {
        return;
    }
    internal static unsafe void ShowControlBarTab(CDlgOpenJobScheduler* @this)
    {
        return;
    }
    /// <summary>
    /// Same post-default masking of the WINDOWPOS word as in the project dialog.
    /// </summary>
    internal static unsafe void OnWindowPosChanged(CDlgOpenJobScheduler* @this, tagWINDOWPOS* lpwndpos)
    {
        CallDefault((CWnd*)@this);
        if (lpwndpos != null)
        {
            *((int*)lpwndpos + 6) &= -65;
        }
        return;
    }
    internal static unsafe void ShowControlBarCBPCGtrl(ST_OPEN_SCHDULAR* @this)
    {
        return;
    }
    internal static unsafe void ShowControlBarTab(ST_OPEN_SCHDULAR_GUI_THEME* @this)
    {
        return;
    }
    internal static unsafe CRuntimeClass* GetEditFilterBaseClass()
    {
        return GetBcgDialogClass();
    }
    internal static unsafe void DoDataExchange(CDlgDravilixExchangeMigratorEditFilter* @this, CDataExchange* pDX)
    {
        // The date pickers 1020 and 1021 exchange with COleDateTime members at 5856 and 5868. The
        // combo helpers below reuse the members bound to 1023 and 1030.
        DDX_DateTimeCtrl(pDX, 1020, (ATL.COleDateTime*)((byte*)@this + 5856));
        DDX_DateTimeCtrl(pDX, 1021, (ATL.COleDateTime*)((byte*)@this + 5868));
        DDX_Control(pDX, 1023, (CWnd*)((byte*)@this + 20536));
        DDX_Control(pDX, 1027, (CWnd*)((byte*)@this + 4176));
        DDX_Control(pDX, 1028, (CWnd*)((byte*)@this + 25896));
        DDX_Control(pDX, 1029, (CWnd*)((byte*)@this + 28760));
        DDX_Control(pDX, 1030, (CWnd*)((byte*)@this + 23216));
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDlgDravilixExchangeMigratorEditFilter* @this)
    {
        return GetEditFilterMessageMap();
    }
    internal static unsafe void OnSenderNameCheck(CDlgDravilixExchangeMigratorEditFilter* @this)
    {
        // Zero becomes 1 and any nonzero value becomes 0, so a stored 2 also turns the group off.
        // The new value is written back before the enable call, so the flag and the controls'
        // enabled state agree.
        var num = ((*((byte*)@this + 4162) == 0L) ? 1 : 0);
        *((byte*)@this + 4162) = (byte)num;
        UpdateControlSenderFilter(@this, num);
        return;
    }
    internal static unsafe void OnSubjectCheck(CDlgDravilixExchangeMigratorEditFilter* @this)
    {
        // Same toggle rule on byte 4161, driving the subject control group.
        var num = ((*((byte*)@this + 4161) == 0L) ? 1 : 0);
        *((byte*)@this + 4161) = (byte)num;
        UpdateControlSubjectFilter(@this, num);
        return;
    }
    /// <summary>
    /// A nonzero bStatus enables, and zero disables, items 1020, 1021, 1022, 1014 and 1023 plus the
    /// member window at offset 5880.
    /// </summary>
    internal static unsafe void UpdateControlSenderFilter(CDlgDravilixExchangeMigratorEditFilter* @this, int bStatus)
    {
        EnableControl(GetDialogItem((CWnd*)@this, 1020), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1021), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1022), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1014), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1023), bStatus);
        EnableControl((CWnd*)((byte*)@this + 5880), bStatus);
        return;
    }
    /// <summary>
    /// Subject group: items 1026, 1015, 1027, 1024 and 1030 plus the member window at 13208.
    /// </summary>
    internal static unsafe void UpdateControlSubjectFilter(CDlgDravilixExchangeMigratorEditFilter* @this, int bStatus)
    {
        EnableControl(GetDialogItem((CWnd*)@this, 1026), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1015), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1027), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1024), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1030), bStatus);
        EnableControl((CWnd*)((byte*)@this + 13208), bStatus);
        return;
    }
    internal static unsafe void OnDeleteCheck(CDlgDravilixExchangeMigratorEditFilter* @this, bool* m_bMultiDateInclude)
    {
        // Selects combo entry 0 when the flag byte is exactly 1 and entry 1 for any other value.
        // The handle comes from byte 20568 (int index 5142), 32 bytes past the member bound to
        // control 1023.
        if (*(byte*)m_bMultiDateInclude == 1L)
        {
            SendMessageW(*((int*)@this + 5142), CB_SETCURSEL, 0U, 0);
        }
        else
        {
            SendMessageW(*((int*)@this + 5142), CB_SETCURSEL, 1U, 0);
        }
        return;
    }
    internal static unsafe void OnFolderCheck(CDlgDravilixExchangeMigratorEditFilter* @this, bool* m_bFolderNameInclude)
    {
        // Same selection rule for the handle at byte 23248, 32 bytes past the member bound to
        // 1030.
        if (*(byte*)m_bFolderNameInclude == 1L)
        {
            SendMessageW(*((int*)@this + 5812), CB_SETCURSEL, 0U, 0);
        }
        else
        {
            SendMessageW(*((int*)@this + 5812), CB_SETCURSEL, 1U, 0);
        }
        return;
    }
    internal static unsafe void ShowControlBarTab(CDlgDravilixExchangeMigratorEditFilter* @this)
    {
        // Runs the base cancel handler with no UpdateData, so edits in the controls are not copied
        // to the members.
        BaseOnCancel((CBCGPDialog*)@this);
        return;
    }
    /// <summary>
    /// Moves the pointer array as raw 4-byte values straight through the archive, with no per-item
    /// serialization. Loading restores only the stored bit patterns.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, CBCGPGridItem** pElements, int nCount)
    {
        // A null array is accepted only with a zero count. A nonzero count with null throws via
        // AfxThrowInvalidArgException.
        if (nCount != 0L && null == pElements)
        {
            AfxThrowInvalidArgException();
        }
        // A negative nCount becomes a very large unsigned count here.
        uint remaining = (uint)nCount;
        CBCGPGridItem** current = pElements;
        // Bit 1 of m_nMode is CArchive's load flag; when it is clear, the archive is storing.
        bool isLoading = (ar->m_nMode & 1) != 0;
        while (remaining > 0U)
        {
            // Chunks of at most 536870911 elements keep byteCount at or below 2147483644, which
            // fits a signed 32-bit int. Example: 600000000 items go as 536870911 (2147483644
            // bytes), then 63129089 (252516356 bytes).
            uint chunk = remaining >= 536870911U ? 536870911U : remaining;
            uint byteCount = chunk * 4U;
            if (isLoading)
            {
                // A short read means the archive ended early, and it raises an end-of-file archive
                // exception.
                if (ArchiveReadBytes(ar, current, byteCount) != byteCount)
                {
                    AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                    return;
                }
            }
            else
            {
                ArchiveWriteBytes(ar, current, byteCount);
            }
            remaining -= chunk;
            // Advances by bytes through a byte* cast, stepping exactly byteCount past the data
            // just transferred.
            current = (CBCGPGridItem**)((byte*)current + byteCount);
        }
    }
    /// <summary>
    /// Resets the list's fields in place rather than releasing nodes one at a time.
    /// </summary>
    internal static unsafe void DeleteContents(GridItemList* @this)
    {
        var node = *(GridItemList.CNode**)((byte*)@this + 4);
        if (node != null)
        {
            do
            {
                node = *(GridItemList.CNode**)node;
            }
            while (node != null);
        }
        *(int*)((byte*)@this + 12) = 0;
        *(int*)((byte*)@this + 16) = 0;
        *(int*)((byte*)@this + 8) = 0;
        *(int*)((byte*)@this + 4) = 0;
        // The head at 4 and the words at 8, 12 and 16 are zeroed first. Then the block chain at 20
        // is released and its slot cleared, so the list keeps no reference to the freed blocks.
        FreeDataChain(*(int*)((byte*)@this + 20));
        *(int*)((byte*)@this + 20) = 0;
        return;
    }
    internal static unsafe CRuntimeClass* GetEditJobBaseClass()
    {
        return GetBcgDialogClass();
    }
    internal static unsafe void DoDataExchange(CDlgDravilixExchangeMigratorEditJob* @this, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1014, (CWnd*)((byte*)@this + 12368));
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDlgDravilixExchangeMigratorEditJob* @this)
    {
        return GetEditJobMessageMap();
    }
    internal static unsafe ST_MIGRATION_JOB_THREAD_COUNT* CopyThreadCount(ST_MIGRATION_JOB_THREAD_COUNT* @this, ST_MIGRATION_JOB_THREAD_COUNT* A_0)
    {
        var target = (byte*)@this;
        var source = (byte*)A_0;
        // Offsets 0 to 15 hold four ints, copied directly.
        for (int offset = 0; offset < 16; offset += 4)
        {
            *(int*)(target + offset) = *(int*)(source + offset);
        }
        // Offsets 16 to 31 hold four CStrings, each assigned through AssignString.
        for (int offset = 16; offset < 32; offset += 4)
        {
            AssignString((ATL.CString*)(target + offset), (ATL.CString*)(source + offset));
        }
        // Offsets 32 to 59 hold seven ints. Bytes 60 to 63 are not copied; the 8-byte fields start
        // at 64.
        for (int offset = 32; offset < 60; offset += 4)
        {
            *(int*)(target + offset) = *(int*)(source + offset);
        }
        // Offsets 64 to 95 hold four 64-bit integers, and offsets 96 to 127 hold four doubles.
        for (int offset = 64; offset < 96; offset += 8)
        {
            *(long*)(target + offset) = *(long*)(source + offset);
        }
        for (int offset = 96; offset < 128; offset += 8)
        {
            *(double*)(target + offset) = *(double*)(source + offset);
        }
        return @this;
    }
    internal static unsafe void ShowControlBarCBPCGtrl(CDlgDravilixExchangeMigratorEditJob* @this)
    {
        // Runs the base cancel handler, without UpdateData.
        BaseOnCancel((CBCGPDialog*)@this);
        return;
    }
    internal static unsafe void OnErMapUser(ST_MIGRATION_MAILBOX_MAP_INFO* @this)
    {
        return;
    }
    /// <summary>
    /// Forwards to CopyFileW. A nonzero bFailIfExists makes the copy fail when the destination
    /// exists, and the result is nonzero on success.
    /// </summary>
    internal static unsafe int CopyFile(char* lpExistingFileName, char* lpNewFileName, int bFailIfExists)
    {
        return CopyFileW(lpExistingFileName, lpNewFileName, bFailIfExists);
    }
    internal static unsafe CRuntimeClass* GetJobSettingsBaseClass()
    {
        return GetBcgDialogClass();
    }
    internal static unsafe void DoDataExchange(CDlgDravilixExchangeMigratorJobEditSettings* @this, CDataExchange* pDX)
    {
        // The members for controls 2001 to 2004 lie 2680 bytes apart.
        DDX_Control(pDX, 2001, (CWnd*)((byte*)@this + 4176));
        DDX_Control(pDX, 2002, (CWnd*)((byte*)@this + 6856));
        DDX_Control(pDX, 2003, (CWnd*)((byte*)@this + 9536));
        DDX_Control(pDX, 2004, (CWnd*)((byte*)@this + 12216));
        // Edit boxes 2007 to 2009 are bound twice. Their text goes into the CStrings at 14896,
        // 14900 and 14904, and their control members sit at 14912, 15384 and 15856.
        DDX_Text(pDX, 2007, (ATL.CString*)((byte*)@this + 14896));
        DDX_Text(pDX, 2008, (ATL.CString*)((byte*)@this + 14900));
        DDX_Text(pDX, 2009, (ATL.CString*)((byte*)@this + 14904));
        DDX_Control(pDX, 2007, (CWnd*)((byte*)@this + 14912));
        DDX_Control(pDX, 2008, (CWnd*)((byte*)@this + 15384));
        DDX_Control(pDX, 2009, (CWnd*)((byte*)@this + 15856));
        DDX_Control(pDX, 1078, (CWnd*)((byte*)@this + 16328));
        // When saving, DDX_Text into an int parses the edit text. Non-numeric input makes MFC
        // report the error and fail the exchange, so UpdateData returns FALSE.
        DDX_Text(pDX, 1079, (int*)((byte*)@this + 16800));
        DDX_Control(pDX, 1102, (CWnd*)((byte*)@this + 16808));
        DDX_Text(pDX, 1103, (int*)((byte*)@this + 16936));
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDlgDravilixExchangeMigratorJobEditSettings* @this)
    {
        return GetJobSettingsMessageMap();
    }
    internal static unsafe void UpdateControlNextJobDelaySetting(CDlgDravilixExchangeMigratorJobEditSettings* @this)
    {
        // Control 1049 is enabled only when the int at index 1041 (byte 4164) is nonzero.
        // OnManualDelay sets that int to 0 and OnAutoDelay sets it to 1.
        CWnd* ptr = GetDialogItem((CWnd*)@this, 1049);
        if (*((int*)@this + 1041) == 0)
        {
            EnableControl(ptr, 0);
        }
        else
        {
            EnableControl(ptr, 1);
        }
        return;
    }
    internal static unsafe void ShowControlBarTab(CDlgDravilixExchangeMigratorJobEditSettings* @this)
    {
        BaseOnCancel((CBCGPDialog*)@this);
        return;
    }
    /// <summary>
    /// Clears the flag and disables 1049. Unlike OnAutoDelay, it does not call OnModify.
    /// </summary>
    internal static unsafe void OnManualDelay(CDlgDravilixExchangeMigratorJobEditSettings* @this)
    {
        *((int*)@this + 1041) = 0;
        UpdateControlNextJobDelaySetting(@this);
        return;
    }
    internal static unsafe void OnAutoDelay(CDlgDravilixExchangeMigratorJobEditSettings* @this)
    {
        *((int*)@this + 1041) = 1;
        UpdateControlNextJobDelaySetting(@this);
        OnModify(@this);
        return;
    }
    /// <summary>
    /// Uses the plain dialog class, not the BCGP one.
    /// </summary>
    internal static unsafe CRuntimeClass* GetEditJobTmpBaseClass()
    {
        return GetDialogClass();
    }
    internal static unsafe void DoDataExchange(CDlgEditJobTmp* @this, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1046, (CWnd*)((byte*)@this + 168));
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDlgEditJobTmp* @this)
    {
        return GetEditJobTmpMessageMap();
    }
    internal static unsafe CRuntimeClass* GetMapMailboxBaseClass()
    {
        return GetBcgDialogClass();
    }
    internal static unsafe void DoDataExchange(CDlgDravilixMapExchangeMigratorMailbox* @this, CDataExchange* pDX)
    {
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDlgDravilixMapExchangeMigratorMailbox* @this)
    {
        return GetMapMailboxMessageMap();
    }
    /// <summary>
    /// Runs the base cancel handler, without UpdateData.
    /// </summary>
    internal static unsafe void ShowControlBarCBPCGtrl(CDlgDravilixMapExchangeMigratorMailbox* @this)
    {
        BaseOnCancel((CBCGPDialog*)@this);
        return;
    }
    internal static unsafe CRuntimeClass* GetOneDriveFilterBaseClass()
    {
        return GetBcgDialogClass();
    }
    internal static unsafe void DoDataExchange(CDlgDravilixEditOneDriveFilter* @this, CDataExchange* pDX)
    {
        // Controls 1027, 1031 and 1104 are exchanged both as text (CStrings at 7560, 7564 and
        // 34208) and as members (4176, 5856 and 34216). The UpdateControl helpers focus those same
        // members.
        DDX_DateTimeCtrl(pDX, 1020, (ATL.COleDateTime*)((byte*)@this + 7536));
        DDX_DateTimeCtrl(pDX, 1021, (ATL.COleDateTime*)((byte*)@this + 7548));
        DDX_Control(pDX, 1084, (CWnd*)((byte*)@this + 22936));
        DDX_Control(pDX, 1023, (CWnd*)((byte*)@this + 14896));
        DDX_Control(pDX, 1027, (CWnd*)((byte*)@this + 4176));
        DDX_Text(pDX, 1027, (ATL.CString*)((byte*)@this + 7560));
        DDX_Control(pDX, 1028, (CWnd*)((byte*)@this + 25616));
        DDX_Control(pDX, 1029, (CWnd*)((byte*)@this + 28480));
        DDX_Control(pDX, 1030, (CWnd*)((byte*)@this + 17576));
        DDX_Control(pDX, 1033, (CWnd*)((byte*)@this + 20256));
        DDX_Control(pDX, 1032, (CWnd*)((byte*)@this + 31344));
        DDX_Control(pDX, 1031, (CWnd*)((byte*)@this + 5856));
        DDX_Text(pDX, 1031, (ATL.CString*)((byte*)@this + 7564));
        // The radio group starting at 1112 stores its zero-based selection index, or -1 for none,
        // in the int at 41440.
        DDX_Radio(pDX, 1112, (int*)((byte*)@this + 41440));
        DDX_Control(pDX, 1111, (CWnd*)((byte*)@this + 38760));
        DDX_Control(pDX, 1110, (CWnd*)((byte*)@this + 35896));
        DDX_Text(pDX, 1104, (ATL.CString*)((byte*)@this + 34208));
        DDX_Control(pDX, 1104, (CWnd*)((byte*)@this + 34216));
        DDX_DateTimeCtrl(pDX, 1020, (ATL.COleDateTime*)((byte*)@this + 7536));
        DDX_DateTimeCtrl(pDX, 1021, (ATL.COleDateTime*)((byte*)@this + 7548));
        DDX_Control(pDX, 1023, (CWnd*)((byte*)@this + 14896));
        DDX_Control(pDX, 1027, (CWnd*)((byte*)@this + 4176));
        DDX_Control(pDX, 1028, (CWnd*)((byte*)@this + 25616));
        DDX_Control(pDX, 1029, (CWnd*)((byte*)@this + 28480));
        DDX_Control(pDX, 1030, (CWnd*)((byte*)@this + 17576));
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDlgDravilixEditOneDriveFilter* @this)
    {
        return GetOneDriveFilterMessageMap();
    }
    internal static unsafe void ShowControlBarTab(CDlgDravilixEditOneDriveFilter* @this)
    {
        BaseOnCancel((CBCGPDialog*)@this);
        return;
    }
    internal static unsafe void OnSenderNameCheck(CDlgDravilixEditOneDriveFilter* @this)
    {
        // Each toggle flips its own flag byte: 4167 for sender, 4165 for sender mail, 4166 for
        // subject and 4168 for multi. Zero becomes 1 and nonzero becomes 0, and the new value is
        // handed to the matching UpdateControl helper.
        var num = ((*((byte*)@this + 4167) == 0L) ? 1 : 0);
        *((byte*)@this + 4167) = (byte)num;
        UpdateControlSenderFilter(@this, num);
        return;
    }
    internal static unsafe void OnFilterSenderMail(CDlgDravilixEditOneDriveFilter* @this)
    {
        var num = ((*((byte*)@this + 4165) == 0L) ? 1 : 0);
        *((byte*)@this + 4165) = (byte)num;
        UpdateControlSendMailFilter(@this, num);
        return;
    }
    internal static unsafe void OnSubjectCheck(CDlgDravilixEditOneDriveFilter* @this)
    {
        var num = ((*((byte*)@this + 4166) == 0L) ? 1 : 0);
        *((byte*)@this + 4166) = (byte)num;
        UpdateControlSubjectFilter(@this, num);
        return;
    }
    internal static unsafe void OnMultiDataCheck(CDlgDravilixEditOneDriveFilter* @this)
    {
        var num = ((*((byte*)@this + 4168) == 0L) ? 1 : 0);
        *((byte*)@this + 4168) = (byte)num;
        UpdateControlMultiFilter(@this, num);
        return;
    }
    internal static unsafe void UpdateControlMultiFilter(CDlgDravilixEditOneDriveFilter* @this, int bStatus)
    {
        // Enables or disables items 1111 and 1104. Only when enabling does focus move to the
        // member at 34216, which DoDataExchange binds to control 1104.
        EnableControl(GetDialogItem((CWnd*)@this, 1111), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1104), bStatus);
        if (bStatus != 0)
        {
            FocusControl((CWnd*)((byte*)@this + 34216));
        }
        return;
    }
    internal static unsafe void UpdateControlSenderFilter(CDlgDravilixEditOneDriveFilter* @this, int bStatus)
    {
        // Sender group: items 1020, 1021, 1022, 1014, 1023 and 1084 plus the member at 7568.
        // Unlike the other groups, it moves no focus.
        EnableControl(GetDialogItem((CWnd*)@this, 1020), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1021), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1022), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1014), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1023), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1084), bStatus);
        EnableControl((CWnd*)((byte*)@this + 7568), bStatus);
        return;
    }
    internal static unsafe void UpdateControlSendMailFilter(CDlgDravilixEditOneDriveFilter* @this, int bStatus)
    {
        // The focus target at 4176 is the member bound to control 1027.
        EnableControl(GetDialogItem((CWnd*)@this, 1027), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1030), bStatus);
        if (bStatus != 0)
        {
            FocusControl((CWnd*)((byte*)@this + 4176));
        }
        return;
    }
    internal static unsafe void UpdateControlSubjectFilter(CDlgDravilixEditOneDriveFilter* @this, int bStatus)
    {
        // The focus target at 5856 is the member bound to control 1031.
        EnableControl(GetDialogItem((CWnd*)@this, 1031), bStatus);
        EnableControl(GetDialogItem((CWnd*)@this, 1033), bStatus);
        if (bStatus != 0)
        {
            FocusControl((CWnd*)((byte*)@this + 5856));
        }
        return;
    }
    internal static unsafe void OnSenderMail(CDlgDravilixEditOneDriveFilter* @this, bool* bFolderNameInclude)
    {
        // Uses the handle at byte 17608, 32 bytes past the member bound to 1030. A flag of exactly
        // 1 selects entry 0, and anything else selects entry 1.
        if (*(byte*)bFolderNameInclude == 1L)
        {
            SendMessageW(*((int*)@this + 4402), CB_SETCURSEL, 0U, 0);
        }
        else
        {
            SendMessageW(*((int*)@this + 4402), CB_SETCURSEL, 1U, 0);
        }
        return;
    }
    internal static unsafe void OnSubjectCheck(CDlgDravilixEditOneDriveFilter* @this, bool* bFolderNameInclude)
    {
        // Same rule, using the handle 32 bytes past the member for 1033 (byte 20288).
        if (*(byte*)bFolderNameInclude == 1L)
        {
            SendMessageW(*((int*)@this + 5072), CB_SETCURSEL, 0U, 0);
        }
        else
        {
            SendMessageW(*((int*)@this + 5072), CB_SETCURSEL, 1U, 0);
        }
        return;
    }
    internal static unsafe void OnDeleteCheck(CDlgDravilixEditOneDriveFilter* @this, bool* bMultiDateInclude)
    {
        // Same rule, using the handle 32 bytes past the member for 1023 (byte 14928).
        if (*(byte*)bMultiDateInclude == 1L)
        {
            SendMessageW(*((int*)@this + 3732), CB_SETCURSEL, 0U, 0);
        }
        else
        {
            SendMessageW(*((int*)@this + 3732), CB_SETCURSEL, 1U, 0);
        }
        return;
    }
    internal static unsafe void OnMultiDataCheck(CDlgDravilixEditOneDriveFilter* @this, bool* bMultiDateInclude)
    {
        // Mapping is reversed here: a flag of exactly 1 selects entry 1, and any other value
        // selects entry 0. The handle is 32 bytes past the member for 1084 (byte 22968).
        if (*(byte*)bMultiDateInclude == 1L)
        {
            SendMessageW(*((int*)@this + 5742), CB_SETCURSEL, 1U, 0);
        }
        else
        {
            SendMessageW(*((int*)@this + 5742), CB_SETCURSEL, 0U, 0);
        }
        return;
    }
    internal static unsafe CRuntimeClass* GetOneDriveJobBaseClass()
    {
        return GetBcgDialogClass();
    }
    internal static unsafe void DoDataExchange(CDlgDravilixEditOneDriveJob* @this, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1014, (CWnd*)((byte*)@this + 12360));
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDlgDravilixEditOneDriveJob* @this)
    {
        return GetOneDriveJobMessageMap();
    }
    internal static unsafe void ShowControlBarCBPCGtrl(CDlgDravilixEditOneDriveJob* @this)
    {
        // Runs the base cancel handler, without UpdateData.
        BaseOnCancel((CBCGPDialog*)@this);
        return;
    }
    internal static unsafe CRuntimeClass* GetOneDriveSettingBaseClass()
    {
        return GetBcgDialogClass();
    }
    internal static unsafe void DoDataExchange(CDlgDravilixEditOneDriveSetting* @this, CDataExchange* pDX)
    {
        // Uses the job settings dialog's layout shifted 8 bytes lower, but controls 2011 and 1116
        // replace 1102 and 1103.
        DDX_Control(pDX, 2001, (CWnd*)((byte*)@this + 4168));
        DDX_Control(pDX, 2002, (CWnd*)((byte*)@this + 6848));
        DDX_Control(pDX, 2003, (CWnd*)((byte*)@this + 9528));
        DDX_Control(pDX, 2004, (CWnd*)((byte*)@this + 12208));
        DDX_Text(pDX, 2007, (ATL.CString*)((byte*)@this + 14888));
        DDX_Text(pDX, 2008, (ATL.CString*)((byte*)@this + 14892));
        DDX_Text(pDX, 2009, (ATL.CString*)((byte*)@this + 14896));
        DDX_Control(pDX, 2007, (CWnd*)((byte*)@this + 14904));
        DDX_Control(pDX, 2008, (CWnd*)((byte*)@this + 15376));
        DDX_Control(pDX, 2009, (CWnd*)((byte*)@this + 15848));
        DDX_Control(pDX, 1078, (CWnd*)((byte*)@this + 16320));
        DDX_Text(pDX, 1079, (int*)((byte*)@this + 16792));
        DDX_Control(pDX, 2011, (CWnd*)((byte*)@this + 16800));
        DDX_Control(pDX, 1116, (CWnd*)((byte*)@this + 20144));
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDlgDravilixEditOneDriveSetting* @this)
    {
        return GetOneDriveSettingMessageMap();
    }
    internal static unsafe void UpdateControlNextJobDelaySetting(CDlgDravilixEditOneDriveSetting* @this)
    {
        CWnd* ptr = GetDialogItem((CWnd*)@this, 1049);
        // The flag at int index 4199 (byte 16796) sits just after the int at 16792 that is
        // exchanged with control 1079. When the flag is zero, 1049 is disabled.
        if (*((int*)@this + 4199) == 0)
        {
            EnableControl(ptr, 0);
        }
        else
        {
            EnableControl(ptr, 1);
        }
        return;
    }
    internal static unsafe void ShowControlBarTab(CDlgDravilixEditOneDriveSetting* @this)
    {
        BaseOnCancel((CBCGPDialog*)@this);
        return;
    }
    /// <summary>
    /// Clears the flag without calling OnModify; OnAutoDelay below sets it and does call OnModify.
    /// </summary>
    internal static unsafe void OnManualDelay(CDlgDravilixEditOneDriveSetting* @this)
    {
        *((int*)@this + 4199) = 0;
        UpdateControlNextJobDelaySetting(@this);
        return;
    }
    internal static unsafe void OnAutoDelay(CDlgDravilixEditOneDriveSetting* @this)
    {
        *((int*)@this + 4199) = 1;
        UpdateControlNextJobDelaySetting(@this);
        OnModify(@this);
        return;
    }
    /// <summary>
    /// Sets the fields in place: byte 44 to 1, iCellNo at byte 8, and the two flags as single bytes
    /// at 12 and 13, since U1 marshalling makes each bool one byte.
    /// </summary>
    internal static unsafe void ConstructCSVFileSelectUser(CDravilixCSVFileSelsectUser* @this, int iCellNo, [MarshalAs(UnmanagedType.U1)] bool bAddUnMatchedItem, [MarshalAs(UnmanagedType.U1)] bool bIsUnMatchedItemCheck)
    {
        *((sbyte*)@this + 44) = 1;
        *((int*)@this + 2) = iCellNo;
        *((bool*)@this + 12) = bAddUnMatchedItem;
        *((bool*)@this + 13) = bIsUnMatchedItemCheck;
        return;
    }
    internal static unsafe void AddColumnNo(CDravilixCSVFileSelsectUser* @this, int iColumnNo)
    {
        // The index is the int at byte 24, eight bytes into the array object at 16. SetAtGrow
        // grows the array as needed, so when that word holds the element count, the column number
        // is appended.
        int num2 = *((int*)@this + 6);
        SetAtGrow((CDWordArray*)((byte*)@this + 16), num2, (uint)iColumnNo);
        return;
    }
    internal static unsafe CRuntimeClass* GetMailboxMapPageBaseClass()
    {
        return GetPropertyPageClass();
    }
    internal static unsafe void DoDataExchange(CDravilixExchangeMigratorMailboxMapPage* @this, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1084, (CWnd*)((byte*)@this + 8616));
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDravilixExchangeMigratorMailboxMapPage* @this)
    {
        return GetMailboxMapPageMessageMap();
    }
    /// <summary>
    /// Sets byte 8609 to 1 and refreshes the mailbox list detail at 11296, then returns the base
    /// result. In MFC, a nonzero result lets the page deactivate.
    /// </summary>
    internal static unsafe int OnKillActive(CDravilixExchangeMigratorMailboxMapPage* @this)
    {
        *((sbyte*)@this + 8609) = 1;
        UpdateMailboxListDetail((ST_O365_MAILBOX_LIST_DETAIL*)((byte*)@this + 11296));
        return BaseOnKillActive((CPropertyPage*)@this);
    }
    internal static unsafe CRuntimeClass* GetSourcePageBaseClass()
    {
        return GetPropertyPageClass();
    }
    internal static unsafe void DoDataExchange(CDravilixExchangeMigratorSourcePage* @this, CDataExchange* pDX)
    {
        // Control 1014 is bound both as text, to the CString at 1276, and as the member at 1288.
        DDX_Control(pDX, 1018, (CWnd*)((byte*)@this + 2968));
        DDX_Control(pDX, 1073, (CWnd*)((byte*)@this + 5648));
        DDX_Text(pDX, 1014, (ATL.CString*)((byte*)@this + 1276));
        DDX_Control(pDX, 1014, (CWnd*)((byte*)@this + 1288));
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDravilixExchangeMigratorSourcePage* @this)
    {
        return GetSourcePageMessageMap();
    }
    internal static unsafe int OnKillActive(CDravilixExchangeMigratorSourcePage* @this)
    {
        *((sbyte*)@this + 1264) = 1;
        return BaseOnKillActive((CPropertyPage*)@this);
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CDrareRiaApp* @this)
    {
        return GetAppMessageMap();
    }
    internal static unsafe void OnFileNew(CDrareRiaApp* @this, CWnd* pWndActive)
    {
        return;
    }
    /// <summary>
    /// These three overrides return fixed values: 5000, a null pointer and 0.
    /// </summary>
    internal static unsafe uint GetRegSectionPath(CWinApp* @this)
    {
        return 5000U;
    }
    internal static unsafe void* GetSubKey(CWinApp* @this)
    {
        return null;
    }
    internal static unsafe uint GetDirKeyName(CWinApp* @this)
    {
        return 0U;
    }
    /// <summary>
    /// The six Is queries test bits 32, 16, 8, 4, 2 and 1 of the int at byte 172 and return the
    /// masked value. A set flag therefore yields 32, 16 and so on rather than 1, so callers must
    /// test for nonzero.
    /// </summary>
    internal static unsafe int IsInternalFlagSet(CWinApp* @this)
    {
        return *((int*)@this + 43) & 32;
    }
    internal static unsafe int IsBCGControlBarInit(CWinApp* @this)
    {
        return *((int*)@this + 43) & 16;
    }
    internal static unsafe int IsAppContextHelp(CWinApp* @this)
    {
        return *((int*)@this + 43) & 8;
    }
    internal static unsafe int IsPrintPreview(CWinApp* @this)
    {
        return *((int*)@this + 43) & 4;
    }
    internal static unsafe int IsBlockTopLevel(CWinApp* @this)
    {
        return *((int*)@this + 43) & 2;
    }
    internal static unsafe int IsHelpMode(CWinApp* @this)
    {
        return *((int*)@this + 43) & 1;
    }
    /// <summary>
    /// Closes through the base BCGP dialog close handler.
    /// </summary>
    internal static unsafe void OnSysCommand(CAboutDlg* @this)
    {
        BaseOnClose((CBCGPDialog*)@this);
        return;
    }
    internal static unsafe void DoDataExchange(CAboutDlg* @this, CDataExchange* pDX)
    {
        return;
    }
    internal static unsafe AFX_MSGMAP* GetMessageMap(CAboutDlg* @this)
    {
        return GetAboutMessageMap();
    }
}
