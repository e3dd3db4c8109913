/*
 * Turns a user's settings record, held in unmanaged HGlobal memory, into a flat BLOB and back, and
 * frees it. Each record struct lists its fields once in Transfer. That one list drives three
 * passes: BlobWriter appends the fields, BlobReader fills them from a BLOB, and
 * BlobTransfer.Release frees the strings and arrays they own. NativeString and NativeArray hold
 * their blocks through NativeMemory. Copying one of these structs copies only the pointer, so two
 * copies must never both be released. SClPrivateUserAttributes.GetBLOB and SetBLOB wrap a pass
 * with the leading size field and check that field on input.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace IpPbxBLOB
{
	// The native record behind UserSettings (its C++ class is not in the code), written from what
	// LoadSettings, SaveSettings and GetSizeOfBLOB use: unmanaged structs in HGlobal memory, wide
	// strings with Assign/GetBuffer and arrays with Resize/Size/indexer.
	//
	// BLOB layout (little-endian), in the order LoadSettings reads the record:
	//   int32 total size of the BLOB in bytes, this field included;
	//   then each field of SClPrivateUserAttributes.Transfer in turn, where
	//   int    = 4 bytes,
	//   string = int32 character count n, then n UTF-16 code units (no terminator),
	//   list   = int32 element count n, then n elements, each laid out by its own Transfer.
	// A list's count is also its count field (nLineKeys, nProgKeys ...), so it is stored once.

	/// <summary>
	/// A native record that is laid out in the BLOB field by field.
	/// </summary>
	public interface IBlobRecord
	{
		/// <summary>
		/// Must visit every field in BLOB order, with the same calls on every pass; adding,
		/// removing or moving a call changes the layout for every stored BLOB.
		/// </summary>
		void Transfer(BlobTransfer io);
	}

	/// <summary>
	/// One pass over a record's fields: write them to a BLOB, read them from one, or release them.
	/// </summary>
	public abstract class BlobTransfer
	{
		/// <summary>
		/// The release pass keeps no state, so one shared instance serves NativeArray.Resize and
		/// SClPrivateUserAttributes.Delete.
		/// </summary>
		public static readonly BlobTransfer Release = new BlobRelease();

		public abstract void Int(ref int value);

		public abstract void Str(ref NativeString value);

		/// <summary>
		/// The unmanaged constraint lets elements live in raw HGlobal blocks, and IBlobRecord lets
		/// the pass recurse into each element.
		/// </summary>
		public abstract void List<T>(ref NativeArray<T> list) where T : unmanaged, IBlobRecord;

		private sealed class BlobRelease : BlobTransfer
		{
			/// <summary>
			/// Plain ints own no memory, so releasing leaves them as they are.
			/// </summary>
			public override void Int(ref int value)
			{
			}

			public override void Str(ref NativeString value)
			{
				value.Release();
			}

			public override void List<T>(ref NativeArray<T> list)
			{
				// Resize(0) releases every element, recursing into its strings and lists, then
				// frees the block and leaves the array empty.
				list.Resize(0);
			}
		}
	}

	internal sealed class BlobWriter : BlobTransfer
	{
		private readonly BinaryWriter m_Writer;

		public BlobWriter(BinaryWriter writer)
		{
			m_Writer = writer;
		}

		public override void Int(ref int value)
		{
			m_Writer.Write(value);
		}

		public override unsafe void Str(ref NativeString value)
		{
			// GetBuffer turns an unset string into an allocated empty one, so the writer never
			// sees null and stores a count of 0 for it; for "ab" it writes 2, then 0x0061 and
			// 0x0062, eight bytes in all.
			char* s = value.GetBuffer();
			int n = NativeString.Length(s);
			m_Writer.Write(n);
			for (int i = 0; i < n; i++)
			{
				m_Writer.Write((ushort) s[i]);
			}
		}

		public override void List<T>(ref NativeArray<T> list)
		{
			// The count goes first so the reader can size the array before it reads any element.
			m_Writer.Write(list.Size());
			for (int i = 0; i < list.Size(); i++)
			{
				// The indexer returns a ref, so each element is transferred in place and not as a
				// copy.
				list[i].Transfer(this);
			}
		}
	}

	internal sealed class BlobReader : BlobTransfer
	{
		private readonly BinaryReader m_Reader;

		public BlobReader(BinaryReader reader)
		{
			m_Reader = reader;
		}

		/// <summary>
		/// Reads a count and rejects one that is negative or larger than the bytes left could hold.
		/// </summary>
		private int ReadCount(int minBytesEach)
		{
			int n = m_Reader.ReadInt32();
			long left = m_Reader.BaseStream.Length - m_Reader.BaseStream.Position;
			// The check runs before any allocation; with 10 bytes left and minBytesEach 2, counts
			// up to 5 pass and 6 throws.
			if (n < 0 || n > left / minBytesEach)
			{
				// The position has already moved past the count, so subtracting 4 reports where
				// the count itself starts.
				throw new InvalidDataException(string.Format("Invalid count {0} at BLOB offset {1}.", n, m_Reader.BaseStream.Position - 4));
			}
			return n;
		}

		public override void Int(ref int value)
		{
			value = m_Reader.ReadInt32();
		}

		public override unsafe void Str(ref NativeString value)
		{
			// Each UTF-16 unit needs two bytes, which bounds the count.
			int n = ReadCount(2);
			// One unit more than n, zero-filled by Alloc, so s[n] is the terminator that Assign
			// looks for; the long multiply keeps the size from overflowing int.
			char* s = (char*) NativeMemory.Alloc((n + 1) * 2L);
			for (int i = 0; i < n; i++)
			{
				s[i] = (char) m_Reader.ReadUInt16();
			}
			// Assign copies up to the first zero unit, so a string read with an embedded zero
			// keeps only the part before it; the temporary block is freed because the record now
			// holds its own copy.
			value.Assign(s);
			NativeMemory.Free(s);
		}

		/// <summary>
		/// On a record that already has content, Resize keeps the leading elements and the loop
		/// overwrites them field by field, Assign releasing each old string buffer, while surplus
		/// elements are released; SetBLOB therefore replaces content without leaving old blocks
		/// allocated.
		/// </summary>
		public override void List<T>(ref NativeArray<T> list)
		{
			// Every element holds at least one int or count, so 4 bytes each.
			list.Resize(ReadCount(4));
			for (int i = 0; i < list.Size(); i++)
			{
				list[i].Transfer(this);
			}
		}
	}

	internal static unsafe class NativeMemory
	{
		/// <summary>
		/// Zero-filled HGlobal block.
		/// </summary>
		public static void* Alloc(long bytes)
		{
			// AllocHGlobal leaves the memory uncleared, so the loop zeroes it; all-zero bytes are
			// an empty NativeString and an empty NativeArray, which New relies on.
			byte* p = (byte*) Marshal.AllocHGlobal(new IntPtr(bytes)).ToPointer();
			for (long i = 0; i < bytes; i++)
			{
				p[i] = 0;
			}
			return p;
		}

		public static void Free(void* p)
		{
			// Accepting null lets owners free unset pointers without checking them first.
			if (p != null)
			{
				Marshal.FreeHGlobal(new IntPtr(p));
			}
		}
	}

	/// <summary>
	/// Null-terminated wide string owned by the record. Assign copies the characters (a null
	/// pointer gives an empty string); GetBuffer never returns null.
	/// </summary>
	public unsafe struct NativeString
	{
		/// <summary>
		/// Stays null until the first GetBuffer or Assign; null and an allocated empty string both
		/// have length 0.
		/// </summary>
		private char* m_pBuffer;

		internal static int Length(char* s)
		{
			int n = 0;
			// A null pointer counts as length 0, so Assign(null) gives an empty string.
			while (s != null && s[n] != '\0')
			{
				n++;
			}
			return n;
		}

		public void Assign(char* s)
		{
			int n = Length(s);
			// The new block is filled before Release frees the old one, so assigning a string's
			// own buffer back to it still copies valid characters.
			char* buffer = (char*) NativeMemory.Alloc((n + 1) * 2L);
			for (int i = 0; i < n; i++)
			{
				buffer[i] = s[i];
			}
			Release();
			m_pBuffer = buffer;
		}

		public char* GetBuffer()
		{
			if (m_pBuffer == null)
			{
				// Two zeroed bytes hold only the terminator: an empty string that stays owned
				// until Release.
				m_pBuffer = (char*) NativeMemory.Alloc(2);
			}
			return m_pBuffer;
		}

		public void Release()
		{
			NativeMemory.Free(m_pBuffer);
			// Setting the pointer back to null makes a second Release do nothing.
			m_pBuffer = null;
		}
	}

	/// <summary>
	/// Growable array of native records. Resize keeps the leading elements, zero-fills new ones and
	/// releases dropped ones; the indexer checks its bounds.
	/// </summary>
	public unsafe struct NativeArray<T> where T : unmanaged, IBlobRecord
	{
		/// <summary>
		/// m_pData is null exactly when m_nSize is 0, because Resize never allocates for size 0.
		/// </summary>
		private T* m_pData;
		private int m_nSize;

		public int Size()
		{
			return m_nSize;
		}

		public ref T this[int index]
		{
			get
			{
				// The uint cast turns negative indexes into large values, so one comparison
				// rejects both ends.
				if ((uint) index >= (uint) m_nSize)
				{
					throw new IndexOutOfRangeException();
				}
				return ref m_pData[index];
			}
		}

		public void Resize(int size)
		{
			if (size < 0)
			{
				throw new ArgumentOutOfRangeException("size");
			}
			// Returning early leaves the elements and the block unchanged; this also makes
			// Resize(0) on an empty array do nothing.
			if (size == m_nSize)
			{
				return;
			}
			// The long cast keeps size * sizeof(T) from overflowing int, and Alloc's zero fill
			// makes every element past the kept ones start empty.
			T* data = size == 0 ? null : (T*) NativeMemory.Alloc((long) size * sizeof(T));
			int keep = Math.Min(size, m_nSize);
			for (int i = 0; i < keep; i++)
			{
				// Elements move bitwise and the new block takes over what they own, so only
				// dropped elements are released; resizing from 3 to 1 copies element 0, releases
				// elements 1 and 2, then frees the old block.
				data[i] = m_pData[i];
			}
			for (int i = keep; i < m_nSize; i++)
			{
				m_pData[i].Transfer(BlobTransfer.Release);
			}
			NativeMemory.Free(m_pData);
			m_pData = data;
			m_nSize = size;
		}
	}

	public struct SClLineKey : IBlobRecord
	{
		public int HideDialNumber;
		public NativeString Title;
		public NativeString ExtensionInComing;
		public NativeString ExtensionOutGoing;
		public int EnableWrapUpTime;
		public int WrapUpTimeout;
		public int LineDisabled;
		public int DefaultLine;
		public int ExtOutByAdmin;

		/// <summary>
		/// The BLOB layout of a line key is one int, three strings and five ints, in this order.
		/// </summary>
		public void Transfer(BlobTransfer io)
		{
			io.Int(ref HideDialNumber);
			io.Str(ref Title);
			io.Str(ref ExtensionInComing);
			io.Str(ref ExtensionOutGoing);
			io.Int(ref EnableWrapUpTime);
			io.Int(ref WrapUpTimeout);
			io.Int(ref LineDisabled);
			io.Int(ref DefaultLine);
			io.Int(ref ExtOutByAdmin);
		}
	}

	public struct SClNameKey : IBlobRecord
	{
		public NativeString DialNumber;
		public int DeleteBeforeDial;
		public int DialImmediately;
		public int DirectCall;
		public NativeString Title;
		public NativeString UserBitmap;
		public int Alt;
		public int Ctrl;
		public int Shift;
		public int Command;
		public int ScanCode;
		public int Key;

		public void Transfer(BlobTransfer io)
		{
			io.Str(ref DialNumber);
			io.Int(ref DeleteBeforeDial);
			io.Int(ref DialImmediately);
			io.Int(ref DirectCall);
			io.Str(ref Title);
			io.Str(ref UserBitmap);
			io.Int(ref Alt);
			io.Int(ref Ctrl);
			io.Int(ref Shift);
			io.Int(ref Command);
			io.Int(ref ScanCode);
			io.Int(ref Key);
		}
	}

	public struct SClHistoryEntry : IBlobRecord
	{
		public NativeString DialNumber;

		public void Transfer(BlobTransfer io)
		{
			// A history entry is one string, so the smallest entry is its 4-byte count, which
			// matches the 4 bytes per element that BlobReader.List assumes.
			io.Str(ref DialNumber);
		}
	}

	public struct SClUrlKey : IBlobRecord
	{
		public NativeString CommandLine;
		public NativeString CurrentDirectory;
		public NativeString Title;
		public NativeString UserBitmap;

		public void Transfer(BlobTransfer io)
		{
			io.Str(ref CommandLine);
			io.Str(ref CurrentDirectory);
			io.Str(ref Title);
			io.Str(ref UserBitmap);
		}
	}

	public struct SClTab : IBlobRecord
	{
		public NativeString Title;
		public int GroupID;
		public int PageNumber;

		public void Transfer(BlobTransfer io)
		{
			io.Str(ref Title);
			io.Int(ref GroupID);
			io.Int(ref PageNumber);
		}
	}

	public struct SClCallbackItem : IBlobRecord
	{
		public int ItemId;
		public int Year;
		public int Month;
		public int Day;
		public int Hour;
		public int Minute;
		public int Second;
		public NativeString PeersNumber;
		public NativeString PeersName;
		public int PeerUserId;
		public NativeString OwnExtension;
		public int Signaled;
		public int OwnLine;

		public void Transfer(BlobTransfer io)
		{
			io.Int(ref ItemId);
			io.Int(ref Year);
			io.Int(ref Month);
			io.Int(ref Day);
			io.Int(ref Hour);
			io.Int(ref Minute);
			io.Int(ref Second);
			io.Str(ref PeersNumber);
			io.Str(ref PeersName);
			io.Int(ref PeerUserId);
			io.Str(ref OwnExtension);
			io.Int(ref Signaled);
			io.Int(ref OwnLine);
		}
	}

	public struct SClProgKey : IBlobRecord
	{
		public int ItspKeyCode;
		public int SortOfKey;
		public int Mapping;

		public void Transfer(BlobTransfer io)
		{
			io.Int(ref ItspKeyCode);
			io.Int(ref SortOfKey);
			io.Int(ref Mapping);
		}

		// A slot of the native key array is never empty, so comparing one with null gives false.
		public static bool operator ==(SClProgKey a, SClProgKey b)
		{
			// Two keys are equal when all three ints match; Equals and GetHashCode use the same
			// fields, so they agree.
			return a.ItspKeyCode == b.ItspKeyCode && a.SortOfKey == b.SortOfKey && a.Mapping == b.Mapping;
		}

		public static bool operator !=(SClProgKey a, SClProgKey b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is SClProgKey && this == (SClProgKey) obj;
		}

		public override int GetHashCode()
		{
			// The shifts spread the three fields across the hash; for 1, 2 and 3 the result is 1 ^
			// 512 ^ 196608 = 197121.
			return ItspKeyCode ^ (SortOfKey << 8) ^ (Mapping << 16);
		}
	}

	public struct SClPhoneSettings : IBlobRecord
	{
		public NativeString PhoneType;
		public int nProgKeys;
		public NativeArray<SClProgKey> pProgKeys;
		public int RingingToneInternal;
		public int VolumeOfRingingToneInternal;
		public int RingingToneExternal;
		public int VolumeOfRingingToneExternal;
		public int VolumeOfHandsfreeSpeaker;
		public int VolumeOfHandsetSpeaker;
		public int VolumeOfHeadsetSpeaker;
		public int VolumeOfHandsfreeMicrophone;
		public int LcdContrastValue;
		public int LabelContrastValue;
		public int OptionLabelContrastValue1;
		public int OptionLabelContrastValue2;
		public int OptionLabelContrastValue3;
		public int OptionLabelContrastValue4;
		public int SelfLabelingFlags;

		public void Transfer(BlobTransfer io)
		{
			io.Str(ref PhoneType);
			io.List(ref pProgKeys);
			// The count is taken from the list after the list is transferred, so after a read it
			// matches what was read and after a release it is 0.
			nProgKeys = pProgKeys.Size();
			io.Int(ref RingingToneInternal);
			io.Int(ref VolumeOfRingingToneInternal);
			io.Int(ref RingingToneExternal);
			io.Int(ref VolumeOfRingingToneExternal);
			io.Int(ref VolumeOfHandsfreeSpeaker);
			io.Int(ref VolumeOfHandsetSpeaker);
			io.Int(ref VolumeOfHeadsetSpeaker);
			io.Int(ref VolumeOfHandsfreeMicrophone);
			io.Int(ref LcdContrastValue);
			io.Int(ref LabelContrastValue);
			io.Int(ref OptionLabelContrastValue1);
			io.Int(ref OptionLabelContrastValue2);
			io.Int(ref OptionLabelContrastValue3);
			io.Int(ref OptionLabelContrastValue4);
			io.Int(ref SelfLabelingFlags);
		}
	}

	public struct SClHotKey : IBlobRecord
	{
		public int Ctrl;
		public int Shift;
		public int Alt;
		public int Key;
		public int ScanCode;
		public int Command;

		public void Transfer(BlobTransfer io)
		{
			io.Int(ref Ctrl);
			io.Int(ref Shift);
			io.Int(ref Alt);
			io.Int(ref Key);
			io.Int(ref ScanCode);
			io.Int(ref Command);
		}
	}

	public struct SClRingingSoundSetting : IBlobRecord
	{
		public NativeString Name;
		public NativeString Number;
		public NativeString FileName;
		public int RingingInterval;
		public int SWWaveEndpoingRingingLevel;

		public void Transfer(BlobTransfer io)
		{
			io.Str(ref Name);
			io.Str(ref Number);
			io.Str(ref FileName);
			io.Int(ref RingingInterval);
			io.Int(ref SWWaveEndpoingRingingLevel);
		}
	}

	public struct SClSpecialRelation : IBlobRecord
	{
		public int PartnerUserId;
		public int RelationType;

		public void Transfer(BlobTransfer io)
		{
			io.Int(ref PartnerUserId);
			io.Int(ref RelationType);
		}
	}

	/// <summary>
	/// A user's client settings as the native side holds them. New() gives an all-zero record (no
	/// keys, empty strings, zero timestamps); Delete releases what it owns and, with bit 1 set,
	/// the record itself.
	/// </summary>
	public unsafe struct SClPrivateUserAttributes : IBlobRecord
	{
		/// <summary>
		/// Each n field mirrors the Size of the array that follows it; Transfer refreshes it but
		/// never writes or reads it on its own.
		/// </summary>
		public int nLineKeys;
		public NativeArray<SClLineKey> pLineKeys;
		public int nNameKeys;
		public NativeArray<SClNameKey> pNameKeys;

		public int bPhoneControl;
		public int bDefaultForwardImmediately;
		public NativeString DefaultForwardImmediatelyDialNumber;
		public int bDefaultForwardImmediatelyToVoicemail;
		public int bTemporaryForwardImmediately;
		public NativeString TemporaryForwardImmediatelyDialNumber;
		public int bTemporaryForwardImmediatelyToVoicemail;
		public int bForwardDelayed;
		public int ForwardDelayedTimeout;
		public NativeString ForwardDelayedDialnumber;
		public int bForwardDelayedToVoicemail;
		public int bForwardOnBusy;
		public NativeString ForwardOnBusyDialnumber;
		public int bForwardOnBusyToVoicemail;
		public int bAlwaysAutoredial;
		public int AutoredialTimeout;
		public int nRedirectionHistory;
		public NativeArray<SClHistoryEntry> pRedirectionHistory;

		public int bRecordAllCalls;
		public int bRecordingEnabled;
		public int bStoreCallbackToSeparateFile;
		public NativeString RecordedCallsFolder;
		public int bAppSharingAllowed;
		public int bAppSharingEnabled;
		public int bUseVanityNumbers;
		public int bEditSkinModeAllowed;
		public int bSkinChangeAllowed;
		public int bMaximizeOnSecondCall;
		public int bDontShowEnterEditDlg;
		public int bMinimizeToTrayIcon;
		public int bCallNotificationInTray;
		public int bCallNotificationInTrayN;
		public int bMinimizeWhenInactive;
		public int bAlwaysOnTop;
		public int bPopUpOnIncomingCall;
		public int bPopUpWhenActive;
		public int bAcceptCallsWithReturn;
		public int bEnableNumLock;
		public int bTransferViaHookOn;
		public int DefaultCheckVoicemail;
		public NativeString szSkinName;
		public NativeString szRingingSoundInternal;
		public NativeString szRingingSoundExternal;
		public int nRingingInternalInterval;
		public int nRingingExternalInterval;
		public int nRingingInternalLevel;
		public int nRingingExternalLevel;
		public int bNotification;
		public int bEnableKnockingSound;
		public int CtiRingingMode;
		public int bUsePhoneHeadset;
		public int bEnableCallRoutingManager;
		public int bEnableGraphicalScriptEditor;
		public int bEnableMobileExtensionUse;
		public int bEnableLocalSettings;
		public int bEnableSoundWizard;
		public int bEnableUserProfile;
		public int bEnableForwardings;
		public int bEnableEditGlobalPhonebook;
		public int UserDefinedEncryptionAllowed;
		public int UserVideoAllowed;
		public int bUseIMClientAllowed;
		public int bUploadOwnUserPictureAllowed;
		public int bChangeOwnUserPictureAllowed;
		public int bChangeLineNumbers;
		public int CtiMasterLastIP;
		public int CtiSlaveLastIP;

		public int nUrlKeys;
		public NativeArray<SClUrlKey> pUrlKeys;
		public int nTabs;
		public NativeArray<SClTab> Tabs;
		/// <summary>
		/// pCallbackItems and pRingingSoundSettings have no count field, so their length exists
		/// only as the array's Size.
		/// </summary>
		public NativeArray<SClCallbackItem> pCallbackItems;
		public int nPhoneSettings;
		public NativeArray<SClPhoneSettings> pPhoneSettings;
		public int nHotKeys;
		public NativeArray<SClHotKey> pHotKeys;
		public NativeArray<SClRingingSoundSetting> pRingingSoundSettings;
		public int nSpecialRelation;
		public NativeArray<SClSpecialRelation> pSpecialRelation;

		public int LatestCallerTimeYear;
		public int LatestCallerTimeMonth;
		public int LatestCallerDate;
		public int LatestCallerHour;
		public int LatestCallerMinute;
		public int LatestCallerSecond;
		public int LatestCallbackRequestYear;
		public int LatestCallbackRequestMonth;
		public int LatestCallbackRequestDate;
		public int LatestCallbackRequestHour;
		public int LatestCallbackRequestMinute;
		public int LatestCallbackRequestSecond;

		public static SClPrivateUserAttributes* New()
		{
			// The record lives in HGlobal memory outside the garbage collector, so the block from
			// New is freed only through Delete with bit 1 set.
			return (SClPrivateUserAttributes*) NativeMemory.Alloc(sizeof(SClPrivateUserAttributes));
		}

		public void Delete(uint flags)
		{
			// The release pass runs through every field in Transfer order: it frees the strings
			// and nested arrays and sets each count field to 0.
			Transfer(BlobTransfer.Release);
			if ((flags & 1) != 0)
			{
				// fixed gives this record's address, which must be the block New returned, because
				// Free passes it straight to FreeHGlobal; the record must not be touched after
				// this.
				fixed (SClPrivateUserAttributes* self = &this)
				{
					NativeMemory.Free(self);
				}
			}
		}

		public uint GetSize()
		{
			// The size comes from a full serialization, so it costs as much as GetBLOB and equals
			// the length of its result.
			return (uint) GetBLOB().Length;
		}

		public byte[] GetBLOB()
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			// A placeholder for the size field, since the total is known only after every field
			// has been written.
			writer.Write(0);
			Transfer(new BlobWriter(writer));
			writer.Seek(0, SeekOrigin.Begin);
			// stream.Length includes the four-byte size field itself, which is the value SetBLOB
			// compares with the array length.
			writer.Write((int) stream.Length);
			writer.Flush();
			return stream.ToArray();
		}

		/// <summary>
		/// Replaces the record's content with the BLOB's. A BLOB whose size field does not match its
		/// length, or that ends early or late, throws InvalidDataException or EndOfStreamException.
		/// </summary>
		public void SetBLOB(byte[] blob)
		{
			if (blob == null)
			{
				throw new ArgumentNullException("blob");
			}
			BinaryReader reader = new BinaryReader(new MemoryStream(blob, false));
			// The length test runs first, so a BLOB shorter than 4 bytes is rejected before
			// ReadInt32 can reach the end.
			if (blob.Length < 4 || reader.ReadInt32() != blob.Length)
			{
				throw new InvalidDataException("The BLOB's size field does not match its length of " + blob.Length + " bytes.");
			}
			// If a read fails partway through, the fields read so far are already replaced and the
			// later ones keep their previous values.
			Transfer(new BlobReader(reader));
			// Every byte must be consumed; the remainder in the message is the number of bytes
			// after the last field.
			if (reader.BaseStream.Position != blob.Length)
			{
				throw new InvalidDataException("The BLOB has " + (blob.Length - reader.BaseStream.Position) + " bytes past its last field.");
			}
		}

		public void Transfer(BlobTransfer io)
		{
			// The line keys come right after the size field, and each list in this method is
			// followed at once by the update of its count field.
			io.List(ref pLineKeys);
			nLineKeys = pLineKeys.Size();
			io.List(ref pNameKeys);
			nNameKeys = pNameKeys.Size();
			io.Int(ref bPhoneControl);
			io.Int(ref bDefaultForwardImmediately);
			io.Str(ref DefaultForwardImmediatelyDialNumber);
			io.Int(ref bDefaultForwardImmediatelyToVoicemail);
			io.Int(ref bTemporaryForwardImmediately);
			io.Str(ref TemporaryForwardImmediatelyDialNumber);
			io.Int(ref bTemporaryForwardImmediatelyToVoicemail);
			io.Int(ref bForwardDelayed);
			io.Int(ref ForwardDelayedTimeout);
			io.Str(ref ForwardDelayedDialnumber);
			io.Int(ref bForwardDelayedToVoicemail);
			io.Int(ref bForwardOnBusy);
			io.Str(ref ForwardOnBusyDialnumber);
			io.Int(ref bForwardOnBusyToVoicemail);
			io.Int(ref bAlwaysAutoredial);
			io.Int(ref AutoredialTimeout);
			io.List(ref pRedirectionHistory);
			nRedirectionHistory = pRedirectionHistory.Size();
			io.Int(ref bRecordAllCalls);
			io.Int(ref bRecordingEnabled);
			io.Int(ref bStoreCallbackToSeparateFile);
			io.Str(ref RecordedCallsFolder);
			io.Int(ref bAppSharingAllowed);
			io.Int(ref bAppSharingEnabled);
			io.Int(ref bUseVanityNumbers);
			io.Int(ref bEditSkinModeAllowed);
			io.Int(ref bSkinChangeAllowed);
			io.Int(ref bMaximizeOnSecondCall);
			io.Int(ref bDontShowEnterEditDlg);
			io.Int(ref bMinimizeToTrayIcon);
			io.Int(ref bCallNotificationInTray);
			io.Int(ref bCallNotificationInTrayN);
			io.Int(ref bMinimizeWhenInactive);
			io.Int(ref bAlwaysOnTop);
			io.Int(ref bPopUpOnIncomingCall);
			io.Int(ref bPopUpWhenActive);
			io.Int(ref bAcceptCallsWithReturn);
			io.Int(ref bEnableNumLock);
			io.Int(ref bTransferViaHookOn);
			io.Int(ref DefaultCheckVoicemail);
			io.Str(ref szSkinName);
			io.Str(ref szRingingSoundInternal);
			io.Str(ref szRingingSoundExternal);
			io.Int(ref nRingingInternalInterval);
			io.Int(ref nRingingExternalInterval);
			io.Int(ref nRingingInternalLevel);
			io.Int(ref nRingingExternalLevel);
			io.Int(ref bNotification);
			io.Int(ref bEnableKnockingSound);
			io.Int(ref CtiRingingMode);
			io.Int(ref bUsePhoneHeadset);
			io.Int(ref bEnableCallRoutingManager);
			io.Int(ref bEnableGraphicalScriptEditor);
			io.Int(ref bEnableMobileExtensionUse);
			io.Int(ref bEnableLocalSettings);
			io.Int(ref bEnableSoundWizard);
			io.Int(ref bEnableUserProfile);
			io.Int(ref bEnableForwardings);
			io.Int(ref bEnableEditGlobalPhonebook);
			io.Int(ref UserDefinedEncryptionAllowed);
			io.Int(ref UserVideoAllowed);
			io.Int(ref bUseIMClientAllowed);
			io.Int(ref bUploadOwnUserPictureAllowed);
			io.Int(ref bChangeOwnUserPictureAllowed);
			io.Int(ref bChangeLineNumbers);
			io.Int(ref CtiMasterLastIP);
			io.Int(ref CtiSlaveLastIP);
			io.List(ref pUrlKeys);
			nUrlKeys = pUrlKeys.Size();
			io.List(ref Tabs);
			nTabs = Tabs.Size();
			io.List(ref pCallbackItems);
			io.List(ref pPhoneSettings);
			nPhoneSettings = pPhoneSettings.Size();
			io.List(ref pHotKeys);
			nHotKeys = pHotKeys.Size();
			io.List(ref pRingingSoundSettings);
			io.List(ref pSpecialRelation);
			nSpecialRelation = pSpecialRelation.Size();
			io.Int(ref LatestCallerTimeYear);
			io.Int(ref LatestCallerTimeMonth);
			io.Int(ref LatestCallerDate);
			io.Int(ref LatestCallerHour);
			io.Int(ref LatestCallerMinute);
			io.Int(ref LatestCallerSecond);
			io.Int(ref LatestCallbackRequestYear);
			io.Int(ref LatestCallbackRequestMonth);
			io.Int(ref LatestCallbackRequestDate);
			io.Int(ref LatestCallbackRequestHour);
			io.Int(ref LatestCallbackRequestMinute);
			io.Int(ref LatestCallbackRequestSecond);
		}
	}
}
