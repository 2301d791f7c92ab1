/*
 * Makes a BitArray serializable by Unity by storing it as a string of '0' and '1' characters. Bit
 * 0 is the rightmost character. Before serialization the string is built from the bits, and after
 * deserialization a new BitArray is rebuilt from it.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;


[Serializable]
public class SerializationBitArray  : ISerializationCallbackReceiver
{
    [SerializeField]
    string flags;
    
    BitArray target;
    public BitArray ToBitArray() { return target; }

    public SerializationBitArray(BitArray target)
    {
        this.target = target;
    }

    public void OnBeforeSerialize()
    {
        StringBuilder sb = new StringBuilder(target.Length);
        for (int i = 0; i < target.Length; i++)
        {
        //bits are littleendian, operate right to left
        //110111 <-data    
        //      |012345 <-position
            sb.Insert(0, target[i] ? '1' : '0');
        }
        flags = sb.ToString();
    }

    public void OnAfterDeserialize()
    {
        target = new BitArray(flags.Length);
        for (var i = 0; i < flags.Length; ++i) {
            // flags[0] goes to the highest index; "001" of length 3 sets index 2 and index 1 to
            // false and index 0 to true.
            target.Set(flags.Length - i - 1, flags[i] == '1');
        }
    }
}
