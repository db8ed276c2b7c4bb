using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;
using System.IO.Compression;

public class GE {
    public short PID;
    public byte[] BB;
    public ArrayList AL = new ArrayList();
    public static ConcurrentDictionary<int, string> PID2COM = new ConcurrentDictionary<int,string>();
    public static ConcurrentDictionary<string, short> COM2PID = new ConcurrentDictionary<string,short>();
    public GE(short pid, ArrayList al) {
        this.PID = pid;
        this.AL = al;
        this.genBB();
    }
    public GE(short pid, byte[] bb) {
        this.PID = pid;
        this.BB = bb;
        this._bb2al(BB, AL);
    }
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
            COM2PID[strPid] = (short) pid;
        }
    }
    
    public static string pid2com(int pid) {
        return PID2COM[pid];
    }
    public static string pid2com(short pid) {
        return pid2com((int)pid);
    }
    public static short com2pid(string com) {
        return COM2PID[com];
    }
    
    private byte[] _getBB(ArrayList al) {
		
        ArrayList byteArrays = new ArrayList();
		int size = 0;
		
		foreach (var o in al) {
			byte[] bytes = (byte[]) getBBfromObj(o);
			size += bytes.Length;
            byteArrays.Add(bytes);
		}
		
		byte[] realBB = new byte[size];
		int spos = 0;
		foreach (byte[] byteArray in byteArrays) {
			System.Array.Copy(byteArray, 0, realBB, spos, byteArray.Length);
			spos+= byteArray.Length;
		}
		
		return realBB;
		
	}
    protected void genBB() {
        byte[] data = _getBB(AL);
        int size = data.Length;
        byte[] cid = BitConverter.GetBytes(PID);
        byte[] dataSize = BitConverter.GetBytes((ushort)size);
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
    protected byte[] getBBfromObj(object ob) {
        TypeCode typeCode = Type.GetTypeCode(ob.GetType());
		byte[] header = new byte[0];
		byte[] mainData = new byte[0];
        byte[] typeData = new byte[0];
        byte[] sizeData = new byte[0];
		switch (typeCode) {
			case TypeCode.Boolean: {
					typeData = BitConverter.GetBytes((short) 1);
                    
                    mainData = new byte[1];
                    mainData[0] = typeData[0];
                    
					typeData = BitConverter.GetBytes((bool) ob ? (short) 1 : (short) 0);
					
                    sizeData = new byte[1];
                    sizeData[0] = typeData[0];
					if (BitConverter.IsLittleEndian) {
						mainData = ReverseBytes(mainData);
						sizeData = ReverseBytes(sizeData);
					}
				}
				break;
			case TypeCode.Byte:
			case TypeCode.SByte: {
					typeData = BitConverter.GetBytes((short) 2);
					
                    mainData = new byte[1];
                    mainData[0] = typeData[0];
                
					typeData = BitConverter.GetBytes(Convert.ToInt16(ob));
					
                    sizeData = new byte[1];
                    sizeData[0] = typeData[0];
					if (BitConverter.IsLittleEndian) {
						mainData = ReverseBytes(mainData);
						sizeData = ReverseBytes(sizeData);
					}
				}
				break;
			case TypeCode.Int16: {
					typeData = BitConverter.GetBytes((short) 3);
					
                    mainData = new byte[1];
                    mainData[0] = typeData[0];
                    
					sizeData = BitConverter.GetBytes((short) ob);
					if (BitConverter.IsLittleEndian) {
						mainData = ReverseBytes(mainData);
						sizeData = ReverseBytes(sizeData);
					}
				}
				break;
			case TypeCode.Int32: {
					typeData = BitConverter.GetBytes((short) 4);
					
                    mainData = new byte[1];
                    mainData[0] = typeData[0];
                    
					sizeData = BitConverter.GetBytes((int) ob);
					if (BitConverter.IsLittleEndian) {
						mainData = ReverseBytes(mainData);
						sizeData = ReverseBytes(sizeData);
					}
				}
				break;
			case TypeCode.Single: {
					typeData = BitConverter.GetBytes((short) 5);
					
                    mainData = new byte[1];
                    mainData[0] = typeData[0];
                    
					sizeData = BitConverter.GetBytes((float) ob);
					if (BitConverter.IsLittleEndian) {
						mainData = ReverseBytes(mainData);
						sizeData = ReverseBytes(sizeData);
					}
				}
				break;
			case TypeCode.Int64: {
					typeData = BitConverter.GetBytes((short) 6);
					
                    mainData = new byte[1];
                    mainData[0] = typeData[0];
                    
					sizeData = BitConverter.GetBytes((long) ob);
					if (BitConverter.IsLittleEndian) {
						mainData = ReverseBytes(mainData);
						sizeData = ReverseBytes(sizeData);
					}
				}
				break;
			case TypeCode.Double: {
					typeData = BitConverter.GetBytes((short) 7);
					
                    mainData = new byte[1];
                    mainData[0] = typeData[0];
                    
					sizeData = BitConverter.GetBytes((double) ob);
					if (BitConverter.IsLittleEndian) {
						mainData = ReverseBytes(mainData);
						sizeData = ReverseBytes(sizeData);
					}
				}
				break;
			case TypeCode.String: {
					typeData = 		BitConverter.GetBytes((short) 11);
                    
                    mainData = new byte[1];
                    mainData[0] = typeData[0];

                    header = System.Text.Encoding.UTF8.GetBytes((string) ob);
					
                    sizeData = BitConverter.GetBytes((short) header.Length);
					if (BitConverter.IsLittleEndian) {
						mainData = ReverseBytes(mainData);
						sizeData = ReverseBytes(sizeData);
					}
				}
				break;
			default: {
                    Type atype = typeof(ArrayList);
                    Type htype = typeof(Hashtable);
                    if (atype.IsInstanceOfType(ob)) {
                        typeData = 		BitConverter.GetBytes((short) 12);
                    
                        mainData = new byte[1];
                        mainData[0] = typeData[0];
                        
                        header = _getBB((ArrayList) ob);
                        sizeData = BitConverter.GetBytes((short) header.Length);
    				    if (BitConverter.IsLittleEndian) {
    					    mainData = ReverseBytes(mainData);
    					    sizeData = ReverseBytes(sizeData);
    				    }
                    } else if (htype.IsInstanceOfType(ob)) {
                        typeData = 		BitConverter.GetBytes((short) 0xD);
                        
                        mainData = new byte[1];
                        mainData[0] = typeData[0];
                        
                        MemoryStream ms = new MemoryStream();
                        BinaryFormatter bf = new BinaryFormatter();
                        Hashtable ooo = (Hashtable) ob;
                        bf.Serialize(ms, ooo);
                        header = ms.GetBuffer();
                        
                        sizeData = BitConverter.GetBytes((short) header.Length);
    				    if (BitConverter.IsLittleEndian) {
    					    mainData = ReverseBytes(mainData);
    					    sizeData = ReverseBytes(sizeData);
    				    }
                    }
				}
				break;
		};
		
		
		byte[] result = new byte[(mainData.Length + sizeData.Length + header.Length)];
      
        if (mainData.Length > 0) {
		    System.Array.Copy(mainData, 0, result, 0, mainData.Length);
        }
        if (sizeData.Length > 0) {
		    System.Array.Copy(sizeData, 0, result, mainData.Length, sizeData.Length);
        }
		if (header.Length > 0) {
		    System.Array.Copy(header, 0, result, mainData.Length +  sizeData.Length, header.Length);
        }
      
		return result;

	}
	private void _bb2al(byte[] bytes, ArrayList DATA) {
        int offset = 0;
		while (offset < bytes.Length) {
			byte[] _dumy = new byte[2];
			System.Array.Copy(bytes, offset,  _dumy, 1,  1);        
            ++offset;
            if (BitConverter.IsLittleEndian) {
                _dumy = ReverseBytes(_dumy);
            }
			short what = BitConverter.ToInt16(_dumy,0);
			switch (what) {
				case 1: {
                        _dumy = new byte[2];
						System.Array.Copy(bytes, offset,  _dumy, 1,  1);
                        ++offset;
						if (BitConverter.IsLittleEndian) {
							_dumy = ReverseBytes(_dumy);
						}
						bool value = (BitConverter.ToInt16(_dumy,0) == (short) 1);
						DATA.Add(value);
					}
					break;
				case 2: {
                        _dumy = new byte[2];
						System.Array.Copy(bytes, offset,  _dumy, 1,  1);
                        ++offset;
						if (BitConverter.IsLittleEndian) {
							_dumy = ReverseBytes(_dumy);
						}
						short value = BitConverter.ToInt16(_dumy,0);
						DATA.Add(value);
					}
					break;
				case 3: {
                        _dumy = new byte[2];
						System.Array.Copy(bytes, offset,  _dumy, 0,  2);
                        offset += 2;
						if (BitConverter.IsLittleEndian) {
							_dumy = ReverseBytes(_dumy);
						}
						short value = BitConverter.ToInt16(_dumy,0);
						DATA.Add(value);
					}
					break;
				case 4: {
                        _dumy = new byte[4];
						System.Array.Copy(bytes, offset,  _dumy, 0,  4);
                        offset += 4;
						if (BitConverter.IsLittleEndian) {
							_dumy = ReverseBytes(_dumy);
						}
						int value = BitConverter.ToInt32(_dumy,0);
						DATA.Add(value);
					}
					break;
				case 5: {
                        _dumy = new byte[4];
						System.Array.Copy(bytes, offset,  _dumy, 0,  4);
                        offset += 4;
						if (BitConverter.IsLittleEndian) {
							_dumy = ReverseBytes(_dumy);
						}
						float value = BitConverter.ToSingle(_dumy,0);
						DATA.Add(value);
					}
					break;
				case 6: {
                        _dumy = new byte[8];
						System.Array.Copy(bytes, offset,  _dumy, 0,  8);
                        offset += 8;
						if (BitConverter.IsLittleEndian) {
							_dumy = ReverseBytes(_dumy);
						}
						long value = BitConverter.ToInt64(_dumy,0);
						DATA.Add(value);
					}
					break;
				case 7: {
                        _dumy = new byte[8];
						System.Array.Copy(bytes, offset,  _dumy, 0,  8);
                        offset += 8;
						if (BitConverter.IsLittleEndian) {
							_dumy = ReverseBytes(_dumy);
						}
						double value = BitConverter.ToDouble(_dumy,0);
						DATA.Add(value);
					}
					break;
				case 11: {
						_dumy = new byte[2];
						System.Array.Copy(bytes, offset,  _dumy, 0,  2);
                        offset += 2;
						if (BitConverter.IsLittleEndian) {
							_dumy = ReverseBytes(_dumy);
						}
						int slen = BitConverter.ToUInt16(_dumy,0);
                        _dumy = new byte[slen];
                        System.Array.Copy(bytes, offset,  _dumy, 0,  slen);
                        offset += slen;
                        string value = System.Text.Encoding.UTF8.GetString(_dumy);
						DATA.Add(value);
					}
					break;
				case 12: {
						byte[] _dumy2 = new byte[2];
						System.Array.Copy(bytes, offset,  _dumy2, 0,  2);
                        offset += 2;
						if (BitConverter.IsLittleEndian) {
							_dumy2 = ReverseBytes(_dumy2);
						}
						int slen = BitConverter.ToUInt16(_dumy2,0);
						byte[] _dumy3 = new byte[slen];
						System.Array.Copy(bytes, offset,  _dumy3, 0,  slen);
                        offset += slen;
						ArrayList value;
						value = new ArrayList();
                        _bb2al(_dumy3,value);
						DATA.Add(value);
					}
					break;
				case 0xD: {
						byte[] _dumy2 = new byte[2];
						System.Array.Copy(bytes, offset,  _dumy2, 0,  2);
                        offset += 2;
						if (BitConverter.IsLittleEndian) {
							_dumy = ReverseBytes(_dumy2);
						}
						int slen = BitConverter.ToUInt16(_dumy2,0);
						byte[] _dumyo = new byte[slen];
						System.Array.Copy(bytes, offset,  _dumyo, 0,  slen);
                        offset += slen;
                        MemoryStream ms = new MemoryStream(_dumyo);
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new HashtableBinder();
                        Hashtable value = (Hashtable)bf.Deserialize(ms);
						DATA.Add(value);
					}
					break;
			}

		}
    }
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
    public static byte[] Compress(byte[] data) {
        var output = new MemoryStream();
        using (var dstream = new DeflateStream(output, CompressionLevel.Optimal)) {
            dstream.Write(data, 0, data.Length);
        }
        return output.ToArray();
    }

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
            Type type = typeName == typeof(Hashtable).FullName ? typeof(Hashtable) : Type.GetType(typeName);
            if (type != null && (type == typeof(Hashtable) || type.IsPrimitive || type == typeof(string))) {
                return type;
            }
            throw new System.Runtime.Serialization.SerializationException("Type not allowed in a Hashtable: " + typeName);
        }
    }
}
