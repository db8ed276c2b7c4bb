/*
 * Checks the GE message codec in both directions. A named message becomes a 2-byte code, then a
 * 2-byte length of the rest, then each value as a one-byte tag and its big-endian bytes, with
 * lists and hashtables nested under their own lengths. Decoding that payload gives the values
 * back, some of them widened.
 */
using System;
using System.Collections;
using Xunit;

public class GETests
{
    [Fact]
    public void EncodesEachValueWithItsTagInBigEndianAndDecodesItBack()
    {
        GE.init();
        var table = new Hashtable { { "Symbol", "PL" }, { "id", 3 } };
        var values = new ArrayList { true, (byte)200, (short)-2, 0x01020304, 1.5f, 0x0102030405060708L, 2.25, "zażółć", ServerType.World,
            new ArrayList { (short)7, new ArrayList { "in" } }, table };
        var ge = new GE("Ping", values);

        byte[] bb = ge.BB;
        Assert.Equal(new byte[] { 0x03, 0xE8 }, bb[0..2]);
        // The length counts everything after the 4-byte header.
        Assert.Equal(bb.Length - 4, (bb[2] << 8) | bb[3]);
        int p = 4;
        Assert.Equal(new byte[] { 0x01, 0x01 }, bb[p..(p += 2)]);
        Assert.Equal(new byte[] { 0x02, 200 }, bb[p..(p += 2)]);
        Assert.Equal(new byte[] { 0x03, 0xFF, 0xFE }, bb[p..(p += 3)]);
        Assert.Equal(new byte[] { 0x04, 1, 2, 3, 4 }, bb[p..(p += 5)]);
        // 1.5f in IEEE 754 single precision is 3F C0 00 00.
        Assert.Equal(new byte[] { 0x05, 0x3F, 0xC0, 0, 0 }, bb[p..(p += 5)]);
        Assert.Equal(new byte[] { 0x06, 1, 2, 3, 4, 5, 6, 7, 8 }, bb[p..(p += 9)]);
        Assert.Equal(new byte[] { 0x07, 0x40, 0x02, 0, 0, 0, 0, 0, 0 }, bb[p..(p += 9)]);
        Assert.Equal(new byte[] { 0x0B, 0, 10 }, bb[p..(p += 3)]);
        // Strings carry a 2-byte UTF-8 length. z and a take one byte each and ż, ó, ł and ć two
        // each, 10 in all.
        Assert.Equal("zażółć", System.Text.Encoding.UTF8.GetString(bb, p, 10));
        p += 10;
        Assert.Equal(new byte[] { 0x04, 0, 0, 0, 1 }, bb[p..(p += 5)]);
        // The outer list's length 11 is short 7 (3 bytes) plus the inner list's tag and length (3)
        // plus its string "in" (5). The slice stops before the two bytes of "in", which p += 2
        // then skips.
        Assert.Equal(new byte[] { 0x0C, 0, 11, 0x03, 0, 7, 0x0C, 0, 5, 0x0B, 0, 2 }, bb[p..(p += 12)]);
        p += 2;
        Assert.Equal(0x0D, bb[p]);

        var back = new GE((short)1000, bb[4..]).AL;
        Assert.Equal(11, back.Count);
        Assert.Equal(true, back[0]);
        // The byte 200 comes back as a short, and at 338 the enum comes back as int 1.
        Assert.Equal((short)200, back[1]);
        Assert.Equal((short)-2, back[2]);
        Assert.Equal(0x01020304, back[3]);
        Assert.Equal(1.5f, back[4]);
        Assert.Equal(0x0102030405060708L, back[5]);
        Assert.Equal(2.25, back[6]);
        Assert.Equal("zażółć", back[7]);
        Assert.Equal(1, back[8]);
        var nested = (ArrayList)back[9];
        Assert.Equal((short)7, nested[0]);
        Assert.Equal("in", ((ArrayList)nested[1])[0]);
        var decoded = (Hashtable)back[10];
        Assert.Equal("PL", decoded["Symbol"]);
        Assert.Equal(3, decoded["id"]);
    }

    [Fact]
    public void EncodesAnSByteAndRefusesAHashtableHoldingOtherThanPrimitivesAndStrings()
    {
        GE.init();
        Assert.Equal(new byte[] { 0x02, 5 }, new GE("Ping", new ArrayList { (sbyte)5 }).BB[4..]);
        byte[] bb = new GE("Ping", new ArrayList { new Hashtable { { "list", new System.Collections.Generic.List<int> { 1 } } } }).BB;
        // Encoding succeeds; only decoding refuses the list inside the hashtable.
        Assert.Throws<System.Runtime.Serialization.SerializationException>(() => new GE((short)1000, bb[4..]));
    }
}
