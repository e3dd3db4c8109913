/*
 * Two small records are defined: one holds a command line, working directory, title, user bitmap
 * name and full path, and two int fields; the other holds a title, group ID and page number. In
 * each class, a default constructor sets strings to empty and ints to 0, and a copy constructor
 * routes through op_Assign, which copies every field from another instance. Dispose follows the
 * usual disposable pattern but releases nothing, because ReleaseManaged is empty.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

public class CUrlSetting : IDisposable
{
	/// <summary>
	/// Copies all seven fields from objother and returns true. Assigning an instance to itself
	/// returns false and changes nothing. A null objother passes the inequality test and then
	/// throws NullReferenceException on the first field read. Strings are immutable, so sharing
	/// them between copies is harmless.
	/// </summary>
	[SpecialName]
	[return: MarshalAs(UnmanagedType.U1)]
	public bool op_Assign(CUrlSetting objother)
	{
		bool result;
		if (this != objother)
		{
			this.m_szCommandLine = objother.m_szCommandLine;
			this.m_szCurrentDirectory = objother.m_szCurrentDirectory;
			this.m_szTitle = objother.m_szTitle;
			this.m_szUserBitmap = objother.m_szUserBitmap;
			this.m_szUserBitmapFullPath = objother.m_szUserBitmapFullPath;
			this.m_bUserBitmapChanged = objother.m_bUserBitmapChanged;
			this.m_bUserBitmapPathValidated = objother.m_bUserBitmapPathValidated;
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Fields start at their type defaults (null strings, 0 ints), and op_Assign then overwrites
	/// all of them. A new object can never equal objUrlSetting, so the copy always happens and the
	/// bool result can be ignored.
	/// </summary>
	public CUrlSetting(CUrlSetting objUrlSetting)
	{
		this.op_Assign(objUrlSetting);
	}

	/// <summary>
	/// Strings start as "" rather than null, so a default instance never hands out null text.
	/// </summary>
	public CUrlSetting()
	{
		this.UserBitmapChanged = 0;
		this.UserBitmapPathValidated = 0;
		this.CommandLine = "";
		this.CurrentDirectory = "";
		this.Title = "";
		this.UserBitmap = "";
		this.UserBitmapFullPath = "";
	}

	private void ReleaseManaged()
	{
	}

	public string CommandLine
	{
		get
		{
			return this.m_szCommandLine;
		}
		set
		{
			this.m_szCommandLine = value;
		}
	}

	public string CurrentDirectory
	{
		get
		{
			return this.m_szCurrentDirectory;
		}
		set
		{
			this.m_szCurrentDirectory = value;
		}
	}

	public string Title
	{
		get
		{
			return this.m_szTitle;
		}
		set
		{
			this.m_szTitle = value;
		}
	}

	public string UserBitmap
	{
		get
		{
			return this.m_szUserBitmap;
		}
		set
		{
			this.m_szUserBitmap = value;
		}
	}

	public int UserBitmapChanged
	{
		get
		{
			return this.m_bUserBitmapChanged;
		}
		set
		{
			this.m_bUserBitmapChanged = value;
		}
	}

	public string UserBitmapFullPath
	{
		get
		{
			return this.m_szUserBitmapFullPath;
		}
		set
		{
			this.m_szUserBitmapFullPath = value;
		}
	}

	public int UserBitmapPathValidated
	{
		get
		{
			return this.m_bUserBitmapPathValidated;
		}
		set
		{
			this.m_bUserBitmapPathValidated = value;
		}
	}

	/// <summary>
	/// Both paths reach ReleaseManaged, which is empty; there is no finalizer, so disposing is true on
	/// every call shown.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			this.ReleaseManaged();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}

	private string m_szCommandLine;

	private string m_szCurrentDirectory;

	private string m_szTitle;

	private string m_szUserBitmap;

	private int m_bUserBitmapChanged;

	private string m_szUserBitmapFullPath;

	private int m_bUserBitmapPathValidated;
}

public class CTab : IDisposable
{
	/// <summary>
	/// Follows the same rule as CUrlSetting.op_Assign over the three tab fields: it returns false
	/// only on self-assignment and throws on a null objother.
	/// </summary>
	[SpecialName]
	[return: MarshalAs(UnmanagedType.U1)]
	public bool op_Assign(CTab objother)
	{
		bool result;
		if (this != objother)
		{
			this.m_sTitle = objother.m_sTitle;
			this.m_GroupID = objother.m_GroupID;
			this.m_PageNumber = objother.m_PageNumber;
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// The copy always runs, because this new instance cannot be objTab.
	/// </summary>
	public CTab(CTab objTab)
	{
		this.op_Assign(objTab);
	}

	/// <summary>
	/// A default tab has an empty title, and its GroupID and PageNumber are 0.
	/// </summary>
	public CTab()
	{
		this.GroupID = 0;
		this.PageNumber = 0;
		this.Title = "";
	}

	private void ReleaseManaged()
	{
	}

	public string Title
	{
		get
		{
			return this.m_sTitle;
		}
		set
		{
			this.m_sTitle = value;
		}
	}

	public int GroupID
	{
		get
		{
			return this.m_GroupID;
		}
		set
		{
			this.m_GroupID = value;
		}
	}

	public int PageNumber
	{
		get
		{
			return this.m_PageNumber;
		}
		set
		{
			this.m_PageNumber = value;
		}
	}

	/// <summary>
	/// Like CUrlSetting, this releases nothing, because ReleaseManaged is empty.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			this.ReleaseManaged();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}

	private string m_sTitle;

	private int m_GroupID;

	private int m_PageNumber;
}
