/*
 * Writes and reads several job, mailbox, project and folder records through a CArchive, and holds
 * the memory, string, list, tree and date helpers those records use. Each record has a writer that
 * passes its string fields to adh and its numeric fields to adg. A matching reader passes the same
 * fields' addresses to adr and adj in the same order, because the archive holds no field names or
 * tags. The Serialize overloads choose the writer or the reader from the archive's load mode bit.
 * Allocation failures and multiplication overflows are turned into exceptions through adu, and
 * tree nodes are allocated in 24-byte units.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Aspose.Email;

internal static unsafe partial class Module1
{
	/// <summary>
	/// adu compares its argument against this HRESULT to throw a memory exception instead of an OLE
	/// exception.
	/// </summary>
	private const int HResultOutOfMemory = unchecked((int)0x8007000E);
	/// <summary>
	/// ado reports this HRESULT through adu when a 32-bit product does not fit.
	/// </summary>
	private const int HResultArithmeticOverflow = unchecked((int)0x80070216);
	/// <summary>
	/// Half a second measured in days: 1 / (2 * 60 * 60 * 24) = 1 / 172800, about 5.79e-6. aea uses
	/// it as the equality tolerance, and adz and aeb use it as the threshold for treating a date as
	/// negative.
	/// </summary>
	private const double OleDateTimeHalfSecond = 1.0 / (2.0 * 60.0 * 60.0 * 24.0);

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void aau(CFileLarge* d, [MarshalAs(UnmanagedType.U1)] bool bDisplayMessage)
	{
		// Stores the flag in the file object and does nothing else.
		d->m_bDisplayMessage = bDisplayMessage;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void WriteMailboxDetail(ST_O365_MAILBOX_DETAIL* d, CArchive* ar)
	{
		// The field order here is the file layout. ReadMailboxDetail must read the same fields in the same
		// order, or every later field is misread.
		adh(ar, &d->szDisplayName);
		adh(ar, &d->szEmailAddress);
		adg(ar, d->nMailboxItemCount);
		adg(ar, d->nFolderCount);
		adh(ar, &d->szArchiveFolderItemCount);
		adh(ar, &d->szArchiveFolderItemSize);
		adh(ar, &d->szMemoryFolderItemCount);
		adh(ar, &d->szMemoryFolderItemSize);
		adh(ar, &d->szRecoveyFolderItemCount);
		adg(ar, d->nJobStartTime);
		adg(ar, d->nJobEndTime);
		adg(ar, d->nJobStatus);
		adg(ar, d->nProcessTotal);
		adg(ar, d->nMessageCount);
		adg(ar, d->nTotalSize);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void ReadMailboxDetail(ST_O365_MAILBOX_DETAIL* d, CArchive* ar)
	{
		// This read order must match WriteMailboxDetail exactly.
		adr(ar, &d->szDisplayName);
		adr(ar, &d->szEmailAddress);
		adj(ar, &d->nMailboxItemCount);
		adj(ar, &d->nFolderCount);
		adr(ar, &d->szArchiveFolderItemCount);
		adr(ar, &d->szArchiveFolderItemSize);
		adr(ar, &d->szMemoryFolderItemCount);
		adr(ar, &d->szMemoryFolderItemSize);
		adr(ar, &d->szRecoveyFolderItemCount);
		adj(ar, &d->nJobStartTime);
		adj(ar, &d->nJobEndTime);
		adj(ar, &d->nJobStatus);
		adj(ar, &d->nProcessTotal);
		adj(ar, &d->nMessageCount);
		adj(ar, &d->nTotalSize);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void RemoveAllElements(bd* d)
	{
		bd.CNode* pNode = d->m_pNodeHead;
		if (pNode != null)
		{
			do
			{
				// Each node's payload is passed to azv before the head, tail and block pointers
				// are dropped, since after this loop the nodes can no longer be reached.
				azv(&pNode->data);
				pNode = pNode->pNext;
			} while (pNode != null);
		}
		d->m_pNodeFree = null;
		d->m_nCount = 0;
		d->m_pNodeHead = null;
		d->m_pNodeTail = null;
		// The nodes live inside the blocks chained from m_pBlocks. That is why the free list is
		// cleared rather than walked, and the blocks are released in one call to bax.
		bax(d->m_pBlocks);
		d->m_pBlocks = null;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void RemoveAllElements(bi* d)
	{
		bi.CNode* pNode = d->m_pNodeHead;
		if (pNode != null)
		{
			do
			{
				pNode = pNode->pNext;
			} while (pNode != null);
		}
		d->m_pNodeFree = null;
		d->m_nCount = 0;
		d->m_pNodeHead = null;
		d->m_pNodeTail = null;
		bax(d->m_pBlocks);
		d->m_pBlocks = null;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool RemoteCertificateValidationHandler(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
	{
		// Accepts a server certificate only when the platform reports no SSL policy errors at all.
		// A name mismatch, a chain error or an unavailable certificate each makes this return
		// false.
		return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void acl(CArchive* ar, ST_O365_PROJECT_DETAILS** pElements, int nCount)
	{
		// A zero count with a null pointer is allowed and moves nothing. Any non-zero count needs
		// a buffer.
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		// Batches are capped at int.MaxValue / 4 = 536870911 elements, so each batch's byte count,
		// 536870911 * 4 = 2147483644, stays within the signed 32-bit range.
		uint maxBatch = (uint)int.MaxValue / (uint)sizeof(int);
		// A clear load bit means the archive is storing, so this branch writes. The else branch
		// reads into the same buffer.
		if ((ar->m_nMode & (uint)CArchive.Mode.load) == 0)
		{
			var count = (uint)(nCount);
			var ptr = (int*)pElements;
			while (count > 0)
			{
				// For example, 600000000 elements go out as one batch of 536870911 and a second
				// batch of 63129089.
				uint batchSize = (count >= maxBatch) ? maxBatch : count;
				bbo(ar, ptr, batchSize * (uint)sizeof(int));
				count -= batchSize;
				ptr += batchSize;
			}
		}
		else
		{
			var count = (uint)(nCount);
			var ptr = (int*)pElements;
			while (count > 0)
			{
				uint batchSize = (count >= maxBatch) ? maxBatch : count;
				uint byteCount = batchSize * (uint)sizeof(int);
				// A read that returns fewer bytes than requested means the archive ended early.
				// This raises an end-of-file archive exception instead of leaving part of the
				// buffer unfilled.
				if (bbq(ar, ptr, byteCount) != byteCount)
				{
					AfxThrowArchiveException((int)CArchiveException.endOfFile, null);
				}
				count -= batchSize;
				ptr += batchSize;
			}
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void WriteProjectListDetail(ST_LIST_O365_PROJECT_DETAILS* d, CArchive* ar)
	{
		// This write order must match ReadProjectListDetail.
		adh(ar, &d->szId);
		adh(ar, &d->szName);
		// unNameLen is written as its own field. It is not derived from szName when read back, so
		// the two can disagree if only one is updated.
		adg(ar, d->unNameLen);
		adg(ar, d->nProcessed);
		adg(ar, d->nTasks);
		adg(ar, d->nMilestones);
		adg(ar, d->nStartDate);
		adg(ar, d->nEndDate);
		adg(ar, d->nPercentComplete);
		adg(ar, d->nDuration);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void ReadProjectListDetail(ST_LIST_O365_PROJECT_DETAILS* d, CArchive* ar)
	{
		// This read order must match WriteProjectListDetail.
		adr(ar, &d->szId);
		adr(ar, &d->szName);
		adj(ar, &d->unNameLen);
		adj(ar, &d->nProcessed);
		adj(ar, &d->nTasks);
		adj(ar, &d->nMilestones);
		adj(ar, &d->nStartDate);
		adj(ar, &d->nEndDate);
		adj(ar, &d->nPercentComplete);
		adj(ar, &d->nDuration);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void acw(CObject* d)
	{
		// Empty
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void acx(CException* d)
	{
		// Empty
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void acz(void* p)
	{
		// Releases the block through delete with no size argument. The std.ck Destruct releases
		// its node with an explicit 24-byte size instead.
		delete(p);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void adb(CObject* d, CArchive* ar)
	{
		// Empty
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void adc(CObject* d)
	{
		// Empty
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void ade(CObject* d, CDumpContext* dc)
	{
		// Empty
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Reset(std.bc* d, byte* _Ptr)
	{
		// The new pointer is stored before the old one is freed through azu, so the object already
		// refers to the new buffer by the time azu runs.
		byte* _Tmp = d->_Myptr;
		d->_Myptr = _Ptr;
		if (_Tmp != null)
		{
			azu(_Tmp);
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static CArchive* adh(CArchive* d, ATL.w* str)
	{
		// The string object is read through its ATL.ax view to get its length from baj and its
		// character buffer from azs.
		ATL.ax* pData = (ATL.ax*)str;
		// The character count is written first so that the reader knows how many characters
		// follow. For "abc", the count 3 is written, then 3 << 1 = 6 bytes of characters.
		AfxWriteStringLength(d, (uint)baj(pData), 1);
		// Each character occupies two bytes, so the byte count is the length shifted left by one.
		bbo(d, azs(pData), (uint)(baj(pData) << 1));
		return d;
	}
	/// <summary>
	/// Writes strings, then numbers, then three booleans as single bytes, then more strings and
	/// numbers. The matching reader has to consume the booleans as one byte each, in this same
	/// position.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void WriteProjectDetails(ST_O365_PROJECT_DETAILS* d, CArchive* ar)
	{
		adh(ar, &d->szId);
		adh(ar, &d->szName);
		adh(ar, &d->szOriginalName);
		adh(ar, &d->szOwner);
		adh(ar, &d->szSource);
		adh(ar, &d->szMigrateType);
		adh(ar, &d->szDestination);
		adh(ar, &d->szReport);
		adh(ar, &d->szState);
		adg(ar, d->unTotalSizeInGB);
		adg(ar, d->unProcessedInGB);
		// Each bool is stored as the byte 1 for true or 0 for false.
		adg(ar, (byte)(d->bCollectMetadata ? 1 : 0));
		adg(ar, (byte)(d->bUseIntermediateBuckets ? 1 : 0));
		adg(ar, (byte)(d->bLastSyncRequired ? 1 : 0));
		adh(ar, &d->szLastSyncStartDateTime);
		adh(ar, &d->szLastSyncEndDateTime);
		adg(ar, d->nLanguage);
		adg(ar, d->nCreateTime);
		adg(ar, d->nStartTime);
		adg(ar, d->nEndTime);
		adg(ar, d->unReportIdStart);
		adg(ar, d->unReportIdEnd);
		adg(ar, d->unPreviousProcessed);
		adg(ar, d->unTimeElapsed);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void AllocateHeap(ATL.bp* d, uint nBytes)
	{
		// A malloc failure goes to adu with the out-of-memory HRESULT, which raises a memory
		// exception, so m_pStringData is only assigned after a successful allocation.
		sbyte* p = (sbyte*)malloc(nBytes);
		if (p == null)
		{
			adu(HResultOutOfMemory);
		}
		d->m_pStringData = p;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void FreeHeap(ATL.bp* d)
	{
		free(d->m_pStringData);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Destruct(ATL.bp* d)
	{
		// When the string is empty, m_pStringData points at the object's own m_achNil buffer. Only
		// heap-allocated data is passed to FreeHeap.
		if (d->m_pStringData != (sbyte*)&d->m_achNil)
		{
			FreeHeap(d);
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void AllocateHeap(ATL.bq* d, uint nBytes)
	{
		char* p = (char*)malloc(nBytes);
		if (p == null)
		{
			adu(HResultOutOfMemory);
		}
		d->m_pStringData = p;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static uint ado(uint tLeft, uint tRight)
	{
		// The operands are multiplied as 64-bit values, so the true product is available for the
		// range check. For example, 70000 * 70000 = 4900000000 exceeds uint.MaxValue and goes to
		// adu with the arithmetic-overflow HRESULT.
		ulong nprod = tLeft * (ulong)(tRight);
		uint result = default;
		if (nprod <= uint.MaxValue)
		{
			result = unchecked((uint)(nprod));
		}
		else
		{
			adu(HResultArithmeticOverflow);
		}
		return result;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void FreeHeap(ATL.bq* d)
	{
		free(d->m_pStringData);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Destruct(ATL.bq* d)
	{
		// This follows the same rule as the narrow-string Destruct. The built-in m_achNil buffer is never freed.
		if (d->m_pStringData != (char*)&d->m_achNil)
		{
			FreeHeap(d);
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Destruct(std.bc* d)
	{
		// Unlike Reset, this frees the current buffer and leaves _Myptr unchanged.
		byte* _Tmp = d->_Myptr;
		if (_Tmp != null)
		{
			azu(_Tmp);
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void adu(int hr)
	{
		// Only the out-of-memory HRESULT gets a memory exception. Every other value, including
		// success codes, reaches AfxThrowOleException.
		if (hr == HResultOutOfMemory)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool adz(ATL.COleDateTime* d, ATL.COleDateTime* date)
	{
		// Returns true only when both dates are valid and the left one is earlier. Any invalid or
		// null date makes the comparison false in both directions.
		if (d->m_status == ATL.COleDateTime.DateTimeStatus.valid && ATL.COleDateTime.DateTimeStatus.valid == date->m_status)
		{
			double left = d->m_dt;
			// A negative date keeps a negative day number and a positive time-of-day fraction.
			// Reflecting the fraction around the whole day makes the value linear. For -1.25, the
			// ceiling is -1 and the fraction part is -0.25, giving -1 + 0.25 = -0.75. Values
			// within half a second below zero are left as they are.
			if (left <= -OleDateTimeHalfSecond)
			{
				double whole = Math.Ceiling(left);
				left = whole - (left - whole);
			}
			double right = date->m_dt;
			if (right <= -OleDateTimeHalfSecond)
			{
				double whole = Math.Ceiling(right);
				right = whole - (right - whole);
			}
			return left < right;
		}
		return false;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool aea(ATL.COleDateTime* d, ATL.COleDateTime* date)
	{
		// Two dates are equal only when their statuses match. Two null dates are equal. Other
		// matching non-valid statuses are not equal.
		var status = d->m_status;
		if (status == date->m_status)
		{
			if (status == ATL.COleDateTime.DateTimeStatus.valid)
			{
				// Valid dates count as equal when they differ by less than half a second. For
				// example, 1.0 and 1.0 + 1/200000 (about 0.43 seconds apart) are equal.
				return (d->m_dt + OleDateTimeHalfSecond > date->m_dt) && (d->m_dt - OleDateTimeHalfSecond < date->m_dt);
			}
			return status == ATL.COleDateTime.DateTimeStatus.@null;
		}
		return false;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool aeb(ATL.COleDateTime* d, ATL.COleDateTime* date)
	{
		// This is the greater-than form of adz. It uses the same validity rule and the same
		// reflection of negative values.
		if (d->m_status == ATL.COleDateTime.DateTimeStatus.valid && ATL.COleDateTime.DateTimeStatus.valid == date->m_status)
		{
			double left = d->m_dt;
			if (left <= -OleDateTimeHalfSecond)
			{
				double whole = Math.Ceiling(left);
				left = whole - (left - whole);
			}
			double right = date->m_dt;
			if (right <= -OleDateTimeHalfSecond)
			{
				double whole = Math.Ceiling(right);
				right = whole - (right - whole);
			}
			return left > right;
		}
		return false;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Destruct(std.bz* d)
	{
		// The same object is passed to aey as both its std.cb and its std.cc view.
		aey((std.cb*)d, (std.cc*)d);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static std.cc* GetAllocator(std.bw* d)
	{
		// The allocator is reached by reinterpreting the container pointer itself, so std.bw and
		// std.cc start at the same address.
		return (std.cc*)d;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static std.cd* BuyHeadNode(std.cc* _Al)
	{
		// The head node is the tree's sentinel. Its parent, left and right links all point to
		// itself, and _Isnil is true, so an empty tree needs no null checks. The loops in
		// EraseTree and afr stop when they reach a node like this.
		std.cd* result = AllocateNodes(_Al, 1);
		result->_Parent = result;
		result->_Left = result;
		result->_Right = result;
		result->_Isnil = true;
		result->_Color = 1;
		return result;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Destruct(std.ce* d)
	{
		var nodes = d->_Freenode;
		if (nodes != null)
		{
			aey(nodes, d->_Mypair_first);
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static std.cd* AllocateNodes(std.cc* d, uint _Count)
	{
		// agc is called before _Count * 24 could wrap around 32 bits. For example, a count of
		// 178956971 gives 4294967304, which would wrap.
		if (_Count > uint.MaxValue / 24u)
		{
			agc();
		}
		uint _Bytes = _Count * 24u;
		void* result;
		// Requests of 4096 bytes or more go through AllocateAligned. Smaller non-zero requests use
		// plain @new, and a count of zero returns null without allocating.
		if (_Bytes >= 4096u)
		{
			result = AllocateAligned(_Bytes);
		}
		else if (_Bytes != 0)
		{
			result = @new(_Bytes);
		}
		else
		{
			result = null;
		}
		return (std.cd*)result;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void EraseTree(std.cb* d, std.cc* _Al, std.cd* _Rootnode)
	{
		// Frees a subtree after its links are read. Each node's right subtree is erased by
		// recursion, then the loop moves to its left child before the node is freed through afg.
		// The recursion therefore only goes as deep as the chain of right children.
		if (!_Rootnode->_Isnil)
		{
			do
			{
				EraseTree(d, _Al, _Rootnode->_Right);
				std.cd* node = _Rootnode;
				_Rootnode = _Rootnode->_Left;
				afg(_Al, node);
			} while (!_Rootnode->_Isnil);
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void* AllocateAligned(uint _Bytes)
	{
		// The 35 extra bytes cover up to 31 bytes of padding to reach a 32-byte boundary, plus the
		// slot just before that boundary that stores the original block pointer.
		uint blockSize = _Bytes + 35u;
		// If adding 35 wraps around, the sum ends up no larger than _Bytes. For example,
		// 0xFFFFFFF0 + 35 gives 0x13.
		if (blockSize <= _Bytes)
		{
			agc();
		}
		void* container = @new(blockSize);
		if (container != null)
		{
			// Rounds up to the next multiple of 32 while leaving room in front. For example, a
			// block at 4100 gives (4100 + 35) & ~31 = 4128, and the original 4100 is stored in the
			// slot just before 4128.
			void* aligned = (void*)(((uint)container + 35u) & ~31u);
			((void**)aligned)[-1] = container;
			return aligned;
		}
		// This path is reached only when @new returns null.
		_invalid_parameter_noinfo_noreturn();
		return null;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Destruct(std.cl* d)
	{
		Destruct((std.ck*)d);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Destruct(std.ck* d)
	{
		var nodes = d->_Freenode;
		if (nodes != null)
		{
			// Frees the single spare node as a 24-byte block, matching the node size used by
			// AllocateNodes.
			delete(nodes, 24u);
		}
	}
	[return: MarshalAs(UnmanagedType.U1)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool LowerBoundDuplicate(std.bw* d, std.cd* _Bound, ATL.w* _Keyval)
	{
		// Assuming _Bound is the lower bound for _Keyval, its key is never less than _Keyval. A
		// result of baa that is zero or more then means the two keys are equal, so the key is
		// already in the tree. A sentinel bound is never a duplicate.
		return !_Bound->_Isnil && baa(_Keyval, azs((ATL.ax*)&_Bound->_Myval)) >= 0;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void afr(std.cb* d, std.cc* _Al, std.cd* _Rootnode)
	{
		// Follows the same right-recursion and left-iteration pattern as EraseTree, freeing each
		// node through afg.
		if (!_Rootnode->_Isnil)
		{
			do
			{
				afr(d, _Al, _Rootnode->_Right);
				std.cd* node = _Rootnode;
				_Rootnode = _Rootnode->_Left;
				afg(_Al, node);
			} while (!_Rootnode->_Isnil);
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void agw(CArchive* ar, ST_FILTER_DATE_RANGE** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		// This uses the same 4-byte-element batching, load-bit test and end-of-file check as acl,
		// applied to the date-range elements.
		uint maxBatch = (uint)int.MaxValue / (uint)sizeof(int);
		if ((ar->m_nMode & (uint)CArchive.Mode.load) == 0)
		{
			var count = (uint)(nCount);
			var ptr = (int*)pElements;
			while (count > 0)
			{
				uint batchSize = (count >= maxBatch) ? maxBatch : count;
				bbo(ar, ptr, batchSize * (uint)sizeof(int));
				count -= batchSize;
				ptr += batchSize;
			}
		}
		else
		{
			var count = (uint)(nCount);
			var ptr = (int*)pElements;
			while (count > 0)
			{
				uint batchSize = (count >= maxBatch) ? maxBatch : count;
				uint byteCount = batchSize * (uint)sizeof(int);
				if (bbq(ar, ptr, byteCount) != byteCount)
				{
					AfxThrowArchiveException((int)CArchiveException.endOfFile, null);
				}
				count -= batchSize;
				ptr += batchSize;
			}
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void RemoveAllElements(cy* d)
	{
		cy.CNode* pNode = d->m_pNodeHead;
		if (pNode != null)
		{
			do
			{
				pNode = pNode->pNext;
			} while (pNode != null);
		}
		d->m_pNodeFree = null;
		d->m_nCount = 0;
		d->m_pNodeHead = null;
		d->m_pNodeTail = null;
		bax(d->m_pBlocks);
		d->m_pBlocks = null;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void RemoveAllElements(cx* d)
	{
		cx.CNode* pNode = d->m_pNodeHead;
		if (pNode != null)
		{
			do
			{
				pNode = pNode->pNext;
			} while (pNode != null);
		}
		d->m_pNodeFree = null;
		d->m_nCount = 0;
		d->m_pNodeHead = null;
		d->m_pNodeTail = null;
		bax(d->m_pBlocks);
		d->m_pBlocks = null;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void ahl(CArchive* ar, ST_O365_TO_O365_MB_NAME** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		// This follows the same batching and short-read handling as acl and agw, applied to the
		// mailbox-name elements.
		uint maxBatch = (uint)int.MaxValue / (uint)sizeof(int);
		if ((ar->m_nMode & (uint)CArchive.Mode.load) == 0)
		{
			var count = (uint)(nCount);
			var ptr = (int*)pElements;
			while (count > 0)
			{
				uint batchSize = (count >= maxBatch) ? maxBatch : count;
				bbo(ar, ptr, batchSize * (uint)sizeof(int));
				count -= batchSize;
				ptr += batchSize;
			}
		}
		else
		{
			var count = (uint)(nCount);
			var ptr = (int*)pElements;
			while (count > 0)
			{
				uint batchSize = (count >= maxBatch) ? maxBatch : count;
				uint byteCount = batchSize * (uint)sizeof(int);
				if (bbq(ar, ptr, byteCount) != byteCount)
				{
					AfxThrowArchiveException((int)CArchiveException.endOfFile, null);
				}
				count -= batchSize;
				ptr += batchSize;
			}
		}
	}
	[return: MarshalAs(UnmanagedType.U1)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool EwsRemoteCertificateValidationHandler(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
	{
		// This applies the same rule as RemoteCertificateValidationHandler: accepted only when the
		// platform reports no SSL policy errors.
		return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Store(ST_FOLDER_DUP_MAP_LIST* d, CArchive* ar)
	{
		// The write order must match its Load field for field.
		adh(ar, &d->szFolderPath);
		adh(ar, &d->szId);
		adh(ar, &d->szChangeKey);
		adh(ar, &d->szParentId);
		adg(ar, d->nTotalItems);
		adg(ar, d->nProecessed);
		adg(ar, d->nTotalAttachments);
		adg(ar, d->nProecessedAttachment);
		adg(ar, d->nCopiedItems);
		adg(ar, d->nFailedItems);
		adg(ar, d->nDupMsgID);
		adg(ar, d->nOldMissingParent);
		adg(ar, d->nOldLastModificationTime);
		adg(ar, d->nNewLastModificationTime);
		adg(ar, d->nOldCreationTime);
		adg(ar, d->nNewCreationTime);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Load(ST_FOLDER_DUP_MAP_LIST* d, CArchive* ar)
	{
		adr(ar, &d->szFolderPath);
		adr(ar, &d->szId);
		adr(ar, &d->szChangeKey);
		adr(ar, &d->szParentId);
		adj(ar, &d->nTotalItems);
		adj(ar, &d->nProecessed);
		adj(ar, &d->nTotalAttachments);
		adj(ar, &d->nProecessedAttachment);
		adj(ar, &d->nCopiedItems);
		adj(ar, &d->nFailedItems);
		adj(ar, &d->nDupMsgID);
		adj(ar, &d->nOldMissingParent);
		adj(ar, &d->nOldLastModificationTime);
		adj(ar, &d->nNewLastModificationTime);
		adj(ar, &d->nOldCreationTime);
		adj(ar, &d->nNewCreationTime);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Store(ST_FOLDER_DUP_MAP* d, CArchive* ar)
	{
		// The write order must match its Load. It differs from ST_FOLDER_DUP_MAP_LIST, so the two
		// record types cannot share a reader.
		adh(ar, &d->szId);
		adh(ar, &d->szParentId);
		adh(ar, &d->szChangeKey);
		adh(ar, &d->szMissingParent);
		adh(ar, &d->szFolderPath);
		adg(ar, d->nTotalItems);
		adg(ar, d->nProecessed);
		adg(ar, d->nCopiedItems);
		adg(ar, d->nFailedItems);
		adg(ar, d->nDupMsgID);
		adg(ar, d->unMissingParentFolderCount);
		adg(ar, d->nOldLastModificationTime);
		adg(ar, d->nNewLastModificationTime);
		adg(ar, d->nOldCreationTime);
		adg(ar, d->nNewCreationTime);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Load(ST_FOLDER_DUP_MAP* d, CArchive* ar)
	{
		adr(ar, &d->szId);
		adr(ar, &d->szParentId);
		adr(ar, &d->szChangeKey);
		adr(ar, &d->szMissingParent);
		adr(ar, &d->szFolderPath);
		adj(ar, &d->nTotalItems);
		adj(ar, &d->nProecessed);
		adj(ar, &d->nCopiedItems);
		adj(ar, &d->nFailedItems);
		adj(ar, &d->nDupMsgID);
		adj(ar, &d->unMissingParentFolderCount);
		adj(ar, &d->nOldLastModificationTime);
		adj(ar, &d->nNewLastModificationTime);
		adj(ar, &d->nOldCreationTime);
		adj(ar, &d->nNewCreationTime);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool Serialize(ST_SEND_MAILBOX_DETAIL* d, CArchive* ar)
	{
		// Both directions return true, so the result never reports a failure. Errors surface only
		// as exceptions from the underlying reads and writes.
		if ((ar->m_nMode & (uint)CArchive.Mode.load) == 0)
		{
			Store(d, ar);
		}
		else
		{
			Load(d, ar);
		}
		return true;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Store(ST_SEND_FOLDER_ITEM_DETAIL* d, CArchive* ar)
	{
		// This write order must match its Load.
		adh(ar, &d->szSubject);
		adh(ar, &d->szFrom);
		adh(ar, &d->szTo);
		adh(ar, &d->szCc);
		adh(ar, &d->szBcc);
		adh(ar, &d->szHash);
		adh(ar, &d->szFolder);
		adh(ar, &d->szHashStatus);
		adh(ar, &d->szMessage);
		adg(ar, d->nItemSize);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Load(ST_SEND_FOLDER_ITEM_DETAIL* d, CArchive* ar)
	{
		adr(ar, &d->szSubject);
		adr(ar, &d->szFrom);
		adr(ar, &d->szTo);
		adr(ar, &d->szCc);
		adr(ar, &d->szBcc);
		adr(ar, &d->szHash);
		adr(ar, &d->szFolder);
		adr(ar, &d->szHashStatus);
		adr(ar, &d->szMessage);
		adj(ar, &d->nItemSize);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool Serialize(ST_SEND_FOLDER_ITEM_DETAIL* d, CArchive* ar)
	{
		// A clear load bit stores the record, and a set load bit loads it. The result is always
		// true.
		if ((ar->m_nMode & (uint)CArchive.Mode.load) == 0)
		{
			Store(d, ar);
		}
		else
		{
			Load(d, ar);
		}
		return true;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool Serialize(ST_SEND_FOLDER_DETAIL* d, CArchive* ar)
	{
		if ((ar->m_nMode & (uint)CArchive.Mode.load) == 0)
		{
			Store(d, ar);
		}
		else
		{
			Load(d, ar);
		}
		return true;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Destruct(ST_SEND_JOB_STATUS_DETAIL* d)
	{
		// Each of these send-detail records is torn down through its own Release overload.
		Release(d);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Destruct(ST_SEND_MAILBOX_DETAIL* d)
	{
		Release(d);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Destruct(ST_SEND_FOLDER_DETAIL* d)
	{
		Release(d);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Destruct(CDravilixLogWriter* d)
	{
		// Empty
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void WriteO365MigrationJob(ST_O365_TO_O365_MIGRATION_JOB* d, CArchive* ar)
	{
		// The two booleans lead the record as one byte each, before any string. The reader has to
		// start with the same two single-byte reads.
		adg(ar, (byte)(d->bCollectMetadata ? 1 : 0));
		adg(ar, (byte)(d->bUseIntermediateBuckets ? 1 : 0));
		// Source tenant, address, names, credentials, root URL and cookie are written in this
		// order. Destination fields follow only after the size counters.
		adh(ar, &d->szSourceTenantId);
		adh(ar, &d->szSourceSmtpAddress);
		adh(ar, &d->szSourceDisplayName);
		adh(ar, &d->szSourceUserName);
		adg(ar, d->nSourceEwsVersion);
		adh(ar, &d->szSourceAppClientId);
		adh(ar, &d->szSourceAppClientSecret);
		adh(ar, &d->szSourceRootUrl);
		adh(ar, &d->szSourceCookie);
		adg(ar, d->unTotalSizeInGB);
		adg(ar, d->unProcessedInGB);
		adg(ar, d->unTotalProcessed);
		adh(ar, &d->szDestinationTenantId);
		adh(ar, &d->szDestinationSmtpAddress);
		adh(ar, &d->szDestinationAppClientId);
		adh(ar, &d->szDestinationAppClientSecret);
		// The folder report ID range and folder job counters come before the item report ID range,
		// so each range's start and end stay adjacent in the file.
		adg(ar, d->unFolderReportIdStart);
		adg(ar, d->unFolderReportIdEnd);
		adg(ar, d->unFolderJobTotalProcessed);
		adg(ar, d->unFolderJobTotalAllocated);
		adg(ar, d->unReportIdStart);
		adg(ar, d->unReportIdEnd);
		adg(ar, d->nMsgCopied);
		adg(ar, d->nMsgFailedOther);
		adg(ar, d->nStartTime);
		adg(ar, d->nEndTime);
		adg(ar, d->nCreateTime);
		adg(ar, d->nProcessTime);
	}
}
