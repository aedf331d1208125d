/*
 * Stores named ints, longs, floats, uints, bools, dates and strings in one binary file under the
 * persistent data folder. Key names are hidden behind MD5 hashes and int values behind a random
 * XOR key per write. Every Set writes the encoded value and a tag hash of it into in-memory
 * dictionaries and marks the file dirty; Save later writes all dictionaries to disk. Get decodes
 * the value, returns the caller's default when the tag does not match, and caches the result.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

public class ObfuscatedFile
{
	/// <summary>
	/// Overlays a long with two ints at byte offsets 0 and 4, so a long can be stored as two 32-bit
	/// entries and rebuilt bit for bit.
	/// </summary>
	[StructLayout( LayoutKind.Explicit, Pack=4, Size=8 )]
	struct IntLongUnion
	{
		[FieldOffset(0)] public long l;
		[FieldOffset(0)] public int i0;
		[FieldOffset(4)] public int i1;
	}

	/// <summary>
	/// Reinterprets the same 32 bits as int, float or uint; for example, 1.0f reads back as the int
	/// 1065353216.
	/// </summary>
	[StructLayout( LayoutKind.Explicit, Pack=4, Size=4 )]
	struct IntUnion
	{
		[FieldOffset(0)] public int i;
		[FieldOffset(0)] public float f;
		[FieldOffset(0)] public uint u;
	}

	/// <summary>
	/// Written as the first field of every saved file. The constructor reads that field into a
	/// local, so loading leaves this member unchanged.
	/// </summary>
	public int versionNumber;

	protected string _filePath;
	protected string _tempPath;
	/// <summary>
	/// Set by SetIntValue and SetStringValue; Save writes to disk only while it is true.
	/// </summary>
	protected bool _dirty;

	// save the loaded values
	protected Dictionary<string, int> _loadedInts;
	protected Dictionary<string, long> _loadedLongs;
	protected Dictionary<string, string> _loadedStrings;

	// save the file values
	protected Dictionary<string, int> _intValues;
	protected Dictionary<string, string> _stringValues;
	protected Dictionary<string, string> _hashValues;

	/// <summary>
	/// The value and tag dictionaries are filled from disk when the file exists and start empty
	/// otherwise; the three caches always start empty.
	/// </summary>
	public ObfuscatedFile( string name )
	{
		_loadedInts = new Dictionary<string, int>();
		_loadedLongs = new Dictionary<string, long>();
		_loadedStrings = new Dictionary<string, string>();

		// File names are the MD5 of the given name and of the name plus "_temp", so the same name
		// always reopens the same file.
		_filePath = Application.persistentDataPath + "/" + GRHash.GetHash( name ) + ".txt";
        _tempPath = Application.persistentDataPath + "/" + GRHash.GetHash( name + "_temp" ) + ".txt";

		FileInfo info = new FileInfo( _filePath );
		if ( !info.Exists ) {
			// file doesn't exist yet - init blank
			_intValues = new Dictionary<string,int>();
			_stringValues = new Dictionary<string, string>();
			_hashValues = new Dictionary<string, string>();
			return;
		}

		// The layout, in order, is an int version, a long of UTC ticks, then three sections. Each
		// section is an int count followed by that many length-prefixed key strings, each paired
		// with an int or a string. Dictionary.Add throws if a section repeats a key.
		using ( BinaryReader binReader = new BinaryReader( new FileStream( _filePath, FileMode.Open, FileAccess.Read ) ) )
		{
			int versionNumber = binReader.ReadInt32(); // not used

			long ticks = binReader.ReadInt64();	// not used

			// n ints
			int iCount = binReader.ReadInt32();
			_intValues = new Dictionary<string, int>( iCount );
			for ( int i = 0; i < iCount; ++i ) {
				string lhs = binReader.ReadString();
				int rhs = binReader.ReadInt32();

				_intValues.Add( lhs, rhs );
			}
			
			// n strings
			int sCount = binReader.ReadInt32();
			_stringValues = new Dictionary<string, string>( sCount );
			for ( int i = 0; i < sCount; ++i ) {
				string lhs = binReader.ReadString();
				string rhs = binReader.ReadString();

				_stringValues.Add( lhs, rhs );
			}

			// n hash values
			int hCount = binReader.ReadInt32();
			_hashValues = new Dictionary<string, string>( hCount );
			for ( int i = 0; i < hCount; ++i ) {
				string lhs = binReader.ReadString();
				string rhs = binReader.ReadString();
				
				_hashValues.Add( lhs, rhs );
			}
		}

	}

	/// <summary>
	/// Writes the whole file to the temp path first, then deletes the old file and moves the temp
	/// file into its place. A call with no change since the last write returns at once.
	/// </summary>
	public void Save()
	{
		if ( !_dirty ) {
			return;
		}

		_dirty = false;

		using ( BinaryWriter binWriter = 
		       new BinaryWriter( new FileStream ( _tempPath, FileMode.Create, FileAccess.Write) ) ) 
		{
			binWriter.Write( versionNumber );
			binWriter.Write( DateTime.UtcNow.Ticks );

			// save ints
			binWriter.Write( _intValues.Count );
			foreach ( KeyValuePair<string,int> kvp in _intValues ) {
				binWriter.Write( kvp.Key );
				binWriter.Write( kvp.Value );
			}

			// save strings
			binWriter.Write( _stringValues.Count );
			foreach ( KeyValuePair<string,string> kvp in _stringValues ) {
				binWriter.Write( kvp.Key );
				binWriter.Write( kvp.Value );
			}

			// save hash values
			binWriter.Write( _hashValues.Count );
			foreach ( KeyValuePair<string, string> kvp in _hashValues ) {
				binWriter.Write( kvp.Key );
				binWriter.Write( kvp.Value );
			}

		}

		FileInfo oldFile = new FileInfo( _filePath );
		if ( oldFile.Exists ) {
			oldFile.Delete();
		}
        
		FileInfo temp = new FileInfo ( _tempPath );
		temp.MoveTo( _filePath );
	}

	/// <summary>
	/// Once a key has been read or set, later reads return the cached value without consulting the
	/// file dictionaries.
	/// </summary>
	public string GetString( string key, string returnDefault )
	{
		//first see if we already loaded it (don't load twice)
		if ( _loadedStrings.ContainsKey( key ) ) {
			return _loadedStrings[key];
		}

		string val = GetStringValue( key, returnDefault );
		// A value equal to the default skips the tag check. Otherwise, a missing or mismatched tag
		// makes the read return the default.
		if ( val != returnDefault && !CheckHashValue( key, val ) ) {
			val = returnDefault;
		}

		_loadedStrings.Add( key, val );
		return val;
	}

	public void SetString( string key, string val )
	{
		// Setting the value already cached returns early, without marking the file dirty or
		// writing a new XOR key.
		bool already = _loadedStrings.ContainsKey( key );
		if ( already ) {
			if ( _loadedStrings[key] == val ) {
				return;
			}
		}

		SetStringValue( key, val );
		SetHashValue( key, val );

		if ( already ) {
			_loadedStrings[key] = val;
		} else {
			_loadedStrings.Add( key, val );
		}
	}
	

	public int GetInt(string key, int returnDefault = 0 )
	{
		if ( _loadedInts.ContainsKey( key ) ) {
			return _loadedInts[key];
		}

		int val = GetIntValue( key, returnDefault );
		// Int tags hash the decimal text of the value, so SetInt(k, 42) tags the text "42".
		if ( val != returnDefault && !CheckHashValue( key, "" + val ) ) {
			val = returnDefault;
		}

		_loadedInts.Add( key, val );
		return val;
	}

	public void SetInt( string key, int val )
	{
		bool already = _loadedInts.ContainsKey( key );
		if ( already ) {
			if ( _loadedInts[key] == val ) {
				return;
			}
		}

		SetIntValue( key, val );
		SetHashValue( key, "" + val );

		if ( already ) {
			_loadedInts[key] = val;
		} else {
			_loadedInts.Add( key, val );
		}
	}

	public long GetLong( string key, long returnDefault = 0 )
	{
		if ( _loadedLongs.ContainsKey( key ) ) {
			return _loadedLongs[key];
		}

		// Starting from the default's bits means that a half missing from the file keeps the
		// default's half.
		IntLongUnion u = new IntLongUnion();
		u.l = returnDefault;
		u.i0 = GetIntValue( key + "_i0", u.i0 );
		u.i1 = GetIntValue( key + "_i1", u.i1 );

		long val = u.l;
		if ( val != returnDefault && !CheckHashValue( key, "" + val ) ) {
			val = returnDefault;
		}

		_loadedLongs.Add( key, val );
		return val;
	}

	public void SetLong( string key, long val )
	{
		bool already = _loadedLongs.ContainsKey( key );
		if ( already ) {
			if ( _loadedLongs[key] == val ) {
				return;
			}
		}

		// Each half is stored as its own int entry with its own XOR key, while the single tag
		// covers the decimal text of the whole long.
		IntLongUnion u = new IntLongUnion();
		u.l = val;
		SetIntValue( key + "_i0", u.i0 );
		SetIntValue( key + "_i1", u.i1 );

		SetHashValue( key, "" + val );

		if ( already ) {
			_loadedLongs[key] = val;
		} else {
			_loadedLongs.Add( key, val );
		}
	}

	/// <summary>
	/// Goes through GetInt under the same key, so the cache and tag check apply to the float's raw
	/// bits.
	/// </summary>
	public float GetFloat( string key, float returnDefault = 0 )
	{
		IntUnion u = new IntUnion();
		u.f = returnDefault;
		u.i = GetInt( key, u.i );
		return u.f;
	}

	public void SetFloat( string key, float val )
	{
		IntUnion u = new IntUnion();
		u.f = val;
		SetInt( key, u.i ); 
	}
	
	public uint GetUInt( string key, uint returnDefault = 0 )
	{
		IntUnion u = new IntUnion();
		u.u = returnDefault;
		u.i = GetInt( key, u.i );
		return u.u;
	}
	
	public void SetUInt( string key, uint val )
	{
		IntUnion u = new IntUnion();
		u.u = val;
		SetInt( key, u.i );	
	}

	public bool GetBool( string key, bool returnDefault = false )
	{
		int i = GetInt( key, returnDefault ? 1 : 0 );
		// Any stored int other than 1 reads as false.
		return i == 1 ? true : false;
	}
	
	public void SetBool( string key, bool val )
	{
		SetInt( key, val ? 1 : 0 );	
	}

	public System.DateTime GetDateTime( string key, DateTime returnDefault )
	{
		long val = GetLong( key, 0 );
		// No stored value, or a stored value of 0 ticks, returns the caller's default.
		if ( val == 0 ) {
			return returnDefault;
		}

		return new DateTime( val );
	}

	public void SetDateTime( string key, DateTime val )
	{
		SetLong( key, val.Ticks );
	}

	protected int GetIntValue( string key, int returnDefault )
	{
		// Both the value entry and its XOR-key entry must exist; otherwise the default is
		// returned.
		string hashKey = GRHash.GetHash( key );
		if ( !_intValues.ContainsKey( hashKey ) ) {
			return returnDefault;
		}

		string hashKeyXorKey = GRHash.GetHash( key + "_zK" );
		if ( !_intValues.ContainsKey( hashKeyXorKey ) ) {
			return returnDefault;
		}

		// For example, a stored 6 with an XOR key of 3 decodes to 5.
		int value = _intValues[hashKey];
		int xorKey = _intValues[hashKeyXorKey];
		
		
		return value ^ xorKey;	
	}

	protected void SetIntValue( string key, int val )
	{
		string hashKey = GRHash.GetHash(key);
		string hashKeyXorKey = GRHash.GetHash( key + "_zK" );

		// A new key from 0 to 99999998 is drawn on every write, so the stored int changes even
		// when the value does not. A key of 0 leaves the value as is.
		int xorKey = UnityEngine.Random.Range(0,99999999);
		int value = val ^ xorKey;

		if ( _intValues.ContainsKey(hashKey) ) {
			_intValues[hashKey] = value;
		} else {
			_intValues.Add( hashKey, value );
		}

		if ( _intValues.ContainsKey(hashKeyXorKey) ) {
			_intValues[hashKeyXorKey] = xorKey;
		} else {
			_intValues.Add( hashKeyXorKey, xorKey );
		}

		_dirty = true;
	}

	protected string GetStringValue( string key, string returnDefault )
	{
		string hashKey = GRHash.GetHash( key );
		if ( !_stringValues.ContainsKey( hashKey ) ) {
			return returnDefault;
		}

		return _stringValues[hashKey];
	}

	protected void SetStringValue( string key, string val )
	{
		string hashKey = GRHash.GetHash( key );
		
		if ( _stringValues.ContainsKey( hashKey) ) {
			_stringValues[hashKey] = val;
		} else {
			_stringValues.Add( hashKey, val );
		}

		_dirty = true;
	}

	protected void SetHashValue( string key, string val ) 
	{
		// Tags live under the hash of the key plus a fixed suffix, apart from the value entries.
		// This method does not set _dirty and relies on the Set call made just before it.
		string hashKey = GRHash.GetHash( key + "_deez" );
		if ( _hashValues.ContainsKey( hashKey ) ) {
			_hashValues[hashKey] = GRHash.GetHash( val + "_hashington" );
		} else {
			_hashValues.Add( hashKey, GRHash.GetHash( val + "_hashington" ) );
		}

	}

	protected bool CheckHashValue( string key, string val )
	{
		string hashKey = GRHash.GetHash( key + "_deez" );
		// A missing tag fails the check just as a wrong one does.
		if ( !_hashValues.ContainsKey( hashKey ) ) {
			// no value, cheater!
			return false;
		}

		string hashVal = GRHash.GetHash( val + "_hashington" );
		if ( hashVal != _hashValues[hashKey] ) {
			// validation failed, must have edited file
			return false;
		}

		return true;
	}
}
