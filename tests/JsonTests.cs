/*
 * Checks JsonHelper's array wrapper and the dictionary and bit-array wrappers as JsonUtility
 * writes and reads them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Arrays, dictionaries and bit arrays to JSON and back (the saved list loaded: ScreenTests).
public class JsonTests : GameTest
{
	[Fact]
	public void ArraysGoThroughTheArrayWrapperOnly()
	{
		string json = JsonHelper.arrayToJson(new[] { "M001", "M003" });
		Assert.Equal("{\"array\":[\"M001\",\"M003\"]}", json);
		Assert.Equal(new[] { "M001", "M003" }, JsonHelper.jsonFromArray<string>(json));
	}

	[Fact]
	public void DictionariesGoAsKeyAndValueListsPairedUpToTheShorter()
	{
		var coins = new Dictionary<string, int> { { "coin", 10 }, { "ruby", 3 } };
		string json = JsonUtility.ToJson(new Serialization<string, int>(coins));
		// Only the keys and values fields appear, because JsonUtility writes only public and
		// [SerializeField] fields.
		Assert.Equal("{\"keys\":[\"coin\",\"ruby\"],\"values\":[10,3]}", json);
		Assert.Equal(coins, JsonUtility.FromJson<Serialization<string, int>>(json).ToDictionary());
		var cut = JsonUtility.FromJson<Serialization<string, int>>("{\"keys\":[\"coin\",\"ruby\"],\"values\":[10]}");
		// With one value for two keys, pairing stops at the shorter list, leaving only coin.
		Assert.Equal(new Dictionary<string, int> { { "coin", 10 } }, cut.ToDictionary());
	}

	[Fact]
	public void BitArraysGoAsFlagsWithBitZeroRightmost()
	{
		bool[] bits = { true, false, false, true, true };
		string json = JsonUtility.ToJson(new SerializationBitArray(new BitArray(bits)));
		// Bits true, false, false, true, true, read from last to first, give "11001", so bit 0 is
		// the rightmost character.
		Assert.Equal("{\"flags\":\"11001\"}", json);
		Assert.Equal(bits, JsonUtility.FromJson<SerializationBitArray>(json).ToBitArray().Cast<bool>());
	}
}
