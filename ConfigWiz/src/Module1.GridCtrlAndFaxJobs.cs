/*
 * Holds static helpers that work on raw pointers to grid, device-context, drop-target,
 * in-place-edit and title-tip structures, plus managed converters that turn integer codes and date
 * strings into FaxJobs proxy values. Most grid helpers read or write fields of the struct passed
 * in and then hand off to short-named routines or Win32 calls. The device-context wrappers pass
 * the struct's m_hDC to the matching GDI or user32 function. DropTargetRegister uses the static
 * bqe flag to refuse re-entry while a registration is under way. The fax converters throw
 * System.Exception on any code they do not map, and GetEmptyFaxJob builds a fully defaulted entry.
 */
namespace ConfigWiz {
internal partial class Module1
{
    /// <summary>
    /// Any negative argument leaves the matching grid field unchanged, so a caller can update only
    /// some values; for example (-1, 20, -1, -1, -1, -1, -1) changes only m_nFooterHeight to 20.
    /// Zero is a valid value and is stored.
    /// </summary>
    internal static unsafe void SetPrintMarginInfo(CGridCtrl* grid, int nHeaderHeight, int nFooterHeight, int nLeftMargin, int nRightMargin, int nTopMargin, int nBottomMargin, int nGap)
    {
        if (nHeaderHeight > -1)
        {
            grid->m_nHeaderHeight = nHeaderHeight;
        }

        if (nFooterHeight > -1)
        {
            grid->m_nFooterHeight = nFooterHeight;
        }

        if (nLeftMargin > -1)
        {
            grid->m_nLeftMargin = nLeftMargin;
        }

        if (nRightMargin > -1)
        {
            grid->m_nRightMargin = nRightMargin;
        }

        if (nTopMargin > -1)
        {
            grid->m_nTopMargin = nTopMargin;
        }

        if (nBottomMargin > -1)
        {
            grid->m_nBottomMargin = nBottomMargin;
        }

        if (nGap > -1)
        {
            grid->m_nGap = nGap;
        }
    }

    /// <summary>
    /// pDC and pInfo are not used; only the grid's printer font is passed to eto.
    /// </summary>
    internal static unsafe void GridOnEndPrinting(CGridCtrl* grid, CDC* pDC, CPrintInfo* pInfo)
    {
        eto((CGdiObject*)&grid->m_PrinterFont);
    }

    internal static unsafe void StartCellSelection(CGridCtrl* grid, CCellID* cell)
    {
        int row = cell->row;
        int col = cell->col;

        // A cell outside 0..m_nRows-1 or 0..m_nCols-1, or a grid with m_nRowsPerScreen of zero, is
        // ignored and m_MouseMode is left as it was.
        if (row >= 0 && row < grid->m_nRows && col >= 0 && col < grid->m_nCols && grid->m_nRowsPerScreen != 0)
        {
            // Rows inside the fixed-row band set mouse mode 1 and all other rows set mode 3; both
            // paths then pass the same cell to ejn.
            if (row < grid->m_nFixedRows)
            {
                grid->m_MouseMode = 1;
                ejn(grid, cell);
            }
            else
            {
                grid->m_MouseMode = 3;
                ejn(grid, cell);
            }
        }
    }

    /// <summary>
    /// A count of zero with a null pointer is allowed and does nothing. The loop caps each chunk at
    /// 536870911 elements, so chunk * 4 is at most 2147483644 and stays below 2^31; for example
    /// 600000000 elements go through as 536870911 and then 63129089.
    /// </summary>
    internal static unsafe void SerializeUIntElements(CArchive* ar, uint* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        uint remaining = (uint)nCount;
        uint* current = pElements;

        // Bit 0x1 of the archive's m_nMode picks the branch: clear sends each chunk to eun, set
        // sends it to eum and checks the returned byte count.
        if ((ar->m_nMode & 0x1) == 0)
        {
            if (remaining > 0u)
            {
                do
                {
                    uint chunk = remaining >= 536870911u ? 536870911u : remaining;
                    eun(ar, (void*)current, chunk * 4u);
                    remaining = remaining - chunk;
                    current = current + chunk;
                } while (remaining > 0u);
            }
        }
        else
        {
            if (remaining > 0u)
            {
                do
                {
                    uint chunk = remaining >= 536870911u ? 536870911u : remaining;
                    uint byteCount = chunk * 4u;
                    // A short count from eum raises an archive exception with code 3, and the
                    // elements already handled stay as they are.
                    if (eum(ar, (void*)current, byteCount) != byteCount)
                    {
                        AfxThrowArchiveException(3, 0);
                        return;
                    }

                    remaining = remaining - chunk;
                    current = current + chunk;
                }
                while (remaining > 0u);
            }
        }
    }

    /// <summary>
    /// Same chunked scheme as SerializeUIntElements but with 8 bytes per element; the cap of
    /// 268435455 elements keeps chunk * 8 at 2147483640. For example 300000000 cells go through as
    /// 268435455 and then 31564545.
    /// </summary>
    internal static unsafe void SerializeCellIdElements(CArchive* ar, CCellID* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        uint remaining = (uint)nCount;
        CCellID* current = pElements;

        if ((ar->m_nMode & 0x1) == 0)
        {
            if (remaining > 0u)
            {
                do
                {
                    uint chunk = remaining >= 268435455u ? 268435455u : remaining;
                    eun(ar, (void*)current, chunk * 8u);
                    remaining = remaining - chunk;
                    current = current + chunk;
                } while (remaining > 0u);
            }
        }
        else
        {
            if (remaining > 0u)
            {
                do
                {
                    uint chunk = remaining >= 268435455u ? 268435455u : remaining;
                    uint byteCount = chunk * 8u;
                    if (eum(ar, (void*)current, byteCount) != byteCount)
                    {
                        AfxThrowArchiveException(3, 0);
                        return;
                    }

                    remaining = remaining - chunk;
                    current = current + chunk;
                }
                while (remaining > 0u);
            }
        }
    }

    /// <summary>
    /// Each Dc* wrapper below passes the device context's m_hDC and the remaining arguments
    /// unchanged to the Win32 function of the same purpose and returns its result.
    /// </summary>
    internal static unsafe int DcEscape(CDC* pDC, int nEscape, int nCount, sbyte* lpszInData, void* lpOutData)
    {
        return Escape(pDC->m_hDC, nEscape, nCount, lpszInData, lpOutData);
    }

    internal static unsafe int DcDrawTextEx(CDC* pDC, char* lpszString, int nCount, tagRECT* lpRect, uint nFormat, tagDRAWTEXTPARAMS* lpDTParams)
    {
        return DrawTextExW(pDC->m_hDC, lpszString, nCount, lpRect, nFormat, lpDTParams);
    }

    /// <summary>
    /// TabbedTextOutW returns the text extent packed into one value with the width in the low word
    /// and the height in the high word. Each half is cast to short, so for 0x00100050 the result is
    /// cx 80 and cy 16. The caller's result pointer is filled and returned.
    /// </summary>
    internal static unsafe CSize* DcTabbedTextOut(CDC* pDC, CSize* result, int x, int y, char* lpszString, int nCount, int nTabPositions, int* lpnTabStopPositions, int nTabOrigin)
    {
        uint dwResult = (uint)TabbedTextOutW(pDC->m_hDC, x, y, lpszString, nCount, nTabPositions, lpnTabStopPositions, nTabOrigin);
        result->cx = (short)dwResult;
        result->cy = (short)(dwResult >> 16);
        return result;
    }

    internal static unsafe int DcExtTextOut(CDC* pDC, int x, int y, uint nOptions, tagRECT* lpRect, char* lpszString, uint nCount, int* lpDxWidths)
    {
        return ExtTextOutW(pDC->m_hDC, x, y, nOptions, lpRect, lpszString, nCount, lpDxWidths);
    }

    internal static unsafe int DcTextOut(CDC* pDC, int x, int y, char* lpszString, int nCount)
    {
        return TextOutW(pDC->m_hDC, x, y, lpszString, nCount);
    }

    internal static unsafe int DcRectVisible(CDC* pDC, tagRECT* lpRect)
    {
        return RectVisible(pDC->m_hDC, lpRect);
    }

    internal static unsafe int DcPtVisible(CDC* pDC, int x, int y)
    {
        return PtVisible(pDC->m_hDC, x, y);
    }

    internal static unsafe int DcDrawText(CDC* pDC, char* lpszString, int nCount, tagRECT* lpRect, uint nFormat)
    {
        return DrawTextW(pDC->m_hDC, lpszString, nCount, lpRect, nFormat);
    }

    internal static unsafe void DestroyDataObject(COleDataObject* dataObject)
    {
        ezc(dataObject);
    }

    /// <summary>
    /// The pen handle made by CreatePen is passed with the pen to etn, and etn's return value is
    /// returned.
    /// </summary>
    internal static unsafe int PenCreatePen(CPen* pen, int nPenStyle, int nWidth, uint crColor)
    {
        return etn((CGdiObject*)pen, (void*)CreatePen(nPenStyle, nWidth, crColor));
    }

    internal static unsafe CPoint* InitPoint(CPoint* pPoint, int initX, int initY)
    {
        pPoint->x = initX;
        pPoint->y = initY;
        return pPoint;
    }

    /// <summary>
    /// Returns a pointer into m_pData rather than a copy, so writes through it change the array. An
    /// index outside 0..m_nSize-1 goes to AfxThrowInvalidArgException, and the null return is
    /// reached only if that call returns.
    /// </summary>
    internal static unsafe uint* UIntArrayElementAt(CUIntArray* array, int nIndex)
    {
        if (nIndex >= 0 && nIndex < array->m_nSize)
        {
            return array->m_pData + nIndex;
        }

        AfxThrowInvalidArgException();
        return null;
    }

    internal static unsafe CPoint* InitPoint(CPoint* pPoint)
    {
        pPoint->x = 0;
        pPoint->y = 0;
        return pPoint;
    }

    /// <summary>
    /// Returns 0 without work if this target is already registered or if the static bqe flag shows
    /// a registration in progress. On the success path the result of faq is stored in m_bRegistered
    /// and returned. bqe is reset to 0 on both exits that follow the guard.
    /// </summary>
    internal static unsafe int DropTargetRegister(CGridDropTarget* dropTarget, CGridCtrl* pGridCtrl)
    {
        if (dropTarget->m_bRegistered != 0)
        {
            return 0;
        }

        if (bqe != 0)
        {
            return 0;
        }

        bqe = 1;

        // The grid pointer is stored only when it is non-null and ezf(pGridCtrl, ehz()) is
        // nonzero; otherwise m_pGridCtrl keeps its old value.
        if (pGridCtrl != null && ezf((CObject*)pGridCtrl, ehz()) != 0)
        {
            dropTarget->m_pGridCtrl = pGridCtrl;
            int registered = faq((COleDropTarget*)dropTarget, (CWnd*)pGridCtrl);
            dropTarget->m_bRegistered = registered;
            bqe = 0;
            return registered;
        }

        bqe = 0;
        return 0;
    }

    internal static unsafe void DropTargetRevoke(CGridDropTarget* dropTarget)
    {
        // The flag is cleared before fap runs, so a later DropTargetRegister call is not blocked
        // by it.
        dropTarget->m_bRegistered = 0;
        fap((COleDropTarget*)dropTarget);
    }

    /// <summary>
    /// Returns 0 unless the window under the drag has the same HWND as the stored grid, and two
    /// null windows count as the same. On a match it returns 1 when bit 0x8 of dwKeyState is set
    /// and 2 when it is clear.
    /// </summary>
    internal static unsafe uint DropTargetOnDragOver(CGridDropTarget* dropTarget, CWnd* pWnd, uint dwKeyState, CPoint point)
    {
        HWND__* targetHwnd = (pWnd == null) ? null : pWnd->m_hWnd;
        CWnd* gridWnd = (CWnd*)dropTarget->m_pGridCtrl;
        HWND__* gridHwnd = (gridWnd == null) ? null : gridWnd->m_hWnd;
        if (targetHwnd == gridHwnd)
        {
            int force;
            if ((dwKeyState & 0x8) == 0)
            {
                force = (int)2;
            }
            else
            {
                force = (int)1;
            }
            return (uint)force;
        }

        return 0;
    }

    internal static unsafe AFX_MSGMAP* InPlaceEditGetMessageMap(CInPlaceEdit* edit)
    {
        return epd();
    }

    internal static unsafe void InPlaceEditOnKeyDown(CInPlaceEdit* edit, uint nChar, uint nRepCnt, uint nFlags)
    {
        // The six key codes listed here are the only ones treated as navigation keys; every other
        // key goes straight to eyl.
        bool isNavigationKey = nChar == 33u || nChar == 34u || nChar == 37u || nChar == 38u || nChar == 39u || nChar == 40u;

        // A navigation key leaves the edit only if m_bExitOnArrows is nonzero or GetKeyState(17)
        // is negative, which means that key is held down. The key is saved in m_nChar before the
        // parent window is passed to etf, so later code can read which key was pressed.
        if (isNavigationKey && (edit->m_bExitOnArrows != 0 || GetKeyState(17) < 0))
        {
            edit->m_nChar = (int)nChar;
            etf(eug(GetParent(((CWnd*)edit)->m_hWnd)));
            return;
        }

        eyl((CWnd*)edit);
    }

    internal static unsafe void InPlaceEditOnKillFocus(CInPlaceEdit* edit, CWnd* pNewWnd)
    {
        // eyl runs before epk, so the edit handles the focus change before epk is called.
        eyl((CWnd*)edit);
        epk(edit);
    }

    internal static unsafe uint InPlaceEditOnGetDlgCode(CInPlaceEdit* edit)
    {
        // The constant 4 is returned for every message, whatever the edit's state.
        return 4;
    }

    internal static unsafe int InPlaceEditPreTranslateMessage(CInPlaceEdit* edit, tagMSG* pMsg)
    {
        // Message 262 is reported as handled and never reaches eym; all other messages are passed
        // on.
        if (pMsg->message == 262)
        {
            return 1;
        }

        return eym((CWnd*)edit, pMsg);
    }

    internal static unsafe int WndOnCreate(CWnd* wnd, tagCREATESTRUCTW* lpCreateStruct)
    {
        return eyl(wnd);
    }

    internal static unsafe AFX_MSGMAP* TitleTipGetMessageMap(CTitleTip* titleTip)
    {
        return epq();
    }

    internal static unsafe int TitleTipDestroyWindow(CTitleTip* titleTip)
    {
        // m_bCreated is cleared before eus destroys the window, so the flag is already 0 while
        // that call runs.
        titleTip->m_bCreated = 0;
        return eus((CWnd*)titleTip);
    }

    internal static unsafe void TitleTipHide(CTitleTip* titleTip)
    {
        HWND__* tipHwnd = (titleTip == null) ? null : ((CWnd*)titleTip)->m_hWnd;

        // IsWindow returns 0 for a null or destroyed handle, so a missing tip does nothing.
        if (IsWindow(tipHwnd) != 0)
        {
            CWnd* captureWnd = eug(GetCapture());
            HWND__* captureHwnd = (captureWnd == null) ? null : captureWnd->m_hWnd;

            // Capture is released only when the tip itself holds it, so capture owned by another
            // window is left alone; evk is then called with 0.
            if (captureHwnd == tipHwnd)
            {
                ReleaseCapture();
            }

            evk((CWnd*)titleTip, 0);
        }
    }

	/// <summary>
	/// Unboxing needs a boxed int: null or another boxed type throws before the switch. Codes 10-14
	/// map to 0, 1, 2, 4, 8; codes 20-23 to 16-128; codes 30-35 to 256-8192. For example 22 gives
	/// case 12 and the value 64. Any other code throws.
	/// </summary>
	internal static SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus GetFaxJobStatus(System.ValueType iStatus)
	{
		int status = (int)iStatus;
		switch (status - 10)
		{
			case 0:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)0;
			case 1:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)1;
			case 2:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)2;
			case 3:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)4;
			case 4:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)8;
			case 10:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)16;
			case 11:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)32;
			case 12:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)64;
			case 13:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)128;
			case 20:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)256;
			case 21:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)512;
			case 22:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)1024;
			case 23:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)2048;
			case 24:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)4096;
			case 25:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus)8192;
		}
		throw new System.Exception("Wrong FaxJob Status");
	}

	/// <summary>
	/// The result is marshalled as a one-byte bool.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool GetConfirmationEnabled(System.ValueType iMode)
	{
		// Null and -1 both mean disabled and return false, and 0, 1 and 2 return true. The
		// unsigned cast makes every other negative exceed 2, so -5 becomes 4294967291 and throws
		// like 3 does.
		if (iMode != null)
		{
			int mode = (int)iMode;
			if (mode == -1)
			{
				return false;
			}
			if ((uint)mode > 2u)
			{
				throw new System.Exception("Wrong FaxJob ConfirmationMode");
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Codes 0-2 map to the same enum values. -1, which GetConfirmationEnabled accepts as disabled,
	/// throws here.
	/// </summary>
	internal static SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationMode GetConfirmationMode(System.ValueType iMode)
	{
		int mode = (int)iMode;
		switch (mode)
		{
			case 0:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationMode)0;
			case 1:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationMode)1;
			case 2:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationMode)2;
		}
		throw new System.Exception("Wrong FaxJob ConfirmationMode");
	}

	/// <summary>
	/// The mapping is shifted by one: 0, 1 and 2 give 1, 2 and 3, so this method never returns enum
	/// value 0.
	/// </summary>
	internal static SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationToEmailAttachmentFormat GetConfirmationEmailAtt(System.ValueType iAtt)
	{
		int attachment = (int)iAtt;
		switch (attachment)
		{
			case 0:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationToEmailAttachmentFormat)1;
			case 1:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationToEmailAttachmentFormat)2;
			case 2:
				return (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationToEmailAttachmentFormat)3;
		}
		throw new System.Exception("Wrong FaxJob ConfirmationEmailAtt");
	}

	/// <summary>
	/// en-US is tried first, so a string that parses under both cultures with day and month in
	/// different order gets the US reading. de-DE is tried only if the first attempt throws. Every
	/// exception from either attempt, including one from the SDateTime constructor, is swallowed
	/// before the final throw.
	/// </summary>
	internal static SWConfigDataClientLib.Proxies.ComplexDataTypes.SDateTime GetDateTime(string strDateTime)
	{
		try
		{
			System.DateTime usDateTime = System.Convert.ToDateTime(strDateTime, new System.Globalization.CultureInfo("en-US"));
			return new SWConfigDataClientLib.Proxies.ComplexDataTypes.SDateTime(usDateTime.Year, usDateTime.Month, usDateTime.Day, usDateTime.Hour, usDateTime.Minute, usDateTime.Second, usDateTime.Millisecond, true);
		}
		catch (System.Exception)
		{
		}

		try
		{
			System.DateTime germanDateTime = System.Convert.ToDateTime(strDateTime, new System.Globalization.CultureInfo("de-DE"));
			return new SWConfigDataClientLib.Proxies.ComplexDataTypes.SDateTime(germanDateTime.Year, germanDateTime.Month, germanDateTime.Day, germanDateTime.Hour, germanDateTime.Minute, germanDateTime.Second, germanDateTime.Millisecond, true);
		}
		catch (System.Exception)
		{
		}

		throw new System.Exception("Wrong FaxJob DateTime");
	}

	/// <summary>
	/// Every string field except JobType is set to "", every number to 0, every flag to false and
	/// every enum to value 0. CreationDate, SendReceiveTime, ScheduledTime and HeaderTime each read
	/// SDateTime.NowUTC separately.
	/// </summary>
	internal static SWConfigDataClientLib.Proxies.FaxJobs.FaxJobEntry GetEmptyFaxJob()
	{
		SWConfigDataClientLib.Proxies.FaxJobs.FaxJobEntry faxJob = new SWConfigDataClientLib.Proxies.FaxJobs.FaxJobEntry();
		faxJob.JobType = "FAX";
		faxJob.CreationDate = SWConfigDataClientLib.Proxies.ComplexDataTypes.SDateTime.NowUTC;
		faxJob.OwnerType = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobOwnerType) 0;
		faxJob.OwnerID = 0;
		faxJob.DestinationType = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobDestinationType) 0;
		faxJob.Destination = "";
		faxJob.DestinationData = "";
		faxJob.Description = "";
		faxJob.Priority = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobPriority) 0;
		faxJob.IsLocked = false;
		faxJob.RetryLimit = 0;
		faxJob.RetryInterval = 0;
		faxJob.RetryMode = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobRetryMode) 0;
		faxJob.SendReceiveTime = SWConfigDataClientLib.Proxies.ComplexDataTypes.SDateTime.NowUTC;
		faxJob.Status = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobStatus) 0;
		faxJob.StatusString = "";
		faxJob.ScheduledTime = SWConfigDataClientLib.Proxies.ComplexDataTypes.SDateTime.NowUTC;
		faxJob.ChannelID = 0;
		faxJob.TotalTries = 0;
		faxJob.TotalTime = 0;
		faxJob.LastTime = 0;
		faxJob.Pages = 0;
		faxJob.PageDelivered = 0;
		faxJob.LastFaxRate = 0;
		faxJob.CallingNumber = "";
		faxJob.CalledNumber = "";
		faxJob.SenderName = "";
		faxJob.SenderOrganization = "";
		faxJob.SenderDepartment = "";
		faxJob.SenderEmail = "";
		faxJob.SenderAddress = "";
		faxJob.SenderFaxNumber = "";
		faxJob.SenderVoiceNumber = "";
		faxJob.SenderStationID = "";
		faxJob.RecipientName = "";
		faxJob.RecipientOrganization = "";
		faxJob.RecipientDepartment = "";
		faxJob.RecipientEmail = "";
		faxJob.RecipientAddress = "";
		faxJob.RecipientFaxNumber = "";
		faxJob.RecipientVoiceNumber = "";
		faxJob.RecipientStationID = "";
		faxJob.HeaderTime = SWConfigDataClientLib.Proxies.ComplexDataTypes.SDateTime.NowUTC;
		faxJob.FaxResolution = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobFaxResolution) 0;
		faxJob.LetterHeadFirst = "";
		faxJob.LetterHeadFollowing = "";
		faxJob.KeepSent = false;
		faxJob.KeepFailed = false;
		faxJob.SucceedConfirmationToEmailEnabled = false;
		faxJob.SucceedConfirmationToEmailMode = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationMode) 0;
		faxJob.SucceedConfirmationToEmailAttachmentFormat = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationToEmailAttachmentFormat) 0;
		faxJob.FailedNotificationToEmailEnabled = false;
		faxJob.FailedNotificationToEmailMode = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationMode) 0;
		faxJob.FailedNotificationToEmailAttachmentFormat = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationToEmailAttachmentFormat) 0;
		faxJob.SucceedConfirmationToPrinterEnabled = false;
		faxJob.SucceedConfirmationToPrinterMode = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationMode) 0;
		faxJob.SucceedConfirmationPrinterName = "";
		faxJob.SucceedConfirmationPrinterGateway = "";
		faxJob.FailedNotificationToPrinterEnabled = false;
		faxJob.FailedNotificationToPrinterMode = (SWConfigDataClientLib.Proxies.FaxJobs.EFaxJobConfirmationMode) 0;
		faxJob.FailedNotificationPrinterName = "";
		faxJob.FailedNotificationPrinterGateway = "";
		return faxJob;
	}
}
}
