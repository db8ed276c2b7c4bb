/*
 * Converts between a list of loosely typed values and a binary message. Each value becomes a
 * one-byte type tag, then big-endian bytes; strings, lists and tables also carry a 2-byte length
 * and a body. genBB puts a 2-byte packet id and a 2-byte payload length in front of the joined
 * items. The ArrayList constructors encode into BB, while the byte[] constructors decode through
 * _bb2al into AL, recursing for nested lists. Static maps, filled once by init, translate packet
 * ids to command names and back, and the string constructors depend on them.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;
using System.IO.Compression;

public class GE {
    /// <summary>
    /// Packet id; genBB writes it as the first two bytes of the message, high byte first.
    /// </summary>
    public short PID;
    /// <summary>
    /// After an ArrayList constructor this holds header plus payload; after a byte[] constructor it
    /// is exactly the array passed in, which _bb2al reads as payload with no header.
    /// </summary>
    public byte[] BB;
    /// <summary>
    /// The byte[] constructors append to this initialised list; the ArrayList constructors replace
    /// it with the caller's list, so later changes to that list show here but not in BB.
    /// </summary>
    public ArrayList AL = new ArrayList();
    /// <summary>
    /// Shared by every instance and thread, and empty until init runs.
    /// </summary>
    public static ConcurrentDictionary<int, string> PID2COM = new ConcurrentDictionary<int,string>();
    public static ConcurrentDictionary<string, short> COM2PID = new ConcurrentDictionary<string,short>();
    public GE(short pid, ArrayList al) {
        this.PID = pid;
        this.AL = al;
        this.genBB();
    }
    /// <summary>
    /// bb must start at the first tagged item, because _bb2al reads from offset 0 and skips no
    /// 4-byte header.
    /// </summary>
    public GE(short pid, byte[] bb) {
        this.PID = pid;
        this.BB = bb;
        this._bb2al(BB, AL);
    }
    /// <summary>
    /// com2pid throws KeyNotFoundException if spid is not a name registered by init.
    /// </summary>
    public GE(string spid, ArrayList al) {
        this.PID = com2pid(spid);
        this.AL = al;
        this.genBB();
    }
    public GE(string spid, byte[] bb) {
        this.PID = com2pid(spid);
        this.BB = bb;
        this._bb2al(BB, AL);
    }
    
    /// <summary>
    /// Must run before any name lookup or string constructor. The loop builds the reverse map from
    /// the forward one, so each name and id match both ways. Calling it again rewrites the same
    /// entries.
    /// </summary>
    public static void init() {
        PID2COM[1000] = "Ping";
		PID2COM[1001] = "Init";
		PID2COM[1002] = "Register";
		PID2COM[1003] = "Login";
		PID2COM[1004] = "Logout";
		PID2COM[1005] = "AfterLogin";
		PID2COM[1006] = "WorldEnter";
		PID2COM[1007] = "Lobby";
		PID2COM[1008] = "Currency";
		PID2COM[1010] = "Fighters";
		PID2COM[1011] = "AvatarShow";
		PID2COM[1012] = "AvatarBuy";
		PID2COM[1013] = "AvatarSwitch";
		PID2COM[1014] = "Skills";
		PID2COM[1015] = "Effect";
		PID2COM[1016] = "CoolDown";
		PID2COM[1017] = "Zegar";
		PID2COM[1018] = "WorldExit";
		PID2COM[1019] = "UIKilling";
		PID2COM[1020] = "Announce";
		PID2COM[1021] = "Wait";
		PID2COM[1031] = "FightStats";
		PID2COM[1032] = "EndGameDM";
		PID2COM[1033] = "InfoTDM";
		PID2COM[1034] = "EndGameTDM";
		PID2COM[1100] = "ShopTokens";
		PID2COM[1101] = "ShopTokensVerify";
		PID2COM[1102] = "ShopSets";
		PID2COM[1111] = "ProfileStats";
		PID2COM[1112] = "ProfileHistory";
		PID2COM[1113] = "ProfileRanking";
		PID2COM[2000] = "Anim";
		PID2COM[2001] = "Info";
		PID2COM[2002] = "Move";
		PID2COM[2003] = "Attack";
		PID2COM[2004] = "woInfo";
		PID2COM[2005] = "RemoveWO";
		PID2COM[2006] = "Respawn";
		PID2COM[2007] = "Spawn";
		PID2COM[2008] = "Heal";
		PID2COM[2009] = "RunFX";
        foreach(KeyValuePair<int, string> item in PID2COM) {
            int pid = item.Key;
            string strPid = item.Value;
            // The cast to short keeps every id set above, since all are below 32768.
            COM2PID[strPid] = (short) pid;
        }
    }
    
    /// <summary>
    /// Throws KeyNotFoundException for an id that init did not register.
    /// </summary>
    public static string pid2com(int pid) {
        return PID2COM[pid];
    }
    /// <summary>
    /// PID is a short but the map is keyed by int, so the id is widened before the lookup.
    /// </summary>
    public static string pid2com(short pid) {
        return pid2com((int)pid);
    }
    public static short com2pid(string com) {
        return COM2PID[com];
    }
    
    /// <summary>
    /// Encodes each element with getBBfromObj and joins the results in list order with no
    /// separators or count, so the decoder finds the next item only through each tag and length. An
    /// empty list gives an empty array.
    /// </summary>
    private byte[] _getBB(ArrayList al) {
		
        ArrayList byteArrays = new ArrayList();
		int size = 0;
		
		foreach (var o in al) {
			byte[] bytes = getBBfromObj(o);
			size += bytes.Length;
            byteArrays.Add(bytes);
		}
		
		// The sizes are summed first so the result is allocated once; then each piece is copied at
		// its running offset.
		byte[] realBB = new byte[size];
		int spos = 0;
		foreach (byte[] byteArray in byteArrays) {
			System.Array.Copy(byteArray, 0, realBB, spos, byteArray.Length);
			spos+= byteArray.Length;
		}
		
		return realBB;
		
	}
    /// <summary>
    /// Builds the message as a 2-byte id, a 2-byte payload length and the payload, with both header
    /// fields big-endian. Example: PID 1000 (0x03E8) with one Int32 5 gives payload 04 00 00 00 05
    /// and message 03 E8 00 05 04 00 00 00 05.
    /// </summary>
    protected void genBB() {
        byte[] data = _getBB(AL);
        int size = data.Length;
        byte[] cid = BitConverter.GetBytes(PID);
        // The length field is 16 bits wide, so it covers payloads up to 65535 bytes.
        byte[] dataSize = BitConverter.GetBytes((ushort)size);
		// BitConverter uses machine byte order, so on little-endian hosts the bytes are reversed
		// to put the high byte first.
		if (BitConverter.IsLittleEndian) {
            cid = ReverseBytes(cid);
			dataSize = ReverseBytes(dataSize);
		}
		int headerSize = 4;
        byte[] msg = new byte[headerSize + size];
        System.Array.Copy(cid, 0, msg, 0, 2);
        System.Array.Copy(dataSize, 0, msg, 2, 2);
        System.Array.Copy(data, 0, msg, headerSize, size);
        this.BB = msg;
    }
    /// <summary>
    /// Encodes one value as a tag byte, then a fixed-width big-endian value or a 2-byte big-endian
    /// length, then a body for variable-size types. A type matched by no case leaves all three
    /// parts empty and adds zero bytes. A null element throws at GetType.
    /// </summary>
    protected byte[] getBBfromObj(object ob) {
        TypeCode typeCode = Type.GetTypeCode(ob.GetType());
		byte[] body = new byte[0];
		byte[] tag = new byte[0];
        byte[] typeData = new byte[0];
        byte[] valueOrLength = new byte[0];
		switch (typeCode) {
			case TypeCode.Boolean: {
					// On little-endian hosts typeData[0] is the low byte, so the tag equals the
					// type code. Reversing a one-byte array changes nothing.
					typeData = BitConverter.GetBytes((short) 1);
                    
                    tag = new byte[1];
                    tag[0] = typeData[0];
                    
					// True is sent as the single byte 1 and false as 0.
					typeData = BitConverter.GetBytes((bool) ob ? (short) 1 : (short) 0);
					
                    valueOrLength = new byte[1];
                    valueOrLength[0] = typeData[0];
					if (BitConverter.IsLittleEndian) {
						tag = ReverseBytes(tag);
						valueOrLength = ReverseBytes(valueOrLength);
					}
				}
				break;
			case TypeCode.Byte:
			// Both byte types share tag 2 and are sent as the low byte of their Int16 value; the
			// decoder returns them as a short from 0 to 255.
			case TypeCode.SByte: {
					typeData = BitConverter.GetBytes((short) 2);
					
                    tag = new byte[1];
                    tag[0] = typeData[0];
                
					typeData = BitConverter.GetBytes(Convert.ToInt16(ob));
					
                    valueOrLength = new byte[1];
                    valueOrLength[0] = typeData[0];
					if (BitConverter.IsLittleEndian) {
						tag = ReverseBytes(tag);
						valueOrLength = ReverseBytes(valueOrLength);
					}
				}
				break;
			case TypeCode.Int16: {
					typeData = BitConverter.GetBytes((short) 3);
					
                    tag = new byte[1];
                    tag[0] = typeData[0];
                    
					// Multi-byte numbers are written big-endian at full width: 2 bytes here, 4 for
					// Int32 and Single, 8 for Int64 and Double.
					valueOrLength = BitConverter.GetBytes((short) ob);
					if (BitConverter.IsLittleEndian) {
						tag = ReverseBytes(tag);
						valueOrLength = ReverseBytes(valueOrLength);
					}
				}
				break;
			case TypeCode.Int32: {
					typeData = BitConverter.GetBytes((short) 4);
					
                    tag = new byte[1];
                    tag[0] = typeData[0];
                    
					valueOrLength = BitConverter.GetBytes((int) ob);
					if (BitConverter.IsLittleEndian) {
						tag = ReverseBytes(tag);
						valueOrLength = ReverseBytes(valueOrLength);
					}
				}
				break;
			case TypeCode.Single: {
					typeData = BitConverter.GetBytes((short) 5);
					
                    tag = new byte[1];
                    tag[0] = typeData[0];
                    
					valueOrLength = BitConverter.GetBytes((float) ob);
					if (BitConverter.IsLittleEndian) {
						tag = ReverseBytes(tag);
						valueOrLength = ReverseBytes(valueOrLength);
					}
				}
				break;
			case TypeCode.Int64: {
					typeData = BitConverter.GetBytes((short) 6);
					
                    tag = new byte[1];
                    tag[0] = typeData[0];
                    
					valueOrLength = BitConverter.GetBytes((long) ob);
					if (BitConverter.IsLittleEndian) {
						tag = ReverseBytes(tag);
						valueOrLength = ReverseBytes(valueOrLength);
					}
				}
				break;
			case TypeCode.Double: {
					typeData = BitConverter.GetBytes((short) 7);
					
                    tag = new byte[1];
                    tag[0] = typeData[0];
                    
					valueOrLength = BitConverter.GetBytes((double) ob);
					if (BitConverter.IsLittleEndian) {
						tag = ReverseBytes(tag);
						valueOrLength = ReverseBytes(valueOrLength);
					}
				}
				break;
			case TypeCode.String: {
					typeData = 		BitConverter.GetBytes((short) 11);
                    
                    tag = new byte[1];
                    tag[0] = typeData[0];

                    // Strings are UTF-8 and the length prefix counts bytes, not characters, so
                    // "hi" encodes as 0B 00 02 68 69.
                    body = System.Text.Encoding.UTF8.GetBytes((string) ob);
					
                    // The decoder reads this prefix as unsigned, so bodies of 0 to 65535 bytes
                    // round-trip.
                    valueOrLength = BitConverter.GetBytes((short) body.Length);
					if (BitConverter.IsLittleEndian) {
						tag = ReverseBytes(tag);
						valueOrLength = ReverseBytes(valueOrLength);
					}
				}
				break;
			default: {
                    // Lists and Hashtables have no TypeCode of their own and land here; any other
                    // object fails both checks.
                    Type atype = typeof(ArrayList);
                    Type htype = typeof(Hashtable);
                    if (atype.IsInstanceOfType(ob)) {
                        typeData = 		BitConverter.GetBytes((short) 12);
                    
                        tag = new byte[1];
                        tag[0] = typeData[0];
                        
                        // The nested list is encoded recursively, and its length counts the
                        // encoded bytes so _bb2al can cut out exactly this slice.
                        body = _getBB((ArrayList) ob);
                        valueOrLength = BitConverter.GetBytes((short) body.Length);
    				    if (BitConverter.IsLittleEndian) {
    					    tag = ReverseBytes(tag);
    					    valueOrLength = ReverseBytes(valueOrLength);
    				    }
                    } else if (htype.IsInstanceOfType(ob)) {
                        typeData = 		BitConverter.GetBytes((short) 0xD);
                        
                        tag = new byte[1];
                        tag[0] = typeData[0];
                        
                        MemoryStream ms = new MemoryStream();
                        BinaryFormatter bf = new BinaryFormatter();
                        // The receiver reads this body back with HashtableBinder checking each
                        // type in the stream.
                        bf.Serialize(ms, ob);
                        body = ms.GetBuffer();
                        
                        valueOrLength = BitConverter.GetBytes((short) body.Length);
    				    if (BitConverter.IsLittleEndian) {
    					    tag = ReverseBytes(tag);
    					    valueOrLength = ReverseBytes(valueOrLength);
    				    }
                    }
				}
				break;
		};
		
		
		// Empty parts are skipped, so an unmatched type yields a zero-length array.
		byte[] result = new byte[(tag.Length + valueOrLength.Length + body.Length)];
      
        if (tag.Length > 0) {
		    System.Array.Copy(tag, 0, result, 0, tag.Length);
        }
        if (valueOrLength.Length > 0) {
		    System.Array.Copy(valueOrLength, 0, result, tag.Length, valueOrLength.Length);
        }
		if (body.Length > 0) {
		    System.Array.Copy(body, 0, result, tag.Length +  valueOrLength.Length, body.Length);
        }
      
		return result;

	}
	/// <summary>
	/// Reads items until the array is used up and appends each decoded value to DATA in wire order.
	/// An unknown tag consumes only its own byte and adds nothing. If a length runs past the end,
	/// Array.Copy throws and reading stops; items already added stay in DATA.
	/// </summary>
	private void _bb2al(byte[] bytes, ArrayList DATA) {
        int offset = 0;
		while (offset < bytes.Length) {
			byte[] buffer = new byte[2];
			// The tag byte goes into index 1, the low byte of a big-endian short, so after the
			// reverse on little-endian hosts ToInt16 yields 0 to 255.
			System.Array.Copy(bytes, offset,  buffer, 1,  1);        
            ++offset;
            if (BitConverter.IsLittleEndian) {
                buffer = ReverseBytes(buffer);
            }
			short tag = BitConverter.ToInt16(buffer,0);
			switch (tag) {
				case 1: {
                        buffer = new byte[2];
						System.Array.Copy(bytes, offset,  buffer, 1,  1);
                        ++offset;
						if (BitConverter.IsLittleEndian) {
							buffer = ReverseBytes(buffer);
						}
						// Any byte other than 1 decodes as false.
						bool value = (BitConverter.ToInt16(buffer,0) == 1);
						DATA.Add(value);
					}
					break;
				case 2: {
                        buffer = new byte[2];
						System.Array.Copy(bytes, offset,  buffer, 1,  1);
                        ++offset;
						if (BitConverter.IsLittleEndian) {
							buffer = ReverseBytes(buffer);
						}
						// Tag 2 comes back as a short, not a byte.
						short value = BitConverter.ToInt16(buffer,0);
						DATA.Add(value);
					}
					break;
				case 3: {
                        buffer = new byte[2];
						System.Array.Copy(bytes, offset,  buffer, 0,  2);
                        offset += 2;
						if (BitConverter.IsLittleEndian) {
							buffer = ReverseBytes(buffer);
						}
						short value = BitConverter.ToInt16(buffer,0);
						DATA.Add(value);
					}
					break;
				case 4: {
                        buffer = new byte[4];
						System.Array.Copy(bytes, offset,  buffer, 0,  4);
                        offset += 4;
						if (BitConverter.IsLittleEndian) {
							buffer = ReverseBytes(buffer);
						}
						int value = BitConverter.ToInt32(buffer,0);
						DATA.Add(value);
					}
					break;
				case 5: {
                        buffer = new byte[4];
						System.Array.Copy(bytes, offset,  buffer, 0,  4);
                        offset += 4;
						if (BitConverter.IsLittleEndian) {
							buffer = ReverseBytes(buffer);
						}
						float value = BitConverter.ToSingle(buffer,0);
						DATA.Add(value);
					}
					break;
				case 6: {
                        buffer = new byte[8];
						System.Array.Copy(bytes, offset,  buffer, 0,  8);
                        offset += 8;
						if (BitConverter.IsLittleEndian) {
							buffer = ReverseBytes(buffer);
						}
						long value = BitConverter.ToInt64(buffer,0);
						DATA.Add(value);
					}
					break;
				case 7: {
                        buffer = new byte[8];
						System.Array.Copy(bytes, offset,  buffer, 0,  8);
                        offset += 8;
						if (BitConverter.IsLittleEndian) {
							buffer = ReverseBytes(buffer);
						}
						double value = BitConverter.ToDouble(buffer,0);
						DATA.Add(value);
					}
					break;
				case 11: {
						buffer = new byte[2];
						System.Array.Copy(bytes, offset,  buffer, 0,  2);
                        offset += 2;
						if (BitConverter.IsLittleEndian) {
							buffer = ReverseBytes(buffer);
						}
						// The length is read unsigned, giving 0 to 65535 bytes; a length of 0
						// yields an empty string.
						int slen = BitConverter.ToUInt16(buffer,0);
                        buffer = new byte[slen];
                        System.Array.Copy(bytes, offset,  buffer, 0,  slen);
                        offset += slen;
                        string value = System.Text.Encoding.UTF8.GetString(buffer);
						DATA.Add(value);
					}
					break;
				case 12: {
						byte[] lengthBytes = new byte[2];
						System.Array.Copy(bytes, offset,  lengthBytes, 0,  2);
                        offset += 2;
						if (BitConverter.IsLittleEndian) {
							lengthBytes = ReverseBytes(lengthBytes);
						}
						int slen = BitConverter.ToUInt16(lengthBytes,0);
						byte[] listBytes = new byte[slen];
						System.Array.Copy(bytes, offset,  listBytes, 0,  slen);
                        offset += slen;
						ArrayList value;
						value = new ArrayList();
                        // The slice is decoded into a fresh list, which is added as a single
                        // element, so nesting is kept.
                        _bb2al(listBytes,value);
						DATA.Add(value);
					}
					break;
				case 0xD: {
						byte[] lengthBytes = new byte[2];
						System.Array.Copy(bytes, offset,  lengthBytes, 0,  2);
                        offset += 2;
						if (BitConverter.IsLittleEndian) {
							lengthBytes = ReverseBytes(lengthBytes);
						}
						int slen = BitConverter.ToUInt16(lengthBytes,0);
						byte[] tableBytes = new byte[slen];
						System.Array.Copy(bytes, offset,  tableBytes, 0,  slen);
                        offset += slen;
                        MemoryStream ms = new MemoryStream(tableBytes);
                        BinaryFormatter bf = new BinaryFormatter();
                        // The binder is set before Deserialize so that every type name in the
                        // stream passes through it.
                        bf.Binder = new HashtableBinder();
                        Hashtable value = (Hashtable)bf.Deserialize(ms);
						DATA.Add(value);
					}
					break;
			}

		}
    }
    /// <summary>
    /// Reverses in place and returns the same array, so callers that keep the result and callers
    /// that ignore it see the same bytes. It swaps from both ends toward the middle, leaving the
    /// middle of an odd length untouched.
    /// </summary>
    public static byte[] ReverseBytes(byte[] inArray) {
        byte temp;
        int highCtr = inArray.Length - 1;
        for (int ctr = 0; ctr < inArray.Length / 2; ctr++) {
            temp = inArray[ctr];
            inArray[ctr] = inArray[highCtr];
            inArray[highCtr] = temp;
            highCtr -= 1;
        }
        return inArray;
    }
    /// <summary>
    /// Raw Deflate with no zlib or gzip header; Decompress is its inverse. ToArray runs after the
    /// using block because disposing the DeflateStream writes the final block; MemoryStream.ToArray
    /// still works on a closed stream.
    /// </summary>
    public static byte[] Compress(byte[] data) {
        var output = new MemoryStream();
        using (var dstream = new DeflateStream(output, CompressionLevel.Optimal)) {
            dstream.Write(data, 0, data.Length);
        }
        return output.ToArray();
    }

    /// <summary>
    /// Input that is not valid Deflate data throws InvalidDataException during CopyTo.
    /// </summary>
    public static byte[] Decompress(byte[] data) {
        var input = new MemoryStream(data);
        var output = new MemoryStream();
        using (var dstream = new DeflateStream(input, CompressionMode.Decompress)) {
            dstream.CopyTo(output);
        }
        return output.ToArray();
    }

    /// <summary>
    /// Lets a received Hashtable hold only primitive values and strings; any other type in the stream is refused.
    /// </summary>
    private class HashtableBinder : System.Runtime.Serialization.SerializationBinder {
        public override Type BindToType(string assemblyName, string typeName) {
            // Hashtable is matched by its full name directly. Any other name goes through
            // Type.GetType, which returns null when the name is unresolved, and so reaches the
            // throw.
            Type type = typeName == typeof(Hashtable).FullName ? typeof(Hashtable) : Type.GetType(typeName);
            if (type != null && (type == typeof(Hashtable) || type.IsPrimitive || type == typeof(string))) {
                return type;
            }
            throw new System.Runtime.Serialization.SerializationException("Type not allowed in a Hashtable: " + typeName);
        }
    }
}
